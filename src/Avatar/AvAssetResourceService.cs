/*
 * Adapts Unity's Resources loading to the avatar asset strategy. Body, clothing and accessory
 * prefabs are loaded by path and wrapped in PartResData or AccessoriesResData. Each object is
 * classified by converting its name into a type, and the results go to the caller's completion
 * delegate. The folder overload of CreateAllBodyObject loads every GameObject under the folder and
 * passes the array to the array overload, which does the sorting. The two action-object factories
 * are not supported here and throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using Avatar.Model;
using UnityEngine;

namespace Avatar
{
    /// <summary>
    /// 用来适配换装系统自带的Resources方式读取资源
    /// </summary>
    public class AvAssetResourceService : AvAssetBaseStrategy
    {
        public override void CreateAllBodyObject(string bodyDir, Action<List<PartResData>, PartResData> completeDelegate, MonoBehaviour mono = null)
        {
            CreateAllBodyObject(Resources.LoadAll<GameObject>(bodyDir), completeDelegate, mono);
        }

        public override void CreateAllBodyObject(GameObject[] goList, Action<List<PartResData>, PartResData> completeDelegate, MonoBehaviour mono = null)
        {
            // A null array ends the call without invoking the delegate, so a caller waiting on it
            // gets no result.
            if (goList == null)
                return;
            List<PartResData> allPartList = new List<PartResData>();
            // Starts as an empty PartResData, so the delegate receives a non-null skeleton entry
            // even when no object in the array is a skeleton; if several objects convert to
            // Skeleton, the last one wins.
            PartResData skeletonGo = new PartResData();
            foreach (GameObject o in goList)
            {
                if (o == null)
                {
                    Debug.LogError("从AB加载的服饰为空？");
                    continue;
                }
                var objectResData = new PartResData
                {
                    Name = o.name,
                    Part = o,
                    PartType = PartResData.ConvertNameToPartType(o.name)
                };
                // Objects whose name converts to None are dropped, and the skeleton is kept apart
                // from the part list.
                if (objectResData.PartType == AvatarPartType.Skeleton)
                {
                    skeletonGo = objectResData;
                }
                else if (objectResData.PartType != AvatarPartType.None)
                {
                    allPartList.Add(objectResData);
                }
            }
            completeDelegate?.InvokeGracefully(allPartList, skeletonGo);
        }

        public override void CreatePartsObject(Dictionary<long, string> partList, Action<List<PartResData>, List<AccessoriesResData>> completeDelegate, MonoBehaviour mono = null)
        {
            var allPartList = new List<PartResData>();
            foreach (var pair in partList)
            {
                // Each dictionary key becomes the part's Id, and parts are appended in the
                // dictionary's enumeration order; the accessory list given to the delegate is
                // null.
                var part = LoadPartFromResources(pair.Value);
                part.Id = pair.Key;
                allPartList.Add(part);
            }
            completeDelegate?.InvokeGracefully(allPartList, null);
        }

        public override void CreateAccessoriesGameObject(List<string> partList, Action<List<PartResData>, List<AccessoriesResData>> partCompleteDelegate, MonoBehaviour mono = null)
        {
            var accessoriesList = new List<AccessoriesResData>();
            foreach (var avatarPath in partList)
            {
                var @object = Resources.Load<GameObject>(avatarPath);
                var accessoriesData = new AccessoriesResData
                {
                    Name = @object.name,
                    Part = @object,
                    AccessoriesType = AccessoriesResData.ConvertNameToAccessoriesType(@object.name)
                };
                // Accessories whose name converts to None are left out; the part list given to the
                // delegate is null.
                if (accessoriesData.AccessoriesType != AvatarAccessoriesType.None)
                {
                    accessoriesList.Add(accessoriesData);
                }
            }
            partCompleteDelegate?.InvokeGracefully(null, accessoriesList);
        }

        public override AvatarActionObject CreateActionObject(string dir, AvatarGender gender = AvatarGender.Female)
        {
            throw new NotSupportedException();
        }

        public override DoubleActionObject CreateDoubleActionObject(string dir, AvatarGender firstGender, AvatarGender secondGender)
        {
            throw new NotSupportedException();
        }

        PartResData LoadPartFromResources(string avatarPath)
        {
            //从Resources路径加载资源
            var go = Resources.Load<GameObject>(avatarPath);
            var resData = new PartResData
            {
                Name = go.name,
                Part = go
            };
            // Unlike the body path, the name yields both a part type and a clothes type, and parts
            // whose type is None are not filtered out here.
            PartResData.ConvertClothesToPartType(go.name, out AvatarPartType partType, out AvatarClothesType clothesType);
            resData.PartType = partType;
            resData.ClothesType = clothesType;
            return resData;
        }

        string LoadResourceTextFile(string path)
        {
            return Resources.Load<TextAsset>(path)?.text ?? "";
        }
    }
}
