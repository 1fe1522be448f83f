// Stand-in for the Unity engine's player loop (not Unity itself): builds the scene of a build
// index with the builder the host registered, runs Awake, OnEnable, Start, the updates, OnDestroy,
// coroutines and Invoke calls as Unity orders them, and holds the current frame's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameLength = 1f / 30;
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int? pendingScene;
        static bool building;
        static int frame;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
            public int afterFrame;
            public bool dead;
        }

        // The scene's objects and fields are all set before any Awake.
        public static void LoadScene(int index)
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) Destroy(go);
            int first = objects.Count;
            building = true;
            scenes[index]();
            building = false;
            Refresh(objects.Skip(first).ToArray());
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) Destroy(go);
            keys.Clear();
            axes.Clear();
            pendingScene = null;
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
        }

        public static void Press(KeyCode key) => keys.Add(key);
        public static void Hold(string axis, float value) => axes[axis] = value;

        public static void Frame()
        {
            frame++;
            Time.deltaTime = FrameLength * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Live()) if (b.live && !b.started) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Live()) if (b.live) Call(b, "FixedUpdate");
            foreach (MonoBehaviour b in Live()) if (b.live) Call(b, "Update");
            foreach (Routine r in routines.ToList()) if (!r.dead && frame > r.afterFrame && Time.time >= r.until - 1e-4f) Step(r);
            foreach (MonoBehaviour b in Live()) if (b.live) Call(b, "LateUpdate");
            keys.Clear();
            if (pendingScene is int index)
            {
                pendingScene = null;
                LoadScene(index);
            }
        }

        static List<MonoBehaviour> Live() => objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.live).ToList();

        static IEnumerable<GameObject> Subtree(GameObject go) =>
            new[] { go }.Concat(Enumerable.Range(0, go.transform.childCount).SelectMany(i => Subtree(go.transform.GetChild(i).gameObject)));

        // Brings the objects' components in line with their active state: Awake once the object is
        // active (a disabled component too), then OnEnable or OnDisable; coroutines end with their
        // object's deactivation.
        internal static void Refresh(params GameObject[] tops)
        {
            if (building) return;
            List<MonoBehaviour> all = tops.SelectMany(Subtree).Distinct().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in all)
            {
                if (!b.awoken && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
            foreach (MonoBehaviour b in all)
            {
                bool on = b.enabled && b.awoken && b.gameObject.activeInHierarchy;
                if (on != b.live)
                {
                    b.live = on;
                    Call(b, on ? "OnEnable" : "OnDisable");
                }
            }
            foreach (Routine r in routines.Where(r => !r.owner.gameObject.activeInHierarchy)) r.dead = true;
            routines.RemoveAll(r => r.dead);
        }

        internal static void Destroy(GameObject go)
        {
            go.transform.parent = null;
            foreach (GameObject g in Subtree(go))
            {
                g.destroyed = true;
                objects.Remove(g);
            }
            Refresh(go);
            foreach (MonoBehaviour b in Subtree(go).SelectMany(g => g.GetComponents<MonoBehaviour>())) if (b.awoken) Call(b, "OnDestroy");
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled time.
        internal static void Step(Routine r)
        {
            routines.Remove(r);
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more || !r.owner.gameObject.activeInHierarchy) return;
            r.until = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
            r.afterFrame = frame;
            routines.Add(r);
        }

        // Calls a method by name, private too, with the argument where it takes one; as in Unity,
        // an exception in a script is logged and the game goes on.
        public static object Call(object target, string name, object arg = null)
        {
            if (!methods.TryGetValue((target.GetType(), name), out MethodInfo m))
            {
                m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name);
                methods[(target.GetType(), name)] = m;
            }
            return m == null ? null : Invoke(m, target, m.GetParameters().Length == 0 ? null : new[] { arg });
        }

        public static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        static void Report(Exception e) => Console.WriteLine("Exception: " + e);
    }
}
