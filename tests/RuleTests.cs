/*
 * Each test fixes one rule by setting saved values or object state before or during a level and
 * then checking which branch the game takes. The rules are the record test on finishing, the need
 * for all balls to be in the goal together, how saved stars light the preview, where platforms and
 * the camera stick turn or stop, Next Level on the last level, and the title screen's ball limit.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Every run ends with 2 stars. It is a record only with more stars than saved, or the same
    /// number in less than the saved time. Otherwise Finish is shown and the saved values stay.
    /// </summary>
    [Theory]
    [InlineData(1, 100f, "Congratulations!", 2)]
    [InlineData(2, 100f, "Congratulations!", 2)]
    [InlineData(2, 0.01f, "Finish", 2)]
    [InlineData(3, 100f, "Finish", 3)]
    public void FinishRecordNeedsMoreStarsOrEqualStarsInLessTime(int savedStars, float savedTime, string shown, int stars)
    {
        PlayerPrefs.SetInt("StarLevel1", savedStars);
        PlayerPrefs.SetFloat("TimeLevel1", savedTime);
        Play(1);
        Run("enter Star(Clone)", "enter Star(Clone)", "enter Finish", "wait 1");
        Assert.Equal(shown, TextAt("Canvas/PanelFinish/TextFinish"));
        Assert.Equal(stars, PlayerPrefs.GetInt("StarLevel1"));
        Assert.Equal(shown == "Finish", PlayerPrefs.GetFloat("TimeLevel1") == savedTime);
    }

    [Fact]
    public void FinishNeedsEveryBallInTheGoalAtOnce()
    {
        // Each ball is named by its index. Ball 0 leaving before ball 1 enters gives no finish,
        // and only both being in the goal opens the panel.
        Play(47);
        Run("enter Finish 0", "exit Finish 0", "enter Finish 1", "wait 1");
        Assert.Null(At("Canvas/PanelFinish"));
        Run("enter Finish 0", "wait 1");
        Assert.NotNull(At("Canvas/PanelFinish"));
    }

    [Theory]
    [InlineData(0, "s2", "s2", "s2")]
    [InlineData(1, "s1", "s2", "s2")]
    [InlineData(2, "s1", "s1", "s2")]
    [InlineData(3, "s1", "s1", "s1")]
    public void PreviewLightsTheSavedStars(int stars, string star1, string star2, string star3)
    {
        // The saved count lights that many preview stars, from Star1 on, with s1.
        PlayerPrefs.SetInt("StarLevel1", stars);
        Run("click Canvas/ButtonPlay", "wait 0.1");
        Assert.Equal((star1, star2, star3), (SpriteAt("Canvas/LevelPreview/Star1"), SpriteAt("Canvas/LevelPreview/Star2"), SpriteAt("Canvas/LevelPreview/Star3")));
    }

    [Fact]
    public void PlatformsTurnBackAtTheirEndOnXAndOnZ()
    {
        Play(1);
        // The X platform starts at 0, an end it returns to.
        At("Platform").transform.position = new Vector3(0, 0, 10);
        At("Platform").GetComponent<moveobjcontroller>().startx = 0;
        // At one unit a second, five seconds without a turn would take X from 0 to 5. Ending near
        // 3 shows that it turned back.
        Run("enter PlatformTrigger", "wait 5");
        Assert.Equal(3f, At("Platform").transform.position.x, 0.2f);
        Assert.Equal(2f, At("PlatformZ").transform.position.z, 0.2f);
    }

    [Theory]
    [InlineData(1, 10f)]
    [InlineData(47, 17f)]
    public void CameraStickPansOneUnitASecondUntilAStepWouldLeaveTheBand(int level, float bound)
    {
        PlayerPrefs.SetInt("Cam", 1);
        Play(level);
        var camera = At("Main Camera").transform;
        var x = camera.position.x;
        // With 0.02 s frames the last step that stays inside the band stops within 0.02 of the
        // bound, 10 on level 1 and 17 on level 47.
        Run("stick Canvas/PanelGame/PanelCamera/JoystickMoveCamera/BackgroundImage 100 0", "wait 1");
        Assert.Equal(x + 1, camera.position.x, 1);
        Run("wait 8");
        Assert.InRange(camera.position.x, bound - 0.02f, bound);
        x = camera.position.x;
        // One frame of pushing left moves the camera back 0.02, so stopping at the band end does
        // not lock it.
        Run("release Canvas/PanelGame/PanelCamera/JoystickMoveCamera/BackgroundImage", "stick Canvas/PanelGame/PanelCamera/JoystickMoveCamera/BackgroundImage -100 0", "wait 0.02");
        Assert.Equal(x - 0.02f, camera.position.x, 3);
    }

    [Fact]
    public void NextLevelIsOffOnTheLastLevel()
    {
        Play(62);
        // Level 62 has two balls. On this level Next Level is not interactable, and the click asks
        // for no load.
        Run("enter Finish 0", "enter Finish 1", "wait 1", "click Canvas/PanelFinish/ButtonNextLevel");
        Assert.False(At("Canvas/PanelFinish/ButtonNextLevel").GetComponent<Button>().interactable);
        Assert.False(Application.isLoadingLevel);
    }

    [Fact]
    public void TitleSpawnsUntilTenWereCountedAndAGoalFreesAPlace()
    {
        // Nine balls are there after 42 s, and six more seconds add none. After one ball enters
        // the goal, a tenth appears within 0.1 s. A second later the ball that entered is gone and
        // nine remain.
        Run("wait 42");
        Assert.Equal(9, Balls.Count);
        Run("wait 6");
        Assert.Equal(9, Balls.Count);
        Run("enter MapLvlStartScreen/Finish", "wait 0.1");
        Assert.Equal(10, Balls.Count);
        Run("wait 1");
        Assert.Equal(9, Balls.Count);
    }
}
