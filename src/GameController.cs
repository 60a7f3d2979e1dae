/*
 * Runs the in-game scene from the shared GameStateManager. Awake subscribes to its state-change
 * event and enters Playing. Every later change, whether from Pause, Resume or the delayed GameOver
 * coroutine, is handled in ProcessWhenGameStateChange. That handler sets Time.timeScale, shows or
 * hides the panels and the ad banner, and on game over stores the scores through DataScript.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {

	public float delayGameOver;

    public GameObject gameOverPanel;
    public GameObject pausePanel;


    public GameStateManager GSM;

    public static GameController Instance;

    public GameObject UICoin;

	// Use this for initialization
	void Awake () {

		Instance = this;

        GSM = GameStateManager.Instance();
        // Subscribing before SetGameState means the Playing change below runs the handler, which
        // sets Time.timeScale to 1.
        GSM.OnStateChange += this.ProcessWhenGameStateChange;

        GSM.SetGameState(GameState.Playing);
    }

    void OnDestroy() {
        // The state manager outlives this scene, so the handler must be removed; otherwise a
        // destroyed controller would still be called.
        GSM.OnStateChange -= this.ProcessWhenGameStateChange;
    }
	
	// Update is called once per frame
	void Update () {
        if (GSM.gameState == GameState.Playing && AdmobManager.Instance != null) {
            AdmobManager.Instance.HideBanner();
        }
    }

    void ProcessWhenGameStateChange() {

        Debug.Log("Gamestate change from " + GSM.lastGameState + " to " + GSM.gameState);

        GameState lastGameState = GSM.lastGameState;

        GameState gameState = GSM.gameState;

        switch (gameState) {
            case GameState.MainMenu: {
                break;
            }

            case GameState.GameOver: {

                    // Returning early here also skips stopping time and saving the scores.
                    if (gameOverPanel == null) {
                        Debug.Log("Game over panel Null???");
                        return;
                    }

                    if (UICoin != null) {
                        UICoin.SetActive(false);
                    }


                    AdmobManager.Instance.ShowBanner();
                    AdmobManager.Instance.CheckTimeToShowFullBanner();

                    Time.timeScale = 0;
                    // SaveScore and SetHighScore read currentScore, so both must run before
                    // ResetScore clears it.
                    DataScript.Instance.SaveScore();
                    DataScript.Instance.SetHighScore();
                    DataScript.Instance.ResetScore();

                    gameOverPanel.SetActive(true);
                break;
            }

            case GameState.Paused: {
                    if (pausePanel == null) {
                        Debug.Log("Pause panel null roi ??");
                        return;
                    }

                    pausePanel.SetActive(true);

                    AdmobManager.Instance.ShowBanner();

                    Time.timeScale = 0;
                    break;
            }

            case GameState.Playing: {

                Time.timeScale = 1;

                // Only a resume from Paused closes the pause panel and hides the banner; entering
                // Playing from any other state leaves them alone.
                if (lastGameState == GameState.Paused) {
                        if (pausePanel != null) {
                            pausePanel.SetActive(false);
                        }

                        AdmobManager.Instance.HideBanner();
                    }

                break;
            }
        
    }

	}

	public IEnumerator GameOver() {
		// WaitForSeconds counts scaled time, so the delay does not pass while Time.timeScale is 0.
		yield return new WaitForSeconds (delayGameOver);	
        GSM.SetGameState(GameState.GameOver);
    }

    public void Pause() {
        GSM.SetGameState(GameState.Paused);
    }

    public void Resume() {
        GSM.SetGameState(GameState.Playing);
    }

    public void Quit() {

        AdmobManager.Instance.CheckTimeToShowFullBanner();

        Application.LoadLevel(0);
    }
}
