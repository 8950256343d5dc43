/*=============全局游戏配置==============*/
public class GameCfg : Singleton<GameCfg>
{
    /// <summary>
    /// Both fields are public and mutable, so any code can change them through the shared singleton
    /// instance.
    /// </summary>
    public bool IsIphoneXDevice = false;    //是否是iPhoneX设备
    public string v = "0.01";       //客户端版本号
}
