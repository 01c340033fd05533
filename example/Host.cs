/*
 * Turns typed commands into simulated input for the game and prints what it shows. Run splits a
 * line into words and hands them to Do. Do either sets fields on Input and advances frames through
 * Wait, or finds an object by path through Find or Handler and calls its button, toggle, pointer
 * or trigger method directly. Show walks every active object and prints its components' state,
 * with numbers rounded by Format. Commands that cannot be read are reported rather than thrown,
 * and Run returns false once Application.hasQuit is set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The player's side of the host: runs typed commands, one a line, as input to the game, and
/// prints what the screen shows.
/// </summary>
public class Host
{
    readonly TextWriter output;

    public Host(TextWriter output) => this.output = output;

    /// <summary>Runs one command; false once the game has quit.</summary>
    public bool Run(string line)
    {
        // Empty entries are dropped, so repeated spaces still separate single words, and a blank
        // line runs nothing and goes straight to the quit check.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            if (words.Length > 0) Do(words[0], words.Skip(1).ToArray());
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            // Any of these errors ends the command here: a missing word gives
            // IndexOutOfRangeException, an unreadable number gives FormatException, and an unknown
            // KeyCode name or a stick command with too few words gives ArgumentException.
            output.WriteLine("cannot read: " + line);
        }
        // This check runs after every command, failed ones included, so "quit" is printed by the
        // first command during which the game quit.
        if (!Application.hasQuit) return true;
        output.WriteLine("quit");
        return false;
    }

    void Do(string command, string[] args)
    {
        switch (command)
        {
            case "wait":
                Wait(Number(args[0]));
                break;
            case "key":
                // The key is held only for the frames of the wait and then removed, so "key Space
                // 0.1" keeps Space down for five frames.
                var key = Enum.Parse<KeyCode>(args[0]);
                Input.held.Add(key);
                Wait(Number(args[1]));
                Input.held.Remove(key);
                break;
            case "tilt":
                // Only x and y are given, so z stays 0 from the constructor default; the tilt
                // lasts until the next tilt command.
                Input.acceleration = new Vector3(Number(args[0]), Number(args[1]));
                break;
            case "scroll":
                // One frame time rounds to exactly one frame in Wait, so the wheel value lasts one
                // frame and is then reset.
                Input.scrollWheel = Number(args[0]);
                Wait(Engine.FrameTime);
                Input.scrollWheel = 0;
                break;
            case "pinch":
                var apart = Number(args[0]);
                // The first touch stays still at the origin, and the second sits at 200 + apart,
                // having moved by apart. For example, "pinch 10" gives (210, 0) with delta (10,
                // 0).
                Input.touches = new[] { new Touch(), new Touch { position = new Vector2(200 + apart, 0), deltaPosition = new Vector2(apart, 0) } };
                Wait(Engine.FrameTime);
                Input.touches = new Touch[0];
                break;
            case "stick":
                // The last two words are the drag offset and all the words before them form the
                // path, for example "stick Canvas/PanelGame/Joystick 50 0". The stick stays
                // pressed until "release" is given the same path.
                Stick(string.Join(" ", args[..^2]), Number(args[^2]), Number(args[^1]));
                break;
            case "release":
                Handler<IPointerUpHandler>(string.Join(" ", args))?.OnPointerUp(new PointerEventData());
                break;
            case "click":
                Click(string.Join(" ", args));
                break;
            case "enter":
            case "exit":
                Trigger(command == "enter" ? "OnTriggerEnter" : "OnTriggerExit", args);
                break;
            case "show":
                Show();
                break;
            default:
                output.WriteLine("unknown command: " + command);
                break;
        }
    }

    static void Wait(float seconds)
    {
        // The frame count is seconds / 0.02 rounded, so "wait 1" runs 50 frames. Zero or a
        // negative time runs no frames, and the loop stops early once the game quits.
        for (int frame = (int)Math.Round(seconds / Engine.FrameTime); frame > 0 && !Application.hasQuit; frame--)
            Engine.Frame();
    }

    /// <summary>Presses the stick at its centre, then drags it by x, y.</summary>
    void Stick(string path, float x, float y)
    {
        var handler = Handler<IPointerDownHandler>(path);
        if (handler == null) return;
        // The handler may sit on a parent, but the press point is the position of the object at
        // the path itself.
        var centre = GameObject.Find(path).transform.position;
        handler.OnPointerDown(new PointerEventData { position = centre });
        ((IDragHandler)handler).OnDrag(new PointerEventData { position = new Vector2(centre.x + x, centre.y + y) });
    }

    /// <summary>The handler on the object at path or its nearest parent.</summary>
    T Handler<T>(string path) where T : class
    {
        var found = Find(path);
        for (var at = found?.transform; at != null; at = at.parent)
            if (at.GetComponent<T>() is T handler) return handler;
        // Find has already reported a missing path, so this only reports an object that was found
        // without any such handler.
        if (found != null) output.WriteLine("no stick at " + path);
        return null;
    }

    void Click(string path)
    {
        var target = Find(path);
        // Button is tried before Toggle, so an object that carries both only gets a button click.
        if (target?.GetComponent<Button>() is Button button)
            button.Click();
        else if (target?.GetComponent<Toggle>() is Toggle toggle)
            toggle.Click();
        else if (target != null)
            output.WriteLine("nothing to click at " + path);
    }

    /// <summary>Ball N (0 first, in spawn order) enters or leaves the trigger at the path.</summary>
    void Trigger(string message, string[] args)
    {
        int ball = 0;
        // A trailing whole number counts as the ball index only when there is more than one word.
        // "enter Finish 1" uses ball 1, and "enter Finish" uses ball 0.
        bool numbered = args.Length > 1 && int.TryParse(args[^1], out ball);
        var path = string.Join(" ", numbered ? args[..^1] : args);
        var balls = Engine.All.Where(o => o.tag == "Player").ToList();
        if (ball >= balls.Count)
            output.WriteLine("no ball " + ball);
        else if (!Engine.All.Where(o => o.Matches(path)).ToList().Any(o => o.SendMessage(message, balls[ball].GetComponent<Collider>())))
            output.WriteLine("nothing found at " + path);
    }

    GameObject Find(string path)
    {
        var found = GameObject.Find(path);
        if (found == null) output.WriteLine("nothing found at " + path);
        return found;
    }

    /// <summary>
    /// Each object line starts with the object's full path, so that path can be fed back to the
    /// path commands.
    /// </summary>
    void Show()
    {
        output.WriteLine($"scene {Engine.scene}, time scale {Format(Time.timeScale)}, volume {Format(AudioListener.volume)}");
        output.WriteLine("playing: " + string.Join(", ", Engine.All.Where(o => o.GetComponent<AudioSource>()?.isPlaying == true).Select(o => o.name)));
        foreach (var obj in Engine.All)
        {
            var parts = new List<string> { PathOf(obj.transform) };
            if (obj.GetComponent<Text>() is Text text) parts.Add($"text \"{text.text}\"");
            if (obj.GetComponent<Image>() is Image image) parts.Add("sprite " + (image.sprite?.name ?? "none"));
            if (obj.GetComponent<Button>() is Button button) parts.Add("interactable " + button.interactable);
            if (obj.GetComponent<Toggle>() is Toggle toggle) parts.Add("isOn " + toggle.isOn);
            if (obj.GetComponent<SpriteRenderer>() is SpriteRenderer renderer) parts.Add(renderer.enabled ? "shown" : "hidden");
            var position = obj.transform.position;
            // The position is left out only when it is exactly the origin.
            if (position.x != 0 || position.y != 0 || position.z != 0) parts.Add("at " + Format(position));
            if (obj.GetComponent<Rigidbody>() is Rigidbody body) parts.Add("velocity " + Format(body.velocity));
            if (obj.GetComponent<Camera>() is Camera camera) parts.Add("size " + Format(camera.orthographicSize));
            output.WriteLine(string.Join(" ", parts));
        }
        output.WriteLine("prefs: " + string.Join(" ", PlayerPrefs.All.Select(p => p.Key + "=" + Format(p.Value))));
    }

    /// <summary>
    /// Builds the path from the root down, without a leading slash, for example
    /// "Canvas/PanelGame/TextLevel".
    /// </summary>
    static string PathOf(Transform at) => at.parent == null ? at.name : PathOf(at.parent) + "/" + at.name;

    /// <summary>
    /// The invariant culture makes "0.5" parse the same under any system locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// Magnitudes under 0.005 print as 0, so drift never shows as "-0". "0.##" keeps at most two
    /// decimals: 1.236 prints "1.24" and 2 prints "2".
    /// </summary>
    static string Format(float value) => (Math.Abs(value) < 0.005f ? 0 : value).ToString("0.##", CultureInfo.InvariantCulture);

    static string Format(Vector3 v) => $"({Format(v.x)}, {Format(v.y)}, {Format(v.z)})";
}
