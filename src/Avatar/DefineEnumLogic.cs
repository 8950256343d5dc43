using UnityEngine;

#region enum

#region Avatar-enum
namespace Avatar
{
    public enum ActionType
    {
        Single, //单人动作
        Double, //双人动作
    }
    public enum AvatarAccessoriesType
    {
        None = 0,
        Cap,//帽子
        Necklace,//项链
        Mask, //面膜
        Earring,//耳环
        Gloves,//手套
        Weapon,//武器
        Wings,//翅膀
        Hair, //发型
    }
    /// <summary>
    /// 服装类型
    /// </summary>
    public enum AvatarClothesType
    {
        None = 0,
        Coat,//上衣
        Bottoms,//裤子
        Dress,//连衣裙
        Sock,//袜子
        Shoes,//鞋子
        Glove,//手套
    }

    /// <summary>
    /// 头部类型
    /// </summary>
    public enum AvatarFaceType
    {
        None = 0,
        Lipstick,//嘴唇
        EyeBrow,//眉毛
        EyeLine,//眼线
        EyeShadow,//眼影
        Blusher,//腮红
        Head, //脸
        EyeLash, //睫毛
        ModifyFaces, //微调脸型                        
        Pupil, //眸色,瞳孔
    }

    /// <summary>
    /// 主角性别
    /// </summary>
    public enum AvatarGender
    {
        /// <summary>
        /// Female is 0, so an unset AvatarGender, such as UserData.gender when never assigned,
        /// reads as Female rather than None (3).
        /// </summary>
        Female = 0,
        Male = 1,
        Middle = 2,
        None = 3
    }

    public enum AvatarHeadType
    {
        /// <summary>
        /// There are no initializers, so Leye is 0 and Hair is 5, in declaration order.
        /// </summary>
        Leye,
        Reye,
        Head,
        Leyeball,
        Reyeball,
        Hair
    }

    /// <summary>
    /// 游戏层级
    /// </summary>
    public enum AvatarLayer
    {
        /// <summary>
        /// PostProcessing is 0, so an unset layer means post-processing.
        /// </summary>
        PostProcessing = 0,//后期特效
        Player = 1,
    }
}
#endregion

#endregion
