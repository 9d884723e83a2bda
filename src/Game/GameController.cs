/*
 * Holds the game's state machine (Inited, PrepareThings, Gaming, Over) and the registered player,
 * and announces changes through two events. Instance is set in Awake, so a later-awakened
 * controller replaces an earlier one. StartGame and GameOver go through SetGameState, which only
 * notifies on a real change. SetPlayerReady raises onPlayerReady only while the state is
 * PrepareThings.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public enum GameState
    {
        Inited,
        PrepareThings,
        Gaming,
        Over,
    }

    public delegate void GameStateChangedHandler(GameController sender, GameState oldState, GameState currentState);
    public delegate void PlayerReadyHandler(GameController sender, PlayerBase player);

    public static GameController Instance { get; private set; }

    public event GameStateChangedHandler onGameStateChanged;
    public event PlayerReadyHandler onPlayerReady;

    public PlayerBase player;

    public GameState State { get; private set; }

    public bool IsGaming
    {
        get { return State == GameState.Gaming; }
    }

    void Awake()
    {
        Instance = this;
    }

    public void SetGameState(GameState state)
    {
        // Setting the current state again does nothing, so calling StartGame twice notifies only
        // once.
        if (State != state)
        {
            var oldState = State;
            State = state;
            if (onGameStateChanged != null)
            {
                onGameStateChanged(this, oldState, state);
            }
        }
    }

    public void RegistPlayer(PlayerBase player)
    {
        this.player = player;
    }

    public void SetPlayerReady()
    {
        if (State == GameState.PrepareThings && onPlayerReady != null)
        {
            onPlayerReady(this, player);
        }
    }

    public void StartGame()
    {
        SetGameState(GameState.Gaming);
    }

    public void GameOver()
    {
        SetGameState(GameState.Over);
    }
}
