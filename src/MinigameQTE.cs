/*
 * Runs one timed button prompt. Begin looks up the action named after the key, shows its glyph,
 * enters WAITING and starts a timer that fails the prompt if it is still waiting when time runs
 * out. OnInput acts only on presses while WAITING: the bound action succeeds, and any other action
 * raises OnMistake without changing the state, so each wrong press is reported. Success and
 * ForceFail both hide the prompt, but only success raises an event.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// A prompt completed by pressing its bound action before its time runs out; a press of another
/// action is a mistake. Input arrives through OnInput.
/// </summary>
public class MinigameQTE : MonoBehaviour
{
    public enum State
    {
        INACTIVE,
        WAITING,
        SUCCEEDED,
        FAILED
    }

    [Header("Settings")]
    public InputActionAsset InputActions;

    [Header("References")]
    [SerializeField] ConvertUISpriteImageScript Button;
    public GameObject Graphic;
    [SerializeField] ShakeRectTransform Shake;
    [SerializeField] Image buttonImage;

    [Header("State")]
    [SerializeField] State currentState;
    [SerializeField] Color mistakeColor = Color.red;
    [SerializeField] float warningDuration = 0.5f;
    [SerializeField] Color defaultColor = Color.white;

    public UnityEvent OnSuccess;
    public UnityEvent OnMistake;

    InputAction inputAction;

    public State CurrentState => currentState;

    public void Begin(GameInput.KeyMap targetGameInput, int seconds)
    {
        // The key's enum name must match an action name in InputActions; OnInput compares actions
        // by reference with this one.
        inputAction = InputActions.FindAction(targetGameInput.ToString());
        Button.Parse(targetGameInput);
        Graphic.SetActive(true);
        currentState = State.WAITING;
        // Example: Begin(Interact, 3) fails the prompt if Interact is not pressed within 3
        // seconds.
        StartCoroutine(timeLimit(seconds));
    }

    IEnumerator timeLimit(int seconds)
    {
        yield return new WaitForSeconds(seconds);
        // A prompt already settled, by success or ForceFail, is left alone when the timer ends.
        if (currentState == State.WAITING)
            ForceFail();
    }

    public void OnInput(InputAction.CallbackContext ctx)
    {
        // Only the started phase counts, so holding or releasing a key never triggers success or a
        // mistake.
        if (currentState != State.WAITING || !ctx.started)
            return;

        if (ctx.action == inputAction)
            success();
        else
            OnMistake?.Invoke();
    }

    void success()
    {
        // The state changes before OnSuccess is raised, so listeners see SUCCEEDED and later input
        // is ignored.
        currentState = State.SUCCEEDED;
        Graphic.SetActive(false);
        OnSuccess?.Invoke();
    }

    public void ForceSuccess() => success();

    /// <summary>
    /// Raises no event, so listeners learn of the failure only by reading CurrentState.
    /// </summary>
    public void ForceFail()
    {
        currentState = State.FAILED;
        Graphic.SetActive(false);
    }

    public void PlayFailEffect() => StartCoroutine(failEffect());

    /// <summary>
    /// Shakes the glyph and tints it mistakeColor for warningDuration, then restores defaultColor.
    /// </summary>
    IEnumerator failEffect()
    {
        Shake.enabled = true;
        buttonImage.color = mistakeColor;
        yield return new WaitForSeconds(warningDuration);
        Shake.enabled = false;
        buttonImage.color = defaultColor;
    }
}
