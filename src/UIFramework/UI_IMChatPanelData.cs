/// <summary>
/// 聊天界面（UI_IMChatPanel）数据：从聊天列表进入时带 imid，从名片进入时带 UserInfo，
/// 只有 uid 时界面先向服务器取用户信息。
/// </summary>
public class UI_IMChatPanelData : UIPanelData
{
    /// <summary>
    /// 聊天对象
    /// </summary>
    public UserVO UserInfo;

    /// <summary>
    /// 聊天对象的云信 id
    /// </summary>
    public string imid;

    /// <summary>
    /// 聊天对象的用户 id
    /// </summary>
    public int uid;
}
