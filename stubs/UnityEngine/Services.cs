// Stand-in for the Unity engine's services: Time, Input, KeyCode, PlayerPrefs, Application, Debug
// and Gizmos. Time and input move only with the frames that Engine runs; sounds, links and log
// lines are printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.Step;
    }

    public enum KeyCode
    {
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input
    {
        internal static Vector2 guiMouse;
        internal static bool pressed;
        internal static bool held;
        internal static bool released;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>The mouse in screen pixels, origin bottom-left.</summary>
        public static Vector3 mousePosition => new Vector3(guiMouse.x, Screen.height - guiMouse.y, 0);

        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && released;
        public static bool GetKey(KeyCode key) => keys.Contains(key);
    }

    /// <summary>
    /// Integers by key. When the environment variable PLAYERPREFS names a file, it is read at first
    /// use and written on every SetInt, one key=value a line; else they live in memory.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string file => Environment.GetEnvironmentVariable("PLAYERPREFS");

        static Dictionary<string, int> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, int>();
                if (!string.IsNullOrEmpty(file) && File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file).Where(l => l.Contains('=')))
                    {
                        int eq = line.IndexOf('=');
                        values[line.Substring(0, eq).Trim()] = int.Parse(line.Substring(eq + 1).Trim());
                    }
                }
            }
            return values;
        }

        public static int GetInt(string key) => Values().TryGetValue(key, out int v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            if (!string.IsNullOrEmpty(file))
            {
                File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
            }
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, int>();
        }
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void Report(string condition, string stackTrace, LogType type) =>
            logMessageReceived?.Invoke(condition, stackTrace, type);

        internal static void ForgetListeners() => logMessageReceived = null;

        public static void OpenURL(string url) => Engine.Print("url " + url);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print("log " + message);
            Application.Report(message.ToString(), Environment.StackTrace, LogType.Log);
        }
    }

    /// <summary>Editor drawing aids: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
