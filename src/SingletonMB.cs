using UnityEngine;

/// <summary>
/// The one instance of T in the scene, set when it wakes.
/// </summary>
public class SingletonMB<T> : MonoBehaviour where T : SingletonMB<T> {

	public static T Instance { get; private set; }

	protected virtual void Awake() {
		Instance = ( T ) this;
	}
}
