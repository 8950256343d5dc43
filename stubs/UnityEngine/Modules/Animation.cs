// Stand-in for UnityEngine (Animator, Animation, clips and their events: the state played and the parameters set are remembered; time runs with the game clock; no posing): written from the callers in src/.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }

    public sealed class AnimationEvent
    {
        public string stringParameter = "";
        public float floatParameter;
        public int intParameter;
        public Object objectReferenceParameter;
        public string functionName = "";
        public float time;
        public SendMessageOptions messageOptions = SendMessageOptions.RequireReceiver;
        public AnimationState animationState { get; internal set; }
        public AnimatorStateInfo animatorStateInfo { get; internal set; }
        public AnimatorClipInfo animatorClipInfo { get; internal set; }
        public bool isFiredByAnimator { get; internal set; }
        public bool isFiredByLegacy { get; internal set; }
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
        public float frameRate = 30f;
        public WrapMode wrapMode;
        public bool legacy;
        public Bounds localBounds;

        public AnimationClip() { }

        // a clip made without curves is taken as one second long
        public float length { get => m_Length; internal set => m_Length = value; }
        public override float averageDuration => m_Length;
        public bool empty => true;
        public bool humanMotion => false;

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
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            if (curve != null && curve.length > 0) m_Length = Math.Max(m_Length == 1f ? 0f : m_Length, curve[curve.length - 1].time);
        }
        public void ClearCurves() { }
        public void EnsureQuaternionContinuity() { }
        public void SampleAnimation(GameObject go, float time) { }
    }

    // a blank controller (no asset behind it) holds one one-second clip named after itself, and a clip for each state played on it
    public class RuntimeAnimatorController : Object
    {
        internal AnimationClip[] m_Clips = new AnimationClip[0];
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

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        RuntimeAnimatorController m_Controller;
        readonly Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();

        public AnimatorOverrideController() { }
        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => m_Controller;
            set { m_Controller = value; Rebuild(); }
        }
        public int overridesCount => m_Controller != null ? m_Controller.Clips().Length : 0;

        public AnimationClip this[string name]
        {
            get => overrides.TryGetValue(name, out var c) ? c : Original(name);
            set { overrides[name] = value; Rebuild(); }
        }
        public AnimationClip this[AnimationClip clip]
        {
            get => clip != null ? this[clip.name] : null;
            set { if (clip != null) this[clip.name] = value; }
        }

        AnimationClip Original(string name)
        {
            if (m_Controller != null) foreach (var c in m_Controller.Clips()) if (c != null && c.name == name) return c;
            return null;
        }
        void Rebuild()
        {
            var src = m_Controller != null ? m_Controller.Clips() : new AnimationClip[0];
            var r = new AnimationClip[src.Length];
            for (int i = 0; i < src.Length; i++)
                r[i] = src[i] != null && overrides.TryGetValue(src[i].name, out var o) && o != null ? o : src[i];
            m_Clips = r;
        }

        public void GetOverrides(List<KeyValuePair<AnimationClip, AnimationClip>> list)
        {
            list.Clear();
            if (m_Controller == null) return;
            foreach (var c in m_Controller.Clips())
                list.Add(new KeyValuePair<AnimationClip, AnimationClip>(c, c != null && overrides.TryGetValue(c.name, out var o) ? o : null));
        }
        public void ApplyOverrides(IList<KeyValuePair<AnimationClip, AnimationClip>> list)
        {
            foreach (var kv in list) if (kv.Key != null) overrides[kv.Key.name] = kv.Value;
            Rebuild();
        }
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;
        internal int m_Layer;
        internal float m_Time, m_Length, m_Speed;
        internal bool m_Loop;

        public int shortNameHash => Animator.StringToHash(m_Name ?? "");
        public int nameHash => fullPathHash;
        public int fullPathHash => Animator.StringToHash("Base Layer." + (m_Name ?? ""));
        public int tagHash => 0;
        public float normalizedTime => m_Time;
        public float length => m_Length;
        public float speed => m_Speed;
        public float speedMultiplier => 1f;
        public bool loop => m_Loop;
        public bool IsName(string name) => name == m_Name || name == "Base Layer." + m_Name || Animator.StringToHash(name) == shortNameHash;
        public bool IsTag(string tag) => false;
    }

    public struct AnimatorClipInfo
    {
        internal AnimationClip m_Clip;
        internal float m_Weight;
        public AnimationClip clip => m_Clip;
        public float weight => m_Weight;
    }

    public struct AnimatorTransitionInfo
    {
        public float normalizedTime => 0f;
        public float duration => 0f;
        public bool IsName(string name) => false;
    }

    public class AnimatorControllerParameter
    {
        public string name;
        public AnimatorControllerParameterType type;
        public float defaultFloat;
        public int defaultInt;
        public bool defaultBool;
        public int nameHash => Animator.StringToHash(name);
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
            public float weight = 1f;
            public float firedUpTo;     // clip time up to which events have fired
        }

        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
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
        public bool keepAnimatorControllerStateOnDisable;
        public bool logWarnings = true;
        public bool stabilizeFeet;
        public float playbackTime;
        public Vector3 deltaPosition => Vector3.zero;
        public Quaternion deltaRotation => Quaternion.identity;
        public bool isHuman => false;
        public bool hasRootMotion => false;
        public bool isInitialized => m_Controller != null;
        public bool hasBoundPlayables => m_Controller != null;
        public int layerCount => 1;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => m_Controller;
            set { m_Controller = value; layers.Clear(); }
        }

        public AnimatorControllerParameter[] parameters
        {
            get
            {
                var r = new List<AnimatorControllerParameter>();
                foreach (var kv in floats) r.Add(new AnimatorControllerParameter { name = kv.Key, type = AnimatorControllerParameterType.Float, defaultFloat = kv.Value });
                foreach (var kv in ints) r.Add(new AnimatorControllerParameter { name = kv.Key, type = AnimatorControllerParameterType.Int, defaultInt = kv.Value });
                foreach (var kv in bools) r.Add(new AnimatorControllerParameter { name = kv.Key, type = AnimatorControllerParameterType.Bool, defaultBool = kv.Value });
                return r.ToArray();
            }
        }
        public int parameterCount => floats.Count + ints.Count + bools.Count;

        // parameters
        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => floats[name] = value;
        public void SetFloat(int id, float value) => SetFloat(HashName(id), value);
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        public float GetFloat(int id) => GetFloat(HashName(id));
        public void SetInteger(string name, int value) => ints[name] = value;
        public void SetInteger(int id, int value) => SetInteger(HashName(id), value);
        public int GetInteger(string name) => ints.TryGetValue(name, out var v) ? v : 0;
        public int GetInteger(int id) => GetInteger(HashName(id));
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetBool(int id, bool value) => SetBool(HashName(id), value);
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public bool GetBool(int id) => GetBool(HashName(id));
        public void SetTrigger(string name) => triggers.Add(name);
        public void SetTrigger(int id) => SetTrigger(HashName(id));
        public void ResetTrigger(string name) => triggers.Remove(name);
        public void ResetTrigger(int id) => ResetTrigger(HashName(id));
        public bool IsParameterControlledByCurve(string name) => false;

        // states
        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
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
        public void Play(int stateNameHash) => Play(HashName(stateNameHash));
        public void Play(int stateNameHash, int layer) => Play(HashName(stateNameHash), layer);
        public void Play(int stateNameHash, int layer, float normalizedTime) => Play(HashName(stateNameHash), layer, normalizedTime);
        public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = float.NegativeInfinity)
            => Play(stateName, layer, float.IsNegativeInfinity(fixedTime) ? fixedTime : fixedTime / ClipLength(stateName));
        public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName, -1, 0f);
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) => Play(stateName, layer, 0f);
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset)
            => Play(stateName, layer, float.IsNegativeInfinity(normalizedTimeOffset) ? 0f : normalizedTimeOffset);
        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = 0f)
            => CrossFade(HashName(stateHashName), normalizedTransitionDuration, layer, normalizedTimeOffset);
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) => Play(stateName, -1, 0f);
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer) => Play(stateName, layer, 0f);
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer, float fixedTimeOffset)
            => Play(stateName, layer, fixedTimeOffset / ClipLength(stateName));
        public bool HasState(int layerIndex, int stateID) => FindClip(HashName(stateID)) != null;
        public bool IsInTransition(int layerIndex) => false;
        public float GetLayerWeight(int layerIndex) => GetLayer(layerIndex).weight;
        public void SetLayerWeight(int layerIndex, float weight) => GetLayer(layerIndex).weight = weight;
        public string GetLayerName(int layerIndex) => layerIndex == 0 ? "Base Layer" : "Layer " + layerIndex;
        public int GetLayerIndex(string layerName) => layerName == "Base Layer" ? 0 : -1;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            EnsureTicking();
            Sync();
            var l = GetLayer(layerIndex);
            string state = l.state ?? DefaultState();
            var clip = FindClip(state);
            float len = ClipLength(state);
            return new AnimatorStateInfo
            {
                m_Name = state,
                m_Layer = layerIndex,
                m_Length = len,
                m_Time = len > 0f ? l.time / len : 0f,
                m_Speed = speed,
                m_Loop = clip != null && (clip.isLooping || clip.wrapMode == WrapMode.Loop),
            };
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;
        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) => default;

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            var l = GetLayer(layerIndex);
            var clip = FindClip(l.state ?? DefaultState());
            return clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { m_Clip = clip, m_Weight = 1f } };
        }
        public int GetCurrentAnimatorClipInfoCount(int layerIndex) => GetCurrentAnimatorClipInfo(layerIndex).Length;
        public void GetCurrentAnimatorClipInfo(int layerIndex, List<AnimatorClipInfo> clips) { clips.Clear(); clips.AddRange(GetCurrentAnimatorClipInfo(layerIndex)); }
        public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layerIndex) => new AnimatorClipInfo[0];

        // moves the states on by deltaTime (the game clock also moves them)
        public void Update(float deltaTime)
        {
            Sync();
            Advance(deltaTime * speed);
        }
        public void Rebind() { layers.Clear(); lastSync = -1f; }
        public void WriteDefaultValues() { }
        public void StartPlayback() { }
        public void StopPlayback() { }
        public void StartRecording(int frameCount) { }
        public void StopRecording() { }
        public Transform GetBoneTransform(HumanBodyBones humanBoneId) => null;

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
            if (dt <= 0f) return;
            foreach (var kv in layers)
            {
                var l = kv.Value;
                if (l.state == null) l.state = DefaultState();
                l.time += dt;
                if (fireEvents) FireEvents(l);
            }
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
                object arg = e.objectReferenceParameter != null ? (object)e.objectReferenceParameter
                    : !string.IsNullOrEmpty(e.stringParameter) ? e.stringParameter
                    : e.floatParameter != 0f ? e.floatParameter
                    : e.intParameter != 0 ? (object)e.intParameter : ev;
                go.SendMessage(e.functionName, arg, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public enum HumanBodyBones { Hips = 0, Head = 10, LeftHand = 17, RightHand = 18, LastBone = 55 }

    public sealed class AnimationState
    {
        internal AnimationClip m_Clip;
        public bool enabled;
        public float weight = 1f;
        public WrapMode wrapMode;
        public float time;
        public float speed = 1f;
        public int layer;
        public AnimationBlendMode blendMode;
        public string name { get; internal set; }
        public AnimationClip clip => m_Clip;
        public float length => m_Clip != null ? m_Clip.length : 0f;
        public float normalizedTime { get => length > 0f ? time / length : 0f; set => time = value * length; }
        public float normalizedSpeed { get => length > 0f ? speed / length : 0f; set => speed = value * length; }
    }

    // legacy Animation: plays named clips; a clip that is not looping stops after its length
    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        AnimationState playing;
        float startedAt;
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        public bool animatePhysics;
        public AnimationCullingType cullingType;

        public AnimationState this[string name] => states.Find(s => s.name == name);
        public int GetClipCount() => states.Count;

        public bool isPlaying { get { Check(); return playing != null; } }
        public bool IsPlaying(string name) { Check(); return playing != null && playing.name == name; }

        void Check()
        {
            if (playing == null) return;
            playing.time = (Time.time - startedAt) * playing.speed;
            var mode = playing.wrapMode != WrapMode.Default ? playing.wrapMode : wrapMode;
            if ((mode == WrapMode.Once || mode == WrapMode.Default) && playing.time >= playing.length) { playing.enabled = false; playing = null; }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            RemoveClip(newName);
            states.Add(new AnimationState { m_Clip = clip, name = newName, wrapMode = clip != null ? clip.wrapMode : WrapMode.Default });
        }
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) => AddClip(clip, newName);
        public void RemoveClip(string clipName) => states.RemoveAll(s => s.name == clipName);
        public void RemoveClip(AnimationClip clip) => states.RemoveAll(s => s.m_Clip == clip);
        public AnimationClip GetClip(string name) => this[name]?.clip;

        public bool Play() => clip != null ? Play(clip.name) : false;
        public bool Play(PlayMode mode) => Play();
        public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
        public bool Play(string animation, PlayMode mode)
        {
            var s = this[animation];
            if (s == null && clip != null && clip.name == animation) { AddClip(clip, animation); s = this[animation]; }
            if (s == null) return false;
            if (playing != null) playing.enabled = false;
            playing = s;
            s.enabled = true;
            s.time = 0f;
            startedAt = Time.time;
            return true;
        }
        public void CrossFade(string animation) => Play(animation);
        public void CrossFade(string animation, float fadeLength) => Play(animation);
        public void CrossFade(string animation, float fadeLength, PlayMode mode) => Play(animation);
        public AnimationState PlayQueued(string animation) { Play(animation); return this[animation]; }
        public void Stop() { if (playing != null) playing.enabled = false; playing = null; }
        public void Stop(string name) { if (playing != null && playing.name == name) Stop(); }
        public void Rewind() { startedAt = Time.time; }
        public void Rewind(string name) { if (playing != null && playing.name == name) startedAt = Time.time; }
        public void Sample() { }
        public void Blend(string animation) { }
        public IEnumerator GetEnumerator() => states.GetEnumerator();
    }

    public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }
}
