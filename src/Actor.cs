/*
 * Records an actor's hiding spot and its facing direction, and reports its position from its
 * transform.
 */
using ObveRen.GameManagement;
using UnityEngine;

namespace ZennoMex.ActorBase {

	public class Actor : MonoBehaviour {

		public InteractableHidingSpot HidingSpot;
		[SerializeField, Tooltip( "W or E" )] private string facingDirection;

		public Vector3 Position => transform.position;
		public string FacingDirection => facingDirection;

		public void SetFacingDirection( string direction ) {
			facingDirection = direction;
		}
	}
}
