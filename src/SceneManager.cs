/*
 * Lists the scenes and, in init, builds one persistent holder object that keeps a set of singleton
 * managers alive across scene loads. init creates a root GameObject, marks it DontDestroyOnLoad,
 * then reaches each listed singleton through Instance and reparents its transform under the
 * holder. currSceneName is static state shared by every caller.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// 场景枚举类
/// 规定场景打开先后顺序
/// </summary>
public enum SceneName
{
    /// <summary>
    /// Member order sets the integer values, so Game is 0 and Loading is 1; the summary ties this
    /// order to the order scenes open in.
    /// </summary>
    Game,

    Loading,

    Billiard,  //台球
    Minesweeper,//扫雷
    Avatar,//装扮
    Game_test_01,//跑酷测试
    GameDuplicate,//多人跑酷
}

public class SceneManager : SingletonOfMono<SceneManager>
{
    /// <summary>
    /// 起始场景游戏场景
    /// </summary>
    public const SceneName DEFAULT_SCENES = SceneName.Game;

    ///// <summary>
    ///// 当前场景
    ///// </summary>
    public static SceneName currSceneName;

    /// <summary>
    /// 创建一些需要在场景中长期保留的对象
    /// </summary>
    public void init()
    {
        //创建在切换场景中也不会被销毁的对象
        GameObject goDontDestory = new GameObject("DontDestroy");
        // DontDestroyOnLoad only works on root objects, so the holder has no parent, and the
        // managers placed beneath it survive scene changes along with it.
        GameObject.DontDestroyOnLoad(goDontDestory);

        // SceneManager moves itself under the holder too; a child under a persistent root stays
        // alive even though it is reparented after the DontDestroyOnLoad call.
        SingletonOfMono<SceneManager>.Instance.transform.SetParent(goDontDestory.transform);
        SingletonOfMono<TimerManager>.Instance.transform.SetParent(goDontDestory.transform);
        SingletonOfMono<BaseProto>.Instance.transform.SetParent(goDontDestory.transform);
        SingletonOfMono<MusicManager>.Instance.transform.SetParent(goDontDestory.transform);
        SingletonOfMono<ShareTool>.Instance.transform.SetParent(goDontDestory.transform);
        SingletonOfMono<ArchivesManager>.Instance.transform.SetParent(goDontDestory.transform);
        SingletonOfMono<HotFixManager>.Instance.transform.SetParent(goDontDestory.transform);
        SingletonOfMono<WaittingViewManager>.Instance.transform.SetParent(goDontDestory.transform);
        SingletonOfMono<AddressablesManager>.Instance.transform.SetParent(goDontDestory.transform);
        SingletonOfMono<RankManager>.Instance.transform.SetParent(goDontDestory.transform);
        SingletonOfMono<CsvOperationManager>.Instance.transform.SetParent(goDontDestory.transform);
        SingletonOfMono<DriveInProcessor>.Instance.transform.SetParent(goDontDestory.transform);
        SingletonOfMono<ProjectTargetConfig>.Instance.transform.SetParent(goDontDestory.transform);
        // The holder stays active so every reparented child keeps running its
        // Update and other per-frame callbacks.
        goDontDestory.SetActive(true);
    }
}
