/*
 * Builds and drives one avatar character on its GameObject. It loads a skeleton and body parts
 * through one of two asset-load strategies and assembles them into body, head and accessories
 * helpers. It then forwards dressing, makeup, face-shaping and material calls to those helpers.
 * Most public setters do nothing until a generate call's asynchronous callback has run, because
 * the helpers stay null until then. Each play request builds a fresh action object, and Update
 * polls the body animator's normalized time every frame to fire clip start and end callbacks, loop
 * or replay the clip, toggle action text, fire a one-time capture callback and advance the emotion
 * controller. A nested Builder creates the GameObject, sets gender, name and callbacks, and then
 * starts generation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Avatar;
using Avatar.Model;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Avatar
{
    /// <summary>
    /// Owns the three part helpers and the current action object, and keeps the clip-tracking state
    /// that Update reads every frame.
    /// </summary>
    public class AvatarCharacterControl : MonoBehaviour
    {
        public const string AvatarGamePath = "Prefab/Avatar/Game/";
        /// <summary>
        /// Generate routes any prefabDir containing this string to the Resources strategy and every
        /// other directory to the asset bundle strategy.
        /// </summary>
        public const string AvatarPath = "Prefab/Avatar";
        /// <summary>
        /// The Gender setter picks this path or the male one as _modelFullName, and Builder.Build
        /// hands that to Generate; since both contain AvatarPath, a Builder build loads through the
        /// Resources strategy.
        /// </summary>
        public const string AvatarFemalePath = "Prefab/Avatar/B/Body";
        public const string AvatarMalePath = "Prefab/Avatar/A/Body";
        /// <summary>
        /// Used as the default hair by WearBasicAccessories, and as the material source when
        /// SetHairColor gets an empty path.
        /// </summary>
        public const string AvatarFemaleHairPath = "Prefab/Avatar/B/Hair/B_hair_basic-01";
        public const string AvatarMaleHairPath = "Prefab/Avatar/A/Hair/A_hair_basic-01";

        /// <summary>
        /// Body, head and accessories stay null until a Generate, GenerateLow or CloneLow callback
        /// assigns them, so almost every forwarding method below guards with a null-conditional
        /// call.
        /// </summary>
        private AvatarBody _avatarBody;
        private AvatarAccessories _avatarAccessories;
        private AvatarHead _avatarHead;

        /// <summary>
        /// Written only by the Gender setter and read by Builder.Build.
        /// </summary>
        private string _modelFullName;

        #region Public Members

        public string UserId { get; set; }

        /// <summary>
        /// 在这里创建的对象组装完成后调用
        /// </summary>
        public Action<AvatarCharacterControl> CreatedAction { get; set; }

        /// <summary>
        /// Both _gender and Gender are read below; they always match because the setter assigns the
        /// field.
        /// </summary>
        private AvatarGender _gender;

        public AvatarGender Gender
        {
            get { return _gender; }
            set
            {
                // Setting Gender also chooses the body prefab directory, so the gender must be set
                // before Builder.Build runs.
                _modelFullName = value == AvatarGender.Female ? AvatarFemalePath : AvatarMalePath;
                _gender = value;
            }
        }

        /// <summary>
        /// Both strategies are created in Awake; the bundle one serves GeneratePart, actions and
        /// non-Resources prefab directories, while the resources one serves Resources paths,
        /// low-poly builds, clones and basic accessories.
        /// </summary>
        private IAvAssetLoadStrategy _assetLoadStrategy;
        private IAvAssetLoadStrategy _resourcesLoadStrategy;

        public IAvAssetLoadStrategy AvAssetBundleService => _assetLoadStrategy;

        /// <summary>
        /// 设置这个角色的名字
        /// </summary>
        /// <param name="avatarName"></param>
        public void SetName(string avatarName)
        {
            // Renames the GameObject; before generation there is no body yet, so only the
            // GameObject name changes.
            name = avatarName;
            if (_avatarBody != null)
            {
                _avatarBody.Name = avatarName;
            }
        }

        private void Awake()
        {
            // Awake runs as soon as AddComponent attaches this component, so a control made by
            // Builder already has both strategies when Generate runs.
            _assetLoadStrategy = new AvAssetBundleService();
            _resourcesLoadStrategy = new AvAssetResourceService();
        }

        /// <summary>
        /// 设置角色层级
        /// </summary>
        /// <param name="layerName"></param>
        public void SetLayer(string layerName)
        {
            if (_avatarBody == null)
                return;

            // An unknown layer name makes NameToLayer return -1, and that value is passed on as it
            // is.
            _avatarBody.Skeleton.Layer(LayerMask.NameToLayer(layerName));
        }

        /// <summary>
        /// 移除所有骨骼碰撞组件
        /// </summary>
        public void RemoveAllDynamicBone(bool containsDynamic=true)
        {
            if (_avatarBody ==null)
                return;
            // The search starts at the skeleton, so dynamic bone components elsewhere under this
            // object are left in place.
            var tran = _avatarBody.Skeleton.transform;
            var boneColliders = tran.GetComponentsInChildren<DynamicBoneCollider>();
            if (boneColliders != null && boneColliders.Length > 0)
            {
                foreach (var c in boneColliders)
                {
                    // Unity's Destroy takes effect at the end of the frame, so the components
                    // still exist for the rest of this frame.
                    Destroy(c);
                }
            }

            // With containsDynamic false only the colliders are removed and the DynamicBone and
            // controller components stay.
            if (!containsDynamic)
                return;
            var controls = tran.GetComponentsInChildren<DynamicBoneController>();
            if (controls != null && controls.Length > 0)
            {
                foreach (var c in controls)
                {
                    Destroy(c);
                }
            }

            var bones = tran.GetComponentsInChildren<DynamicBone>();
            if (bones != null && bones.Length > 0)
            {
                foreach (var c in bones)
                {
                    Destroy(c);
                }
            }
        }

        /// <summary>
        /// 换装时获取装备列表
        /// 不要修改此列表
        /// </summary>
        /// <returns></returns>
        public List<BodyPartObject> GetClothesList()
        {
            // Returns the body's own list, not a copy, or null before generation.
            return _avatarBody?.ClothesList;
        }

        /// <summary>
        /// 换装时获取装备列表
        /// </summary>
        /// <returns></returns>
        public List<AssPartObject> GetAccessoriesList()
        {
            return _avatarAccessories?.GetUsedAccessoriesList();
        }

        /// <summary>
        /// 换装时获取装备列表
        /// </summary>
        /// <returns></returns>
        public Dictionary<AvatarFaceType, long> GetHeadMakeupList()
        {
            return _avatarHead?.GetAllUsedIdList();
        }

        /// <summary>
        /// 生成一个avatar
        /// </summary>
        /// <param name="combineMesh">是否合并Mesh</param>
        /// <param name="createdAction">创建好后的回调</param>
        /// <param name="prefabDir">文件路径</param>
        /// <param name="parent">将创建的Avatar添加到哪里</param>
        /// <param name="imperfect">是否创建不完整的avatar数据,只解析骨骼数据和基础数据,其他数据目前需要另外添加(头部,包括身上)</param>
        /// <param name="layer">角色layer</param>
        public void Generate(string prefabDir, GameObject parent, bool combineMesh = true, Action<AvatarCharacterControl> createdAction = null, bool imperfect = false, AvatarLayer layer = AvatarLayer.PostProcessing)
        {
            // Discards any previous body, accessories and action before loading, so calling
            // Generate again rebuilds the character from scratch.
            Release();

            // A null createdAction keeps the callback already stored, such as the one a Builder
            // set.
            if (createdAction != null)
            {
                CreatedAction = createdAction;
            }

            // For example, a directory under "Prefab/Avatar/A/Body" loads from Resources, while a
            // directory outside that prefix loads from asset bundles.
            var service = prefabDir.Contains(AvatarPath) ? _resourcesLoadStrategy : _assetLoadStrategy;
            // Loading is asynchronous, so every helper below is created inside the callback and
            // stays null until it runs.
            service.CreateAllBodyObject(prefabDir, (avatarResList, skeletonResData) =>
            {
                //骨骼是全新创建的,需要重置层级为本层级,以免骨骼层级未初始化值到上一层
                GameObject skeleton = Instantiate(skeletonResData.Part);
                FunctionUtil.ResetAndLayer(skeleton, gameObject, layer);
                skeleton.name = skeletonResData.Name;

                // In imperfect mode only head and skeleton parts build the body, and the full list
                // is kept so a later GeneratePart with an empty directory list can replace the
                // missing parts.
                if (imperfect)
                {
                    //创建不完整的数据,首先调用骨骼,然后使用部位资源创建不完整的AvatarBody
                    var imperfectList = avatarResList.Where(data => data.PartType == AvatarPartType.Head || data.PartType == AvatarPartType.Skeleton).ToList();
                    _avatarBody = new AvatarBody(skeleton, imperfectList, _gender,false,combineMesh,layer);
                    //缓存除骨骼头部之外的角色数据
                    _avatarBody.BasicPartList = avatarResList;
                    imperfectList.Clear();
                }
                else
                {
                    _avatarBody = new AvatarBody(skeleton, avatarResList, _gender,false,combineMesh, layer);
                }

                // The head helper needs the body's HeadObject and skeleton, so the body must be
                // built first.
                _avatarHead = new AvatarHead(_avatarBody.HeadObject, _avatarBody.Skeleton.transform,Gender);
                _avatarAccessories = new AvatarAccessories(skeleton);

                //暂时将整个Avatar添加到父节点中
                FunctionUtil.ResetAndLayer(gameObject, parent, layer);

                // The callback runs after the whole avatar has been reparented, so callers receive
                // it already in place under parent.
                CreatedAction?.InvokeGracefully(this);
            }, UIAdapter.Instance);
        }

        /// <summary>
        /// Works like Generate but uses a fixed gender-specific prefab list from
        /// CreateLowAvatarList and can also combine textures through combineTex.
        /// </summary>
        public void GenerateLow(GameObject parent, bool combineTex = false,bool combineMesh = true, Action<AvatarCharacterControl> createdAction = null, AvatarLayer layer = AvatarLayer.PostProcessing)
        {
            Release();

            if (createdAction != null)
            {
                CreatedAction = createdAction;
            }

            // These prefabs are loaded synchronously with Resources.Load before the asynchronous
            // assembly starts.
            var list = CreateLowAvatarList();

            _resourcesLoadStrategy.CreateAllBodyObject(list, (avatarResList, skeletonResData) =>
            {
                //骨骼是全新创建的,需要重置层级为本层级,以免骨骼层级未初始化值到上一层
                GameObject skeleton = Instantiate(skeletonResData.Part);
                FunctionUtil.ResetAndLayer(skeleton, gameObject, layer);
                skeleton.name = skeletonResData.Name;
                _avatarBody = new AvatarBody(skeleton, avatarResList, _gender,combineTex, combineMesh, layer);
                _avatarHead = new AvatarHead(_avatarBody.HeadObject, _avatarBody.Skeleton.transform,Gender);
                _avatarAccessories = new AvatarAccessories(skeleton);

                //暂时将整个Avatar添加到父节点中
                FunctionUtil.ResetAndLayer(gameObject, parent, layer);

                CreatedAction?.InvokeGracefully(this);
            }, UIAdapter.Instance);
        }

        public void CloneLow(GameObject parent, Action<AvatarCharacterControl> callback = null, AvatarLayer layer = AvatarLayer.PostProcessing)
        {
            // Instantiate copies the whole assembled hierarchy, and the copy's own control runs
            // Awake and gets its own strategies.
            GameObject target = Instantiate(gameObject);
            FunctionUtil.ResetAndLayer(target, parent, layer);
            var newControl = target.GetComponent<AvatarCharacterControl>();
            var originControl = gameObject.GetComponent<AvatarCharacterControl>();

            List<GameObject> list = new List<GameObject>();
            // The first child of the copy becomes entry 0 of the part list, followed by its direct
            // children whose names do not contain "Bip001".
            var transform = target.transform.GetChild(0);
            list.Add(transform.gameObject);
            foreach (Transform child in transform)
            {
                if (!child.name.Contains("Bip001"))
                    list.Add(child.gameObject);
            }

            // Unlike Generate, this callback uses skeleton.Part as it is, without instantiating it
            // again.
            _resourcesLoadStrategy.CreateAllBodyObject(list.ToArray(), (listParts, skeleton) =>
            {
                // The combine settings are copied from this control's body, so the clone matches
                // the source's mesh and material merging.
                newControl._avatarBody = new AvatarBody(skeleton.Part, listParts, _gender, _avatarBody.CombineMaterial, _avatarBody.Combine, true, layer);
                newControl._avatarHead = new AvatarHead(newControl._avatarBody.HeadObject, newControl._avatarBody.Skeleton.transform,Gender);
                // The clone's hair parent is found by looking up, inside the cloned skeleton, the
                // name the source's accessories report for its hair.
                var parentTran = newControl._avatarBody.FindChildRecursion(skeleton.Part.transform, originControl._avatarAccessories.FindObjectNameByType(AvatarAccessoriesType.Hair));
                newControl._avatarAccessories = new AvatarAccessories(skeleton.Part, parentTran, true);

                // The callback receives the new control, not this one, and uses a plain Invoke.
                callback?.Invoke(newControl);
            }, UIAdapter.Instance);
        }

        /// <summary>
        /// 释放克隆时缓存的资源
        /// </summary>
        public void ReleaseCloneLowCache()
        {
            //如果是克隆则释放克隆时的换装资源
            if (this == null)
                return;
            // The "this == null" check above uses Unity's overloaded equality, which is true once
            // the component has been destroyed; then the inactive non-"Bip001" children under the
            // first child are destroyed and the active ones are kept.
            var children = gameObject.transform.GetChild(0);
            foreach (Transform child in children)
            {
                if (!child.name.Contains("Bip001"))
                {
                    if (!child.gameObject.activeSelf)
                    {
                        Destroy(child.gameObject);
                    }
                }
            }
        }

        /// <summary>
        /// 创建一个拥有装备的avatar
        /// </summary>
        /// <param name="dirList"></param>
        /// <param name="delegate"></param>
        /// <param name="layer"></param>
        public void GeneratePart(List<string> dirList, Action<AvatarCharacterControl> @delegate = null, AvatarLayer layer = AvatarLayer.PostProcessing)
        {
            // Turns the list into a dictionary keyed by position, so ["a","b"] becomes {0:"a",
            // 1:"b"}; duplicate paths are allowed because the keys are indexes.
            var dic = new Dictionary<long, string>();
            for (int i = 0; i < dirList.Count; i++)
            {
                dic.Add(i, dirList[i]);
            }

            // Always replaces nothing from the last set (replaceLast false) and allows the created
            // callback (ifInvoke true).
            GeneratePart(dic, @delegate,false, true,layer);
        }


        /// <summary>
        /// 创建复合合成后的avatar
        /// </summary>
        /// <param name="dirList">资源目录列表</param>
        /// <param name="createdDelegate">完成创建后的回调</param>
        /// <param name="replaceLast">是否替换掉原来装备</param>
        /// <param name="ifInvoke">是否调用createdDilegate</param>
        /// <param name="layer"></param>
        public void GeneratePart(Dictionary<long, string> dirList, Action<AvatarCharacterControl> createdDelegate = null, bool replaceLast = false,bool ifInvoke = true, AvatarLayer layer = AvatarLayer.PostProcessing)
        {
            // With nothing to load, an incomplete body is still cleared of its clothing parts
            // through an empty replacement list, and the callback then fires at once.
            if (dirList == null || dirList.Count <= 0)
            {
                //不完整的角色数据需要移除饰品部位和衣服部位
                if (_avatarBody != null && !_avatarBody.isPerfect)
                {
                    _avatarBody.ReplacePartList(new List<PartResData>(), replaceLast);
                }
                createdDelegate?.InvokeGracefully(this);
                return;
            }

            // Regist returns null when this control already has a task in progress; the request is
            // then dropped and the callback fires at once, without loading anything.
            var task = GeneratePartTaskManager.Regist(this, dirList, createdDelegate, replaceLast,ifInvoke, layer);
            if (task == null)
            {
                NorrovelDebug.InfoWhite("GeneratePart<存在正在进行中的任务...>");
                // The implicit bool of a UnityEngine.Object is false once it is destroyed, so no
                // callback reaches a dead control.
                if (ifInvoke && this)
                    createdDelegate?.InvokeGracefully(this);
                return;
            }
            // Always loads through the asset bundle strategy, whatever the paths look like.
            _assetLoadStrategy.CreatePartsObject(dirList, (partList, accessList) =>
            {
                // The control can be destroyed while loading; the task is still marked done so
                // that it does not stay registered.
                if (this == null)
                {
                    NorrovelDebug.InfoWhite("AvatarControl is Destroyed");
                    GeneratePartTaskManager.TaskDone(task);
                    return;
                }

                if (accessList != null && accessList.Count > 0)
                {
                    // Accessories are replaced only when some were loaded, so a load with no
                    // accessory results keeps the current ones.
                    _avatarAccessories?.ReplacePartList(accessList, layer);
                }

                //增加角色部件不完整列表替换
                if ((partList != null && partList.Count > 0) || (_avatarBody != null && !_avatarBody.isPerfect))
                {
                    // An incomplete body goes through ReplacePartList even when no parts loaded,
                    // with an empty list, so its placeholder parts get replaced.
                    partList = partList ?? new List<PartResData>();
                    _avatarBody?.ReplacePartList(partList, replaceLast);
                }

                // On this path the delegate runs whether or not ifInvoke is set; ifInvoke is
                // checked only on the early return above and is also handed to the task manager.
                if (this)
                    createdDelegate?.InvokeGracefully(this);

                // The task is marked done only after the delegate has run.
                GeneratePartTaskManager.TaskDone(task);
            }, UIAdapter.Instance);
        }

        /// <summary>
        /// 直接使用原有基础列表生成,并替换复合的装备
        /// </summary>
        /// <param name="dirList"></param>
        /// <param name="createdDelegate"></param>
        /// <param name="replaceLast"></param>
        /// <param name="layer"></param>
        public void GenerateAccessoriesFromRes(List<string> dirList, Action<AvatarCharacterControl> createdDelegate = null, bool replaceLast = false, AvatarLayer layer = AvatarLayer.PostProcessing)
        {
            // Loads only accessories, through the Resources strategy, and does not register with
            // GeneratePartTaskManager.
            if (dirList == null || dirList.Count <= 0)
            {
                createdDelegate?.InvokeGracefully(this);
                return;
            }

            // Only accessList is applied here; body parts from this load are not handed to the
            // body.
            _resourcesLoadStrategy.CreateAccessoriesGameObject(dirList, (partList, accessList) =>
            {
                if (accessList != null && accessList.Count > 0)
                {
                    _avatarAccessories?.ReplacePartList(accessList, layer);
                }

                if (this)
                    createdDelegate?.InvokeGracefully(this);
            }, UIAdapter.Instance);
        }

        /// <summary>
        /// 查询骨骼的挂点，查到第一个骨骼名 refer目录删减版说明.doc文件
        /// </summary>
        /// <param name="bone">bone.挂点</param>
        /// <returns></returns>
        public Transform GetBone(string bone)
        {
            // Requires a generated body: unlike most members it has no null guard on _avatarBody.
            return _avatarBody.GetBone(bone);
        }

        /// <summary>
        /// 重置Avatar
        /// </summary>
        /// <param name="excludeList"></param>
        public void RestoreBody(List<AvatarPartType> excludeList = null)
        {
            if (_avatarBody != null)
            {
                // Restore returns the restored head part, and the head helper is rebound to it so
                // that later makeup calls target the restored head.
                var bodyPart = _avatarBody.Restore(excludeList);
                _avatarHead.SetHeadObject(bodyPart.Part);
            }
        }

        /// <summary>
        /// 重置饰品
        /// </summary>
        /// <param name="keeps">保留的饰品类型</param>
        /// <param name="layer"></param>
        public void RestoreAccessories(List<AvatarAccessoriesType> keeps = null, AvatarLayer layer = AvatarLayer.PostProcessing)
        {
            // Releases every accessory except the kept types, then reloads default hair unless
            // Hair is among them; keeps null clears everything and loads default hair, while keeps
            // [Hair] leaves the current hair and loads nothing.
            _avatarAccessories?.Release(keeps);
            // 还原头发，默认就要有头发
            WearBasicAccessories(keeps, layer);
        }

        public void RestoreHead()
        {
            // Restores only the head helper's state; body and accessories are untouched.
            _avatarHead?.Restore();
        }

        #endregion

        #region Release Memory

        private void OnDestroy()
        {
            // Destroying the GameObject releases the loaded parts through the same path as an
            // explicit Release.
            Release();
        }

        public void Release()
        {
            // The head helper has no release call here.
            _avatarBody?.Release();
            _avatarAccessories?.Release();
            _avatarAction?.Release();

            // Starts Unity's asynchronous unload of assets that nothing references any more.
            Resources.UnloadUnusedAssets();
        }

        #endregion

        #region WearBasicAccessories

        /// <summary>
        /// 角色基础的饰品项，如头发，创建角色的时候，需要一个基础的饰品项
        /// </summary>
        /// <param name="removes">Wear Basic Accessories</param>
        /// <param name="layer"></param>
        private void WearBasicAccessories(List<AvatarAccessoriesType> removes, AvatarLayer layer)
        {
            // 还原头发，默认就要有头发，传入的饰品里不包含头发
            var list = new List<string>();
            // FindIndex returning a negative value means Hair is absent from the list, so default
            // hair is needed.
            if (removes == null || removes.FindIndex(data => data == AvatarAccessoriesType.Hair) < 0)
            {
                list.Add(Gender == AvatarGender.Female ? AvatarFemaleHairPath : AvatarMaleHairPath);
            }

            // Returns when Hair was in the list, because then there is nothing to load.
            if (list.Count <= 0)
                return;

            // Unlike the other loads in this class, this one passes null rather than
            // UIAdapter.Instance as the last argument.
            _resourcesLoadStrategy.CreateAccessoriesGameObject(list, (partList, accessList) =>
            {
                // Each loaded accessory replaces whatever occupies the same slot, so the default
                // hair overwrites any hair still present.
                accessList.ForEach(data =>
                {
                    _avatarAccessories?.ReplacePart(data, layer);
                });
                Resources.UnloadUnusedAssets();
            }, null);
        }

        /// <summary>
        /// Seven fixed prefabs per gender: head, leg and torso from the Game directory, and foot,
        /// hand, sock and skeleton from the body directory.
        /// </summary>
        private GameObject[] CreateLowAvatarList()
        {
            List<string> resList = new List<string>();
            if (Gender == AvatarGender.Female)
            {
                resList.Add("Prefab/Avatar/Game/B_head_mandy-lite-07");
                resList.Add("Prefab/Avatar/Game/B_leg_mandy-lite-07");
                resList.Add("Prefab/Avatar/Game/B_torso_mandy-lite-07");
                resList.Add("Prefab/Avatar/B/Body/B_foot_mandy-07");
                resList.Add("Prefab/Avatar/B/Body/B_hand_mandy-07");
                resList.Add("Prefab/Avatar/B/Body/B_sock_mandy-07");
                resList.Add("Prefab/Avatar/B/Body/B_skeleton_mandy-07");
            }
            else
            {
                resList.Add("Prefab/Avatar/Game/A_head_shawn-lite-07");
                resList.Add("Prefab/Avatar/Game/A_leg_shawn-lite-07");
                resList.Add("Prefab/Avatar/Game/A_torso_shawn-lite-07");
                resList.Add("Prefab/Avatar/A/Body/A_foot_shawn-07");
                resList.Add("Prefab/Avatar/A/Body/A_hand_shawn-07");
                resList.Add("Prefab/Avatar/A/Body/A_sock_shawn-07");
                resList.Add("Prefab/Avatar/A/Body/A_skeleton_shawn-07");
            }

            var list = new List<GameObject>();
            foreach (string s in resList)
            {
                // Resources.Load returns null for a missing path, and that null is still added, so
                // the array keeps seven entries.
                list.Add(Resources.Load<GameObject>(s));
            }
            Resources.UnloadUnusedAssets();
            return list.ToArray();
        }

        #endregion

        #region Avatar Action

        /// <summary>
        /// Replaced on every read of AvatarActionInstance, and read directly by Update and Replay.
        /// </summary>
        private AvatarActionImpl _avatarAction;
        // 添加表情动画
        public EmotionController emotionController = new EmotionController();

        /// <summary>
        /// 截屏触发时机动作执行的截屏触发action
        /// </summary>
        public Action<string> CaptureAction { get; set; }
        /// <summary>
        /// 文本显示效果
        /// </summary>
        public Action<bool> AcTextAction { get; set; }
        /// <summary>
        /// Arguments are (phase, play count, control): phase 0 when a play starts and phase 1 when
        /// normalized time reaches the end.
        /// </summary>
        public Action<int, int, AvatarCharacterControl> ActionClipAction { get; set; }
        /// <summary>
        /// Invoked by Replay before it restarts the clip, so that callers can reset their own play
        /// counters.
        /// </summary>
        public Action ResetCountAction { get; set; }
        /// <summary>
        /// 动画的时间
        /// </summary>
        public float AnimDuration
        {
            get
            {
                if (_avatarAction == null)
                    return 0f;
                // Zero before any action exists; otherwise FrameCount divided by 30, so a 90-frame
                // action gives 3.
                return _avatarAction.FrameCount / 30;
            }
        }

        /// <summary>
        /// Reading this property has side effects: it releases the current action and builds a new
        /// one, so each read starts from a fresh action; head and body must already exist.
        /// </summary>
        public AvatarActionImpl AvatarActionInstance
        {
            get
            {
                _avatarAction?.Release();
                return _avatarAction = new AvatarActionImpl(_assetLoadStrategy, _avatarHead.GetEmotionAnimator(), _avatarBody.BodyAnimator,emotionController);
            }
        }

        /// <summary>
        /// Clip-tracking state: -2 means off, with no callbacks and no restart; 0 means a start
        /// callback is pending; 0.00001 marks a play in progress.
        /// </summary>
        private float _lastTime = 0f;
        /// <summary>
        /// Incremented at each start callback, so the first play reports 1; Replay sets it to -1 so
        /// the following start reports 0.
        /// </summary>
        private int _actionPlayCount = 0;
        private bool _loop;
        /// <summary>
        /// A one-shot request from Replay to restart once at the end even when not looping; cleared
        /// when used.
        /// </summary>
        private bool _replay;
        private string _extra;//下载Avatar截图图片回传字段

        /// <summary>
        /// 播放空闲动作
        /// </summary>
        public void PlayIdle()
        {
            _loop = true;
            _actionPlayCount = 0;
            // -2 switches clip tracking off, so idle plays without start and end callbacks and
            // without Update restarting it.
            _lastTime = -2;
            ActionClipAction = null;
            AvatarActionInstance.PlayIdleAction(Gender, transform);
        }

        /// <summary>
        /// 播放角色动作
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="loop"></param>
        /// <param name="action">完成播放时的回调，会多次执行回调</param>
        /// <param name="extra">自定义的数据，在 ActionClipAction中有回传校验数据，</param>
        /// <returns></returns>
        public AvatarActionObject PlayAction(string dir, bool loop = false, Action<int,int, AvatarCharacterControl> action = null,string extra = null)
        {
            _loop = loop;
            _extra = extra;
            ActionClipAction = action;
            // Putting _lastTime at 0 makes the next Update fire the start callback with count 1.
            ResetPlayArgs();
            return AvatarActionInstance.PlayAction(this, dir, Gender, transform);
        }

        /// <summary>
        /// 播放角色动作
        /// </summary>
        /// <param name="actionObject"></param>
        /// <param name="isLoop"></param>
        /// <param name="action">完成播放时的回调，会多次执行回调</param>
        /// <param name="extra">自定义的数据，在 ActionClipAction中有回传校验数据，</param>
        /// <param name="resetCountAction">重置当前播放帧数后调用的action，用于更新播放次数等操作</param>
        public void PlayAction(AvatarActionObject actionObject, bool isLoop = true, Action<int,int, AvatarCharacterControl> action = null, string extra = null, Action resetCountAction=null)
        {
            _loop = isLoop;
            _extra = extra;
            ActionClipAction = action;
            // Only this overload sets ResetCountAction; the other PlayAction leaves the previous
            // one in place.
            ResetCountAction = resetCountAction;
            ResetPlayArgs();
            AvatarActionInstance.PlayAction(this, actionObject, transform);
        }
        
        /// <summary>
        /// 帧驱动模式,逐帧加载
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="extra"></param>
        public void PlayActionByFrame(string dir, string extra = null)
        {
            _loop = false;
            _extra = extra;
            _actionPlayCount = 0;
            // Frame-driven playback runs with clip tracking off.
            _lastTime = -2;
            ActionClipAction = null;
            AvatarActionInstance.PlayActionByFrame(dir,Gender,transform);
        }

        /// <summary>
        /// 帧驱动模式,逐帧加载
        /// </summary>
        /// <param name="actionObject"></param>
        /// <param name="extra"></param>
        public void PlayActionByFrame(AvatarActionObject actionObject, string extra = null)
        {
            _loop = false;
            _extra = extra;
            _actionPlayCount = 0;
            _lastTime = -2;
            // This overload keeps ActionClipAction, but with _lastTime at -2 it is never invoked.
            AvatarActionInstance.PlayActionByFrame(actionObject, transform);
        }

        private void ResetPlayArgs()
        {
            _lastTime = 0;
            _actionPlayCount = 0;
        }

        private void Update()
        {
            // Clip handling runs before the null check because it does its own checks, including
            // one on the body.
            ResolveClipActionInvoke();
            if (_avatarAction == null || _avatarAction.BodyAnimator == null)
                return;
            // The layer 0 state is read once and shared by the text, capture and emotion steps.
            var asi = _avatarAction.BodyAnimator.GetCurrentAnimatorStateInfo(0);
            ResolveTextInvoke(asi);
            ResolveCaptureScreenInvoke(asi, _extra);
            PlayEmotion(asi);
        }

        private void ResolveClipActionInvoke()
        {
            if (ActionClipAction == null)
                return;
            if (_avatarAction == null || _avatarBody==null || _avatarAction.BodyAnimator == null)
                return;

            // Tracking is off after Stop, after a non-looping end, and during idle or frame-driven
            // play.
            if (_lastTime <= -2)
                return;
            var asi = _avatarAction.BodyAnimator.GetCurrentAnimatorStateInfo(0);
            float nowTime = asi.normalizedTime;
            // Example: after PlayAction the count goes to 1, callback (0,1) fires, and _lastTime
            // becomes 0.00001.
            if (_lastTime == 0)
            {
                _actionPlayCount++;
                ActionClipAction?.Invoke(0, _actionPlayCount, this);
                _lastTime = 0.00001f;
            }
            // With _lastTime at 0.00001 this test reduces to normalizedTime >= 1: at 0.99 nothing
            // happens, and at 1.0 callback (1,count) fires.
            if (nowTime + 0.00001f - _lastTime >= 1)
            {
                ActionClipAction?.Invoke(1, _actionPlayCount, this);
                _lastTime = -2;
                // When looping or after Replay(true), the clip restarts and _lastTime returns to
                // 0, so the next frame fires start callback (0,count+1); otherwise tracking stays
                // off.
                if (_loop||_replay)
                {
                    _lastTime = 0;
                    _replay = false;
                    // Restarts the same state on layer 0 at normalized time 0, and the emotion
                    // animator is restarted the same way to stay in sync.
                    _avatarAction.BodyAnimator.Play(asi.shortNameHash, 0, 0);
                    //触发重播时，同时需要重播表情动画
                    var emotionAsi = _avatarAction.EmotionAnimator.GetCurrentAnimatorStateInfo(0);
                    _avatarAction.EmotionAnimator.Play(emotionAsi.shortNameHash, 0, 0);
                    _avatarAction.ReplayEffect();
                    _avatarAction.EmotionController.Reset();
                    if (isActiveAndEnabled)
                    {
                        // Unity cannot start a coroutine on an inactive or disabled behaviour,
                        // hence the check.
                        StartCoroutine(_avatarAction.StopDynamicBone(transform));
                    }
                }
            }
        }

        /// <summary>
        /// 重播动作
        /// </summary>
        /// <param name="replay">是否只是播放一次</param>
        public void Replay(bool replay=false)
        {
            // Does nothing before an action and a body exist.
            if (_avatarAction == null || _avatarBody == null || _avatarAction.BodyAnimator == null)
                return;
            // Example: count -1 and _lastTime 0 make the next Update fire start callback (0,0);
            // with replay true the end then restarts once more even without looping.
            _actionPlayCount = -1;
            _lastTime = 0;
            ResetCountAction?.Invoke();
            _replay = replay;
            var asi = _avatarAction.BodyAnimator.GetCurrentAnimatorStateInfo(0);
            // Restarts body, emotion animator, effects and emotion controller together, the same
            // steps the looping branch of ResolveClipActionInvoke takes.
            _avatarAction.BodyAnimator.Play(asi.shortNameHash, 0, 0);
            var emotionAsi = _avatarAction.EmotionAnimator.GetCurrentAnimatorStateInfo(0);
            _avatarAction.EmotionAnimator.Play(emotionAsi.shortNameHash, 0, 0);
            _avatarAction.ReplayEffect();
            _avatarAction.EmotionController.Reset();
            if (isActiveAndEnabled)
            {
                StartCoroutine(_avatarAction.StopDynamicBone(transform));
            }
        }

        /// <summary>
        /// 停止播放动作
        /// </summary>
        public void Stop()
        {
            // The value -2 is the off state, so no further clip callbacks fire and the clip is not restarted.
            _lastTime = -2;
        }

        private void ResolveCaptureScreenInvoke(AnimatorStateInfo asi, string extra)
        {
            // The captured flag lives on the action object, which is rebuilt on each play.
            if (_avatarAction.IsCaptured)
                return;
            var endFrame = _avatarAction.FrameCount;
            // A capture frame of zero or less turns capture off for this action.
            if (_avatarAction.CaptureFrameNum <= 0)
                return;
            // The current frame is rounded up: with FrameCount 60 and capture frame 30, normalized
            // time 0.49 gives ceil(29.4) = 30, which fires.
            if (CaptureAction != null && (Math.Ceiling(asi.normalizedTime * endFrame)) >= _avatarAction.CaptureFrameNum)
            {
                // The flag is set before the callback runs, so the capture fires at most once per
                // action object.
                _avatarAction.IsCaptured = true; //截图只触发一次
                CaptureAction.InvokeGracefully(extra);
                NorrovelDebug.InfoLightblue($"将要截屏，当前帧数:{asi.normalizedTime * endFrame}");
            }
        }

        private void ResolveTextInvoke(AnimatorStateInfo asi)
        {
            // No text handling while the animator is in the state named "idle".
            if (asi.IsName("idle"))
            {
                return;
            }
            var endFrame = _avatarAction.FrameCount;
            if (endFrame <= 0)
            {
                return;
            }
            if (AcTextAction == null)
                return;
            // Unlike capture, the frame is not rounded: with FrameCount 100, start 20 and end 50,
            // normalized time 0.21 gives 21 and shows the text, and 0.5 gives 50 and hides it.
            var actFrame = asi.normalizedTime * endFrame;
            if (actFrame > _avatarAction.TextFrameNum && !_avatarAction.ActionTextState)
            {
                AcTextAction(true);
                _avatarAction.ActionTextState = true;
            }
            // Hiding needs an end frame after the start frame; otherwise the text stays shown once
            // it has appeared.
            if (_avatarAction.TextEndFrameNum > _avatarAction.TextFrameNum && actFrame >= _avatarAction.TextEndFrameNum && _avatarAction.ActionTextState)
            {
                AcTextAction(false);
                _avatarAction.ActionTextState = false;
            }
        }
        
        private void PlayEmotion(AnimatorStateInfo asi)
        {
            // 播放表情动画
            _avatarAction.EmotionController.Update(asi.normalizedTime * _avatarAction.FrameCount);
        }

        #endregion

        #region Set Head

        /// <summary>
        /// Created on first read and reused after that.
        /// </summary>
        private NrAssetBundleService NrAssetBundleService
        {
            get
            {
                if (_nrAssetBundleService == null)
                {
                    _nrAssetBundleService = NrAssetBundleService.Create();
                }
                return _nrAssetBundleService;
            }
        }

        private NrAssetBundleService _nrAssetBundleService;

        /// <summary>
        /// 调整面部形态
        /// </summary>
        public void SetBlendShapeWeight(int index, float weight, SmrType smrType = SmrType.head_00)
        {
            _avatarHead?.SetBlendShapeWeight(index, weight, smrType);
        }

        /// <summary>
        /// 设置非整形脸
        /// </summary>
        /// <param name="resPath"></param>
        public void RebuildFace(string resPath)
        {
            // Passes -1 as the id, the same default the makeup setters below use.
            _avatarHead?.SetHeadFace(resPath, -1);
        }

        /// <summary>
        /// 设置睫毛
        /// </summary>
        public void SetEyelash(string resPath, long id = -1)
        {
            // Each makeup setter forwards the resource path and id to the head helper, and does
            // nothing before generation.
            _avatarHead?.SetHeadEyeLash(resPath, id);
        }

        public void SetEyeBrow(string resPath, long id = -1)
        {
            _avatarHead?.SetEyeBrow(resPath, id);
        }

        public void SetBlusher(string resPath, long id = -1)
        {
            _avatarHead?.SetBlusher(resPath, id);
        }

        public void SetEyeShadow(string resPath, long id = -1)
        {
            _avatarHead?.SetEyeShadow(resPath, id);
        }

        public void SetLipstick(string resPath, long id = -1)
        {
            _avatarHead?.SetLipstick(resPath, id);
        }

        public void SetEyeLine(string resPath, long id = -1)
        {
            _avatarHead?.SetEyeLine(resPath, id);
        }

        public void SetModifyFaces(string resPath, long id = -1)
        {
            _avatarHead?.SetModifyFaces(resPath, id);
        }

        public void SetEyePupil(string resPath, long id = -1)
        {
            _avatarHead?.SetEyePupil(resPath, id);
        }

        public void SetBrowColor(Texture texture)
        {
            _avatarHead?.SetBrowColor(texture);
        }

        public void SetEyeLineColor(Texture texture)
        {
            _avatarHead?.SetEyeLineColor(texture);
        }

        public void SetEyeColor(Texture texture)
        {
            _avatarHead?.SetEyeColor(texture);
        }

        public void SetEyeLashColor(Texture texture)
        {
            _avatarHead?.SetEyeLashColor(texture);
        }

        public void SetHairColor(string materialPath)
        {
            if (string.IsNullOrEmpty(materialPath))
            {
                // An empty path falls back to the default hair prefab for the current gender, read
                // as an asset and not as a scene instance.
                var hairObj = Resources.Load<GameObject>(Gender == AvatarGender.Female ? AvatarFemaleHairPath : AvatarMaleHairPath);
                if (hairObj == null)
                    return;
                var smRenderers = hairObj.GetComponentsInChildren<Renderer>();
                if (smRenderers == null || smRenderers.Length <= 0)
                    return;
                //寻找正确的shader
                Material targetMat = null;
                // Takes the shared material of the first renderer whose material and shader are
                // both present.
                foreach (var render in smRenderers)
                {
                    if (render.sharedMaterial != null && render.sharedMaterial.shader != null)
                    {
                        targetMat = render.sharedMaterial;
                        break;
                    }
                }
                if (targetMat != null)
                {
                    _avatarAccessories?.SetHairColor(targetMat);
                }
            }
            else
            {
                // A non-empty path loads the material asynchronously from an asset bundle;
                // StartCoroutine needs this behaviour to be active.
                StartCoroutine(LoadAssetBundle(materialPath));
            }
        }

        private IEnumerator LoadAssetBundle(string assetBundlePath)
        {
            // If the path is an existing directory, the first file of nonzero length that GetFiles
            // returns is loaded; otherwise the path is treated as the bundle file itself.
            DirectoryInfo dir = new DirectoryInfo(assetBundlePath);
            FileInfo target = null;
            var fileInfos = dir.Exists ? dir.GetFiles() : new FileInfo[0];
            foreach (var fileInfo in fileInfos)
            {
                if (fileInfo.Length > 0)
                {
                    target = fileInfo;
                    break;
                }
            }
            if (target != null)
            {
                assetBundlePath = target.FullName;
            }
            AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(assetBundlePath);

            // Suspends the coroutine until the asynchronous bundle load has finished.
            yield return request;

            AssetBundle bundle = request.assetBundle;
            if (bundle == null)
            {
                NorrovelDebug.ErrorRed("LoadAssetBundle:Failed to load AssetBundle!");
            }
            else
            {
                // Only the first material in the bundle is applied to the hair.
                var mats = bundle.LoadAllAssets<Material>();
                if (mats != null && mats.Length > 0)
                {
                    _avatarAccessories?.SetHairColor(mats[0]);
                }

                // Unload(false) releases the bundle but keeps the assets already loaded from it,
                // so the applied material stays valid.
                bundle.Unload(false);
            }
        }

        #endregion

        #region Adjust

        public void SetButyLenseAlpha(float alpha)
        {
            _avatarHead?.SetButyLenseAlpha(alpha);
        }

        public void SetEyeShadowAlpha(float alpha)
        {
            _avatarHead?.SetEyeShadowAlpha(alpha);
        }

        public void SetLipColorAlpha(float alpha)
        {
            _avatarHead?.SetLipColorAlpha(alpha);
        }

        public void SetMoifyFacesAlpha(float alpha)
        {
            _avatarHead?.SetMoifyFacesAlpha(alpha);
        }

        public void SetBlusherAlpha(float alpha)
        {
            _avatarHead?.SetBlusherAlpha(alpha);
        }

        ///
        /// Face Bone 调整整脸参数
        ///

        /// <summary>
        /// 调整整个骨架
        /// </summary>
        /// <param name="skeleton"></param>
        public void AdjustAllFace(Dictionary<string, List<float>> skeleton)
        {
            // Passes the whole parameter map to the head helper in one call.
            _avatarHead?.AdjustAllFace(skeleton);
        }

        /// <summary>
        /// 调整面型
        /// </summary>
        public void RestoreFaceBones()
        {
            _avatarHead?.RestoreFaceBones();
        }

        /// <summary>
        /// 调整脸部长度,值不能超过 ±10,超过 10 后返回原始长度
        /// </summary>
        public void AdjustFaceLength(float value)
        {
            _avatarHead?.AdjustFaceLength(value);
        }

        /// <summary>
        /// 调整脸部宽度
        /// </summary>
        public void AdjustFaceWidth(float value, List<double> orgLeftValue, List<double> orgRightValue)
        {
            _avatarHead?.AdjustFaceWidth(value, orgLeftValue, orgRightValue);
        }

        /// <summary>
        /// 调整下颌长度,值不能超过 ±10,超过 10 后返回原始长度
        /// </summary>
        public void AdjustJawLength(float value)
        {
            _avatarHead?.AdjustJawLength(value);
        }

        /// <summary>
        /// 调整下颌宽度
        /// </summary>
        public void AdjustJawWidth(float value)
        {
            _avatarHead?.AdjustJawWidth(value);
        }

        /// <summary>
        /// 调整眼距
        /// </summary>
        public void AdjustEyeMargin(float value)
        {
            _avatarHead?.AdjustEyeMargin(value);
        }

        /// <summary>
        /// 调整眼睛大小
        /// </summary>
        public void AdjustEyeSize(float value, PartSide side)
        {
            _avatarHead?.AdjustEyeSize(value, side);
        }

        /// <summary>
        /// 调整眼睛开合度是对调整眼睛大小的整数映射，目前暂时采用的是线性公式。
        /// </summary>
        /// <code>
        /// 映射公式：y＝（x+7）/21，x属于[-7,14]，为输入参数的范围；y属于[0,1]，为输出给美术的参数的范围。
        /// </code>
        /// <param name="value"></param>
        /// <param name="side"></param>
        public void AdjustEyeOnOff(float value, PartSide side)
        {
            _avatarHead?.AdjustEyeOnOff(value, side);
        }

        /// <summary>
        /// 眼睛缩放，改变了眼瞳高宽比，默认为1，建议值为[0.8, 1.25]
        /// </summary>
        /// <param name="value"></param>
        /// <param name="side"></param>
        public void SetEyeEyeScale(float value, PartSide side)
        {
            // Forwards to the per-side AdjustEyeScale overload of the head helper, unlike
            // AdjustEyeScale below, which sets both sides at once.
            _avatarHead?.AdjustEyeScale(value, side);
        }

        public Dictionary<string, List<double>> GetAdjustBoneParams()
        {
            // Returns null before the head helper exists.
            return _avatarHead?.GetAdjustBoneParams();
        }

        public List<double> GetBoneParam(string part)
        {
            return _avatarHead?.GetBoneParam(part);
        }

        public float BoneValue(AvatarPart part)
        {
            // Falls back to AvatarPinchSetting.BoneInitValue when no head helper exists yet.
            return _avatarHead?.BoneValue(part) ?? AvatarPinchSetting.BoneInitValue;
        }

        /// <summary>
        /// 调整眼睛大小（引擎输入：[0,2]）
        /// </summary>
        public void AdjustEyeScale(float lScale = 1f, float rScale = 1f)
        {
            _avatarHead?.AdjustEyeScale(lScale, rScale);
        }

        /// <summary>
        /// 调整眼睛角度
        /// </summary>
        public void AdjustEyeAngle(float value, List<double> orgLeftValue, List<double> orgRightValue, PartSide side)
        {
            _avatarHead?.AdjustEyeAngle(value, orgLeftValue, orgRightValue, side);
        }

        /// <summary>
        /// 调整两眉间距
        /// </summary>
        public void AdjustEyeBrowSpacing(float value)
        {
            _avatarHead?.AdjustEyeBrowSpacing(value);
        }

        public void AdjustEyeBrowHeight(float value, PartSide side)
        {
            _avatarHead?.AdjustEyeBrowHeight(value, side);
        }

        /// <summary>
        /// 调整鼻翼宽度
        /// </summary>
        public void AdjustNosewingWidth(float value)
        {
            _avatarHead?.AdjustNosewingWidth(value);
        }

        /// <summary>
        /// 调整鼻子高度
        /// </summary>
        public void AdjustNoseHeight(float value)
        {
            _avatarHead?.AdjustNoseHeight(value);
        }

        /// <summary>
        /// 调整鼻子大小
        /// </summary>
        public void AdjustNoseSize(float value)
        {
            _avatarHead?.AdjustNoseSize(value);
        }

        /// <summary>
        /// 调整嘴型大小
        /// </summary>
        public void AdjustMouthSize(float value)
        {
            _avatarHead?.AdjustMouthSize(value);
        }

        /// <summary>
        /// 调整嘴型位置
        /// </summary>
        public void AdjustMouthHeight(float value)
        {
            _avatarHead?.AdjustMouthHeight(value);
        }

        /// <summary>
        /// 调整嘴部厚度
        /// </summary>
        public void AdjustMouthThick(float value)
        {
            _avatarHead?.AdjustMouthThick(value);
        }

        #endregion

        #region Freeze

        /// <summary>
        /// 对身体部位添加材质
        /// </summary>
        /// <param name="path"></param>
        /// <param name="headTypes">头部的特殊部位</param>
        public void AppendMaterial(string path, List<AvatarHeadType> headTypes)
        {
            // Adds a material to body parts and passes the head types on, unlike
            // AppendSkinPartMaterial, which swaps the part's own material.
            _avatarBody?.AppendMaterial(path, headTypes);
        }

        public void PlayFreeze()
        {
            // Swaps in the ice material, then reuses or adds the freeze animation component and
            // plays it.
            AppendSkinPartMaterial("FX/material/fx_mat_ice_d_09");
            var freeze = gameObject.GetComponent<Avatar.Utils.AvatarFreezeAnimControl>();
            if (freeze == null)
            {
                freeze = gameObject.AddComponent<Avatar.Utils.AvatarFreezeAnimControl>();
            }
            freeze.Play();
        }

        public void StopFreeze()
        {
            // Removes by bare name, which matches the last segment of the path PlayFreeze applies;
            // the two strings must change together.
            RemoveMaterialByName("fx_mat_ice_d_09");
            var freeze = gameObject.GetComponent<Avatar.Utils.AvatarFreezeAnimControl>();
            if (freeze)
            {
                freeze.Stop();
                // The component is destroyed after stopping, so the next PlayFreeze adds a new
                // one.
                Destroy(freeze);
            }
        }

        /// <summary>
        /// 对部位自身添加材质，此材质替换为部位自带材质
        /// </summary>
        /// <param name="path"></param>
        public void AppendSkinPartMaterial(string path)
        {
            _avatarBody?.AppendSkinPartMaterial(path);
        }

        public void RemoveMaterialByName(string matName)
        {
            _avatarBody?.RemoveMaterialByName(matName);
        }

        #endregion

        #region Accessories

        public void RemoveAccessories(AvatarAccessoriesType type)
        {
            // Does nothing before generation, since the accessories helper is still null.
            _avatarAccessories?.RemovePart(type);
        }

        #endregion

        #region Builder

        /// <summary>
        /// Fluent setup: each setter writes to the control and returns the builder, and Build or
        /// BuildLow starts asynchronous generation and returns the control before assembly
        /// finishes.
        /// </summary>
        public sealed class Builder
        {
            private AvatarCharacterControl _control;

            public Builder()
            {
                // Creates a new empty GameObject; AddComponent runs Awake at once, so the
                // strategies exist before any setter.
                _control = new GameObject().AddComponent<AvatarCharacterControl>();
            }

            public Builder Gender(AvatarGender gender)
            {
                _control.Gender = gender;
                return this;
            }

            public Builder Name(string name)
            {
                // No body exists yet, so only the GameObject is renamed.
                _control.SetName(name);
                return this;
            }

            public Builder UserId(string userId)
            {
                _control.UserId = userId;
                return this;
            }

            public Builder CaptureAction(Action<String> action)
            {
                _control.CaptureAction = action;
                return this;
            }

            public Builder AcTextAction(Action<Boolean> action)
            {
                _control.AcTextAction = action;
                return this;
            }

            /// <summary>
            /// 创建回调
            /// </summary>
            public Builder CreatedAction(Action<AvatarCharacterControl> createdAction)
            {
                _control.CreatedAction = createdAction;
                return this;
            }

            /// <summary>
            /// 创建avatar
            /// </summary>
            public AvatarCharacterControl Build(GameObject parent, bool combineMesh = true, bool imperfect = false, AvatarLayer layer = AvatarLayer.PostProcessing)
            {
                // Uses the directory chosen by the Gender setter, so Gender must be called first;
                // passing the stored CreatedAction makes Generate keep it.
                _control.Generate(_control._modelFullName, parent, combineMesh, _control.CreatedAction, imperfect, layer);
                return _control;
            }

            /// <summary>
            /// 创建低模回调
            /// </summary>
            public AvatarCharacterControl BuildLow(GameObject parent,
                bool combineMat = false,
                bool combineMesh = true,
                AvatarLayer layer = AvatarLayer.PostProcessing)
            {
                // Does not use _modelFullName; the gender picks the fixed low-poly list inside
                // CreateLowAvatarList.
                _control.GenerateLow(parent, combineMat, combineMesh, _control.CreatedAction,layer);
                return _control;
            }
        }

        #endregion
    }
}
