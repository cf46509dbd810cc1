/*
 * Jitters the object's local position by up to magnitude on x and y every frame for duration
 * seconds, then puts it back where the shake began.
 */
using System.Collections;
using UnityEngine;

public class CameraShake : MonoBehaviour {

	[SerializeField] private float duration = 0.5f;

	public void Shake( float magnitude ) {
		StartCoroutine( shake( magnitude ) );
	}

	private IEnumerator shake( float magnitude ) {
		Vector3 restPosition = transform.localPosition;
		for ( float elapsed = 0; elapsed < duration; elapsed += Time.deltaTime ) {
			transform.localPosition = restPosition + new Vector3( Random.Range( -magnitude, magnitude ), Random.Range( -magnitude, magnitude ), 0 );
			yield return null;
		}
		transform.localPosition = restPosition;
	}
}
