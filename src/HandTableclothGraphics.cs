/*
 * Swaps between an open and a closed graphic based on an overlap flag. overlap() must be called
 * every frame to keep the closed state, and onGrab or onRelease fires once for each change.
 */
using UnityEngine;

public class HandTableclothGraphics : MonoBehaviour {

    [SerializeField] private bool isOverlapping;
    [SerializeField] private GameObject OpenGraphic;
    [SerializeField] private GameObject ClosedGraphic;
    [SerializeField] private UnityEngine.Events.UnityEvent onGrab;
    [SerializeField] private UnityEngine.Events.UnityEvent onRelease;

    public float gameplayHalfWidth = 30;

    private void LateUpdate() {

        if ( isOverlapping ) {
            if ( OpenGraphic.activeSelf ) {
                OpenGraphic.SetActive( false );
                ClosedGraphic.SetActive( true );
                onGrab?.Invoke();
            }
        } else {
            if ( ClosedGraphic.activeSelf ) {
                OpenGraphic.SetActive( true );
                ClosedGraphic.SetActive( false );
                onRelease?.Invoke();
            }
        }

        // Clearing the flag here means it lasts only one frame, so if overlap() is not called
        // again, the next LateUpdate releases.
        isOverlapping = false;
    }

    public void overlap() {
        isOverlapping = true;
    }
}
