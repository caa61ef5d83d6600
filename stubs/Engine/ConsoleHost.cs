// Stand-in for the Unity player's host: it registers and loads scenes, steps frames, hands the
// game clicks and keys, sends pause, resume and quit, and prints the screen as text. A start
// program and the tests drive the game through it; Run reads the same commands from a console.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class ConsoleHost
    {
        /// <summary>
        /// Every line the stand-ins printed since the last Reset.
        /// </summary>
        public static readonly List<string> Output = new List<string>();

        public static TextWriter Writer = Console.Out;

        public static bool HasQuit
        {
            get { return Runtime.quit; }
        }

        /// <summary>
        /// Overrides whether this machine counts as having a network; null detects it.
        /// </summary>
        public static NetworkReachability? Network
        {
            get { return Application.network; }
            set { Application.network = value; }
        }

        public static void Print(string line)
        {
            Output.Add(line);
            Writer?.WriteLine(line);
        }

        /// <summary>
        /// Destroys every object and forgets scenes, time and loaded assets.
        /// </summary>
        public static void Reset()
        {
            Runtime.Reset();
            Resources.Clear();
            Output.Clear();
            Application.network = null;
            Application.targetFrameRate = 0;
            Debug.unityLogger.logEnabled = true;
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void RegisterScene(string name, Action build)
        {
            Runtime.Scenes[name] = build;
        }

        public static void LoadScene(string name)
        {
            Runtime.LoadScene(name);
        }

        /// <summary>
        /// Adds a component the way the editor lays it out (see Runtime.Lay).
        /// </summary>
        public static T Lay<T>(GameObject go) where T : Component
        {
            return (T)Runtime.Lay(go, typeof(T));
        }

        public static void EachFrame(Action callback)
        {
            Runtime.FrameCallbacks.Add(callback);
        }

        public static void Remove(Action callback)
        {
            Runtime.FrameCallbacks.Remove(callback);
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !Runtime.quit; i++)
            {
                Runtime.Step();
            }
        }

        public static void Wait(float seconds)
        {
            Step(Math.Max(1, (int)Math.Ceiling(seconds / Time.deltaTime - 1e-4)));
        }

        /// <summary>
        /// Presses the nth enabled button of that name on the screen, then steps a frame.
        /// </summary>
        public static bool Click(string name, int n = 1)
        {
            foreach (GameObject go in ScreenObjects())
            {
                Button button = go.GetComponent<Button>();
                if (go.name == name && button != null && button.enabled && --n == 0)
                {
                    button.onClick.Invoke();
                    Step();
                    return true;
                }
            }
            Print("No button " + name + " on the screen");
            return false;
        }

        public static void Key(KeyCode key)
        {
            Input.pending.Add(key);
            Step();
        }

        public static void Pause()
        {
            Runtime.Broadcast("OnApplicationPause", true);
        }

        public static void Resume()
        {
            Runtime.Broadcast("OnApplicationPause", false);
        }

        public static void Quit()
        {
            Application.Quit();
            Step();
        }

        /// <summary>
        /// The active objects of the active canvas with the highest sortingOrder.
        /// </summary>
        static List<GameObject> ScreenObjects()
        {
            Canvas top = null;
            foreach (GameObject go in Runtime.ActiveObjects())
            {
                Canvas canvas = go.GetComponent<Canvas>();
                if (canvas != null && (top == null || canvas.sortingOrder >= top.sortingOrder))
                {
                    top = canvas;
                }
            }
            List<GameObject> list = new List<GameObject>();
            if (top != null)
            {
                Runtime.Collect(top.gameObject, list);
            }
            return list;
        }

        /// <summary>
        /// The screen as text: a Text as "name: text", a Button as "[name]", an Image with its
        /// sprite and fill.
        /// </summary>
        public static string ScreenText()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject go in ScreenObjects())
            {
                foreach (Component c in go.components)
                {
                    if (c is Text text)
                    {
                        sb.Append(go.name).Append(": ").AppendLine(text.text);
                    }
                    else if (c is Button button)
                    {
                        sb.Append('[').Append(go.name).AppendLine(button.enabled ? "]" : "] (off)");
                    }
                    else if (c is Image image)
                    {
                        sb.Append(go.name).Append(" <").Append(image.sprite == null ? "" : image.sprite.name).Append("> ")
                            .AppendLine(image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads commands until quit or the end of input, printing the screen after each.
        /// </summary>
        public static void Run(TextReader input)
        {
            string line;
            while (!Runtime.quit && (line = input.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                string command = words.Length > 0 ? words[0] : "";
                KeyCode key;
                float seconds;
                int n = 1;
                if (command == "click" && words.Length >= 2 && (words.Length == 2 || int.TryParse(words[2], out n)))
                {
                    Click(words[1], n);
                }
                else if (command == "key" && words.Length == 2 && Enum.TryParse(words[1], true, out key))
                {
                    Key(key);
                }
                else if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    Wait(seconds);
                }
                else if (command == "pause")
                {
                    Pause();
                }
                else if (command == "resume")
                {
                    Resume();
                }
                else if (command == "quit")
                {
                    Quit();
                }
                else
                {
                    Print("Commands: click NAME [N], key K, wait SECONDS, pause, resume, quit");
                    continue;
                }
                if (!Runtime.quit)
                {
                    Writer?.Write("----- screen -----" + Environment.NewLine + ScreenText() + "------------------" + Environment.NewLine);
                }
            }
            if (!Runtime.quit)
            {
                Quit();
            }
        }
    }
}
