using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one global world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A run of the game as the host starts it, from an empty PlayerPrefs file, with its log captured.
/// </summary>
public sealed class GameRun : IDisposable
{
    readonly TextWriter m_Console = Console.Out;
    readonly StringWriter m_Log = new StringWriter();
    public readonly string PrefsPath = Path.GetTempFileName();

    public GameRun(Action<SavegameData> save = null)
    {
        Console.SetOut(m_Log);
        if (save != null)
        {
            var data = new SavegameData();
            save(data);
            PlayerPrefs.FilePath = PrefsPath;
            PlayerPrefs.SetString(CONST.PLAYER_PREF_SAVE_GAME_DATA, Newtonsoft.Json.JsonConvert.SerializeObject(data));
            PlayerPrefs.Save();
        }
        Start();
    }

    public static MainController Main => BaseController.MainController;

    public static SavegameData Save => DataManager.Instance.SavegameData;

    public string Log => m_Log.ToString();

    public string LastLine(string containing) => Log.Split('\n').Last(l => l.Contains(containing)).Trim();

    /// <summary>Starts the app again, as a new process would, on the same PlayerPrefs file.</summary>
    public void Start()
    {
        typeof(DataManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Program.Start(PrefsPath);
        for (int i = 0; i < 100 && !(Main && Main.GameUIController); i++) Engine.Frame();
        Engine.Run(2 * Engine.FrameTime);
        Assert.True(Main.GameUIController);
    }

    public void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Command(command);
    }

    /// <summary>The texts that `screen` prints now.</summary>
    public string Screen()
    {
        int start = m_Log.GetStringBuilder().Length;
        Do("screen");
        return m_Log.ToString().Substring(start);
    }

    public static T Find<T>(string name) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().First(c => c.name == name);
    }

    public void Dispose()
    {
        Console.SetOut(m_Console);
        File.Delete(PrefsPath);
        Assert.DoesNotContain("Exception", Log);
    }
}
