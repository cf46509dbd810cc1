using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's clock and scene are one for the process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TableTests
{
    // The player: moves the hand over the warned section and lets go there, or never moves.
    static void Play(Scene scene, bool hold)
    {
        float sent = 0;
        while (!scene.Settled && Time.time < 120)
        {
            var warned = scene.Cloths.FirstOrDefault(c => c.IsPlaying());
            float gap = hold && warned ? warned.transform.position.x - scene.Hand.transform.position.x : 0;
            float move = Math.Abs(gap) < 40 ? 0 : Math.Sign(gap);
            if (move != sent)
                scene.Input("Move", (sent = move).ToString(CultureInfo.InvariantCulture));
            Engine.Step();
        }
    }

    [Fact]
    public void HoldingEachWarnedSectionWinsAndBonnieEndsWhereTheLastPassEndedFacingBack()
    {
        var scene = Frames.Build("table");
        int passes = 0;
        scene.Timing.OnBonnieExit += () => passes++;
        scene.Spot.Interact();
        Play(scene, hold: true);
        Assert.True(scene.Won);
        Assert.True(scene.Table.HasWon);
        Assert.True(scene.Cloths.Count(c => c.HasWon()) > 1);
        // Bonnie, right of Oswald, starts on the left; each pass ends on the other side.
        bool left = passes % 2 == 0;
        Assert.Equal(left ? -6 : 6, scene.Game.SpringBonnie.Position.x);
        Assert.Equal(left ? "W" : "E", scene.Game.SpringBonnie.FacingDirection);
    }

    [Fact]
    public void AClothLeftToBlowFailsTheGameWithAJumpscareAndGameOver()
    {
        var scene = Frames.Build("table");
        scene.Spot.Interact();
        Play(scene, hold: false);
        Assert.False(scene.Won);
        Assert.True(scene.Table.HasFailed);
        Assert.False(scene.Table.gameObject.activeSelf);
        Assert.True(scene.Game.IsOswaldCaptured);
        Assert.True(scene.Game.IsGameOver);
    }

    [Theory]
    [InlineData("table", "HouseAnimator", 0.26027396f, null)]
    [InlineData("bed", "PizzeriaAnimator", 0.26027396f, "MasterBedBlanketColor")]
    [InlineData("pizzeria", "PizzeriaAnimator", 0f, "PizzeraTableclothColor")]
    public void EachSetUpPicksItsAnimatorExitsAndColour(string name, string animator, float middleExit, string colour)
    {
        var blower = Frames.Build(name).Blower;
        Assert.Same(Engine.Get<Animator>(blower, animator), Engine.Get<Animator>(blower, "Animator"));
        Assert.Equal(middleExit, blower.ProperExitTimes.GetTime(WavingCloth.SectionZone.Middle));
        Assert.Equal(colour == null ? Color.white : Engine.Get<Color>(blower, colour), Engine.Get<SpriteRenderer>(blower, "PizzeriaTablecloth").color);
    }

    [Fact]
    public void TheHandRampsTowardItsInputAndStopsAtItsBounds()
    {
        var scene = Frames.Build("table");
        scene.Spot.Interact();
        scene.Input("Move", "1");
        Engine.Run(0.1f);
        // Half way up its 0.2 s ramp it has gone less than half as far as at full speed.
        Assert.InRange(scene.Hand.transform.localPosition.x, 1, scene.Hand.maxSpeed * 0.1f / 2);
        Engine.Run(3);
        Assert.Equal(422.24f, scene.Hand.transform.localPosition.x);
        // Let go while moving left, it slows down over its deceleration rather than stopping dead.
        scene.Input("Move", "-1");
        Engine.Run(0.5f);
        scene.Input("Move", "0");
        float released = scene.Hand.transform.localPosition.x;
        Engine.Run(0.05f);
        Assert.True(scene.Hand.transform.localPosition.x < released - 1);
    }

    [Fact]
    public void TheTableTurnsItselfOffWhenBonnieIsNearby()
    {
        var scene = Frames.Build("table");
        scene.Game.SpringBonnie.transform.position = new Vector3(1, 0, 0);
        scene.Spot.Interact();
        Engine.Run(5);
        Assert.False(scene.Table.gameObject.activeSelf);
    }
}
