/*
 * Does Unity's part: starts at scene Start and reads commands, one a line, from standard input;
 * at the end of input it quits.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Turns lines of text into input and engine steps for the game. Run registers the scenes, loads
/// Start, then hands each line to Command until ReadLine returns null. Command picks an action by
/// the first word and reads the rest as arguments. tap and key set input state and then step frames
/// so scripts can read it, while press and type act on objects at once, and show prints a snapshot
/// of the live scene. Everything printed goes to Engine.Out.
/// </summary>
public static class Player
{
    public static void Main()
    {
        Run(Console.In);
    }

    public static void Run(TextReader input)
    {
        Start();
        string line;
        while ((line = input.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Start()
    {
        Scenes.Register();
        Engine.Start("Start");
    }

    public static void Command(string line)
    {
        // Empty pieces are dropped, so repeated spaces count as one, and a blank line gives no
        // words and is skipped.
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "wait":
                // The argument is seconds, which Engine.Run turns into a whole number of frames.
                // Arguments are not checked, so a missing one throws out of Command.
                Engine.Run(Number(words[1]));
                return;
            case "tap":
                var at = new Vector3(Number(words[1]), Number(words[2]), 0);
                // The first mouse state is held for one frame and the second for the next, both at
                // the same point, so a tap always spans two frames.
                Input.SetMouse(true, false, at);
                Engine.Frame();
                Input.SetMouse(false, true, at);
                Engine.Frame();
                return;
            case "key":
                // The key name must match a KeyCode member exactly, case included; Enum.Parse
                // throws on any other.
                Input.SetKeyDown(Enum.Parse<KeyCode>(words[1]));
                Engine.Frame();
                return;
            case "press":
                var target = Find(words[1]);
                if (target == null) return;
                // A throwaway button carries the target, the message and the value, so the click
                // takes the same route a button in the scene would. For example, "press X Msg a b"
                // gives message Msg and value "a b".
                var button = new GameObject("Button").AddComponent<UIButton>();
                button.target = target;
                button.Message = words[2];
                button.Value = string.Join(" ", words.Skip(3));
                button.Click();
                // Engine.Destroy only queues the object, so the button lasts until the end of the
                // next frame.
                UnityEngine.Object.Destroy(button.gameObject);
                return;
            case "type":
                // A missing object, or one with no InputField, leaves everything as it was; Find
                // has already printed the miss.
                var field = Find(words[1])?.GetComponent<InputField>();
                if (field != null) field.text = string.Join(" ", words.Skip(2));
                return;
            case "background":
            case "foreground":
                Engine.ApplicationPause(words[0] == "background");
                return;
            case "show":
                Show();
                return;
        }
        Engine.Out.WriteLine("unknown command: " + line);
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static GameObject Find(string name)
    {
        var go = GameObject.Find(name);
        if (go == null) Engine.Out.WriteLine("no object " + name);
        return go;
    }

    static string Path(Transform t)
    {
        // Joins names from the root down; for example, nickInput under Canvas prints as
        // Canvas/nickInput.
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }

    /// <summary> Prints the scene, the camera, each active object that shows something, each playing sound </summary>
    static void Show()
    {
        var o = Engine.Out;
        var camera = Camera.main;
        o.WriteLine("scene " + SceneManager.GetActiveScene().name);
        if (camera != null)
        {
            o.WriteLine(FormattableString.Invariant($"camera {camera.transform.position.x:0.##},{camera.transform.position.y:0.##} size {camera.orthographicSize}"));
        }
        foreach (var go in Engine.Objects.Where(g => g.activeInHierarchy).ToList())
        {
            var parts = new System.Collections.Generic.List<string>();
            var text = go.GetComponent<Text>();
            var input = go.GetComponent<InputField>();
            var image = go.GetComponent<Image>();
            var sprite = go.GetComponent<SpriteRenderer>();
            var collider = go.GetComponent<Collider2D>();
            var animator = go.GetComponent<Animator>();
            var audio = go.GetComponent<AudioSource>();
            if (text != null) parts.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
            if (input != null) parts.Add("input \"" + input.text + "\"");
            if (image != null && image.sprite != null) parts.Add("image " + image.sprite.name);
            if (image != null && image.fillAmount < 1) parts.Add(FormattableString.Invariant($"fill {image.fillAmount:0.##}"));
            // Alpha comes from the Image if there is one, else from the Text, else counts as 1. It
            // is printed only when below 1.
            var alpha = image != null ? image.color.a : text != null ? text.color.a : 1;
            if (alpha < 1) parts.Add(FormattableString.Invariant($"alpha {alpha:0.##}"));
            if (sprite != null && sprite.sprite != null) parts.Add("sprite " + sprite.sprite.name);
            if (collider != null && camera != null)
            {
                // Only objects with a 2D collider get a position, in screen units rounded to whole
                // numbers.
                var p = camera.WorldToScreenPoint(go.transform.position);
                parts.Add(FormattableString.Invariant($"at {p.x:0} {p.y:0}"));
            }
            if (animator != null && animator.TrueFlags.Any()) parts.Add("anim " + string.Join(",", animator.TrueFlags));
            // Scale is added only for UI objects that already print something else, and only when
            // x is not 1.
            if (parts.Count > 0 && go.transform is RectTransform && go.transform.localScale.x != 1)
            {
                parts.Add(FormattableString.Invariant($"scale {go.transform.localScale.x:0.##}"));
            }
            if (parts.Count > 0) o.WriteLine(Path(go.transform) + ": " + string.Join(" ", parts));
            // A playing sound gets its own line, even for an object that printed nothing above; a
            // missing clip shows as -.
            if (audio != null && audio.isPlaying)
            {
                o.WriteLine(FormattableString.Invariant($"{Path(go.transform)}: playing {(audio.clip == null ? "-" : audio.clip.name)} volume {audio.volume:0.##}"));
            }
        }
    }
}
