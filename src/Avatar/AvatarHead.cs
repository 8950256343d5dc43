/*
 * Controls how an avatar head looks and how its face is shaped in Unity. Makeup and eye textures
 * go onto the materials of the head's SkinnedMeshRenderers, and face-pinch values go onto bones
 * found under a separate skeleton transform. Each path setter picks one of two load strategies
 * from the path, fetches a renderer through a per-instance cache keyed by gender prefix and type,
 * records the item id per face type, and sets one named shader property. Bone adjusters and
 * BoneValue form write and read pairs on the same bone component, and some left-side values are
 * stored negated and read back negated. SetHeadObject, Release and Restore clear the renderer
 * cache, so later lookups search the current head object again.
 */
#region Using Directives

using Avatar.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#endregion

namespace Avatar
{
    /// <summary>
    /// Holds one head object, one skeleton root and a gender. Gender picks the "A_" or "B_"
    /// renderer prefix, the eyelash renderer, the eye renderer names, the lipstick fallback colour
    /// and the Restore defaults.
    /// </summary>
    public class AvatarHead : AvatarBase
    {
        #region Fields

        /// <summary>
        ///     骨骼键集合
        /// </summary>
        private List<string> _boneKeys;

        /// <summary>
        ///     草稿用的map，可以修改，不影响真实数据
        /// </summary>
        private Dictionary<AvatarFaceType, long> _usedIdDict = new Dictionary<AvatarFaceType, long>(
            new AvatarHeadTypeEnumComparer());

        /// <summary>
        ///     skin类型
        /// </summary>
        private readonly Dictionary<SmrType, SkinnedMeshRenderer> _smrs = new Dictionary<SmrType, SkinnedMeshRenderer>();

        /// <summary>
        /// Both strategies are created once in the constructor and chosen per path by
        /// GetLoadStrategyByPath.
        /// </summary>
        private ILoadTextureStrategy _resourceLoadStrategy;
        private ILoadTextureStrategy _fileLoadStrategy;

        /// <summary>
        /// Every bone lookup runs under this root. It is fixed at construction, while the head
        /// object can be swapped later.
        /// </summary>
        private readonly Transform _headSkeleton;
        private GameObject _headObject;
        private AnimatorOverrideController _aoc;
        private AvatarGender _gender;

        /// <summary>
        /// All bone names except the four eye renderer names below are joined to the PreString
        /// prefix before lookup, e.g. "B" + RightEyeBone gives "BA_R_eye".
        /// </summary>
        private const string FaceLengthBone = "B";
        public const string LeftFaceWidthBone = "BA_L_facial";
        public const string RightFaceWidthBone = "BA_R_facial";
        private const string JawBone = "BA_head_B_Jaw";
        private const string EyeBrowBone = "A_eyebrow";
        private const string RightEyeBrowBone = "A_eyebrow_R";
        private const string LeftEyeBrowBone = "A_eyebrow_L";
        private const string NoseBone = "BA_nose";
        private const string RightNoseWidthBone = "BA_nose_03";
        private const string LeftNoseWidthBone = "BA_nose_04";
        private const string MouthBone = "BA_Mouth";
        private const string MouthLipUpBone = "BA_Mouth_Lip_up";
        private const string MouthLipDownBone = "BA_Mouth_Lip_down";
        public const string RightEyeBone = "A_R_eye";
        public const string LeftEyeBone = "A_L_eye";
        private const string RightEyeDownBone = "A_R_eye_down";
        private const string RightEyeUpBone = "A_R_eye_up";
        private const string LeftEyeDownBone = "A_L_eye_down";
        private const string LeftEyeUpBone = "A_L_eye_up";
        /// <summary>
        /// These eye renderer objects are looked up by exact name, with no prefix, and chosen by
        /// gender. The pupil "_Scale" float is read from and written to their first material.
        /// </summary>
        private const string MaleLeftEye = "A_leye_00";
        private const string MaleRightEye = "A_reye_00";
        private const string FemaleLeftEye = "B_leye_00";
        private const string FemaleRightEye = "B_reye_00";

        #endregion

        #region Ctor

        #endregion

        #region Methods

        /// <summary>
        /// Both load strategies are built here, so GetLoadStrategyByPath can return them without
        /// null checks. Gender defaults to Female, which selects the "B_" renderers.
        /// </summary>
        public AvatarHead(GameObject headObject, Transform headSkeleton = null, AvatarGender gender = AvatarGender.Female)
        {
            _headObject = headObject;
            _headSkeleton = headSkeleton;
            this._gender = gender;
            _resourceLoadStrategy = new ResourcesLoadStrategy();
            _fileLoadStrategy = new FileLoadStrategy();
        }

        /// <summary>
        ///     返回所有头部相关的id
        /// </summary>
        /// <returns></returns>
        public Dictionary<AvatarFaceType, long> GetAllUsedIdList()
        {
            // This returns the live dictionary itself, so callers see later updates and clears,
            // and any change they make alters this head's record.
            return _usedIdDict;
        }

        /// <summary>
        ///     为了区分draft和初始化时候的装配行为，设定了一个集合的map
        ///     如果是draft初始化Set系列方法，传进去这个map进行id信息暂存，执行完毕之后清空
        ///     如果是初始化，则用avatarAssetsManager的map
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        private void AddUsedIdToDict(AvatarFaceType type, long id)
        {
            // Removing and then adding overwrites the entry, so each face type keeps one id and
            // the latest call wins. For example, SetBlusher with id 7 and then id 9 leaves Blusher
            // mapped to 9.
            if (_usedIdDict.ContainsKey(type)) _usedIdDict.Remove(type);
            _usedIdDict.Add(type, id);
        }

        /// <summary>
        ///     根据路劲获得对应的加载策略
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        public ILoadTextureStrategy GetLoadStrategyByPath(string dir)
        {
            // A path containing HeadShaderMatData.HeadPath, as an ordinal case-sensitive
            // substring, loads through the resources strategy, and every other path goes to the
            // file strategy. A null dir would throw here, but GetMaterial calls this only after
            // its empty check.
            if (!dir.Contains(HeadShaderMatData.HeadPath))
            {
                return _fileLoadStrategy;
            }
            return _resourceLoadStrategy;
        }

        /// <summary>
        ///     设置头部模型
        /// </summary>
        /// <param name="head">新的头部模型</param>
        public void SetHeadObject(GameObject head)
        {
            // The skeleton root is not replaced here, so the bone adjusters keep working on the
            // transform given at construction.
            _headObject = head;

            // 更换头部模型，之前的skin信息立即清空，否则会出现2个模型享用同样的skin信息
            _smrs?.Clear();

            // 清空头部贴图信息字典
            _usedIdDict?.Clear();
        }

        /// <summary>
        ///     获取头部模型
        /// </summary>
        /// <returns></returns>
        public GameObject GetHeadObject()
        {
            return _headObject;
        }

