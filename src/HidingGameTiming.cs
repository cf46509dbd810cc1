/*
 * Runs a hiding minigame as a series of timed passes. BeginGame picks a pass count and a start
 * direction. delayAndPlay then waits, optionally shows the eye indicator, and plays one walk
 * animation at a weighted random speed. Each animation end returns through OnAnimationEnd, which
 * asks EndGame whether to fail, succeed or queue another pass. An assigned GameMechanic can end
 * the game early through its defeat and instant-win events, and with WinningEndsGame its HasWon
 * replaces the pass count as the success test.
 */
using System;
using System.Collections;
using UnityEngine;

public class HidingGameTiming : MonoBehaviour {

	[SerializeField] public IntRange Iterations = new IntRange(1, 1);
	[SerializeField, Tooltip( "Set at runtime" )] protected int chosenIterations;
	[SerializeField] private float JumpscareDuration = 1.5f;
	[SerializeField] private FloatRange JumpscareDelay = new FloatRange( 0.1f, 0.5f );
	[SerializeField, Tooltip( "When to kill?" )] private JumpscareJuncture JumpscareTiming;
	[SerializeField] private float ShakeMagnitude = 0.1f;
	[SerializeField] private bool immediateWinning;
	[SerializeField] private PossibleSpeeds Speeds;
	[SerializeField] private bool useIndicator;
	[SerializeField] private float indicatorWarningSeconds = 0.14f;
	[SerializeField] private FloatRange secondsBetweenPasses = new FloatRange( 2, 2 );
	[SerializeField] private FloatRange secondsAtEnd = new FloatRange( 0.5f, 1 );
	[SerializeField] protected StartDirectionType StartDirection;
	[SerializeField] protected bool chosenStartDirectionIsLeft;
	// ===== RUNTIME =====
	[SerializeField] private int executions;
	[SerializeField] private bool isBonnieOnscreen;
	[SerializeField] private bool hasGameEnded;
	[SerializeField] protected AlternatingAnimation Animations;
	[SerializeField] private HidingGameHousekeeping GameController;
	[SerializeField] private BreathingBonnieIndicator EyeIndicator;
	[SerializeField] protected MechanicHidingMinigame GameMechanic;
	[SerializeField] public CameraShake ScreenShake;
	[SerializeField] private CameraSway ScreenSway;
	[SerializeField] private HidingGameTutorialManager Tutorial;

	public Action OnBonnieEnter;
	public Action OnBonnieExit;
	private bool isFailureInitiated;
	// === DECORATORS === //
	bool EndViaIterations => GameMechanic == null || GameMechanic.WinningEndsGame == false;
	bool EndViaGameplay => GameMechanic != null && GameMechanic.WinningEndsGame;
	public bool HasGameEnded => hasGameEnded;
	public int Executions => executions;
	public bool IsBonnieOnScreen => isBonnieOnscreen;
	public bool IsWarningNeeded => GameMechanic == null;
	public bool HideIndicator => useIndicator == false;
	public AlternatingAnimation GetAnimations => Animations;

	/// <summary>
	/// totalWeights is serialized, so the total worked out here in the editor is the one getSpeed
	/// uses at runtime.
	/// </summary>
	public void OnValidate() {
		Speeds.Init();
	}

	public virtual void Awake() {
		if (GameMechanic) {
			GameMechanic.OnMinigameDefeat += ListenForFailure;
			GameMechanic.OnMinigameInstantWin += ListenForSuccess;
		}
	}

	protected virtual void chooseIterations() {
		// The int overload of Random.Range excludes its upper bound, so adding 1 makes
		// Iterations.Max reachable: Min 2 and Max 4 give 2, 3 or 4.
		chosenIterations = UnityEngine.Random.Range( Iterations.Min, Iterations.Max + 1 );

		chooseDirection();
	}

	protected void chooseDirection() {
		if ( StartDirection == StartDirectionType.BONNIE ) {
			chosenStartDirectionIsLeft = GetBonnieDirectionIsLeft();
			Animations.InitDirection( chosenStartDirectionIsLeft );
		} else if ( StartDirection == StartDirectionType.LEFT ) {
			chosenStartDirectionIsLeft = true;
			Animations.InitDirection( chosenStartDirectionIsLeft );
		} else if ( StartDirection == StartDirectionType.RIGHT ) {
			chosenStartDirectionIsLeft = false;
			Animations.InitDirection( chosenStartDirectionIsLeft );
		} else {
			Animations.InitRandom();
		}
	}

