/*
 * Builds one of five scenes from components, with their fields set by name through Engine.Set, and
 * then calls Engine.Load. The "hold" scene is two hold prompts under a controller. Every other
 * name builds a hiding game around one mechanic: the spider QTE for "spider", or otherwise the
 * tablecloth mechanic, and table, bed and pizzeria differ only in which Blower initializer runs.
 * Input routes player actions to the mechanic, the QTE or the controller. Won, which this scene's
 * HidingGameHousekeeping end sets, and HoldsDone, which hold successes raise, feed Settled.
 */
using System;
using System.Globalization;
using System.Linq;
using ObveRen.ActorComponents.MovementComponents;
using ObveRen.GameManagement;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using ZennoMex.ActorBase;

/// <summary>
/// The scenes of the start, made of the project's classes as the engine would load them: objects,
/// serialized fields set by name, UnityEvents joined. The tests build the same scenes.
/// </summary>
public class Scene
{
    /// <summary>
    /// Names are the only scenes Program accepts; Build treats every name other than "hold" and
    /// "spider" as the tablecloth mechanic.
    /// </summary>
    public static readonly string[] Names = { "table", "bed", "pizzeria", "spider", "hold" };

    /// <summary>
    /// One InputAction for each KeyMap name plus Move; prompts and Input look actions up by these
    /// names.
    /// </summary>
    public InputActionAsset Actions;
    public GameManager Game;
    public InteractableHidingSpot Spot;
    public PlaceGoldBonnieAfterMinigame Placement;
    public HidingGameTiming Timing;
    public HidingTutorialEffect Tutorial;
    public Animator Notice;
    public MechanicHidingMinigame Mechanic;
    public TableHidingMinigame Table;
    public TableclothAnimatorManager Blower;
    public WavingCloth[] Cloths;
    public OneDimensionalMovementMinigame Hand;
    public SpiderHidingMinigame Spiders;
    public FallingSpider Spider;
    public MinigameQTE QTE;
    public HoldQTEController Controller;
    public HoldQTE[] Holds;
    /// <summary>
    /// Null until this scene's hiding game ends, then the won flag of that end.
    /// </summary>
    public bool? Won;
    /// <summary>
    /// Raised by each hold prompt's OnSuccess; Settled compares it with Holds.Length.
    /// </summary>
    public int HoldsDone;

    /// <summary>The hiding game has ended and, after a failure, the game is over; or every hold prompt is done.</summary>
    public bool Settled => Controller ? HoldsDone == Holds.Length : Won == true || Won == false && Game.IsGameOver;

    /// <summary>Ends the scene before, builds and loads SCENE; a hiding game begins when Oswald enters Spot.</summary>
    public static Scene Build(string name, bool auto = false)
    {
        Engine.Reset();
        var scene = new Scene();
        // Four KeyMap names plus "Move" give five actions.
        scene.Actions = new InputActionAsset(Enum.GetNames<GameInput.KeyMap>().Append("Move").Select(n => new InputAction(n)).ToArray());
        if (name == "hold")
            scene.BuildHold();
        else
            scene.BuildHiding(name == "spider" ? scene.BuildSpider() : scene.BuildTable(), auto);
        // Every component is created and configured before loading, so loading finds complete
        // objects.
        Engine.Load();
        // After the placement's own listener (joined in its OnEnable), which marks this spot as Bonnie's
        // placement before the game begins.
        scene.Spot?.OnEnterEvent.AddListener(scene.Timing.BeginGame);
        // Only the tablecloth scenes have a Blower; the spider and hold scenes match no branch.
        if (name == "table")
            scene.Blower.initializeForHouse_Table();
        else if (name == "bed")
            scene.Blower.initializeForHouse_Bed();
        else if (name == "pizzeria")
            scene.Blower.initializeForPizzeria();
        return scene;
    }

