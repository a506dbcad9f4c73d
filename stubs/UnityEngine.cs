// Stand-in for the Unity engine, which can't run here: not Unity, only the members that the menus
// and the example call, so that the scripts build and run from the command line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class GameObject
    {
        public GameObject(string name)
        {
            this.name = name;
        }

        public string name { get; }

        /// <summary>
        /// A new object is active, as in Unity.
        /// </summary>
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static int loadedLevel;

        /// <summary>
        /// The level that LoadLevel asked for, -1 for none. As in Unity, it loads when the frame
        /// ends, after the calling handler has returned; the host does the loading.
        /// </summary>
        public static int pendingLevel = -1;

        /// <summary>
        /// Set by Quit; the host closes the game at the end of the frame.
        /// </summary>
        public static bool quitRequested;

        public static void LoadLevel(int index)
        {
            pendingLevel = index;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    /// <summary>
    /// Keeps its values in PlayerPrefs.txt in the working directory, one key=value a line: read at
    /// first use, written whole by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path).Where(l => l.Contains('=')))
                        {
                            string[] pair = line.Split('=', 2);
                            values[pair[0].Trim()] = int.Parse(pair[1]);
                        }
                    }
                }
                return values;
            }
        }

        /// <summary>
        /// 0 for a key never set.
        /// </summary>
        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(path, Values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text
    {
        public string text { get; set; } = "";
    }
}
