// Stand-in for the Unity engine (not Unity): scenes by name and the frame loop, which the host drives.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>(); // builders, set by the host
        internal static HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static string next;

        // at the end of the frame every object goes and the scene's builder runs
        public static void LoadScene(string sceneName)
        {
            // Unity logs an error for a scene that is not in the build and loads nothing; this
            // stub throws an ArgumentException instead.
            if (!scenes.ContainsKey(sceneName)) throw new System.ArgumentException("scene '" + sceneName + "' is not in the build");
            next = sceneName;
        }

        // one frame: Start, Update, physics and triggers, due coroutines; objects made in it begin next frame
        public static void RunFrame(float dt)
        {
            Time.deltaTime = dt;
            Time.realtime += dt;
            List<GameObject> live = GameObject.all.Where(o => o.activeInHierarchy).ToList();
            List<Routine> due = routines.Where(r => r.due <= Time.realtime).ToList();
            List<MonoBehaviour> scripts = live.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(m => m.enabled).ToList();
            // Only Start and Update reach scripts here. Unity also sends Awake, OnEnable and
            // FixedUpdate, which this stub never sends.
            foreach (MonoBehaviour m in scripts.Where(m => !m.started).ToList())
            {
                m.started = true;
                m.Send("Start");
            }
            foreach (MonoBehaviour m in scripts)
                m.Send("Update");

            foreach (Rigidbody rb in live.Select(o => o.GetComponent<Rigidbody>()).Where(rb => rb != null))
            {
                rb.velocity += rb.force * dt;
                rb.force = new Vector3();
                rb.transform.position += rb.velocity * dt;
            }
            List<Collider> colliders = live.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            // Any two overlapping colliders raise trigger messages here, with no Rigidbody and no
            // trigger setting needed. Unity sends them only when at least one side has a Rigidbody
            // and one collider is a trigger.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Overlap(colliders[i].transform, colliders[j].transform)) now.Add((colliders[i], colliders[j]));
            foreach ((Collider, Collider) pair in now)
                Touch(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach ((Collider, Collider) pair in touching.Where(p => !now.Contains(p)))
                Touch(pair, "OnTriggerExit");
            touching = now;

            foreach (Routine r in due)
                r.Resume();

            if (next != null) destroyed.UnionWith(GameObject.all);
            GameObject.all.RemoveAll(Gone);
            routines.RemoveAll(r => Gone(r.owner.gameObject));
            touching.RemoveWhere(p => Gone(p.Item1.gameObject) || Gone(p.Item2.gameObject));
            destroyed.Clear();
            Input.pressed.Clear();
            if (next == null) return;
            string scene = next;
            next = null;
            scenes[scene]();
        }

        // destroyed itself or with a parent
        static bool Gone(GameObject o) => destroyed.Contains(o) || (o.transform.parent != null && Gone(o.transform.parent.gameObject));

        static bool Overlap(Transform a, Transform b)
        {
            Vector3 d = a.position - b.position, size = (a.lossyScale + b.lossyScale) / 2;
            return System.MathF.Abs(d.x) < size.x && System.MathF.Abs(d.y) < size.y && System.MathF.Abs(d.z) < size.z;
        }

        // both sides hear of it, every script on the collider's own object, enabled or not
        static void Touch((Collider a, Collider b) pair, string message)
        {
            foreach (MonoBehaviour m in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList())
                m.Send(message, pair.b);
            foreach (MonoBehaviour m in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList())
                m.Send(message, pair.a);
        }
    }
}
