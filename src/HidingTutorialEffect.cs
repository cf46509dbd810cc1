/*
 * Fades a UI rect in to targetOpacity or out to zero with LeanTween, using unscaled time so the
 * fade still runs when Time.timeScale is zero.
 */
using UnityEngine;

public class HidingTutorialEffect : MonoBehaviour {

    [SerializeField] private RectTransform Rect;
    [SerializeField] private float targetOpacity = 0.75f;
    [SerializeField] private float appearSeconds = 1f;
    [SerializeField] private float disappearSeconds = 1f;
    [SerializeField] private bool isAppearing;
    [SerializeField] private bool isDisappearing;

    public bool isVisible;

    public void Appear() {

        // Further Appear calls are ignored until Disappear runs, so a fade in progress is not
        // restarted.
        if ( isAppearing ) {
            return;
        }
        isAppearing = true;
        isDisappearing = false;
        isVisible = true;

        // Cancelling first stops an earlier fade from fighting this one over alpha.
        LeanTween.cancel( Rect );
        LeanTween.alpha( Rect, targetOpacity, appearSeconds ).setIgnoreTimeScale( true );
    }

    public void Disappear() {
        if ( isDisappearing ) {
            return;
        }
        isAppearing = false;
        isDisappearing = true;
        isVisible = false;

        LeanTween.cancel( Rect );
        LeanTween.alpha( Rect, 0, disappearSeconds ).setIgnoreTimeScale( true );
    }
}
