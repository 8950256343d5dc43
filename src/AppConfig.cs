/// <summary>
/// 普通版本配置
/// </summary>
public class AppConfig
{
    /// <summary>
    /// 是否是测试包
    /// </summary>
    public const bool IS_TEST_PACKAGE = false;
    /// <summary>
    /// Selects the test or production endpoint set in SetAppConfig, and when true also forces
    /// ShowAccountLogin to return true.
    /// </summary>
    public static bool IS_TEST_ENVIRONMENT = false;
    /// <summary>
    /// When true, SetAppConfig returns at once, so the endpoints keep whatever values were assigned
    /// beforehand and DeviceLevel is never filled.
    /// </summary>
    public static bool USE_CUSTOM = false;
    public static bool ENABLE_LOG = false;

    public static string HTTP_SERVER_URL = "https://api.example/";

    public static string GameIp = "203.0.113.10"; //线上IP
    public static string NewGameIp = "203.0.113.20";// 新线上服务器Ip
    public static string GameSocketUrl = "api.example";
    public static string NewGameHost = "gateway.example";
    public static int GamePort = 8082; //线上PORT
    public static int NewGamePort = 12080;// 新线上服务器Port
    public static string Game2UrlHost = "gateway.example";
    public static string Game2Ip = "203.0.113.20"; //线上IP
    public static int Game2Port = 12090; //线上PORT
    /// <summary>
    /// 开发专用密码头像编辑器密码
    /// </summary>
    public static string DEVELOPER_CONFIG_PWD = "<DEVELOPER_CONFIG_PASSWORD>";

    /// <summary>
    /// Backing value for ShowAccountLogin; it is only read on Android and iOS.
    /// </summary>
    private static bool _showAccountLogin = false;
    
    /// <summary>
    /// Resolves in order: the test environment gives true, Android or iOS give the stored flag, and
    /// any other platform gives true. The setter changes only the Android and iOS result.
    /// </summary>
    public static bool ShowAccountLogin {
        get
        {
            if (IS_TEST_ENVIRONMENT)
            {
                return true;
            }
            if (UnityCallOtherPlatform.isAndroid() || UnityCallOtherPlatform.isIos()){
                return AppConfig._showAccountLogin;
            }
            return true;
        }
        set
        {
            AppConfig._showAccountLogin = value;
        }
    }
    /// <summary>
    /// Stays at its default until SetAppConfig runs without USE_CUSTOM.
    /// </summary>
    public static DeviceLevel DeviceLevel;
    /// <summary>
    /// 设置配置
    /// </summary>
    public static void SetAppConfig()
    {
        if (AppConfig.USE_CUSTOM)
        {
            return;
        }
        // Each branch overwrites the HTTP URL and all three game IP and port pairs, so the field
        // initializers above only last until this runs. In production the new-server and
        // second-game endpoints get values that differ from their initializers.
        if (AppConfig.IS_TEST_ENVIRONMENT)
        {
            AppConfig.HTTP_SERVER_URL = "https://test-api.example/";

            AppConfig.GameIp = "203.0.113.20";
            AppConfig.GamePort = 28281;
            
            AppConfig.NewGameIp = "203.0.113.20";
            AppConfig.NewGamePort = 12080;
            
            AppConfig.Game2Ip = "203.0.113.20";
            AppConfig.Game2Port = 12090;
        }
        else
        {
            AppConfig.HTTP_SERVER_URL = "https://api.example/";
            AppConfig.GameIp = "203.0.113.10";
            AppConfig.GamePort = 8082;
            
            AppConfig.NewGameIp = "203.0.113.10";
            AppConfig.NewGamePort = 8080;

            AppConfig.Game2Ip = "203.0.113.30";
            AppConfig.Game2Port = 8080;
        }
        //判断设备性能
        AppConfig.DeviceLevel = UnityCallOtherPlatform.JudgeDeviceLevel();
    }

}
