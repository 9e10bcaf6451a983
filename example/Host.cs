// The host's part: starts on "Match Gameplay", takes a player's commands one a line from standard
// input, runs a frame after each and prints what a player would see change. Sounds, log lines,
// shares and URLs are printed by the stand-ins as they happen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using TouchScript;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Per object, the State slots from the last snapshot; Run prints only slots that differ from
    /// these, so an object made or removed since then prints nothing until a later change.
    /// </summary>
    private static Dictionary<GameObject, string[]> seen = new Dictionary<GameObject, string[]>();
    /// <summary>
    /// Set once any command line is rejected and cleared by Start; it makes Main exit with 1 even
    /// when Runtime counts no errors.
    /// </summary>
    private static bool unknown;

    public static int Main()
    {
        Start();
        string line;
        while (!Runtime.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Input from a file or pipe is not echoed by the console, so each line is printed back
            // and the transcript reads as command, then result.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            Run(line);
        }
        // Exit code 1 when Runtime recorded errors or any command was rejected; end of input and
        // quit both leave the loop normally.
        return Runtime.Errors > 0 || unknown ? 1 : 0;
    }

    /// <summary>A new run: the engine set back, the build scenes named, "Match Gameplay" loaded and its first frame run.</summary>
    public static void Start()
    {
        Runtime.Reset();
        Runtime.SceneNames = Scenes.Names;
        Runtime.BuildScene = Scenes.Build;
        Application.identifier = "local.carrom.board";
        Application.productName = "Carrom";
        unknown = false;
        // The scene names and the builder are set before this load, which is given index 2, the
        // place of "Match Gameplay" in Scenes.Names.
        Runtime.Load(Array.IndexOf(Scenes.Names, "Match Gameplay"));
        Runtime.Frame();
        // Taken after the first frame, so the first command prints only what it changed, not the
        // whole new scene.
        seen = Snapshot();
    }

    /// <summary>Runs one command line; false when it named something unknown and nothing ran.</summary>
    public static bool Run(string line)
    {
        // Text from the first '#' on is dropped, even inside quotes, and a quoted run is one word
        // without its quotes: show "Coin Collection" # note gives show and Coin Collection.
        var words = Regex.Matches(line.Split('#')[0], "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        // A blank or comment-only line runs no frame and counts as accepted.
        if (words.Length == 0) return true;
        // Do returns text only for a rejected line, before anything has run, so then no frames run
        // and seen stays as it was.
        string why = Do(words[0], words.Skip(1).ToArray(), out int frames);
        if (why != null)
        {
            Console.WriteLine(why);
            unknown = true;
            return false;
        }
        for (int i = 0; i < frames && !Runtime.QuitRequested; i++) Runtime.Frame();
        var now = Snapshot();
        // Slot 0 prints as "hidden: Name" or "shown: Name", the others as the name followed by the
        // slot's new text.
        foreach (var pair in now)
            if (seen.TryGetValue(pair.Key, out var before))
                for (int i = 0; i < before.Length; i++)
                    if (before[i] != pair.Value[i])
                        Console.WriteLine(i == 0 ? pair.Value[i] + ": " + pair.Key.name : pair.Key.name + " " + pair.Value[i]);
        seen = now;
        return true;
    }

    /// <summary>
    /// Keyed by the object itself, so an object compares with its own earlier state even if
    /// renamed.
    /// </summary>
    private static Dictionary<GameObject, string[]> Snapshot() => Runtime.Objects.ToDictionary(o => o, State);

    /// <summary>
    /// Six slots in a fixed order, so one index means the same thing in every snapshot; a missing
    /// component gives "", which never differs from itself. A sprite renderer reports its own
    /// colour, other renderers their material's; the slider value is cut to two decimals, so
    /// smaller moves print nothing.
    /// </summary>
    private static string[] State(GameObject o) => new[]
    {
        o.activeSelf ? "shown" : "hidden",
        o.GetComponent<Text>() is Text t ? (t.enabled ? $"reads \"{t.text}\"" : "label off") : "",
        o.GetComponent<Renderer>() is Renderer r ? "colour " + (r is SpriteRenderer s ? s.color : r.material.color)
            + (r.material.mainTexture is Texture skin ? ", skin " + skin.name : "")
            + (r is LineRenderer line ? $", line from {line.positions[0]} to {line.positions[1]}" : "") : "",
        o.GetComponent<Rigidbody>() is Rigidbody b ? $"at {o.transform.position}, velocity {b.velocity}" : "",
        o.GetComponent<Image>() is Image image ? "sprite " + image.sprite?.name : "",
        o.GetComponent<Slider>() is Slider slider ? $"value {slider.value:0.00}" : "",
    };

    /// <summary>
    /// Checks names and numbers first, then acts; returns error text with nothing done, or null.
    /// frames is how many frames Run then runs, 1 unless the command sets it.
    /// </summary>
    private static string Do(string command, string[] args, out int frames)
    {
        frames = 1;
        var objects = new List<GameObject>();
        // How many leading arguments are object names: the pointer commands and show take at most
        // one, so show alone is allowed; the two-object contact commands need two.
        int named = command switch
        {
            "click" or "press" or "drag" or "release" or "move" or "show" => Math.Min(args.Length, 1),
            "enter" or "stay" or "exit" or "hit" => 2,
            _ => 0
        };
        if (args.Length < named) return $"{command} takes {named} object names";
        foreach (var name in args.Take(named))
        {
            // With several objects of one name, the first in Runtime.Objects is used.
            var go = Runtime.Objects.FirstOrDefault(o => o.name == name);
            if (go == null) return $"no object named \"{name}\"";
            objects.Add(go);
        }
        // A word that is not a number becomes NaN instead of failing here, so each command checks
        // the numbers it needs; for click the method name just becomes an unused NaN.
        var numbers = args.Skip(named).Select(a => float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN).ToArray();
        // The last two numbers are a screen point, so press Striker 320 240 gives (320, 240); move
        // is left out since its three numbers are a position.
        Vector2? screen = numbers.Length >= 2 && command != "move" ? new Vector2(numbers[numbers.Length - 2], numbers[numbers.Length - 1]) : null;
        var target = objects.FirstOrDefault();
        switch (command)
        {
            case "click":
                return Click(target, args.Length > 1 ? args[1] : "");
            case "press":
                if (!TouchManager.Instance.Press(target, screen ?? default)) Console.WriteLine($"the touch on {target.name} is not taken");
                return null;
            case "drag":
                if (numbers.Length < 3 || numbers.Take(3).Any(float.IsNaN)) return "drag takes OBJECT dx dy dz [x y]";
                // The screen point is passed only with five numbers, since with three the last two
                // would be dy and dz.
                if (!TouchManager.Instance.Drag(target, new Vector3(numbers[0], numbers[1], numbers[2]), numbers.Length >= 5 ? screen : null))
                    Console.WriteLine($"the touch on {target.name} is not taken");
                return null;
            case "release":
                if (!TouchManager.Instance.Release(target)) Console.WriteLine($"the touch on {target.name} is not taken");
                return null;
            case "move":
                if (numbers.Length != 3 || numbers.Any(float.IsNaN)) return "move takes OBJECT x y z";
                // The old position is kept for the velocity below: moving from (0, 0, 0) to (1, 0,
                // 2) gives velocity (1, 0, 2), while a kinematic body keeps its own.
                var from = target.transform.position;
                target.transform.position = new Vector3(numbers[0], numbers[1], numbers[2]);
                // A body the host moves has gone that far in one second.
                if (target.GetComponent<Rigidbody>() is Rigidbody body && !body.isKinematic) body.velocity = target.transform.position - from;
                return null;
            case "enter":
            case "stay":
            case "exit":
                // Each trigger message hands over a Collider, so both objects need one.
                if (objects.Any(o => o.GetComponent<Collider>() == null)) return "both objects must have colliders";
                string message = "OnTrigger" + char.ToUpper(command[0]) + command.Substring(1);
                // Both sides hear of the contact, each given the other's collider; enter becomes
                // OnTriggerEnter.
                objects[0].SendMessage(message, objects[1].GetComponent<Collider>());
                objects[1].SendMessage(message, objects[0].GetComponent<Collider>());
                return null;
            case "hit":
                // Only the Collision's gameObject is set here; each side is told of the other.
                objects[0].SendMessage("OnCollisionEnter", new Collision { gameObject = objects[1] });
                objects[1].SendMessage("OnCollisionEnter", new Collision { gameObject = objects[0] });
                return null;
            case "settle":
                // Zeroes every body's velocity, kinematic or not, then one frame runs.
                foreach (var rb in Runtime.Objects.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null)) rb.velocity = Vector3.zero;
                return null;
            case "wait":
                // The negated test also rejects NaN, which fails every comparison.
                if (numbers.Length != 1 || !(numbers[0] >= 0)) return "wait takes SECONDS";
                // At 60 frames a second, wait 0.5 runs 30 frames, wait 0.01 one and wait 0 still
                // one; the small subtraction keeps float rounding a hair over a whole number from
                // adding a frame.
                frames = Math.Max(1, (int)Math.Ceiling(numbers[0] * 60 - 1e-6));
                return null;
            case "pref":
                if (args.Length != 2) return "pref takes KEY VALUE";
                // Stored as a string only, so PlayerPrefs.GetFloat on the key does not see it.
                PlayerPrefs.SetString(args[0], args[1]);
                return null;
            case "load":
                if (args.Length != 1 || !Scenes.Names.Contains(args[0])) return "load takes one of: " + string.Join(", ", Scenes.Names);
                Application.LoadLevel(args[0]);
                return null;
            case "show":
                Show(target);
                // show runs no frame, so it changes nothing the next command's output compares
                // against.
                frames = 0;
                return null;
            case "quit":
                Runtime.QuitRequested = true;
                // No frames run; Main's loop ends on the flag before reading another line.
                frames = 0;
                return null;
        }
        return $"unknown command \"{command}\"";
    }

    /// <summary>
    /// A button's click: the public method of that name on the object's scripts, or on its
    /// parents' (a coin's done button acts on its coin). "Script.method" picks one script.
    /// </summary>
    private static string Click(GameObject target, string method)
    {
        // An object under a hidden parent counts as hidden too.
        if (!target.activeInHierarchy) return $"{target.name} is hidden";
        // GameUIScript.nextMatch gives type GameUIScript and method nextMatch; with no dot any
        // script type may match. A click with no method name looks for an empty name and so
        // reports no button method.
        string type = method.Contains('.') ? method.Split('.')[0] : null;
        method = method.Split('.').Last();
        // The target is searched before its parents, and on each object the scripts in
        // GetComponents order; the first public, parameterless instance method of that name wins.
        for (var t = target.transform; t != null; t = t.parent)
            foreach (var script in t.gameObject.GetComponents<MonoBehaviour>())
            {
                if (script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes) == null) continue;
                if (type != null && script.GetType().Name != type) continue;
                Runtime.Send(script, method, null);
                return null;
            }
        return $"{target.name} has no button method \"{method}\"";
    }

    private static void Show(GameObject go)
    {
        if (go == null)
        {
            // With no object named, lists every object active in the hierarchy.
            Console.WriteLine("shown: " + string.Join(", ", Runtime.Objects.Where(o => o.activeInHierarchy).Select(o => o.name)));
            return;
        }
        Console.WriteLine($"{go.name}: {(go.activeInHierarchy ? "shown" : "hidden")}, at {go.transform.position}, local {go.transform.localPosition}");
        // Slot 0 is left out since the heading line already says shown or hidden, and empty slots
        // print nothing.
        foreach (var state in State(go).Skip(1).Where(s => s != "")) Console.WriteLine("  " + state);
    }
}
