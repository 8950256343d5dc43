/// <summary>
/// 异常上报：FnSendCallback 把异常信息整理成要发送的文本（XLua 桥接按类型取这个委托）
/// </summary>
public static class ExceptHandler
{
    public delegate string FnSendCallback(string message);
}
