/// <summary>
/// Holds the key names for the archive store. Each value is written to disk as a field name, so
/// renaming a value orphans data already saved under the old name.
/// </summary>
public class ArchiveKeys
{
    /// <summary>
    /// 当前登录账号
    /// </summary>
    public const string ACCOUNT = "account";

    /// <summary>
    /// 新好友申请红点
    /// </summary>
    public const string NEW_FRIEND_SIGN = "new_friend_sign";

    /// <summary>
    /// 新好友请求消息
    /// </summary>
    public const string NEW_FRIEND_MSG = "new_friend_msg";

    /// <summary>
    /// 好友列表
    /// </summary>
    public const string FRIEND_LIST_DATA = "friends";

    /// <summary>
    /// 好友列表版本
    /// </summary>
    public const string FRIEND_LIST_VERSION = "updateV";

    /// <summary>
    /// 好友会话消息
    /// </summary>
    public const string SESSION_MESSAGE_WITH_FRIEND_ID = "session_message_with_friend_id";

    /// <summary>
    /// 会话列表
    /// </summary>
    public const string SESSION_LIST_DATA = "session_list_data";

    /// <summary>
    /// 保存上次上传手机通讯录时间
    /// </summary>
    public const string UPLOAD_PHONE_TIME = "upload_phone_time";
}