    /// <summary>The player's input: Move with a value along x (0 lets go) goes to the mechanic; a KeyMap name
    /// with press or release to the scene's prompt. False when the scene takes no such input.</summary>
    public bool Input(string action, string value)
    {
        // Example: "Move -1" builds a context with value (-1, 0), the first flag true and the
        // second false; "Move 0" flips both flags. The hold scene has no Mechanic and falls
        // through to the key checks.
        if (action == "Move" && Mechanic && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
        {
            Mechanic.OnMoveInput(new InputAction.CallbackContext(Actions.FindAction(action), x != 0, x == 0, new Vector2(x, 0)));
            return true;
        }
        // Turned down: names that are not KeyMap values, values other than press or release, and
        // tablecloth scenes, which have neither a QTE nor a Controller.
        if (!Enum.TryParse<GameInput.KeyMap>(action, out _) || value != "press" && value != "release" || !QTE && !Controller)
            return false;
        // press sets the first flag and release sets the second; MinigameQTE.OnInput acts only on
        // the first, so a release does nothing there.
        var ctx = new InputAction.CallbackContext(Actions.FindAction(action), value == "press", value == "release");
        // A scene has either a QTE (spider) or a Controller (hold), never both.
        if (QTE)
            QTE.OnInput(ctx);
        else
            Controller.OnInput(ctx);
        return true;
    }

    /// <summary>
    /// Builds the shared hiding game: GameManager with both actors, the spot and Bonnie's
    /// placement, the timing with its pass animation, eye indicator, camera effects and tutorial,
    /// and the auto-mode notice.
    /// </summary>
    void BuildHiding(MechanicHidingMinigame mechanic, bool auto)
    {
        Mechanic = mechanic;
        Engine.Set(Mechanic, "WinningEndsGame", true, "isAutoMode", auto);
        var manager = Object("GameManager");
        // Bonnie starts at x 10 and Oswald at 0, so the distance of 10 is beyond
        // HidingLocationManager's default nearbyDistance of 3.
        var bonnie = Object("SpringBonnie", x: 10);
        Game = Add<GameManager>(manager, "Oswald", Add<Actor>(Object("Oswald")), "SpringBonnie", Add<Actor>(bonnie));
        Add<HidingLocationManager>(manager);
        var spot = Object("HidingSpot");
        Spot = Add<InteractableHidingSpot>(spot);
        // Screen points sit at x -6 and 6; the placement moves Bonnie through the
        // AIControllerUtility on her object.
        Placement = Add<PlaceGoldBonnieAfterMinigame>(spot, "HidingSpot", Spot, "ScreenLeftPoint", Object("ScreenLeft", x: -6),
            "ScreenRightPoint", Object("ScreenRight", x: 6), "ActorController", Add<AIControllerUtility>(bonnie));

        var game = Object("HidingGame");
        Timing = game.AddComponent<HidingGameTiming>();
        var speeds = new HidingGameTiming.PossibleSpeeds();
        // Two speed options: 1 with weight 1, and 1.5 with weight 3.
        Engine.Set(speeds, "Options", new[] { Speed(1, 1), Speed(1.5f, 3) });
        var pass = Object("BonniePass", game);
        // Pass clips last 4 seconds, matching AlternatingAnimation's default passSeconds; at speed
        // 1.5 a pass lasts 4 / 1.5 ≈ 2.67 seconds.
        var passAnimator = AddAnimator(pass, null, ("LeftToRight", 4), ("RightToLeft", 4));
        var eye = Object("EyeIndicator", game);
        var camera = Object("Camera");
        var prompt = Object("TutorialPrompt", game, rect: true);
        // Alpha 0 makes the tutorial prompt start invisible.
        prompt.AddComponent<Image>().color = new Color(1, 1, 1, 0);
        Tutorial = Add<HidingTutorialEffect>(prompt, "Rect", prompt.transform);
        Engine.Set(Timing, "Iterations", new IntRange(2, 3), "Speeds", speeds, "useIndicator", true,
            "StartDirection", HidingGameTiming.StartDirectionType.BONNIE, "GameMechanic", Mechanic,
            "Animations", Add<AlternatingAnimation>(pass, "Animator", passAnimator, "Timing", Timing),
            "GameController", Add<HidingGameHousekeeping>(game, "Timing", Timing, "SearchFeedback", Object("SearchFeedback", game)),
            "EyeIndicator", Add<BreathingBonnieIndicator>(eye, "Animator", AddAnimator(eye, null, ("Seen", 0.5f), ("Unseen", 0.5f))),
            "ScreenShake", Add<CameraShake>(camera), "ScreenSway", Add<CameraSway>(camera),
            "Tutorial", Add<HidingGameTutorialManager>(game, "Effect", Tutorial));
        var notice = Object("AutoModeNotice");
        Notice = AddAnimator(notice, null, ("AutoHidingMinigameNotifPulse", 0.5f));
        Add<HidingMinigameInputNotification>(notice, "animator", Notice);
        // The event is static and reaches every subscriber, so comparing the timing keeps other
        // hiding games from setting this scene's Won.
        HidingGameHousekeeping.OnAnyEnded += (won, timing) =>
        {
            if (timing == Timing)
                Won = won;
        };
    }

    MechanicHidingMinigame BuildTable()
    {
        // The table starts inactive; MechanicHidingMinigame.Begin activates it when a round
        // starts.
        var table = Object("Table", active: false);
        var hand = Object("Hand", table, rect: true);
        // The hand accelerates over 0.2 s to at most 600 units a second and decelerates over 0.1
        // s, both along a linear curve.
        Hand = Add<OneDimensionalMovementMinigame>(hand, "accelerationCurve", Linear(), "decelerationCurve", Linear(),
            "accelerationDuration", 0.2f, "decelerationDuration", 0.1f, "maxSpeed", 600f);
        var graphics = Add<HandTableclothGraphics>(hand, "OpenGraphic", Object("Open", hand), "ClosedGraphic", Object("Closed", hand, active: false));
        var tablecloth = Object("Tablecloth", table);
        Blower = Add<TableclothAnimatorManager>(tablecloth, "HouseAnimator", ClothAnimator(tablecloth, "HouseTablecloth"),
            "PizzeriaAnimator", ClothAnimator(tablecloth, "PizzeriaTablecloth"), "PizzeriaTablecloth", tablecloth.AddComponent<SpriteRenderer>(),
            "PizzeraTableclothColor", new Color(0.7f, 0.1f, 0.1f), "MasterBedBlanketColor", new Color(0.3f, 0.4f, 0.8f));
        var warning = Add<ShakeRectTransform>(Object("Warning", table, active: false, rect: true));
        // Five sections spread over the hand's range, FarLeft to FarRight.
        Cloths = Enum.GetValues<WavingCloth.SectionZone>().Select(zone =>
        {
            // Sections are 170 apart; with zone values 0 to 4, they sit at x -340, -170, 0, 170
            // and 340.
            var section = Object(zone.ToString(), table, x: -340 + 170 * (int)zone);
            var bounds = Object("Bounds", section, rect: true);
            // Each section's edges are 50 either side of its center, so it is 100 wide; all
            // sections share one warning graphic.
            return Add<WavingCloth>(section, "zone", zone, "leftEdge", -50f, "rightEdge", 50f, "Hand", Hand, "HandGraphics", graphics,
                "Bounds", bounds.transform, "BoundsImage", bounds.AddComponent<Image>(), "Indicator", Object("Indicator", section, active: false),
                "WarningGraphicDebug", warning, "CanvasGroup", section.AddComponent<CanvasGroup>(), "BlowAnimation", Blower);
        }).ToArray();
        Table = Add<TableHidingMinigame>(table, "Hand", Hand, "ClothSections", Cloths, "Blower", Blower);
        // Any section's failure fails the table mechanic.
        foreach (var cloth in Cloths)
            Engine.Get<UnityEvent>(cloth, "OnFail").AddListener(Table.OnFail);
        return Table;
    }

    MechanicHidingMinigame BuildSpider()
    {
        // The spider game and the spider start inactive; activating the spider in
        // SpiderHidingMinigame.Initialize starts its drop.
        var game = Object("Spiders", active: false);
        var root = Object("FallingSpider", game, active: false);
        Add<SetRandomPosition>(root, "changeX", true, "Options", new[] { new Vector3(-3, 1, 1), new Vector3(-2, 2, 2), new Vector3(-1, 3, 3) });
        var living = Object("Spider", root);
        var web = Object("Web", root, y: 2.61f);
        var prompt = Object("QTE", root);
        var graphic = Object("Prompt", prompt, active: false, rect: true);
        var glyph = Object("Glyph", graphic, rect: true);
        var image = glyph.AddComponent<Image>();
        var shake = glyph.AddComponent<ShakeRectTransform>();
        // The shake starts disabled; MinigameQTE's fail effect enables it for warningDuration
        // only.
        shake.enabled = false;
        QTE = Add<MinigameQTE>(prompt, "InputActions", Actions, "Button", Glyph(glyph, image), "Graphic", graphic, "Shake", shake, "buttonImage", image);
        var swatter = Object("Swatter", game);
        var death = Add<SpiderDeathAnimation>(root, "Line", web.AddComponent<LineRenderer>(), "DyingSpider", Object("DyingSpider", root, active: false), "LivingSpider", living);
        var animation = Add<SpiderAnimationManager>(root, "Animator", AddAnimator(root, null, ("SpiderDie", 0.5f)), "Spider", living, "Web", web, "DeathAnimation", death);
        Spiders = game.AddComponent<SpiderHidingMinigame>();
        Spider = Add<FallingSpider>(root, "Graphic", living, "QTE", QTE, "Manager", Spiders, "AnimationManager", animation,
            "Swatter", Add<SpiderSwatter>(swatter, "Animator", AddAnimator(swatter, null, ("SwatLeft", 0.5f), ("SwatRight", 0.5f))),
            "TargetGameInput", GameInput.KeyMap.Interact, "isLeft", true);
        // The spider list is set after the spider exists, because the spider itself needs the
        // manager.
        Engine.Set(Spiders, "Spiders", new[] { Spider });
        // A correct press settles the spider, and a wrong key speeds it up.
        QTE.OnSuccess.AddListener(Spider.SucceededQTE);
        QTE.OnMistake.AddListener(() => Spider.IncreaseSpeedOnMistake());
        return Spiders;
    }

    void BuildHold()
    {
        var prompts = Object("HoldPrompts");
        // Two prompts: Interact at x 0 and Jump at x 2, each with its own bar, glyph and button
        // image.
        Holds = new[] { GameInput.KeyMap.Interact, GameInput.KeyMap.Jump }.Select((key, i) =>
        {
            var hold = Object(key + "Hold", prompts, x: 2 * i);
            var graphic = Object("Prompt", hold, rect: true);
            var glyph = Object("Glyph", graphic, rect: true);
            var image = glyph.AddComponent<Image>();
            var bar = Object("ProgressBar", graphic).AddComponent<Image>();
            // Each progress bar starts empty.
            bar.fillAmount = 0;
            var prompt = Add<HoldQTE>(hold, "InputActions", Actions, "TargetGameInput", key, "Button", Glyph(glyph, image), "Graphic", graphic,
                "ProgressBar", bar, "isActive", true, "defaultColor", Color.white, "buttonImage", image);
            // Jump's glyph is the wide one.
            if (key == GameInput.KeyMap.Jump)
                Add<ScaleRectangleQTEButton>(glyph, "ImageComponent", image);
            // When both prompts have completed, HoldsDone reaches 2 and Settled becomes true.
            prompt.OnSuccess.AddListener(() => HoldsDone++);
            return prompt;
        }).ToArray();
        Controller = Add<HoldQTEController>(prompts, "QTEs", Holds);
        // A wrong button plays the wrong-button effect on every prompt.
        foreach (var prompt in Holds)
            Controller.OnWrongButton.AddListener(prompt.wrongButtonEffect);
    }

    static GameObject Object(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true, bool rect = false)
    {
        // rect adds a RectTransform for UI objects; other objects get a plain Transform.
        var go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        // The position is set after parenting, so x and y are relative to the parent; with no
        // parent the object is at the root.
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// namesAndValues alternates field names and values, which Engine.Set assigns in pairs.
    /// </summary>
    static T Add<T>(GameObject go, params object[] namesAndValues) where T : Component
    {
        var component = go.AddComponent<T>();
        Engine.Set(component, namesAndValues);
        return component;
    }

    /// <summary>
    /// speedMultiplier names the animator parameter that scales clip speed, or null for none; each
    /// state is given a length in seconds.
    /// </summary>
    static Animator AddAnimator(GameObject go, string speedMultiplier, params (string State, float Seconds)[] clips)
    {
        var animator = go.AddComponent<Animator>();
        animator.speedMultiplier = speedMultiplier;
        foreach (var clip in clips)
            animator.clipSeconds[clip.State] = clip.Seconds;
        return animator;
    }

    // A blow state for each section, named as its zone, played at the speed of the Direction parameter.
    static Animator ClothAnimator(GameObject parent, string name) =>
        AddAnimator(Object(name, parent), "Direction", Enum.GetNames<WavingCloth.SectionZone>().Select(zone => (zone, 4f)).ToArray());

    // Blank placeholder glyphs, one a key; Jump's is wide.
    static ConvertUISpriteImageScript Glyph(GameObject glyph, Image image) =>
        Add<ConvertUISpriteImageScript>(glyph, "Image", image,
            "Glyphs", Enum.GetValues<GameInput.KeyMap>().Select(key => new Sprite(key == GameInput.KeyMap.Jump ? 3 : 1, 1)).ToArray());

    /// <summary>
    /// A straight ramp from 0 to 1 over time 0 to 1.
    /// </summary>
    static AnimationCurve Linear() => new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

    static HidingGameTiming.PossibleSpeeds.SpeedChance Speed(float speed, float weight) =>
        new HidingGameTiming.PossibleSpeeds.SpeedChance { Speed = speed, Weight = weight };
}
