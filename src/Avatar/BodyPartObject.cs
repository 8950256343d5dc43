/*
 * Wraps one body or clothing part together with its clothes type and the extra bone nodes attached
 * for it. The part is either a fresh clone of the resource's prefab or the resource's object
 * itself, depending on the constructor. Release first destroys the part and then the GameObjects
 * hanging off each extra bone node.
 */
using System.Collections.Generic;

namespace Avatar
{
    /// <summary>
    /// Body对象
    /// </summary>
    public class BodyPartObject : BasePartObject 
    {
        /// <summary>
        /// 服装类型
        /// </summary>
        public AvatarClothesType AvatarClothesType { get; set; }

        /// <summary>
        /// 该部件所使用的绑定动映射
        /// </summary>
        public List<ExtendBoneNode> ExtendBoneNodes { get; set; }

        /// <summary>
        /// 构造
        /// </summary>
        public BodyPartObject()
        {
        }

        /// <summary>
        /// 构造1
        /// </summary>
        public BodyPartObject(PartResData resData) : base(resData.Id, UnityEngine.Object.Instantiate(resData.Part))
        {
            // Uses Instantiate, so Part is a new scene copy of resData.Part and destroying it
            // later leaves the resource untouched.
            AvatarClothesType = resData.ClothesType;
        }

        /// <summary>
        /// 构造2
        /// </summary>
        /// <param name="notInstant">是否不进行实例化 </param>
        public BodyPartObject(PartResData resData, bool notInstant) : base(resData.Id, resData.Part)
        {
            // Unlike the one-argument constructor, Part here is resData.Part itself and not a
            // clone.
            AvatarClothesType = resData.ClothesType;
        }

        /// <summary>
        /// 是否是服装类型
        /// </summary>
        /// <returns></returns>
        public bool IsClothesType()
        {
            // Every clothes type except None counts as clothing.
            return AvatarClothesType != AvatarClothesType.None;
        }

        public override void Release()
        {
            base.Release();
            ReleaseExtendBoneNodes();
        }

        /// <summary>
        /// Nodes with a null child or a destroyed child GameObject are skipped. The list is emptied
        /// afterwards, so a second call finds nothing left to destroy.
        /// </summary>
        public void ReleaseExtendBoneNodes()
        {
            if (ExtendBoneNodes == null)
            {
                return;
            }

            foreach (var node in ExtendBoneNodes)
            {
                if(node.child != null && node.child.gameObject != null)
                    UnityEngine.Object.DestroyImmediate(node.child.gameObject);
            }

            ExtendBoneNodes.Clear();
        }
    }
}
