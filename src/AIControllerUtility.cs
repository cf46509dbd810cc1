using UnityEngine;

namespace ObveRen.ActorComponents.MovementComponents {

	/// <summary>
	/// Moves the actor whose object it is on.
	/// </summary>
	public class AIControllerUtility : MonoBehaviour {

		public void TeleportToTarget( Vector3 target ) {
			transform.position = target;
		}
	}
}
