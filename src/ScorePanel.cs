/*
 * Registers itself as the static instance in Awake and writes a given score into its text field.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScorePanel : MonoBehaviour {

    public static ScorePanel instance;

    public Text scoreTxt;

    void Awake() {
        instance = this;
    }

    public void SetScore(int score) {
        scoreTxt.text = score.ToString();

    }
}
