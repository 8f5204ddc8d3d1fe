// The host's scenes: each builds in code the objects, components and inspector values that the scripts
// read, by the build index that the code loads it with. Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using EpicToonFX;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each entry is a builder that Engine.Load runs with its loading flag set, so AddComponent
    /// does not call Awake while a scene is being built. Scripts on active objects outside prefabs
    /// awaken only after their builder returns, by which time the fields set below already hold
    /// their values. Indexes 1 and 2 share Match and differ only in the computer flag.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes[0] = Menu;
        Engine.Scenes[1] = () => Match(false);
        Engine.Scenes[2] = () => Match(true);
        Engine.Scenes[3] = Play;
        Engine.Scenes[4] = Tutorial;
    }

    static readonly Color Blue = new Color(0, 0, 1), Red = new Color(1, 0, 0);

    static GameObject Obj(string name, Transform parent = null, bool active = true, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.position = new Vector3(x, y);
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, Transform parent, string text, bool active = true)
    {
        var label = Obj(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// A null click leaves the button with no listener, for callers that add one afterwards (the
    /// level buttons) or add none here (Back).
    /// </summary>
    static GameObject Btn(string name, Transform parent, Action click, bool active = true)
    {
        var g = Obj(name, parent, active);
        var button = g.AddComponent<Button>();
        if (click != null)
            button.onClick.AddListener(click);
        return g;
    }

    /// <summary>
    /// Only a named root to parent the UI under; it carries no component.
    /// </summary>
    static Transform Canvas() => Obj("Canvas").transform;

    static void MainCamera()
    {
        var camera = Obj("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<Animation>();
    }

    static GameObject Fx(string name)
    {
        // Marked as a prefab, so it stays out of Roots, Find and the frame loop; only its copies
        // made with Instantiate play. Each caller gets its own effect prefab rather than a shared
        // one.
        var fx = Engine.Prefab(Obj(name));
        fx.AddComponent<Light>();
        fx.AddComponent<ETFXLightFade>();
        fx.AddComponent<ETFXRotation>().rotateVector = new Vector3(0, 0, 90);
        fx.AddComponent<AudioSource>();
        fx.AddComponent<ETFXPitchRandomizer>();
        return fx;
    }

    /// <summary>Level 1 has no obstacles or side bars; the later ones bring in each of them.</summary>
    static void Settings(Level level, int n)
    {
        // For n = 5: TimeGame 85, MaxGoal 2 + 5/4 = 3 (integer division), LeftBar true, RightBar
        // false, Needle, Wood, Mine and Rocket true, Bird false, TimeInstantiate 4. By n = 12,
        // MaxGoal is 5 and TimeGame 120.
        level.LevelName = n;
        level.NextLevel = n;
        level.Life = 3;
        level.TimeGame = 60 + 5 * n;
        level.MaxGoal = 2 + n / 4;
        level.LeftBar = n >= 4;
        level.RightBar = n >= 7;
        level.Needle = n >= 2;
        level.Wood = n >= 3;
        level.Mine = n >= 4;
        level.Rocket = n >= 5;
        level.Bird = n >= 6;
        level.TimeInstantiate = n >= 6 ? 3 : 4;
    }

    static void Menu()
    {
        MainCamera();
        // One object holds the communicator, its audio source, the level settings and AdsManager,
        // so they can be handed on as one tree.
        var kept = Obj("SceneComunicator");
        var communicator = kept.AddComponent<SceneComunicator>();
        communicator.MyAudio = kept.AddComponent<AudioSource>();
        // Seven blank placeholder clips, Clip0 to Clip6.
        communicator.Clips = Enumerable.Range(0, 7).Select(i => new AudioClip { name = "Clip" + i }).ToArray();
        // Built inactive, so none of the twelve Level scripts under it awaken, start or update,
        // because Engine's Awaken and Frame reach only active objects. They carry the same
        // Settings values as the select buttons below.
        communicator.LevelParant = Obj("Levels", kept.transform, false).transform;
        for (int n = 1; n <= 12; n++)
            Settings(Obj("Settings" + n, communicator.LevelParant).AddComponent<Level>(), n);
        kept.AddComponent<AdsManager>();

        var canvas = Canvas();
        var ui = Obj("UiManager").AddComponent<UiManager>();
        ui.MyMixer = new AudioMixer();
        ui.PanelStart = Obj("PanelStart", canvas);
        Btn("Start", ui.PanelStart.transform, ui.ClosePanelStart);
        ui.PanelMenu = Obj("PanelMenu", canvas, false);
        var menu = ui.PanelMenu.transform;
        Btn("Levels", menu, ui.OpenPanelSelect);
        Btn("Computer", menu, ui.OpenPanelIA);
        Btn("TwoPlayers", menu, ui.LoadMultiPlayer);
        Btn("Tutorial", menu, ui.LoadTuTo);
        // The Image sits on the Sound button's own object, not on a child. Host.Click's lock test
        // looks only at children, so it still lets this button be clicked.
        ui.SoundImg = Btn("Sound", menu, ui.SetSound).AddComponent<Image>();
        Btn("Quit", menu, ui.Quit);
        ui.PanelIA = Obj("PanelIA", canvas, false);
        Btn("Easy", ui.PanelIA.transform, () => ui.LoadIA(false));
        Btn("Hard", ui.PanelIA.transform, () => ui.LoadIA(true));
        // Starts hidden and without a listener.
        ui.BackBtn = Btn("Back", canvas, null, false).GetComponent<Button>();

        ui.PanelSelect = Obj("PanelSelect", canvas, false);
        var levels = new List<Level>();
        for (int n = 1; n <= 12; n++)
        {
            // Each level button carries its own Level, which its click loads. It is built with the
            // same Settings as the copies kept above.
            var button = Btn("Level" + n, ui.PanelSelect.transform, null);
            var level = button.AddComponent<Level>();
            button.GetComponent<Button>().onClick.AddListener(level.LoadLevel);
            Settings(level, n);
            // Only level 1 starts open, with NbrStars 0 and its Stars shown; the others get -1 and
            // hidden Stars.
            level.NbrStars = n == 1 ? 0 : -1;
            level.Stars = Obj("Stars", button.transform, n == 1).transform;
            for (int i = 0; i < 3; i++)
                Obj("Fill", Obj("Star" + i, level.Stars).transform, false);
            level.LevelNumTxt = Label("Number", button.transform, n.ToString());
            // The Lock image is active for levels 2 to 12. Host.Click refuses any button with an
            // active Image child, so those levels cannot be clicked until the lock is deactivated.
            level.LockedImg = Obj("Lock", button.transform, n > 1);
            level.LockedImg.AddComponent<Image>();
            levels.Add(level);
        }
        var managers = Obj("LevelManager");
        // LevelManager and SaveManager receive the same List instance, so both see the same twelve
        // Level components in the same order.
        managers.AddComponent<LevelManager>().MyLevels = levels;
        managers.AddComponent<SaveManager>().MyLevels = levels;
    }

    /// <summary>The ball at rest until BallMovement1 serves it.</summary>
    static BallMovement1 Ball(GameObject ball)
    {
        // With gravityScale 0, Engine.Frame adds nothing to the velocity each frame. The ball
        // moves only as BallMovement1 sets it, or as Host.Hit reverses it on a solid contact.
        ball.tag = "Player";
        var body = ball.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        var movement = ball.AddComponent<BallMovement1>();
        movement.rb2d = body;
        movement.ballForce = 300;
        return movement;
    }

    static void Match(bool computer)
    {
        MainCamera();
        var canvas = Canvas();
        var manager = Obj("MultiPlayerManager").AddComponent<MultiPlayerManager>();
        var ball = Ball(Obj("Ball")).gameObject;
        var wrap = ball.AddComponent<MaxPosition>();
        // The match's bounds are Left and Right at x = -2.9 and 2.9 for MaxPosition, and Up and
        // Down at y = 5.2 and -5.2 for the manager.
        wrap.Left = Obj("Left", null, true, -2.9f).transform;
        wrap.Right = Obj("Right", null, true, 2.9f).transform;
        manager.Ball = ball.transform;
        manager.IntBallPosition = Obj("StartPoint").transform;
        manager.Up = Obj("Up", null, true, 0, 5.2f).transform;
        manager.Down = Obj("Down", null, true, 0, -5.2f).transform;
        manager.BlueScoreTxt = Label("BlueScore", canvas, "0");
        manager.RedScoreTxt = Label("RedScore", canvas, "0");
        manager.GoalMotion = Obj("GoalMotion", canvas, false).AddComponent<Animation>();
        // The game over panel is active from the start; only its two win labels begin hidden.
        var panel = Obj("PanelGameOver", canvas);
        manager.PanelGameOver = panel.AddComponent<Animation>();
        manager.ScoreTxt = Label("Score", panel.transform, "");
        manager.BlueTxt = Label("BlueWins", panel.transform, "Blue wins", false).gameObject;
        manager.RedTxt = Label("RedWins", panel.transform, "Red wins", false).gameObject;
        manager.FxGoal = Fx("FxGoal");
        manager.MaxScore = 5;
        var draw = Obj("DrawLine").AddComponent<DrawLine>();
        // Against the computer, the player's DrawLine is not in multiplayer mode, and
        // LineRendererAI, added to the ball below, draws the upper lines.
        draw.MultiPlayer = !computer;
        draw.ColorBlue = Blue;
        draw.ColorRed = Red;
        Btn("Home", panel.transform, manager.Home);
        // The early return keeps IaManager and LineRendererAI out of the two-player match, and
        // each mode wires Restart to its own manager. LineRendererAI's hard field is left at its
        // default, false.
        if (!computer)
        {
            Btn("Restart", panel.transform, manager.Restart);
            return;
        }
        var ia = Obj("IaManager").AddComponent<IaManager>();
        ia.MyAI = ball.AddComponent<LineRendererAI>();
        Btn("Restart", panel.transform, ia.Restart);
    }

    /// <summary>
    /// Sets Force and Fx by reflection, so T must declare public fields with exactly these names: a
    /// float Force and a GameObject Fx. GetField gives null for a missing name, and SetValue on
    /// that null throws NullReferenceException. A field of another type makes SetValue throw
    /// ArgumentException.
    /// </summary>
    static T Obstacle<T>(string name, float force) where T : Component
    {
        // The obstacle and its effect are both prefabs, so they stay out of the scene until
        // copied.
        var obstacle = Engine.Prefab(Obj(name));
        obstacle.AddComponent<Rigidbody2D>().gravityScale = 0;
        obstacle.AddComponent<BoxCollider2D>();
        var script = obstacle.AddComponent<T>();
        typeof(T).GetField("Force").SetValue(script, force);
        typeof(T).GetField("Fx").SetValue(script, Fx("Fx" + name));
        return script;
    }

    static void Play()
    {
        MainCamera();
        var canvas = Canvas();
        var game = Obj("GameManager").AddComponent<GameManager>();
        game.BackGround = Obj("BackGround").AddComponent<Animation>();
        game.DownLose = Obj("DownLose", null, true, 0, -5.5f).transform;
        // The ball prefab is fully set up before it is copied. Instantiate copies field values as
        // they stand, so a change made to the prefab after that line would not reach CurrentBall.
        var ball = Engine.Prefab(Obj("Ball"));
        ball.AddComponent<Animation>();
        var behaviour = ball.AddComponent<BallBehaviour>();
        // DownLose and the FxBar prefab lie outside the ball's tree, so the copy keeps pointing at
        // these same objects rather than at copies of them.
        behaviour.DownLose = game.DownLose;
        behaviour.Fx = Fx("FxBar");
        Ball(ball).GameLevel = true;
        ball.AddComponent<FixedPosition>();
        Obj("Trail0", ball.transform, false);
        Obj("Trail1", ball.transform, false);
        game.MyBall = ball;
        // Instantiate runs while the scene is loading, so Engine.Awaken skips the clone here. As a
        // root at the origin that is not a prefab, it is awakened with the other roots once Play
        // returns.
        game.CurrentBall = UnityEngine.Object.Instantiate(ball, Vector2.zero, Quaternion.identity);

        game.LifeParent = Obj("Lives", canvas).transform;
        // Five Life slots start hidden, each with a visible Fill child.
        for (int i = 0; i < 5; i++)
            Obj("Fill", Obj("Life" + i, game.LifeParent, false).transform);
        game.TimeTxt = Label("Time", canvas, "");
        game.GoalTxt = Label("Goals", canvas, "");
        var panel = Obj("PanelGameOver", canvas);
        game.PanelGameOver = panel.AddComponent<PanelGameOver>();
        game.PanelGameOver.MyAnim = panel.AddComponent<Animation>();
        game.PanelGameOver.MyAnim.events.Add("OpenStars");
        game.PanelGameOver.Title = Label("Title", panel.transform, "");
        game.PanelGameOver.StarsParent = Obj("Stars", panel.transform).transform;
        for (int i = 0; i < 3; i++)
            Obj("Star" + i, game.PanelGameOver.StarsParent, false);
        game.ButtonNext = Btn("Next", panel.transform, game.Next, false);
        Btn("Home", panel.transform, game.Home);
        game.MissedMotion = Obj("MissedMotion", canvas, false);
        game.GoalMotion = Obj("GoalMotion", canvas, false);
        // The side bars sit at x = -2.6 and 2.6 with solid colliders and the Bar tag. The goal
        // above, at y = 4.5, is a trigger. Host.Hit sends a trigger contact OnTriggerEnter2D and
        // leaves velocities alone; a solid contact gets OnCollisionEnter2D and reversed
        // velocities.
        game.LeftBar = Obj("LeftBar", null, true, -2.6f);
        game.RightBar = Obj("RightBar", null, true, 2.6f);
        foreach (var bar in new[] { game.LeftBar, game.RightBar })
        {
            bar.tag = "Bar";
            bar.AddComponent<BoxCollider2D>();
        }
        var goal = Obj("Goal", null, true, 0, 4.5f);
        goal.tag = "Goal";
        goal.AddComponent<BoxCollider2D>().isTrigger = true;
        game.FxGoal = Fx("FxGoal");
        game.GoodEmoji.AddRange(new[] { Engine.Prefab(Obj("Happy")), Engine.Prefab(Obj("Cool")) });
        game.BadEmoji.AddRange(new[] { Engine.Prefab(Obj("Sad")), Engine.Prefab(Obj("Angry")) });
        game.PivotEmoji = Obj("PivotEmoji", null, true, 0, 2).transform;

        var obstacles = Obj("ObstacleManager").AddComponent<ObstacleManager>();
        obstacles.Canvas = canvas.gameObject;
        // The field named Down gets SpawnLeft at (-3.2, -2), and Up gets SpawnRight at (3.2, 3).
        obstacles.Down = Obj("SpawnLeft", null, true, -3.2f, -2).transform;
        obstacles.Up = Obj("SpawnRight", null, true, 3.2f, 3).transform;
        foreach (var side in new[] { "WarningLeft", "WarningRight" })
        {
            // Passing RectTransform among the types makes AddComponent replace the plain
            // Transform, which lets the cast below succeed. The Wearning script is added in the
            // same call.
            var warning = Engine.Prefab(new GameObject(side, typeof(RectTransform), typeof(Wearning)));
            if (side == "WarningLeft")
                obstacles.WarningLeft = (RectTransform)warning.transform;
            else
                obstacles.WarningRight = (RectTransform)warning.transform;
        }
        obstacles.Needle = Obstacle<Needle>("Needle", 15000).gameObject;
        var wood = Obstacle<Wood>("Wood", 15000);
        wood.MiniWood = Engine.Prefab(Obj("MiniWood"));
        wood.MiniWood.AddComponent<Rigidbody2D>();
        wood.MiniWood.AddComponent<DestroyEnd>();
        obstacles.Wood = wood.gameObject;
        obstacles.Mine = Obstacle<Mine>("Mine", 12000).gameObject;
        obstacles.Rocket = Obstacle<Rocket>("Rocket", 20000).gameObject;
        obstacles.Bird = Obstacle<Bird>("Bird", 15000).gameObject;
        obstacles.Bird.AddComponent<AudioSource>();
        // This DrawLine sets only ColorBlue; its other fields keep their defaults.
        Obj("DrawLine").AddComponent<DrawLine>().ColorBlue = Blue;
    }

    /// <summary>
    /// Steps enter manager.MySteps in the order Tutorial creates them, Step01 to Step03. Each gets
    /// a hidden panel holding a Hand animation, which is active except for Step03's.
    /// </summary>
    static T Step<T>(TutoManager manager, Transform canvas, string name) where T : Step
    {
        var step = Obj(name).AddComponent<T>();
        step.MyManager = manager;
        step.PanelStep = Obj("Panel" + name, canvas, false);
        step.Anim = Obj("Hand", step.PanelStep.transform, !(step is Step03)).AddComponent<Animation>();
        manager.MySteps.Add(step);
        return step;
    }

    static void Tutorial()
    {
        MainCamera();
        var canvas = Canvas();
        var manager = Obj("TutoManager").AddComponent<TutoManager>();
        // The player's line drawer starts inactive, so its DrawLine neither awakens nor updates
        // until the object is activated.
        var player = Obj("Player", null, false);
        player.AddComponent<DrawLine>().ColorBlue = Blue;

        var first = Step<Step01>(manager, canvas, "Step01");
        Btn("Next", first.PanelStep.transform, first.EndStep);

        var second = Step<Step02>(manager, canvas, "Step02");
        second.Player = player;
        second.Message = Label("Message", second.PanelStep.transform, "Hold your finger down");
        second.Next = Btn("Next", second.PanelStep.transform, second.EndStep, false);

        var third = Step<Step03>(manager, canvas, "Step03");
        third.Player = player;
        third.Message = Label("Message", third.PanelStep.transform, "Keep the ball up");
        third.TimeTxt = Label("Time", third.PanelStep.transform, "10");
        third.Home = Btn("Home", third.PanelStep.transform, third.Homebtn, false);
        // The tutorial ball starts inactive and, unlike the one built by Ball(), gets no
        // gravityScale here. Its DownLose sits at y = -5.5, as in Play.
        third.Ball = Obj("Ball", null, false);
        third.Ball.AddComponent<Rigidbody2D>();
        var ball = third.Ball.AddComponent<BallTuTo>();
        ball.DownLose = Obj("DownLose", null, true, 0, -5.5f).transform;
        ball.ballForce = 300;
        ball.MyStep = third;

        // Skip sits on the canvas itself, outside every step panel, so Find reaches it whichever
        // step is shown.
        Btn("Skip", canvas, manager.Skip);
    }
}
