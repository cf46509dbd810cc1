/*
 * The scene's singleton, holding both actors and the capture and game-over flags.
 */
using ZennoMex.ActorBase;

public class GameManager : SingletonMB<GameManager> {

	public Actor Oswald;
	public Actor SpringBonnie;
	public bool IsOswaldCaptured;
	public bool IsGameOver;
}