	/// <summary>
	/// Returns true when there is no GameManager. A LEFT or RIGHT hiding orientation compares the z
	/// axis, with RIGHT reversing the test. Any other orientation, or no placement at all, gives
	/// true when Oswald's x is at or below SpringBonnie's x.
	/// </summary>
	protected bool GetBonnieDirectionIsLeft() {

		if ( SingletonMB<GameManager>.Instance == null ) {
			return true;
		}
		if ( PlaceGoldBonnieAfterMinigame.CurrentBonniePlacement != null ) {
			
			if ( PlaceGoldBonnieAfterMinigame.CurrentBonniePlacement.Orientation == PlaceGoldBonnieAfterMinigame.HidingOrientation.LEFT ) {
				return SingletonMB<GameManager>.Instance.Oswald.Position.z <= SingletonMB<GameManager>.Instance.SpringBonnie.Position.z;
			} else if ( PlaceGoldBonnieAfterMinigame.CurrentBonniePlacement.Orientation == PlaceGoldBonnieAfterMinigame.HidingOrientation.RIGHT ) {
				return SingletonMB<GameManager>.Instance.Oswald.Position.z > SingletonMB<GameManager>.Instance.SpringBonnie.Position.z;
			} else {
				return SingletonMB<GameManager>.Instance.Oswald.Position.x <= SingletonMB<GameManager>.Instance.SpringBonnie.Position.x;
			}
		}
		else {
			return SingletonMB<GameManager>.Instance.Oswald.Position.x <= SingletonMB<GameManager>.Instance.SpringBonnie.Position.x;
		}
	}

	void OnDestroy() {
		if ( GameMechanic ) {
			GameMechanic.OnMinigameDefeat -= ListenForFailure;
			GameMechanic.OnMinigameInstantWin -= ListenForSuccess;
		}
	}

	public virtual void BeginGame() {
		Tutorial?.TriggerIfFirstTime();
		GameMechanic?.Begin();
		this.chooseIterations();
		StartCoroutine( delayAndPlay() );
	}

	public virtual void NoGame() {
		EyeIndicator.gameObject.SetActive( false );
		GameMechanic.Clear();
		GameController.ClearSearchFeedback();
	}

	/// <summary>
	/// Runs when a pass's animation finishes. Once the game has ended it only clears the onscreen
	/// flag and fires OnBonnieExit; otherwise it may finish the game or queue the next pass.
	/// </summary>
	public virtual void OnAnimationEnd() {
		isBonnieOnscreen = false;
		OnBonnieExit?.Invoke();
		if ( hasGameEnded ) {
			return;
		} else if ( useIndicator ) {
			EyeIndicator.StartUnseenTransition();
		}
		if ( EndGame() ) {
			return;
		}
		StartCoroutine( delayAndPlay() );
	}

	public void OnJumpscareAppear() {
		StartCoroutine( HandleJumpscare() );
	}

	private IEnumerator delayAndPlay() {

		yield return new WaitForSeconds( GetWalkDelay() );
		// The check is repeated after the delay because the mechanic's HasFailed or HasWon can
		// change while waiting.
		if ( EndGame() ) {
			yield break;
		}
		if ( useIndicator ) {
			EyeIndicator.StartSeenTransition();
			yield return new WaitForSeconds( indicatorWarningSeconds );
		}
		// executions counts passes started. With chosenIterations 3, the third pass still plays,
		// and EndGame reports success when that pass ends.
		executions++;
		isBonnieOnscreen = true;
		OnBonnieEnter?.Invoke();
		Animations.PlayAnimation( Speeds.getSpeed() );
	}

	protected virtual float GetWalkDelay() {
		return UnityEngine.Random.Range( secondsBetweenPasses.Min, secondsBetweenPasses.Max );
	}

	protected virtual float GetSecondsAtEnd() {
		return UnityEngine.Random.Range( secondsAtEnd.Min, secondsAtEnd.Max );
	}

