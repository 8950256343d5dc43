/*
 * Support types for the older UI framework and the game. UIBase keeps the UITransformData given to
 * Init and turns its GameObject on in Show and off in Close. UITransformData holds integer items
 * and child-window data, creating child data on first request. GameRoomStatus gives room state
 * numbers, and the remaining classes are singleton components with no members. Init must run
 * before data is read, because data is null until then.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 旧界面框架的界面基类（Test2UI 用）：Init 时拿到界面数据，FirstShow 只执行一次，Show/Close 每次打开/关闭执行
/// </summary>
public class UIBase : MonoBehaviour
{
    /// <summary>
    /// 界面数据
    /// </summary>
    public UITransformData data;

    private bool _firstShown;

    public virtual void Init(UITransformData inData)
    {
        Init(inData, true);
    }

    public void Init(UITransformData inData, bool isNeedBinding)
    {
        // A null argument becomes a new empty UITransformData, so data is never null after Init. A
        // passed object is kept by reference, so its isNeedBinding is overwritten for every holder
        // of it.
        data = inData ?? new UITransformData();
        data.isNeedBinding = isNeedBinding;
    }

    /// <summary>
    /// 按界面数据设置界面（需要绑定时由数据驱动，这里只记下数据）
    /// </summary>
    public void InitFromData()
    {
        // The flag is set only by the base FirstShow. An override that never calls base.FirstShow
        // makes every InitFromData run FirstShow again.
        if (!_firstShown)
        {
            FirstShow();
        }
    }

    public virtual void FirstShow()
    {
        _firstShown = true;
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Close()
    {
        gameObject.SetActive(false);
    }

    public virtual void Dispose()
    {
        Destroy(gameObject);
    }
}

/// <summary>
/// 旧界面框架的界面数据：整数项与子窗口数据
/// </summary>
public class UITransformData
{
    public bool isNeedBinding = true;

    public readonly Dictionary<string, int> items = new Dictionary<string, int>();
    public readonly Dictionary<string, UITransformData> windows = new Dictionary<string, UITransformData>();

    /// <summary>
    /// 取整数项，没有时为 0
    /// </summary>
    public int GetItempInt(string key)
    {
        int value;
        // A missing key gives 0, so an absent item and a stored 0 cannot be told apart here.
        return items.TryGetValue(key, out value) ? value : 0;
    }

    /// <summary>
    /// 取子窗口数据，没有时新建一个空的
    /// </summary>
    public UITransformData GetWindowData(string windowName)
    {
        UITransformData window;
        if (!windows.TryGetValue(windowName, out window))
        {
            window = new UITransformData();
            // The new object is stored, so later calls with the same name return that same
            // instance and edits to it persist.
            windows[windowName] = window;
        }
        return window;
    }
}

/// <summary>
/// 副本定义（AsyncFile 的回调参数）
/// </summary>
public class DungeonDef
{
}

/// <summary>
/// 老游戏房间状态（与 ChangeGameState 的状态相同）：1 等待匹配，2 准备倒计时
/// </summary>
public static class GameRoomStatus
{
    public const int orderTime = 1;
    public const int ScrollReady = 1;
    public const int Ready = 2;
}

// SceneManager.init 挂到常驻节点下的单例，都与 ArchivesManager 一样只是占位的常驻对象
public class BaseProto : SingletonOfMono<BaseProto>
{
}

public class MusicManager : SingletonOfMono<MusicManager>
{
}

public class ShareTool : SingletonOfMono<ShareTool>
{
}

public class HotFixManager : SingletonOfMono<HotFixManager>
{
}

public class WaittingViewManager : SingletonOfMono<WaittingViewManager>
{
}

public class AddressablesManager : SingletonOfMono<AddressablesManager>
{
}

public class RankManager : SingletonOfMono<RankManager>
{
}

public class CsvOperationManager : SingletonOfMono<CsvOperationManager>
{
}

public class DriveInProcessor : SingletonOfMono<DriveInProcessor>
{
}

public class ProjectTargetConfig : SingletonOfMono<ProjectTargetConfig>
{
}
