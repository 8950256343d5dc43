// Stand-in for UnityEngine (IMGUI, Gizmos, Handheld, Caching, Cursor, Ping, TouchScreenKeyboard, Profiling and the small modules src names: plain, nothing is drawn): written from the callers in src/.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIContent
    {
        public string text = "";
        public Texture image;
        public string tooltip = "";
        public static GUIContent none => new GUIContent("");
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
        public GUIContent(GUIContent src) { text = src.text; image = src.image; tooltip = src.tooltip; }
    }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public string name = "";
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool wordWrap, richText = true, stretchWidth = true, stretchHeight;
        public float fixedWidth, fixedHeight;
        public RectOffset padding = new RectOffset(0, 0, 0, 0), margin = new RectOffset(0, 0, 0, 0), border = new RectOffset(0, 0, 0, 0);
        public static GUIStyle none => new GUIStyle();
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            name = other.name; font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
            wordWrap = other.wordWrap; richText = other.richText; normal = other.normal; hover = other.hover; active = other.active;
        }
        public Vector2 CalcSize(GUIContent content) => new Vector2((content?.text?.Length ?? 0) * Math.Max(fontSize, 12) * 0.6f, Math.Max(fontSize, 12) * 1.2f);
        public float CalcHeight(GUIContent content, float width) => CalcSize(content).y;
        public static implicit operator GUIStyle(string str) => new GUIStyle { name = str };
    }

    public sealed class GUISkin : Object
    {
        public Font font;
        public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle(), textField = new GUIStyle(), textArea = new GUIStyle(), toggle = new GUIStyle(), window = new GUIStyle();
    }

    public sealed class GUILayoutOption { }

    // immediate-mode GUI: nothing is drawn and nothing is ever clicked
    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
        public static bool enabled = true, changed;
        public static int depth;
        public static Matrix4x4 matrix = Matrix4x4.identity;

        public static bool Button(Rect position, string text) => false;
        public static bool Button(Rect position, string text, GUIStyle style) => false;
        public static bool Button(Rect position, GUIContent content) => false;
        public static bool Button(Rect position, GUIContent content, GUIStyle style) => false;
        public static bool Button(Rect position, Texture image) => false;
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Label(Rect position, GUIContent content) { }
        public static void Box(Rect position, string text) { }
        public static void Box(Rect position, string text, GUIStyle style) { }
        public static void DrawTexture(Rect position, Texture image) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
        public static string TextField(Rect position, string text) => text;
        public static string TextField(Rect position, string text, GUIStyle style) => text;
        public static string TextArea(Rect position, string text) => text;
        public static bool Toggle(Rect position, bool value, string text) => value;
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) => value;
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) => clientRect;
        public static void BeginGroup(Rect position) { }
        public static void EndGroup() { }
        public static void FocusControl(string name) { }
        public delegate void WindowFunction(int id);
    }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) => false;
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => false;
        public static bool Button(GUIContent content, params GUILayoutOption[] options) => false;
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void Box(string text, params GUILayoutOption[] options) { }
        public static string TextField(string text, params GUILayoutOption[] options) => text;
        public static string TextArea(string text, params GUILayoutOption[] options) => text;
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) => value;
        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) => value;
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
        public static void EndScrollView() { }
        public static GUILayoutOption Width(float width) => new GUILayoutOption();
        public static GUILayoutOption Height(float height) => new GUILayoutOption();
        public static GUILayoutOption ExpandWidth(bool expand) => new GUILayoutOption();
        public static GUILayoutOption ExpandHeight(bool expand) => new GUILayoutOption();
        public static GUILayoutOption MinWidth(float w) => new GUILayoutOption();
        public static GUILayoutOption MaxWidth(float w) => new GUILayoutOption();
    }

    public enum ScaleMode { StretchToFill = 0, ScaleAndCrop = 1, ScaleToFit = 2 }

    public static class GUIUtility
    {
        public static int hotControl, keyboardControl;
        public static string systemCopyBuffer = "";
        public static Vector2 GUIToScreenPoint(Vector2 p) => p;
        public static Vector2 ScreenToGUIPoint(Vector2 p) => p;
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawRay(Ray r) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawIcon(Vector3 center, string name) { }
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation) { }
    }

    public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }
    public enum FullScreenMovieScalingMode { None = 0, AspectFit = 1, AspectFill = 2, Fill = 3 }
    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

    public static class Handheld
    {
        public static bool use32BitDisplayBuffer = true;
        public static void Vibrate() { }
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static int GetActivityIndicatorStyle() => -1;
        public static bool PlayFullScreenMovie(string path) => false;
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) => false;
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) => false;
    }

    public static class Caching
    {
        public static bool compressionEnabled = true;
        public static bool ready => true;
        public static long spaceFree => long.MaxValue;
        public static long spaceOccupied => 0;
        public static long maximumAvailableDiskSpace = long.MaxValue;
        public static int expirationDelay = 150 * 24 * 3600;
        public static bool ClearCache() => true;
        public static bool ClearCache(int expiration) => true;
        public static bool IsVersionCached(string url, int version) => false;
        public static bool IsVersionCached(string url, Hash128 hash) => false;
    }

    public struct Hash128 : IEquatable<Hash128>
    {
        readonly string value;
        Hash128(string v) { value = v; }
        public bool isValid => !string.IsNullOrEmpty(value);
        public static Hash128 Parse(string hashString) => new Hash128(hashString);
        public static Hash128 Compute(string data)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return new Hash128(BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(data ?? ""))).Replace("-", "").ToLowerInvariant());
        }
        public bool Equals(Hash128 o) => value == o.value;
        public override bool Equals(object o) => o is Hash128 h && Equals(h);
        public override int GetHashCode() => value?.GetHashCode() ?? 0;
        public override string ToString() => value ?? "00000000000000000000000000000000";
        public static bool operator ==(Hash128 a, Hash128 b) => a.Equals(b);
        public static bool operator !=(Hash128 a, Hash128 b) => !a.Equals(b);
    }

    public enum CursorLockMode { None = 0, Locked = 1, Confined = 2 }
    public enum CursorMode { Auto = 0, ForceSoftware = 1 }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    // ICMP is not sent: a ping to this machine answers at once, any other address never does
    public sealed class Ping
    {
        public string ip { get; }
        public bool isDone { get; }
        public int time { get; }
        public Ping(string address)
        {
            ip = address;
            isDone = address == "127.0.0.1" || address == "::1" || address == "localhost";
            time = isDone ? 0 : -1;
        }
        public void DestroyPing() { }
    }

    public class TouchScreenKeyboard
    {
        public enum Status { Visible = 0, Done = 1, Canceled = 2, LostFocus = 3 }
        public static bool hideInput;
        public static bool isSupported => false;
        public static bool visible => false;
        public static Rect area => new Rect(0, 0, 0, 0);
        public string text { get; set; } = "";
        public bool active { get; set; }
        public Status status => Status.Done;
        public bool done => true;
        public bool wasCanceled => false;
        public int characterLimit { get; set; }
        public static TouchScreenKeyboard Open(string text) => new TouchScreenKeyboard { text = text ?? "" };
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) => Open(text);
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection) => Open(text);
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline) => Open(text);
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure) => Open(text);
    }

    public enum TouchScreenKeyboardType { Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5, NamePhonePad = 6, EmailAddress = 7, Social = 9, Search = 10 }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static bool enabled;
        public static long GetTotalAllocatedMemoryLong() => GC.GetTotalMemory(false);
        public static long GetTotalReservedMemoryLong() => Environment.WorkingSet;
        public static long GetTotalUnusedReservedMemoryLong() => Math.Max(0, Environment.WorkingSet - GC.GetTotalMemory(false));
        public static long GetMonoHeapSizeLong() => GC.GetGCMemoryInfo().HeapSizeBytes;
        public static long GetMonoUsedSizeLong() => GC.GetTotalMemory(false);
        public static long GetRuntimeMemorySizeLong(Object o) => 0;
        public static void BeginSample(string name) { }
        public static void BeginSample(string name, Object targetObject) { }
        public static void EndSample() { }
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    public sealed class PostProcessProfile : ScriptableObject
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();
    }

    public class PostProcessEffectSettings : ScriptableObject
    {
        public bool active = true;
    }

    public sealed class PostProcessVolume : MonoBehaviour
    {
        PostProcessProfile m_Profile;
        public PostProcessProfile sharedProfile;
        public bool isGlobal;
        public float weight = 1f;
        public float priority;
        public float blendDistance;

        // the first read of profile gives this volume its own copy of the shared one
        public PostProcessProfile profile
        {
            get
            {
                if (m_Profile == null && sharedProfile != null) m_Profile = Instantiate(sharedProfile);
                return m_Profile;
            }
            set => m_Profile = value;
        }
        public bool HasInstantiatedProfile() => m_Profile != null;
    }

    public sealed class PostProcessLayer : MonoBehaviour
    {
        public Transform volumeTrigger;
        public LayerMask volumeLayer;
    }
}

