/*
 * Holds IM SDK settings: app key and secret constants for test and release, the SDK read/write
 * folder, and a table of test account tokens. APP_KEY and APP_SECRET check
 * AppConfig.IS_TEST_ENVIRONMENT on every read, so they follow that flag whenever it changes.
 * AppDataPath builds its folder path on first use and caches it in a static field for later calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class NimCfg
{
    /// <summary>
    /// APP KEY appkey是应用的标识，不同应用之间的数据（用户、消息、群组等）是完全隔离的
    /// </summary>
    public const string APP_KEY_DEBUG = "YOUR_NIM_APP_KEY_DEBUG";

    public const string APP_SECRET_DEBUG = "YOUR_NIM_APP_SECRET_DEBUG";

    public const string APP_KEY_RELEASE = "YOUR_NIM_APP_KEY_RELEASE";

    public const string APP_SECRET_RELEASE = "YOUR_NIM_APP_SECRET_RELEASE";

    /// <summary>
    /// 应用程序APP KEY，需要从云信管理后台申请的appkey
    /// 
    /// APP KEY
    /// </summary>
    public static string APP_KEY
    {
        get
        {
            // The key and secret each switch on the same flag, so a debug key is always paired
            // with the debug secret.
            if (AppConfig.IS_TEST_ENVIRONMENT)
            {
                return APP_KEY_DEBUG;
            }
            else
            {
                return APP_KEY_RELEASE;
            }
        }
    }

    public static string APP_SECRET
    {
        get
        {
            if (AppConfig.IS_TEST_ENVIRONMENT)
            {
                return APP_SECRET_DEBUG;
            }
            else
            {
                return APP_SECRET_RELEASE;
            }
        }
    }

    /// <summary>
    /// SDK 读写文件保存路径
    /// </summary>
    private static string _appDataPath = string.Empty;

    /// <summary>
    /// 游戏引擎读写目录
    /// </summary>
    public static string AppDataPath
    {
        get
        {
            // An empty string marks the path as not yet built. On platforms other than the four
            // listed below nothing is assigned, so this check runs again on each call and an empty
            // path is returned.
            if (string.IsNullOrEmpty(_appDataPath))
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    // iOS and Android join with a slash while Windows and the macOS editor use
                    // Path.Combine. Every branch yields a NimUnityDemo subfolder under
                    // persistentDataPath.
                    _appDataPath = Application.persistentDataPath + "/NimUnityDemo";
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    _appDataPath = Application.persistentDataPath + "/NimUnityDemo";
                }
                else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
                {
                    _appDataPath = System.IO.Path.Combine(Application.persistentDataPath, "NimUnityDemo");
                }
                else if (Application.platform == RuntimePlatform.OSXEditor)
                {
                    _appDataPath = System.IO.Path.Combine(Application.persistentDataPath, "NimUnityDemo");
                }
            }

            return _appDataPath;
        }
    }


    /// <summary>
    /// 测试用的账号及密码
    /// 
    /// 云信后台创建的appKey所产生的账号
    /// </summary>
    public static Dictionary<string, string> testAccount = new Dictionary<string, string> {
        { "10000", "YOUR_TEST_ACCOUNT_TOKEN_1" },
        { "yx105", "YOUR_TEST_ACCOUNT_TOKEN_2" },
        { "yx110", "YOUR_TEST_ACCOUNT_TOKEN_3" },
        { "yx115", "YOUR_TEST_ACCOUNT_TOKEN_4" },
        { "yx120", "YOUR_TEST_ACCOUNT_TOKEN_5" }
    };
}