        /// <summary>
        ///     根据枚举获得skin
        /// </summary>
        /// <param name="smrType"></param>
        /// <returns></returns>
        private SkinnedMeshRenderer GetSmr(SmrType smrType)
        {
            // 已经存在，直接返回
            if (_smrs.ContainsKey(smrType)) return _smrs[smrType];

            // 根据性别不同增加不同的后缀
            var sex = _gender == AvatarGender.Male ? "A_" : "B_";

            // The cache is checked before this null test, so a renderer cached earlier is still
            // returned even after the head object is gone.
            if (_headObject == null)
            {
                return null;
            }

            // Transform.Find with a plain name searches direct children only. The name is the
            // gender prefix plus the enum name, e.g. Male with head_01 looks for "A_head_01", and
            // the renderer may sit on that child or below it.
            var assit = _headObject.transform.Find(sex + smrType);
            if (assit == null)
            {
                return null;
            }

            var smr = assit.GetComponentInChildren<SkinnedMeshRenderer>();

            // 缓存skin
            if (smr != null) _smrs.Add(smrType, smr);
            // A missing renderer is not cached, so the next call searches again.
            return smr;
        }

        /// <summary>
        ///     获得表情动画播放器
        /// </summary>
        /// <returns></returns>
        public Animator GetEmotionAnimator()
        {
            // GetComponentInChildren also checks the head object itself and returns the first
            // Animator it finds.
            return _headObject.transform.GetComponentInChildren<Animator>();
        }


        /// <summary>
        ///     根据路径获得贴图和材质
        /// </summary>
        /// <param name="resPath">资源字符串</param>
        /// <param name="material">材质球对象</param>
        /// <param name="texture">贴图资源</param>
        /// <param name="smrType">smr类型</param>
        /// <param name="materialIndex">贴图系数</param>
        private void GetMaterial(string resPath, out Material material, out Texture texture,
            SmrType smrType = SmrType.head_00, int materialIndex = 0)
        {
            // Both outputs are reset so callers can test the material for null. Texture stays null
            // when resPath is empty, and the calling setters then pass a null texture on to their
            // property.
            material = null;
            texture = null;

            // 获得材质对象
            GetMaterial(out material, smrType, materialIndex);

            // 贴图路径为空,返回
            if (string.IsNullOrEmpty(resPath))
            {
                return;
            }

            // 获得贴图
            texture = GetLoadStrategyByPath(resPath).LoadTexture(resPath);
        }



        /// <summary>
        ///     根据信息获得材质对象
        /// </summary>
        /// <param name="material"></param>
        /// <param name="smrType"></param>
        /// <param name="materialIndex"></param>
        private void GetMaterial(out Material material, SmrType smrType = SmrType.head_00, int materialIndex = 0)
        {
            material = null;
            var smr = GetSmr(smrType);
            // An out-of-range index yields null instead of throwing; for example, a renderer with
            // one material and index 1 gives null. Renderer.materials hands out this renderer's
            // instanced materials rather than the shared ones.
            if (smr == null || smr.materials.Length <= materialIndex) return;
            material = smr.materials[materialIndex];
        }

        /// <summary>
        ///     设置头部的面部纹理
        /// </summary>
        /// <param name="resPath"></param>
        /// <param name="id"></param>
        public void SetHeadFace(string resPath, long id = -1)
        {
            // Only the main texture of head_00 material 0 changes here.
            GetMaterial(resPath, out Material material, out Texture texture, SmrType.head_00, 0);

            if (material == null)
            {
                return;
            }

            // This is read before the assignment, because afterwards the old texture is no longer
            // referenced by the material. Resources.UnloadUnusedAssets then frees assets that
            // nothing references, and it runs only when a texture was actually replaced.
            var needUnload = material.mainTexture != null;

            material.mainTexture = texture;

            if (needUnload)
            {
                // 卸载贴图，后续可能会用到对象池管理
                Resources.UnloadUnusedAssets();
            }
        }

        /// <summary>
        ///     设置安定的睫毛
        /// </summary>
        /// <param name="resPath"></param>
        /// <param name="id"></param>
        public void SetHeadEyeLash(string resPath, long id = -1)
        {
            // The id is recorded before the material lookup, so it is stored even when the
            // renderer is missing and nothing is drawn; the other path setters below share this
            // order. Eyelashes live on head_01 for Male and on head_02 otherwise.
            AddUsedIdToDict(AvatarFaceType.EyeLash, id);
            GetMaterial(resPath, out Material material, out Texture texture, _gender == AvatarGender.Male ? SmrType.head_01 : SmrType.head_02, 0);

            if (material == null)
            {
                return;
            }

            material.SetTextureWithGc("_MainTex", texture);
        }

        /// <summary>
        ///     设置腮红
        /// </summary>
        /// <param name="resPath"></param>
        /// <param name="id"></param>
        public void SetBlusher(string resPath, long id = -1)
        {
            // Records the id, loads the path and writes the blusher slot of head_00 material 0.
            // Its strength is set separately by SetBlusherAlpha.
            AddUsedIdToDict(AvatarFaceType.Blusher, id);
            GetMaterial(resPath, out Material material, out Texture texture, SmrType.head_00, 0);

            if (material == null)
            {
                return;
            }

            material.SetTextureWithGc("_TieTuTex_SaiHong", texture);
        }

        /// <summary>
        ///     设置眼影
        /// </summary>
        /// <param name="resPath"></param>
        /// <param name="id"></param>
        public void SetEyeShadow(string resPath, long id = -1)
        {
            // Eye shadow goes into its own slot of head_00 material 0, and SetEyeShadowAlpha
            // controls its strength.
            AddUsedIdToDict(AvatarFaceType.EyeShadow, id);
            GetMaterial(resPath, out Material material, out Texture texture, SmrType.head_00, 0);

            if (material == null)
            {
                return;
            }

            material.SetTextureWithGc("_TieTuTex_EyeShadow", texture);
        }

        /// <summary>
        ///     设置眼线
        /// </summary>
        /// <param name="resPath"></param>
        /// <param name="id"></param>
        public void SetEyeLine(string resPath, long id = -1)
        {
            // The eye line texture goes into its own slot, and its tint comes separately from
            // SetEyeLineColor.
            AddUsedIdToDict(AvatarFaceType.EyeLine, id);
            GetMaterial(resPath, out Material material, out Texture texture, SmrType.head_00, 0);

            if (material == null)
            {
                return;
            }

            material.SetTextureWithGc("_TieTuTex_EyeLine", texture);
        }

        /// <summary>
        ///     设置眉毛
        /// </summary>
        /// <param name="resPath"></param>
        /// <param name="id"></param>
        public void SetEyeBrow(string resPath, long id = -1)
        {
            // The brow shape texture goes here, and its colour comes separately from SetBrowColor.
            AddUsedIdToDict(AvatarFaceType.EyeBrow, id);
            GetMaterial(resPath, out var material, out var texture, SmrType.head_00, 0);
            if (material == null)
            {
                return;
            }
            material.SetTextureWithGc("_EyeBrowTex", texture);
        }

