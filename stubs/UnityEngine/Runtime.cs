// Stand-in for the Unity engine's runtime services (time, input, platform, saved settings,
// resources, logging), with only what the game's scripts and the example host call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Scaled time: deltaTime and timeSinceLevelLoad stand still while timeScale is 0.</summary>
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum KeyCode { A, D, S, W }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
    }

    /// <summary>What the host set: keys held, tilt, the mouse wheel and the fingers on the screen.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static Vector3 acceleration;
        public static float scrollWheel;
        public static Touch[] touches = new Touch[0];
        public static bool simulateMouseWithTouches;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scrollWheel : 0;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    public enum RuntimePlatform { WindowsPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        /// <summary>Set by Quit; the host ends then.</summary>
        public static bool hasQuit;
        public static bool isLoadingLevel => Engine.pending != null;
        public static void Quit() => hasQuit = true;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    /// <summary>Saved settings, kept in memory; a missing key reads 0.</summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, float> values = new SortedDictionary<string, float>(StringComparer.Ordinal);

        public static IEnumerable<KeyValuePair<string, float>> All => values.ToList();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => (int)GetFloat(key);
        public static float GetFloat(string key) => values.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    /// <summary>What the host registered; a sprite that nothing registered is a blank named after its path.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset) => assets[path] = asset;

        public static Object Load(string path) => assets.TryGetValue(path, out var asset) ? asset : null;

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(Sprite) && !assets.ContainsKey(path)) Register(path, new Sprite { name = path });
            return Load(path) as T;
        }
    }
}
