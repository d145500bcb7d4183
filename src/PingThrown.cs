/*
 * Moves a thrown ping in a straight line each physics step. It bursts when its next position
 * leaves the map, lands on a colliding tile, or hitSomething has been set by a monster. The burst
 * pings the grid cell at its last position, shows a shrunken effect for one second, plays a sound
 * and destroys the projectile.
 */
using UnityEngine;

public class PingThrown : MonoBehaviour {
    public GameObject ping;
    public float speed;
    public AudioClip pingHitSFX;

    [System.NonSerialized]
    public Vector2 velocity;
    [System.NonSerialized]
    public GridMap gridMap;
    [System.NonSerialized]
    public bool hitSomething;

    void Start() {

    }

    private void FixedUpdate() {
        Vector3 newPos = transform.position;
        newPos += (Vector3)velocity * Time.deltaTime * speed;
        int[] grid = gridMap.PositionToGrid(newPos);

        if (hitSomething || !gridMap.IsInBounds(grid[0], grid[1]) || gridMap.TileCollides(grid[0], grid[1])) {
            Ping();
        }

        transform.position = newPos;
    }

    private void Ping() {
        Destroy(gameObject);

        int[] grid = gridMap.PositionToGrid(transform.position);
        gridMap.Ping(grid[0], grid[1], 1);

        GameObject p = Instantiate(ping, transform.position, transform.rotation, transform.parent);
        p.transform.localScale *= 0.25f;
        p.GetComponent<SpriteRenderer>().material = GetComponent<SpriteRenderer>().material;
        AudioSource.PlayClipAtPoint(pingHitSFX, Camera.main.transform.position);
        Destroy(p, 1f);
    }
}
