// Stand-in for Unity's static services: Time, Input, PlayerPrefs (in memory), Application,
// Screen, QualitySettings, Debug, JsonUtility (over System.Text.Json), Random, Social and the
// Android bridge. Each records what it is asked to do in StandIns.Record.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using StandIns;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float frame)
        {
            unscaledTime += frame;
            deltaTime = frame * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = 0f;
            timeScale = 1f;
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount { get; internal set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept only in memory and lost when the process ends; Unity's PlayerPrefs are saved on the
        /// device.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get { return Host.PersistentDataPath; }
        }

        public static NetworkReachability internetReachability
        {
            get { return Host.Reachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        /// <summary>
        /// Fixed at true; in Unity it is false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying
        {
            get { return true; }
        }

        /// <summary>
        /// Fixed at false; Unity gives true inside the editor.
        /// </summary>
        public static bool isEditor
        {
            get { return false; }
        }

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Only records the address; Unity opens it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Record.Write("url", url);
        }

        /// <summary>
        /// Only sets a flag and records it; Unity closes the player.
        /// </summary>
        public static void Quit()
        {
            Host.QuitRequested = true;
            Record.Write("app", "quit");
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        static Color32[] pixels;
        static RenderTexture capture;

        /// <summary>
        /// Settable, starting at 360 by 640; Unity's width and height are read-only and report the
        /// real display.
        /// </summary>
        public static int width { get; set; } = 360;
        public static int height { get; set; } = 640;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        /// <summary>The frame on the display: blank, as nothing draws, unless a camera's image effects
        /// leave it unwritten.</summary>
        internal static Color32[] Pixels
        {
            get
            {
                if (pixels == null || pixels.Length != width * height)
                    pixels = new Color32[width * height];
                return pixels;
            }
        }

        /// <summary>What a camera draws: nothing, so a blank frame.</summary>
        internal static RenderTexture Capture()
        {
            if (capture == null || capture.width != width || capture.height != height)
                capture = new RenderTexture(width, height, 24);
            return capture;
        }

        /// <summary>A camera with image effects shows only what they write to the screen; the rest is
        /// undefined, here magenta.</summary>
        internal static void Undefine()
        {
            Array.Fill(Pixels, new Color32 { r = 255, b = 255, a = 255 });
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Record.Write("log", message?.ToString() ?? "Null");
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Public properties are handled as well as fields; Unity's JsonUtility ignores properties.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return obj == null ? string.Empty : JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 0, so each run repeats one sequence until InitState; Unity's seed varies.
        /// </summary>
        static System.Random generator = new System.Random(0);

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            // NextDouble stays below 1, so maxInclusive is never returned, unlike Unity.
            return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    public static class Social
    {
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Record.Write("achievement", achievementID + " " + progress);
            callback?.Invoke(true);
        }
    }

    /// <summary>Records each call as the Java side would get it; results stand for the objects returned.</summary>
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string path;

        public AndroidJavaObject(string className, params object[] args)
        {
            path = className;
            Record.Write("java", "new " + className + "(" + Args(args) + ")");
        }

        internal AndroidJavaObject(string path, bool quiet)
        {
            this.path = path;
        }

        static string Args(object[] args)
        {
            return string.Join(", ", (args ?? new object[0]).Select(a => a is AndroidJavaObject o ? o.path : Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture)));
        }

        string Sent(string member, object[] args)
        {
            string call = path + "." + member + "(" + Args(args) + ")";
            Record.Write("java", call);
            return call;
        }

        static T Result<T>(string call)
        {
            // A string result is the call text, an object wraps it and other types give their
            // default; Unity returns Java's result.
            if (typeof(T) == typeof(string)) return (T)(object)call;
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject(call, true);
            return default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            Sent(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Result<T>(Sent(methodName, args));
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Result<T>(Sent(methodName, args));
        }

        /// <summary>A constant gives its own name; an object field stands for that object.</summary>
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(string)) return (T)(object)fieldName;
            return Result<T>(path + "." + fieldName);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true)
        {
        }
    }
}
