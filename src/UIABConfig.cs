using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// UIABConfig maps UI prefab paths to AssetBundles and keeps the local path of each AssetBundle,
/// so that UIABManager can load prefabs from them.
/// </summary>
public static class UIABConfig {
    /// <summary>
    /// 资源文件夹映射路径一个个配置。
    /// </summary>
    public enum ABName {
        /// <summary>
        /// AB包资源清单文件
        /// </summary>
        manifest,
        /// <summary>
        /// 公共的新游戏AB包资源
        /// </summary>
        publicnewgame,
        /// <summary>
        /// 公共的老游戏AB包资源
        /// </summary>
        publicoldgame,
        /// <summary>
        /// 奔跑吧
        /// </summary>
        running,
        /// <summary>
        /// 雪球大战
        /// </summary>
        snowballfight,
        /// <summary>
        /// 斗兽棋
        /// </summary>
        beast,
        /// <summary>
        /// 扫雷
        /// </summary>
        mine,
        /// <summary>
        /// 五子棋
        /// </summary>
        gobang,
        /// <summary>
        /// 桌球
        /// </summary>
        billiard,
    }

    /// <summary>
    /// 当前UI中需要打包的资源识别的正则表达式。
    /// $ abName $是游戏名称，也是AB打包的名称。
    /// 游戏的资源目录仅由打包工具规定，其它游戏禁止使用，公共的在User里建立UI文件夹，策划文件夹里的挪到User文件夹下
    /// </summary>
    const string Game_AB_Pattern = @"^(UI|Prefab|Animation|Animator|FX)/Game/(?<abName>\w+?)/AB/\w+";

    /// <summary>
    /// The pattern is unanchored at the end, so any path whose first folder is one of the listed
    /// roots and that has Game/&lt;name&gt;/AB/ followed by a word character matches; &lt;name&gt;
    /// is the lazy shortest run of word characters before "/AB/".
    /// </summary>
    static readonly Regex abRegex = new Regex(Game_AB_Pattern);

    /// <summary>
    /// UIPanel预设在Resources目录下的根路径，配置面板预设路径时记得从该目录开始。
    /// </summary>
    private const string PANEL_ROOT = "Prefab/UIPrefab/Panel/";

    /// <summary>
    /// Map UI panel to AB.
    /// This map is for loading panels faster,
    /// you don’t have to Resources.Load to load.
    /// </summary>
    static Dictionary<string, ABName> UIPrefabMap = new Dictionary<string, ABName>
    {
        { PANEL_ROOT + "UI_NewGameCommonDialog", ABName.publicnewgame},
        { PANEL_ROOT + "UI_NewGameLeaderboardDialog", ABName.publicnewgame},
        { PANEL_ROOT + "UI_NGEasyTouchUIPanel", ABName.publicnewgame},
        { PANEL_ROOT + "UI_NewGameResultDialog", ABName.running},
        { PANEL_ROOT + "UI_PlayGameCtrlPanel", ABName.running},
        { PANEL_ROOT + "UI_SnowGamePanel", ABName.snowballfight},
        { PANEL_ROOT + "UI_CommonGameLevelAniPanel", ABName.publicoldgame},
        { PANEL_ROOT + "UI_CommonPlayingPanel", ABName.publicoldgame},
        { PANEL_ROOT + "UI_CommonRankPanel", ABName.publicoldgame},
        { PANEL_ROOT + "UI_GameCommonGroupPanel", ABName.publicoldgame},
        { PANEL_ROOT + "UI_MinePlayPanel", ABName.mine},
    };

    /// <summary>
    /// Map AB index to AB path on device.
    /// </summary>
    static Dictionary<ABName, string> abPathMap = new Dictionary<ABName, string>();

    /// <summary>
    /// Each call overwrites the earlier path for that name. The file name is the lower-cased enum
    /// name, so path "/data/ab" with ABName.mine gives "/data/ab/mine".
    /// </summary>
    public static void SetLocalABPath(string path, ABName abName)
    {
        abPathMap[abName] = path + "/" + abName.ToString().ToLower();
        UnityEngine.Debug.Log("配置ab 包的本地路径 " + path);
    }

    /// <summary>
    /// Returns an empty string when no path is set, never null; callers test with IsNullOrEmpty.
    /// </summary>
    public static string GetABPathByName(ABName n)
    {
        if (abPathMap.ContainsKey(n))
        {
            return abPathMap[n];
        }
        else
        {
            return "";
        }
    }
    /// <summary>
    /// 5.5重新写资源加载了，不再使用资源表事先存储映射关系。
    /// </summary>
    /// <param name="key">面板名字，必须和预设名一致</param>
    /// <param name="abUrl"></param>
    /// <returns></returns>
    public static bool getABUrl(string key, out string abUrl)
    {
        // abUrl is always assigned, and stays empty on every false return.
        abUrl = string.Empty;

        // Explicit panel entries are checked before the regex, so a listed panel never falls
        // through to pattern matching.
        if(UIPrefabMap.ContainsKey(key)) {
            ABName name1 = UIPrefabMap[key];

            if (abPathMap.ContainsKey(name1))
            {
                abUrl = abPathMap[name1];
                return true;
            }
            // The key is known but its bundle has no local path yet; SetLocalABPath must run
            // first.
            UnityEngine.Debug.LogError("请在使用前设置AB的本地路径 ： " + key);
            return false;
        }
        //尝试识别动态匹配的，即除了公共的就只有UI路径里有AB字眼就能匹配，但有需要加载路径进行配置的缺点。
        Match match = abRegex.Match(key);
        if (match.Success)
        {
            string abName = match.Groups["abName"].Value.ToLower();
            // A matched folder name that, lower-cased, is not an ABName member returns false,
            // e.g. "UI/Game/chess/AB/x".
            if (!Enum.IsDefined(typeof(ABName), abName))
            {
                return false;
            }
            ABName name1 = (ABName)Enum.Parse(typeof(ABName), abName);

            if (abPathMap.ContainsKey(name1))
            {
                abUrl = abPathMap[name1];
                return true;
            }
            UnityEngine.Debug.LogError("请在使用前设置AB的本地路径 ： " + key);
            return false;
        }
        // False means the caller should load from Resources instead.
        return false;
    }
}
