/*
 * Walkable tile that toggles on FlipSwitch, with a sound and a sprite change. Turning on opens
 * every linked door and turning off closes them. Start matches the sprite to the initial
 * switched_on state, and editor gizmos draw a line to each linked door.
 */
using System.Collections.Generic;
using UnityEngine;

public class Switch : GridTile {
    public bool switched_on;
    public Sprite on_sprite;
    public Sprite off_sprite;
    public AudioClip switchSFX;

    public List<Door> doors = new List<Door>();

    protected override void Start() {
        base.Start();
        UpdateSprite();
    }

    void Update() {
        
    }

    public bool FlipSwitch() {
        AudioSource.PlayClipAtPoint(switchSFX, Camera.main.transform.position);

        switched_on = !switched_on;
        UpdateSprite();
        foreach (Door d in doors) {
            if (switched_on) {
                d.Open();
            } else {
                d.Close();
            }
        }
        return true;
    }

    public void UpdateSprite() {
        GetComponent<SpriteRenderer>().sprite = switched_on ? on_sprite : off_sprite;
    }

    public void OnDrawGizmos() {
        foreach (Door d in doors) {
            Gizmos.color = Color.green;
            Gizmos.DrawLine(d.transform.position, transform.position);
        }
    }

    public override bool IsObstacle() {
        return false;
    }
}
