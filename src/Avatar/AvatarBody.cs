/*
 * Builds and re-dresses a skinned character on a shared skeleton GameObject from per-slot part
 * data (head, hand, torso, leg, foot, sock). Each part's bones are remapped by name onto the
 * skeleton. Non-head parts are then either kept as separate renderers or merged into one
 * SkinnedMeshRenderer on the skeleton, with an optional texture atlas and a single material. The
 * head is always handled as its own part and is built only while no head exists. A default part
 * list fills any slot a replacement list leaves out. A remembered "last" list lets Restore bring
 * back the most recent outfit on top of those defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using JetBrains.Annotations;
using XLua;

namespace Avatar
{
    [Hotfix]
    public class AvatarBody : AvatarBase
    {
        /// <summary>
        /// Name of the root bone looked up directly under the skeleton when extend nodes are
        /// gathered. Parts have their own copy of this bone renamed, so name lookups stop matching
        /// it.
        /// </summary>
        private const string DefaultSkeletonName = "Bip001";

        /// <summary>
        /// 当前显示的部件列表
        /// </summary>
        public List<PartResData> BasicPartList
        {
            get { return _basicPartList; }
            set { _basicPartList = value; }
        }

        public string Name;

        private readonly GameObject _skeleton;

        private BodyPartObject _headBodyPart;
        private BodyPartObject _handBodyPart;
        private BodyPartObject _torsoBodyPart;
        private BodyPartObject _legBodyPart;
        private BodyPartObject _footBodyPart;
        private BodyPartObject _legSockBodyPart;

        /// <summary>
        /// Default parts, one per slot; their order decides the order in which parts are built and
        /// combined.
        /// </summary>
        private List<PartResData> _basicPartList;                           //基本部件数据
        /// <summary>
        /// Set only by ReplacePartList when replaceLast is true, and read by Restore; it stays null
        /// until then.
        /// </summary>
        private List<PartResData> _lastPartList;                            //上一个部件数据（恢复使用）

        private bool _combine = true;
        private bool _combineMaterial = true;
        /// <summary>
        /// Side length and maximum size of the packed atlas. The first constructor lowers it to 512
        /// and the second to 256 for the Player layer.
        /// </summary>
        private int _combineTextureSize = 1024;

        private bool _cloneLow;                                             //合并基础部分（用于头部）

        private AvatarLayer _layer; // 所属层级。PostProcessing or Player
        private AvatarGender _gender; // 性别，男、女、儿童、等特定男性娃娃。

        /// <summary>
        /// Only hand, torso and leg are required; head, foot and sock may be missing and the body
        /// still counts as complete.
        /// </summary>
        public bool isPerfect
        {
            get { return _legBodyPart != null && _torsoBodyPart != null && _handBodyPart != null; }
        }

        // 是否合并材质
        public bool CombineMaterial
        {
            get { return _combineMaterial; }
        }

        // 是否合并网格
        public bool Combine
        {
            get { return _combine; }
        }

        // 骨骼上的动画组件
        public Animator BodyAnimator
        {
            // Looks the component up again on every access, and yields null when no skeleton was
            // given.
            get
            {
                if (_skeleton == null)
                {
                    return null;
                }
                return _skeleton.GetComponent<Animator>();
            }
        }

        // 骨骼
        public GameObject Skeleton
        {
            get { return _skeleton; }
        }

        // 头部对象
        public GameObject HeadObject
        {
            // Unity's object-to-bool conversion treats both a missing head part and a destroyed
            // GameObject as false, so either case returns null.
            get
            {
                if (!_headBodyPart?.Part)
                {
                    return null;
                }
                return _headBodyPart?.Part;
            }
        }

        // 当前属于服装类型的部件
        public List<BodyPartObject> ClothesList
        {
            // Builds a new list on each call, in the fixed slot order head, hand, torso, leg,
            // foot, sock, keeping only slots that exist and report a clothes type.
            get
            {
                var result = new List<BodyPartObject>();

                if (_headBodyPart.IsNotNull() && _headBodyPart.IsClothesType())
                {
                    result.Add(_headBodyPart);
                }

                if (_handBodyPart.IsNotNull() && _handBodyPart.IsClothesType())
                {
                    result.Add(_handBodyPart);
                }

                if (_torsoBodyPart.IsNotNull() && _torsoBodyPart.IsClothesType())
                {
                    result.Add(_torsoBodyPart);
                }

                if (_legBodyPart.IsNotNull() && _legBodyPart.IsClothesType())
                {
                    result.Add(_legBodyPart);
                }

                if (_footBodyPart.IsNotNull() && _footBodyPart.IsClothesType())
                {
                    result.Add(_footBodyPart);
                }

                if (_legSockBodyPart.IsNotNull() && _legSockBodyPart.IsClothesType())
                {
                    result.Add(_legSockBodyPart);
                }

                return result;
            }
        }

        /// <summary>
        /// 构造体素
        /// </summary>
        /// <param name="skeleton">骨骼</param>
        /// <param name="basicPartList">基础部件数据</param>
        /// <param name="gender">性别</param>
        /// <param name="combineMaterial">是否合并材质</param>
        /// <param name="layer">层级</param>
        public AvatarBody(GameObject skeleton, [NotNull] List<PartResData> basicPartList, AvatarGender gender, bool combineMaterial, bool combineMesh = true, AvatarLayer layer = AvatarLayer.PostProcessing)
        {
            // Unlike the second constructor, this one builds the whole body at once from the
            // default list.
            _layer = layer;
            _gender = gender;
            _combineMaterial = combineMaterial;
            _combine = combineMesh;
            _skeleton = skeleton;
            _basicPartList = basicPartList;

            // The Player layer packs into a smaller 512 atlas; other layers keep 1024.
            if (_layer == AvatarLayer.Player)
            {
                _combineTextureSize = 512;
            }

            // The combine flag chosen here also decides how every later ReplacePartList and
            // Restore rebuilds the body.
            if (_combine)
            {
                InstantiateBodyCombine(_basicPartList);
            }
            else
            {
                InstantiateBody(_basicPartList);
            }
        }

        /// <summary>
        /// 头部合并骨骼构造体素
        /// </summary>
        /// <param name="skeleton">骨骼</param>
        /// <param name="basicPartList">基础部件数据</param>
        /// <param name="combineMaterial">是否合并材质</param>
        /// <param name="layer">层级</param>
        public AvatarBody(GameObject skeleton, [NotNull] List<PartResData> basicPartList, AvatarGender gender, bool combineMaterial, bool combineMesh, bool cloneLow, AvatarLayer layer = AvatarLayer.PostProcessing)
        {
            // This constructor builds no meshes. It only wraps the default head data, so the body
            // appears only after a later ReplacePartList or Restore call.
            _layer = layer;
            _gender = gender;
            _combineMaterial = combineMaterial;
            _combine = combineMesh;
            _skeleton = skeleton;
            _basicPartList = basicPartList;
            _cloneLow = cloneLow;

            // The Player layer atlas here is 256, smaller than the 512 used by the other
            // constructor.
            if (_layer == AvatarLayer.Player)
            {
                _combineTextureSize = 256;
            }

            // Only the first head entry is used. Because _headBodyPart is then non-null,
            // ResolveEquipPart will skip head entries later on.
            PartResData headData = basicPartList.Find(data => data.PartType == AvatarPartType.Head);//获取基础部件头部
            if (headData != null)
            {
                // The second argument true is the same flag InstantiatePart passes for cached
                // heads.
                _headBodyPart = new BodyPartObject(headData, true);
            }
        }

        /// <summary>
        /// 换装主入口
        /// </summary>
        /// <param name="partList">待换装的自定义装扮部件</param>
        /// <param name="replaceLast">待换装的自定义装扮部件加入到恢复列表</param>
        public void ReplacePartList(List<PartResData> partList, bool replaceLast = false)
        {
            if (partList == null)
            {
                return;
            }

            // Remembers this list for Restore before building, so it is kept even if building
            // below throws.
            if (replaceLast)
            {
                _lastPartList = partList;
            }

            // Only UnityException is caught and logged; other exception types propagate. The
            // finally block still unloads unused assets in either case.
            try
            {
                if (_combine)
                {
                    ReplaceAndCombinePartList(partList);
                }
                else
                {
                    if (partList.IsNull())
                    {
                        return;
                    }

                    // Fills every default slot, so parts the caller omitted are rebuilt from the
                    // defaults, not left as they were.
                    partList = AutoCompletePartList(partList);

                    foreach (var data in partList)
                    {
                        ResolveEquipPart(data);
                    }
                }
            }
            catch (UnityException e)
            {
                Debug.LogError(e.Message);
            }
            finally
            {
                // Runs after every attempt, successful or not, so assets of released parts can be
                // freed.
                Resources.UnloadUnusedAssets();
            }
        }

        /// <summary>
        /// 自动补全未提供部件
        /// </summary>
        /// <param name="partList"></param>
        /// <returns></returns>
        private List<PartResData> AutoCompletePartList(List<PartResData> partList)
        {
            // The result always has exactly one entry per default part, in default order. Example:
            // defaults [Head A, Torso B, Leg C] with input [Leg X, Hat Y] gives [Head A, Torso B,
            // Leg X]. Y is dropped because no default shares its type, and with duplicate types
            // Find takes the first.
            List<PartResData> result = new List<PartResData>();

            foreach (var lastPart in _basicPartList)
            {
                PartResData newPart = partList.Find(item => item.PartType == lastPart.PartType);
                result.Add(newPart ?? lastPart);
            }
            return result;
        }

        /// <summary>
        /// 替换部件（自动拼接部件)
        /// </summary>
        /// <param name="partList"></param>
        private void ReplaceAndCombinePartList(List<PartResData> partList)
        {
            if (partList.IsNull())
            {
                return;
            }

            // The combined mesh is rebuilt from scratch, so every slot must be present;
            // AutoCompletePartList supplies the missing ones.
            InstantiateBodyCombine(AutoCompletePartList(partList));
        }

        /// <summary>
        /// 恢复默认装扮
        /// </summary>
        public BodyPartObject Restore(List<AvatarPartType> excludeList = null)
        {
            // Returns the head part after rebuilding; it is null if no head was ever built.
            List<PartResData> finalList;
            if (_lastPartList != null && _lastPartList.Count > 0)
            {
                // Overlays the last outfit on the defaults slot by slot in default order. Example:
                // defaults [Head A, Torso B, Leg C] and last [Torso X] give [Head A, Torso X, Leg
                // C]. A last part whose type has no default slot is ignored.
                finalList = new List<PartResData>();

                foreach (var basicPart in _basicPartList)
                {
                    bool isReplace = false;
                    foreach (var lastPart in _lastPartList)
                    {
                        if (basicPart.PartType == lastPart.PartType)
                        {
                            finalList.Add(lastPart);
                            isReplace = true;
                            break;
                        }
                    }

                    if (!isReplace)
                    {
                        finalList.Add(basicPart);
                    }
                }
            }
            else
            {
                // With no remembered outfit, the defaults list itself is rebuilt, without a copy.
                finalList = _basicPartList;
            }

            // Head entries are still skipped while _headBodyPart exists, so excludeList is not
            // read and the head is not rebuilt here.
            if (_combine)
            {
                InstantiateBodyCombine(finalList);
            }
            else
            {
                InstantiateBody(finalList);
            }
            return _headBodyPart;
        }

        #region 卸载

        /// <summary>
        /// 卸载avatarbody
        /// </summary>
        public override void Release()
        {
            // Destroys the skeleton first and immediately; each part is then released through its
            // own Release and its field cleared, so a second call does nothing for those parts.
            if (_skeleton)
            {
                GameObject.DestroyImmediate(_skeleton);
            }

            if (_headBodyPart != null)
            {
                _headBodyPart.Release();
                _headBodyPart = null;
            }

            if (_handBodyPart != null)
            {
                _handBodyPart.Release();
                _handBodyPart = null;
            }

            if (_torsoBodyPart != null)
            {
                _torsoBodyPart.Release();
                _torsoBodyPart = null;
            }

            if (_legBodyPart != null)
            {
                _legBodyPart.Release();
                _legBodyPart = null;
            }

            if (_footBodyPart != null)
            {
                _footBodyPart.Release();
                _footBodyPart = null;
            }

            if (_legSockBodyPart != null)
            {
                _legSockBodyPart.Release();
                _legSockBodyPart = null;
            }

            Resources.UnloadUnusedAssets();
        }

        #endregion

        #region 公有API

        /// <summary>
        /// Searches the whole skeleton hierarchy by exact, case-sensitive name; the skeleton must
        /// exist.
        /// </summary>
        public Transform GetBone(string bone = "Bip001 Head")
        {
            return TransformExtension.FindChildRecursion(_skeleton.transform, bone, StringComparison.Ordinal);
        }

        #endregion

        #region 加载和替换

        /// <summary>
        /// 实例化骨架部件
        /// </summary>
        /// <param name="dataList"></param>
        private void InstantiateBody(List<PartResData> dataList)
        {
            // Each entry is resolved on its own, so a part replaces only its own slot; head
            // entries are skipped while a head exists.
            if (dataList == null)
            {
                return;
            }

            foreach (var data in dataList)
            {
                ResolveEquipPart(data);
            }
        }

        /// <summary>
        /// 删除特定名称的材质
        /// </summary>
        public void RemoveMaterialByName(string materialName)
        {
            // Covers every renderer under the skeleton, including the combined one and renderers
            // of parts that are still attached.
            foreach (var skr in _skeleton.GetComponentsInChildren<SkinnedMeshRenderer>())
            {
                // Keeps materials whose lowercased name does not contain materialName, in their
                // original order.
                List<Material> keepMats = new List<Material>();
                foreach (var mat in skr.materials)
                {
                    // 不是特定名称，保留
                    if (!mat.name.ToLower().Contains(materialName))
                    {
                        keepMats.Add(mat);
                    }
                }
                skr.sharedMaterials = keepMats.ToArray();
            }

            foreach (var mr in _skeleton.GetComponentsInChildren<MeshRenderer>())
            {
                List<Material> keepMats = new List<Material>();
                foreach (var mat in mr.materials)
                {
                    // 不是特定名称，保留
                    if (!mat.name.ToLower().Contains(materialName))
                    {
                        keepMats.Add(mat);
                    }
                }
                mr.materials = keepMats.ToArray();
            }

            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// 皮肤增加部件材质
        /// </summary>
        /// <param name="path"></param>
        public void AppendSkinPartMaterial(string path)
        {
            // Appends to the skeleton's combined renderer and to renderers under the head, eye and
            // hair parents.
            AppendMaterial(path, new List<AvatarHeadType>() { AvatarHeadType.Head, AvatarHeadType.Leye, AvatarHeadType.Reye, AvatarHeadType.Hair });
        }

        /// <summary>
        /// 部件增加部件材质
        /// </summary>
        /// <param name="path"></param>
        /// <param name="types"></param>
        public void AppendMaterial(string path, List<AvatarHeadType> types = null)
        {
            // The material is loaded once and the same instance is appended to every matching
            // renderer.
            var material = ResLoader.Load<Material>(path, false);

            var skrs = _skeleton.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (var skr in skrs)
            {
                var lower = skr.name.ToLower();

                // A renderer whose lowercased name contains the Skeleton part type's name always
                // gets the material, whatever types holds.
                if (lower.Contains(AvatarPartType.Skeleton.ToString().ToLower()))
                {
                    AppendMaterial(material, skr);
                }
                else if (types != null)
                {
                    // Otherwise the renderer's parent name must contain the lowercased type name.
                    // The parent name is not lowercased, so it has to be lowercase already to
                    // match.
                    foreach (var type in types)
                    {
                        var typeStr = type.ToString().ToLower();
                        if (skr.transform.parent.name.Contains(typeStr))
                        {
                            AppendMaterial(material, skr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Grows the material array by one and puts the new material last. Example: a renderer with
        /// 2 materials ends with 3, and the added one is index 2.
        /// </summary>
        private void AppendMaterial(Material material, SkinnedMeshRenderer skr)
        {
            var materials = new Material[skr.materials.Length + 1];

            var current = skr.materials;
            for (var i = 0; i < current.Length; i++)
            {
                materials[i] = current[i];
            }

            materials[skr.materials.Length] = material;
            skr.sharedMaterials = materials;
        }

        /// <summary>
        /// 换合批部件，
        /// </summary>
        /// <param name="dataList"></param>
        private void InstantiateBodyCombine(List<PartResData> dataList)
        {
            // Needs the skeleton, since the merged renderer lives on it; with no skeleton nothing
            // is built or released.
            if (dataList == null || _skeleton == null)
            {
                return;
            }

            var combinesInstances = new List<CombineInstance>();
            var materials = new List<Material>();
            var bones = new List<Transform>();
            var textures = new List<Texture2D>();
            PartResData headData = null;

            // Head entries are only remembered here and built after the merge, so the head never
            // becomes part of the combined mesh.
            foreach (var data in dataList)
            {
                if (data.PartType == AvatarPartType.Head)
                {
                    headData = data;
                }
                else
                {
                    if (data.Part == null)
                    {
                        Debug.LogError("BodyPart is Null From AB?");
                        break;
                    }
                    // Each slot helper releases the slot's previous part, then appends that part's
                    // materials, combine instances and bones to the shared lists in the same
                    // order. Types not listed here are ignored.
                    switch (data.PartType)
                    {
                        case AvatarPartType.Hand:
                            InstantiatePartCombine(data, ref _handBodyPart, ref materials, ref bones, ref combinesInstances);
                            break;
                        case AvatarPartType.Torso:
                            InstantiatePartCombine(data, ref _torsoBodyPart, ref materials, ref bones, ref combinesInstances);
                            break;
                        case AvatarPartType.Leg:
                            InstantiatePartCombine(data, ref _legBodyPart, ref materials, ref bones, ref combinesInstances);
                            break;
                        case AvatarPartType.Foot:
                            InstantiatePartCombine(data, ref _footBodyPart, ref materials, ref bones, ref combinesInstances);
                            break;
                        case AvatarPartType.Sock:
                            InstantiatePartCombine(data, ref _legSockBodyPart, ref materials, ref bones, ref combinesInstances);
                            break;
                    }
                }
            }
            // Stays null when materials are not merged, in which case the collected material list
            // is used as is.
            Material material = null;
            var combines = combinesInstances.ToArray();
            if (_combineMaterial)
            {
                // The Player layer uses a fresh copy of a fixed resource material; other layers
                // clone the shader and properties of the first collected material.
                if (_layer == AvatarLayer.Player)
                {
                    material = UnityEngine.Object.Instantiate(Resources.Load<Material>("Material/Game/Avatar/B_body_clothes_mat-01_game"));
                }
                else
                {
                    material = new Material(materials[0].shader);
                    material.CopyPropertiesFromMaterial(materials[0]);
                }

                // Only materials whose main texture is a Texture2D contribute an atlas entry, so
                // textures can end up with fewer entries than there are meshes.
                foreach (var mat in materials)
                {
                    var source = mat.mainTexture as Texture2D;
                    if (source == null)
                    {
                        continue;
                    }
                    Texture2D t = new Texture2D(source.width, source.height, TextureFormat.ARGB32, false);
                    t.SetPixels(source.GetPixels(0, 0, source.width, source.height));
                    t.Apply();
                    textures.Add(source);
                }
                // Point filtering keeps neighbouring atlas tiles from blending, since PackTextures
                // is called with no padding.
                var canvas = new Texture2D(_combineTextureSize, _combineTextureSize, TextureFormat.ARGB32, false) { filterMode = FilterMode.Point };
                // PackTextures returns one normalized rectangle per input texture, in input order,
                // and limits the atlas to _combineTextureSize.
                var uvs = canvas.PackTextures(textures.ToArray(), 0, _combineTextureSize);
                material.SetTexture("_MainTex", canvas);

                // Mesh i is paired with rectangle i by index. Meshes past the end of the rectangle
                // list keep their original mesh and UVs.
                for (var i = 0; i < combines.Length; i++)
                {
                    var combine = combines[i];
                    // Works on a copy, so the UV rewrite below does not change the mesh asset
                    // shared by the part's renderer.
                    var mesh = CreateMeshWithMesh(combine.mesh);
                    var uv = new Vector2[mesh.uv.Length];

                    if (i < uvs.Length)
                    {
                        var uvRect = uvs[i];
                        for (var j = 0; j < uv.Length; j++)
                        {
                            // Maps each UV into its tile as rect origin plus UV times rect size.
                            // Example: rect (0.5, 0, 0.5, 0.5) and UV (0.2, 0.4) give (0.6, 0.2).
                            uv[j].x = uvRect.x + (mesh.uv[j].x * uvRect.width);
                            uv[j].y = uvRect.y + (mesh.uv[j].y * uvRect.height);
                        }

                        mesh.uv = uv;
                        combines[i].mesh = mesh;
                    }
                }
            }

            // The previous combined renderer is destroyed and a new one added, so no mesh, bones
            // or materials from the last outfit remain.
            var smr = _skeleton.GetComponent<SkinnedMeshRenderer>();
            if (smr != null)
            {
                GameObject.DestroyImmediate(smr);
            }
            smr = _skeleton.AddComponent<SkinnedMeshRenderer>();
            smr.sharedMesh = new Mesh();
            // With merged materials every instance goes into one submesh; otherwise each instance
            // keeps its own submesh and pairs by index with the materials list. The false argument
            // means the instance transforms are not applied.
            smr.sharedMesh.CombineMeshes(combines, _combineMaterial, false);

            // The bone array is the per-part bone arrays joined in combine order.
            smr.bones = bones.ToArray();
            if (_combineMaterial)
            {
                smr.material = material;
            }
            else
            {
                smr.materials = materials.ToArray();
            }

            // The head is built separately only while none exists, so a later Restore or
            // replacement never rebuilds an existing head.
            if (headData != null && _headBodyPart == null)  //头部和其它部分独立为基础部件
            {
                ResolveEquipPart(headData);
            }
        }

        /// <summary>
        /// 合批新mesh,防止复用实例之前的mesh
        /// </summary>
        /// <param name="mesh"></param>
        /// <returns></returns>
        private Mesh CreateMeshWithMesh(Mesh mesh)
        {
            // Copies mesh data field by field into a new Mesh, giving callers an independent mesh
            // with the same vertices, UVs, skin data and triangles.
            Mesh newMesh = new Mesh(); ;
            newMesh.vertices = mesh.vertices;
            newMesh.name = mesh.name;
            newMesh.uv = mesh.uv;
            newMesh.uv2 = mesh.uv2;
            newMesh.uv2 = mesh.uv2;
            newMesh.bindposes = mesh.bindposes;
            newMesh.boneWeights = mesh.boneWeights;
            newMesh.bounds = mesh.bounds;
            newMesh.colors = mesh.colors;
            newMesh.colors32 = mesh.colors32;
            newMesh.normals = mesh.normals;
            // Set before triangles are assigned; the triangles setter then fills the mesh as a
            // single index list.
            newMesh.subMeshCount = mesh.subMeshCount;
            newMesh.tangents = mesh.tangents;
            newMesh.triangles = mesh.triangles;
            return newMesh;
        }

        /// <summary>
        /// Maps a part to its slot field and rebuilds that slot; types with no case, and a head
        /// when one already exists, do nothing.
        /// </summary>
        private void ResolveEquipPart(PartResData part)
        {
            switch (part.PartType)
            {
                case AvatarPartType.Head:
                    if (_headBodyPart == null)
                    {
                        // 缓存配置并启用
                        if (Singleton<AvatarBodyCache>.Instance.ContainsCache(_gender) && _layer == AvatarLayer.PostProcessing)
                        {
                            // Overwrites the Part of the caller's data object with an instance
                            // from the gender cache, but only on the PostProcessing layer.
                            part.Part = Singleton<AvatarBodyCache>.Instance.InstantiateCache(_gender, _skeleton, _layer);
                            // The true flag is passed only for cached heads, whose object came
                            // from the cache above.
                            InstantiatePart(part, ref _headBodyPart, true);
                        }
                        else
                        {
                            InstantiatePart(part, ref _headBodyPart);
                        }
                        return;
                    }
                    break;

                case AvatarPartType.Hand:
                    InstantiatePart(part, ref _handBodyPart);
                    return;

                case AvatarPartType.Torso:
                    InstantiatePart(part, ref _torsoBodyPart);
                    return;

                case AvatarPartType.Leg:
                    InstantiatePart(part, ref _legBodyPart);
                    return;

                case AvatarPartType.Foot:
                    InstantiatePart(part, ref _footBodyPart);
                    return;

                case AvatarPartType.Sock:
                    InstantiatePart(part, ref _legSockBodyPart);
                    return;
            }
        }

        /// <summary>
        /// The ref slot is replaced here, so the caller's field always ends up with the new part or
        /// with null.
        /// </summary>
        private void InstantiatePartCombine(PartResData resData, ref BodyPartObject lastBodyPart, ref List<Material> materials, ref List<Transform> bones,
            ref List<CombineInstance> combineInstances)
        {
            if (lastBodyPart != null)
            {
                lastBodyPart.Release();
            }
            lastBodyPart = new BodyPartObject(resData);

            FunctionUtil.Reset(lastBodyPart.Part, _skeleton, resData.Name);
            FunctionUtil.ResetLayer(lastBodyPart.Part, _layer);

            var skrs = lastBodyPart.Part.GetComponentsInChildren<SkinnedMeshRenderer>();
            // A part with no skinned renderers is released and its slot left null, adding nothing
            // to the combine lists.
            if (skrs == null || skrs.Length == 0)
            {
                if (lastBodyPart != null)
                {
                    lastBodyPart.Release();
                }
                lastBodyPart = null;

                return;
            }

            foreach (var skr in skrs)
            {
                // Adds every material of each renderer, so a renderer with several materials adds
                // more materials than combine instances; only submesh 0 of each mesh is combined.
                materials.AddRange(skr.materials);

                var combine = new CombineInstance();
                combine.mesh = skr.sharedMesh;
                combine.subMeshIndex = 0;
                combine.transform = skr.transform.localToWorldMatrix;
                combineInstances.Add(combine);
            }

            // Clothes parts gather extend nodes against the skeleton's root bone and pass them to
            // AddChildRecursion before the bones are remapped below.
            if (resData.ClothesType != AvatarClothesType.None)
            {
                var extendNodes = FindExtendNodesRecursion(lastBodyPart, _skeleton.transform.Find(DefaultSkeletonName));
                lastBodyPart.ExtendBoneNodes = extendNodes;
                AddChildRecursion(extendNodes);
            }

            foreach (var t in skrs)
            {
                // Remaps each renderer's bones to the skeleton and collects them for the combined
                // renderer; this renderer's own bones are not changed.
                bones.AddRange(ShareSkeletonInstanceWith2(t, _skeleton));
            }

            // Its mesh is now drawn by the combined renderer, so the part object is hidden.
            lastBodyPart.Part.SetActive(false);
            RenameBipName(lastBodyPart.Part.transform);
        }

        /// <summary>
        /// Unlike the combine path, the part stays active and its renderers are rebound to the
        /// skeleton bones in place.
        /// </summary>
        private void InstantiatePart(PartResData resData, ref BodyPartObject lastBodyPart, bool notInstant = false)
        {
            if (lastBodyPart != null)
            {
                lastBodyPart.Release();
            }
            lastBodyPart = null;

            lastBodyPart = notInstant ? new BodyPartObject(resData, true) : new BodyPartObject(resData);

            FunctionUtil.Reset(lastBodyPart.Part, _skeleton, resData.Name);
            FunctionUtil.ResetLayer(lastBodyPart.Part, _layer);

            // Runs before the bone remap, so the name lookup sees the skeleton as this step leaves
            // it; ExtendBoneNodes is null if the part has no renderers.
            if (resData.ClothesType != AvatarClothesType.None)
            {
                var srcFrom = _skeleton.transform.Find(DefaultSkeletonName);
                var extendNodes = FindExtendNodesRecursion(lastBodyPart, srcFrom);
                AddChildRecursion(extendNodes);
                lastBodyPart.ExtendBoneNodes = extendNodes;
            }

            ShareSkeletonInstanceWith(lastBodyPart.Part, _skeleton, resData.PartType);

            RenameBipName(lastBodyPart.Part.transform);
        }

        /// <summary>
        /// Renames only a direct child with the root bone name; a part without one is left
        /// unchanged.
        /// </summary>
        private void RenameBipName(Transform srcFrom)
        {
            var srcBip = srcFrom.Find(DefaultSkeletonName);
            if (srcBip)
            {
                srcBip.name = "Bip001Origin";
            }
        }

        /// <summary>
        /// Returns null when the part has no renderers, and an empty list when no renderer has a
        /// spine bone.
        /// </summary>
        private List<ExtendBoneNode> FindExtendNodesRecursion(BodyPartObject lastBodyPart, Transform parent)
        {
            var allExtendNodes = new List<ExtendBoneNode>();
            var skrs = lastBodyPart.Part.GetComponentsInChildren<SkinnedMeshRenderer>();
            if (skrs == null || skrs.Length == 0)
            {
                return null;
            }

            foreach (var skr in skrs)
            {
                var extendNodes = new List<ExtendBoneNode>();
                // Only the first bone named exactly "Bip001 Spine" in each renderer is used;
                // renderers without one are skipped.
                var bones = skr.bones.Where(data => data.name == "Bip001 Spine").ToArray();
                if (bones.Length == 0)
                {
                    continue;
                }

                // Goes two levels above the spine, for example from "Bip001 Spine" through its
                // parent to the node above, as the start of the part's bone tree.
                var target = bones[0].parent.parent;
                FindBoneNodesRecursion(parent, target, extendNodes);

                if (extendNodes.Count > 0)
                {
                    allExtendNodes.AddRange(extendNodes);
                }
            }

            return allExtendNodes;
        }

        /// <summary>
        /// The part type is not used; each skinned renderer in the part is rebound on its own.
        /// </summary>
        private void ShareSkeletonInstanceWith(GameObject part, GameObject target, AvatarPartType partType)
        {
            var skrList = part.GetComponentsInChildren<SkinnedMeshRenderer>();
            if (skrList == null || skrList.Length == 0)
            {
                return;
            }

            foreach (var skr in skrList)
            {
                ShareSkeletonInstanceWith(skr, target);
            }
        }

        private void ShareSkeletonInstanceWith(SkinnedMeshRenderer partSkin, GameObject target)
        {
            // The new array keeps each bone's index, so the mesh's bone weights still point at the
            // matching slots. Null bones and names not found on the skeleton leave a null entry.
            var allnew = new Transform[partSkin.bones.Length];

            var len = partSkin.bones.GetLength(0);
            for (var i = 0; i < len; i++)
            {
                var t = partSkin.bones[i];
                if (t == null)
                {
                    continue;
                }

                // Looks up the bone by name anywhere under the target, so duplicate names resolve
                // to whichever match the search finds.
                var find = FindChildRecursion(target.transform, t.gameObject.name);
                if (find != null)
                {
                    allnew[i] = find;
                }
            }
            partSkin.bones = allnew;
        }

        /// <summary>
        /// Same name-based, index-preserving remap as above, but the result is returned for the
        /// combined renderer and the part renderer's bones stay as they were.
        /// </summary>
        private Transform[] ShareSkeletonInstanceWith2(SkinnedMeshRenderer partSkin, GameObject target)
        {
            var allNew = new Transform[partSkin.bones.Length];
            var len = partSkin.bones.GetLength(0);
            for (var i = 0; i < len; i++)
            {
                var t = partSkin.bones[i];
                if (t == null)
                {
                    continue;
                }

                var find = FindChildRecursion(target.transform, t.gameObject.name);
                if (find != null)
                {
                    allNew[i] = find;
                }
            }

            return allNew;
        }

        #endregion
    }
}
