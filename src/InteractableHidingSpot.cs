using UnityEngine;
using UnityEngine.Events;

namespace ObveRen.GameManagement {

	public class InteractableHidingSpot : MonoBehaviour {

		public UnityEvent OnEnterEvent = new UnityEvent();

		/// <summary>
		/// The player's interaction: Oswald hides here.
		/// </summary>
		public void Interact() {
			SingletonMB<GameManager>.Instance.Oswald.HidingSpot = this;
			OnEnterEvent.Invoke();
		}
	}
}
