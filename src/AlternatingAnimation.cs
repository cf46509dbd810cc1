using System.Collections;
using UnityEngine;

/// <summary>
/// Plays Bonnie's pass from the side she is on to the other, then tells the timing that the pass
/// is over.
/// </summary>
public class AlternatingAnimation : MonoBehaviour {

	[SerializeField] private Animator Animator;
	[SerializeField] private HidingGameTiming Timing;
	[SerializeField, Tooltip( "Length of a pass at speed 1" )] private float passSeconds = 4;

	[Tooltip( "Bonnie's side: where the last pass ended and the next starts" )]
	public bool isLeft;

	public void InitDirection( bool isLeft ) {
		this.isLeft = isLeft;
	}

	public void InitRandom() {
		isLeft = Random.Range( 0, 2 ) == 0;
	}

	public void PlayAnimation( float speed ) {
		Animator.speed = speed;
		Animator.Play( isLeft ? "LeftToRight" : "RightToLeft" );
		StartCoroutine( pass( speed ) );
	}

	private IEnumerator pass( float speed ) {
		yield return new WaitForSeconds( passSeconds / speed );
		isLeft = !isLeft;
		Timing.OnAnimationEnd();
	}
}
