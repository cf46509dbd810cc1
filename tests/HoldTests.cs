/*
 * Tests a hold-to-complete prompt minigame. Started builds the "hold" scene, zeroes the shared
 * wrong-button counter, hooks it to the controller's OnWrongButton event and steps one frame. Each
 * test then sends named inputs and advances time, checking completed holds, bar fill and
 * wrong-button feedback.
 */
using UnityEngine;
using Xunit;

public class HoldTests
{
    /// <summary>
    /// Static so the listener lambda can increment it; it outlives each test, which is why Started
    /// resets it before subscribing.
    /// </summary>
    static int wrongButtons;

    static Scene Started()
    {
        var scene = Frames.Build("hold");
        wrongButtons = 0;
        scene.Controller.OnWrongButton.AddListener(() => wrongButtons++);
        Engine.Step();
        return scene;
    }

    [Fact]
    public void HoldingItsKeyLongEnoughCompletesAPromptAndAnUntakenPressIsAWrongButton()
    {
        var scene = Started();
        Assert.Equal(3, ((RectTransform)scene.Holds[1].buttonImage.transform).sizeDelta.x);
        Assert.Equal(0, ((RectTransform)scene.Holds[0].buttonImage.transform).sizeDelta.x);
        scene.Input("Interact", "press");
        // Holding for 1.1 s completes the first prompt, while the 0.6 s holds in
        // AnEarlyReleaseResetsTheBar do not.
        Engine.Run(1.1f);
        Assert.Equal(1, scene.HoldsDone);
        Assert.False(scene.Holds[0].Graphic.activeSelf);
        // A key that no prompt takes counts once as a wrong button and tints the second prompt's
        // image red.
        scene.Input("Crouch", "press");
        Assert.Equal(1, wrongButtons);
        Assert.Equal(Color.red, scene.Holds[1].buttonImage.color);
    }

    [Fact]
    public void AnEarlyReleaseResetsTheBar()
    {
        var scene = Started();
        scene.Input("Interact", "press");
        Engine.Run(0.6f);
        scene.Input("Interact", "release");
        // Release empties the bar, so the second 0.6 s hold starts from zero and ends near half
        // full without completing.
        Assert.Equal(0, scene.Holds[0].ProgressBar.fillAmount);
        scene.Input("Interact", "press");
        Engine.Run(0.6f);
        Assert.Equal(0, scene.HoldsDone);
        Assert.InRange(scene.Holds[0].ProgressBar.fillAmount, 0.5f, 0.7f);
    }

    [Fact]
    public void ADeactivatedControllerIgnoresInput()
    {
        var scene = Started();
        // After Deactivate, neither a wrong key nor a 1.5 s hold changes the counter or the
        // completed holds.
        scene.Controller.Deactivate();
        scene.Input("Crouch", "press");
        scene.Input("Interact", "press");
        Engine.Run(1.5f);
        Assert.Equal(0, wrongButtons);
        Assert.Equal(0, scene.HoldsDone);
    }
}
