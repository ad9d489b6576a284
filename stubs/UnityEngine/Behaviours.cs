// Stand-in for the Unity engine (not Unity's code): MonoBehaviour, coroutines, and the frame loop (Host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine { public IEnumerator body; public float wakeTime; public int frame; }
        class Repeat { public string method; public float next; public float rate; }

        [NonSerialized] internal bool awoken, started;
        [NonSerialized] List<Routine> routines = new List<Routine>();
        [NonSerialized] List<Repeat> repeats = new List<Repeat>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { body = routine };
            // Unity refuses to start a coroutine on an inactive object and logs an error; this
            // starts it regardless.
            if (Step(r)) routines.Add(r);
            return new Coroutine();
        }

        public void StopCoroutine(IEnumerator routine) => routines.RemoveAll(r => r.body == routine);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            repeats.Add(new Repeat { method = methodName, next = Time.time + time, rate = repeatRate });

        static bool Step(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            r.frame = Host.frameCount;
            // Only WaitForSeconds delays a resume here; a yielded Coroutine or nested IEnumerator,
            // which Unity waits on until it finishes, resumes the next frame like null.
            r.wakeTime = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        internal void StopCoroutines() => routines.Clear();

        internal void StopAll()
        {
            routines.Clear();
            repeats.Clear();
        }

        internal void RunDue()
        {
            foreach (var r in routines.ToList())
                if (!destroyed && routines.Contains(r) && Host.frameCount > r.frame && Time.time >= r.wakeTime && !Step(r))
                    routines.Remove(r);
            foreach (var r in repeats.ToList())
                if (!destroyed && Time.time >= r.next)
                {
                    // Calls missed while the object was inactive are not made up.
                    while (r.next <= Time.time) r.next += r.rate;
                    Host.Send(this, r.method);
                }
        }
    }

    /// <summary>
    /// Stand-in only: plays Unity's part. Frame runs one frame of the loop; Touch sets the touch seen during the
    /// next frame; Prefab turns a GameObject into a prefab asset; Clear empties the scene for a new launch.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int frameCount;
        internal static Touch? touch;
        static bool running;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Clear()
        {
            foreach (var o in objects.ToList()) Object.Destroy(o);
            objects.Clear();
            Camera.all.Clear();
            Physics2D.touching.Clear();
            running = false;
            touch = null;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
        }

        public static void Prefab(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            foreach (var child in go.transform.children) Prefab(child.gameObject);
        }

        public static void Touch(TouchPhase phase, Vector2 position) => touch = new Touch { phase = phase, position = position };

        public static void Frame(float seconds)
        {
            running = true;
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var o in Live()) Awaken(o);
            foreach (var b in Behaviours(false))
                if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            // FixedUpdate runs exactly once a frame and physics steps by the frame's scaled delta;
            // Unity uses a fixed timestep, so it may run zero or several times a frame.
            foreach (var b in Behaviours(true)) Send(b, "FixedUpdate");
            Physics2D.Step(Time.deltaTime);
            // LateUpdate is never sent here, unlike Unity, which calls it after Update.
            foreach (var b in Behaviours(true)) Send(b, "Update");
            foreach (var b in Behaviours(false)) b.RunDue();
            touch = null;
            objects.RemoveAll(o => o.destroyed);
        }

        internal static List<GameObject> Live() => objects.Where(o => o.inScene && o.activeInHierarchy).ToList();

        static IEnumerable<MonoBehaviour> Behaviours(bool startedOnly) =>
            Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList()
                .Where(b => !b.destroyed && (!startedOnly || (b.started && b.enabled && b.gameObject.activeInHierarchy)));

        /// <summary>Awake, once, for the behaviours of an active scene object and its children, once the loop runs.</summary>
        internal static void Awaken(GameObject go)
        {
            if (!running || !go.inScene || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            foreach (var child in go.transform.children.ToList()) Awaken(child.gameObject);
        }

        /// <summary>Calls a method found by name, as Unity does for its messages; nothing when the script has none.</summary>
        internal static void Send(Component target, string name, params object[] args)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null,
                        args.Select(a => a.GetType()).ToArray(), null);
                methods[(type, name)] = method;
            }
            if (method == null || target.destroyed) return;
            try
            {
                var result = method.Invoke(target, args);
                if (result is IEnumerator routine) ((MonoBehaviour)target).StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                // The exception escapes Frame, so later behaviours miss this frame and the touch
                // stays set; Unity logs it and carries on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
