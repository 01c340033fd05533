using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the game on the title screen, with the example's scenes, played through the
/// example's commands.
/// </summary>
public abstract class GameTest
{
    readonly Host host = new Host(TextWriter.Null);

    protected GameTest()
    {
        Engine.Reset();
        InitLevel.level = 1;
        GameController.finish = StartTitleGameController.finish = ChooseLevel.startlvl = false;
        GameController.star = AdsManager.count = 0;
        navigation.paused = navigation.joystickmove = navigation.changelevel = navigation.movecamerastat = false;
        BallMovement.inputmode = null;
        buttonsoundcontroller.sound = true;
        Scenes.Register();
        Engine.Load("StartScreen");
    }

    protected void Run(params string[] commands)
    {
        foreach (var command in commands) host.Run(command);
    }

    /// <summary>From the title screen through the level picker into the level, unlocked for the test.</summary>
    protected void Play(int level)
    {
        PlayerPrefs.SetFloat("Level" + level, 0);
        Run("click Canvas/ButtonPlay", "wait 0.1", "click Canvas/Levels/Level" + level, "click Canvas/ButtonPlay", "wait 0.1");
    }

    protected static GameObject At(string path) => GameObject.Find(path);

    protected static string TextAt(string path) => At(path).GetComponent<Text>().text;

    protected static string SpriteAt(string path) => At(path).GetComponent<Image>().sprite.name;

    protected static bool Playing(string path) => At(path).GetComponent<AudioSource>().isPlaying;

    protected static List<GameObject> Balls => Engine.All.Where(o => o.tag == "Player").ToList();

    protected static Vector3 Velocity(GameObject obj) => obj.GetComponent<Rigidbody>().velocity;
}
