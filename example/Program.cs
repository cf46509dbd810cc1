/*
 * Runs one scene from the command line. It checks the arguments and reads timed input events from
 * standard input, then builds the scene and joins log listeners to it. It then steps frames,
 * delivering each event once its time has come, until the scene is settled or TimeCap seconds
 * pass, and prints the outcome. The checks returned by Watch must run after every step, because
 * they report changes by comparing each new reading with the one before.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The start: builds a scene, hands in the player's timed input from standard input, runs the frames
/// until the outcome is settled (or a time cap) and prints what happens.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds of game time after which the loop stops even if the scene is unsettled; events timed
    /// after this are never delivered.
    /// </summary>
    const float TimeCap = 120;

    public static int Main(string[] args)
    {
        string name = args.FirstOrDefault();
        int seedAt = Array.IndexOf(args, "--seed"), seed = 0;
        // && binds before ||, so usage is printed when the name is missing or unknown, or when
        // --seed has no integer after it; for example, "table --seed" fails because index 2 is
        // past the end of the two arguments.
        if (!Scene.Names.Contains(name) || seedAt >= 0 && (seedAt + 1 >= args.Length || !int.TryParse(args[seedAt + 1], out seed)))
        {
            Console.Error.WriteLine($"usage: SCENE [--seed N] [--auto], SCENE one of {string.Join(", ", Scene.Names)};");
            Console.Error.WriteLine("standard input: an event a line, SECONDS ACTION VALUE (Move X, or a key with press or release)");
            // Exit code 2 marks bad arguments; a run that ends returns 0 even when the hiding game
            // is lost.
            return 2;
        }
        // Seeding happens before the scene is built, so every later UnityEngine.Random call draws
        // from this seed.
        if (seedAt >= 0)
            UnityEngine.Random.InitState(seed);
        var events = ReadEvents(Console.In);
        var scene = Scene.Build(name, args.Contains("--auto"));
        var checks = Watch(scene);
        // In hiding scenes this sets Oswald's hiding spot and raises the spot's enter event, which
        // Scene.Build joined to Timing.BeginGame; the hold scene has no spot, so nothing starts
        // here.
        scene.Spot?.Interact();
        int next = 0;
        while (!scene.Settled && Time.time < TimeCap)
        {
            // Events are sorted by time, so next only moves forward: every event due by the
            // current time is delivered before the frame is stepped, several in one frame if they
            // share a time.
            for (; next < events.Count && events[next].Seconds <= Time.time; next++)
                if (!scene.Input(events[next].Action, events[next].Value))
                    Debug.Log($"not taken, skipped: {events[next].Action} {events[next].Value}");
            Engine.Step();
            // Checks run after each step, so a state change is logged once, in the first frame it
            // is seen.
            checks.ForEach(check => check());
        }
        PrintEnd(scene);
        return 0;
    }

    static List<(float Seconds, string Action, string Value)> ReadEvents(TextReader input)
    {
        var events = new List<(float Seconds, string Action, string Value)>();
        string line;
        for (int number = 1; (line = input.ReadLine()) != null; number++)
        {
            // A null separator splits on whitespace and empty entries are dropped, so "  1.5  Move
            // -1 " gives three parts; a blank line gives none and is skipped without a message.
            var parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // Invariant culture keeps the dot as the decimal mark whatever the locale; the action
            // and value are not checked here, since Scene.Input turns down what it cannot take.
            if (parts.Length == 3 && float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                events.Add((seconds, parts[1], parts[2]));
            else if (parts.Length > 0)
                Console.WriteLine($"line {number} cannot be read, skipped: {line}");
        }
        // OrderBy is stable, so events with equal times keep the order of their lines.
        return events.OrderBy(e => e.Seconds).ToList();
    }

    /// <summary>Prints what the scripts' events tell; the checks returned print what their state tells, once it changes.</summary>
    static List<Action> Watch(Scene scene)
    {
        var checks = new List<Action>();
        // was is read when the check is added, so a condition already true at the start is never
        // reported; a change to true logs text, and a change to false logs otherwise only when one
        // is given.
        void When(Func<bool> condition, string text, string otherwise = null)
        {
            bool was = condition();
            checks.Add(() =>
            {
                bool now = condition();
                if (now != was && (now || otherwise != null))
                    Debug.Log(now ? text : otherwise);
                was = now;
            });
        }
        void Hear(UnityEvent unityEvent, string text) => unityEvent.AddListener(() => Debug.Log(text));

        // These events are static and are raised for any instance, so they are joined outside the
        // per-scene blocks below.
        HidingGameHousekeeping.OnAnyEnded += (won, timing) => Debug.Log($"the hiding game ends: {(won ? "won" : "lost")}");
        MechanicHidingMinigame.OnInputInAutoMode += () => Debug.Log("auto mode: the input notice pulses");
        // A Unity object tests false when null; each block runs only in the scenes whose builder
        // set that field.
        if (scene.Timing)
        {
            scene.Timing.OnBonnieEnter += () => Debug.Log("Bonnie enters");
            scene.Timing.OnBonnieExit += () => Debug.Log("Bonnie leaves");
            scene.Mechanic.OnMinigameDefeat += () => Debug.Log("the minigame is failed");
            When(() => scene.Tutorial.isVisible, "tutorial shown", "tutorial hidden");
        }
        if (scene.Table)
        {
            var graphics = scene.Hand.GetComponent<HandTableclothGraphics>();
            // When the blower starts a blow, this names the first section whose blow is playing.
            Engine.Get<UnityEvent>(scene.Blower, "onStartBlow").AddListener(() =>
                Debug.Log($"cloth {scene.Cloths.First(c => c.IsPlaying()).zone} warned: hold it down"));
            Hear(Engine.Get<UnityEvent>(graphics, "onGrab"), "hand grabs the cloth");
            Hear(Engine.Get<UnityEvent>(graphics, "onRelease"), "hand lets go");
            foreach (var cloth in scene.Cloths)
            {
                Hear(Engine.Get<UnityEvent>(cloth, "OnFail"), $"cloth {cloth.zone} blows away: failed");
                When(cloth.HasWon, $"cloth {cloth.zone} held down: won");
            }
        }
        if (scene.Spider)
        {
            When(() => scene.QTE.CurrentState == MinigameQTE.State.WAITING, $"spider QTE begun: press {scene.Spider.TargetGameInput}");
            Hear(scene.QTE.OnMistake, "wrong key: the spider speeds up");
            Hear(Engine.Get<UnityEvent>(scene.Spider, "onSpiderKill"), "spider killed");
            When(() => scene.Spider.hasLost, "spider fell");
        }
        if (scene.Controller)
        {
            foreach (var hold in scene.Holds)
                Hear(hold.OnSuccess, $"hold {hold.TargetGameInput} complete");
            Hear(scene.Controller.OnWrongButton, "wrong button");
        }
        return checks;
    }

    /// <summary>
    /// The hold scene reports only how many prompts completed; every other scene reports the hiding
    /// game's result, the capture and game-over flags, and Bonnie's position and facing.
    /// </summary>
    static void PrintEnd(Scene scene)
    {
        if (scene.Controller)
        {
            Console.WriteLine($"outcome: {scene.HoldsDone} of {scene.Holds.Length} hold prompts complete");
            return;
        }
        var bonnie = scene.Game.SpringBonnie;
        // Won is still null when the time cap ends the run before this scene's hiding game ends.
        Console.WriteLine($"outcome: {(scene.Won == null ? "not settled" : scene.Won.Value ? "won" : "lost")}");
        Console.WriteLine($"Oswald captured: {(scene.Game.IsOswaldCaptured ? "yes" : "no")}; game over: {(scene.Game.IsGameOver ? "yes" : "no")}");
        Console.WriteLine($"SpringBonnie at {bonnie.Position}, facing {(bonnie.FacingDirection == "" ? "not set" : bonnie.FacingDirection)}");
    }
}
