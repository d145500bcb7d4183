/*
 * Grid pathfinding over four-way moves, with the Point cell type and the Path chain it grows.
 * AStarPath keeps candidate Paths and repeatedly expands the one whose length plus Manhattan
 * distance to the goal is smallest. It returns the cell list once a path ends on the goal. GridMap
 * supplies the bounds and the blocked tiles, and OnEnable runs eight random searches and prints
 * their outcomes.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pathing : MonoBehaviour {

    public static List<Point> AStarPath(Point start, Point goal, GridMap gridMap) {
        List<Point> closedList = new List<Point>();

        List<Path> openList = new List<Path>();

        openList.Add(new Path(start));

        int stepCounter = 0;
        // Stops after 1000 expansions as well as when the candidates run out; both cases fall
        // through to return null.
        while (openList.Count > 0 && stepCounter < 1000) {
            stepCounter++;
            Path current = openList[0];
            int currentScore = Distance(current, goal);
            //find most promising path
            foreach (Path p in openList) {
                int pScore = Distance(p, goal);
                if (pScore < currentScore) {
                    current = p;
                    currentScore = pScore;
                }
            }

            //if has reached goal, done!
            if ((currentScore - current.points.Count) == 0) {
                List<Point> result = current.points;
                // points holds the cells before end, so appending end gives the full route from
                // start to goal inclusive.
                result.Add(current.end);
                return result;
            }

            openList.Remove(current);

            //explore most promising path
            List<Point> neighbors = GetNeighbors(current.end, gridMap);
            // Walks backwards so that RemoveAt does not shift entries not yet checked.
            for (int i = neighbors.Count - 1; i >= 0; i--) {
                if (closedList.Contains(neighbors[i]) || gridMap.TileCollides(neighbors[i].x, neighbors[i].y)) {
                    neighbors.RemoveAt(i);
                }
            }

            foreach (Point p in neighbors) {
                openList.Add(new Path(current, p));
                // Cells are closed as soon as they are queued, so no neighbour cell is queued
                // twice.
                closedList.Add(p);
            }
        }
        if (stepCounter >= 1000) {
            Debug.LogError("Robin, your AStar implementation sucks.");
        }
        return null;
    }

    static int Distance(Path path, Point goal) {
        // Cost so far plus the Manhattan estimate. A path of 3 steps ending at (2,5) with goal
        // (4,1) scores 3 + 2 + 4 = 9.
        return path.points.Count + Mathf.Abs(path.end.x - goal.x) + Mathf.Abs(path.end.y - goal.y);
    }

    /// <summary>
    /// Four-way neighbours that lie on the map.
    /// </summary>
    static List<Point> GetNeighbors(Point home, GridMap gridMap) {
        List<Point> neighbors = new List<Point>();
        if (home.x - 1 >= 0)
            neighbors.Add(new Point(home.x - 1, home.y));
        if (home.y - 1 >= 0)
            neighbors.Add(new Point(home.x, home.y - 1));
        if (home.x + 1 < gridMap.width)
            neighbors.Add(new Point(home.x + 1, home.y));
        if (home.y + 1 < gridMap.height)
            neighbors.Add(new Point(home.x, home.y + 1));
        return neighbors;

    }

	private void OnEnable() {
        print("testing AStar");
        GridMap gridMap = FindObjectOfType<GridMap>();
        for (int i = 0; i < 8; i++) {
            Point start = new Point(Random.Range(0, gridMap.width), Random.Range(0, gridMap.height));
            Point goal = new Point(Random.Range(0, gridMap.width), Random.Range(0, gridMap.height));
            List<Point> p = AStarPath(start, goal, gridMap);
            if (p == null)
                print("   no path found from " + start + " to " + goal);
            else
                print("   path from " + start + " to " + goal + " found in " + (p.Count) + " steps.");
        }

    }
}

public struct Point {
    public int x;
    public int y;

    public Point(int x, int y) {
        this.x = x;
        this.y = y;
    }

    public Point(int[] coords) {
        this.x = coords[0];
        this.y = coords[1];
    }

    public override string ToString() {
        return "(" + this.x + "," + this.y + ")";
    }
}

class Path {
    public Point end;
    public List<Point> points;

    public Path(Path oldPath, Point newPoint) {
        points = new List<Point>(oldPath.points);
        points.Add(oldPath.end);
        this.end = newPoint;
    }

    public Path(Point newPoint) {
        points = new List<Point>();
        this.end = newPoint;
    }
}
