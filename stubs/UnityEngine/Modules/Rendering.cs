// Stand-in for UnityEngine (renderers, materials, shaders, meshes, lights, lines, particles, text meshes, fonts: values are kept, nothing is drawn): written from the callers in src/.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        public int renderQueue = 2000;
        public bool isSupported => true;
        public int maximumLOD = 600;
        public static int globalMaximumLOD = 600;

        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            lock (found)
            {
                if (!found.TryGetValue(name, out var s) || !s) found[name] = s = new Shader { name = name };
                return s;
            }
        }
        public static int PropertyToID(string name)
        {
            lock (ids)
            {
                if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
                return id;
            }
        }
        internal static string IDToName(int id)
        {
            lock (ids) foreach (var kv in ids) if (kv.Value == id) return kv.Key;
            return "#" + id;
        }
        public static void SetGlobalFloat(string name, float value) { }
        public static void SetGlobalColor(string name, Color value) { }
        public static void SetGlobalTexture(string name, Texture value) { }
        public static void SetGlobalVector(string name, Vector4 value) { }
        public static void WarmupAllShaders() { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        readonly HashSet<string> keywords = new HashSet<string>();
        Shader m_Shader;
        int m_RenderQueue = -1;

        // a blank material, as Resources.Load hands out for a missing asset
        Material() { m_Shader = Shader.Find("Standard"); }
        public Material(Shader shader) { m_Shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source) { name = source.name; CopyPropertiesFromMaterial(source); m_Shader = source.m_Shader; m_RenderQueue = source.m_RenderQueue; }
        public Material(string contents) { }

        public Shader shader { get => m_Shader; set => m_Shader = value; }
        public int renderQueue { get => m_RenderQueue >= 0 ? m_RenderQueue : (m_Shader != null ? m_Shader.renderQueue : 2000); set => m_RenderQueue = value; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
        public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }
        public string[] shaderKeywords { get { var a = new string[keywords.Count]; keywords.CopyTo(a); return a; } set { keywords.Clear(); if (value != null) foreach (var k in value) keywords.Add(k); } }
        public int passCount => 1;
        public bool enableInstancing;

        static string N(int id) => Shader.IDToName(id);

        // the stand-in shader has every property
        public bool HasProperty(string name) => true;
        public bool HasProperty(int nameID) => true;

        public void SetColor(string name, Color value) => colors[name] = value;
        public void SetColor(int nameID, Color value) => SetColor(N(nameID), value);
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : (name == "_Color" ? Color.white : new Color(0, 0, 0, 0));
        public Color GetColor(int nameID) => GetColor(N(nameID));
        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetFloat(int nameID, float value) => SetFloat(N(nameID), value);
        public float GetFloat(string name) => floats.TryGetValue(name, out var f) ? f : 0f;
        public float GetFloat(int nameID) => GetFloat(N(nameID));
        public void SetInt(string name, int value) => floats[name] = value;
        public void SetInt(int nameID, int value) => SetInt(N(nameID), value);
        public int GetInt(string name) => (int)GetFloat(name);
        public int GetInt(int nameID) => GetInt(N(nameID));
        public void SetVector(string name, Vector4 value) => vectors[name] = value;
        public void SetVector(int nameID, Vector4 value) => SetVector(N(nameID), value);
        public Vector4 GetVector(string name) => vectors.TryGetValue(name, out var v) ? v : (colors.TryGetValue(name, out var c) ? (Vector4)c : Vector4.zero);
        public Vector4 GetVector(int nameID) => GetVector(N(nameID));
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public void SetTexture(int nameID, Texture value) => SetTexture(N(nameID), value);
        public Texture GetTexture(string name) => textures.TryGetValue(name, out var t) ? t : null;
        public Texture GetTexture(int nameID) => GetTexture(N(nameID));
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public void SetTextureOffset(int nameID, Vector2 value) => SetTextureOffset(N(nameID), value);
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var v) ? v : Vector2.zero;
        public void SetTextureScale(string name, Vector2 value) => scales[name] = value;
        public void SetTextureScale(int nameID, Vector2 value) => SetTextureScale(N(nameID), value);
        public Vector2 GetTextureScale(string name) => scales.TryGetValue(name, out var v) ? v : Vector2.one;
        public void SetFloatArray(string name, float[] values) { }
        public void SetColorArray(string name, Color[] values) { }
        public void SetVectorArray(string name, Vector4[] values) { }
        public void SetMatrix(string name, Matrix4x4 value) { }
        public void SetBuffer(string name, object value) { }
        public void SetPass(int pass) { }
        public void SetOverrideTag(string tag, string val) { }

        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);

        public void CopyPropertiesFromMaterial(Material mat)
        {
            if (mat == null) return;
            foreach (var kv in mat.colors) colors[kv.Key] = kv.Value;
            foreach (var kv in mat.floats) floats[kv.Key] = kv.Value;
            foreach (var kv in mat.vectors) vectors[kv.Key] = kv.Value;
            foreach (var kv in mat.textures) textures[kv.Key] = kv.Value;
            foreach (var kv in mat.offsets) offsets[kv.Key] = kv.Value;
            foreach (var kv in mat.scales) scales[kv.Key] = kv.Value;
            foreach (var k in mat.keywords) keywords.Add(k);
        }
        public void Lerp(Material start, Material end, float t)
        {
            foreach (var kv in start.colors) if (end.colors.TryGetValue(kv.Key, out var e)) colors[kv.Key] = Color.Lerp(kv.Value, e, t);
            foreach (var kv in start.floats) if (end.floats.TryGetValue(kv.Key, out var e)) floats[kv.Key] = Mathf.Lerp(kv.Value, e, t);
        }
    }

    public class MaterialPropertyBlock
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetColor(string name, Color value) => values[name] = value;
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetTexture(string name, Texture value) => values[name] = value;
        public void SetVector(string name, Vector4 value) => values[name] = value;
        public Color GetColor(string name) => values.TryGetValue(name, out var v) && v is Color c ? c : default;
        public float GetFloat(string name) => values.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void Clear() => values.Clear();
        public bool isEmpty => values.Count == 0;
    }

    public class Renderer : Component
    {
        bool m_Enabled = true;
        Material[] m_SharedMaterials = new Material[0];
        bool instanced;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isVisible => m_Enabled && gameObject.activeInHierarchy;
        public int sortingOrder;
        public int sortingLayerID;
        public string sortingLayerName = "Default";
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
        public bool receiveShadows = true;
        public int lightmapIndex = -1;
        public virtual Bounds bounds { get => new Bounds(transform.position, Vector3.zero); set { } }
        public Rendering.ReflectionProbeUsage reflectionProbeUsage;
        public Rendering.LightProbeUsage lightProbeUsage;

        // a renderer made without an asset behind it gets one blank material
        void EnsureMaterial()
        {
            if (m_SharedMaterials.Length == 0) m_SharedMaterials = new[] { new Material(Shader.Find("Standard")) };
        }

        public Material sharedMaterial
        {
            get { EnsureMaterial(); return m_SharedMaterials[0]; }
            set
            {
                if (m_SharedMaterials.Length == 0) m_SharedMaterials = new Material[1];
                else m_SharedMaterials = (Material[])m_SharedMaterials.Clone();
                m_SharedMaterials[0] = value;
            }
        }
        public Material[] sharedMaterials
        {
            get { EnsureMaterial(); return (Material[])m_SharedMaterials.Clone(); }
            set { m_SharedMaterials = value != null ? (Material[])value.Clone() : new Material[0]; instanced = false; }
        }
        // first use gives the renderer its own copies, as Unity does
        public Material material
        {
            get { Instance(); return sharedMaterial; }
            set { sharedMaterial = value; instanced = true; }
        }
        public Material[] materials
        {
            get { Instance(); return sharedMaterials; }
            set { sharedMaterials = value; instanced = true; }
        }
        void Instance()
        {
            if (instanced) return;
            instanced = true;
            EnsureMaterial();
            var m = new Material[m_SharedMaterials.Length];
            for (int i = 0; i < m.Length; i++)
                if (m_SharedMaterials[i] != null) { m[i] = new Material(m_SharedMaterials[i]); m[i].name = m_SharedMaterials[i].name + " (Instance)"; }
            m_SharedMaterials = m;
        }

        MaterialPropertyBlock block;
        public void SetPropertyBlock(MaterialPropertyBlock properties) => block = properties;
        public void GetPropertyBlock(MaterialPropertyBlock dest) { }
        public bool HasPropertyBlock() => block != null;
    }

    public class MeshRenderer : Renderer
    {
        public Mesh additionalVertexStreams;
    }

    public enum SkinQuality { Auto = 0, Bone1 = 1, Bone2 = 2, Bone4 = 4 }

    public class SkinnedMeshRenderer : Renderer
    {
        readonly Dictionary<int, float> blendWeights = new Dictionary<int, float>();
        Mesh m_Mesh;
        // a renderer made without an asset behind it gets a blank mesh
        public Mesh sharedMesh { get => m_Mesh ??= new Mesh(); set => m_Mesh = value; }
        public Transform[] bones = new Transform[0];
        public Transform rootBone;
        public bool updateWhenOffscreen;
        public SkinQuality quality;
        public bool skinnedMotionVectors;
        public Bounds localBounds;

        public float GetBlendShapeWeight(int index) => blendWeights.TryGetValue(index, out var w) ? w : 0f;
        public void SetBlendShapeWeight(int index, float value) => blendWeights[index] = value;
        public void BakeMesh(Mesh mesh)
        {
            if (mesh == null || sharedMesh == null) return;
            mesh.vertices = sharedMesh.vertices;
            mesh.triangles = sharedMesh.triangles;
            mesh.normals = sharedMesh.normals;
            mesh.uv = sharedMesh.uv;
        }
    }

    public class MeshFilter : Component
    {
        Mesh m_Mesh;
        public Mesh sharedMesh { get => m_Mesh; set => m_Mesh = value; }
        public Mesh mesh { get => m_Mesh ??= new Mesh(); set => m_Mesh = value; }
    }

    public struct BoneWeight
    {
        public float weight0, weight1, weight2, weight3;
        public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
        public Vector4 lightmapScaleOffset { get; set; }
    }

    public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }

    public class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        List<int[]> m_SubMeshes = new List<int[]> { new int[0] };
        readonly List<(string name, int frames)> m_BlendShapes = new List<(string, int)>();
        Bounds m_Bounds;
        public Vector3[] normals = new Vector3[0];
        public Vector4[] tangents = new Vector4[0];
        public Vector2[] uv = new Vector2[0];
        public Vector2[] uv2 = new Vector2[0];
        public Vector2[] uv3 = new Vector2[0];
        public Vector2[] uv4 = new Vector2[0];
        public Color[] colors = new Color[0];
        public BoneWeight[] boneWeights = new BoneWeight[0];
        public Matrix4x4[] bindposes = new Matrix4x4[0];
        public Rendering.IndexFormat indexFormat;

        public Mesh() { }

        public Vector3[] vertices { get => (Vector3[])m_Vertices.Clone(); set => m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
        public int vertexCount => m_Vertices.Length;
        public Color32[] colors32
        {
            get { var r = new Color32[colors.Length]; for (int i = 0; i < r.Length; i++) r[i] = colors[i]; return r; }
            set { colors = new Color[value?.Length ?? 0]; for (int i = 0; i < colors.Length; i++) colors[i] = value[i]; }
        }
        public int[] triangles
        {
            get { var all = new List<int>(); foreach (var s in m_SubMeshes) all.AddRange(s); return all.ToArray(); }
            set { m_SubMeshes = new List<int[]> { value ?? new int[0] }; }
        }
        public int subMeshCount
        {
            get => m_SubMeshes.Count;
            set { while (m_SubMeshes.Count < value) m_SubMeshes.Add(new int[0]); if (value >= 0 && m_SubMeshes.Count > value) m_SubMeshes.RemoveRange(value, m_SubMeshes.Count - value); }
        }
        public Bounds bounds { get => m_Bounds; set => m_Bounds = value; }
        public int blendShapeCount => m_BlendShapes.Count;
        public bool isReadable => true;

        public int[] GetTriangles(int submesh) => (int[])m_SubMeshes[submesh].Clone();
        public int[] GetIndices(int submesh) => GetTriangles(submesh);
        public void SetTriangles(int[] triangles, int submesh) { subMeshCount = Math.Max(subMeshCount, submesh + 1); m_SubMeshes[submesh] = triangles ?? new int[0]; }
        public void SetTriangles(List<int> triangles, int submesh) => SetTriangles(triangles?.ToArray(), submesh);
        public void SetIndices(int[] indices, MeshTopology topology, int submesh) => SetTriangles(indices, submesh);
        public void SetVertices(List<Vector3> inVertices) => vertices = inVertices?.ToArray();
        public void SetNormals(List<Vector3> inNormals) => normals = inNormals?.ToArray() ?? new Vector3[0];
        public void SetUVs(int channel, List<Vector2> uvs)
        {
            var a = uvs?.ToArray() ?? new Vector2[0];
            if (channel == 0) uv = a; else if (channel == 1) uv2 = a; else if (channel == 2) uv3 = a; else uv4 = a;
        }
        public void SetColors(List<Color> inColors) => colors = inColors?.ToArray() ?? new Color[0];
        public void GetVertices(List<Vector3> vs) { vs.Clear(); vs.AddRange(m_Vertices); }
        public string GetBlendShapeName(int index) => m_BlendShapes[index].name;
        public int GetBlendShapeIndex(string name) => m_BlendShapes.FindIndex(b => b.name == name);
        public int GetBlendShapeFrameCount(int index) => m_BlendShapes[index].frames;
        public float GetBlendShapeFrameWeight(int shapeIndex, int frameIndex) => 100f;
        public void GetBlendShapeFrameVertices(int shapeIndex, int frameIndex, Vector3[] deltaVertices, Vector3[] deltaNormals, Vector3[] deltaTangents) { }
        public void AddBlendShapeFrame(string shapeName, float frameWeight, Vector3[] deltaVertices, Vector3[] deltaNormals, Vector3[] deltaTangents)
        {
            int i = GetBlendShapeIndex(shapeName);
            if (i < 0) m_BlendShapes.Add((shapeName, 1)); else m_BlendShapes[i] = (shapeName, m_BlendShapes[i].frames + 1);
        }
        public void ClearBlendShapes() => m_BlendShapes.Clear();

        public void Clear() => Clear(true);
        public void Clear(bool keepVertexLayout)
        {
            m_Vertices = new Vector3[0];
            m_SubMeshes = new List<int[]> { new int[0] };
            normals = new Vector3[0]; tangents = new Vector4[0]; uv = new Vector2[0]; uv2 = new Vector2[0];
            colors = new Color[0]; boneWeights = new BoneWeight[0];
            m_Bounds = default;
        }
        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { m_Bounds = default; return; }
            Vector3 lo = m_Vertices[0], hi = m_Vertices[0];
            foreach (var v in m_Vertices) { lo = Vector3.Min(lo, v); hi = Vector3.Max(hi, v); }
            m_Bounds = new Bounds((lo + hi) * 0.5f, hi - lo);
        }
        public void RecalculateNormals()
        {
            var n = new Vector3[m_Vertices.Length];
            var t = triangles;
            for (int i = 0; i + 2 < t.Length; i += 3)
            {
                Vector3 f = Vector3.Cross(m_Vertices[t[i + 1]] - m_Vertices[t[i]], m_Vertices[t[i + 2]] - m_Vertices[t[i]]);
                n[t[i]] += f; n[t[i + 1]] += f; n[t[i + 2]] += f;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            normals = n;
        }
        public void RecalculateTangents() { tangents = new Vector4[m_Vertices.Length]; }
        public void MarkDynamic() { }
        public void UploadMeshData(bool markNoLongerReadable) { }
        public void Optimize() { }

        public void CombineMeshes(CombineInstance[] combine) => CombineMeshes(combine, true, true);
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) => CombineMeshes(combine, mergeSubMeshes, true);
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            var verts = new List<Vector3>();
            var norms = new List<Vector3>();
            var uvs = new List<Vector2>();
            var subs = new List<int[]>();
            var merged = new List<int>();
            foreach (var ci in combine)
            {
                var m = ci.mesh;
                if (m == null) continue;
                int baseIndex = verts.Count;
                Matrix4x4 mat = ci.transform;
                bool useMat = useMatrices && mat != Matrix4x4.zero;
                foreach (var v in m.m_Vertices) verts.Add(useMat ? mat.MultiplyPoint3x4(v) : v);
                for (int i = 0; i < m.m_Vertices.Length; i++)
                {
                    norms.Add(i < m.normals.Length ? (useMat ? mat.MultiplyVector(m.normals[i]).normalized : m.normals[i]) : Vector3.zero);
                    uvs.Add(i < m.uv.Length ? m.uv[i] : Vector2.zero);
                }
                int sub = Math.Min(Math.Max(ci.subMeshIndex, 0), m.subMeshCount - 1);
                var tri = m.m_SubMeshes[sub];
                var shifted = new int[tri.Length];
                for (int i = 0; i < tri.Length; i++) shifted[i] = tri[i] + baseIndex;
                if (mergeSubMeshes) merged.AddRange(shifted); else subs.Add(shifted);
            }
            m_Vertices = verts.ToArray();
            normals = norms.ToArray();
            uv = uvs.ToArray();
            m_SubMeshes = mergeSubMeshes ? new List<int[]> { merged.ToArray() } : (subs.Count > 0 ? subs : new List<int[]> { new int[0] });
            RecalculateBounds();
        }
    }

    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
    public enum LightShadows { None = 0, Hard = 1, Soft = 2 }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public Color color = Color.white;
        public float intensity = 1f;
        public float range = 10f;
        public float spotAngle = 30f;
        public float bounceIntensity = 1f;
        public LightShadows shadows;
        public float shadowStrength = 1f;
        public int cullingMask = -1;
    }

    public enum LineAlignment { View = 0, TransformZ = 1, Local = 1 }
    public enum LineTextureMode { Stretch = 0, Tile = 1, DistributePerSegment = 2, RepeatPerSegment = 3 }

    public class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[0];
        public LineAlignment alignment;
        public LineTextureMode textureMode;
        public bool useWorldSpace = true;
        public bool loop;
        public float startWidth = 1f, endWidth = 1f, widthMultiplier = 1f;
        public Color startColor = Color.white, endColor = Color.white;
        public Gradient colorGradient = new Gradient();
        public AnimationCurve widthCurve = new AnimationCurve();
        public int numCornerVertices, numCapVertices;

        public int positionCount
        {
            get => m_Positions.Length;
            set { var p = new Vector3[Math.Max(0, value)]; Array.Copy(m_Positions, p, Math.Min(p.Length, m_Positions.Length)); m_Positions = p; }
        }
        public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;
        public Vector3 GetPosition(int index) => m_Positions[index];
        public void SetPositions(Vector3[] positions)
        {
            if (positions == null) return;
            if (positions.Length > m_Positions.Length) positions = positions[..m_Positions.Length];
            Array.Copy(positions, m_Positions, positions.Length);
        }
        public int GetPositions(Vector3[] positions)
        {
            int n = Math.Min(positions.Length, m_Positions.Length);
            Array.Copy(m_Positions, positions, n);
            return n;
        }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
        public void SetVertexCount(int count) => positionCount = count;
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
        public float startWidth = 1f, endWidth = 1f, widthMultiplier = 1f, minVertexDistance = 0.1f;
        public Color startColor = Color.white, endColor = Color.white;
        public bool emitting = true, autodestruct;
        public Gradient colorGradient = new Gradient();
        public int positionCount => 0;
        public void Clear() { }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public float characterSize = 1f, lineSpacing = 1f, offsetZ, tabSize = 4f;
        public TextAnchor anchor;
        public TextAlignment alignment;
        public Color color = Color.white;
        public bool richText = true;
    }

    public enum TextAlignment { Left = 0, Center = 1, Right = 2 }

    public struct CharacterInfo
    {
        public int index, advance, glyphWidth, glyphHeight, size;
        public FontStyle style;
    }

    public class Font : Object
    {
        public Material material;
        public string[] fontNames = new string[0];
        public bool dynamic => true;
        public int fontSize = 14;
        public int lineHeight => 16;
        public static event Action<Font> textureRebuilt;

        public Font() { }
        public Font(string name) { this.name = name; }

        public static Font CreateDynamicFontFromOSFont(string fontname, int size) => new Font(fontname) { fontSize = size, fontNames = new[] { fontname } };
        public static Font CreateDynamicFontFromOSFont(string[] fontnames, int size) => new Font(fontnames.Length > 0 ? fontnames[0] : "") { fontSize = size, fontNames = fontnames };
        public static string[] GetOSInstalledFontNames() => new string[] { "Arial" };

        public bool HasCharacter(char c) => true;
        public void RequestCharactersInTexture(string characters) { }
        public void RequestCharactersInTexture(string characters, int size) { }
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
        // monospace-ish metrics: half the size for ASCII, the whole size for other characters
        public bool GetCharacterInfo(char ch, out CharacterInfo info) => GetCharacterInfo(ch, out info, fontSize, FontStyle.Normal);
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) => GetCharacterInfo(ch, out info, size, FontStyle.Normal);
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            if (size <= 0) size = fontSize;
            int adv = ch < 128 ? (size + 1) / 2 : size;
            info = new CharacterInfo { index = ch, advance = adv, glyphWidth = adv, glyphHeight = size, size = size, style = style };
            return true;
        }
    }

    public enum ParticleSystemStopAction { None = 0, Disable = 1, Destroy = 2, Callback = 3 }
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }
    public enum ParticleSystemScalingMode { Hierarchy = 0, Local = 1, Shape = 2 }

    public struct ParticleSystemMinMaxCurve
    {
        public float constant, constantMin, constantMax;
        public ParticleSystemMinMaxCurve(float constant) { this.constant = constant; constantMin = constantMax = constant; }
        public static implicit operator ParticleSystemMinMaxCurve(float constant) => new ParticleSystemMinMaxCurve(constant);
    }

    public struct ParticleSystemMinMaxGradient
    {
        public Color color, colorMin, colorMax;
        public ParticleSystemMinMaxGradient(Color color) { this.color = color; colorMin = colorMax = color; }
        public static implicit operator ParticleSystemMinMaxGradient(Color color) => new ParticleSystemMinMaxGradient(color);
    }

    public class ParticleSystemRenderer : Renderer
    {
        public Mesh mesh;
        public float sortingFudge;
    }

    // no simulation: isPlaying follows Play/Stop; a system that is not looping stops after its duration, raising the stop action
    public class ParticleSystem : Component
    {
        internal bool m_Loop = true;
        internal float m_Duration = 5f;
        internal ParticleSystemStopAction m_StopAction;
        internal float m_PlaybackSpeed = 1f;
        internal ParticleSystemMinMaxCurve m_StartSize = 1f, m_StartLifetime = 5f, m_StartSpeed = 5f, m_StartDelay = 0f, m_StartRotation = 0f;
        internal ParticleSystemMinMaxGradient m_StartColor = Color.white;
        internal ParticleSystemSimulationSpace m_SimulationSpace;
        internal ParticleSystemScalingMode m_ScalingMode = ParticleSystemScalingMode.Local;
        internal int m_MaxParticles = 1000;
        internal bool m_PlayOnAwake = true;
        internal bool m_Emitting = true;
        internal ParticleSystemMinMaxCurve m_RateOverTime = 10f;
        bool playing, paused;
        float startedAt;

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public bool loop { get => ps.m_Loop; set => ps.m_Loop = value; }
            public float duration { get => ps.m_Duration; set => ps.m_Duration = value; }
            public ParticleSystemStopAction stopAction { get => ps.m_StopAction; set => ps.m_StopAction = value; }
            public float simulationSpeed { get => ps.m_PlaybackSpeed; set => ps.m_PlaybackSpeed = value; }
            public ParticleSystemMinMaxCurve startSize { get => ps.m_StartSize; set => ps.m_StartSize = value; }
            public float startSizeMultiplier { get => ps.m_StartSize.constant; set => ps.m_StartSize = value; }
            public ParticleSystemMinMaxCurve startLifetime { get => ps.m_StartLifetime; set => ps.m_StartLifetime = value; }
            public ParticleSystemMinMaxCurve startSpeed { get => ps.m_StartSpeed; set => ps.m_StartSpeed = value; }
            public ParticleSystemMinMaxCurve startDelay { get => ps.m_StartDelay; set => ps.m_StartDelay = value; }
            public ParticleSystemMinMaxCurve startRotation { get => ps.m_StartRotation; set => ps.m_StartRotation = value; }
            public ParticleSystemMinMaxGradient startColor { get => ps.m_StartColor; set => ps.m_StartColor = value; }
            public ParticleSystemSimulationSpace simulationSpace { get => ps.m_SimulationSpace; set => ps.m_SimulationSpace = value; }
            public ParticleSystemScalingMode scalingMode { get => ps.m_ScalingMode; set => ps.m_ScalingMode = value; }
            public int maxParticles { get => ps.m_MaxParticles; set => ps.m_MaxParticles = value; }
            public bool playOnAwake { get => ps.m_PlayOnAwake; set => ps.m_PlayOnAwake = value; }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get => ps.m_Emitting; set => ps.m_Emitting = value; }
            public ParticleSystemMinMaxCurve rateOverTime { get => ps.m_RateOverTime; set => ps.m_RateOverTime = value; }
            public float rateOverTimeMultiplier { get => ps.m_RateOverTime.constant; set => ps.m_RateOverTime = value; }
        }

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);

        public bool isPlaying { get { Check(); return playing && !paused; } }
        public bool isPaused => paused;
        public bool isStopped { get { Check(); return !playing; } }
        public bool isEmitting => isPlaying && m_Emitting;
        public bool IsAlive() => IsAlive(true);
        public bool IsAlive(bool withChildren) => isPlaying;
        public int particleCount => isPlaying ? 1 : 0;
        public float time => playing ? (Time.time - startedAt) * m_PlaybackSpeed : 0f;

        void Check()
        {
            if (playing && !paused && !m_Loop && (Time.time - startedAt) * m_PlaybackSpeed >= m_Duration + m_StartLifetime.constant)
            {
                playing = false;
                switch (m_StopAction)
                {
                    case ParticleSystemStopAction.Disable: gameObject.SetActive(false); break;
                    case ParticleSystemStopAction.Destroy: Destroy(gameObject); break;
                    case ParticleSystemStopAction.Callback: gameObject.SendMessage("OnParticleSystemStopped", SendMessageOptions.DontRequireReceiver); break;
                }
            }
        }

        ParticleSystem[] Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            foreach (var p in Systems(withChildren))
            {
                if (!p.paused || !p.playing) p.startedAt = Time.time;
                p.playing = true;
                p.paused = false;
                // a system that is not looping ends by itself and then does its stop action
                var sys = p;
                if (!sys.m_Loop) ModuleTicker.Add(() => { if (!sys) return true; sys.Check(); return !sys.playing; });
            }
        }
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) { foreach (var p in Systems(withChildren)) p.paused = true; }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) => Stop(withChildren, ParticleSystemStopBehavior.StopEmitting);
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) { foreach (var p in Systems(withChildren)) { p.playing = false; p.paused = false; } }
        public void Clear() => Clear(true);
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
        public void Simulate(float t, bool withChildren) { }
        public void Simulate(float t, bool withChildren, bool restart) { }
        public void Emit(int count) { }
    }

    public enum ShadowQuality { Disable = 0, HardOnly = 1, All = 2 }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
        public static int antiAliasing;
        public static int pixelLightCount = 4;
        public static float shadowDistance = 150f;
        public static ShadowQuality shadows = ShadowQuality.All;
        public static float lodBias = 1f;
        public static int maximumLODLevel;
        public static int masterTextureLimit;
        public static AnisotropicFiltering anisotropicFiltering;
        public static bool softParticles;
        public static int skinWeights = 4;
        public static string[] names => new[] { "Low", "Medium", "High" };
        static int level = 2;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = index;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
    }

    public enum AnisotropicFiltering { Disable = 0, Enable = 1, ForceEnable = 2 }
    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor = Color.gray;
        public static FogMode fogMode = FogMode.ExponentialSquared;
        public static float fogDensity = 0.01f, fogStartDistance, fogEndDistance = 300f;
        public static Color ambientLight = Color.gray, ambientSkyColor = Color.gray, ambientEquatorColor = Color.gray, ambientGroundColor = Color.gray;
        public static float ambientIntensity = 1f;
        public static Rendering.AmbientMode ambientMode;
        public static Material skybox;
        public static Light sun;
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
    public enum ReflectionProbeUsage { Off = 0, BlendProbes = 1, BlendProbesAndSkybox = 2, Simple = 3 }
    public enum LightProbeUsage { Off = 0, BlendProbes = 1, UseProxyVolume = 2 }
    public enum IndexFormat { UInt16 = 0, UInt32 = 1 }
    public enum AmbientMode { Skybox = 0, Trilight = 1, Flat = 3, Custom = 4 }
    public enum BlendMode { Zero = 0, One = 1, DstColor = 2, SrcColor = 3, OneMinusDstColor = 4, SrcAlpha = 5, OneMinusSrcColor = 6, DstAlpha = 7, OneMinusDstAlpha = 8, SrcAlphaSaturate = 9, OneMinusSrcAlpha = 10 }
    public enum CompareFunction { Disabled = 0, Never = 1, Less = 2, Equal = 3, LessEqual = 4, Greater = 5, NotEqual = 6, GreaterEqual = 7, Always = 8 }
}
