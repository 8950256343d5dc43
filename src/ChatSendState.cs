/// <summary>
/// Values are explicit, so reordering the names does not change them.
/// </summary>
public enum ChatSendState
{
    /// <summary>
    /// 正在发送
    /// </summary>
    Sending = 0,

    /// <summary>
    /// 发送失败
    /// </summary>
    Faile = 1,

    /// <summary>
    /// 发送成功
    /// </summary>
    Success = 2
}
