using UnityEngine;

/// <summary>
/// Sets sort order once at Start. The sprite's own order is kept as an offset, and sprites lower on
/// screen are drawn in front.
/// </summary>
public class YSort : MonoBehaviour {

    // Use this for initialization
    void Start() {
        if (GetComponent<SpriteRenderer>() == null) return;
        // Example: y = -0.64 gives 64 plus the base order.
        GetComponent<SpriteRenderer>().sortingOrder =
            Mathf.RoundToInt(transform.position.y * 100) * -1 + GetComponent<SpriteRenderer>().sortingOrder;
    }

    // Update is called once per frame
    void Update() {

    }
}