        /// <summary>
        ///     设置口红
        /// </summary>
        /// <param name="resPath"></param>
        /// <param name="id"></param>
        public void SetLipstick(string resPath, long id = -1)
        {
            // Lipstick ends up as a colour, not a texture: the loaded texture only supplies the
            // colour value.
            AddUsedIdToDict(AvatarFaceType.Lipstick, id);
            GetMaterial(resPath, out Material material, out Texture texture, SmrType.head_00, 0);
            if (material == null)
            {
                return;
            }

            Color c;

            // These gender-specific fallback colours are used when no texture was loaded or the
            // texture holds no pixels.
            if (_gender == AvatarGender.Male) c = new Color(0.9137255f, 0.5294118f, 0.5686275f, 0.39607844f);

            else c = new Color(0.9254902f, 0.40784314f, 0.39607844f, 0.39607844f);

            if (texture != null)
            {
                // The cast expects a Texture2D, and GetPixels32 needs a CPU-readable texture.
                // Pixel 0 is the bottom-left one. Color32 converts to Color by dividing by 255,
                // e.g. (255, 128, 0, 255) becomes about (1, 0.502, 0, 1).
                Color32[] pixs = ((Texture2D)texture).GetPixels32();
                if (pixs.Length != 0)
                {
                    c = pixs[0];
                }
            }

            material.SetColorSafety("_LipColor", c);
        }

        /// <summary>
        ///     设置
        /// </summary>
        /// <param name="resPath"></param>
        /// <param name="id"></param>
        public void SetModifyFaces(string resPath, long id = -1)
        {
            // The modify-faces texture goes into its own slot, and its strength is set by
            // SetMoifyFacesAlpha.
            AddUsedIdToDict(AvatarFaceType.ModifyFaces, id);
            GetMaterial(resPath, out var material, out var texture, SmrType.head_00, 0);
            if (material == null)
            {
                return;
            }

            material.SetTextureWithGc("_ModifyFacesTex", texture);
        }

        /// <summary>
        ///     设置美瞳
        /// </summary>
        /// <param name="resPath"></param>
        /// <param name="id"></param>
        public void SetEyePupil(string resPath, long id = -1)
        {
            // The same path is loaded once per eye, each time through GetMaterial. Both materials
            // must be found before either is changed, so a missing eye leaves both untouched.
            AddUsedIdToDict(AvatarFaceType.Pupil, id);
            GetMaterial(resPath, out var leftMat, out var leftTex, SmrType.leye_00, 0);
            if (leftMat == null)
            {
                return;
            }

            GetMaterial(resPath, out var rightMat, out var rightTex, SmrType.reye_00, 0);
            if (rightMat == null)
            {
                return;
            }
            leftMat.SetTextureWithGc("_ButyLenseTex", leftTex);
            rightMat.SetTextureWithGc("_ButyLenseTex", rightTex);
        }

        /// <summary>
        ///     设置眉色
        /// </summary>
        /// <param name="texture"></param>
        public void SetBrowColor(Texture texture)
        {
            // The colour comes from the texture's bottom-left pixel, GetPixel(0, 0), and defaults
            // to opaque white when texture is null. Unlike the path setters, this records no id.
            GetMaterial(out Material material, SmrType.head_00, 0);
            if (material == null)
            {
                return;
            }

            var color = new Color(1, 1, 1, 1);
            if (texture != null)
            {
                color = ((Texture2D)texture).GetPixel(0, 0);
            }

            material.SetColorSafety("_DstEyeBrowColor", color);
        }

        /// <summary>
        ///     设置眼线色
        /// </summary>
        /// <param name="texture"></param>
        public void SetEyeLineColor(Texture texture)
        {
            // Same sampling as SetBrowColor: the bottom-left pixel, or white when texture is null,
            // written as the eye line colour.
            GetMaterial(out Material material, SmrType.head_00, 0);
            if (material == null)
            {
                return;
            }

            var color = new Color(1, 1, 1, 1);
            if (texture != null)
            {
                color = ((Texture2D)texture).GetPixel(0, 0);
            }

            material.SetColorSafety("_DstEyeLineColor", color);
        }

        /// <summary>
        ///     批量渲染美瞳颜色
        /// </summary>
        /// <param name="texture"></param>
        public void SetEyeColor(Texture texture)
        {
            // Both eye materials must exist before either changes, and the two share the one
            // texture passed in.
            GetMaterial(out Material leftMaterial, SmrType.leye_00, 0);
            GetMaterial(out Material rightMaterial, SmrType.reye_00, 0);

            if (leftMaterial == null || rightMaterial == null)
            {
                return;
            }

            leftMaterial.SetTextureWithGc("_DstColorTex", texture);
            rightMaterial.SetTextureWithGc("_DstColorTex", texture);
        }

        /// <summary>
        ///     批量渲染
        /// </summary>
        /// <param name="texture"></param>
        public void SetEyeLashColor(Texture texture)
        {
            // The eyelash renderer follows the same gender choice as SetHeadEyeLash, so colour and
            // shape land on the same material.
            GetMaterial(out Material material, _gender == AvatarGender.Male ? SmrType.head_01 : SmrType.head_02, 0);
            if (material == null)
            {
                return;
            }
            material.SetTextureWithGc("_DstColorTex", texture);
        }

        /// <summary>
        ///     设置调整脸色透明度
        /// </summary>
        /// <param name="alpha"></param>
        public void SetMoifyFacesAlpha(float alpha)
        {
            // Writes one float on head_00 material 0, with no range enforced here. Restore passes
            // 1.
            GetMaterial(out Material material, SmrType.head_00, 0);
            if (material == null)
            {
                return;
            }
            material.SetFloatSafety("_ModifyFacesAlpha", alpha);
        }

        /// <summary>
        ///     设置口红颜色透明度
        /// </summary>
        /// <param name="alpha"></param>
        public void SetLipColorAlpha(float alpha)
        {
            // Writes the lipstick strength on the same material where SetLipstick put the colour.
            GetMaterial(out Material material, SmrType.head_00, 0);
            if (material == null)
            {
                return;
            }
            material.SetFloatSafety("_LipColorAlpha", alpha);
        }

        /// <summary>
        ///     设置眼影透明度
        /// </summary>
        /// <param name="alpha"></param>
        public void SetEyeShadowAlpha(float alpha)
        {
            // Writes the eye shadow strength on the material whose slot SetEyeShadow fills.
            GetMaterial(out Material material, SmrType.head_00, 0);
            if (material == null)
            {
                return;
            }
            material.SetFloatSafety("_EyeShadowAlpha", alpha);
        }


        /// <summary>
        ///     设置腮红透明度
        /// </summary>
        /// <param name="alpha"></param>
        public void SetBlusherAlpha(float alpha)
        {
            // Writes the blusher strength on the material whose slot SetBlusher fills.
            GetMaterial(out Material material, SmrType.head_00, 0);
            if (material == null)
            {
                return;
            }
            material.SetFloatSafety("_SaiHongAlpha", alpha);
        }


