using UnityEngine;

namespace Avatar
{
    /// <summary>
    /// 装扮对象，挂点都绑定在此对象中
    /// </summary>
    public class BasePartObject
    {
        /// <summary>
        /// 装扮Id
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// 装扮部件
        /// </summary>
        public GameObject Part { get; set; }

        /// <summary>
        /// 构造
        /// </summary>
        public BasePartObject()
        {
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="id">Id</param>
        /// <param name="part">部件</param>
        public BasePartObject(long id, GameObject part)
        {
            Id = id;
            Part = part;
        }

        /// <summary>
        /// 释放逻辑
        /// </summary>
        public virtual void Release()
        {
            // DestroyImmediate removes the part at once rather than at the end of the frame, and
            // it is also allowed in edit mode. Part must be set, or there is nothing to release.
            UnityEngine.Object.DestroyImmediate(Part);
        }
    }
}
