/*
 * Grid-bound player driven by the Rewired player numbered playerNumber. Each frame, Update turns
 * input into a facing direction and one pending action, checks moves and interactions against the
 * GridMap, and raises readyForTurnEnd. When TurnManager ends the turn, EndOfTurnEvent carries out
 * that action once and clears it. Grid coordinates x,y and the transform are kept in step, with
 * grid y growing downward.
 */
using UnityEngine;
using Rewired;

public class Player : MonoBehaviour, TurnTaker {

    public int playerNumber;
    public bool readyForTurnEnd;

    public AudioClip invalidMove;
    public AudioClip pingRadialSFX;
    public AudioClip pingThrowSFX;

    public GameObject ping;
    public PingThrown pingThrown;

    public bool has_key;

    public int x;
    public int y;

    /// <summary>
    /// Starts as UP, the first DIR value.
    /// </summary>
    private DIR facingDir;
    private ACTION desiredAction;

    private Rewired.Player input;

    private SpriteRenderer moveArrow;
    private SpriteRenderer spriteRenderer;

    public Sprite[] arrow_sprites;

    [HideInInspector]
    public Animator anim;

    private GridMap gridMap;

    void Start() {
        TurnManager.singleton.turnTakers.Add(this);
        TurnManager.singleton.players.Add(this);
        input = ReInput.players.GetPlayer(playerNumber);
        moveArrow = transform.Find("move arrow").GetComponent<SpriteRenderer>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();

        gridMap = FindObjectOfType<GridMap>();
        int[] grid = gridMap.PositionToGrid(transform.position);
        x = grid[0];
        y = grid[1];
        transform.position = new Vector2(x * 0.32f, -y * 0.32f);
    }

    // Update is called once per frame
    void Update() {
        // A new direction cancels any pending action, so the player must choose again after
        // turning.
        DIR old = facingDir;

        if (input.GetButtonDown("up")) {
            facingDir = DIR.UP;
        } else if (input.GetButtonDown("down")) {
            facingDir = DIR.DOWN;
        } else if (input.GetButtonDown("left")) {
            facingDir = DIR.LEFT;
        } else if (input.GetButtonDown("right")) {
            facingDir = DIR.RIGHT;
        }

        if (old != facingDir) {
            desiredAction = ACTION.NONE;
            readyForTurnEnd = false;
            // Index 0 of arrow_sprites is the idle arrow shown whenever no action is pending.
            moveArrow.sprite = arrow_sprites[(int)ACTION.NONE];
            
            anim.SetInteger("state", (int)ACTION.NONE);
        }

        if (input.GetButtonDown("move")) {
            // Grid y runs opposite to YFromDir, hence the negation: facing UP from (3,4) checks
            // cell (3,3). The target is checked only here, not again when the turn ends.
            if (gridMap.IsInBounds(x + XFromDir(facingDir), y + -YFromDir(facingDir))
                    && !gridMap.TileCollides(x + XFromDir(facingDir), y + -YFromDir(facingDir))) {
                desiredAction = ACTION.MOVE;
                readyForTurnEnd = true;
                moveArrow.sprite = arrow_sprites[(int)ACTION.MOVE];
                
                anim.SetInteger("state", (int)ACTION.MOVE);
            } else {
                desiredAction = ACTION.NONE;
                readyForTurnEnd = false;
                moveArrow.sprite = arrow_sprites[(int)ACTION.NONE];
                anim.SetInteger("state", (int)ACTION.NONE);
                AudioSource.PlayClipAtPoint(invalidMove, Camera.main.transform.position, 1.5f);
            }
        }

        if (input.GetButtonDown("interact")) {
            // Checks the player's own cell, not the cell faced.
            if (gridMap.CanDoAction(x, y)) {
                desiredAction = ACTION.INTERACT;

                anim.SetInteger("state", (int)ACTION.INTERACT);

                readyForTurnEnd = true;

                moveArrow.sprite = arrow_sprites[4];
            } else {
                desiredAction = ACTION.NONE;
                readyForTurnEnd = false;
                moveArrow.sprite = arrow_sprites[(int)ACTION.NONE];
                anim.SetInteger("state", (int)ACTION.NONE);
                AudioSource.PlayClipAtPoint(invalidMove, Camera.main.transform.position, 1.5f);
            }
        }

        if (input.GetButtonDown("ping360")) {
            desiredAction = ACTION.RADIAL_PING;

            anim.SetInteger("state", (int)ACTION.INTERACT);

            readyForTurnEnd = true;

            moveArrow.sprite = arrow_sprites[2];
        }
        // Checked last, so pressing this with any other action button in the same frame makes the
        // throw the chosen action.
        if (input.GetButtonDown("throw ping")) {
            desiredAction = ACTION.THROW_PING;

            anim.SetInteger("state", 3);

            readyForTurnEnd = true;

            moveArrow.sprite = arrow_sprites[3];
        }

        float angle = AngleFromDir(facingDir);

        moveArrow.gameObject.transform.rotation = Quaternion.AngleAxis(angle, Vector3.back);
    }

