/*
 * Ties a part's GameObject to an accessory type; release behaviour is inherited unchanged, so
 * releasing it only destroys that GameObject.
 */
using UnityEngine;

namespace Avatar
{
    /// <summary>
    /// 饰品对象
    /// </summary>
    public class AssPartObject : BasePartObject 
    {
        /// <summary>
        /// Ass类型
        /// </summary>
        public AvatarAccessoriesType AvatarAccessoriesType { get; set; }

        public AssPartObject(long id, GameObject part, AvatarAccessoriesType accessoriesType): base(id, part)
        {
            this.AvatarAccessoriesType = accessoriesType;
        }
    }
}
