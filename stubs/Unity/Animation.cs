// Stand-in for Unity's animation (UnityEngine.Animator, RuntimeAnimatorController, AnimationClip, AnimationEvent,
// StateMachineBehaviour, AnimatorStateInfo, AnimationCurve, Keyframe, ScriptableObject). No poses are computed.
// The state machine is the plainest one: every clip of the controller is a state of the same name, the first clip
// is the default state. Each frame (Engine.Tick) a set trigger that names a state enters it (and is used up), else
// a bool that turned true enters its state. A state entered by a trigger, Play or CrossFade goes back to the default
// state after its clip's length; one entered by a bool loops until the bool is false. Entering and leaving call the
// StateMachineBehaviours attached to the state (stand-in API: RuntimeAnimatorController.AddBehaviour), and clip
// events call their function on the animator's scripts when the state's time passes them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AnimationEvent
    {
        public string functionName = "", stringParameter = "";
        public float time, floatParameter;
    }

    public class AnimationClip : Object
    {
        public float length;
        [SerializeField] List<AnimationEvent> eventList = new List<AnimationEvent>();
        public AnimationEvent[] events => eventList.ToArray();
        public void AddEvent(AnimationEvent evt) => eventList.Add(evt);
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
        internal readonly List<KeyValuePair<string, StateMachineBehaviour>> behaviours = new List<KeyValuePair<string, StateMachineBehaviour>>();
        // Stand-in API: attaches a behaviour to the state named stateName, or to every state when it is null.
        public void AddBehaviour(StateMachineBehaviour behaviour, string stateName = null) =>
            behaviours.Add(new KeyValuePair<string, StateMachineBehaviour>(stateName, behaviour));
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float length { get; internal set; }
        public float normalizedTime { get; internal set; }
        public bool loop { get; internal set; }
        public int shortNameHash => Animator.StringToHash(name ?? "");
        public int fullPathHash => Animator.StringToHash("Base Layer." + name);
    }

    public class Animator : Behaviour
    {
        enum Entry { Default, Timed, Held }

        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        // No root motion in the stand-in.
        public Vector3 deltaPosition => Vector3.zero;
        public Quaternion deltaRotation => Quaternion.identity;
        // Inverse kinematics targets, set by scripts from OnAnimatorIK (sent each frame); no bones are turned.
        public float lookAtWeight { get; private set; }
        public Vector3 lookAtPosition { get; private set; }
        public void SetLookAtWeight(float weight) => lookAtWeight = weight;
        public void SetLookAtPosition(Vector3 lookAtPosition) => this.lookAtPosition = lookAtPosition;

        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly List<string> triggers = new List<string>(), risen = new List<string>();
        AnimationClip state;
        Entry entry;
        float time;

        public void SetBool(string name, bool value) { if (value && !GetBool(name)) risen.Add(name); parameters[name] = value; }
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetTrigger(string name) { if (!triggers.Contains(name)) triggers.Add(name); }
        public void ResetTrigger(string name) => triggers.Remove(name);

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => Enter(Clip(stateName), Entry.Timed, normalizedTime);
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) =>
            Enter(Clip(stateName), Entry.Timed, normalizedTimeOffset);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info(state ?? Default);

        // Unity's parameter/state name hash: CRC-32 of the name.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return unchecked((int)~crc);
        }

        AnimationClip[] Clips => runtimeAnimatorController?.animationClips ?? new AnimationClip[0];
        AnimationClip Default => Clips.FirstOrDefault();
        AnimationClip Clip(string name) => Clips.FirstOrDefault(c => c.name == name);

        AnimatorStateInfo Info(AnimationClip clip) => clip == null ? default(AnimatorStateInfo) : new AnimatorStateInfo
        {
            name = clip.name, length = clip.length, loop = clip != state || entry != Entry.Timed,
            normalizedTime = clip == state && clip.length > 0 ? time / clip.length : 0f
        };

        void Call(AnimationClip clip, Action<StateMachineBehaviour, AnimatorStateInfo> callback)
        {
            AnimatorStateInfo info = Info(clip);
            foreach (var b in runtimeAnimatorController.behaviours.ToArray())
                if (b.Key == null || b.Key == clip.name)
                    try { callback(b.Value, info); } catch (Exception e) { Debug.LogException(e); }
        }

        void Enter(AnimationClip clip, Entry how, float normalizedTime = float.NegativeInfinity)
        {
            if (clip == null) return;
            if (state != null) Call(state, (b, i) => b.OnStateExit(this, i, 0));
            state = clip; entry = how;
            time = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * clip.length;
            Call(state, (b, i) => b.OnStateEnter(this, i, 0));
        }

        internal override void Switched() { if (!live) state = null; }

        internal override void EngineUpdate()
        {
            if (Default == null) return;
            if (state == null) Enter(Default, Entry.Default);
            string trigger = triggers.FirstOrDefault(t => Clip(t) != null);
            string raised = risen.FirstOrDefault(t => GetBool(t) && Clip(t) != null);
            risen.Clear();
            if (trigger != null) { triggers.Remove(trigger); Enter(Clip(trigger), Entry.Timed); }
            else if (raised != null) Enter(Clip(raised), Entry.Held);
            else if (entry == Entry.Held && !GetBool(state.name)) Enter(Default, Entry.Default);

            float before = time, length = state.length;
            time += Time.deltaTime * speed;
            if (length > 0)
                foreach (AnimationEvent e in state.events)
                    if (Math.Floor((time - e.time) / length) > Math.Floor((before - e.time) / length))
                        Physics.SendAll(gameObject, e.functionName);
            AnimationClip current = state;
            Call(current, (b, i) => b.OnStateUpdate(this, i, 0));
            if (state == current && entry == Entry.Timed && time >= length) Enter(Default, Entry.Default);
            Physics.SendAll(gameObject, "OnAnimatorIK", 0);
        }
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        // Cubic Hermite between the keys around t (their tangents give the slopes); clamped outside them.
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0f;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (t > b.time) continue;
                float d = b.time - a.time, s = (t - a.time) / d, s2 = s * s, s3 = s2 * s;
                return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * d * a.outTangent + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * d * b.inTangent;
            }
            return keys[keys.Length - 1].value;
        }
    }
}
