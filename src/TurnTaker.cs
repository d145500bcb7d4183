/*
 * Implemented by objects TurnManager calls once each time a turn ends.
 */
using UnityEngine;

public interface TurnTaker {
    void EndOfTurnEvent();
}
