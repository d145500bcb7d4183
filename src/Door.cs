using UnityEngine;

/// <summary>
/// Blocks movement while closed. Switches open and close it.
/// </summary>
public class Door : GridTile {
    public bool open;
    public Sprite open_sprite;
    public Sprite closed_sprite;

    protected override void Start() {
        base.Start();
        UpdateSprite();
    }

    public void Open() {
        open = true;
        UpdateSprite();
    }

    public void Close() {
        open = false;
        UpdateSprite();
    }

    public void UpdateSprite() {
        GetComponent<SpriteRenderer>().sprite = open ? open_sprite : closed_sprite;
    }

    public override bool IsObstacle() {
        return !open;
    }
}
