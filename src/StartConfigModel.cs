/// <summary>
/// Startup configuration data, with defaults that allow IM games, leave HTTP DNS enabled and
/// disallow registration. Its fields also cover the latest download link, the user, the report
/// interval and batch size, and the server time. VerUpdate describes an available update and
/// whether installing it is not needed, optional or forced.
/// </summary>
public class StartConfigModel
{
    public bool allowImGames = true;
    public bool banHttpDNS = false;

    public bool allowReg = false;
    public string jcnuserid;

    //最新版本的下载地址，根据不同平台提供不同的链接
    public string latestDownUrl;
    public BaseUserModel user;
    public VerUpdate verUpdate;
    public string k0;

    // 统计日志上报时间间隔 以秒为单位
    public int statisticsReportIntervalTimeSS;

    // 统计日志达到特定上报条数
    public int statisticsReportItemNum;
    
    // 服务器当前时间戳
    public long currTimestampMS = 0;

    public string hotFixZipUrl;
}

public class VerUpdate
{
    public string describe;

    //下载链接
    public string downUrl;

    //新Vcode
    public double newVersion;

    public string title;

    public UpdateType updateType;

    public enum UpdateType
    {
        NoNeed,
        Unforced,
        Forced
    }
}
