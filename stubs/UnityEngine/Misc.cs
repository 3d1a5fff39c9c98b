// Stand-in for the rest of Unity that the scripts call: time, logging, saves, scenes, camera,
// audio (state only, no sound), assets and inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        public static void Quit() { Engine.quit = true; }
    }

    /// <summary>
    /// Saves every change at once to a small text file, one key, type and value a line.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path = "playerprefs.txt";
        static Dictionary<string, string> values;
        static string loaded;

        static Dictionary<string, string> Values()
        {
            if (values == null || loaded != path)
            {
                loaded = path;
                values = new Dictionary<string, string>();
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0)
                            values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                }
            }
            return values;
        }

        static void Set(string key, string value)
        {
            Values()[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in values)
                lines.Add(kv.Key + "\t" + kv.Value);
            File.WriteAllLines(path, lines);
        }

        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        /// <summary>
        /// Values are stored as bare text with no type, so GetInt on a key written by
        /// SetString("k", "abc") throws a FormatException here, where Unity returns the default for
        /// a key of another type.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? int.Parse(values[key], CultureInfo.InvariantCulture) : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return HasKey(key) ? float.Parse(values[key], CultureInfo.InvariantCulture) : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return HasKey(key) ? values[key] : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteAll()
        {
            Values().Clear();
            File.Delete(path);
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspector : Attribute
    {
    }

    public class SerializeField : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public AudioClip clip;
        public AudioClip lastPlayed;

        public void Play()
        {
            lastPlayed = clip;
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1)
        {
            lastPlayed = oneShot;
        }
    }

    public class Sprite : Object
    {
        public Vector2 size = new Vector2(100, 100);
    }

    public class Texture2D : Object
    {
    }

    public class Material : Object
    {
    }

    public class Animator : Behaviour
    {
        public string lastTrigger;

        public void SetTrigger(string trigger) { lastTrigger = trigger; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        /// <summary>
        /// Every Scene value returns the same list whatever its name, unlike Unity, which gives
        /// only the roots of that scene.
        /// </summary>
        public GameObject[] GetRootGameObjects() { return Engine.roots.ToArray(); }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }

        /// <summary>
        /// The load happens at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(Engine.sceneNames[sceneBuildIndex]); }
    }
}