    public void EndOfTurnEvent() {
        switch (desiredAction) {
            case ACTION.MOVE:
                // World y rises while grid y falls, so UP adds 0.32 to the position and decrements
                // y, matching Start's mapping of cell to position.
                Vector3 newPos = transform.position;
                switch (facingDir) {
                    case DIR.UP:
                        newPos.y += 0.32f;
                        y--;
                        break;
                    case DIR.LEFT:
                        newPos.x -= 0.32f;
                        x--;
                        break;
                    case DIR.DOWN:
                        newPos.y -= 0.32f;
                        y++;
                        break;
                    case DIR.RIGHT:
                        newPos.x += 0.32f;
                        x++;
                        break;
                }
                transform.position = newPos;
                break;
            case ACTION.INTERACT:
                gridMap.DoAction(x, y, this);
                break;
            case ACTION.RADIAL_PING:
                // The radial ping uses strength 2, against 1 for a thrown ping. Its effect is
                // parented to the player and removed after 0.75 s.
                gridMap.Ping(x, y, 2);
                AudioSource.PlayClipAtPoint(pingRadialSFX, Camera.main.transform.position);
                GameObject p = Instantiate(ping, transform.position, Quaternion.identity, transform);
                p.GetComponent<SpriteRenderer>().material = spriteRenderer.material;
                Destroy(p, 0.75f);
                break;
            case ACTION.THROW_PING:
                AudioSource.PlayClipAtPoint(pingThrowSFX, Camera.main.transform.position);
                GameObject pingObject = Instantiate(pingThrown.gameObject, transform.position, Quaternion.AngleAxis(AngleFromDir(facingDir), Vector3.back), transform);
                
                PingThrown thrownPing = pingObject.GetComponent<PingThrown>();
                thrownPing.GetComponent<SpriteRenderer>().material = spriteRenderer.material;
                // Velocity is in world space, so UP gives (0,1) without the grid negation. gridMap
                // must be set here because the projectile reads it from its first FixedUpdate.
                thrownPing.velocity = new Vector2(XFromDir(facingDir), YFromDir(facingDir));
                thrownPing.gridMap = gridMap;
                break;
        }

        // Resetting here means each chosen action runs once and the player must pick again every
        // turn.
        moveArrow.sprite = arrow_sprites[(int)ACTION.NONE];

        anim.SetInteger("state", (int)ACTION.NONE);

        readyForTurnEnd = false;
        desiredAction = ACTION.NONE;

    }

    public void Kill() {
        // Reports the loss to the first HUD found.
        HUD hud = FindObjectOfType<HUD>();
        hud.Lose();
    }

    static int XFromDir(DIR dir) {
        switch (dir) {
            case DIR.LEFT:
                return -1;
            case DIR.RIGHT:
                return 1;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Positive for UP in world terms; grid code negates it.
    /// </summary>
    static int YFromDir(DIR dir) {
        switch (dir) {
            case DIR.UP:
                return 1;
            case DIR.DOWN:
                return -1;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Angles are about Vector3.back: 0 right, 90 down, 180 left, 270 up. They are used for the
    /// arrow and for the thrown ping's rotation.
    /// </summary>
    static float AngleFromDir(DIR dir) {
        switch (dir) {
            case DIR.UP:
                return 270f;
            case DIR.LEFT:
                return 180f;
            case DIR.DOWN:
                return 90f;
            case DIR.RIGHT:
                return 0f;
            default:
                return 0f;
        }
    }

    /// <summary>
    /// Cast to int for the animator's state and the arrow_sprites index when NONE or MOVE; the
    /// other actions pass fixed numbers instead.
    /// </summary>
    private enum ACTION {
        NONE,
        MOVE,
        INTERACT,
        RADIAL_PING,
        THROW_PING
    }
    private enum DIR {
        UP,
        LEFT,
        DOWN,
        RIGHT
    }
}
