public enum ConnectState
{
    /// <summary>
    /// Values start at 1. The value 0 has no name.
    /// </summary>
    Normal = 1, //登录成功
    OffLine = 2, //离线登录
    Quit = 3, //用户退出
}
