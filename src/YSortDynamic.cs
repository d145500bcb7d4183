/*
 * Re-sorts a sprite every frame so lower objects draw in front: order is the base order minus
 * round(y*100), so y = -0.64 adds 64.
 */
using UnityEngine;

public class YSortDynamic : MonoBehaviour {
    
    SpriteRenderer spriteRend;
    int baseSortOrder;

    // Use this for initialization
    void Start() {
        if (GetComponent<SpriteRenderer>() == null) return;
        spriteRend = GetComponent<SpriteRenderer>();
        baseSortOrder = spriteRend.sortingOrder;
    }

    // Update is called once per frame
    void Update() {
        if (spriteRend == null) return;
        spriteRend.sortingOrder =
            Mathf.RoundToInt(transform.position.y * 100) * -1 + baseSortOrder;
    }
}
