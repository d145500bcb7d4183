using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plans at the turn's end, so it never holds a turn up: each turn it steps one tile along the
/// shortest path to the closest player.
/// </summary>
public class Hunter : Monster {

    void Awake() {
        readyForTurnEnd = true;
    }

    public override void EndOfTurnEvent() {
        base.EndOfTurnEvent();
        target = GetClosestPlayer();
        List<Point> path = Pathing.AStarPath(new Point(x, y), new Point(target.x, target.y), gridMap);
        if (path != null && path.Count > 1) {
            x = path[1].x;
            y = path[1].y;
            transform.position = new Vector2(x * 0.32f, -y * 0.32f);
        }
    }

    /// <summary>
    /// The eaten player leaves the board.
    /// </summary>
    public override void Eat(Player player) {
        player.gameObject.SetActive(false);
    }
}
