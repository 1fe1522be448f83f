// Stand-in for the Unity engine (not Unity itself): time, saved preferences, log, application,
// screen, input, quality, Android bridge and math types that the game's scripts call. What
// would open a browser or call Android is written as a line on standard output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1, fixedDeltaTime = 0.02f, deltaTime, time;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Loads at once, so progress stands at 0.9; the switch comes at the end of the frame in which
    // allowSceneActivation is true.
    public class AsyncOperation
    {
        readonly int scene;
        bool allow;
        internal AsyncOperation(int scene) { this.scene = scene; allowSceneActivation = true; }
        public float progress => 0.9f;

        public bool allowSceneActivation
        {
            get => allow;
            set { allow = value; Engine.pendingScene = value ? scene : (int?)null; }
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();

        // The host keeps them in a file between runs: a line "type letter, key, value", tab-separated.
        public static void ReadFrom(string path)
        {
            foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')))
                values[p[1]] = p[0] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
        }

        public static void WriteTo(string path) =>
            File.WriteAllLines(path, values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message, Object context = null) => Console.WriteLine(message);
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        /// <summary>
        /// A fixed value here, where Unity reports the built app's identifier.
        /// </summary>
        public static string identifier = "com.example.busracing";
        public static string productName = "Bus Racing";
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static float dpi = 420;
    }

    public class WWW
    {
        public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
    }

    public class AndroidJavaClass
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public void CallStatic(string methodName, params object[] args) => Console.WriteLine("Android " + className + "." + methodName);
    }

    public static class QualitySettings
    {
        static int level;
        public static int vSyncCount, antiAliasing;
        /// <summary>
        /// Only the index is stored; vSyncCount, antiAliasing and the other settings keep their
        /// values, whereas Unity applies the chosen level's settings.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
        public static int GetQualityLevel() => level;
    }

    public enum KeyCode { C, Escape, Space }

    public static class Input
    {
        /// <summary>
        /// GetKeyDown gives the same answer as GetKey, unlike Unity, where it is true only in the
        /// frame the key goes down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
        /// <summary>
        /// The value comes back unsmoothed, and an unknown axis gives 0, where Unity smooths
        /// keyboard axes and throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out float v) ? v : 0;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SerializeField : Attribute { }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public Vector3 normalized => (float)Math.Sqrt(x * x + y * y + z * z) is float m && m > 1e-5f ? this * (1 / m) : default;
        /// <summary>
        /// Up to two decimals with trailing zeros dropped, so "(1, 0, 0)", where Unity prints a
        /// fixed number of decimals.
        /// </summary>
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => new Quaternion { w = 1 };

        static Quaternion Axis(float degrees, float ax, float ay, float az)
        {
            float s = (float)Math.Sin(degrees * Math.PI / 360);
            return new Quaternion { x = ax * s, y = ay * s, z = az * s, w = (float)Math.Cos(degrees * Math.PI / 360) };
        }

        // As in Unity: z first, then x, then y.
        public static Quaternion Euler(Vector3 e) => Axis(e.y, 0, 1, 0) * Axis(e.x, 1, 0, 0) * Axis(e.z, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion
        {
            w = a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z,
            x = a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            y = a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            z = a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        };

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion { x = v.x, y = v.y, z = v.z } * new Quaternion { x = -q.x, y = -q.y, z = -q.z, w = q.w };
            return new Vector3(r.x, r.y, r.z);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => new AsyncOperation(sceneBuildIndex);
    }
}
