/*
 * Each test starts on the fresh title screen that GameTest builds and drives the game only through
 * host commands such as click, wait, key, tilt, stick, enter and scroll. It then checks objects
 * found by path, sprite names, saved settings and Time.timeScale. Play unlocks a level by writing
 * its LevelN key and walks from the title screen through the picker into that level.
 * SceneManager.LoadScene only asks for a load, and the new scene comes two frames later. That is
 * why a wait of about 0.1 s usually follows a click before the next scene is inspected.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the game, as a player runs it.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void TitleBallsSpawnDriftObeyKeysAndLeaveThroughTheGoal()
    {
        // A tenth of a second is enough for the title screen to spawn its first ball, and Single
        // also proves that there is exactly one.
        Run("wait 0.1");
        var first = Balls.Single();
        Assert.True(Velocity(first).x > 0 && Velocity(first).z < 0);
        // W is expected to change only z, so the x speed read next must stay the same through five
        // more seconds of drift.
        Run("key W 0.3");
        Assert.True(Velocity(first).z > 0);
        var x = Velocity(first).x;
        // Within these five seconds the title screen must spawn a second ball, which the count
        // below checks.
        Run("wait 5");
        Assert.Equal(x, Velocity(first).x);
        Assert.Equal(2, Balls.Count);
        // Entering the goal does not remove the ball at once. Both balls are still there 0.9 s
        // later, and the ball is gone once another 0.1 s has passed.
        Run("enter MapLvlStartScreen/Finish", "wait 0.9");
        Assert.Equal(2, Balls.Count);
        Run("wait 0.1");
        Assert.DoesNotContain(first, Balls);
    }

    [Fact]
    public void TitleMenuOpensPanelsLoadsThePickerAndQuits()
    {
        // Each panel check looks the path up again with At, so a closed panel or message box shows
        // up as null.
        Run("click Canvas/ButtonPP");
        Assert.NotNull(At("Canvas/PanelPP"));
        Run("click Canvas/PanelPP/ButtonClose", "click Canvas/ButtonExit");
        Assert.Null(At("Canvas/PanelPP"));
        Run("click Canvas/MessageBox/ButtonNo");
        Assert.Null(At("Canvas/MessageBox"));
        // The loading panel is there right after the click, but the ChooseLevel scene only appears
        // after the wait. The load request takes effect two frames later.
        Run("click Canvas/ButtonPlay");
        Assert.NotNull(At("Canvas/PanelLoading"));
        Run("wait 0.1");
        Assert.Equal("ChooseLevel", Engine.scene);
        // The test returns to the title screen so that the Yes answer of the exit box can be tried
        // as well.
        Engine.Load("StartScreen");
        Run("click Canvas/ButtonExit", "click Canvas/MessageBox/ButtonYes");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void SoundButtonMutesAndSavesAndALevelAppliesTheSavedSound()
    {
        // Sprite names equal their resource paths, because Resources hands out blanks named after
        // the path. Each click flips the sound between on (volume 1, SoundOn, saved 1) and off
        // (volume 0, SoundOff, saved 0).
        Run("wait 0.02", "click Canvas/ButtonSound");
        Assert.Equal((1f, "SoundOn", 1), (AudioListener.volume, SpriteAt("Canvas/ButtonSound"), PlayerPrefs.GetInt("Sound")));
        Run("click Canvas/ButtonSound");
        Assert.Equal((0f, "SoundOff", 0), (AudioListener.volume, SpriteAt("Canvas/ButtonSound"), PlayerPrefs.GetInt("Sound")));
        Run("click Canvas/ButtonSound");
        // The third click leaves the sound on. The saved 0 written straight after it is what the
        // level must apply, so the level starts with volume 0.
        PlayerPrefs.SetInt("Sound", 0);
        Play(1);
        Assert.Equal(0f, AudioListener.volume);
    }

    [Fact]
    public void MenuMusicLastsIntoThePickerStopsInALevelAndPlaysAgainBack()
    {
        // The music must play on the title screen, stop once the level runs, and play again after
        // the pause menu returns to the picker.
        Run("wait 0.02");
        Assert.True(Playing("BackgroundMusicStart"));
        Play(1);
        Assert.False(Playing("BackgroundMusicStart"));
        Run("click Canvas/PanelGame/ButtonPause", "click Canvas/PanelPause/ButtonMenu", "wait 0.1");
        Assert.Equal("ChooseLevel", Engine.scene);
        Assert.True(Playing("BackgroundMusicStart"));
    }

    [Fact]
    public void PickerShowsUnlockedLevelsAndRecordsClearsAndStartsTheChosenLevel()
    {
        // The Level2 key alone is enough to unlock level 2, even with the value 0. Level3 has no
        // key, so clicking it leaves the preview on level 1 with an empty time.
        PlayerPrefs.SetFloat("Level2", 0);
        PlayerPrefs.SetInt("StarLevel2", 3);
        // 75.437 s shows as 01:15:43: one minute, 15 seconds, then the hundredths 0.437 × 100 =
        // 43.7, with the fraction dropped.
        PlayerPrefs.SetFloat("TimeLevel2", 75.437f);
        Run("click Canvas/ButtonPlay", "wait 0.1", "click Canvas/Levels/Level3");
        Assert.Equal(("Level 1", "00:00:00"), (TextAt("Canvas/LevelPreview/TextLevel"), TextAt("Canvas/LevelPreview/TextTime")));
        Run("click Canvas/Levels/Level2");
        Assert.Equal(("Level 2", "01:15:43", "Prev2"), (TextAt("Canvas/LevelPreview/TextLevel"), TextAt("Canvas/LevelPreview/TextTime"), SpriteAt("Canvas/LevelPreview/ImageLvPrev")));
        // With 3 stars saved, the third preview star uses s1, so s1 is the lit star sprite and s2
        // the unlit one.
        Assert.Equal("s1", SpriteAt("Canvas/LevelPreview/Star3"));
        // ButtonClear removes every saved setting, including the unlock and the record written
        // above.
        Run("click Canvas/ButtonClear");
        Assert.Empty(PlayerPrefs.All);
        // Clearing does not drop the level that was chosen, so Play still starts Level 2.
        Run("click Canvas/ButtonPlay", "wait 0.02");
        Assert.NotNull(At("Canvas/PanelLoading"));
        Run("wait 0.1");
        Assert.Equal("Level 2", TextAt("Canvas/PanelGame/TextLevel"));
    }

    [Theory]
    [InlineData(1, "Cam1Pos", 1)]
    [InlineData(47, "Cam2Pos", 2)]
    [InlineData(56, "Cam3Pos", 2)]
    public void LevelStartPlacesMapCameraLightBallsAndStarsAndRunsTheClock(int level, string preset, int balls)
    {
        // Each row gives a level, the preset object whose place the camera must copy, and the
        // number of balls to expect. The balls go to Start and then Start1, in that order.
        Play(level);
        Assert.NotNull(At("MapLvl" + level + "(Clone)"));
        Assert.Equal("Level " + level, TextAt("Canvas/PanelGame/TextLevel"));
        var camera = At("Main Camera").transform;
        Assert.Equal((At(preset).transform.position, At(preset).transform.rotation), (camera.position, camera.rotation));
        // The directional light is placed at the preset position too, but only its position is
        // compared.
        Assert.Equal(At(preset).transform.position, At("Directional Light").transform.position);
        Assert.True(Playing("Sound/BackgroundMusic"));
        Assert.Equal(new[] { "Start", "Start1" }.Take(balls).Select(s => At(s).transform.position), Balls.Select(b => b.transform.position));
        // Three stars are placed in the level, and the first star in the HUD starts unlit (s2).
        Assert.Equal(3, Engine.All.Count(o => o.name == "Star(Clone)"));
        Assert.Equal("s2", SpriteAt("Canvas/PanelGame/Star1"));
        Run("wait 1");
        // After one second of play the clock reads 00:01:, so its first field counts minutes.
        Assert.StartsWith("00:01:", TextAt("Canvas/PanelGame/TextTime"));
    }

    [Fact]
    public void KeysPushTheBallOnlyWhileItsSpeedIsWithinFive()
    {
        Play(1);
        // A second of D leaves the x speed between 5 and 5.8, which allows the last push to
        // overshoot 5.
        Run("key D 1");
        var ball = Balls.Single();
        Assert.InRange(Velocity(ball).x, 5f, 5.8f);
        Assert.True(ball.transform.position.x > 2);
        // The speed is already past five, so holding W must add nothing to z.
        Run("key W 0.2");
        Assert.Equal(0f, Velocity(ball).z);
    }

    [Fact]
    public void AndroidTiltSteersWithTheBackwardTiltScaled()
    {
        // The platform has to be set before Play, so that the level starts in tilt mode.
        Application.platform = RuntimePlatform.Android;
        Play(1);
        // A tilt of 0.2 and −0.4 must steer at z/x = −2, checked to three decimal places.
        Run("tilt 0.2 -0.4", "wait 0.1");
        var velocity = Velocity(Balls.Single());
        Assert.Equal(-2f, velocity.z / velocity.x, 3);
    }

    [Fact]
    public void StickSettingSteersWithTheOnScreenStick()
    {
        // The Joystick setting is saved as 1 before the level loads, so the keys stop working and
        // D leaves the ball still.
        PlayerPrefs.SetInt("Joystick", 1);
        Play(1);
        Run("key D 0.1");
        Assert.Equal(Vector3.zero, Velocity(Balls.Single()));
        // Dragging the stick up by 50 must give the ball a positive z velocity.
        Run("stick Canvas/PanelGame/Joystick/BackgroundImage 0 50", "wait 0.1");
        Assert.True(Velocity(Balls.Single()).z > 0);
    }

    [Fact]
    public void StarPickupPlaysTheSoundRemovesTheStarAndLightsTheNextHudStar()
    {
        Play(1);
        // One pickup lights HUD Star1 (s1), leaves Star2 at s2, and leaves two of the three stars
        // in the scene.
        Run("enter Star(Clone)", "wait 0.02");
        Assert.True(Playing("Sound/Finish"));
        Assert.Equal(2, Engine.All.Count(o => o.name == "Star(Clone)"));
        Assert.Equal(("s1", "s2"), (SpriteAt("Canvas/PanelGame/Star1"), SpriteAt("Canvas/PanelGame/Star2")));
    }

    [Fact]
    public void FallingOffReturnsTheBallToItsSpawnAndLocksItForOneSecond()
    {
        Play(1);
        // Entering Batas puts the ball back on Start with zero velocity.
        Run("key D 0.5", "enter Batas");
        var ball = Balls.Single();
        Assert.Equal((At("Start").transform.position, Vector3.zero), (ball.transform.position, Velocity(ball)));
        // D held for 0.9 s inside the lock changes nothing. After another 0.1 s the full second
        // has passed, and D moves the ball again.
        Run("key D 0.9");
        Assert.Equal(Vector3.zero, Velocity(ball));
        Run("wait 0.1", "key D 0.1");
        Assert.True(Velocity(ball).x > 0);
    }

    [Fact]
    public void DoorsOpenWhileABallIsInTheTriggerAndBridgesShowWhileOneIsOnIt()
    {
        Play(1);
        // Door can be found only while no ball is in DoorTrigger, and Bridge only while one is in
        // BridgeTrigger. Both door sounds are checked after the two enters.
        Run("enter DoorTrigger", "enter BridgeTrigger");
        Assert.Null(At("Door"));
        Assert.NotNull(At("Bridge"));
        Assert.True(Playing("Sound/DoorOpen") && Playing("Sound/DoorClose"));
        Run("exit DoorTrigger", "exit BridgeTrigger");
        Assert.NotNull(At("Door"));
        Assert.Null(At("Bridge"));
    }

    [Fact]
    public void PlatformsMoveOneUnitASecondAndATriggeredOneOnlyWhileABallIsInIt()
    {
        Play(1);
        // The free platform moves about one unit in a second. PlatformZ stays still until a ball
        // enters PlatformTrigger, then moves one unit per second, and holds its place after the
        // exit.
        var platform = At("Platform").transform;
        var x = platform.position.x;
        Run("wait 1");
        Assert.Equal(x + 1, platform.position.x, 1);
        var platformZ = At("PlatformZ").transform;
        var z = platformZ.position.z;
        Run("wait 0.5");
        Assert.Equal(z, platformZ.position.z);
        Run("enter PlatformTrigger", "wait 1");
        Assert.Equal(z + 1, platformZ.position.z, 1);
        Run("exit PlatformTrigger", "wait 1");
        Assert.Equal(z + 1, platformZ.position.z, 1);
    }

    [Fact]
    public void CloudLaunchesDriftsToTheBandEndHidesAndStandsStillWhilePaused()
    {
        Play(1);
        // After two seconds in the level the cloud sprite is showing.
        Run("wait 2");
        var cloud = At("Cloud");
        Assert.True(cloud.GetComponent<SpriteRenderer>().enabled);
        Run("click Canvas/PanelGame/ButtonPause");
        // Pausing sets timeScale to 0, and the stubbed time stops deltaTime with it, so the cloud
        // keeps its x.
        var x = cloud.transform.position.x;
        Run("wait 0.5");
        Assert.Equal(x, cloud.transform.position.x);
        Run("click Canvas/PanelPause/ButtonResume");
        float furthest = x;
        // The loop steps in 0.02 s frames until the sprite hides, up to 1000 frames (20 s), and
        // keeps the last x at which the cloud was still visible.
        for (int frame = 0; frame < 1000 && cloud.GetComponent<SpriteRenderer>().enabled; frame++)
        {
            furthest = cloud.transform.position.x;
            Run("wait 0.02");
        }
        Assert.False(cloud.GetComponent<SpriteRenderer>().enabled);
        // The cloud reached at least x = 14 while visible and was then moved back to exactly −10.
        Assert.True(furthest >= 14 && cloud.transform.position.x == -10);
    }

    [Fact]
    public void FinishingShowsTheResultSavesTheRecordUnlocksTheNextLevelAndFreezes()
    {
        Play(1);
        // Two stars are picked up and then the goal is reached. 0.4 s later the finish panel is
        // not up yet.
        Run("enter Star(Clone)", "wait 0.1", "enter Star(Clone)", "wait 0.1", "enter Finish", "wait 0.4");
        var time = PlayerPrefs.GetFloat("TimeLevel1");
        Assert.Null(At("Canvas/PanelFinish"));
        // By 0.5 s after the goal the panel is up. Win music has replaced the background music,
        // two of three stars are lit, Level2 is unlocked and timeScale is 0.
        Run("wait 0.1");
        Assert.Equal((false, true), (Playing("Sound/BackgroundMusic"), Playing("Sound/WinMusic")));
        Assert.Equal(("Level 1", "Congratulations!", "You have a new record!"), (TextAt("Canvas/PanelFinish/TextLevelFinish"), TextAt("Canvas/PanelFinish/TextFinish"), TextAt("Canvas/PanelFinish/TextFinish1")));
        Assert.Equal(TextAt("Canvas/PanelGame/TextTime"), TextAt("Canvas/PanelFinish/TextTimeFinish"));
        Assert.Equal(("s1", "s1", "s2"), (SpriteAt("Canvas/PanelFinish/Star1 Finish"), SpriteAt("Canvas/PanelFinish/Star2 Finish"), SpriteAt("Canvas/PanelFinish/Star3 Finish")));
        Assert.Equal((2, true, 0f), (PlayerPrefs.GetInt("StarLevel1"), PlayerPrefs.HasKey("Level2"), Time.timeScale));
        Assert.InRange(PlayerPrefs.GetFloat("TimeLevel1"), 0.2f, 0.4f);
    }

    [Fact]
    public void LevelMenuPausesResumesAndLoadsWithAnAdEveryThirdCall()
    {
        Play(1);
        Run("click Canvas/PanelGame/ButtonPause");
        Assert.Equal((0f, true), (Time.timeScale, At("Canvas/PanelPause") != null));
        Run("click Canvas/PanelPause/ButtonResume");
        Assert.Equal((1f, false), (Time.timeScale, At("Canvas/PanelPause") != null));
        // Restart brings timeScale back to 1 and shows the loading panel within a frame.
        Run("click Canvas/PanelGame/ButtonPause", "click Canvas/PanelPause/ButtonRestart", "wait 0.02");
        Assert.Equal((1f, true), (Time.timeScale, At("Canvas/PanelLoading") != null));
        // Finishing freezes time, yet Next Level loads Level 2 with timeScale 1 again.
        Run("wait 0.1", "enter Finish", "wait 1", "click Canvas/PanelFinish/ButtonNextLevel", "wait 0.1");
        Assert.Equal(("Level 2", 1f), (TextAt("Canvas/PanelGame/TextLevel"), Time.timeScale));
        // This is the third load (restart, next level, menu), the one the test name ties to an ad.
        // The ad stub reports Finished only at the end of the next frame. timeScale stays 0 until
        // then and is 1 after it.
        Run("click Canvas/PanelGame/ButtonPause", "click Canvas/PanelPause/ButtonMenu");
        Assert.Equal(0f, Time.timeScale);
        Run("wait 0.02");
        Assert.Equal(1f, Time.timeScale);
        Run("wait 0.1");
        Assert.Equal("ChooseLevel", Engine.scene);
    }

    [Fact]
    public void PauseSettingsToggleAndSaveTheStickAndTheCameraButtonAndExitQuits()
    {
        Play(1);
        // With neither setting saved, the stick and the camera button are both absent.
        Assert.Null(At("Canvas/PanelGame/Joystick/BackgroundImage"));
        Assert.Null(At("Canvas/PanelGame/ButtonCamera"));
        Run("click Canvas/PanelGame/ButtonPause", "click Canvas/PanelPause/ToggleJoystick", "click Canvas/PanelPause/ToggleCamera");
        Assert.Equal(("stick", 1, 1), (BallMovement.inputmode, PlayerPrefs.GetInt("Joystick"), PlayerPrefs.GetInt("Cam")));
        Assert.NotNull(At("Canvas/PanelGame/Joystick/BackgroundImage"));
        // ButtonCamera toggles PanelCamera: the first click hides it and the second brings it
        // back.
        Run("click Canvas/PanelGame/ButtonCamera");
        Assert.Null(At("Canvas/PanelGame/PanelCamera"));
        Run("click Canvas/PanelGame/ButtonCamera");
        Assert.NotNull(At("Canvas/PanelGame/PanelCamera"));
        Run("click Canvas/PanelPause/ToggleJoystick", "click Canvas/PanelPause/ToggleCamera");
        Assert.Equal(("pc", 0, 0), (BallMovement.inputmode, PlayerPrefs.GetInt("Joystick"), PlayerPrefs.GetInt("Cam")));
        Assert.Null(At("Canvas/PanelGame/ButtonCamera"));
        Run("click Canvas/PanelPause/ButtonExit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void WheelAndPinchZoomWithinFiveToTwentyButNotWhileTheBallStickIsHeld()
    {
        PlayerPrefs.SetInt("Joystick", 1);
        Play(1);
        var camera = At("Main Camera").GetComponent<Camera>();
        Run("scroll 1", "scroll 1", "scroll 1");
        // Three wheel steps give a size of 6.
        Assert.Equal(6f, camera.orthographicSize);
        // Eight pinches of −30 at 2 each would take 6 to 22. The size is clamped at the upper
        // bound of 20.
        Run(Enumerable.Repeat("pinch -30", 8).ToArray());
        Assert.Equal(20f, camera.orthographicSize);
        // While the ball stick is held, both wheel and pinch are ignored.
        Run("stick Canvas/PanelGame/Joystick/BackgroundImage 50 0", "scroll 1", "pinch 30");
        Assert.Equal(20f, camera.orthographicSize);
        // After the release, one pinch of 30 takes 20 down to 18, which is where the step of 2
        // comes from.
        Run("release Canvas/PanelGame/Joystick/BackgroundImage", "pinch 30");
        Assert.Equal(18f, camera.orthographicSize);
    }
}
