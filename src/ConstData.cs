/*
 * Holds app-wide constants, mutable static settings and a few helpers: a lazily cached root
 * RectTransform, a screen-aspect check, a policy-consent flag kept in PlayerPrefs, and
 * registration of per-game AssetBundle paths. SetGameABLocalPath reads the current game id from
 * BaseModel and writes bundle paths into UIABConfig. UIABManager later resolves prefabs against
 * those paths, so the registration has to happen before such loads. The consent flag lives in
 * PlayerPrefs, so it survives app restarts.
 */
using UnityEngine;

public class ConstData {
    public const string ClickSoundName = "SE_btnClick";
    public const string JCNUSERID = "jcnuserid";
    public const string USERACCOUNTID = "user_account_id";
    public const string START_CONFIG = "start_config";
    public const string ALLOW_REG = "allow_reg";
    public const string AnimatorPath = "Animator/Game/";
    public const string CharacterResPath = "Prefab/Game/NewGame/";
    public const string PROXY_IP = "proxy_ip";
    public const string PROXY_PORT = "proxy_port";

    /// <summary>
    /// Backing field for Canvas; once found, it is reused on every later access.
    /// </summary>
    private static RectTransform canvas;

    public static string AboutUrl
    {
        get
        {
            // The test flag picks which of the two about pages is returned on each read.
            if (AppConfig.IS_TEST_ENVIRONMENT)
            {
                return "https://app.example/about-test.html";
            }
            else
            {
                return "https://app.example/about.html";
            }
        }
    }

    public const string UserProtocolUrl = "https://app.example/doc-server.html";
    public const string UserPrivacyUrl = "https://app.example/doc-private.html";

    public static string MusicPath = "Music/";
    public static string SoundPath = "Sound/";
    public static bool IsDrawAppearance = false;

    public static bool IsDebug = true;

    public static bool IsUseSDK = true;

    /// <summary>
    /// 一帧多发包的帧缩放
    /// </summary>
    public static int NetFrameScale = 2;

    /// <summary>
    /// 昵称限长
    /// </summary>
    public static int NickNameLimitMaxByteLength = 16;

    /// <summary>
    /// 申请入群理由文字限长
    /// </summary>
    public static int AddFriendTextLimitMaxByteLength = 255;

    /// <summary>
    /// 游戏内自动请求视频广告的次数
    /// </summary>
    public static int AutoADSRequestNum = 2;
    /// <summary>
    /// 游戏内自动请求视频广告的开始计时的时间
    /// </summary>
    public static float AutoADSRequestTime = 60;

    /// <summary>
    /// 去广告的产品ID
    /// </summary>
    public static string RemoveADS = "removeads_0299";

    /// <summary>
    /// 游戏退出界面，广告位是否显示
    /// </summary>
    public static bool IsShowADS = false;

    /// <summary>
    /// 游戏中文名
    /// </summary>
    public static string[] GameName = { "斗兽棋", "五子棋", "扫雷", "黑白棋", "face2D", "多人桌球", "新游戏" };

    ///纠正之前Canvas是FixedRoot的误判，FixedRoot.sizeDelta = CanvasRoot.sizeDelta
    public static RectTransform Canvas
    {
        get
        {
            // The scene is searched only while the cache is empty; a destroyed object also
            // compares equal to null in Unity, so it is searched again.
            if (canvas == null)
            {
                canvas = GameObject.Find("FixedRoot").GetComponent<RectTransform>();
            }
            return canvas;
        }
    }
    public static bool IsPad
    {
        get
        {
            // Compares the width/height ratio with 0.75 within 0.1: 1536x2048 gives 0.75 and
            // counts as a pad, while 1080x1920 gives 0.5625, a difference of 0.1875, so it does
            // not.
            return Mathf.Abs(Screen.width * 1f / Screen.height - 768f / 1024) < 0.1f;
        }
    }

    public static bool IsAgressPolicy()
    {
        // When the key is absent GetInt returns 0, so only a stored 1 counts as agreed.
        int value = PlayerPrefs.GetInt("IsAgressPolicy");
        //没有取到值返回0
        if (1 == value)
        {
            return true;
        }
        return false;
    }

    public static void AgressPolicy()
    {
        PlayerPrefs.SetInt("IsAgressPolicy", 1);
    }

    public static void SetGameABLocalPath(string path, bool isPublic)
    {
        if (isPublic)
        {
            // For shared bundles, Running and SnowballFight register the manifest plus
            // publicnewgame, and the four board games register the manifest plus publicoldgame.
            // Any other game id registers nothing. Each call overwrites the earlier path for that
            // bundle name.
            switch ((GameId)Singleton<BaseModel>.Instance.gameId)
            {
                case GameId.Running:
                case GameId.SnowballFight:
                    UIABConfig.SetLocalABPath(path, UIABConfig.ABName.manifest);
                    UIABConfig.SetLocalABPath(path, UIABConfig.ABName.publicnewgame);
                    break;
                case GameId.Jungle:
                case GameId.Gobang:
                case GameId.MineSweeping:
                case GameId.Billiard:
                    UIABConfig.SetLocalABPath(path, UIABConfig.ABName.manifest);
                    UIABConfig.SetLocalABPath(path, UIABConfig.ABName.publicoldgame);
                    break;
            }
        }
        else
        {
            // Only the one bundle belonging to the current game is registered. SetLocalABPath
            // appends the lower-case enum name, so path "/d" with Jungle yields "/d/beast".
            switch ((GameId)Singleton<BaseModel>.Instance.gameId)
            {
                case GameId.Jungle:
                    UIABConfig.SetLocalABPath(path, UIABConfig.ABName.beast);
                    break;
                case GameId.MineSweeping:
                    UIABConfig.SetLocalABPath(path, UIABConfig.ABName.mine);
                    break;
                case GameId.Gobang:
                    UIABConfig.SetLocalABPath(path, UIABConfig.ABName.gobang);
                    break;
                case GameId.Billiard:
                    UIABConfig.SetLocalABPath(path, UIABConfig.ABName.billiard);
                    break;
                case GameId.Running:
                    UIABConfig.SetLocalABPath(path, UIABConfig.ABName.running);
                    break;
                case GameId.SnowballFight:
                    UIABConfig.SetLocalABPath(path, UIABConfig.ABName.snowballfight);
                    break;
            }
        }
    }

}
