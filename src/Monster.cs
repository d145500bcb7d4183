/*
 * Abstract base for grid enemies that take part in turns. Start registers the monster with
 * TurnManager as both a turn taker and a monster, then snaps it onto its grid cell. A ping trigger
 * lights it fully, and EndOfTurnEvent dims it by a quarter step each turn. A player trigger kills
 * that player and passes it to the subclass's Eat.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Monster : MonoBehaviour, TurnTaker {
    public bool readyForTurnEnd;
    public GameObject marker;
    protected GameObject currentMarker;
    protected GridMap gridMap;
    protected SpriteRenderer spriteRenderer;

    protected int x;
    protected int y;
    
    protected Animator anim;
    protected Player target;
    private float illumination;

    public abstract void Eat(Player player);

    protected virtual void Start() {
        spriteRenderer = GetComponent<SpriteRenderer>();
        TurnManager.singleton.turnTakers.Add(this);
        TurnManager.singleton.monsters.Add(this);
        anim = GetComponent<Animator>();

        gridMap = FindObjectOfType<GridMap>();
        int[] grid = gridMap.PositionToGrid(transform.position);
        x = grid[0];
        y = grid[1];
        // Grid y grows downward, so world y is negated: cell (2,3) sits at (0.64, -0.96).
        transform.position = new Vector2(x * 0.32f, -y * 0.32f);
    }

    public virtual void EndOfTurnEvent() {
        // The tint uses the value before it decays. After a ping sets 1, the following turns show
        // 1, 0.75, 0.5 and 0.25, then stay black at 0.
        float brightness = Mathf.Max(illumination, 0);
        spriteRenderer.color = new Color(brightness, brightness, brightness);
        if (illumination > 0) {
            illumination -= 0.25f;
        }
    }

    public Player GetClosestPlayer() {
        List<Player> players = TurnManager.singleton.players;
        // Needs at least one registered player. Because the test is strict, ties keep the earliest
        // player in the list.
        Player closest = players[0];
        float closestMag = float.PositiveInfinity;
        foreach (Player p in players) {
            float distance = (p.transform.position - transform.position).sqrMagnitude;
            if (distance < closestMag) {
                closestMag = distance;
                closest = p;
            }
        }
        return closest;
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.tag == "Player") {
            Player p = other.GetComponent<Player>();
            p.Kill();
            Eat(p);
        } else if (other.tag == "Ping") {
            illumination = 1;
            spriteRenderer.color = Color.white;
            PingThrown p = other.GetComponent<PingThrown>();
            if (p != null) {
                p.hitSomething = true;
            }
        }
    }
}