	/// <summary>
	/// Returns false once the game has ended or a failure is underway, so repeated calls start no
	/// second outcome coroutine. Failure is tested first, so a failed mechanic takes priority over
	/// reaching the pass count.
	/// </summary>
	private bool EndGame() {

		if ( hasGameEnded || isFailureInitiated ) {
			return false;
		}

		if ( GameMechanic && GameMechanic.HasFailed ) {

			StartCoroutine( Failure() );
			hasGameEnded = true;
		} else if ( EndViaIterations && executions >= chosenIterations ) {

			StartCoroutine( Success() );
			hasGameEnded = true;
		} else if ( GameMechanic && EndViaGameplay && GameMechanic.HasWon ) {

			StartCoroutine( Success() );
			hasGameEnded = true;
		} else {
			hasGameEnded = false;
		}

		return hasGameEnded;
	}

	private IEnumerator Failure() {
		// This is set before the wait so that EndGame ignores calls during the jumpscare delay.
		isFailureInitiated = true;
		yield return new WaitForSeconds( UnityEngine.Random.Range( JumpscareDelay.Min, JumpscareDelay.Max ) );
		GameController.MinigameFailure();
	}

	/// <summary>
	/// Started by OnJumpscareAppear. It stops the sway, shakes the camera, clears the mechanic and
	/// search feedback and hides the eye indicator. After JumpscareDuration it marks Oswald
	/// captured and ends the game.
	/// </summary>
	private IEnumerator HandleJumpscare() {
		ScreenSway.StopImmediately();
		if ( ScreenShake != null ) {
			ScreenShake.Shake( ShakeMagnitude );
		}
		GameMechanic.Clear();
		GameController.ClearSearchFeedback();
		EyeIndicator.gameObject.SetActive( false );
		yield return new WaitForSeconds( JumpscareDuration );
		GameManagerCommands.SetOswaldCaptured();
		GameManagerCommands.GameOver();
	}

	private IEnumerator Success() {
		Tutorial?.MinigameWon();
		yield return new WaitForSeconds( GetSecondsAtEnd() );
		// A failure registered during the end delay overrides the success.
		if ( GameMechanic && GameMechanic.HasFailed ) {
			StartCoroutine( Failure() );
			yield break;
		}
		GameController.MinigameSuccess();
	}

	private void ListenForFailure() {
		// With BONNIE_OFFSCREEN timing nothing happens here, and EndGame detects the failure
		// through HasFailed at the next pass boundary.
		if ( JumpscareTiming == JumpscareJuncture.FAILURE_IMMEDIATE ) {
			StartCoroutine( Failure() );
			hasGameEnded = true;
		}
	}

	protected virtual void ListenForSuccess() {
		if (immediateWinning) {
			StartCoroutine( Success() );
		}
	}


	[Serializable]
	public enum JumpscareJuncture {
		FAILURE_IMMEDIATE, BONNIE_OFFSCREEN
	}

	[Serializable]
	public enum StartDirectionType {
		RANDOM, LEFT, RIGHT, BONNIE
	}

	[Serializable]
	public class PossibleSpeeds {

		[Serializable]
		public struct SpeedChance {
			public float Speed;
			public float Weight;
		}

		[SerializeField] private SpeedChance[] Options;
		[SerializeField] private float totalWeights;

		public void Init() {
			totalWeights = 0;
			foreach ( var c in Options ) {
				totalWeights += c.Weight;
			}
		}

		/// <summary>
		/// Weighted pick: a random value between 0 and totalWeights selects the first option whose
		/// running weight sum is greater than it. With weights 1 and 3 and a random value of 2.5,
		/// the first sum (1) fails and the second sum (4) returns the second speed. If no sum
		/// exceeds the value, as happens with no options, -1 is returned.
		/// </summary>
		public float getSpeed() {
			float rand = UnityEngine.Random.Range( 0, totalWeights );
			float accumulatedWeight = 0;
			foreach ( var c in Options ) {
				accumulatedWeight += c.Weight;
				if ( rand < accumulatedWeight ) {
					return c.Speed;
				}
			}
			return -1;
		}
	}
}