        public void SetButyLenseAlpha(float alpha)
        {
            // The left eye is written before the right eye is looked up, so a missing right eye
            // leaves only the left changed. SetEyePupil and SetEyeColor instead change neither eye
            // in that case.
            GetMaterial(out Material leftMat, SmrType.leye_00, 0);
            if (leftMat == null)
            {
                return;
            }

            leftMat.SetFloatSafety("_ButyLenseAlpha", alpha);

            GetMaterial(out Material rightMat, SmrType.reye_00, 0);
            if (rightMat == null)
            {
                return;
            }
            rightMat.SetFloatSafety("_ButyLenseAlpha", alpha);
        }

        /// <summary>
        ///     设置blendShape的权重
        /// </summary>
        /// <param name="index"></param>
        /// <param name="weight"></param>
        /// <param name="smrType"></param>
        public void SetBlendShapeWeight(int index, float weight, SmrType smrType = SmrType.head_00)
        {
            // Valid indices run from 0 to blendShapeCount minus 1; with 5 shapes, index 5 or -1 is
            // ignored. The smr?.sharedMesh test covers both a missing renderer and a renderer
            // without a mesh.
            if (index < 0) return;

            var smr = GetSmr(smrType);
            if (smr?.sharedMesh == null || smr.sharedMesh.blendShapeCount <= index) return;
            smr.SetBlendShapeWeight(index, weight);
        }

        /// <summary>
        ///     释放内容
        /// </summary>
        public override void Release()
        {
            // 头部容器清空
            _usedIdDict?.Clear();

            // 初始化头部集合
            _smrs?.Clear();
        }

        /// <summary>
        /// Sets the Animator bool "action" to play on the first Animator under the head. Nothing
        /// happens when there is no head object or no animator.
        /// </summary>
        public void PlayEmotionClip(string animPath, bool play = true)
        {
            if (_headObject == null)
            {
                return;
            }
            var anim = _headObject.transform.GetComponentInChildren<Animator>();
            if (anim == null)
            {
                return;
            }
            anim.SetBool("action", play);
        }

        /// <summary>
        /// Reapplies the gender's default HeadShaderMatData look. Each path setter except
        /// SetHeadFace records id -1 in _usedIdDict through its default argument. SetEyeLine,
        /// SetEyeBrow, SetModifyFaces and SetEyePupil use one path for both genders.
        /// </summary>
        public void Restore()
        {
            var isB = _gender == AvatarGender.Female;
            SetHeadFace(isB ? HeadShaderMatData.FaceB : HeadShaderMatData.FaceA);
            SetHeadEyeLash(isB ? HeadShaderMatData.EyelashB : HeadShaderMatData.EyelashA);
            SetEyeShadow(isB ? HeadShaderMatData.EyeShadowB : HeadShaderMatData.EyeShadowA);
            SetEyeLine(HeadShaderMatData.EyeLine);
            SetBlusher(isB ? HeadShaderMatData.BlusherB : HeadShaderMatData.BlusherA);
            SetLipstick(isB ? HeadShaderMatData.LipColorB : HeadShaderMatData.LipColorA);
            SetEyeBrow(HeadShaderMatData.Eyebrow);
            SetModifyFaces(HeadShaderMatData.ModifyFaces);
            SetEyePupil(HeadShaderMatData.Pupil);
            SetBrowColor(HeadShaderMatData.BrowColor);
            SetEyeLineColor(HeadShaderMatData.EyeLineColor);
            SetEyeColor(HeadShaderMatData.EyeColor);
            SetEyeLashColor(HeadShaderMatData.EyeLashColor);
            SetButyLenseAlpha(1f);
            SetEyeShadowAlpha(1f);
            SetLipColorAlpha(1f);
            SetMoifyFacesAlpha(1f);
            SetBlusherAlpha(1f);
            // The cache is cleared last, so renderers are searched again on their next use.
            _smrs?.Clear();
        }


        /// <summary>
        /// Returns the prefix joined to the bone-name constants. It is "B" whatever the gender.
        /// </summary>
        private string PreString()
        {
            return "B";
        }
        #region bone

        /// <summary>
        /// Looks up "BA_R_eye" under the skeleton root. The result is null when no such bone is
        /// found.
        /// </summary>
        public Transform FindRightEyeBone()
        {
            return FindChildRecursion(_headSkeleton, PreString() + RightEyeBone);
        }

        public Transform FindLeftEyeBone()
        {
            return FindChildRecursion(_headSkeleton, PreString() + LeftEyeBone);
        }

        /// <summary>
        /// 所有骨头的调整参数
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, List<double>> GetAdjustBoneParams()
        {
            // Keys come from the last AdjustAllFace call, and an empty dictionary is returned
            // before that call. Keys are used as full bone names without the prefix, and a bone
            // that is not found maps to null.
            if (_boneKeys == null || _boneKeys.Count == 0)
            {
                return new Dictionary<string, List<double>>();
            }

            var dict = new Dictionary<string, List<double>>();
            foreach (var boneKey in _boneKeys)
            {
                dict.Add(boneKey, GetBoneParamWithBoneName(boneKey));
            }

            return dict;
        }
        /// <summary>
        /// 骨骼参数，输出9位，参考Skeleton.json的9位拆分方式
        /// </summary>
        /// <returns></returns>
        public List<double> GetBoneParam(string part)
        {
            // The prefix is added first, e.g. part "A_L_eye" looks up "BA_L_eye".
            string boneName = PreString() + part;
            return GetBoneParamWithBoneName(boneName);
        }

        /// <summary>
        /// 骨骼参数，输出9位，参考Skeleton.json的9位拆分方式
        /// </summary>
        /// <returns></returns>
        private List<double> GetBoneParamWithBoneName(string boneName)
        {
            var bone = FindChildRecursion(_headSkeleton, boneName);
            if (bone == null)
            {
                return null;
            }
            // The nine values are laid out as local position in slots 0 to 2, local Euler angles
            // in 3 to 5 and local scale in 6 to 8. AdjustAllFace reads this order and
            // AdjustEyeAngle uses slot 5. Quaternion.eulerAngles gives angles from 0 to 360, so a
            // tilt of -10 degrees reads back as 350.
            var dict = new List<double>();
            dict.AddRange(ConvertVectorToList(bone.localPosition));
            dict.AddRange(ConvertVectorToList(bone.localRotation.eulerAngles));
            dict.AddRange(ConvertVectorToList(bone.localScale));

            return dict;
        }

