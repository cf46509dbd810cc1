/*
 * Tells whether Oswald and SpringBonnie, read from the GameManager singleton, are within
 * nearbyDistance of each other, which is 3 by default.
 */
using UnityEngine;

public class HidingLocationManager : SingletonMB<HidingLocationManager> {

	[SerializeField] private float nearbyDistance = 3;

	public bool IsBonnieNearby() {
		var game = SingletonMB<GameManager>.Instance;
		return Vector3.Distance( game.Oswald.Position, game.SpringBonnie.Position ) <= nearbyDistance;
	}
}
