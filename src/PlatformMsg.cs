using System.Collections.Generic;

/// <summary>
/// 平台配置-已挪使用的平台定义到PlatformID
/// </summary>
public static class PlatformMsg
{
    //聊天道具下标配置，IM，举报功能
    public static readonly List<int> ChatProp = new List<int>() {0, 3, 4, 6, 7, };

    //聊天道具下标配置一一对应IMChatPopupMoreItemType的键
    public static readonly Dictionary<int, int> imChatMore = new Dictionary<int, int>()
    {
        {3, 0}, {4, 1}, {6, 2}, {7, 3},
    };

    //平台显示
    public static readonly Dictionary<PlatformType, string> platMsg = new Dictionary<PlatformType, string>()
    {
        {PlatformType.WeChat, "微信"},
        {PlatformType.WxCircle, "微信圈"},
        {PlatformType.QQ, "QQ"},
        {PlatformType.QZone, "QQ空间"},
        {PlatformType.Sina, "微博"}
    };
}
