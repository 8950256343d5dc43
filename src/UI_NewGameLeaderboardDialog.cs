/*
 * Shows a leaderboard dialog listing the players of the current battle. InitUI wires the close
 * button and subscribes to BATTLE_INFO before sending the request, so the listener is in place
 * before any reply. OnGetBattleInfo takes the room info from that event and rebuilds the list.
 * Closing destroys the GameObject; OnDestroy then unsubscribes and fires CloseCallBack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;


/// <summary>
/// UI_NewGameLeaderboardDialog
/// </summary>
public class UI_NewGameLeaderboardDialog : UIPanel
{
    /// <summary>
    /// Invoked from OnDestroy, so it runs whenever the dialog is destroyed, not only when the close
    /// button is pressed.
    /// </summary>
    public System.Action CloseCallBack;
    public const string NAME = "UI_NewGameLeaderboardDialog";

    [SerializeField]
    public Button CloseButton;

    [SerializeField]
    public Transform PlayerList;

    public Transform DialogBg;

    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_NewGameLeaderboardDialogData ?? new UI_NewGameLeaderboardDialogData();
        CloseButton.onClick.AddListener(OnCloseButtonClick);
        // The matching RemoveListener is in OnDestroy.
        MsgMgr.AddListener(UIEventID.BATTLE_INFO, OnGetBattleInfo);
        MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg(NewTcpMsgType.BATTLE_INFO_REQUEST, "{}"));
        DialogBg.ScaleByScreenOrientation();
        
    }
    

    private void OnGetBattleInfo(EventMessage evt)
    {
        // Expects the first event parameter to be an LGameRoomInfoVO; the cast throws if it holds
        // another type.
        var roomInfo = (LGameRoomInfoVO)evt.Params[0];
        SetBattelData(roomInfo.users);
    }

    private void SetBattelData(List<NewGamePlayerBaseData> mDataDatas)
    {
        // Old rows are cleared first, so each reply replaces the list; a null or empty list leaves
        // it empty.
        PlayerList.DestroyAllChild();
        if (mDataDatas != null && mDataDatas.Count > 0)
        {
            foreach (var playerData in mDataDatas)
            {
                UI_LeaderbordItem.Create(PlayerList, playerData);
            }
        }
    }

    protected override void OnResume(IUIData uiData = null)
    {

    }

    protected override void RegisterUIEvent()
    {
        
    }

    protected override void OnUpdate()
    {
    }

    void OnCloseButtonClick()
    {
        // Destroying the object triggers OnDestroy, which does the unsubscribe and the callback.
        UnityEngine.Object.Destroy(gameObject);
    }

    protected override void OnBackBtnClick()
    {
    }

    protected void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.BATTLE_INFO, OnGetBattleInfo);
        CloseCallBack?.Invoke();
    }

    protected override void ClearUIComponents()
    {
        CloseButton = null;
        PlayerList = null;
    }

    private UI_NewGameLeaderboardDialogData mPrivateData = null;
    public UI_NewGameLeaderboardDialogData mData
    { 
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_NewGameLeaderboardDialogData());
        }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }
}
