// Stand-in for the Unity engine (not Unity itself): the object, component and transform types
// that the game's scripts use, with Unity's life cycle driven by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed, keepOnLoad;

        internal virtual bool IsDestroyed => destroyed;

        /// <summary>
        /// Only a GameObject is destroyed here; a component passed in is left in place, whereas
        /// Unity's Destroy removes just that component.
        /// </summary>
        public static void Destroy(Object obj) { if (obj is GameObject go) Engine.Destroy(go); }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).keepOnLoad = true;
        }

        // As in Unity, a destroyed object compares equal to null.
        static bool IsNull(Object o) => o is null || o.IsDestroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : IsNull(this) && other is null;
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            foreach (Type t in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                Attach((Component)Activator.CreateInstance(t));
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        // Calls the named method, with its argument where it takes one, on every component.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToList()) Engine.Call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool IsDestroyed => gameObject.destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                Engine.Refresh(gameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, body = routine });
        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));
        public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName);
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        Vector3 eulerAngles;
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            // Setting the parent keeps localPosition, so the world position shifts to follow the
            // new parent; Unity's parent setter keeps the world position instead.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // Parents move their children; rotation is kept per object.
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 localEulerAngles
        {
            get => eulerAngles;
            // Rotation is stored as given, with no parent rotation combined, so localEulerAngles
            // also sets the world rotation, unlike Unity.
            set { eulerAngles = value; rotation = Quaternion.Euler(value); }
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
    }

    public class RectTransform : Transform { }
    public class Collider : Component { }
    public class Rigidbody : Component { public bool isKinematic; }
    public class Material : Object { public Vector2 mainTextureOffset; }
    public class MeshRenderer : Component { public Material material = new Material(); }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.CompareTag("MainCamera"))?.GetComponent<Camera>();
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, even for a clip that would have ended, unlike Unity;
        /// PlayOneShot below plays nothing and leaves isPlaying as it was.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) { }
    }
}
