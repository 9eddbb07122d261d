// The scenes that the Unity editor holds for the game, built by the host with the objects and field
// values that the scripts look up. Art is left blank: names, positions and colliders stand for it.
// The main camera is orthographic at (0, 0, -10) and sees x -16 to 16 and y -10 to 10, so a screen
// pixel (px, py) lies at world (px / 40 - 16, py / 40 - 10).
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    /// <summary>"Main Menu Scene" and "Game Over Scene" are left empty.</summary>
    public static void Build(string scene)
    {
        // A name that matches no case builds nothing, so that scene stays empty; the names must
        // match exactly.
        switch (scene)
        {
            case "Intro Scene":
                Intro();
                break;
            case "GameScene":
                Game();
                break;
            case "GameOver":
                GameOver();
                break;
            case "Arcade Game Scene":
            case "Zen Game Scene":
                Arcade();
                break;
        }
    }

    static void Intro()
    {
        MainCamera().AddComponent<IntroSceneHandler>();
        // The Go collider spans x -3 to 3 and y -3.5 to -0.5; by the pixel mapping above, tap 640
        // 320 lands at world (0, -2), its centre.
        Solid("Go", 0, -2, 0, 6, 3);
        var target = Make("Finger Target", 12, -7.26f, -9.6f);
        // The finger starts at x -18.46, past the left edge at -16, and is given the transform of
        // the target at x 12 on the same y and z.
        Make("Finger", -18.46f, -7.26f, -9.6f).AddComponent<MoveFingerLeftToright>().Target = target.transform;
        FadeCover();
    }

    static void Game()
    {
        var camera = MainCamera();
        var model = camera.AddComponent<GameModel>();
        camera.AddComponent<GameHistory>();
        var slicer = camera.AddComponent<Slicer>();
        var pause = camera.AddComponent<PausePlayQuitButton>();
        Solid("BackgroundImage", 0, 0, 10, 100, 100);
        slicer.SwordEffect = new[] { Make("SwordEffect", 0, 0, -1), Make("SwordEffect", 0, 0, -1) };

        // Upward throwers along the bottom edge; side throwers beyond the left and right edges.
        model.Throwers_UP = new List<Thrower> { MakeThrower("Thrower Up Left", -7, -9.5f, 2, 10), MakeThrower("Thrower Up Right", 7, -9.5f, -2, 10) };
        // Starts from a copy of the up list, so Throwers_ALL holds the same two up throwers plus
        // the side ones; Thrower Left's points run x -22 to -16 at y -6, each aimed 10 right and
        // 10 up.
        model.Throwers_ALL = new List<Thrower>(model.Throwers_UP) { MakeThrower("Thrower Left", -19, -6, 10, 10), MakeThrower("Thrower Right", 19, -6, -10, 10) };

        // The sequence tables index these: 0 and 11 are bombs, 1 a time item, 2 a snow item, 10 a big item.
        model.Effects = new List<GameObject> { Effect("Splash"), Effect("Explosion") };
        // Indexed by MyDestoryAudio below: 0 slice, 1 bomb, 2 clock, 3 snow; index 4, the obstacle
        // sound, is given to no item here.
        model.AudioEffects = new List<GameObject> { Sound("Slice Sound"), Sound("Bomb Sound"), Sound("Clock Sound"), Sound("Snow Sound"), Sound("Obstacle Sound") };
        // The position in this array is the table index, so reordering it changes which items are
        // bombs and what each scores.
        string[] names = { "Bomb", "Clock", "Snowflake", "Item 3", "Item 4", "Item 5", "Item 6", "Item 7", "Item 8", "Item 9", "Big Item", "Dynamite" };
        for (int i = 0; i < names.Length; i++)
        {
            // Each item is a prefab with a 2 by 2 collider, out of Engine.Scene until copied.
            var item = Template(Solid(names[i], 0, 0, 0, 2, 2));
            var body = item.AddComponent<Rigidbody>();
            body.isKinematic = true;
            body.mass = 1.25f; // so that a throw peaks on screen and falls back within the 5 s a copy lives
            var throwable = item.AddComponent<Throwable>();
            throwable.isBomb = i == 0 || i == 11;
            throwable.isTimeItem = i == 1;
            throwable.IsSnowItem = i == 2;
            throwable.isBigItem = i == 10;
            // Items 3 to 9 score 10 times their index minus 2, so Item 3 scores 10 and Item 9
            // scores 70; all other items score 10.
            throwable.Score = i >= 3 && i <= 9 ? 10 * (i - 2) : 10;
            // An index into model.Effects: bombs show Explosion (1), all else Splash (0).
            throwable.MyDestoryEffects = new[] { throwable.isBomb ? 1 : 0 };
            throwable.MyDestoryAudio = throwable.isBomb ? 1 : throwable.isTimeItem ? 2 : throwable.IsSnowItem ? 3 : 0;
            model.thrownObject.Add(item);
        }

        var cross = new Sprite { name = "Cross" };
        model.LifeRedCrossTexture = new Sprite { name = "Red Cross" };
        model.LifeCrosses = new GameObject[3];
        // The three crosses sit at x 10, 12 and 14 and start with the shared Cross sprite; the Red
        // Cross sprite is only held by the model, and Show prints which sprite each cross has.
        for (int i = 0; i < 3; i++)
        {
            model.LifeCrosses[i] = Make("Life Cross " + i, 10 + 2 * i, 8.5f);
            model.LifeCrosses[i].AddComponent<SpriteRenderer>().sprite = cross;
        }
        // Timer near the top centre, score and best score at the top left, each with a Renderer so
        // Show can report it hidden or faded.
        model.GuiTimer = Text("GuiTimer", -2, 8.5f);
        model.GuiScore = Text("GuiScore", -14, 8.5f);
        model.GuiBestScore = Text("GuiBestScore", -14, 7);
        model.ShortHitEffect = Template(Make("ShortHitEffect", 0, 0, -1));
        model.FullScreenLightEffect = Template(Make("FullScreenLightEffect", 0, 0, -1));
        model.FullScreenLightEffect.AddComponent<Particles>();
        model.SnowFullScreen = Template(Make("SnowFullScreen", 0, 0, -1));
        model.SnowFullScreen.AddComponent<ParticleEmitter>();
        model.SnowFullScreen.AddComponent<ParticleSheduler>().Schedule = 0.5f;
        model.ToolTip3DText = Template(Text("ToolTip3DText", 0, 0).gameObject);
        model.ToolTip3DTextRed = Template(Text("ToolTip3DTextRed", 0, 0).gameObject);
        model.Obstacle = Template(Solid("Obstacle", 0, 2, 0, 10, 1));
        // The tag is set on the prefab and Instantiate copies tags, so every copied obstacle
        // carries it.
        model.Obstacle.tag = "Obstacle";
        model.Obstacle.AddComponent<ObstacleRotator>();
        model.TimeUpAudio = Sound("Time Up Sound");
        model.AirSwooshAudio = Sound("Air Swoosh Sound");

        pause.pausePlayButton = Solid("PausePlayButton", 14.5f, 8.5f, -1, 2, 2);
        // The window is active when built; Resume and Quit are its children, so they leave
        // Engine.Scene whenever the window is set inactive, while their positions stay world
        // positions.
        pause.ResumeQuitWindow = Solid("Window", 0, 0, -2, 14, 8);
        Solid("ResumeButton", -3, 0, -3, 4, 2, pause.ResumeQuitWindow);
        Solid("QuitGameButton", 3, 0, -3, 4, 2, pause.ResumeQuitWindow);

        // The Ninja starts on its first spot; the three spots run along the bottom at x -12, 0 and
        // 12.
        var ninja = Make("Ninja", -12, -6, 5).AddComponent<Ninja>();
        ninja.positions = new[] { Make("Ninja Spot 0", -12, -6, 5).transform, Make("Ninja Spot 1", 0, -7, 5).transform, Make("Ninja Spot 2", 12, -6, 5).transform };
        Make("Sun", 12, 5, 5).AddComponent<SlowRotate>().Rotatevalue = new Vector3(0, 0, 90);
        FadeCover();
    }

    static void GameOver()
    {
        var camera = MainCamera();
        var menu = camera.AddComponent<GameOverMenuHandler>();
        camera.AddComponent<Slicer>().SwordEffect = new[] { Make("SwordEffect", 0, 0, -1), Make("SwordEffect", 0, 0, -1) };
        Solid("BackgroundImage", 0, 0, 10, 100, 100);
        menu.ScoreValue = Text("ScoreValue", 0, 5);
        menu.HighScoreValue = Text("HighScoreValue", 0, 3);
        menu.CongratulationText = Text("CongratulationText", 0, 7);
        // Sliceable gives every button effect index 0, which picks Splash, the only effect in this
        // scene.
        menu.Effects.Add(Effect("Splash"));
        menu.AudioEffects.Add(Sound("Slice Sound"));
        Sliceable("Retry", -8, -4, 0);
        Sliceable("Main Menu", 0, -4, 0);
        Sliceable("FaceBookShare", 8, -4, 0);

        menu.FacebookBoard = Make("FacebookBoard", 0, 0, -2);
        menu.SuccessBoard = Make("SuccessBoard", 0, 1, -2, menu.FacebookBoard);
        menu.FailedBoard = Make("FailedBoard", 0, 1, -2, menu.FacebookBoard);
        menu.NoInternetConn = Make("NoInternetConn", 0, 1, -2, menu.FacebookBoard);
        Sliceable("FaceBookOK", 0, -7, -3, menu.FacebookBoard);
        // The child boards are hidden themselves too, so activating FacebookBoard shows only it
        // and the FaceBookOK button, which follows its parent's active state.
        foreach (var board in new[] { menu.FacebookBoard, menu.SuccessBoard, menu.FailedBoard, menu.NoInternetConn })
            board.SetActive(false);
        FadeCover();
    }

    static void Arcade()
    {
        var arcade = MainCamera().AddComponent<ArcadeGameController>();
        for (int i = 0; i < 5; i++)
        {
            var box = Template(Solid("Box " + i, 0, 0, 0, 2, 2));
            box.AddComponent<Rigidbody>().isKinematic = true;
            arcade.boxes.Add(box);
        }
    }

    static GameObject MainCamera()
    {
        var camera = Make("Main Camera", 0, 0, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return camera;
    }

    /// <summary>The full-screen cover that Fader fades; opaque until the scene fades it out.</summary>
    static void FadeCover()
    {
        var cover = new GameObject("Fader");
        cover.AddComponent<Fader>();
        // Opaque black, since the Color constructor's alpha defaults to 1; it sits at the origin
        // because it is not made through Make.
        cover.AddComponent<Renderer>().color = new Color(0, 0, 0);
    }

    static GameObject Make(string name, float x, float y, float z = 0, GameObject parent = null)
    {
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, y, z);
        if (parent != null)
            made.transform.parent = parent.transform;
        return made;
    }

    /// <summary>An object that a touch's ray can hit.</summary>
    static GameObject Solid(string name, float x, float y, float z, float width, float height, GameObject parent = null)
    {
        var solid = Make(name, x, y, z, parent);
        solid.AddComponent<Collider>().size = new Vector3(width, height, 1);
        return solid;
    }

    static void Sliceable(string name, float x, float y, float z, GameObject parent = null) =>
        Solid(name, x, y, z, 4, 2, parent).AddComponent<Throwable>().MyDestoryEffects = new[] { 0 };

    static TextMesh Text(string name, float x, float y)
    {
        var shown = Make(name, x, y);
        shown.AddComponent<Renderer>();
        return shown.AddComponent<TextMesh>();
    }

    static GameObject Sound(string name)
    {
        // Sounds stay in the scene at the origin rather than being kept as templates, so Show
        // lists them.
        var sound = new GameObject(name);
        sound.AddComponent<AudioSource>();
        return sound;
    }

    static GameObject Effect(string name)
    {
        var effect = Template(Make(name, 0, 0, -1));
        effect.AddComponent<ParticleLifeTime>().LifeTime = 1;
        return effect;
    }

    /// <summary>A prefab: kept out of play until a script copies it.</summary>
    static GameObject Template(GameObject template)
    {
        // Removed from Engine's list, the object gets no Start or Update and is not in
        // Engine.Scene, yet Instantiate can still copy it.
        Engine.KeepAsTemplate(template);
        return template;
    }

    /// <summary>Four launch points 2 apart from (x, y), each aimed at the point (dx, dy) away.</summary>
    static Thrower MakeThrower(string name, float x, float y, float dx, float dy)
    {
        var thrower = Make(name, x, y).AddComponent<Thrower>();
        thrower.SourcePositions = new Transform[4];
        thrower.DestinationPositions = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            // Launch points sit at x - 3, x - 1, x + 1 and x + 3: Thrower Up Left at (-7, -9.5)
            // with (2, 10) launches from x -10 to -4 toward x -8 to -2 at y 0.5.
            float from = x - 3 + 2 * i;
            thrower.SourcePositions[i] = Make(name + " From " + i, from, y, 0, thrower.gameObject).transform;
            thrower.DestinationPositions[i] = Make(name + " To " + i, from + dx, y + dy, 0, thrower.gameObject).transform;
        }
        return thrower;
    }
}
