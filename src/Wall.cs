/*
 * Grid tile that always reports itself as an obstacle.
 */
using UnityEngine;

public class Wall : GridTile {

    protected override void Start() {
        base.Start();
    }

    void Update() {
        
    }

    public override bool IsObstacle() {
        return true;
    }
}
