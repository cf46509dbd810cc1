/*
 * Runs a single hold-to-complete prompt. Start labels the button sprite for the target key and
 * looks up the input action by that key's name. The controller feeds it presses and releases
 * through AttemptHold and AttemptRelease. While the prompt is active and held, Update fills the
 * progress bar by held time over holdRequirement; at full it marks the win, fires OnSuccess and
 * hides the graphic. wrongButtonEffect runs a shake and a colour flash, each lasting
 * warningDuration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.InputSystem;

public class HoldQTE : MonoBehaviour
{
    [Header("Settings")]
    public InputActionAsset InputActions;
    public GameInput.KeyMap TargetGameInput;

    [Header("References")]
    [SerializeField] ConvertUISpriteImageScript Button;
    public GameObject Graphic;
    public Image ProgressBar;

    [Header("State")] 
    public bool isActive;
    [SerializeField] float holdRequirement = 1;
    [SerializeField] Color mistakeColor = Color.red;
    [SerializeField] float warningDuration = 0.5f;
    [SerializeField] Color defaultColor;
    float WarningSpeed = 60;
    float FlashingSpeed = 0.3f;

    public UnityEvent OnSuccess;

    [SerializeField] bool isHeld;
    [SerializeField] float holdStartTime;
    [SerializeField] bool isTimeUp;
    [SerializeField] bool hasWon;
    public bool hasLost;
    [SerializeField] public Image buttonImage;

    InputAction inputAction;

    void Start()
    {
        Button.Parse(TargetGameInput);
        Button.enabled = true;
        setAction();
    }

	void setAction()
	{
        // AttemptHold and AttemptRelease compare incoming actions against this reference.
        inputAction = InputActions.FindAction(TargetGameInput.ToString());
    }

	public void Update()
    {
        if(!isActive || !isHeld || hasWon)
            return;

        var timeElapsed = Time.time - holdStartTime;
        // With holdRequirement 1 and 0.4 s held, the bar fills to 0.4, and the clamp keeps it at 1
        // once the time is exceeded.
        var percentComplete = Mathf.Clamp01(timeElapsed / holdRequirement);

        ProgressBar.fillAmount = percentComplete;

        if(percentComplete >= 1)
            success();
    }

    void success()
    {
        hasWon = true;
        OnSuccess?.Invoke();
        
        successEffect();
    }

    void BeginHoldEffect()
    {

    }

    void ReleaseEffect()
    {
        ProgressBar.fillAmount = 0;
    }

    void successEffect()
    {
        Graphic.SetActive(false);
    }

    public void wrongButtonEffect()
    {
        StartCoroutine(Shake());
        StartCoroutine(ChangeColor());
	}

    IEnumerator Shake()
    {
        float elapsedTime = 0.0f;
        float distance = 0.2f;
        Graphic.transform.localPosition = Vector3.zero;

        while (elapsedTime < warningDuration)
        {
            // Sine of time at WarningSpeed swings the graphic up to 0.2 units either side; the
            // position is reset to zero before and after.
            float xOffset = Mathf.Sin(Time.time * WarningSpeed) * distance;
            Graphic.transform.localPosition = new Vector3(xOffset, 0, 0);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        Graphic.transform.localPosition = Vector3.zero;
    }

    IEnumerator ChangeColor()
    {
        float elapsedTime = 0.0f;
        buttonImage.color = mistakeColor;

        while (elapsedTime < warningDuration)
        {
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        buttonImage.color = defaultColor;
    }

    public bool AttemptHold(InputAction otherAction)
    {
        if(!isActive || hasWon || hasLost)
            return false;

        // Each press restarts the timer from now, so progress never carries over from an earlier
        // hold.
        if(otherAction == inputAction)
        {
            isHeld = true;
            holdStartTime = Time.time;
            BeginHoldEffect();
            return true;
        }

        return false;
    }

    public bool AttemptHold() => AttemptHold(inputAction);

    public bool AttemptRelease(InputAction otherAction)
    {
        // A matching release returns true even when inactive, so the controller stops looking, but
        // progress is reset only while active.
        if(otherAction != inputAction)
            return false;
        
        if(isActive)
        {
            isHeld = false;
            ReleaseEffect();
        }

        return true;
    }
}
