using System.Runtime.InteropServices;
using Avatar;

#region struct

/// <summary>
/// 处理动画触发器结构体
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
public struct DealAnimTrigger
{
    //动画播放器
    public AnimElementData animElementData;

    //动画触发相关参数
    public DBAnimTrigger dbAnimTrigger;
}


/// <summary>
/// 骨骼动画事件触发器结构体
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
public struct DBAnimTrigger
{
    /// <summary>
    /// 触发动画帧事件
    /// </summary>
    public string eventName;

    /// <summary>
    /// 触发动画声音
    /// </summary>
    public string sound;
}

/// <summary>
/// 骨骼动画状态机触发器结构体
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
public struct FsmAnimTrigger
{
    //状态机参数
    public AnimFsmData animFsmData;

    //动画播放器
    public AnimElementData animPlayer;
}

#endregion

#region Avatar-struct

/// <summary>
/// 化身界面-化身左侧自动更换的地方用的
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
public struct AvatarEditTag
{
    /// <summary>
    /// 标签类型
    /// </summary>
    public AvatarTagType tagType;
    /// <summary>
    /// 标签值
    /// </summary>
    public int tagIndex;
}

#endregion
