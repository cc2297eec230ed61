// Stand-in of the Unity engine (no Unity here): time, scene loading, saved prefs and the small static
// helpers that the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(int index)
        {
            SceneManager.Load(index);
        }

        public static void LoadLevelAsync(int index)
        {
            SceneManager.Load(index);
        }
    }

    /// <summary>
    /// Ints kept in PlayerPrefs.txt in the working folder, read on first use and written on each set.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        public static int GetInt(string key)
        {
            Load();
            return values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Load();
            values[key] = value;
            File.WriteAllLines(FileName, values.Select(pair => pair.Key + "=" + pair.Value));
        }

        static void Load()
        {
            if (values == null)
            {
                values = File.Exists(FileName) ? File.ReadAllLines(FileName).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1])) : new Dictionary<string, int>();
            }
        }
    }

    public class WaitForSeconds
    {
        internal float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 600;
    }

    public static class Debug
    {
        public static void DrawRay(Vector3 start, Vector3 direction, Color color)
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// The build list: the example registers one builder per build index. A load asked for during a
    /// frame or click takes effect at its end: the old scene is dropped, the builder runs, then Awake.
    /// </summary>
    public static class SceneManager
    {
        static Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static int pending = -1;

        public static void Register(int buildIndex, Action build)
        {
            builders[buildIndex] = build;
        }

        internal static void Load(int buildIndex)
        {
            pending = buildIndex;
        }

        internal static void LoadPending()
        {
            if (pending < 0)
            {
                return;
            }
            int index = pending;
            pending = -1;
            PlayerLoop.Clear();
            builders[index]();
            Application.loadedLevel = index;
            Console.WriteLine("scene: " + index);
            PlayerLoop.Awake();
        }
    }
}
