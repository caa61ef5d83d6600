using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the Player does, through Player's own scenes, each time with a fresh engine
/// and its own data folder.
/// </summary>
public static class Game
{
    public static string DataPath;

    /// <summary>
    /// Starts at the channel's first scene; keepData runs again on the last start's data folder.
    /// </summary>
    public static void Start(EChannelType channel = EChannelType.GitHub, bool network = false, int width = 750, int height = 1334, bool keepData = false)
    {
        foreach (Type type in typeof(Main).Assembly.GetTypes())
        {
            Type singleton = type.BaseType;
            if (singleton != null && singleton.IsGenericType && singleton.GetGenericTypeDefinition() == typeof(Singleton<>))
            {
                singleton.GetProperty("Instance").SetValue(null, null);
            }
        }
        ConsoleHost.Reset();
        ConsoleHost.Writer = null;
        if (!keepData)
        {
            DataPath = Path.Combine(Path.GetTempPath(), "quiz-tests", Guid.NewGuid().ToString("N"));
        }
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
        ConsoleHost.Network = network ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        ConsoleHost.SetScreen(width, height);
        Scenes.Register(channel);
        ConsoleHost.LoadScene(Scenes.FirstScene(channel));
        ConsoleHost.Step(2);
    }

    public static string Screen
    {
        get { return ConsoleHost.ScreenText(); }
    }

    public static bool Printed(string line)
    {
        return ConsoleHost.Output.Contains(line);
    }

    /// <summary>
    /// The text after "name: " on the screen's first line of that name, or null.
    /// </summary>
    public static string Text(string name)
    {
        foreach (string line in Screen.Split('\n'))
        {
            if (line.StartsWith(name + ": "))
            {
                return line.Substring(name.Length + 2);
            }
        }
        return null;
    }

    /// <summary>
    /// Picks the right or the wrong one of the two answers on the screen.
    /// </summary>
    public static void Answer(bool right)
    {
        string[] rightOptions = Resources.Load<LevelData>("LevelData").dataArray.SelectMany(d => d.Rightoptions).ToArray();
        bool firstIsRight = rightOptions.Contains(Text("options1Text"));
        Xunit.Assert.True(ConsoleHost.Click(firstIsRight == right ? "options1Btn" : "options2Btn"));
    }

    /// <summary>
    /// Opens the level list and starts the level with that index.
    /// </summary>
    public static void StartLevel(int level)
    {
        ConsoleHost.Click("levelButton");
        ConsoleHost.Click("btn", level + 1);
    }
}
