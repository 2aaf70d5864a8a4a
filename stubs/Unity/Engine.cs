// Stand-in for Unity's player loop (UnityEngine). Unity's own loop is not public: `Engine` is the stand-in's
// host API, used by a host program that plays the part of Unity.
//   Engine.Tick(deltaTime)   runs one frame: Start (once, before the first Update), FixedUpdate, trigger messages
//                            (OnTriggerEnter/Stay/Exit), OnMouseOver/OnMouseExit, Update, Invoke timers, coroutines,
//                            Animator states and NavMeshAgent movement, LateUpdate, Cinemachine brains, pending Destroy;
//                            then GetKeyDown/Up and Input.inputString reset. Awake/OnEnable run at AddComponent,
//                            SetActive, SetParent and Instantiate, as in Unity.
//   Engine.Validate(root)    calls OnValidate on every script below root, as the editor does when it loads them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal class Timer { public MonoBehaviour owner; public string method; public float at; }

        public static void Tick(float deltaTime)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.unscaledTime += deltaTime;
            // Unity caps deltaTime at Time.maximumDeltaTime. Here a long host step goes uncapped
            // into Time.deltaTime and Time.time.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (Behaviour b in behaviours.ToArray())
                if (b.live && b is MonoBehaviour m && !m.started) { m.started = true; Send(m, "Start"); }
            // FixedUpdate runs exactly once per Tick, whatever deltaTime is, and the trigger step
            // follows it. Unity runs FixedUpdate on a fixed timestep, so a frame can have none or
            // several.
            Phase("FixedUpdate");
            Physics.Step();
            Physics.MouseOver();
            Phase("Update");

            foreach (Timer t in invokes.ToArray())
            {
                if (!t.owner) { invokes.Remove(t); continue; }
                if (Time.time < t.at) continue;
                invokes.Remove(t);
                Send(t.owner, t.method);
            }
            foreach (Coroutine c in routines.ToArray())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (!c.done && c.steppedFrame != Time.frameCount) Step(c);
            }
            routines.RemoveAll(c => c.done);

            foreach (Behaviour b in behaviours.ToArray()) if (b.live) Safe(b.EngineUpdate);
            Phase("LateUpdate");
            foreach (Behaviour b in behaviours.ToArray()) if (b.live) Safe(b.EngineLateUpdate);

            foreach (var d in doomed.ToArray())
                if (Time.time >= d.Value) { doomed.Remove(d); Kill(d.Key); }
            Input.EndFrame();
        }

        public static void Validate(GameObject root)
        {
            foreach (GameObject g in root.Tree(true).ToList())
                foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnValidate");
        }

        static void Safe(Action step) { try { step(); } catch (Exception e) { Debug.LogException(e); } }

        static void Phase(string message)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (b.live && b is MonoBehaviour m && m.started) Send(m, message);
        }

        // Calls a script's message method (any visibility) if it has one; exceptions are logged, as Unity does.
        internal static object Send(Component target, string message, params object[] args)
        {
            Type type = target.GetType();
            var key = (type, message, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                methods[key] = method;
            }
            if (method == null) return null;
            try
            {
                object result = method.Invoke(target, args);
                if (result is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
                return result;
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); return null; }
        }

        internal static void Refresh(GameObject g)
        {
            foreach (Component c in g.components.ToArray()) Refresh(c);
            foreach (Transform t in g.transform.children.ToArray()) Refresh(t.gameObject);
        }

        // Awake once the object is active in the scene, then OnEnable/OnDisable as its enabled state changes.
        internal static void Refresh(Component c)
        {
            if (!(c is Behaviour b) || b.destroyed) return;
            GameObject g = b.gameObject;
            bool active = g.inScene && g.activeInHierarchy;
            if (active && b is MonoBehaviour m && !m.awoken)
            {
                m.awoken = true;
                Send(m, "Awake");
                active = !b.destroyed && g.inScene && g.activeInHierarchy;
            }
            bool on = active && b.enabled;
            if (on != b.live) { b.live = on; b.Switched(); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            routines.Add(c);
            Step(c);
            return c;
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its time, a Coroutine its end,
        // a nested IEnumerator (CustomYieldInstruction too) runs inside it.
        static void Step(Coroutine c)
        {
            c.steppedFrame = Time.frameCount;
            if (c.waitingFor != null && !c.waitingFor.done || Time.time < c.until) return;
            c.waitingFor = null;
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); c.done = true; return; }
                if (!more) { c.stack.Pop(); c.done = c.stack.Count == 0; continue; }
                object y = top.Current;
                if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
                if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
                else if (y is Coroutine other) c.waitingFor = other;
                return;
            }
        }

        internal static void DestroyLater(Object o, float delay)
        {
            if ((object)o != null) doomed.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
        }

        internal static void Kill(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            if (o is GameObject g)
            {
                List<GameObject> tree = g.Tree(true).ToList();
                foreach (GameObject k in tree) foreach (Component c in k.components.ToArray()) Retire(c);
                foreach (GameObject k in tree) { k.destroyed = true; GameObject.all.Remove(k); }
                g.transform.parentTransform?.children.Remove(g.transform);
            }
            else if (o is Component c)
            {
                // Destroying a Transform is silently ignored here. Unity also leaves the Transform
                // in place, but it logs an error.
                if (c is Transform) return;
                Retire(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Retire(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b)
            {
                if (b.live) { b.live = false; b.Switched(); }
                behaviours.Remove(b);
                if (b is MonoBehaviour m && m.awoken) Send(m, "OnDestroy");
            }
            c.destroyed = true;
        }
    }
}
