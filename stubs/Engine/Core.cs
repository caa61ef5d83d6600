// Stand-in for the rest of Unity's core API that the scripts call: Application, Screen, Time,
// PlayerPrefs, Debug, Random, Mathf, vectors, Color, Input, yield instructions and the engine's
// enums and attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        ChineseSimplified = 40,
        ChineseTraditional = 41
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum FullScreenMovieControlMode
    {
        CancelOnInput = 2,
        Hidden = 3
    }

    public enum FullScreenMovieScalingMode
    {
        AspectFit = 1,
        AspectFill = 2
    }

    public enum KeyCode
    {
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    /// <summary>
    /// The running program: this machine, its language and network, and the data folder.
    /// </summary>
    public static class Application
    {
        internal static NetworkReachability? network;

        public static int targetFrameRate { get; set; }

        public static RuntimePlatform platform
        {
            // Always LinuxPlayer in this stub, whatever machine it runs on; Unity reports the
            // platform the player actually runs on.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                // Any UI culture other than Chinese reads as English here, unlike Unity, which
                // reports the system's own language, such as French or German.
                if (culture.TwoLetterISOLanguageName != "zh")
                {
                    return SystemLanguage.English;
                }
                string name = culture.Name;
                bool traditional = name.Contains("Hant") || name.EndsWith("TW") || name.EndsWith("HK") || name.EndsWith("MO");
                return traditional ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
            }
        }

        public static NetworkReachability internetReachability
        {
            get
            {
                if (network.HasValue)
                {
                    return network.Value;
                }
                // A value set in network wins. Otherwise any available interface counts as local
                // network, so this stub never gives ReachableViaCarrierDataNetwork, which Unity
                // can report on a phone.
                return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
        }

        /// <summary>
        /// UNITY_PERSISTENT_DATA_PATH, else a folder under the home directory.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".quizgame");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            // Only prints the address; unlike Unity, nothing is opened.
            ConsoleHost.Print("OpenURL " + url);
        }

        /// <summary>
        /// Ends the run after this frame, with OnApplicationQuit.
        /// </summary>
        public static void Quit()
        {
            Runtime.quitRequested = true;
        }

        public static void LoadLevel(string name)
        {
            Runtime.pendingScene = name;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Starts at a fixed portrait size, not the real screen size that Unity reports.
        /// </summary>
        public static int width { get; internal set; } = 750;
        public static int height { get; internal set; } = 1334;
        public static int sleepTimeout { get; set; }
    }

    public static class Time
    {
        public static float deltaTime
        {
            // A fixed step of one over targetFrameRate, or 1/30 when that is zero or less; for
            // example, 60 gives about 0.0167. Unity measures the real time between frames and
            // applies timeScale, which this stub lacks.
            get { return Runtime.DeltaTime; }
        }

        public static float time
        {
            get { return (float)Runtime.time; }
        }
    }

    /// <summary>
    /// Integers kept in a file under persistentDataPath, so they last from one run to the next.
    /// </summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static void Load()
        {
            string path = FilePath;
            if (path == loadedFrom)
            {
                return;
            }
            loadedFrom = path;
            values.Clear();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int n = line.LastIndexOf('=');
                    if (n > 0)
                    {
                        values[line.Substring(0, n)] = int.Parse(line.Substring(n + 1), CultureInfo.InvariantCulture);
                    }
                }
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            Load();
            int value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Load();
            values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values)
            {
                lines.Add(pair.Key + "=" + pair.Value.ToString(CultureInfo.InvariantCulture));
            }
            // Every SetInt rewrites the whole file at once, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or quit.
            File.WriteAllLines(loadedFrom, lines);
        }
    }

    /// <summary>
    /// Logging; nothing is printed while unityLogger.logEnabled is off.
    /// </summary>
    public static class Debug
    {
        public static readonly Logger unityLogger = new Logger();

        public static void Log(object message)
        {
            unityLogger.Log(message);
        }

        public static void LogError(object message)
        {
            // Printed exactly as Log is, with no error level, unlike Unity.
            unityLogger.Log(message);
        }
    }

    public sealed class Logger
    {
        public bool logEnabled { get; set; } = true;

        public void Log(object message)
        {
            if (logEnabled)
            {
                ConsoleHost.Print(message == null ? "Null" : message.ToString());
            }
        }

        public void Log(string tag, object message)
        {
            Log(tag + ": " + message);
        }
    }

    public static class Random
    {
        internal static System.Random generator = new System.Random();

        /// <summary>
        /// An int from min up to max, max left out.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        public static float value
        {
            // NextDouble never returns 1, while Unity's Random.value can.
            get { return (float)generator.NextDouble(); }
        }
    }

    public static class Mathf
    {
        public static int Max(int a, int b)
        {
            return Math.Max(a, b);
        }
    }

    [Serializable]
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    [Serializable]
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }
    }

    [Serializable]
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1, 1, 1, 1); }
        }

    }

    /// <summary>
    /// Keys the host sends; a key is down in the frame after it was sent.
    /// </summary>
    public static class Input
    {
        static HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> pending = new HashSet<KeyCode>();

        internal static void BeginFrame()
        {
            down = pending;
            pending = new HashSet<KeyCode>();
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    /// <summary>
    /// A scene load; it waits for allowSceneActivation before the scene loads at the end of a frame.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal bool done;

        public bool allowSceneActivation { get; set; } = true;

        public bool isDone
        {
            get { return done; }
        }
    }

    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            ConsoleHost.Print("PlayFullScreenMovie " + path);
        }
    }

    public static class ScreenCapture
    {
        /// <summary>
        /// Writes the screen as the host prints it; a relative name lies under persistentDataPath.
        /// </summary>
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.Combine(Application.persistentDataPath, filename);
            // The file holds text, not a PNG image as Unity writes.
            File.WriteAllText(path, ConsoleHost.ScreenText());
            ConsoleHost.Print("CaptureScreenshot " + path);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Runtime.pendingScene = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            op.sceneName = sceneName;
            Runtime.pendingOperation = op;
            return op;
        }
    }
}

namespace UnityEngine.Analytics
{
    /// <summary>
    /// Unity's own analytics switches; nothing is sent here.
    /// </summary>
    public static class Analytics
    {
        public static bool enabled { get; set; }
        public static bool deviceStatsEnabled { get; set; }
        public static bool initializeOnStartup { get; set; }
        public static bool limitUserTracking { get; set; }
    }

    public static class PerformanceReporting
    {
        public static bool enabled { get; set; }
    }
}
