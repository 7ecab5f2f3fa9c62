// The start's part of the engine player: it loads scene 0, turns typed commands into presses, slider
// moves and touches, runs the frames that each needs, and prints what a player would see or hear.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Do returns this for an unknown verb, for a set or drag with the wrong word count, and for a
    /// swipe with no known direction.
    /// </summary>
    public const string Help = "commands: press CAPTION | set NAME VALUE | swipe up/down/left/right | drag up/down PIXELS | tap | wait SECONDS | quit";

    /// <summary>
    /// Scenes must be registered before Launch loads the first of them. The returned text is the
    /// opening screen as Show prints it.
    /// </summary>
    public static string Start()
    {
        Player.Reset();
        Scenes.Register();
        Player.Launch();
        return Show();
    }

    /// <summary>
    /// The first word picks the action, ignoring case, and the rest, rejoined with single spaces,
    /// is its argument. Each action that runs is followed by frames and then Show, while a failed
    /// lookup returns a short message without running any frames.
    /// </summary>
    public static string Do(string line)
    {
        // Runs of spaces collapse, so "press   Level select" still gives the argument "Level
        // select". A blank line returns empty text and runs no frames.
        string[] words = line.Trim().Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0].ToLowerInvariant())
        {
            case "press":
                // Only buttons on active objects are searched, and the first whose caption equals
                // the argument, ignoring case, wins.
                var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => string.Equals(Caption(b), rest, System.StringComparison.OrdinalIgnoreCase));
                if (button == null) return "no button \"" + rest + "\" here";
                // A button that is not interactable is still found and still costs 0.1 seconds,
                // but its listeners are not called.
                if (button.interactable) button.onClick.Invoke();
                Player.Run(0.1f);
                break;
            // The last word is the value and every word between it and the verb is the name, so
            // "set Sound effects 0.25" targets "Sound effects". A bare "set NAME" falls through to
            // Help.
            case "set" when words.Length > 2:
                string name = string.Join(" ", words.Skip(1).SkipLast(1)), value = words[^1];
                var slider = UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Slider>().FirstOrDefault(s => Named(s, name));
                var toggle = UnityEngine.Object.FindObjectsOfType<Toggle>().FirstOrDefault(t => Named(t, name));
                // A slider wins over a switch of the same name. A value that is not an
                // invariant-culture number makes float.Parse throw out of Do. A switch turns on
                // only for the exact word "on" and off for anything else.
                if (slider != null) slider.value = float.Parse(value, CultureInfo.InvariantCulture);
                else if (toggle != null) toggle.isOn = value == "on";
                else return "no slider or switch \"" + name + "\" here";
                Player.Run(0.1f);
                break;
            case "swipe":
                // Every swipe starts from the same screen point and moves 60 pixels in a single
                // step.
                var at = new Vector2(600, 240);
                var by = rest switch { "up" => new Vector2(0, 60), "down" => new Vector2(0, -60), "left" => new Vector2(-60, 0), "right" => new Vector2(60, 0), _ => Vector2.zero };
                if (by == Vector2.zero) return Help;
                Gesture(at, at + by, 1, 0);
                break;
            case "drag" when words.Length == 3:
                // Any direction word other than "down" counts as up, so "drag down 30" gives -30
                // pixels.
                int pixels = int.Parse(words[2]) * (words[1] == "down" ? -1 : 1);
                // There is one step per 10 pixels, with at least one step: -30 gives three moves
                // of -10, ending at (200, 210).
                Gesture(new Vector2(200, 240), new Vector2(200, 240 + pixels), System.Math.Max(1, System.Math.Abs(pixels) / 10), 0);
                break;
            case "tap":
                // Zero steps and equal ends make a began touch and an ended touch on one spot,
                // each with a tap count of 1.
                Gesture(new Vector2(400, 240), new Vector2(400, 240), 0, 1);
                break;
            case "wait":
                Player.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                break;
            case "quit":
                // Quit returns before Show runs, so no screen is printed after it.
                Player.Quit();
                return "bye";
            default:
                return Help;
        }
        return Show();
    }

    // A touch that begins, moves in steps and ends, one frame each, then the frames until nothing slides.
    static void Gesture(Vector2 from, Vector2 to, int steps, int taps)
    {
        // Only the began and ended touches carry the tap count; moved touches keep the default of
        // zero.
        Player.Touch(new Touch { position = from, phase = TouchPhase.Began, tapCount = taps });
        Player.Frame();
        for (int i = 1; i <= steps; i++)
        {
            // Step i lies at fraction i/steps of the way, and every step reports the same delta.
            // From (200,240) to (200,210) in three steps, step 1 is at (200,230) with delta
            // (0,-10).
            Player.Touch(new Touch { position = from + (to - from) * (i / (float)steps), deltaPosition = (to - from) * (1f / steps), phase = TouchPhase.Moved });
            Player.Frame();
        }
        Player.Touch(new Touch { position = to, phase = TouchPhase.Ended, tapCount = taps });
        Player.Frame();
        // Slider here is the board piece component, not the UI control. The 600-frame cap ends the
        // loop even if a piece keeps reporting movement, and a further quarter second runs
        // afterwards.
        for (int i = 0; i < 600 && UnityEngine.Object.FindObjectsOfType<Slider>().Any(s => s.moving); i++) Player.Frame();
        Player.Run(0.25f);
    }

    /// <summary>
    /// Reads the first Text on the button or under it, which is the "Caption" child that Scenes
    /// gives every button.
    /// </summary>
    static string Caption(Button b) => b.GetComponentInChildren<Text>().text;
    static bool Named(Component c, string name) => string.Equals(c.gameObject.name, name, System.StringComparison.OrdinalIgnoreCase);
    /// <summary>
    /// Rounds world x and z to the board column and row, so a piece at (2, -0.25, 2) prints as
    /// "2,2".
    /// </summary>
    static string Cell(Component c) => Mathf.RoundToInt(c.transform.position.x) + "," + Mathf.RoundToInt(c.transform.position.z);

    /// <summary>
    /// Each line appears only when its objects are found on active objects. The opened link is
    /// cleared after printing, so each one shows once.
    /// </summary>
    public static string Show()
    {
        var lines = new List<string> { "[" + Application.loadedLevelName + "] levels open: " + GameState.levelsUnlocked + (GameState.paused ? ", paused" : "") };
        var pieces = UnityEngine.Object.FindObjectsOfType<Slider>();
        if (pieces.Length > 0)
            lines.Add("board: " + string.Join(", ", pieces.Select(p =>
                (p.gameObject.tag == "Player" ? "Kinetic" : p.gameObject.tag == "Box" ? "static" : p.gameObject.tag == "Mimic" ? "mimic" : "frost") + " " + Cell(p) +
                (p.transform.position.y < -0.5f ? " falling" : p.transform.position.y < -0.3f ? " sunk" : ""))));
        var kinetic = UnityEngine.Object.FindObjectOfType<PlayerMovement>();
        var exit = UnityEngine.Object.FindObjectOfType<DetectExit>();
        var collapse = UnityEngine.Object.FindObjectsOfType<Collapse>();
        if (kinetic != null)
            lines.Add("moves: " + kinetic.numMoves + (exit != null && exit.GetComponentInChildren<ParticleSystem>().isPlaying ? ", exit lit" : "") +
                string.Concat(collapse.Select(c => ", collapse tile " + Cell(c) + (c.transform.position.y < -0.5f ? " falling" : ""))));
        var camera = UnityEngine.Object.FindObjectOfType<CameraMovement>();
        if (camera != null && camera.totalRotationAmount > 0) lines.Add("view turned: " + camera.totalRotationAmount.ToString("0", CultureInfo.InvariantCulture));
        var lesson = UnityEngine.Object.FindObjectOfType<Tutorial>();
        if (lesson != null && lesson.subtitleCanvas.enabled && lesson.subtitleText.text != "") lines.Add("subtitle: " + lesson.subtitleText.text);
        if (lesson != null && lesson.holderImage.gameObject.activeSelf)
            lines.Add("progress: " + string.Concat(lesson.progressDots.Select(d => d.color.Equals(lesson.activeColor) ? "*" : "-")));
        var blinking = UnityEngine.Object.FindObjectOfType<BlinkingText>();
        if (blinking != null && blinking.blinkingObject.activeSelf) lines.Add("text: " + blinking.blinkingObject.GetComponent<Text>().text);
        var background = UnityEngine.Object.FindObjectOfType<ChooseBackground>();
        if (background != null)
        {
            // Lists the names of the active direct children of the background object; menu scenes
            // create all three hidden.
            var shown = Enumerable.Range(0, background.transform.childCount).Select(background.transform.GetChild).Where(t => t.gameObject.activeSelf).Select(t => t.gameObject.name);
            lines.Add("background: " + (shown.Any() ? string.Join(", ", shown) : "none"));
        }
        var buttons = UnityEngine.Object.FindObjectsOfType<Button>();
        if (buttons.Length > 0) lines.Add("buttons: " + string.Join(" | ", buttons.Select(Caption)));
        if (buttons.Any(b => !b.interactable)) lines.Add("off: " + string.Join(" ", buttons.Where(b => !b.interactable).Select(Caption)));
        var controls = UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Slider>().Select(s => s.gameObject.name + " " + s.value.ToString("0.00", CultureInfo.InvariantCulture))
            .Concat(UnityEngine.Object.FindObjectsOfType<Toggle>().Select(t => t.gameObject.name + (t.isOn ? " on" : " off")));
        if (controls.Any()) lines.Add("settings: " + string.Join(", ", controls));
        // Identical entries merge, so the lesson's seven message sources print as one "message".
        // Volume is shown only when it is below full.
        var sounds = UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name + (s.volume < 1 ? " at " + s.volume.ToString("0.00", CultureInfo.InvariantCulture) : "")).Distinct();
        if (sounds.Any()) lines.Add("sounds: " + string.Join(", ", sounds));
        if (Player.OpenedUrl != null) lines.Add("opened: " + Player.OpenedUrl);
        Player.OpenedUrl = null;
        return string.Join("\n", lines);
    }
}
