/// <summary>
/// Chat模型改变的状态
/// </summary>
public enum ChatChangeState
{
    /// <summary>
    /// Add is 0. The rest follow implicitly as 1 to 4.
    /// </summary>
    Add = 0, //添加

    SendSuccess, //发送成功

    SendFail, //发送失败

    Remove, //移除

    Clear, //清除
}

/// <summary>
/// 即使聊天的类型
/// </summary>
public enum ChatMsgType
{
    /// <summary>
    /// Emoji is 2, Audio is 3, Gift is 4 and RTVoice is 5. The value 0 has no name.
    /// </summary>
    Text = 1,

    Emoji, //表情

    Audio, //音频

    Gift, //礼物

    RTVoice, //实时音频
}