namespace UnityEngine.Experimental.UIElements
{
    public class VisualElement { }
    public class Scroller : VisualElement
    {
        public float value;
        public float lowValue, highValue;
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        readonly List<Sprite> sprites = new List<Sprite>();
        public int spriteCount => sprites.Count;
        public bool isVariant => false;
        public string tag => name;
        public Sprite GetSprite(string name) => sprites.Find(s => s.name == name);
        public int GetSprites(Sprite[] result) { int n = Math.Min(result.Length, sprites.Count); sprites.CopyTo(0, result, 0, n); return n; }
        public int GetSprites(Sprite[] result, string name) => GetSprites(result);
        public bool CanBindTo(Sprite sprite) => sprites.Contains(sprite);
    }
    public static class SpriteAtlasManager
    {
        public static event Action<string, Action<SpriteAtlas>> atlasRequested;
        public static event Action<SpriteAtlas> atlasRegistered;
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused = 0, Playing = 1 }
    public enum DirectorWrapMode { Hold = 0, Loop = 1, None = 2 }

    public interface IPlayableAsset
    {
        double duration { get; }
    }

    public abstract class PlayableAsset : ScriptableObject, IPlayableAsset
    {
        public virtual double duration => 0.0;
    }

    // a director keeps its asset and plays it on the game clock
    public class PlayableDirector : Behaviour
    {
        public PlayableAsset playableAsset;
        public DirectorWrapMode extrapolationMode;
        public bool playOnAwake = true;
        public double initialTime;
        public double time;
        public PlayState state { get; private set; }
        public double duration => playableAsset != null ? playableAsset.duration : 0.0;
        public event Action<PlayableDirector> played, paused, stopped;
        public void Play() { state = PlayState.Playing; played?.Invoke(this); }
        public void Play(PlayableAsset asset) { playableAsset = asset; Play(); }
        public void Pause() { state = PlayState.Paused; paused?.Invoke(this); }
        public void Resume() => Play();
        public void Stop() { state = PlayState.Paused; time = initialTime; stopped?.Invoke(this); }
        public void Evaluate() { }
        public void RebuildGraph() { }
    }
}

namespace UnityEngine.Timeline
{
    public class TimelineAsset : Playables.PlayableAsset
    {
        public double fixedDuration;
        public override double duration => fixedDuration;
    }
}

namespace UnityEngine.XR.WSA
{
    public enum HolographicStreamerConnectionState { Disconnected = 0, Connecting = 1, Connected = 2 }
    public class WorldAnchor : Component
    {
        public bool isLocated => false;
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { string userName { get; } string id { get; } bool authenticated { get; } }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    public class UserProfile
    {
        public string userName { get; set; } = "";
        public string id { get; set; } = "";
        public bool isFriend { get; set; }
    }
    public class LocalUser : UserProfile, ILocalUser
    {
        public bool authenticated { get; set; }
    }
}
