/*
 * Loads avatar body parts, accessories and action animations from AssetBundle files on disk, where
 * each directory holds a JSON config file named "cc" that is read with LitJson. Body, part and
 * accessory loading run as coroutines hosted on a MonoBehaviour the caller supplies; they load
 * bundles asynchronously and pass the results to a completion callback. Action loading is
 * synchronous and returns the built object. LoadPartFromFile does the work for both the part-list
 * and accessory-list coroutines, which wait on it one directory at a time and collect what its
 * callback delivers. Each bundle that loads is released with Unload(false) once its assets are
 * taken, so those assets stay usable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Avatar.Model;
using LitJson;
using UnityEngine;

namespace Avatar
{
    /// <summary>
    /// AssetBundle资源服务
    /// </summary>
    public class AvAssetBundleService : AvAssetBaseStrategy
    {
        /// <summary>
        /// 创建身体部位对应的游戏对象
        /// </summary>
        /// <param name="bodyDir"></param>
        /// <param name="completeDelegate"></param>
        /// <param name="mono"></param>
        public override void CreateAllBodyObject(string bodyDir, Action<List<PartResData>, PartResData> completeDelegate,
            MonoBehaviour mono = null)
        {
            // With an empty directory nothing is started, so completeDelegate is never called.
            if (string.IsNullOrEmpty(bodyDir))
            {
                return;
            }

            // No MonoBehaviour means no coroutine host; the call then does nothing and the
            // callback never fires.
            if (mono != null)
            {
                mono.StartCoroutine(LoadBodyFromFile(bodyDir, completeDelegate));
            }
        }

        /// <summary>
        /// 创建部位数组
        /// </summary>
        /// <param name="partList"></param>
        /// <param name="completeDelegate"></param>
        /// <param name="mono"></param>
        public override void CreateAllBodyObject(GameObject[] partList, Action<List<PartResData>, PartResData> completeDelegate,
            MonoBehaviour mono = null)
        {
        }

        /// <summary>
        /// 创建部位游戏对象
        /// </summary>
        /// <param name="partList"></param>
        /// <param name="delegate"></param>
        /// <param name="mono"></param>
        public override void CreatePartsObject(Dictionary<long, string> partList,
            Action<List<PartResData>, List<AccessoriesResData>> @delegate, MonoBehaviour mono = null)
        {
            // Both a list and a host are required; otherwise the delegate is never invoked.
            if (partList == null || mono == null)
            {
                return;
            }

            // The coroutine works through the dictionary entries in enumeration order and reports
            // everything through one callback at the end.
            mono.StartCoroutine(LoadPartListFromFile(partList, @delegate));
        }

        /// <summary>
        /// 创建配件游戏对象
        /// </summary>
        /// <param name="partList"></param>
        /// <param name="partCompleteDelegate"></param>
        /// <param name="mono"></param>
        public override void CreateAccessoriesGameObject(List<string> partList,
            Action<List<PartResData>, List<AccessoriesResData>> partCompleteDelegate, MonoBehaviour mono = null)
        {
            // A null list returns without starting anything or invoking the callback.
            if (partList == null)
            {
                return;
            }

            if (mono != null)
            {
                // Without a host MonoBehaviour this line is skipped and the callback is never
                // invoked.
                mono.StartCoroutine(LoadAccessListFromFile(partList, partCompleteDelegate));
            }
        }
        

        /// <summary>
        /// 创建动作
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="gender"></param>
        /// <returns></returns>
        public override AvatarActionObject CreateActionObject(string dir, AvatarGender gender = AvatarGender.Female)
        {
            //默认为女性动作
            AvatarActionObject actionObject = new AvatarActionObject();

            //动作配置文件
            SingleActionConfigData configData = ParseActionJson(dir);
            // Null here means the "cc" config could not be read or was empty. This differs from a
            // returned object whose emotion or body files were simply absent.
            if (configData == null)
            {
                return null;
            }

            //情绪
            if (configData.IsExistEmotion)
            {
                // The emotion bundle file named in the config is resolved relative to dir. If it
                // is missing, the action object gets no emotion data at all.
                string emotionPath = Path.Combine(dir, configData.emotion.file);
                if (File.Exists(emotionPath))
                {
                    // The bundle loads synchronously. It is released with Unload(false) after use,
                    // which keeps the loaded controller alive.
                    AssetBundle emoAssetBundle = AssetBundle.LoadFromFile(emotionPath);

                    //情绪数据
                    var emotionData = configData.FindEmotionData(gender);
                    if (emotionData != null)
                    {
                        // An empty prefab name leaves EmotionControl unset, but the key and value
                        // below are still copied.
                        if (!string.IsNullOrEmpty(emotionData.prefab))
                        {
                            actionObject.EmotionControl =
                                emoAssetBundle.LoadAsset<RuntimeAnimatorController>(emotionData.prefab);
                        }

                        actionObject.EmotionKey = emotionData.key;
                        actionObject.EmotionValue = emotionData.value;
                    }

                    //卸载
                    emoAssetBundle.Unload(false);
                }
            }

            //身体
            if (configData.IsExistBody)
            {
                string bodyPath = Path.Combine(dir, configData.body.file);
                if (File.Exists(bodyPath))
                {
                    AssetBundle assetBundle = AssetBundle.LoadFromFile(bodyPath);
                    var bodyData = configData.FindBodyData(gender);

                    //动作
                    if (bodyData != null)
                    {
                        // SetByConfig gets the bundle before it is unloaded, so any assets it
                        // needs must be loaded inside that call.
                        actionObject.SetByConfig(assetBundle, bodyData, gender);
                        // Frame numbers are copied only when body data exists for the requested
                        // gender.
                        actionObject.CaptureFrameNum = bodyData.captureFrameNum;
                        actionObject.TextFrameNum = bodyData.textFrameNum;
                        actionObject.TextEndFrameNum = bodyData.textEndFrameNum;
                    }

                    //卸载
                    assetBundle.Unload(false);
                }
            }

            // If both bundle files are missing, the returned object carries neither emotion nor
            // body data.
            return actionObject;
        }

        /// <summary> 
        /// 创建双人动作对象 
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="firstGender"></param>
        /// <param name="secondGender"></param>
        /// <returns></returns>
        public override DoubleActionObject CreateDoubleActionObject(string dir, AvatarGender firstGender,
            AvatarGender secondGender)
        {
            //添加日志
            Debug.Log("CreateDoubleActionObject dir " + dir);

            //创建结果
            AvatarActionObject firstResult = new AvatarActionObject();
            // Both per-person objects are created first and wrapped in the result. Most early
            // exits below therefore still return a non-null pair with unfilled halves.
            AvatarActionObject secondResult = new AvatarActionObject();

            DoubleActionObject result = new DoubleActionObject(firstResult, secondResult);

            //获取动作配置文件
            string actionConfig = string.Empty;
            try
            {
                // Read errors are only logged and leave actionConfig empty, which the next check
                // turns into the unfilled result.
                actionConfig = File.ReadAllText(Path.Combine(dir, "cc"));
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }

            if (string.IsNullOrEmpty(actionConfig))
            {
                return result;
            }

            //转换成动作配置文件数据对象
            DoubleActionConfigData actionConfigData = JsonMapper.ToObject<DoubleActionConfigData>(actionConfig);
            // A config that deserializes to null also returns the unfilled pair rather than null.
            if (actionConfigData == null)
            {
                return result;
            }

            //存在情绪
            if (actionConfigData.IsExistEmotion)
            {
                //从assetbundle文件中 读取情绪
                AssetBundle emoAssetBundle =
                    AssetBundle.LoadFromFile(Path.Combine(dir, actionConfigData.emotion.file));

                // The list is read by position, index 0 for the first person and 1 for the second.
                // Fewer than two entries gives neither person emotion data.
                var emotionDataList =
                    actionConfigData.FindEmotionDataList(firstGender, secondGender); //读取两人情绪

                // The bundle is null-checked here because, unlike the single-person path, no
                // File.Exists test runs before LoadFromFile.
                if (emoAssetBundle != null && emotionDataList != null && emotionDataList.Count >= 2)
                {
                    var firstEmoData = emotionDataList[0];
                    var secondEmoData = emotionDataList[1];

                    if (!string.IsNullOrEmpty(firstEmoData.prefab))
                    {
                        firstResult.EmotionControl =
                            emoAssetBundle.LoadAsset<RuntimeAnimatorController>(firstEmoData.prefab);
                    }

                    firstResult.EmotionKey = firstEmoData.key;
                    firstResult.EmotionValue = firstEmoData.value;

                    if (!string.IsNullOrEmpty(secondEmoData.prefab))
                    {
                        secondResult.EmotionControl =
                            emoAssetBundle.LoadAsset<RuntimeAnimatorController>(secondEmoData.prefab);
                    }

                    secondResult.EmotionKey = secondEmoData.key;
                    secondResult.EmotionValue = secondEmoData.value;
                }

                //卸载
                if (emoAssetBundle != null)
                {
                    // Unload(false) keeps the controllers loaded above usable after the bundle is
                    // released.
                    emoAssetBundle.Unload(false);
                }
            }

            //存在动作
            if (actionConfigData.IsExistBody)
            {
                //动作包
                var actionPackage = actionConfigData.FindActionPackage(firstGender, secondGender);
                // A missing action package is the only case that returns null instead of the pair.
                // Callers must handle both null and a partly filled result.
                if (actionPackage == null)
                {
                    // Any emotion data already filled in is discarded along with the pair.
                    return null;
                }

                // Both people share one package, so both get the same capture, text and text-end
                // frame numbers.
                firstResult.CaptureFrameNum = actionPackage.captureFrameNum;
                firstResult.TextFrameNum = actionPackage.textFrameNum;
                firstResult.TextEndFrameNum = actionPackage.textEndFrameNum;

                secondResult.CaptureFrameNum = actionPackage.captureFrameNum;
                secondResult.TextFrameNum = actionPackage.textFrameNum;
                secondResult.TextEndFrameNum = actionPackage.textEndFrameNum;

                //读取动作资源包
                AssetBundle assetBundle = AssetBundle.LoadFromFile(Path.Combine(dir, actionConfigData.body.file));

                //动作数据
                var dataList = actionConfigData.FindBodyDataList(firstGender, secondGender); //读取两人动作

                // The same two-entry rule applies. If it fails, the frame numbers set above remain
                // but neither person gets animation assets.
                if (assetBundle != null && dataList != null && dataList.Count >= 2)
                {
                    var firstBodyData = dataList[0];
                    var secondBodyData = dataList[1];

                    firstResult.SetByConfig(assetBundle, firstBodyData, firstGender);
                    secondResult.SetByConfig(assetBundle, secondBodyData, secondGender);
                }

                //卸载
                if (assetBundle != null)
                {
                    // The bundle is released after both SetByConfig calls, so both must finish
                    // with it synchronously.
                    assetBundle.Unload(false);
                }
            }

            return result;
        }

        /// <summary>
        /// 解析动作配置文件
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        private SingleActionConfigData ParseActionJson(string dir)
        {
            //动作配置文件
            string actionConfig = string.Empty;
            try
            {
                // Read failures are logged and fall through to return null, which
                // CreateActionObject treats as "no action".
                actionConfig = File.ReadAllText(Path.Combine(dir, "cc"));
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }

            if (!string.IsNullOrEmpty(actionConfig))
            {
                //转换成动作配置文件数据对象
                return JsonMapper.ToObject<SingleActionConfigData>(actionConfig);
            }

            return null;
        }

        /// <summary>
        /// 加载配件列表
        /// </summary>
        /// <param name="partList"></param>
        /// <param name="delegate"></param>
        /// <returns></returns>
        private IEnumerator LoadAccessListFromFile(List<string> partList,
            Action<List<PartResData>, List<AccessoriesResData>> @delegate)
        {
            // Only accessories are kept. Part results from LoadPartFromFile are ignored, and the
            // callback receives null for the part list.
            var accessObjectList = new List<AccessoriesResData>();
            foreach (var partData in partList)
            {
                // Yielding the nested enumerator makes Unity run it to completion before the next
                // directory starts. A directory that fails to load contributes nothing, because
                // its callback never runs.
                yield return LoadPartFromFile(partData, (tmpPars, tmpAccs) => { accessObjectList.AddRange(tmpAccs); });
            }

            // This runs once after all directories finish. If none produced accessories, the list
            // is empty.
            @delegate?.InvokeGracefully(null, accessObjectList);
        }

        /// <summary>
        /// 加载部位列表
        /// </summary>
        /// <param name="partList"></param>
        /// <param name="delegate"></param>
        /// <returns></returns>
        private IEnumerator LoadPartListFromFile(Dictionary<long, string> partList,
            Action<List<PartResData>, List<AccessoriesResData>> @delegate)
        {
            // Only the first part and the first accessory of each directory are kept, and each is
            // tagged with the dictionary key as its Id. For example, key 1001 whose bundle yields
            // three parts adds just the first, with Id 1001.
            var partObjectList = new List<PartResData>();
            var accessObjectList = new List<AccessoriesResData>();
            foreach (var partData in partList)
            {
                yield return LoadPartFromFile(partData.Value,
                    (tmpPars, tmpAccs) =>
                    {
                        // The callback runs inside LoadPartFromFile before the loop moves on, so
                        // partData still refers to the current entry.
                        if (tmpPars != null && tmpPars.Count > 0)
                        {
                            var tmp = tmpPars[0];
                            tmp.Id = partData.Key;
                            partObjectList.Add(tmp);
                        }

                        if (tmpAccs != null && tmpAccs.Count > 0)
                        {
                            var tmp = tmpAccs[0];
                            tmp.Id = partData.Key;
                            accessObjectList.Add(tmp);
                        }
                    });
            }

            // The lists may be shorter than the dictionary, because failed or empty directories
            // add nothing.
            @delegate?.InvokeGracefully(partObjectList, accessObjectList);
        }

        /// <summary>
        /// 针对于每个路径，读取配置文件，然后加载prefab
        /// </summary>
        /// <param name="partDir"></param>
        /// <param name="completeDelegate"></param>
        private IEnumerator LoadPartFromFile(string partDir,
            Action<List<PartResData>, List<AccessoriesResData>> completeDelegate)
        {
            string configContent = string.Empty;
            try
            {
                // Each part directory must contain its own "cc" config alongside the bundle.
                configContent = File.ReadAllText(Path.Combine(partDir, "cc")); //cc为配置文件
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }

            if (string.IsNullOrEmpty(configContent))
            {
                // An unreadable or empty config ends the coroutine without invoking
                // completeDelegate. Callers waiting on it simply receive no entries for this
                // directory.
                yield break;
            }

            //资源文件
            AvatarPartConfig avatarPartConfig = JsonMapper.ToObject<AvatarPartConfig>(configContent);
            // A config rejected for this directory also ends loading silently, before any bundle
            // is opened.
            if (!avatarPartConfig.isValid(partDir))
            {
                yield break;
            }

            string partPath = avatarPartConfig.GetAssetBundlePath(partDir);
            // The asynchronous load lets the frame continue while the bundle is read. Yielding the
            // request resumes the coroutine once it completes.
            var createRequest = AssetBundle.LoadFromFileAsync(partPath);
            yield return createRequest;

            //异步创建
            AssetBundle partBundle = createRequest.assetBundle;
            // A failed bundle load is logged and, as with config errors, the callback is skipped.
            if (partBundle == null)
            {
                NorrovelDebug.ErrorRed("LoadPartFromFile:Failed to load AssetBundle!");
                yield break;
            }

            var partObjectList = new List<PartResData>();
            var accessObjectList = new List<AccessoriesResData>();

            // Prefabs load one after another, with each asynchronous request awaited before the
            // next begins.
            foreach (var item in avatarPartConfig.prefabList)
            {
                var partBundleReq = partBundle.LoadAssetAsync<GameObject>(item.name);
                yield return partBundleReq;

                // A name absent from the bundle gives a null obj, which is still recorded if its
                // type maps to something other than None.
                GameObject obj = partBundleReq.asset as GameObject;
                // combineType 2 marks an accessory. Every other value is handled as a body part.
                if (item.combineType == 2)
                {
                    var res = new AccessoriesResData
                    {
                        Name = item.name,
                        Part = obj,
                        AccessoriesType = AccessoriesResData.ConvertNameToAccessoriesType(item.name),
                    };
                    // Names that map to AvatarAccessoriesType.None are dropped.
                    if (res.AccessoriesType != AvatarAccessoriesType.None)
                    {
                        accessObjectList.Add(res);
                    }
                }
                else
                {
                    var res = new PartResData
                    {
                        Name = item.name,
                        Part = obj,
                    };
                    // Both the part type and the clothes type are derived from the prefab name
                    // alone.
                    PartResData.ConvertClothesToPartType(item.name, out AvatarPartType partType,
                        out AvatarClothesType clothesType);
                    res.PartType = partType;
                    res.ClothesType = clothesType;

                    // Entries whose name maps to AvatarPartType.None are discarded.
                    if (res.PartType != AvatarPartType.None)
                    {
                        partObjectList.Add(res);
                    }
                }
            }

            // The bundle is released before the callback, and Unload(false) keeps the loaded
            // GameObjects valid for it.
            partBundle.Unload(false);
            completeDelegate?.InvokeGracefully(partObjectList, accessObjectList);
        }

        /// <summary>
        /// 针对于某个路径，读取配置文件，然后加载身体
        /// </summary>
        /// <param name="bodyDir"></param>
        /// <param name="completeDelegate"></param>
        private IEnumerator LoadBodyFromFile(string bodyDir, Action<List<PartResData>, PartResData> completeDelegate)
        {
            string configContent = string.Empty;
            try
            {
                // The body directory follows the same layout as part directories, with a "cc"
                // config next to the bundle.
                configContent = File.ReadAllText(Path.Combine(bodyDir, "cc")); //cc为配置文件
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }

            // As with parts, a missing config ends the coroutine with no callback.
            if (string.IsNullOrEmpty(configContent))
            {
                yield break;
            }

            //资源文件
            AvatarPartConfig avatarPartConfig = JsonMapper.ToObject<AvatarPartConfig>(configContent);
            if (!avatarPartConfig.isValid(bodyDir))
            {
                yield break;
            }

            // bodyDir now holds the bundle path, so the original directory is no longer available
            // below.
            bodyDir = avatarPartConfig.GetAssetBundlePath(bodyDir);
            var partObjectList = new List<PartResData>();
            // Starting with a fresh PartResData means the callback never receives a null skeleton,
            // even when no prefab is a skeleton.
            var skeletonData = new PartResData();

            //异步创建
            var createRequest = AssetBundle.LoadFromFileAsync(bodyDir);
            yield return createRequest;

            AssetBundle bodyBundle = createRequest.assetBundle;
            if (bodyBundle == null)
            {
                // A failed bundle load is logged, and the callback is never invoked.
                NorrovelDebug.ErrorRed("LoadBodyFromFile:Failed to load AssetBundle!");
                yield break;
            }

            foreach (var bodyData in avatarPartConfig.prefabList)
            {
                string bodyParthName = bodyData.name;
                var bodyBundleReq = bodyBundle.LoadAssetAsync<GameObject>(bodyParthName);
                yield return bodyBundleReq;

                var obj = bodyBundleReq.asset as GameObject;

                var res = new PartResData
                {
                    Name = bodyParthName,
                    Part = obj,
                };
                // Body prefabs get only a part type from their name. No clothes type is set,
                // unlike in LoadPartFromFile.
                res.PartType = PartResData.ConvertNameToPartType(bodyParthName);

                // If several prefabs map to Skeleton, the last one loaded replaces the earlier
                // ones.
                if (res.PartType == AvatarPartType.Skeleton)
                {
                    skeletonData = res;
                }
                else if (res.PartType != AvatarPartType.None)
                {
                    // Names mapping to None are dropped, so the list holds only recognised
                    // non-skeleton parts.
                    partObjectList.Add(res);
                }
            }

            // Loaded prefabs outlive the bundle because Unload(false) leaves loaded assets in
            // place.
            bodyBundle.Unload(false);
            // The skeleton is passed separately from the part list, which never contains it.
            completeDelegate?.InvokeGracefully(partObjectList, skeletonData);
        }
    }
}
