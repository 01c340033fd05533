/*
 * Builds every scene and prefab in code and registers them with the engine by name. Register must
 * run before the first Engine.Load. It makes the ball and star prefabs and the 62 level maps while
 * no scene is being built, so GameObject keeps them out of the scene's objects. It then registers
 * the three builders, which Engine.Load calls with building set, so every object they make joins
 * the scene. The builders create objects with Make, attach clickable buttons through Button and
 * Wire, and fill the scripts' inspector fields directly. Panels that start hidden get their
 * children first and are switched off afterwards.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The three scenes and the prefabs, built in code as the editor holds them: only the objects that
/// the scripts look up, a button calls or an inspector field holds. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Two prefabs share the name Ball but carry different scripts: this one for the title
        // screen, the next one for the levels.
        var titleBall = Ball("Ball");
        titleBall.AddComponent<Ballmovementstart>();
        var ball = Ball("Ball");
        ball.AddComponent<BallMovement>();
        var star = Make("Star");
        star.AddComponent<StarController>();
        // Each level from MapLvl1 to MapLvl62 gets a map with the same layout under its own
        // resource name.
        for (int level = 1; level <= 62; level++)
            Resources.Register("MapLvl" + level, Map("MapLvl" + level));
        // Each builder closes over the prefabs made above, so every load builds fresh scene
        // objects around the same prefabs.
        Engine.Register("StartScreen", () => StartScreen(titleBall));
        Engine.Register("ChooseLevel", ChooseLevelScene);
        Engine.Register("Level", () => Level(ball, star));
    }

    static void StartScreen(GameObject titleBall)
    {
        var map = Make("MapLvlStartScreen");
        map.AddComponent<StartTitleGameController>().BallPrefab = titleBall;
        Make("Start", map, 0, 0.5f, 0);
        Make("Finish", map, 6, 0.5f, -6).AddComponent<CekFinishStart>();
        var music = Make("BackgroundMusicStart");
        music.AddComponent<AudioSource>();
        music.AddComponent<StartBGM>();
        var canvas = Make("Canvas");
        var loading = Make("PanelLoading", canvas);
        // Wake skips inactive objects and their children, so scripts under a hidden panel get
        // Awake only when the panel is later shown with SetActive(true).
        loading.SetActive(false);
        var play = Make("ButtonPlay", canvas).AddComponent<StartGame>();
        play.panelloading = loading;
        // Wire puts the Button on the script's own object, so clicking ButtonPlay calls startgame
        // on it.
        Wire(play, play.startgame);
        var sound = Make("ButtonSound", canvas);
        sound.AddComponent<Image>();
        var soundController = sound.AddComponent<buttonsoundcontroller>();
        soundController.soundon = new Sprite { name = "SoundOn" };
        soundController.soundoff = new Sprite { name = "SoundOff" };
        // soundbtn receives the same Button whose click calls togglesound.
        soundController.soundbtn = Wire(soundController, soundController.togglesound);
        var privacy = Make("ButtonPP", canvas).AddComponent<StartNav>();
        privacy.panelpp = Make("PanelPP", canvas);
        Wire(privacy, privacy.showpp);
        Button("ButtonClose", privacy.panelpp, privacy.closepp);
        // Activity is read through the parents, so the close button added above is hidden with the
        // panel and cannot be found by path until the panel is shown.
        privacy.panelpp.SetActive(false);
        var exit = Make("ButtonExit", canvas).AddComponent<messageboxexit>();
        exit.messagebox = Make("MessageBox", canvas);
        Wire(exit, exit.showmessagebox);
        Button("ButtonYes", exit.messagebox, exit.answeryes);
        Button("ButtonNo", exit.messagebox, exit.answerno);
        exit.messagebox.SetActive(false);
    }

    static void ChooseLevelScene()
    {
        var chooser = Make("ChooseLevel").AddComponent<ChooseLevel>();
        // The level chooser and its loading screen share one object.
        var loadingScreen = chooser.gameObject.AddComponent<LoadingScreen>();
        var canvas = Make("Canvas");
        var preview = Make("LevelPreview", canvas);
        foreach (var name in new[] { "Star1", "Star2", "Star3", "ImageLvPrev" })
            Make(name, preview).AddComponent<Image>();
        Make("TextLevel", preview).AddComponent<Text>();
        Make("TextTime", preview).AddComponent<Text>();
        var levels = Make("Levels", canvas);
        for (int level = 1; level <= 62; level++)
        {
            // A for loop keeps one variable for all passes, so without this copy every lambda
            // would read the value left after the loop, 63. With the copy, Level5 calls
            // chooselevel(5).
            int chosen = level;
            // Each level button also carries a ButtonChooseLevelController.
            Button("Level" + level, levels, () => chooser.chooselevel(chosen)).gameObject.AddComponent<ButtonChooseLevelController>();
        }
        Button("ButtonPlay", canvas, chooser.startlevel);
        Button("ButtonClear", canvas, chooser.clear);
        loadingScreen.panelloading = Make("PanelLoading", canvas);
        loadingScreen.panelloading.SetActive(false);
    }

    static void Level(GameObject ball, GameObject star)
    {
        var camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        Make("Directional Light").AddComponent<Light>();
        var camPos = new[] { Make("Cam1Pos", null, 5, 20, -10), Make("Cam2Pos", null, 10, 30, -15), Make("Cam3Pos", null, 10, 25, -16) };
        for (int i = 0; i < 3; i++)
            camPos[i].transform.rotation.eulerAngles = new Vector3(60 + 5 * i, 0, 0);
        var sound = Make("Sound");
        var music = Make("BackgroundMusic", sound);
        var backgroundMusic = music.AddComponent<AudioScript>();
        backgroundMusic.source = music.AddComponent<AudioSource>();
        backgroundMusic.clip = new AudioClip { name = "LevelMusic" };
        foreach (var name in new[] { "Finish", "WinMusic", "DoorOpen", "DoorClose" })
            Make(name, sound).AddComponent<AudioSource>();

        // nav is null while the scene is built. The button and toggle lambdas read it only when
        // invoked, by which time it holds the navigation component assigned further down.
        navigation nav = null;
        var canvas = Make("Canvas");
        var game = Make("PanelGame", canvas);
        var textLevel = Make("TextLevel", game).AddComponent<Text>();
        var textTime = Make("TextTime", game).AddComponent<Text>();
        foreach (var name in new[] { "Star1", "Star2", "Star3" })
            Make(name, game).AddComponent<Image>();
        // The movement stick is centred at x 100 and the camera stick at x 700, both at y 100.
        Stick("Joystick", game, 100).AddComponent<joystickController>();
        Button("ButtonPause", game, () => nav.pause());
        var buttonCamera = Button("ButtonCamera", game, () => nav.tooglecamera());
        var panelCamera = Make("PanelCamera", game);
        Stick("JoystickMoveCamera", panelCamera, 700).AddComponent<JoystickMoveCamera>();

        var panelPause = Make("PanelPause", canvas);
        Button("ButtonResume", panelPause, () => nav.unpause());
        Button("ButtonMenu", panelPause, () => nav.backtomenu());
        Button("ButtonRestart", panelPause, () => nav.restart());
        Button("ButtonExit", panelPause, () => nav.exit());
        var toggleJoystick = Make("ToggleJoystick", panelPause).AddComponent<Toggle>();
        toggleJoystick.onValueChanged = value => nav.Joysticktoggle(value);
        var toggleCamera = Make("ToggleCamera", panelPause).AddComponent<Toggle>();
        toggleCamera.onValueChanged = value => nav.CamtoggleF(value);
        // The panel is hidden after its buttons and toggles are added, so they can be found and
        // clicked only once the pause panel is shown.
        panelPause.SetActive(false);

        var panelFinish = Make("PanelFinish", canvas);
        foreach (var name in new[] { "Star1 Finish", "Star2 Finish", "Star3 Finish" })
            Make(name, panelFinish).AddComponent<Image>();
        foreach (var name in new[] { "TextLevelFinish", "TextTimeFinish", "TextFinish", "TextFinish1" })
            Make(name, panelFinish).AddComponent<Text>();
        Button("ButtonMenu", panelFinish, () => nav.backtomenu());
        Button("ButtonRestart", panelFinish, () => nav.restart());
        var buttonNextLevel = Button("ButtonNextLevel", panelFinish, () => nav.nextlevel());
        Make("PanelAds", canvas);
        var loading = Make("PanelLoading", canvas);
        loading.SetActive(false);

        var cloud = Make("Cloud", null, -10, 5, -10);
        cloud.AddComponent<SpriteRenderer>();
        cloud.AddComponent<CloudMovement>();

        var level = Make("Level");
        level.tag = "Level";
        var init = level.AddComponent<InitLevel>();
        init.textlevel = textLevel;
        init.texttime = textTime;
        init.Cam1Pos = camPos[0];
        init.Cam2Pos = camPos[1];
        init.Cam3Pos = camPos[2];
        var controller = level.AddComponent<GameController>();
        controller.BallPrefab = ball;
        controller.StarPrefab = star;
        // JumlahBola is 2 when InitLevel.level is 47 or more and 1 otherwise. It is read while the
        // scene is built, so InitLevel.level must already hold the wanted level when Level loads.
        controller.JumlahBola = InitLevel.level >= 47 ? 2 : 1;
        level.AddComponent<AdsManager>();
        nav = level.AddComponent<navigation>();
        nav.panelpause = panelPause;
        // These navigation fields take GameObjects, not components.
        nav.Cam = buttonCamera.gameObject;
        nav.PanelCamera = panelCamera;
        nav.joysticktoggle = toggleJoystick.gameObject;
        nav.Camtoggle = toggleCamera.gameObject;
        nav.buttonnextlevel = buttonNextLevel.gameObject;
        level.AddComponent<LoadingScreenLevel>().panelloading = loading;
    }

    /// <summary>A level map: every level has the same parts, placed alike.</summary>
    static GameObject Map(string name)
    {
        // All coordinates are world positions: Start at the origin with Start1 two units along x,
        // the stars at x 2, 4 and 6 on z 4, Finish at (8, 0.5, 8), and Batas ten units below.
        var map = Make(name);
        Make("Start", map, 0, 0.5f, 0);
        Make("Start1", map, 2, 0.5f, 0);
        for (int i = 1; i <= 3; i++)
            Make("Star (" + i + ")", map, 2 * i, 0.5f, 4);
        Make("Finish", map, 8, 0.5f, 8).AddComponent<CekFinish>();
        Make("Batas", map, 0, -10, 0).AddComponent<BatasController>();
        var door = Make("DoorTrigger", map, 4, 0.5f, 0).AddComponent<DoorController>();
        door.Door = Make("Door", map, 5, 0.5f, 0);
        var bridge = Make("BridgeTrigger", map, 0, 0.5f, 6).AddComponent<BridgeController>();
        bridge.Bridge = Make("Bridge", map, 0, 0, 7);
        // The bridge starts hidden.
        bridge.Bridge.SetActive(false);
        var platform = Make("Platform", map, 1, 0, 10);
        platform.AddComponent<Rigidbody>();
        // This platform gets only endx; its other settings keep the script's defaults.
        platform.AddComponent<moveobjcontroller>().endx = 4;
        var platformZ = Make("PlatformZ", map, 10, 0, 1);
        platformZ.AddComponent<Rigidbody>();
        var moveZ = platformZ.AddComponent<moveobjcontroller>();
        moveZ.endz = 4;
        // PlatformZ starts still, and the trigger made on the next line holds it through moveobj.
        moveZ.move = false;
        Make("PlatformTrigger", map, 10, 0.5f, -1).AddComponent<triggermovecontroller>().moveobj = moveZ;
        return map;
    }

    static GameObject Ball(string name)
    {
        var ball = Make(name);
        // Host.Trigger finds balls by this Player tag.
        ball.tag = "Player";
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Collider>();
        return ball;
    }

    /// <summary>An on-screen stick: a 200 x 200 background centred at (x, 100) with its knob.</summary>
    static GameObject Stick(string name, GameObject parent, float x)
    {
        // The stick, its background and its knob are all placed at (x, 100), because each
        // Transform keeps its own world position rather than one relative to its parent.
        var stick = Make(name, parent, x, 100);
        var background = Make("BackgroundImage", stick, x, 100);
        background.AddComponent<Image>();
        background.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 200);
        var knob = Make("Knob", background, x, 100);
        knob.AddComponent<Image>();
        knob.AddComponent<RectTransform>();
        return stick;
    }

    /// <summary>
    /// The Button goes on the new object. Its transform is passed because Wire accepts any
    /// component and uses that component's object.
    /// </summary>
    static Button Button(string name, GameObject parent, Action onClick) => Wire(Make(name, parent).transform, onClick);

    static Button Wire(Component script, Action onClick)
    {
        var button = script.gameObject.AddComponent<Button>();
        // Assigning replaces whatever onClick held, so each button runs exactly one action.
        button.onClick = onClick;
        return button;
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var obj = new GameObject(name);
        // Objects made without a parent become roots, which Engine.Load wakes after the build.
        obj.transform.parent = parent?.transform;
        // This position is in world space whatever the parent is.
        obj.transform.position = new Vector3(x, y, z);
        return obj;
    }
}
