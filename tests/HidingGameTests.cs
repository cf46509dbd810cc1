/*
 * Runs whole scenes frame by frame to check the hiding game: when the tutorial shows, how many
 * passes a game with no mechanic takes, how speeds are weighted and which side the first pass
 * starts on. Each test builds its scene through Frames.Build, which seeds Random with 1, so the
 * random draws repeat on every run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HidingGameTests
{
    [Fact]
    public void TheFirstGameShowsTheTutorialWinningHidesItAndASecondGameDoesNotShowIt()
    {
        var scene = Frames.Build("spider");
        var image = scene.Tutorial.GetComponent<Image>();
        scene.Spot.Interact();
        Engine.Run(1);
        Assert.True(scene.Tutorial.isVisible);
        Assert.Equal(0.75f, image.color.a, 0.001f);
        scene.Input("Interact", "press");
        // Waits up to 60 seconds for Settled, then lets one more second pass before checking that
        // the tutorial is hidden.
        Frames.Until(() => scene.Settled);
        Engine.Run(1);
        Assert.False(scene.Tutorial.isVisible);
        Assert.Equal(0, image.color.a, 0.001f);
        scene.Spot.Interact();
        Engine.Run(1);
        Assert.False(scene.Tutorial.isVisible);
    }

    [Fact]
    public void WithNoMechanicTheGameEndsWonAfterTheChosenNumberOfPasses()
    {
        var scene = Frames.Build("table");
        Engine.Set(scene.Timing, "GameMechanic", null);
        // A range from 2 to 2 fixes the pass count at two.
        scene.Timing.Iterations = new IntRange(2, 2);
        int passes = 0;
        // Each OnBonnieEnter raise counts as one pass.
        scene.Timing.OnBonnieEnter += () => passes++;
        scene.Spot.Interact();
        Frames.Until(() => scene.Settled);
        Assert.True(scene.Won);
        Assert.Equal(2, passes);
    }

    [Fact]
    public void PossibleSpeedsPicksEachSpeedByItsWeight()
    {
        var speeds = Engine.Get<HidingGameTiming.PossibleSpeeds>(Frames.Build("table").Timing, "Speeds");
        // Weights 1 and 3: the second speed, 1.5, three times in four.
        int fast = Enumerable.Range(0, 4000).Count(_ => speeds.getSpeed() == 1.5f);
        // The expected share is 0.75, and with 4000 draws one standard deviation is about 0.007,
        // so the ±0.03 band is more than four deviations wide.
        Assert.InRange(fast / 4000f, 0.72f, 0.78f);
    }

    [Theory]
    [InlineData(PlaceGoldBonnieAfterMinigame.HidingOrientation.FRONT, -10, 0, false)]
    [InlineData(PlaceGoldBonnieAfterMinigame.HidingOrientation.LEFT, -10, 10, true)]
    [InlineData(PlaceGoldBonnieAfterMinigame.HidingOrientation.RIGHT, -10, 10, false)]
    public void TheFirstPassStartsOnBonniesSideByXOrByZForLeftAndRightSpots(PlaceGoldBonnieAfterMinigame.HidingOrientation orientation, float x, float z, bool left)
    {
        var scene = Frames.Build("table");
        scene.Placement.Orientation = orientation;
        scene.Game.SpringBonnie.transform.position = new Vector3(x, 0, z);
        scene.Spot.Interact();
        // No frame runs after Interact, so Interact itself has already chosen the side.
        Assert.Equal(left, scene.Timing.GetAnimations.isLeft);
    }
}
