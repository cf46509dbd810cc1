using UnityEngine;

using ObveRen.ActorComponents.MovementComponents;
using ObveRen.GameManagement;
using static GameObjectHelper;


public class PlaceGoldBonnieAfterMinigame : MonoBehaviour
{
	/// <summary>
	/// Orientation decides whether the companion's facing comes from the minigame outcome (FRONT)
	/// or is fixed (LEFT/RIGHT).
	/// </summary>
	public enum HidingOrientation
	{
		FRONT,
        LEFT,
        RIGHT
    }

    [SerializeField] private InteractableHidingSpot HidingSpot;

    [SerializeField] GameObject ScreenLeftPoint;
    [SerializeField] GameObject ScreenRightPoint;

    [SerializeField] AIControllerUtility ActorController;

    [Tooltip("Which way the hiding spot entrance faces")]
    public HidingOrientation Orientation;


    // 'true' if this hiding spot points straight screen, and mini-games are not over yet - which means we must dynamically choose the direction to point Bonnie
    // depending on how the mini-game ended (not the previous position of Oswald when he started the mini-game)
    private bool isDirectionDynamic => dynamicallyChooseFacingDirection;

    private bool dynamicallyChooseFacingDirection = true;
    private bool explicitDirectionIsWest = true;

    public static PlaceGoldBonnieAfterMinigame CurrentBonniePlacement;

    private void OnEnable()
	{
		// Subscribed while enabled only; every placement hears every hiding game's end and filters
		// by its own hiding spot.
		HidingGameHousekeeping.OnAnyEnded += hidingGameEnded;
        HidingSpot.OnEnterEvent.AddListener(OnEnterHidingspot);

        if (Orientation == HidingOrientation.LEFT)
        {
            dynamicallyChooseFacingDirection = false;
            explicitDirectionIsWest = true;
        }
        else if (Orientation == HidingOrientation.RIGHT)
        {
            dynamicallyChooseFacingDirection = false;
            explicitDirectionIsWest = false;
        }
        else
		{
            dynamicallyChooseFacingDirection = true;
        }
	}

	private void OnDisable()
	{
		HidingGameHousekeeping.OnAnyEnded -= hidingGameEnded;
        HidingSpot.OnEnterEvent.RemoveListener(OnEnterHidingspot);
	}

    private void OnEnterHidingspot()
	{
        // Records the hiding spot last entered; cleared again whenever any hiding game ends.
        CurrentBonniePlacement = this;
    }

	private void hidingGameEnded(bool winState, HidingGameTiming Timing)
	{
        // Cleared before the ownership check, so it is reset even when this spot was not the one
        // used.
        CurrentBonniePlacement = null;

        // Only the placement for the spot Oswald actually hid in moves the companion.
        if (SingletonMB<GameManager>.Instance.Oswald.HidingSpot != HidingSpot)
            return;

        // When Oswald hides and goes to a hiding game, the SpiritTransponderArrows.cs script is disabled on both Oswald and Bonnie, meaning the 'Timing' data should be our target data
        // I just want to be safe here and check for null references.
        if (Timing == null || Timing.GetAnimations == null)
            return;

        // NOTE: GetAnimations is responsible for determining which animator component is active, based on the minigames that Oswald is hiding behind
        // (not necessarily which hiding spot the player is currently on when the minigame ends)
        // This is correct and what we want, since Bonnie will go where Oswald went
        bool minigameEndedLeft = Timing.GetAnimations.isLeft;
        setGoldBonniePosition(minigameEndedLeft);
    }

    /// <summary>
    /// For FRONT spots facing follows the side the minigame ended on; for LEFT and RIGHT it is
    /// fixed and minigameEndedLeft is ignored.
    /// </summary>
    void setFacingDirection(bool minigameEndedLeft)
    {
        if (dynamicallyChooseFacingDirection)
        {
            // if Bonnie is on left side of screen, she must be facing West (to point back at you), and versa for East. (Directions are flipped)
            if (minigameEndedLeft)
                SingletonMB<GameManager>.Instance?.SpringBonnie?.SetFacingDirection("W");
            else
                SingletonMB<GameManager>.Instance?.SpringBonnie?.SetFacingDirection("E");
        }
        else
        {
            if (explicitDirectionIsWest)
                SingletonMB<GameManager>.Instance?.SpringBonnie?.SetFacingDirection("W");
            else
                SingletonMB<GameManager>.Instance?.SpringBonnie?.SetFacingDirection("E");
        }
    }

    // The position we just saw in mini-games that she was at, we can disguise it on the normal screen, 

    private void setGoldBonniePosition(bool isLeft)
    {
        setFacingDirection(isLeft);

        GameObject whereWeGoing;
        if (isLeft)
            whereWeGoing = ScreenLeftPoint;
        else
            whereWeGoing = ScreenRightPoint;

        // With no point assigned for that side, only the facing changes and the position stays.
        if (whereWeGoing != null)
        {
            // Nav position setting doesn't work well (in testing) when you just finish mini-game
            ActorController.TeleportToTarget(whereWeGoing.transform.position);
        }
    }
}
