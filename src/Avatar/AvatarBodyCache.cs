/*
 * Keeps one hidden template each of a male and a female head prefab under an inactive child named
 * Cache, so later avatars are cloned instead of loaded. Prepare creates the holder and both
 * templates when they are missing. ContainsCache reports whether a template is held,
 * InstantiateCache clones an active copy under a parent, and Release destroys the templates.
 * InstantiateCache depends on Prepare having filled the template fields first.
 */
using UnityEngine;
using XLua;

namespace Avatar
{
    /// <summary>
    /// 模型预加载
    /// </summary>
    [Hotfix]
    public sealed class AvatarBodyCache : Singleton<AvatarBodyCache>
    {
        /// <summary>
        /// 男性模型缓存
        /// </summary>
        private GameObject _maleHeadCache;
        
        /// <summary>
        /// 女性模性缓存
        /// </summary>
        private GameObject _femaleHeadCache;

        private const string MaleHeadName = "A_head_shawn-07";
        private const string FemaleHeadName = "B_head_mandy-07";
        
        /// <summary>
        /// 释放
        /// </summary>
        public void Release()
        {
            // Unity's bool test on a GameObject is false for null and for destroyed objects, so
            // Release may be repeated; the fields are not cleared.
            if(_maleHeadCache)
                GameObject.Destroy(_maleHeadCache);

            if(_femaleHeadCache)
                GameObject.Destroy(_femaleHeadCache);
        }
        
        /// <summary>
        /// 准备
        /// </summary>
        public void Prepare(Transform parent,AvatarLayer layer=AvatarLayer.PostProcessing)
        {
            // Find searches only direct children by name, so a Cache made under this parent before
            // is reused.
            var cacheParent = parent.Find("Cache");
            if (cacheParent == null)
            {
                var go = new GameObject();
                FunctionUtil.Reset(go,parent.gameObject,"Cache");
                FunctionUtil.ResetLayer(go,layer);
                // Keeping the holder inactive means templates under it are never shown and never
                // run while they wait.
                go.SetActive(false);
                cacheParent = go.transform;
            }
            
            // The duplicate check goes by child name; the field is only set when a template is
            // created here, so if the child already exists the field keeps its earlier value.
            if (cacheParent.Find(FemaleHeadName) == null)
            {
                var femaleHeadOrigin = Resources.Load<GameObject>("Prefab/Avatar/B/Body/"+FemaleHeadName);
                var femaleHeadGo = GameObject.Instantiate(femaleHeadOrigin);
                FunctionUtil.ResetAndLayer(femaleHeadGo,cacheParent.gameObject,layer);
                femaleHeadGo.name = FemaleHeadName;
                femaleHeadGo.SetActive(false);
                _femaleHeadCache = femaleHeadGo;
            }
            if (cacheParent.Find(MaleHeadName) == null)
            {
                var maleHeadOrigin = Resources.Load<GameObject>("Prefab/Avatar/A/Body/"+MaleHeadName);
                var maleHeadGo = GameObject.Instantiate(maleHeadOrigin);
                FunctionUtil.ResetAndLayer(maleHeadGo,cacheParent.gameObject,layer);
                maleHeadGo.name = MaleHeadName;
                maleHeadGo.SetActive(false);
                _maleHeadCache = maleHeadGo;
            }
        }

        /// <summary>
        /// Any gender other than Female or Male returns false.
        /// </summary>
        public bool ContainsCache(AvatarGender gender)
        {
            if (gender == AvatarGender.Female)
                return _femaleHeadCache!=null;
            if (gender == AvatarGender.Male)
                return _maleHeadCache!=null;
            return false;
        }

        /// <summary>
        /// 实例化缓存
        /// </summary>
        public GameObject InstantiateCache(AvatarGender gender,GameObject parent,AvatarLayer layer=AvatarLayer.PostProcessing)
        {
            // Every gender other than Female picks the male template; if that template is null,
            // Instantiate throws.
            var bodyOrigin = gender == AvatarGender.Female ? _femaleHeadCache : _maleHeadCache;
                        
            var body = GameObject.Instantiate(bodyOrigin);
            FunctionUtil.ResetAndLayer(body,parent.gameObject,layer);
            body.name = gender == AvatarGender.Female ? FemaleHeadName : MaleHeadName;
            // Clones of an inactive template start inactive, so the copy has to be switched on
            // here.
            body.SetActive(true);
            return body;
        }
    }
}
