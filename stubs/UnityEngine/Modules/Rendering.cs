// Stand-in for UnityEngine (renderers, materials, shaders, meshes, lights, lines, particles, fonts: values are kept, nothing is drawn): written from the callers in src/.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Materials keep their properties in per-kind dictionaries keyed by name and copy them
    /// wholesale when cloned. Renderers share a material array, copy it on write, and swap in
    /// per-renderer copies on the first read of material or materials. Meshes keep vertices and one
    /// triangle list per submesh, from which triangles, bounds and combined meshes are derived.
    /// </summary>
    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            lock (found)
            {
                // Any non-empty name yields a shader, cached per name, whereas Unity returns null
                // for a shader it cannot find.
                if (!found.TryGetValue(name, out var s) || !s) found[name] = s = new Shader { name = name };
                return s;
            }
        }
        internal static string IDToName(int id)
        {
            lock (ids) foreach (var kv in ids) if (kv.Value == id) return kv.Key;
            return "#" + id;
        }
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

        public Shader shader { get => m_Shader; set => m_Shader = value; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        static string N(int id) => Shader.IDToName(id);

        // the stand-in shader has every property
        public bool HasProperty(string name) => true;

        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : (name == "_Color" ? Color.white : new Color(0, 0, 0, 0));
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var f) ? f : 0f;
        public void SetInt(string name, int value) => floats[name] = value;
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out var t) ? t : null;
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;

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
    }

    public class Renderer : Component
    {
        bool m_Enabled = true;
        Material[] m_SharedMaterials = new Material[0];
        bool instanced;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }

        // a renderer made without an asset behind it gets one blank material
        void EnsureMaterial()
        {
            // Unity instead returns null from sharedMaterial and material on a renderer that has
            // no materials.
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
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        readonly Dictionary<int, float> blendWeights = new Dictionary<int, float>();
        Mesh m_Mesh;
        // a renderer made without an asset behind it gets a blank mesh
        public Mesh sharedMesh { get => m_Mesh ??= new Mesh(); set => m_Mesh = value; }
        public Transform[] bones = new Transform[0];
        public bool updateWhenOffscreen;

        public float GetBlendShapeWeight(int index) => blendWeights.TryGetValue(index, out var w) ? w : 0f;
        public void SetBlendShapeWeight(int index, float value) => blendWeights[index] = value;
    }

    public struct BoneWeight
    {
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }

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
        public Color[] colors = new Color[0];
        public BoneWeight[] boneWeights = new BoneWeight[0];
        public Matrix4x4[] bindposes = new Matrix4x4[0];

        public Mesh() { }

        public Vector3[] vertices { get => (Vector3[])m_Vertices.Clone(); set => m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
        public Color32[] colors32
        {
            get { var r = new Color32[colors.Length]; for (int i = 0; i < r.Length; i++) r[i] = colors[i]; return r; }
            set { colors = new Color[value?.Length ?? 0]; for (int i = 0; i < colors.Length; i++) colors[i] = value[i]; }
        }
        public int[] triangles
        {
            get { var all = new List<int>(); foreach (var s in m_SubMeshes) all.AddRange(s); return all.ToArray(); }
            // Bounds stay as they were, whereas Unity recalculates them when triangles are
            // assigned.
            set { m_SubMeshes = new List<int[]> { value ?? new int[0] }; }
        }
        public int subMeshCount
        {
            get => m_SubMeshes.Count;
            set { while (m_SubMeshes.Count < value) m_SubMeshes.Add(new int[0]); if (value >= 0 && m_SubMeshes.Count > value) m_SubMeshes.RemoveRange(value, m_SubMeshes.Count - value); }
        }
        public Bounds bounds { get => m_Bounds; set => m_Bounds = value; }
        public int blendShapeCount => m_BlendShapes.Count;
        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { m_Bounds = default; return; }
            Vector3 lo = m_Vertices[0], hi = m_Vertices[0];
            foreach (var v in m_Vertices) { lo = Vector3.Min(lo, v); hi = Vector3.Max(hi, v); }
            m_Bounds = new Bounds((lo + hi) * 0.5f, hi - lo);
        }
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            var verts = new List<Vector3>();
            var norms = new List<Vector3>();
            var uvs = new List<Vector2>();
            var subs = new List<int[]>();
            var merged = new List<int>();
            // Only positions, normals, uv and triangles are combined, and tangents, colors and uv2
            // keep whatever this mesh held, whereas Unity combines those as well.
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

    public class Light : Behaviour
    {
    }

    public enum LineAlignment { TransformZ = 1}
    public enum LineTextureMode { Stretch = 0}

    public class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[0];
        public LineAlignment alignment;
        public LineTextureMode textureMode;
        public bool useWorldSpace = true;
        public float startWidth = 1f, endWidth = 1f;

        public int positionCount
        {
            get => m_Positions.Length;
            set { var p = new Vector3[Math.Max(0, value)]; Array.Copy(m_Positions, p, Math.Min(p.Length, m_Positions.Length)); m_Positions = p; }
        }
        public void SetPositions(Vector3[] positions)
        {
            if (positions == null) return;
            if (positions.Length > m_Positions.Length) positions = positions[..m_Positions.Length];
            Array.Copy(positions, m_Positions, positions.Length);
        }
    }

    public class Font : Object
    {
        public Font() { }
    }

    public enum ParticleSystemStopAction { Callback = 3 }
    public enum ParticleSystemStopBehavior { StopEmitting = 1 }

    // no simulation: isPlaying follows Play/Stop; a system that is not looping stops after its duration, raising the stop action
    public class ParticleSystem : Component
    {
        internal bool m_Loop = true;
        internal ParticleSystemStopAction m_StopAction;
        internal bool m_Emitting = true;

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public bool loop { get => ps.m_Loop; set => ps.m_Loop = value; }
            public ParticleSystemStopAction stopAction { get => ps.m_StopAction; set => ps.m_StopAction = value; }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get => ps.m_Emitting; set => ps.m_Emitting = value; }
        }

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) => Stop(withChildren, ParticleSystemStopBehavior.StopEmitting);
        /// <summary>
        /// This changes no state, whereas Unity stops the system emitting.
        /// </summary>
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) { }
    }
}
