/*
 * Tracks the accessory instances attached to an avatar skeleton, one per AvatarAccessoriesType. On
 * first use a JSON text asset from Resources is loaded; it maps each accessory type name to the
 * name of the skeleton node the accessory hangs under. ReplacePart looks that node up, destroys
 * any instance already in the slot, instantiates the new prefab under the node and records it.
 * SetHairColor works on the instance in the Hair slot, and the remove and release methods destroy
 * instances and drop their entries.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LitJson;

namespace Avatar
{
    public class AvatarAccessories : AvatarBase
    {
        private sealed class AvatarHeadTypeEnumComparer : IEqualityComparer<AvatarAccessoriesType>
        {
            // 判断两个key是否相等
            public bool Equals(AvatarAccessoriesType x, AvatarAccessoriesType y)
            {
                return x == y;
            }
            // 以枚举的整数值作为哈希值
            public int GetHashCode(AvatarAccessoriesType obj)
            {
                return (int)obj;
            }
        }
        /// <summary>
        /// Holds one live instance per accessory type; replacing a type swaps its entry instead of
        /// adding a second one.
        /// </summary>
        readonly Dictionary<AvatarAccessoriesType, AssPartObject> _partList = new Dictionary<AvatarAccessoriesType, AssPartObject>(new AvatarHeadTypeEnumComparer());
        private readonly GameObject _skeleton;
        /// <summary>
        /// Filled from the JSON text asset by whichever of SetHairColor or ReplacePart runs first,
        /// then reused for the life of this object.
        /// </summary>
        private Dictionary<string, string> _mapping;

        public AvatarAccessories(GameObject skeleton)
        {
            _skeleton = skeleton;
        }

        /// <summary>
        /// 初始换装需要自动吸附部件时使用
        /// </summary>
        /// <param name="skeleton"></param>
        /// <param name="hair"></param>
        /// <param name="clone">是否克隆头发</param>
        public AvatarAccessories(GameObject skeleton,Transform hair,bool clone)
        {
            _skeleton = skeleton;
            if (hair)
            {
                // The existing hair transform is registered as-is with Id 0, always under the Hair
                // key, while its stored type comes from converting its name.
                _partList.Add(AvatarAccessoriesType.Hair, new AssPartObject(0, hair.gameObject, AccessoriesResData.ConvertNameToAccessoriesType(hair.name)));
            }
        }

        /// <summary>
        /// 获取Avatar已装配的配件信息
        /// </summary>
        /// <returns></returns>
        public List<AssPartObject> GetUsedAccessoriesList()
        {
            // Builds a new list from the dictionary's values, so callers can change the list
            // without touching the slots.
            return _partList?.Values.ToList();
        }

        public void SetHairColor(Material mat)
        {
            if (mat == null)
                return;
            if (!_skeleton)
                return;
            if (_mapping == null)
            {
                var ass = Resources.Load<TextAsset>("json/avatar_accessories");
                string text = ass?.text;
                _mapping = JsonMapper.ToObject<Dictionary<string, string>>(text);
            }
            string key = "Hair";
            if (!_mapping.ContainsKey(key))
                return;
            // The node serves only as a guard: the color is applied only when the mapped hair node
            // exists on the skeleton.
            Transform parent = FindChildRecursion(_skeleton.transform, _mapping[key]);
            if (parent == null)
                return;
            _partList.TryGetValue(AvatarAccessoriesType.Hair, out var hair);
            if (hair ==null || hair.Part==null)
                return;

            Renderer[] srs = hair.Part.GetComponentsInChildren<Renderer>();
            if (srs == null || srs.Length == 0 )
                return;
            Shader shader = null;
            Renderer originalRd = null;
            foreach (Renderer rd in srs)
            {
                // The first renderer that has both a material and a shader supplies the shader for
                // the new material; the other renderers are left unchanged.
                if (rd.sharedMaterial != null && rd.sharedMaterial.shader != null)
                {
                    shader = rd.sharedMaterial.shader;
                    originalRd = rd;
                    break;
                }
            }
            mat.shader = shader;
            if (originalRd != null)
            {
                // Reading Renderer.material gives the renderer its own material instance; its main
                // texture is copied onto the new material before the new material replaces it, so
                // the hair keeps its texture.
                var tex = originalRd.material.mainTexture;
                mat.mainTexture = tex;
                originalRd.material = mat;
            }
        }
        
        /// <summary>
        /// 查找配件
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string FindObjectNameByType(AvatarAccessoriesType type)
        {
            // Gives the name of the attached instance, which InitPart set to the resource data's
            // Name, or null when the slot is empty.
            if (_partList != null && _partList.ContainsKey(type))
            {
                return _partList[type].Part.name;
            }
            return null;
        }

        public void ReplacePartList(List<AccessoriesResData> dataList, AvatarLayer layer = AvatarLayer.PostProcessing)
        {
            try
            {
                foreach (var resData in dataList)
                {
                    ReplacePart(resData,layer);
                }
            }
            catch (UnityException exception)
            {
                // Only UnityException is caught; it ends the loop, so the parts after the failing
                // one are not replaced.
                Debug.LogError(exception.Message);
            }
            finally
            {
                // Runs whether or not a replacement failed, unloading assets that the destroyed
                // instances no longer reference.
                Resources.UnloadUnusedAssets();
            }

        }

        public void ReplacePart(AccessoriesResData resData, AvatarLayer layer = AvatarLayer.PostProcessing)
        {
            if (!_skeleton)
                return;
            if (_mapping == null)
            {
                var ass = Resources.Load<TextAsset>("json/avatar_accessories");
                string text = ass?.text;
                _mapping = JsonMapper.ToObject<Dictionary<string, string>>(text);
            }
            // The accessory's type name is the key into the mapping; an unmapped type, or a node
            // missing from the skeleton, makes the call do nothing.
            var parentName = resData.AccessoriesTypeString();
            if (!_mapping.ContainsKey(parentName))
                return;
            var parent = FindChildRecursion(_skeleton.transform, _mapping[parentName]);
            if (parent == null)
                return;
            ReplacePart(resData,parent.gameObject,layer);
        }
        
        GameObject ReplacePart(AccessoriesResData resData, GameObject parent, AvatarLayer layer)
        {
            if (!parent)
                return null;
            AvatarAccessoriesType key = resData.AccessoriesType;
            GameObject newSkin = null;
            //存储当前的换装数据
            if (_partList.ContainsKey(key))
            {
                // The old entry has to be removed before the Add below, because Dictionary.Add
                // throws on an existing key; its instance goes to InitPart, which destroys it.
                var part = _partList[key];
                _partList.Remove(key);
                newSkin = part.Part;
            }
            //装换部件
            InitPart(resData, ref newSkin, parent, layer);
            _partList.Add(key, new AssPartObject(resData.Id, newSkin, resData.AccessoriesType));
            return newSkin;
        }
        
        /// <summary>
        /// 装换部件
        /// </summary>
        /// <param name="resData"> 服装数据</param>
        /// <param name="lastInstancePart">缓存的当前gameobject对象</param>
        /// <param name="parent">换装的目标节点</param>
        void InitPart(AccessoriesResData resData, ref GameObject lastInstancePart, GameObject parent, AvatarLayer layer)
        {
            if (lastInstancePart != null)
            {
                GameObject.DestroyImmediate(lastInstancePart);
            }
            if (resData.Part != null)
            {
                // The prefab is cloned, not attached directly; the clone is renamed to the data's
                // Name, parented keeping its local transform, and moved to the requested layer.
                lastInstancePart = GameObject.Instantiate(resData.Part);
                if (!lastInstancePart || !parent)
                    return;
                lastInstancePart.transform.name = resData.Name;
                lastInstancePart.transform.SetParent(parent.transform, false);
                FunctionUtil.ResetLayer(lastInstancePart,layer);
            }
        }
        
        /// <summary>
        /// 删除装配的部件
        /// </summary>
        /// <param name="key"></param>
        public void RemovePart(AvatarAccessoriesType key)
        {
            if (_partList.ContainsKey(key))
            {
                AssPartObject part = _partList[key];
                if (part != null)
                {
                    _partList.Remove(key);
                    GameObject.DestroyImmediate(part.Part);
                }
            }

            // Unused assets are unloaded even when the key had no slot.
            Resources.UnloadUnusedAssets();
        }
        
        public override void Release()
        {
            // A null keep-list keeps nothing, so every attached accessory is destroyed.
            Release(null);
        }

        /// <summary>
        /// 担心释放一些共用的资源
        /// </summary>
        public void Release(List<AvatarAccessoriesType> removes)
        {
            if (_partList == null)
                return;
            // Types listed in removes are kept and all others are destroyed; keys are collected
            // first and removed after the loop, because changing the dictionary while enumerating
            // its values would throw.
            List<AvatarAccessoriesType> removeKeys = new List<AvatarAccessoriesType>();
            foreach (var part in _partList.Values)
            {
                //需要移除的key
                if (removes == null || removes.FindIndex(data => data == part.AvatarAccessoriesType) < 0)
                {
                    removeKeys.Add(part.AvatarAccessoriesType);
                    GameObject.DestroyImmediate(part.Part);
                }
            }
            foreach (var key in removeKeys)
            {
                _partList.Remove(key);
            }
        }
    }
}