        /// <summary>
        ///     获取骨骼中某个部分的值
        /// </summary>
        /// <returns>骨骼中某个部件的值</returns>
        public float BoneValue(AvatarPart part)
        {
            // This value is returned whenever a bone or material is missing and for parts with no
            // case.
            var initValue = AvatarPinchSetting.BoneInitValue;
            var preString = PreString();
            switch (part)
            {
                case AvatarPart.FaceLength:
                    var bone = FindChildRecursion(_headSkeleton, preString + FaceLengthBone);
                    if (bone == null)
                    {
                        return initValue;
                    }

                    return bone.localScale.y;
                case AvatarPart.JawLength:
                    var bone1 = FindChildRecursion(_headSkeleton, preString + JawBone);
                    if (bone1 == null)
                    {
                        return initValue;
                    }
                    return bone1.localPosition.y;
                case AvatarPart.JawWidth:
                    var bone2 = FindChildRecursion(_headSkeleton, preString + JawBone);
                    if (bone2 == null)
                    {
                        return initValue;
                    }

                    return bone2.localScale.x;
                case AvatarPart.LEyeSize:
                    var bone3 = FindChildRecursion(_headSkeleton, preString + LeftEyeBone);
                    if (bone3 == null)
                    {
                        return initValue;
                    }
                    // Negated because AdjustEyeSize stores the left eye's scale negated;
                    // AdjustEyeSize(1.2, Left) sets x to -1.2, and this returns 1.2.
                    return -bone3.localScale.x;
                case AvatarPart.REyeSize:
                    var bone4 = FindChildRecursion(_headSkeleton, preString + RightEyeBone);
                    if (bone4 == null)
                    {
                        return initValue;
                    }

                    return bone4.localScale.x;
                case AvatarPart.EyeSize:
                    // The both-eyes size is read from the right eye alone, and EyeOpen and
                    // EyeSpacing below do the same.
                    var bone5 = FindChildRecursion(_headSkeleton, preString + RightEyeBone);
                    if (bone5 == null)
                    {
                        return initValue;
                    }
                    return bone5.localScale.x;

                // Eye scale is a shader float, not a bone value. The eye renderer is found by its
                // gender name with no prefix, and its first material's "_Scale" is read. EyeScale
                // falls into the right-eye branch.
                case AvatarPart.EyeScale:
                case AvatarPart.LEyeScale:
                case AvatarPart.REyeScale:
                    Transform eyeOj1;
                    if (part == AvatarPart.LEyeScale)
                    {
                        eyeOj1 = FindChildRecursion(_headSkeleton, _gender == AvatarGender.Female ? FemaleLeftEye : MaleLeftEye);
                    }
                    else
                    {
                        eyeOj1 = FindChildRecursion(_headSkeleton, _gender == AvatarGender.Female ? FemaleRightEye : MaleRightEye);
                    }

                    if (eyeOj1 == null)
                    {
                        return initValue;
                    }
                    var skin = eyeOj1.GetComponent<SkinnedMeshRenderer>();
                    if (skin == null)
                    {
                        return initValue;
                    }
                    var mat = skin.materials[0];
                    if (skin == null || skin.materials == null || skin.materials.Length < 1)
                    {
                        return initValue;
                    }

                    var prop = "_Scale";
                    if (!mat.HasProperty(prop))
                    {
                        return initValue;
                    }

                    return mat.GetFloat(prop);


                case AvatarPart.LEyeOpen:
                    var leye = FindChildRecursion(_headSkeleton, preString + LeftEyeBone);
                    if (leye == null)
                    {
                        return initValue;
                    }

                    var lEyeUp1 = leye.Find(preString + LeftEyeUpBone);
                    if (lEyeUp1 == null)
                    {
                        return initValue;
                    }

                    // Negated to undo the sign AdjustEyeOnOff writes on the left lids.
                    return -lEyeUp1.localScale.y;

                case AvatarPart.REyeOpen:
                    var reye2 = FindChildRecursion(_headSkeleton, preString + RightEyeBone);
                    if (reye2 == null)
                    {
                        return initValue;
                    }

                    var rEyeUp1 = reye2.Find(preString + RightEyeUpBone);
                    if (rEyeUp1 == null)
                    {
                        return initValue;
                    }

                    // The right upper lid's y scale is the value AdjustEyeOnOff was given for the
                    // right side.
                    return rEyeUp1.localScale.y;

                case AvatarPart.EyeOpen:
                    var bone7 = FindChildRecursion(_headSkeleton, preString + RightEyeBone);
                    if (bone7 == null)
                    {
                        return initValue;
                    }
                    var rEyeUp2 = bone7.Find(preString + RightEyeUpBone);
                    if (rEyeUp2 == null)
                    {
                        return initValue;
                    }
                    return rEyeUp2.localScale.y;
                // The right eye's x position equals the value given to AdjustEyeMargin, since the
                // left eye gets its negative.
                case AvatarPart.EyeSpacing:
                    var bone8 = FindChildRecursion(_headSkeleton, preString + RightEyeBone);
                    if (bone8 == null)
                    {
                        return initValue;
                    }
                    return bone8.localPosition.x;
                // The right brow's x position equals the value given to AdjustEyeBrowSpacing.
                case AvatarPart.EyeBrowSpacing:
                    var bone9 = FindChildRecursion(_headSkeleton, preString + RightEyeBrowBone);
                    if (bone9 == null)
                    {
                        return initValue;
                    }

                    return bone9.localPosition.x;
                case AvatarPart.LEyeBrowHeight:
                    var bone10 = FindChildRecursion(_headSkeleton, preString + LeftEyeBrowBone);
                    if (bone10 == null)
                    {
                        return initValue;
                    }

                    return bone10.localPosition.y;
                case AvatarPart.REyeBrowHeight:
                    var bone11 = FindChildRecursion(_headSkeleton, preString + RightEyeBrowBone);
                    if (bone11 == null)
                    {
                        return initValue;
                    }
                    return bone11.localPosition.y;
                // Read from the right brow, like the other both-sides parts.
                case AvatarPart.EyeBrowHeight:
                    var bone12 = FindChildRecursion(_headSkeleton, preString + RightEyeBrowBone);
                    if (bone12 == null)
                    {
                        return initValue;
                    }

                    return bone12.localPosition.y;
                // AdjustNosewingWidth writes the value into the right bone's z and its negative
                // into the left bone's z, so the right side reads back the value itself.
                case AvatarPart.NosewingWidth:
                    var bone13 = FindChildRecursion(_headSkeleton, preString + RightNoseWidthBone);
                    if (bone13 == null)
                    {
                        return initValue;
                    }

                    return bone13.localPosition.z;
                case AvatarPart.NoseHeight:
                    var bone14 = FindChildRecursion(_headSkeleton, preString + NoseBone);
                    if (bone14 == null)
                    {
                        return initValue;
                    }
                    return bone14.localPosition.y;
                case AvatarPart.NoseSize:
                    var bone15 = FindChildRecursion(_headSkeleton, preString + NoseBone);
                    if (bone15 == null)
                    {
                        return initValue;
                    }
                    return bone15.localScale.z;
                // Scale x is the value AdjustMouthSize was given, while y is derived from it.
                case AvatarPart.MouthSize:
                    var bone16 = FindChildRecursion(_headSkeleton, preString + MouthBone);
                    if (bone16 == null)
                    {
                        return initValue;
                    }
                    return bone16.localScale.x;
                case AvatarPart.MouthHeight:
                    var bone17 = FindChildRecursion(_headSkeleton, preString + MouthBone);
                    if (bone17 == null)
                    {
                        return initValue;
                    }

                    return bone17.localPosition.y;
                // Reads the upper lip's y scale, which AdjustMouthThick sets equal to the lower
                // lip's.
                case AvatarPart.MouthThick:
                    var bone18 = FindChildRecursion(_headSkeleton, preString + MouthLipUpBone);
                    if (bone18 == null)
                    {
                        return initValue;
                    }
                    return bone18.localScale.y;
                default:
                    return AvatarPinchSetting.BoneInitValue;
            }
        }
        #endregion
        /// <summary>
        ///     种骨头
        /// </summary>
        /// <param name="skeleton">骨头desc</param>
        public void AdjustAllFace(Dictionary<string, List<float>> skeleton)
        {
            // Null or empty input returns before _boneKeys changes, so GetAdjustBoneParams keeps
            // the previous keys.
            if (skeleton == null || skeleton.Count <= 0)
            {
                return;
            }

            // Every key is stored, including those whose bones are not found, so
            // GetAdjustBoneParams later returns null for them.
            _boneKeys = new List<string>(skeleton.Keys);
            foreach (KeyValuePair<string, List<float>> item in skeleton)
            {
                // Keys are full bone names, used without PreString.
                var target = FindChildRecursion(_headSkeleton, item.Key);

                if (target == null) continue;
                var values = item.Value;
                if (values == null || values.Count < 9) return;
                // Each entry needs at least nine floats in the GetBoneParam order, and any extra
                // values are ignored.
                target.localPosition = new Vector3(values[0], values[1], values[2]);
                target.localRotation = Quaternion.Euler(values[3], values[4], values[5]);
                target.localScale = new Vector3(values[6], values[7], values[8]);
            }
        }

