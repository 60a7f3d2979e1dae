/*
 * Awake publishes the script as instance; ShowWelcomePanel activates welcomePanel, which must be
 * assigned beforehand.
 */
using UnityEngine;

public class TutorialStateMachine : MonoBehaviour {

    public static TutorialStateMachine instance;

    public GameObject welcomePanel;

    void Awake() {
        instance = this;
    }

    public void ShowWelcomePanel() {
        welcomePanel.SetActive(true);
    }
}
