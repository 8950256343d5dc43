using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XLua;

/// <summary>
/// Shared state for the in-match screen, kept for the life of the panel.
/// </summary>
public class UI_CommonPlayingPanelData : UIPanelData
{
    /// <summary>
    /// 玩家Icon
    /// </summary>
    public List<UI_CommonIconElement> PlayersIconList = new List<UI_CommonIconElement>();

    /// <summary>
    /// 观战者Icon
    /// </summary>
    public List<UI_CommonIconElement> ObserversIconList = new List<UI_CommonIconElement>();

    /// <summary>
    /// 台桌小球Icon，1~4 红 5 黄 6 黑
    /// </summary>
    public List<Image> BilliardIconList = new List<Image>();

    /// <summary>
    /// 四个位置
    /// </summary>
    public List<Transform> PosTranList = new List<Transform>();

    public TimeControler CurTimer;

    /// <summary>
    /// 结算回调
    /// </summary>
    public Action<int> SendRoundEnd;

    /// <summary>
    /// 更新3D场景回调
    /// </summary>
    public Action UpdateSceneCallBack;

    /// <summary>
    /// 当前用户
    /// </summary>
    public long CurUserId;

    /// <summary>
    /// 位置
    /// </summary>
    public int RolePos;

    /// <summary>
    /// 观战模式
    /// </summary>
    public bool IsObservers;

    /// <summary>
    /// 击球模式
    /// </summary>
    public bool IsShoot;

    /// <summary>
    /// 游戏开始
    /// </summary>
    public bool IsStart;

    /// <summary>
    /// 击球倒计时总时间
    /// </summary>
    public int CountDownTotaleTime;

    /// <summary>
    /// 当前击球倒计时UI
    /// </summary>
    public UI_CommonIconElement CurCountDownUI;
}
