using UnityEngine;

/// <summary>
/// Holds the tiles by grid cell. Tile (x, y) sits at (x * 0.32, -y * 0.32); a cell with no tile is
/// floor.
/// </summary>
public class GridMap : MonoBehaviour {
    public int width;
    public int height;

    [System.NonSerialized]
    public GridTile[,] tiles;

    /// <summary>
    /// Made in Awake, so that every GridTile can register in its Start.
    /// </summary>
    void Awake() {
        tiles = new GridTile[width, height];
    }

    public int[] PositionToGrid(Vector3 position) {
        return new int[] { Mathf.RoundToInt(position.x / 0.32f), Mathf.RoundToInt(-position.y / 0.32f) };
    }

    public bool IsInBounds(int x, int y) {
        return x >= 0 && x < width && y >= 0 && y < height;
    }

    public bool TileCollides(int x, int y) {
        return tiles[x, y] != null && tiles[x, y].IsObstacle();
    }

    /// <summary>
    /// The one action is flipping the switch that the player stands on.
    /// </summary>
    public bool CanDoAction(int x, int y) {
        return tiles[x, y] is Switch;
    }

    public void DoAction(int x, int y, Player player) {
        ((Switch)tiles[x, y]).FlipSwitch();
    }

    /// <summary>
    /// Lights every tile whose grid distance |dx| + |dy| is at most the radius.
    /// </summary>
    public void Ping(int x, int y, int radius) {
        for (int i = x - radius; i <= x + radius; i++) {
            for (int j = y - radius; j <= y + radius; j++) {
                if (IsInBounds(i, j) && Mathf.Abs(i - x) + Mathf.Abs(j - y) <= radius && tiles[i, j] != null) {
                    tiles[i, j].GetComponent<SpriteRenderer>().color = Color.white;
                }
            }
        }
    }
}
