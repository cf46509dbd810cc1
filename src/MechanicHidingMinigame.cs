/*
 * Base of the hiding mechanics. Begin activates the object, clears both result flags, runs the
 * hook for the set difficulty and then Initialize, so a subclass's setup sees its difficulty
 * settings. Subclasses end a round through Fail or Win, which set their flag before raising the
 * matching event, so listeners read the new state. Move input only raises the static auto-mode
 * notice, and only in auto mode.
 */
using System;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// A mechanic played while hiding. Begin starts a round at the set difficulty; a round ends through
/// Fail (OnMinigameDefeat) or, for mechanics that win at once, OnMinigameInstantWin.
/// </summary>
public abstract class MechanicHidingMinigame : MonoBehaviour {

    public event Action OnMinigameDefeat;
    public event Action OnMinigameInstantWin;
    public static event Action OnInputInAutoMode;

    public bool WinningEndsGame;
    [SerializeField, Tooltip( "The round plays itself; the player's input only shows a notice" )] protected bool isAutoMode;
    [SerializeField, Tooltip( "1 to 3" )] private int difficulty = 1;
    [SerializeField] protected bool DefaultInputConsumption = true;

    private bool hasFailed;
    protected bool m_HasWon;

    public bool HasFailed => hasFailed;
    public bool HasWon => m_HasWon;

    public void Begin() {
        gameObject.SetActive( true );
        m_HasWon = false;
        hasFailed = false;
        // A difficulty outside 1 to 3 runs no hook, and Initialize still runs.
        switch ( difficulty ) {
            case 1: DifficultyLevel1(); break;
            case 2: DifficultyLevel2(); break;
            case 3: DifficultyLevel3(); break;
        }
        Initialize();
    }

    /// <summary>
    /// The flag is set before the event, so HasFailed is already true inside listeners.
    /// </summary>
    protected void Fail() {
        hasFailed = true;
        OnMinigameDefeat?.Invoke();
    }

    protected void Win() {
        m_HasWon = true;
        OnMinigameInstantWin?.Invoke();
    }

    /// <summary>
    /// Outside auto mode, input has no effect here; subclasses add their own handling.
    /// </summary>
    protected void OnGameInput( InputAction.CallbackContext ctx ) {
        if ( isAutoMode ) {
            OnInputInAutoMode?.Invoke();
        }
    }

    public virtual void Clear() {
        gameObject.SetActive( false );
    }

    /// <summary>
    /// Reports whether the input was consumed; by default this is DefaultInputConsumption, whatever
    /// the input.
    /// </summary>
    public virtual bool OnMoveInput( InputAction.CallbackContext ctx ) {
        OnGameInput( ctx );
        return DefaultInputConsumption;
    }

    public abstract void OnApplicationFocus( bool hasFocus );

    protected abstract void Initialize();

    protected abstract void DifficultyLevel1();

    protected abstract void DifficultyLevel2();

    protected abstract void DifficultyLevel3();
}
