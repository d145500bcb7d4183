using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour {
    public Text message;

    public void Lose() {
        message.text = "Caught by the monster. You lose.";
    }
}