        /// <summary>
        ///     恢复脸部骨骼数据
        /// </summary>
        public void RestoreFaceBones()
        {
            // Bone is the head bone in the adjustable skeleton. HeadBone is the one in the head
            // object's own hierarchy under the first child of Bip001, and it serves as the
            // reference pose.
            var bone = FindChildRecursion(_headSkeleton, "Bip001 Head");
            var skeleton = _headObject.transform.Find("Bip001").GetChild(0);
            if (skeleton == null) return;
            var headBone = FindChildRecursion(skeleton, "Bip001 Head");
            if (headBone == null || bone == null) return;
            // GetComponentsInChildren includes the head bone itself, so it is reset too. Each
            // transform is matched by name under the reference head, and names missing there are
            // skipped. Only local values are copied, so the order in which parents are visited
            // does not matter.
            foreach (var child in bone.GetComponentsInChildren<Transform>())
            {
                var target = FindChildRecursion(headBone, child.name);
                if (target == null) continue;
                child.localPosition = target.localPosition;
                child.localScale = target.localScale;
                child.localRotation = target.localRotation;
            }
        }

        /// <summary>
        /// Only the y scale of the face bone changes, and BoneValue(FaceLength) reads the same
        /// component back.
        /// </summary>
        public void AdjustFaceLength(float value)
        { // 脸长

            var preString = PreString();
            var leftBone = FindChildRecursion(_headSkeleton, preString + FaceLengthBone);
            if (leftBone == null)
            {
                return;
            }

            var oldScale = leftBone.localScale;
            leftBone.localScale = new Vector3(oldScale.x, value, oldScale.z);
    
        }

        /// <summary>
        ///     瘦脸
        /// </summary>
        /// <param name="value">新的调整值</param>
        /// <param name="orgLeftValue">左脸原始值</param>
        /// <param name="orgRightValue">右脸原始值</param>
        public void AdjustFaceWidth(float value, List<double> orgLeftValue, List<double> orgRightValue)
        {
            // Each original list needs at least its three position values, as produced by
            // GetBoneParam.
            if (orgLeftValue == null || orgLeftValue.Count < 3)
            {
                return;
            }

            if (orgRightValue == null || orgRightValue.Count < 3)
            {
                return;
            }

            var preString = PreString();
            var leftBone = FindChildRecursion(_headSkeleton, preString + LeftFaceWidthBone);
            var rightBone = FindChildRecursion(_headSkeleton, preString + RightFaceWidthBone);

            if (leftBone == null || rightBone == null)
            {
                return;
            }

            var width = value;

            // Positions are rebuilt from the originals on each call, so repeated calls do not pile
            // up. Left z grows by the value and right z shrinks by it: originals with z 0.02 and
            // -0.02 and value 0.005 give 0.025 and -0.025.
            leftBone.localPosition  = new Vector3((float)orgLeftValue[0], (float)orgLeftValue[1],(float)orgLeftValue[2] + width);
            rightBone.localPosition = new Vector3((float)orgRightValue[0], (float)orgRightValue[1],(float)orgRightValue[2] - width);
        }

        public void AdjustJawLength(float value)
        { // 下颌骨长度

            // Only the jaw's y position changes, and BoneValue(JawLength) reads it back.
            var preString = PreString();
            var bone = FindChildRecursion(_headSkeleton, preString + JawBone);
            if (bone == null)
            {
                return;
            }

            var oldPos = bone.localPosition;
            bone.localPosition = new Vector3(oldPos.x, value, oldPos.z);

        }

        public void AdjustJawWidth(float value)
        { // 下颌骨宽度

            // Only the jaw's x scale changes, and BoneValue(JawWidth) reads it back.
            var preString = PreString();
            var bone = FindChildRecursion(_headSkeleton, preString + JawBone);
            if (bone == null)
            {
                return;
            }

            var oldScale = bone.localScale;
            bone.localScale = new Vector3(value, oldScale.y, oldScale.z);

        }

        public void AdjustEyeBrowSpacing(float value)
        {// 眉毛的间距调整

            var preString = PreString();
            var right = FindChildRecursion(_headSkeleton, preString + RightEyeBrowBone);
            var left = FindChildRecursion(_headSkeleton, preString + LeftEyeBrowBone);
            // Both brows must exist before either moves.
            if (right == null)
            {
                return;
            }

            if (left == null)
            {
                return;
            }

            var d = value;
            var oldPos = right.localPosition;
            var oldPos2 = left.localPosition;

            // The brows are placed symmetrically about x = 0: value 0.03 puts the left brow at
            // -0.03 and the right at 0.03, while y and z keep their current values.
            left.localPosition = new Vector3(-d, oldPos2.y, oldPos2.z);
            right.localPosition = new Vector3(d, oldPos.y, oldPos.z);
        }

