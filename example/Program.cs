/*
 * Drives a scene from typed lines. Main echoes the engine log to the console and starts the scene
 * named by the first argument, or splash if there is none. It then passes each input line to Run
 * until input ends or the engine's quit flag is set, printing any non-empty reply. Start installs
 * the scene list before loading, because Engine.Load looks the name up in that list.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>Starts a scene (the first in build order unless one is named) and runs it from typed commands.</summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Engine.echo = Console.Out;
        Start(args.Length > 0 ? args[0] : "splash");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string reply = Run(line);
            if (reply.Length > 0) Console.WriteLine(reply);
        }
    }

    public static void Start(string scene)
    {
        Scenes.Install();
        Engine.Load(scene);
    }

    /// <summary>Runs one typed command and returns what it has to say.</summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        var numbers = new float[words.Length - 1];
        // numeric is true only if every word after the first parses as an invariant-culture float,
        // so "wait 1,5" fails. With no arguments it is true, but Numbers(1) still fails on the
        // count.
        bool numeric = Enumerable.Range(0, numbers.Length).All(i => float.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]));
        bool Numbers(int count) => numeric && numbers.Length == count;
        switch (words[0])
        {
            case "wait" when Numbers(1):
                // Seconds × 60, rounded, gives the frame count, since each frame is 1/60 s of game
                // time at timeScale 1. "wait 0.5" runs 30 frames, and a quit ends the wait early.
                for (int frame = 0; frame < Math.Round(numbers[0] * 60) && !Engine.quit; frame++) Engine.Frame();
                return "";
            case "mouse" when Numbers(2):
                Engine.Mouse(numbers[0], numbers[1]);
                return "";
            case "click" when Numbers(2):
                Engine.Click(numbers[0], numbers[1]);
                // Engine clears a click at the end of each frame, so one frame runs here for OnGUI
                // to see it. key does the same so GetKeyDown can see the press.
                Engine.Frame();
                return "";
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
                Engine.Press(key);
                Engine.Frame();
                return "";
            case "look" when Numbers(2):
                GameObject.Find("Head").transform.eulerAngles = new Vector3(numbers[0], numbers[1], 0);
                return "";
            case "shoot":
                if (!Physics.Raycast(Camera.main.ViewportPointToRay(new Vector3(.5f, .5f, 0)), out RaycastHit hit, float.PositiveInfinity))
                    return "hit nothing";
                hit.collider.GetComponent<SimpleAI>()?.death();
                hit.collider.GetComponent<skeletonbite>()?.death();
                return "hit " + hit.collider.gameObject.name;
            case "screen":
                return string.Join("\n", Engine.screen.Select(drawn => drawn.what + " " + drawn.rect));
            case "objects":
                return string.Join("\n", Engine.Active().Select(o => o.name + " " + o.transform.position));
            case "wait" or "mouse" or "click" or "look":
                return "bad number: " + line;
        }
        return "unknown command: " + line;
    }
}
