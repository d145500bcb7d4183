/*
 * Title screen run by a timer and a stage string. After five quiet seconds the instructions fade
 * in over three seconds and the prompt over one. Then the prompt pulses, any key loads the next
 * scene by build index, and a sonar sound repeats.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitleMenu : MonoBehaviour {
    public Image instructions;
    public Text pressAnyKey;
    public AudioClip sonarLoooooop;

    private Text[] instructionsTexts;
    private float timer;
    private string stage;

    void OnEnable() {
        instructionsTexts = instructions.GetComponentsInChildren<Text>();
        // Subtracting black zeroes only the alpha, giving transparent white. Later lines scale
        // black by i, so alpha becomes 1 - i.
        instructions.color = Color.white - Color.black;

        foreach (Text t in instructionsTexts) {
            Color c = t.color;
            c.a = 0;
            t.color = c;
        }

        pressAnyKey.color = Color.white - Color.black;

        timer = 5;
        stage = "intro";
    }

    void Update() {
        timer -= Time.deltaTime;

        if (stage == "intro" && timer <= 0) {
            stage = "fade in instructions";
            timer = 3;
        }

        if (stage == "fade in instructions") {
            // Runs from 1 to 0, so alpha rises: with 1.5 s left the instructions are half opaque.
            float i = timer / 3f;
            instructions.color = Color.white - Color.black * i;
            foreach (Text t in instructionsTexts) {
                Color c = t.color;
                c.a = 1 - i;
                t.color = c;
            }

            if (timer <= 0) {
                stage = "fade in press any key";
                timer = 1;
            }
        }

        if (stage == "fade in press any key") {
            float i = timer;
            pressAnyKey.color = Color.white - Color.black * i;

            if (timer <= 0) {
                stage = "ready";
                timer = 1;
            }
        }

        if (stage == "ready") {
            float i = Mathf.PingPong(timer, 1f);
            pressAnyKey.color = Color.white - Color.black * i;

            if (Input.anyKeyDown) {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            }

            // The first sound plays about a second after reaching ready, then roughly every ten
            // seconds, while PingPong swings alpha in two-second cycles.
            if (timer < 0) {
                timer = 10;
                AudioSource.PlayClipAtPoint(sonarLoooooop, Camera.main.transform.position);
            }
        }
    }
}