        /// <summary>
        ///     眉毛的高度调整
        /// </summary>
        /// <param name="value"></param>
        /// <param name="side"></param>
        public void AdjustEyeBrowHeight(float value, PartSide side)
        {
            // Left and Right each move one brow's y position, and Both applies each in turn. Any
            // other side value does nothing.
            if (side == PartSide.Left)
            {
                var preString = PreString();
                var bone = FindChildRecursion(_headSkeleton, preString + LeftEyeBrowBone);

                if (bone == null)
                {
                    return;
                }

                var oldPos = bone.localPosition;
                bone.localPosition = new Vector3(oldPos.x, value, oldPos.z);
            }
            else if (side == PartSide.Right)
            {
                var preString = PreString();
                var bone = FindChildRecursion(_headSkeleton, preString + RightEyeBrowBone);

                if (bone == null)
                {
                    return;
                }

                var oldPos = bone.localPosition;
                bone.localPosition = new Vector3(oldPos.x, value, oldPos.z);
            }
            else if (side == PartSide.Both)
            {
                AdjustEyeBrowHeight(value, PartSide.Left);
                AdjustEyeBrowHeight(value, PartSide.Right);
            }
        }

        public void AdjustEyeMargin(float value)
        { // 眼睛间距

            var preString = PreString();
            var right = FindChildRecursion(_headSkeleton, preString + RightEyeBone);
            var left = FindChildRecursion(_headSkeleton, preString + LeftEyeBone);
            // Both eyes must exist before either moves.
            if (right == null)
            {
                return;
            }

            if (left == null)
            {
                return;
            }
           
            var d = value;
            var oldPos = right.localPosition;
            var oldPos2 = left.localPosition;

            // The eyes are placed symmetrically about x = 0, like the brows: value 0.04 puts the
            // left eye at -0.04 and the right at 0.04.
            left.localPosition = new Vector3(-d, oldPos2.y, oldPos2.z);
            right.localPosition = new Vector3(d, oldPos.y, oldPos.z);

        }

        /// <summary>
        ///     眼睛角度
        /// </summary>
        /// <param name="value"></param>
        /// <param name="side"></param>
        public void AdjustEyeAngle(float value, List<double> orgLeftValue, List<double> orgRightValue, PartSide side)
        {
            // The angle is the original z (slot 5 of the nine-value lists) plus the value, so
            // repeated calls do not add up; original 350 and value 5 give 355. X and y come from
            // the current rotation. The lists are read at slot 5 unchecked, so they must hold all
            // nine values.
            if (side == PartSide.Both)
            {
                var preString = PreString();
                var right = FindChildRecursion(_headSkeleton, preString + RightEyeBone);
                var left = FindChildRecursion(_headSkeleton, preString + LeftEyeBone);
                // For Both, nothing changes unless both eyes exist, and each eye adds the same
                // value to its own original angle.
                if (right == null || left == null)
                {
                    return;
                }
           
                var d = right.localEulerAngles;
                var d2 = left.localEulerAngles;

                var leftEyeZ = (float)orgLeftValue[5] + value;
                left.localRotation = Quaternion.Euler(d2.x, d2.y, leftEyeZ);

                var rightEyeZ = (float)orgRightValue[5] + value;

                right.localRotation = Quaternion.Euler(d.x, d.y, rightEyeZ);

            }
            else if (side == PartSide.Left)
            {
                var preString = PreString();
                var bone = FindChildRecursion(_headSkeleton, preString + LeftEyeBone);
                if (bone == null)
                {
                    return;
                }

                var oldEulerAngles = bone.localEulerAngles;
                var eyeAngleZ = (float)orgLeftValue[5] + value;
                bone.localRotation = Quaternion.Euler(oldEulerAngles.x, oldEulerAngles.y, eyeAngleZ);

            }
            else if (side == PartSide.Right)
            {
                var preString = PreString();
                var bone = FindChildRecursion(_headSkeleton, preString + RightEyeBone);
                if (bone == null)
                {
                    return;
                }

                var oldEulerAngles = bone.localEulerAngles;
                var eyeAngleZ = (float)orgRightValue[5] + value;
                bone.localRotation = Quaternion.Euler(oldEulerAngles.x, oldEulerAngles.y, eyeAngleZ);
            }
        }

        /// <summary>
        ///     眼大小
        /// </summary>
        /// <param name="value"></param>
        /// <param name="side"></param>
        public void AdjustEyeSize(float value, PartSide side)
        {
            if (side == PartSide.Left)
            {
                var preString = PreString();
                var bone = FindChildRecursion(_headSkeleton, preString + LeftEyeBone);
                if (bone == null)
                {
                    return;
                }

                var oldScale = bone.localScale;

                // The left eye's x and y are stored negated, mirroring the left side, and z is
                // kept. BoneValue(LEyeSize) negates the value back.
                bone.localScale = new Vector3(-value, -value, oldScale.z);
            }
            else if (side == PartSide.Right)
            {
                var preString = PreString();
                var bone = FindChildRecursion(_headSkeleton, preString + RightEyeBone);
                if (bone == null)
                {
                    return;
                }

                var oldScale = bone.localScale;
                // The right eye stores the value unchanged on x and y, so value 1.2 gives (1.2,
                // 1.2, z).
                bone.localScale = new Vector3(value, value, oldScale.z);
            }
            else if (side == PartSide.Both)
            {
                AdjustEyeSize(value, PartSide.Left);
                AdjustEyeSize(value, PartSide.Right);
            }
        }

        /// <summary>
        ///     开闭眼
        /// </summary>
        /// <param name="value"></param>
        /// <param name="side"></param>
        public void AdjustEyeOnOff(float value, PartSide side)
        {// 角度负数是睁开 ，正数闭合

            if (side == PartSide.Left)
            {
                var preString = PreString();
                var bone = FindChildRecursion(_headSkeleton, preString + LeftEyeBone);
                if (bone == null)
                {
                    return;
                }

                // The upper and lower lid bones are direct children of the eye bone, found with
                // Transform.Find. Both lids get the same y scale, negated on the left: value 0.8
                // gives -0.8 on the left lids and 0.8 on the right.
                var bone1 = bone.Find(preString + LeftEyeDownBone);
                var bone2 = bone.Find(preString + LeftEyeUpBone);
                var d = bone2.localScale;
                var d2 = bone1.localScale;
                bone1.localScale = new Vector3(d2.x, -value, d2.z);

                bone2.localScale = new Vector3(d.x, -value, d.z);

            }
            else if (side == PartSide.Right)
            {
                var preString = PreString();
                var bone = FindChildRecursion(_headSkeleton, preString + RightEyeBone);
                if (bone == null)
                {
                    return;
                }

                // The right lids store the value unchanged, which BoneValue(REyeOpen) reads back
                // from the upper lid.
                var bone1 = bone.Find(preString + RightEyeDownBone);
                var bone2 = bone.Find(preString + RightEyeUpBone);
                var d = bone2.localScale;
                var d2 = bone1.localScale;
                bone1.localScale = new Vector3(d2.x, value, d2.z);

                bone2.localScale = new Vector3(d.x, value, d.z);
            }
            else if (side == PartSide.Both)
            {
                AdjustEyeOnOff(value, PartSide.Left);
                AdjustEyeOnOff(value, PartSide.Right);
            }
        }


