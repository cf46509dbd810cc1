/*
 * Reports a hiding game's end through the static OnAnyEnded, with the won flag and this game's
 * timing; after a failure, the timing is also told the jumpscare appears.
 */
using System;
using UnityEngine;

public class HidingGameHousekeeping : MonoBehaviour {

	public static event Action<bool, HidingGameTiming> OnAnyEnded;

	[SerializeField] private HidingGameTiming Timing;
	[SerializeField] private GameObject SearchFeedback;

	public void MinigameSuccess() {
		OnAnyEnded?.Invoke( true, Timing );
	}

	public void MinigameFailure() {
		OnAnyEnded?.Invoke( false, Timing );
		Timing.OnJumpscareAppear();
	}

	public void ClearSearchFeedback() {
		SearchFeedback.SetActive( false );
	}
}
