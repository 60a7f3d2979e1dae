/*
 * Holds the current and previous game state in one lazily created instance shared across scenes.
 * It notifies subscribers after each change through a parameterless event.
 */
using UnityEngine;

public enum GameState { MainMenu, Playing, Paused, GameOver }

public delegate void OnStateChangeHandler();

public class GameStateManager {

    private static GameStateManager _instance = null;

    public event OnStateChangeHandler OnStateChange;

    public GameState gameState { get; private set; }

    public GameState lastGameState { get; private set; }

    protected GameStateManager() {
    }

    public static GameStateManager Instance() {
        if (_instance == null) {
            _instance = new GameStateManager();
        }

        return _instance;
    }

    public void SetGameState(GameState newGameState) {
        // The previous value is recorded first so handlers can see the change, for example Paused
        // to Playing. The event fires even when the state stays the same.
        lastGameState = gameState;
        gameState = newGameState;

        if (OnStateChange != null) {
            OnStateChange();
        }
    }
}
