// Stand-in for Unity's engine core (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour, Transform,
// Instantiate/Destroy, coroutines and Invoke, Time, Resources, Debug, LayerMask and the script attributes.
// Written for this project (not Unity's code). Unity's player loop is not public, so the stand-in has its own
// host API, `UnityEngine.Engine` (see Engine.cs), and `Resources.Register`.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        int id = ++lastId;
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override int GetHashCode() => id;
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !Alive(this);

        static bool Alive(Object o) => (object)o != null && !o.destroyed;
        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) =>
            (object)a == null ? !Alive(b) : (object)b == null ? !Alive(a) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T)Cloner.Clone(original, t => t.SetParent(parent, worldPositionStays, false));
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Cloner.Clone(original, t => { t.position = position; t.rotation = rotation; });
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Cloner.Clone(original, t => { t.SetParent(parent, false, false); t.position = position; t.rotation = rotation; });

        public static void Destroy(Object obj, float t = 0f) => Engine.DestroyLater(obj, t);
        // The stand-in loads no scenes, so nothing is unloaded; kept objects need no mark.
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type) =>
            GameObject.all.Where(g => g.inScene && g.activeInHierarchy).SelectMany(g => g.AndComponents()).Where(type.IsInstanceOfType).ToArray();

        internal Object Copy() { var o = (Object)MemberwiseClone(); o.id = ++lastId; return o; }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool asset, activeFlag = true;
        readonly List<Type> adding = new List<Type>();

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            all.Add(this);
            transform = Attach(new Transform());
            foreach (Type t in components) AddComponent(t);
        }

        public bool activeSelf => activeFlag;
        public bool activeInHierarchy => activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        // Objects under a registered asset (a prefab) are not in the scene: they get no messages and are not found.
        internal bool inScene => !destroyed && !transform.root.gameObject.asset;
        public void SetActive(bool value) { if (activeFlag == value) return; activeFlag = value; Engine.Refresh(this); }
        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (!type.IsInstanceOfType(transform)) ReplaceTransform((Transform)Activator.CreateInstance(type, true));
                return transform;
            }
            adding.Add(type); // required first, skipping ones already on their way (A requires B requires A)
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (t != null && !t.IsAbstract && GetComponent(t) == null && !adding.Contains(t)) AddComponent(t);
            adding.Remove(type);
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            Engine.Refresh(c);
            return c;
        }

        internal T Attach<T>(T c) where T : Component
        {
            c.owner = this;
            components.Add(c);
            if (c is Behaviour b) Engine.behaviours.Add(b);
            return c;
        }

        internal void ReplaceTransform(Transform t)
        {
            Transform old = transform;
            t.owner = this; t.localPosition = old.localPosition; t.localRotation = old.localRotation; t.localScale = old.localScale;
            t.parentTransform = old.parentTransform; t.children.AddRange(old.children);
            foreach (Transform c in t.children) c.parentTransform = t;
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = t;
            components[components.IndexOf(old)] = t;
            transform = t;
        }

        internal IEnumerable<Object> AndComponents() => new Object[] { this }.Concat(components);

        // Depth-first: this object, then its children; inactive ones only when asked.
        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform c in transform.children.ToArray())
                foreach (GameObject g in c.gameObject.Tree(includeInactive)) yield return g;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();
        public T GetComponentInParent<T>() => GetComponentsInParent<T>().FirstOrDefault();
        /// <summary>
        /// includeInactive is ignored, so components on inactive parents are always included. Unity
        /// skips inactive objects unless the flag is true.
        /// </summary>
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (Transform t = transform; t != null; t = t.parent) list.AddRange(t.gameObject.components.OfType<T>());
            return list.ToArray();
        }

        // "a/b" finds an active scene object b whose parent is a; a leading "/" means from a root.
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            return all.FirstOrDefault(g => g.inScene && g.activeInHierarchy && Matches(g.transform, path, path.Length - 1));
        }
        static bool Matches(Transform t, string[] path, int i)
        {
            if (i < 0 || path[i] == "" && i == 0) return i < 0 || t == null;
            return t != null && t.name == path[i] && (i == 0 || Matches(t.parent, path, i - 1));
        }
        /// <summary>
        /// Any tag string is accepted here, while Unity throws for a tag that is not defined in the
        /// project.
        /// </summary>
        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.inScene && g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }
        public bool CompareTag(string t) => owner.tag == t;
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public T GetComponent<T>() => owner.GetComponent<T>();
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => owner.GetComponentsInParent<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool enabledFlag = true;
        internal bool live; // OnEnable has run and OnDisable not since
        public bool enabled { get => enabledFlag; set { if (enabledFlag == value) return; enabledFlag = value; Engine.Refresh(this); } }
        public bool isActiveAndEnabled => live;
        internal virtual void Switched() { }
        internal virtual void EngineUpdate() { }
        internal virtual void EngineLateUpdate() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal override void Switched() => Engine.Send(this, live ? "OnEnable" : "OnDisable");

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in Engine.routines) if (c.owner == this && c.stack.Contains(routine)) c.done = true; }
        public void StopAllCoroutines() { foreach (Coroutine c in Engine.routines) if (c.owner == this) c.done = true; }

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, at = Time.time + time });
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    }

    public class Transform : Component, IEnumerable
    {
        [SerializeField] internal Vector3 localPositionValue, localScaleValue = Vector3.one;
        [SerializeField] internal Quaternion localRotationValue = Quaternion.identity;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => localPositionValue; set => localPositionValue = value; }
        public Quaternion localRotation { get => localRotationValue; set => localRotationValue = value.normalized; }
        public Vector3 localScale { get => localScaleValue; set => localScaleValue = value; }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parentTransform != null ? parentTransform.TransformPoint(localPositionValue) : localPositionValue;
            set => localPositionValue = parentTransform != null ? parentTransform.InverseTransformPoint(value) : value;
        }
        public Quaternion rotation
        {
            get => parentTransform != null ? parentTransform.rotation * localRotationValue : localRotationValue;
            set => localRotation = parentTransform != null ? Quaternion.Inverse(parentTransform.rotation) * value.normalized : value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// Multiplies scales axis by axis and ignores parent rotation. Under a rotated,
        /// non-uniformly scaled parent, this can differ from Unity's lossyScale.
        /// </summary>
        public Vector3 lossyScale => parentTransform != null ? Vector3.Scale(parentTransform.lossyScale, localScaleValue) : localScaleValue;
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = localPositionValue + localRotationValue * Vector3.Scale(localScaleValue, p);
            return parentTransform != null ? parentTransform.TransformPoint(inParent) : inParent;
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentTransform != null) p = parentTransform.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRotationValue) * (p - localPositionValue);
            return new Vector3(v.x / localScaleValue.x, v.y / localScaleValue.y, v.z / localScaleValue.z);
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition) { Vector3 d = worldPosition - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d); }

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// On a root transform this does nothing, while Unity reorders the scene's root objects.
        /// </summary>
        public void SetSiblingIndex(int index) { if (parentTransform == null) return; var l = parentTransform.children; l.Remove(this); l.Insert(Math.Min(index, l.Count), this); }
        public bool IsChildOf(Transform p) => this == p || parentTransform != null && parentTransform.IsChildOf(p);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        // A direct child by name, or a path "a/b" below this transform.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays) => SetParent(p, worldPositionStays, true);
        /// <summary>
        /// Nothing stops a transform from being parented under its own child, which Unity refuses
        /// with an error.
        /// </summary>
        internal void SetParent(Transform p, bool worldPositionStays, bool refresh)
        {
            Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
            }
            if (refresh) Engine.Refresh(gameObject);
        }
    }

    public enum Space { World, Self }

    // Deep copy of a game object tree for Instantiate: every component is copied with the fields Unity serializes
    // (public or [SerializeField], not readonly or [NonSerialized]): values, arrays, List<T> and the project's
    // [Serializable] classes by value; references to objects inside the copied tree point into the copy, others
    // are shared. Other fields keep the copy's initial values, and Awake runs on the copy.
    static class Cloner
    {
        internal static Object Clone(Object original, Action<Transform> place)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // An object that is neither a game object nor a component, such as a ScriptableObject,
            // is copied member by member. Its lists, arrays and class fields are therefore shared
            // with the original, unlike Unity's serialized copy.
            if (source == null) { Object o = original.Copy(); o.name = original.name + "(Clone)"; return o; }
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.asset = true; // no messages while it is being built
            foreach (var pair in map)
                if (pair.Key is Component c) CopyFields(c, pair.Value, map);
            copy.name = source.name + "(Clone)";
            place?.Invoke(copy.transform);
            copy.asset = false;
            Engine.Refresh(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject g, Dictionary<Object, Object> map)
        {
            var c = new GameObject(g.name) { tag = g.tag, layer = g.layer, activeFlag = g.activeFlag, asset = true };
            if (g.transform.GetType() != typeof(Transform)) c.ReplaceTransform((Transform)Activator.CreateInstance(g.transform.GetType(), true));
            map[g] = c; map[g.transform] = c.transform;
            foreach (Component k in g.components)
                if (!(k is Transform)) map[k] = c.Attach((Component)Activator.CreateInstance(k.GetType(), true));
            foreach (Transform child in g.transform.children)
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.asset = false;
                cc.transform.parentTransform = c.transform;
                c.transform.children.Add(cc.transform);
            }
            return c;
        }

        static bool Serialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsNotSerialized && !f.IsLiteral && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f) && CopyValue(f.GetValue(from), map, out object v)) f.SetValue(to, v);
        }

        // False when Unity would not serialize the value (the copy keeps its own initial value).
        static bool CopyValue(object v, Dictionary<Object, Object> map, out object result)
        {
            result = v;
            // A null field stays null and any struct is copied by value. Unity fills a null field
            // of a [Serializable] class with a new instance and leaves structs not marked
            // [Serializable] at their initial value.
            if (v == null || v is string || v.GetType().IsValueType) return true;
            if (v is Object o) { if (map.TryGetValue(o, out Object m)) result = m; return true; }
            Type t = v.GetType();
            if (t.IsArray)
            {
                var a = (Array)v; var n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { if (!CopyValue(a.GetValue(i), map, out object e)) return false; n.SetValue(e, i); }
                result = n; return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v) { if (!CopyValue(item, map, out object e)) return false; n.Add(e); }
                result = n; return true;
            }
            if (t.IsSerializable && !(v is Delegate) && !(t.Namespace ?? "").StartsWith("System"))
            {
                object n = FormatterServices.GetUninitializedObject(t);
                CopyFields(v, n, map);
                result = n; return true;
            }
            return false;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float until;
        internal Coroutine waitingFor;
        internal bool done;
        internal int steppedFrame = -1;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    // The stand-in's real time is the time the host has ticked, unscaled.
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < until;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// The context is ignored here; Unity uses it to point at the object in the editor.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) LogError("Assertion failed: " + message); }
    }

    public static class Resources
    {
        static readonly List<KeyValuePair<string, Object>> registered = new List<KeyValuePair<string, Object>>();

        // Stand-in host API: makes an asset loadable under a path such as "Prefabs/Market" (no extension).
        // A registered game object becomes a prefab: it leaves the scene, gets no messages and is only copied.
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject g) { g.asset = true; Engine.Refresh(g); }
            registered.Add(new KeyValuePair<string, Object>(path, asset));
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        /// <summary>
        /// Only assets passed to Register are found; nothing is read from a Resources folder.
        /// </summary>
        public static Object Load(string path, Type type) =>
            registered.FirstOrDefault(p => p.Key == path && type.IsInstanceOfType(p.Value)).Value;
        public static Object[] LoadAll(string path) => LoadAll<Object>(path);
        public static T[] LoadAll<T>(string path) where T : Object =>
            registered.Where(p => path == "" || p.Key == path || p.Key.StartsWith(path.TrimEnd('/') + "/")).Select(p => p.Value).OfType<T>().ToArray();
        public static T[] FindObjectsOfTypeAll<T>() where T : Object =>
            GameObject.all.Where(g => !g.destroyed).SelectMany(g => g.AndComponents()).Concat(registered.Select(p => p.Value)).OfType<T>().Distinct().ToArray();
    }

    public struct LayerMask
    {
        // Unity's built-in layers; other names (the project's own layers) get the next free layer from 8 on first use.
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        /// <summary>
        /// Unity returns -1 for a name that is not set up as a layer and allows at most 32 layers.
        /// This stub accepts any new name and sets no limit.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    /// <summary>
    /// There is no edit mode here, so this attribute changes nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute(float height = 8) { this.height = height; } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
    }
}

namespace UnityEngine.Serialization
{
    /// <summary>
    /// Has no effect here, because no saved data is read by old field names.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public string oldName { get; }
        public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
    }
}
