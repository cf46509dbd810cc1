/*
 * Switches the eye indicator by playing the animator's Seen or Unseen state.
 */
using UnityEngine;

public class BreathingBonnieIndicator : MonoBehaviour {

	[SerializeField] private Animator Animator;

	public void StartSeenTransition() {
		Animator.Play( "Seen" );
	}

	public void StartUnseenTransition() {
		Animator.Play( "Unseen" );
	}
}
