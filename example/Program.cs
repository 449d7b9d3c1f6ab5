/*
 * Drives the game from stdin: Main starts a fresh world, then hands each input line to Command,
 * which echoes it and dispatches on its first word in Run.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game from the Begin scene and runs it on the commands read from stdin, one a line:
/// wait SECONDS, tap X Y, click NAME [N], type NAME TEXT, toggle NAME, pause, resume, screen.
/// The first argument, if any, is the PlayerPrefs file.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Without an argument the prefs file is PlayerPrefs.json in the working directory.
        Start(args.Length > 0 ? args[0] : "PlayerPrefs.json");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
        }
        // Sent once stdin ends, so scripts can save on quit.
        Engine.Send("OnApplicationQuit");
    }

    /// <summary>A fresh world on that PlayerPrefs file, with the Begin scene loaded.</summary>
    public static void Start(string prefsPath)
    {
        Engine.Reset();
        PlayerPrefs.FilePath = prefsPath;
        GameHost.Register();
        Engine.LoadScene(SCENE.BEGIN);
    }

    public static void Command(string line)
    {
        // Blank lines are neither echoed nor run.
        if (line.Trim().Length == 0) return;
        Console.WriteLine("> " + line.Trim());
        try
        {
            // Splitting into at most three parts keeps spaces in the last one: "type Input hello
            // world" gives type, Input and "hello world".
            Run(line.Trim().Split(' ', 3));
        }
        catch (Exception e)
        {
            // A bad command prints its exception and the loop goes on to the next line.
            Console.WriteLine(e);
        }
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "tap":
                Engine.Tap(new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)));
                break;
            case "click":
                // N picks the Nth button with that name, counting from 0; without it the first is
                // used.
                int index = words.Length > 2 ? int.Parse(words[2]) : 0;
                Button button = UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.name == words[1]).ElementAtOrDefault(index);
                if (button == null) Console.WriteLine("No active button " + words[1] + " " + index);
                else button.onClick.Invoke();
                // A frame runs even when no button matched.
                Engine.Frame();
                break;
            case "type":
                // The text ends with a newline; without a third word it is only that newline.
                UnityEngine.Object.FindObjectsOfType<TMP_Text>().First(t => t.name == words[1]).text = (words.Length > 2 ? words[2] : "") + "\n";
                Engine.Frame();
                break;
            case "toggle":
                Toggle toggle = UnityEngine.Object.FindObjectsOfType<Toggle>().First(t => t.name == words[1]);
                toggle.isOn = !toggle.isOn;
                break;
            case "pause":
            case "resume":
                Engine.Send("OnApplicationPause", words[0] == "pause");
                break;
            case "screen":
                // Prints every non-empty Text and TMP_Text with its full path, newlines turned
                // into spaces.
                foreach (var (text, component) in UnityEngine.Object.FindObjectsOfType<Text>().Select(t => (t.text, (Component)t))
                    .Concat(UnityEngine.Object.FindObjectsOfType<TMP_Text>().Select(t => (t.text, (Component)t))))
                {
                    if (text.Length > 0) Console.WriteLine(PathOf(component.transform) + ": " + text.Replace("\n", " "));
                }
                break;
            default:
                Console.WriteLine("Unknown command " + words[0]);
                break;
        }
    }

    /// <summary>
    /// Joins the names from the root down, so a LevelText under ProgressLevel prints as
    /// ProgressLevel/LevelText.
    /// </summary>
    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
}
