// Stand-in for UnityEngine (Animator, clips and their events: the state played and the parameters set are remembered, the controller's transitions followed; time runs with the game clock; no posing): written from the callers in src/.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorCullingMode { AlwaysAnimate = 0}
    public enum AnimatorUpdateMode { Normal = 0}

    public sealed class AnimationEvent
    {
        public string stringParameter = "";
        public float floatParameter;
        public int intParameter;
        public Object objectReferenceParameter;
        public string functionName = "";
        public float time;
        public bool isFiredByAnimator { get; internal set; }
        public AnimationEvent() { }

        internal AnimationEvent Copy() => (AnimationEvent)MemberwiseClone();
    }

    public class Motion : Object
    {
        public virtual float averageDuration => 0f;
        public bool isLooping { get; set; }
    }

    public class AnimationClip : Motion
    {
        readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
        float m_Length = 1f;
        public WrapMode wrapMode;

        public AnimationClip() { }

        // a clip made without curves is taken as one second long
        [Newtonsoft.Json.JsonProperty]
        public float length { get => m_Length; internal set => m_Length = value; }
        public override float averageDuration => m_Length;

        public AnimationEvent[] events
        {
            get { var a = new AnimationEvent[m_Events.Count]; for (int i = 0; i < a.Length; i++) a[i] = m_Events[i].Copy(); return a; }
            set
            {
                m_Events.Clear();
                if (value != null) foreach (var e in value) m_Events.Add(e.Copy());
                m_Events.Sort((a, b) => a.time.CompareTo(b.time));
            }
        }
        internal List<AnimationEvent> EventList => m_Events;

        public void AddEvent(AnimationEvent evt)
        {
            if (evt == null) return;
            m_Events.Add(evt.Copy());
            m_Events.Sort((a, b) => a.time.CompareTo(b.time));
        }
    }

    // a blank controller (no asset behind it) holds one one-second clip named after itself, and a clip for each state played on it;
    // a controller's placeholder data (Resources/<path>.prefab) gives its states (one clip each, the first is the default) and transitions
    public class RuntimeAnimatorController : Object
    {
        internal AnimationClip[] m_Clips = new AnimationClip[0];
        internal ControllerTransition[] m_Transitions = new ControllerTransition[0];
        public AnimationClip[] animationClips { get { Clips(); return (AnimationClip[])m_Clips.Clone(); } }

        internal AnimationClip[] Clips()
        {
            if (m_Clips.Length == 0 && !(this is AnimatorOverrideController)) m_Clips = new[] { new AnimationClip { name = name ?? "" } };
            return m_Clips;
        }
        internal AnimationClip AddStateClip(string state)
        {
            var clip = new AnimationClip { name = state };
            var a = new AnimationClip[Clips().Length + 1];
            m_Clips.CopyTo(a, 0);
            a[a.Length - 1] = clip;
            m_Clips = a;
            return clip;
        }
    }

    // from a state (any state when null) to another when the parameter meets the condition (If, IfNot, Equals, NotEqual,
    // Greater, Less), or when the state's clip has played through if no parameter is named
    internal class ControllerTransition
    {
        public string from;
        public string to;
        public string parameter;
        public string mode;
        public float threshold;
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public AnimatorOverrideController() { }
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;
        internal float m_Time;

        public int shortNameHash => Animator.StringToHash(m_Name ?? "");
        public float normalizedTime => m_Time;
        public bool IsName(string name) => name == m_Name || name == "Base Layer." + m_Name || Animator.StringToHash(name) == shortNameHash;
    }

    public struct AnimatorClipInfo
    {
        internal AnimationClip m_Clip;
        public AnimationClip clip => m_Clip;
    }

    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> hashNames = new Dictionary<int, string>();
        static uint[] crcTable;

        // Unity's hash of a state or parameter name (CRC32)
        public static int StringToHash(string name)
        {
            if (crcTable == null)
            {
                var t = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                    t[n] = c;
                }
                crcTable = t;
            }
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? "")) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            int h = (int)(crc ^ 0xFFFFFFFF);
            lock (hashNames) hashNames[h] = name;
            return h;
        }
        static string HashName(int hash) { lock (hashNames) return hashNames.TryGetValue(hash, out var n) ? n : hash.ToString(); }

        class Layer
        {
            public string state;
            public float time;          // seconds into the state
            public float firedUpTo;     // clip time up to which events have fired
        }
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<int, Layer> layers = new Dictionary<int, Layer>();
        RuntimeAnimatorController m_Controller;
        float lastSync = -1f;
        bool ticking;

        public float speed = 1f;
        public bool applyRootMotion;
        public AnimatorCullingMode cullingMode;
        public AnimatorUpdateMode updateMode;
        public bool fireEvents = true;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => m_Controller;
            set { m_Controller = value; layers.Clear(); }
        }
        public void SetInteger(string name, int value) { Sync(); ints[name] = value; Transit(); }
        public void SetBool(string name, bool value) { Sync(); bools[name] = value; Transit(); }
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetTrigger(string name) { Sync(); triggers.Add(name); Transit(); }

        // states
        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
        /// <summary>
        /// A layer of -1 is taken as layer 0 here, while Unity plays the first state of that name
        /// in any layer; a state name the controller lacks is still played here, because FindClip
        /// makes a clip for it, where Unity warns that the state could not be found.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            EnsureTicking();
            Sync();
            var l = GetLayer(layer < 0 ? 0 : layer);
            bool same = l.state == stateName;
            l.state = stateName;
            if (!float.IsNegativeInfinity(normalizedTime)) l.time = normalizedTime * ClipLength(stateName);
            else if (!same) l.time = 0f;
            l.firedUpTo = l.time - 1e-6f;
        }
        public void Play(int stateNameHash, int layer, float normalizedTime) => Play(HashName(stateNameHash), layer, normalizedTime);
        /// <summary>
        /// Transitions here switch state at once with no blend, so this is always false, unlike
        /// Unity, which reports true while two states are blending.
        /// </summary>
        public bool IsInTransition(int layerIndex) => false;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            EnsureTicking();
            Sync();
            var l = GetLayer(layerIndex);
            string state = l.state ?? DefaultState();
            float len = ClipLength(state);
            return new AnimatorStateInfo
            {
                m_Name = state,
                m_Time = len > 0f ? l.time / len : 0f,
            };
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            var l = GetLayer(layerIndex);
            var clip = FindClip(l.state ?? DefaultState());
            return clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { m_Clip = clip } };
        }

        // moves the states on by deltaTime (the game clock also moves them)
        public void Update(float deltaTime)
        {
            Sync();
            Advance(deltaTime * speed);
        }

        Layer GetLayer(int i)
        {
            if (!layers.TryGetValue(i, out var l)) layers[i] = l = new Layer();
            return l;
        }

        string DefaultState()
        {
            var clips = m_Controller != null ? m_Controller.Clips() : null;
            return clips != null && clips.Length > 0 && clips[0] != null ? clips[0].name : "";
        }

        AnimationClip FindClip(string state)
        {
            if (m_Controller == null || string.IsNullOrEmpty(state)) return null;
            var clips = m_Controller.Clips();
            foreach (var c in clips) if (c != null && c.name == state) return c;
            // A clip whose name ends with the state name, or the reverse, also counts as a match
            // here; Unity looks states up by exact name or hash only.
            foreach (var c in clips) if (c != null && c.name.Length > 0 && (c.name.EndsWith(state) || state.EndsWith(c.name))) return c;
            return m_Controller.AddStateClip(state);
        }

        float ClipLength(string state)
        {
            var c = FindClip(state);
            return c != null && c.length > 0f ? c.length : 1f;
        }

        // the frame loop moves the states on, so clip events fire in time
        void EnsureTicking()
        {
            if (ticking) return;
            ticking = true;
            ModuleTicker.Add(() =>
            {
                if (!this) { ticking = false; return true; }
                Sync();
                return false;
            });
        }

        // game time passed since the last look, while enabled and active
        void Sync()
        {
            float now = Time.time;
            if (lastSync >= 0f && now > lastSync && isActiveAndEnabled) Advance((now - lastSync) * speed);
            lastSync = now;
        }

        void Advance(float dt)
        {
            // Negative elapsed time is dropped, so a negative speed freezes the states instead of
            // playing them backwards as Unity does.
            if (dt <= 0f) return;
            foreach (var kv in layers)
            {
                var l = kv.Value;
                if (l.state == null) l.state = DefaultState();
                l.time += dt;
                if (fireEvents) FireEvents(l);
            }
            Transit();
        }

        // the base layer takes the first transition whose condition holds (a trigger it uses is spent)
        void Transit()
        {
            EnsureTicking();
            if (m_Controller == null) return;
            var l = GetLayer(0);
            if (l.state == null) l.state = DefaultState();
            foreach (var t in m_Controller.m_Transitions)
            {
                if (t.from != null && t.from != l.state || t.to == l.state) continue;
                // Only the base layer follows transitions here, and a transition with no parameter
                // waits for one whole clip length instead of a set exit time.
                if (t.parameter == null ? t.from == null || l.time < ClipLength(l.state) : !Holds(t)) continue;
                triggers.Remove(t.parameter ?? "");
                l.state = t.to;
                l.time = 0f;
                l.firedUpTo = -1e-6f;
                return;
            }
        }

        bool Holds(ControllerTransition t)
        {
            float v = ints.TryGetValue(t.parameter, out var i) ? i : GetBool(t.parameter) || triggers.Contains(t.parameter) ? 1f : 0f;
            switch (t.mode)
            {
                case "If": return v != 0f;
                case "IfNot": return v == 0f;
                case "Equals": return v == t.threshold;
                case "NotEqual": return v != t.threshold;
                case "Greater": return v > t.threshold;
                case "Less": return v < t.threshold;
            }
            return false;
        }

        // clip events whose time has been passed are sent to this object, as Unity does
        void FireEvents(Layer l)
        {
            var clip = FindClip(l.state);
            if (clip == null || clip.EventList.Count == 0) return;
            float len = clip.length > 0f ? clip.length : 1f;
            bool loop = clip.isLooping || clip.wrapMode == WrapMode.Loop;
            var due = new List<AnimationEvent>();
            float from = l.firedUpTo, to = l.time;
            foreach (var e in clip.EventList)
            {
                if (loop)
                {
                    int start = (int)Math.Floor((from - e.time) / len) + 1;
                    for (int k = Math.Max(start, 0); e.time + k * len <= to; k++) due.Add(e);
                }
                else if (e.time > from && e.time <= to) due.Add(e);
            }
            l.firedUpTo = to;
            foreach (var e in due)
            {
                var go = gameObject;
                if (go == null || string.IsNullOrEmpty(e.functionName)) continue;
                var ev = e.Copy();
                ev.isFiredByAnimator = true;
                // The argument is picked by which event field is set, in this order, rather than
                // by the receiving method's parameter type as in Unity, so a method that takes an
                // AnimationEvent gets the string, float or int instead when one of them is set.
                object arg = e.objectReferenceParameter != null ? (object)e.objectReferenceParameter
                    : !string.IsNullOrEmpty(e.stringParameter) ? e.stringParameter
                    : e.floatParameter != 0f ? e.floatParameter
                    : e.intParameter != 0 ? (object)e.intParameter : ev;
                go.SendMessage(e.functionName, arg, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