        /// <summary>
        /// 眼瞳的缩放
        /// </summary>
        /// <param name="value"></param>
        /// <param name="side"></param>
        public void AdjustEyeScale(float value, PartSide side)
        {
            // Scales the pupil through the eye material's "_Scale" float rather than a bone. The
            // eye renderer is found by its gender name with no prefix.
            Transform eyeBone = null;
            if (side == PartSide.Left)
            {
                eyeBone = FindChildRecursion(_headSkeleton, _gender == AvatarGender.Female ? FemaleLeftEye : MaleLeftEye);
            }
            else if (side == PartSide.Right)
            {
                eyeBone = FindChildRecursion(_headSkeleton, _gender == AvatarGender.Female ? FemaleRightEye : MaleRightEye);
            }
            else if (side == PartSide.Both)
            {
                AdjustEyeScale(value, PartSide.Left);
                AdjustEyeScale(value, PartSide.Right);
                // Both recurses once per side and then returns, since eyeBone is still null at
                // this point.
                return;
            }
            if (eyeBone == null)
            {
                return;
            }
            var skin = eyeBone.GetComponent<SkinnedMeshRenderer>();
            if(skin == null || skin.materials == null || skin.materials.Length < 1)
            {
                return;
            }
            var mat = skin.materials[0];
            if (mat == null)
            {
                return;
            }
            mat.SetFloatSafety("_Scale", value);
        }

        /// <summary>
        /// 鼻翼宽度
        /// </summary>
        /// <param name="value"></param>
        public void AdjustNosewingWidth(float value)
        {
            var preString = PreString();
            var left = FindChildRecursion(_headSkeleton, preString + LeftNoseWidthBone);
            var right = FindChildRecursion(_headSkeleton, preString + RightNoseWidthBone);

            // Both nose-wing bones must exist before either moves.
            if (left == null)
            {
                return;
            }

            if (right == null)
            {
                return;
            }

            var d = value;
            var oldPos = right.localPosition;
            var oldPos2 = left.localPosition;
            // Only z changes: the left wing gets the negated value and the right the value, e.g.
            // 0.01 gives -0.01 and 0.01.
            left.localPosition = new Vector3(oldPos2.x, oldPos2.y, -d);

            right.localPosition = new Vector3(oldPos.x, oldPos.y, d);

        }

        public void AdjustNoseHeight(float value)
        { // 鼻子高一点，不是鼻翼

            // Only the nose bone's y position changes, and BoneValue(NoseHeight) reads it back.
            var preString = PreString();
            var bone = FindChildRecursion(_headSkeleton, preString + NoseBone);
            if (bone == null)
            {
                return;
            }

            var oldPos = bone.localPosition;
            bone.localPosition = new Vector3(oldPos.x, value, oldPos.z);
        }

        public void AdjustNoseSize(float value)
        { // 鼻子高一点，不是鼻翼

            // Only the nose bone's z scale changes, and BoneValue(NoseSize) reads it back.
            var preString = PreString();
            var bone= FindChildRecursion(_headSkeleton, preString + NoseBone);
            if (bone == null)
            {
                return;
            }

            var leyePos = bone.localScale;
            bone.localScale = new Vector3(leyePos.x, leyePos.y, value);
        }

        /// <summary>
        ///     调整嘴大
        /// </summary>
        /// <param name="value"></param>
        public void AdjustMouthSize(float value)
        {

            var preString = PreString();
            var bone = FindChildRecursion(_headSkeleton, preString + MouthBone);
            if (bone == null)
            {
                return;
            }

            var oldScale = bone.localScale;
            var x = oldScale.x;
            var y = oldScale.y;
            // Keeps the x to y ratio of the current scale while setting x to the value; old (1.0,
            // 0.8) has ratio 1.25, so value 1.1 gives y 0.88. An old x of 0 makes the ratio 0 and
            // y infinite, and an old x and y of 0 give NaN.
            var scaleValue = x / y;
            var newValue = value / scaleValue;

            bone.localScale = new Vector3(value, newValue, oldScale.z);

        }

        public void AdjustMouthHeight(float value)
        {

            var preString = PreString();
            var bone = FindChildRecursion(_headSkeleton, preString + MouthBone);
            if (bone == null)
            {
                return;
            }

            var oldPos = bone.localPosition;

            // Only the mouth bone's y position changes, and BoneValue(MouthHeight) reads it back.
            bone.localPosition = new Vector3(oldPos.x, value, oldPos.z);

        }

        // 调整不精确
        public void AdjustMouthThick(float value)
        {

            var preString = PreString();
            var bone = FindChildRecursion(_headSkeleton, preString + MouthLipUpBone);
            var bone2 = FindChildRecursion(_headSkeleton, preString + MouthLipDownBone);
            // Both lips must exist before either changes.
            if (bone == null)
            {
                return;
            }
            if (bone2 == null)
            {
                return;
            }

            var oldPos = bone2.localScale;
            var oldScale = bone.localScale;

            // Each lip keeps its own x and z components. Only y is set from
            // value.
            bone2.localScale = new Vector3(oldPos.x, value, oldPos.z);
            bone.localScale = new Vector3(oldScale.x, value, oldScale.z);

        }

        /// <summary>
        /// Sets the left and right pupil scales separately, and with no arguments both become 1.
        /// </summary>
        public void AdjustEyeScale(float lScale = 1, float rScale = 1)
        {
            AdjustEyeScale(lScale, PartSide.Left);
            AdjustEyeScale(rScale, PartSide.Right);
        }

        //把3d向量转化为数值列表
        private List<double> ConvertVectorToList(Vector3 vector3)
        {
            // Each component goes through Util.RoundTo with 5 as its second argument, giving three
            // doubles in x, y, z order. GetBoneParamWithBoneName calls this three times to build
            // the nine-value list.
            var x = Util.RoundTo(vector3.x, 5);
            var y = Util.RoundTo(vector3.y, 5);
            var z = Util.RoundTo(vector3.z, 5);
            return new List<double>(3) { x, y, z };
        }

        #endregion

        /// <summary>
        ///     枚举比较函数^要改成固定内存需要把enum放到继承类里面
        /// </summary>
        private class AvatarHeadTypeEnumComparer : IEqualityComparer<AvatarFaceType>
        {
            /// <summary>
            /// Compares by enum value, and GetHashCode returns the underlying int so equal values
            /// hash alike. In the shown code it is used only by _usedIdDict.
            /// </summary>
            public bool Equals(AvatarFaceType x, AvatarFaceType y)
            {
                return x == y;
            }

            public int GetHashCode(AvatarFaceType obj)
            {
                return (int)obj;
            }
        }
    }
}
