// Stand-in for Unity's runtime services: Time, Screen, Random, Debug, PlayerPrefs, Resources,
// Application, AsyncOperation, WaitForSeconds and Input, fed by Engine and the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
        public static float fixedDeltaTime { get { return Engine.FrameTime; } }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("log: " + message); }
        public static void LogError(object message)
        {
            Engine.Errors.Add(message + "");
            Console.WriteLine("log: error: " + message);
        }
    }

    // Kept in a plain file beside the program, as a device keeps them: read at first use, written
    // on each SetInt, a "key<TAB>value" line each.
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> ints;

        static Dictionary<string, int> Ints()
        {
            if (ints != null) return ints;
            ints = new Dictionary<string, int>();
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] pair = line.Split('\t');
                    ints[pair[0]] = int.Parse(pair[1], CultureInfo.InvariantCulture);
                }
            return ints;
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Ints().TryGetValue(key, out value) ? value : defaultValue;
        }
        public static void SetInt(string key, int value)
        {
            Ints()[key] = value;
            File.WriteAllLines(file, ints.Select(p => p.Key + "\t" + p.Value.ToString(CultureInfo.InvariantCulture)));
        }
        public static void DeleteAll()
        {
            Ints().Clear();
            File.Delete(file);
        }
    }

    public static class Resources
    {
        // Reads Resources/<path>.csv beside the program.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".csv");
            // Any type other than TextAsset gives null in this stub, unlike Unity, which loads
            // whatever asset of that type is at the path.
            if (systemTypeInstance != typeof(TextAsset) || !File.Exists(file)) return null;
            return new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }

    public enum RuntimePlatform { Android }
    public enum SystemLanguage { English, Japanese }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        /// <summary>
        /// These are fixed values: the stub always reports an Android player, where Unity reports
        /// the platform it really runs on.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static SystemLanguage systemLanguage = SystemLanguage.English;

        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.LoadLevelAsync(levelName); }
        public static void Quit() { Engine.Quitted = true; }
        /// <summary>
        /// Only logs the address, while Unity opens it in the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public class AsyncOperation
    {
        internal string level;
        internal int frame;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public int priority;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum TouchPhase { Began, Stationary }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static Vector3 mouseDelta;
        public static int touchCount { get { return Engine.Touches.Count; } }
        public static Touch GetTouch(int index) { return Engine.Touches[index]; }
        public static Vector3 mousePosition { get { return Engine.MousePosition; } }
        public static bool GetMouseButton(int button) { return button == 0 && Engine.MouseDown; }
        public static float GetAxis(string axisName)
        {
            // Any other axis gives 0 here, unlike Unity, which reads the axes set up in its input
            // settings and throws for an unknown name.
            return axisName == "Mouse X" ? mouseDelta.x : axisName == "Mouse Y" ? mouseDelta.y : 0f;
        }
    }
}
