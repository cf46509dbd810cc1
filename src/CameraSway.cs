/*
 * Sways the object along x as a sine of game time around its position at Awake, until
 * StopImmediately puts it back and halts it.
 */
using UnityEngine;

public class CameraSway : MonoBehaviour {

	[SerializeField] private float amplitude = 0.05f;
	[SerializeField, Tooltip( "Radians a second" )] private float frequency = 0.8f;
	private Vector3 restPosition;
	private bool isStopped;

	private void Awake() {
		restPosition = transform.localPosition;
	}

	private void Update() {
		if ( isStopped ) {
			return;
		}
		transform.localPosition = restPosition + new Vector3( Mathf.Sin( Time.time * frequency ) * amplitude, 0, 0 );
	}

	public void StopImmediately() {
		isStopped = true;
		transform.localPosition = restPosition;
	}
}
