using System;
using UnityEngine;
using Xunit;

/// <summary>Builds a scene with a fixed seed, and runs frames until something holds.</summary>
static class Frames
{
    public static Scene Build(string name, bool auto = false)
    {
        UnityEngine.Random.InitState(1);
        return Scene.Build(name, auto);
    }

    public static void Until(Func<bool> condition, float seconds = 60)
    {
        for (float end = Time.time + seconds; !condition(); Engine.Step())
            Assert.True(Time.time < end, "timed out");
    }
}
