/*
 * Sets flags on the GameManager singleton, so that instance must have woken first.
 */
using UnityEngine;

public static class GameManagerCommands {

	public static void SetOswaldCaptured() {
		SingletonMB<GameManager>.Instance.IsOswaldCaptured = true;
	}

	public static void GameOver() {
		SingletonMB<GameManager>.Instance.IsGameOver = true;
		Debug.Log( "Game over" );
	}
}
