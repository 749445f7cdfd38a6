// Stand-in for the Unity engine (not Unity): only what the game's scripts, examples/Scrolling and the tests call.
// One static scene of GameObjects, played frame by frame on a simulated clock by SceneManager.RunFrame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // only marks: the object and its children are removed at the end of the frame
        public static void Destroy(GameObject obj) => SceneManager.destroyed.Add(obj);

        // an active copy of original, its children and components (field values included)
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The copy keeps the original's name, whereas Unity appends "(Clone)" to the name of
            // an instantiated object.
            GameObject copy = original.Copy(null);
            // The copy is made active even when the original is inactive; in Unity the copy keeps
            // the original's active state.
            copy.SetActive(true);
            copy.transform.position = position;
            copy.transform.rotation = rotation.q;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SetActive(bool value) => active = value;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : class => tree().SelectMany(o => o.components).OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        public static GameObject Find(string name) => all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        // this object and its active descendants
        internal IEnumerable<GameObject> tree() => transform.children.Where(c => c.gameObject.active).SelectMany(c => c.gameObject.tree()).Prepend(this);

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.rotation = transform.rotation;
            foreach (Component component in components.Where(c => c != transform))
                copy.components.Add(component.CopyTo(copy));
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.tree().SelectMany(o => o.components).OfType<T>().ToArray();

        internal Component CopyTo(GameObject owner)
        {
            // Field values are copied as they stand, so a reference to the original object or its
            // parts still points there. Unity instead remaps references within the copied
            // hierarchy to the new copies.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal bool started;

        // Unity's messages: the script's own method of that name, private or not, if it has one
        internal void Send(string method, params object[] args) => GetType().GetMethod(method, flags)?.Invoke(this, args);

        public void StartCoroutine(string methodName) =>
            new Routine { owner = this, steps = (IEnumerator)GetType().GetMethod(methodName, flags).Invoke(this, null) }.Resume();
    }

    class Routine
    {
        internal MonoBehaviour owner;
        internal IEnumerator steps;
        internal double due;

        // runs to the next yield: a WaitForSecondsRealtime is due that many seconds later, anything else next frame
        internal void Resume()
        {
            SceneManager.routines.Remove(this);
            if (!steps.MoveNext()) return;
            due = Time.realtime + ((steps.Current as WaitForSecondsRealtime)?.seconds ?? 0);
            SceneManager.routines.Add(this);
        }
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;

        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        internal Numerics.Quaternion rotation = Numerics.Quaternion.Identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        // world position: the parent's plus the local one
        public Vector3 position
        {
            // Parent rotation and scale are ignored here; Unity rotates and scales the local
            // position by the parent before adding it.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        // world scale: the parents' scales multiplied in
        internal Vector3 lossyScale
        {
            get
            {
                Vector3 p = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
                return new Vector3(localScale.x * p.x, localScale.y * p.y, localScale.z * p.z);
            }
        }

        public Vector3 up => Turn(rotation, new Vector3(0, 1, 0));
        public Vector3 right => Turn(rotation, new Vector3(1, 0, 0));
        public Vector3 forward => Turn(rotation, new Vector3(0, 0, 1));

        // a direct child by name, active or not
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Numerics.Quaternion turn = Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.Normalize(new Numerics.Vector3(axis.x, axis.y, axis.z)), angle * System.MathF.PI / 180f);
            rotation = turn * rotation;
            position = point + Turn(turn, position - point);
        }

        static Vector3 Turn(Numerics.Quaternion q, Vector3 v)
        {
            Numerics.Vector3 t = Numerics.Vector3.Transform(new Numerics.Vector3(v.x, v.y, v.z), q);
            return new Vector3(t.X, t.Y, t.Z);
        }
    }

    // no gravity: the scripts apply their own force
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        internal Vector3 force;

        public void AddForce(Vector3 force) => this.force += force;
    }

    // a box of the object's world position and scale, reporting overlaps as triggers
    public class Collider : Component { }

    public class AudioSource : Component
    {
        public bool isPlaying;
        double begun;

        // seconds into the clip; Play starts it again from 0
        public float time => isPlaying ? (float)(Time.realtime - begun) : 0;

        public void Play()
        {
            isPlaying = true;
            begun = Time.realtime;
        }

        public void Stop() => isPlaying = false;
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 down => new Vector3(0, -1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        // inDirection mirrored off the plane with normal inNormal
        public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal) =>
            inDirection - inNormal * (2 * (inDirection.x * inNormal.x + inDirection.y * inNormal.y + inDirection.z * inNormal.z));
    }

    public struct Quaternion
    {
        internal Numerics.Quaternion q;

        public static Quaternion identity => new Quaternion { q = Numerics.Quaternion.Identity };
    }

    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>(); // set by the host
        public static HashSet<string> pressed = new HashSet<string>(); // set by the host for the next frame only

        /// <summary>
        /// An axis that was never set gives 0 in this stub, while Unity throws an ArgumentException
        /// for an axis that is not set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);

        public static bool GetKeyDown(string name) => pressed.Contains(name);
    }

    public static class Time
    {
        public static float deltaTime;
        internal static double realtime;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>
        /// The maximum is never returned here, whereas Unity's float Range can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxExclusive) => minInclusive + (float)random.NextDouble() * (maxExclusive - minInclusive);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
