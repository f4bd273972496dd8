using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a scene of the example from an empty PlayerPrefs store and drives it with
/// the example's typed commands, as a user would.</summary>
public abstract class Play
{
    readonly string prefs = Path.GetTempFileName();

    protected Play()
    {
        PlayerPrefs.Use(prefs);
        Engine.log.Clear();
        Engine.quit = false;
        Engine.Mouse(0, 0);
        Time.timeScale = 1;
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Assert.Equal("", Program.Run(command));
    }
    protected static string Shoot() => Program.Run("shoot");
    protected static Rect[] Drawn(string what) => Engine.screen.Where(drawn => drawn.what == what).Select(drawn => drawn.rect).ToArray();
    protected static int Logged(string line) => Engine.log.Count(logged => logged == line);
    protected string Saved(string key) => File.ReadLines(prefs).SingleOrDefault(line => line.StartsWith(key + "="));
}
