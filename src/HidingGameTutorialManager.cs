using UnityEngine;

public class HidingGameTutorialManager : MonoBehaviour {

    [SerializeField] private HidingTutorialEffect Effect;
    [SerializeField] private bool hasTriggered;

    /// <summary>
    /// Only the first hiding game shows the tutorial.
    /// </summary>
    public void TriggerIfFirstTime() {
        if ( hasTriggered ) {
            return;
        }
        hasTriggered = true;
        Effect.Appear();
    }

    public void MinigameWon() {
        Effect.Disappear();
    }
}
