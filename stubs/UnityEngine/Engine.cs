// Stand-in for the Unity engine's static services: Debug, Application, PlayerPrefs, Time, Input,
// SystemInfo and Screen. Only the members the game's scripts call; Player.cs drives the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        internal static bool quitRequested;

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        /// <summary>Where PlayerPrefs keeps its file.</summary>
        public static string persistentDataPath { get; set; } = AppContext.BaseDirectory;

        /// <summary>The level last loaded; no scenes exist here.</summary>
        public static string loadedLevelName { get; internal set; }

        /// <summary>At the end of this frame every object gets OnApplicationQuit, then all are destroyed.</summary>
        public static void Quit() { quitRequested = true; }

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Debug.Log("LoadLevel " + name);
        }
    }

    /// <summary>Kept in a file under Application.persistentDataPath, written by Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                return values;
            }
        }

        internal static void Reload() { values = null; }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }

        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Input
    {
        internal static readonly List<string> joysticks = new List<string>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static string[] GetJoystickNames() { return joysticks.ToArray(); }

        /// <summary>True for the keys pressed this frame.</summary>
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return RuntimeInformation.OSDescription + " " + RuntimeInformation.OSArchitecture; } }
        public static string deviceName { get { return Environment.MachineName; } }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }
}
