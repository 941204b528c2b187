using System.IO;
using System.Linq;
using UnityEngine;

// The engine's state is static, as in the engine: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example as a player types into it, then lets a test look at the scene and run more frames.
/// </summary>
public static class Play
{
    public static string Run(params string[] commands)
    {
        var output = new StringWriter();
        Program.Run(new StringReader(string.Join("\n", commands)), output);
        return output.ToString();
    }

    /// <summary>Starts the level from the title, then plays the commands.</summary>
    public static string Level(params string[] commands)
    {
        return Run(new[] { "down Space", "up Space", "wait 0.1" }.Concat(commands).ToArray());
    }

    public static T[] All<T>() where T : Object
    {
        return Object.FindObjectsOfType<T>();
    }

    public static T Find<T>(string name) where T : Component
    {
        return All<T>().Single(c => c.name == name);
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < System.Math.Round(seconds / Program.FRAME); i++)
            Engine.Frame(Program.FRAME);
    }
}
