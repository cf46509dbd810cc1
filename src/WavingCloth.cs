/*
 * Runs a timed hold check against a blowing tablecloth. Activate starts the clock in IDLE, and
 * from then on a bounds square shrinks and fades each frame. Warn enters WARNING: keeping the hand
 * inside the bounds until the blow animation is ready wins, while staying outside for
 * warningSeconds starts the failure routine. Each frame the hold check also pauses or resumes the
 * blow animation, and the state enum decides which of these steps run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZennoMex.ActorBase;
using ObveRen.ActorComponents;
using ObveRen.ActorComponents.MovementComponents;
using ObveRen.GameManagement;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Random=UnityEngine.Random;

public class WavingCloth : MonoBehaviour
{
    [Header("Bounds")]
    [SerializeField] float leftEdge;
    [SerializeField] float rightEdge;
    public SectionZone zone;
    [SerializeField] AnimationCurve fadeCurve;
    [SerializeField] UnityEvent OnFail;

    [Header("Time")]
    [SerializeField] float minigameSeconds = 20f;
    [SerializeField][Tooltip("Animation will play at least this long")]  float minimumBlowSeconds = 1f; 
    [SerializeField] float warningSeconds = 4f;
    [SerializeField] float holdRequiredSeconds = 1f;
    [SerializeField] float fadeStartTime = 4f;
    [SerializeField] float fadeEndTime = 8f;
    [SerializeField][Tooltip("Percent of discrepency of calculation range vs graphics width")] float diameterRangeFactor = 1;

    [SerializeField] float heldStopwatch;
    [SerializeField] float warningStopwatch;
    
    [Header("Visual Bounds")]
    [SerializeField] float startingDiameter = 150;
    [SerializeField] float endingDiameter = 75;
    [SerializeField] float currentDiameter;
    [SerializeField] float startTime = -10;
    [SerializeField] State currentState;
    [SerializeField] bool isHeld;
    public bool alreadyFailed;

    [SerializeField] OneDimensionalMovementMinigame Hand;
    [SerializeField] HandTableclothGraphics HandGraphics;
    [SerializeField] RectTransform Bounds;
    [SerializeField] Image BoundsImage;
    [SerializeField] GameObject Indicator;
    [SerializeField] ShakeRectTransform WarningGraphicDebug;
    [SerializeField] CanvasGroup CanvasGroup;
    [SerializeField] TableclothAnimatorManager BlowAnimation;
    /// <summary>
    /// Resets timers and hides the warning visuals; the startTime set here drives both shrink and
    /// fade.
    /// </summary>
    public void Activate()
    {
        startTime = Time.time;
        heldStopwatch = 0;
        currentState = State.IDLE;
        Indicator.SetActive(false);
        WarningGraphicDebug.gameObject.SetActive(false);
        alreadyFailed = false;
    }

    public void Warn()
    {
        heldStopwatch = 0;
        warningStopwatch = 0;
        currentState = State.WARNING;
        Indicator.SetActive(true);
        WarningGraphicDebug.gameObject.SetActive(true);
    }

    private void Update()
    {
        isHeld = CheckIsHeld();

        if(currentState == State.WARNING)
            warningState();

        // Shrink and fade run in IDLE, WARNING and WON but stop in INACTIVE and BLOWING, so once
        // the failure routine starts it alone controls the canvas alpha.
        if (currentState != State.INACTIVE && currentState != State.BLOWING)
        {
            shrink();
            fade();
        }
    }

    private void warningState()
    {
        warningStopwatch += Time.deltaTime;
        // The clamp makes the intensity lerp end at 0.5 and lets the fail comparison reach exactly
        // warningSeconds.
        warningStopwatch = Mathf.Clamp(warningStopwatch, 0, warningSeconds);

        WarningGraphicDebug.intensity = Mathf.Lerp(0.2f, 0.5f,  warningStopwatch / warningSeconds);

        // if we're holding it AND we're in a state where we're ready to play the blowing animation
        if(isHeld && BlowAnimation.IsReady())
        {
            currentState = State.WON;
            
            Indicator.SetActive(false);
            WarningGraphicDebug.gameObject.SetActive(false);
        }
        // fail case
        else if(!isHeld && warningStopwatch >= warningSeconds)
        {
            // failure sets BLOWING before its first yield, so warningState stops running and the
            // coroutine starts only once per warning.
            StartCoroutine(failure());
        }
    }

    IEnumerator failure()
    {
        // This flag is read before anything else; when alreadyFailed is already true, the event
        // and indicator still fire but the red flash is skipped.
        bool triggerFail = !alreadyFailed;
        currentState = State.BLOWING;
        OnFail?.Invoke();
        Indicator.SetActive(true);
        WarningGraphicDebug.gameObject.SetActive(false);

        if (triggerFail)
        {
            CanvasGroup.alpha = 1;

            BoundsImage.color = Color.red;
            // Three on-off flashes of 0.25 s per half take 1.5 s before the canvas is hidden.
            for (int i = 0; i < 3; i++)
            {
                Bounds.SetActive(true);
                yield return new WaitForSeconds(0.25f);
                Bounds.SetActive(false);
                yield return new WaitForSeconds(0.25f);
            }
            CanvasGroup.alpha = 0;
        }
    }

    public void OnDrawGizmosSelected()
    {
        // Draws in the bounds' local space: horizontal lines at y 30, 0 and -30 spanning leftEdge
        // to rightEdge, joined by vertical lines at both edges.
        Gizmos.matrix = Bounds.localToWorldMatrix;

        Gizmos.color = Color.green;

        var leftX = leftEdge;
        var rightX = rightEdge;

        float outerRadius = 30;

        float innerRadius = 0;

        var lowerY = -30;

        float height = 0;

        Gizmos.DrawLine(new Vector3(leftX, outerRadius, height), new Vector3(rightX, outerRadius, height));
        Gizmos.DrawLine(new Vector3(leftX, innerRadius, height), new Vector3(rightX, innerRadius, height));
        Gizmos.DrawLine(new Vector3(leftX, lowerY, height), new Vector3(rightX, lowerY, height));

        Gizmos.DrawLine(new Vector3(leftX, outerRadius, height), new Vector3(leftX, lowerY, height));
        Gizmos.DrawLine(new Vector3(rightX, outerRadius, height), new Vector3(rightX, lowerY, height));
    }

    bool CheckIsHeld()
    {
        bool cursorIsInRange = isCursorInRange();
        bool isHeld = cursorIsInRange && currentState == State.WARNING;

        // While the hand is held during the first minimumBlowSeconds of the warning, neither call
        // runs, so the blow animation keeps playing at least that long.
        if (isHeld && warningStopwatch > minimumBlowSeconds)
            BlowAnimation.UndoBlowing();
        else if(!cursorIsInRange && currentState == State.WARNING)
            BlowAnimation.ResumeBlowing(this);

        if(isHeld)
            HandGraphics.overlap();

        return isHeld;
    }

    public bool isCursorInRange()
    {
        // The edges are widened by the hand's half width and compared strictly: with bounds at 0,
        // edges at -1 and 1 and a half width of 0.5, the hand must be strictly between -1.5 and
        // 1.5.
        return Hand.transform.position.x > Bounds.position.x + leftEdge - HandGraphics.gameplayHalfWidth 
            && Hand.transform.position.x < Bounds.position.x + rightEdge + HandGraphics.gameplayHalfWidth;
    }

    private void shrink()
    {
        // Ten seconds into a 20-second game the diameter is halfway, which is 112.5 with the
        // defaults.
        float percentage = Mathf.Clamp01((Time.time - startTime) / minigameSeconds);

        currentDiameter = Mathf.Lerp(startingDiameter, endingDiameter, percentage);

        Bounds.SetWidth(currentDiameter);
        Bounds.SetHeight(currentDiameter);
    }

    private void fade()
    {
        // With fade times 4 and 8, six seconds after Activate gives progress 0.5, and the alpha is
        // one minus the curve at that point.
        var progress = Mathf.Clamp01((Time.time - startTime - fadeStartTime) / (fadeEndTime - fadeStartTime));
        var finalState = fadeCurve.Evaluate(progress);
        CanvasGroup.alpha = 1 - finalState;
    }

    public bool IsPlaying()
    {
        return currentState == State.WARNING;
    }

    public bool HasWon()
    {
        return currentState == State.WON;
    }

    /// <summary>
    /// INACTIVE is the enum's default value, so nothing shrinks or fades until Activate runs.
    /// </summary>
    private enum State
    {
        INACTIVE,
        IDLE,
        WARNING,
        BLOWING,
        WON
    }

    public enum SectionZone
    {
        FarLeft,
        MiddleLeft,
        Middle,
        MiddleRight,
        FarRight
    }


}
