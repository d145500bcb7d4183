using UnityEngine;

/// <summary>
/// A tile of the grid. Registers itself with the GridMap at its grid cell in Start.
/// </summary>
public abstract class GridTile : MonoBehaviour {

    protected virtual void Start() {
        GridMap gridMap = FindObjectOfType<GridMap>();
        int[] grid = gridMap.PositionToGrid(transform.position);
        gridMap.tiles[grid[0], grid[1]] = this;
    }

    public abstract bool IsObstacle();
}
