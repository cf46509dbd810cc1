/*
 * Tests the spider-drop minigame. Dropping builds the scene, optionally in auto mode, interacts
 * with the spot and runs frames until the QTE is WAITING, so each test starts with the key prompt
 * open. Tests read private fields by name through Engine.Get, send inputs, and use Frames.Until to
 * wait for visible states before timing them against Time.time.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class SpiderTests
{
    static Scene Dropping(bool auto = false)
    {
        var scene = Frames.Build("spider", auto);
        scene.Spot.Interact();
        Frames.Until(() => scene.QTE.CurrentState == MinigameQTE.State.WAITING);
        return scene;
    }

    [Fact]
    public void ItsKeyInTimeKillsItAndTheWebAndTheFlingLastTheirOwnDurations()
    {
        var scene = Dropping();
        int kills = 0;
        // Subscribed before the key press so the single kill is counted.
        Engine.Get<UnityEvent>(scene.Spider, "onSpiderKill").AddListener(() => kills++);
        var death = scene.Spider.GetComponent<SpiderDeathAnimation>();
        var dying = Engine.Get<GameObject>(death, "DyingSpider");
        var line = Engine.Get<LineRenderer>(death, "Line");
        scene.Input("Interact", "press");
        Assert.Equal(1, kills);
        Assert.True(Engine.Get<Animator>(scene.Spider.Swatter, "Animator").GetCurrentAnimatorStateInfo(0).IsName("SwatLeft"));

        Frames.Until(() => dying.activeSelf);
        // Both durations are measured from the frame the dying spider appears; the 0.03 s
        // tolerance allows for frame granularity.
        float begun = Time.time;
        // Target is the living spider's local x minus SpiderTargetX; the fling is over once the
        // dying spider is within 0.001 of it.
        float targetX = Engine.Get<GameObject>(death, "LivingSpider").transform.localPosition.x - Engine.Get<float>(death, "SpiderTargetX");
        // The web has finished when the line's start width reaches zero.
        Frames.Until(() => line.startWidth == 0);
        Assert.Equal(Engine.Get<float>(death, "webDuration"), Time.time - begun, 0.03f);
        Frames.Until(() => Math.Abs(dying.transform.localPosition.x - targetX) < 0.001f);
        Assert.Equal(Engine.Get<float>(death, "spiderDuration"), Time.time - begun, 0.03f);

        Frames.Until(() => scene.Settled);
        Assert.True(scene.Won);
    }

    [Theory]
    [InlineData(true, 1.75f + 9)]
    [InlineData(false, 1.75f)]
    public void AWrongKeySpeedsItUpWithTheJoltOnlyWhereABoostIsPossible(bool boost, float animationSpeed)
    {
        var scene = Dropping();
        scene.Spiders.IsTemporarySpeedBoostPossible = boost;
        // The wrong key comes 0.3 s into the drop.
        Engine.Run(0.3f);
        scene.Input("Jump", "press");
        Engine.Step();
        // The animator speed is 1.75 + 9 with a boost allowed and stays 1.75 without. Either way,
        // the prompt turns red and stays WAITING, so a wrong key does not end the QTE.
        Assert.Equal(animationSpeed, Engine.Get<Animator>(scene.Spider.AnimationManager, "Animator").speed, 0.001f);
        Assert.Equal(Color.red, Engine.Get<Image>(scene.QTE, "buttonImage").color);
        Assert.Equal(MinigameQTE.State.WAITING, scene.QTE.CurrentState);
    }

    [Fact]
    public void NoKeyLetsItFallAndTheHidingGameFails()
    {
        var scene = Dropping();
        // A move is not the prompt's key, so the notice stays Idle and the spider falls, failing
        // the QTE and ending the game.
        scene.Input("Move", "1");
        Assert.True(scene.Notice.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
        Frames.Until(() => scene.Settled);
        Assert.True(scene.Spider.hasLost);
        Assert.Equal(MinigameQTE.State.FAILED, scene.QTE.CurrentState);
        Assert.False(scene.Won);
        Assert.True(scene.Game.IsGameOver);
    }

    [Fact]
    public void InAutoModeInputPulsesTheNoticeAndTheSpiderDiesByItself()
    {
        var scene = Dropping(auto: true);
        // In auto mode the same move pulses the notice instead, and the QTE succeeds without any
        // key.
        scene.Input("Move", "1");
        Assert.True(scene.Notice.GetCurrentAnimatorStateInfo(0).IsName("AutoHidingMinigameNotifPulse"));
        Frames.Until(() => scene.Settled);
        Assert.True(scene.Won);
        Assert.Equal(MinigameQTE.State.SUCCEEDED, scene.QTE.CurrentState);
    }

    [Fact]
    public void SetRandomPositionChangesOnlyTheChosenAxesToAnOption()
    {
        var scene = Dropping();
        var position = scene.Spider.transform.localPosition;
        Assert.Contains(scene.Spider.GetComponent<SetRandomPosition>().Options, option => option.x == position.x);
        // Only x comes from an option; y and z stay 0.
        Assert.Equal((0f, 0f), (position.y, position.z));
    }
}
