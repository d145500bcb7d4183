/*
 * Runs the turn clock. A turn ends when the countdown reaches zero or every registered player and
 * monster reports readyForTurnEnd, whichever comes first. Every turn taker then gets
 * EndOfTurnEvent in registration order, and the clock restarts at secondsPerTurn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TurnManager : MonoBehaviour {
    public static TurnManager singleton;

    public Text uiCountdown;

    [HideInInspector]
    public List<Player> players;
    [HideInInspector]
    public List<Monster> monsters;

    public float secondsPerTurn = 3;
    public float countdown = 10;
    [HideInInspector]
    public List<TurnTaker> turnTakers = new List<TurnTaker>();

    public void TurnEnd() {
        foreach (TurnTaker tt in turnTakers) {
            tt.EndOfTurnEvent();
        }
    }

	// Update is called once per frame
	void Update () {
        countdown -= Time.deltaTime;

        if (uiCountdown != null) {
            uiCountdown.text = "" + (int)countdown;
        }

        // With no players or monsters this stays true, and a turn ends every frame.
        bool readyForTurnEnd = true;
        foreach (Player p in players) {
            readyForTurnEnd &= p.readyForTurnEnd;
        }

        foreach (Monster m in monsters) {
            readyForTurnEnd &= m.readyForTurnEnd;
        }
        
        if (countdown <= 0 || readyForTurnEnd == true) {
            countdown = secondsPerTurn;
            TurnEnd();
        }
	}

    private void Awake() {
        // Set in Awake so the Start methods of players and monsters can register with it.
        singleton = this;
    }
}
