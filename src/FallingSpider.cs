/*
 * Tracks one descending spider's quick-time event. On enable it waits a fraction of the dangle
 * time, then starts the QTE. Each frame it checks whether the spider graphic has dropped to the
 * failure height while the QTE is still waiting, and if so forces a fail and notifies the manager
 * once. A successful QTE fires the kill event, the kill animation and the swat, and stamps the win
 * time. In auto-die mode the fall check and mistake penalties are skipped, and a success is forced
 * after a random delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class FallingSpider : MonoBehaviour
{
    [Header("References")]
    public GameObject Graphic;
    public Animator animController;
    public MinigameQTE QTE;
    public SpiderHidingMinigame Manager;
    public SpiderAnimationManager AnimationManager;
    public SpiderSwatter Swatter;

    [Header("Settings")] 
    public GameInput.KeyMap TargetGameInput;
    public bool hasLost;
    [SerializeField] bool isLeft;
    public bool IsLeft => isLeft;

    [SerializeField] bool AutoDie;
    public void SetToAutoDie() => AutoDie = true;

    [Header("State")]
    [SerializeField] bool hasWonQte;
    float winTime;
    /// <summary>
    /// A win counts as complete only once more than one second has passed since SucceededQTE
    /// stamped winTime.
    /// </summary>
    public bool WinComplete => hasWonQte && (Time.time - winTime > 1);
    public float entranceSeconds = 0.5f;
    [Tooltip("The height at which the player has officially lost")]
    public float failureHeight = -8.56f;

    [SerializeField] UnityEvent onSpiderKill;

    private void Update() => failureCheck();

    private void failureCheck()
    {
        // If this is a mock spider, we shouldn't do anything when it hits bottom
        if(AutoDie)
            return;
        
        if (hasLost)
            return;
        
        if(Graphic.transform.position.y <= failureHeight && QTE.CurrentState == MinigameQTE.State.WAITING)
        {
            // hasLost is set first, so ForceFail and SpiderFell run only once per spider.
            hasLost = true;
            QTE.ForceFail();
            Manager?.SpiderFell();
        }
    }

    public void IncreaseSpeedOnMistake(float extraFactor = 1)
    {
        if(AutoDie)
            return;

        AnimationManager.IncreaseSpeed(extraFactor);
        if(Manager.IsTemporarySpeedBoostPossible)
            AnimationManager.Jolt();

        QTE.PlayFailEffect();
    }

    public void OnEnable() => StartCoroutine(beginQTEdelay());

    IEnumerator delayAutoDie()
    {
        yield return new WaitForSeconds(Random.Range(1.5f, 3.5f));
        QTE.ForceSuccess();
    }
    IEnumerator beginQTEdelay()
    {
        // With dangleDuration 2.5 the QTE starts after 0.25 seconds.
        yield return new WaitForSeconds(AnimationManager.dangleDuration / 10f);
        QTE.Begin(TargetGameInput, 100);
        if(AutoDie)
            StartCoroutine(delayAutoDie());
    }

    public void SucceededQTE()
    {
        onSpiderKill?.Invoke();
        AnimationManager.Kill();
        Swatter.Swat(this);
        hasWonQte = true;
        winTime = Time.time;
    }

    public bool HasLost()
    {
        // A finished win overrides the height test, so a spider swatted low is not counted as
        // lost.
        if(WinComplete)
            return false;
        
        return Graphic.transform.localPosition.y <= failureHeight;
    }

    public bool IsDone()
    {
        return WinComplete || Graphic.transform.localPosition.y <= failureHeight;
    }
}
