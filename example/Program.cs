using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host: plays the engine's part for the game's scripts. It loads the title, then reads one command a
/// line and runs frames at 30 a second, printing each scene loaded, each HUD text that changes, and quit.
/// </summary>
public static class Program
{
    /// <summary>
    /// One frame is 1/30 s, so "wait 0.5" runs Math.Round(0.5 / FRAME) = 15 frames.
    /// </summary>
    public const float FRAME = 1 / 30f;

    public static void Main()
    {
        Run(Console.In, Console.Out);
    }

    public static void Run(TextReader input, TextWriter output)
    {
        // Keeps the last value seen for each Text, so only changes are printed.
        var shown = new Dictionary<Text, string>();
        Action<int> loaded = index => output.WriteLine("scene " + index);
        Scenes.Register();
        // Input and quit state are static and outlive a run, so each run resets them. The mouse
        // starts at the centre of the 800 x 600 screen.
        Input.ResetInputAxes();
        Input.mousePosition = new Vector3(400, 300, 0);
        Input.mousePresent = true;
        Input.touchSupported = false;
        Input.touches = new Touch[0];
        Application.quitRequested = false;
        SceneManager.sceneLoaded += loaded;
        SceneManager.LoadScene(0);
        // The first pass runs one frame, so the title is loaded before any command is read.
        var frames = 1;
        string line = "";
        while (line != null)
        {
            for (int i = 0; i < frames && !Application.quitRequested; i++)
            {
                Engine.Frame(FRAME);
                Print(shown, output);
                // A touch that began or moved rests on the screen in the frames after; one that ended is gone.
                var touches = Input.touches.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
                Input.touches = touches.Select(t => new Touch { phase = TouchPhase.Stationary, position = t.position }).ToArray();
            }
            if (Application.quitRequested)
            {
                output.WriteLine("quit");
                break;
            }
            line = input.ReadLine();
            // End of input runs no frames and ends the loop.
            frames = line == null ? 0 : Command(line);
        }
        // Unhooked so that a later run does not print to this writer.
        SceneManager.sceneLoaded -= loaded;
    }

    /// <summary>Sets the input a command gives and returns how many frames it runs.</summary>
    static int Command(string line)
    {
        var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (parts.Length == 0 ? "" : parts[0])
            {
                case "":
                    return 0;
                case "down":
                case "up":
                    // An unknown key name throws ArgumentException and a missing word throws
                    // IndexOutOfRangeException. Both end as an unknown command that runs no
                    // frames.
                    Input.SetKey(Enum.Parse<KeyCode>(parts[1]), parts[0] == "down");
                    return 1;
                case "point":
                    Input.mousePresent = true;
                    Input.touchSupported = false;
                    Input.mousePosition = new Vector3(Number(parts[1]), Number(parts[2]), 0);
                    return 1;
                case "axis":
                    Input.SetAxis("Horizontal", Number(parts[1]));
                    Input.SetAxis("Vertical", Number(parts[2]));
                    return 1;
                case "touch":
                    Input.mousePresent = false;
                    Input.touchSupported = true;
                    Input.touches = new[] { new Touch { phase = Enum.Parse<TouchPhase>(parts[1]), position = new Vector2(Number(parts[2]), Number(parts[3])) } };
                    return 1;
                case "select":
                    // With no Dropdown, as on the title, First throws InvalidOperationException.
                    UnityEngine.Object.FindObjectsOfType<Dropdown>().First().value = int.Parse(parts[1]);
                    return 1;
                case "wait":
                    // For example, "wait 0.1" gives round(3) = 3 frames.
                    return (int)Math.Round(Number(parts[1]) / FRAME);
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is InvalidOperationException)
        {
        }
        Console.Error.WriteLine("unknown command: " + line);
        return 0;
    }

    static float Number(string text)
    {
        // Invariant culture, so "0.5" reads the same under any system locale.
        return float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
    }

    static void Print(Dictionary<Text, string> shown, TextWriter output)
    {
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            // A disabled text counts as empty, and newlines are joined so each change prints on
            // one line.
            var value = text.enabled ? text.text.Replace("\n", " ") : "";
            shown.TryGetValue(text, out var old);
            // Empty values are recorded but not printed, so a text that comes back is printed
            // again.
            if (value != "" && value != old)
                output.WriteLine(text.name + ": " + value);
            shown[text] = value;
        }
    }
}
