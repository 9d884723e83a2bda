// Stand-in for Unity's input, logging, attributes, saved preferences, resources and the phone's platform services (clipboard, Java side, web, social).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Space = 32,
        A = 97,
        D = 100,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public float deltaTime { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static Touch[] touches = new Touch[0];

        public static bool anyKeyDown
        {
            get { return down.Count > 0; }
        }

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Writes to standard output without a stack trace, unlike Unity, which sends messages
            // to its own log and console.
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type argument is ignored here, while Unity adds the named component when the class
        /// is added to a GameObject.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", Assembly.GetEntryAssembly()?.GetName().Name ?? "Player");

        public static void OpenURL(string url)
        {
            // Only logs the URL, unlike Unity, which opens it with the system's handler.
            Debug.Log("OpenURL: " + url);
        }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> values;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (var line in File.ReadAllLines(FilePath))
                        {
                            var tab = line.IndexOf('\t');
                            values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out var value) && int.TryParse(value, out var number) ? number : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            // Each set rewrites the whole file at once, unlike Unity, which keeps changes in
            // memory until Save or quit.
            Save();
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "\t" + pair.Value));
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            if (Engine.resources.TryGetValue(path, out var asset))
            {
                return asset as T;
            }
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            // Only TextAsset is read from disk, so other asset types that are not already held
            // give null here, unlike Unity.
            if (typeof(T) == typeof(TextAsset) && file != null)
            {
                return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } as T;
            }
            return null;
        }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// A plain stored value that never touches the system clipboard, unlike Unity.
        /// </summary>
        public static string systemCopyBuffer { get; set; }
    }

    public class AndroidJavaClass
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            // No Java is called: "set" calls store the first argument, and "get" calls return it
            // or default, unlike Unity.
            if (methodName.StartsWith("set"))
            {
                values[className + "." + methodName.Substring(3)] = args[0];
            }
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return methodName.StartsWith("get") && values.TryGetValue(className + "." + methodName.Substring(3), out var value) ? (T)value : default(T);
        }
    }

    public class WWW
    {
        public WWW(string url)
        {
        }
    }

    public static class Social
    {
        public static SocialPlatforms.Local Active { get; set; } = new SocialPlatforms.Local();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class Local
    {
        readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            if (callback != null)
            {
                callback(true);
            }
        }
    }
}
