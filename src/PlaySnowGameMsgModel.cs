/*
 * Connects the snowball-fight view to the message bus. RegisterUIEvent subscribes handlers that
 * copy the team score and player list from battle-info events, show or hide the rescue button, and
 * call the inherited BattleInfoRequest when an unfreeze or attack-result event arrives; OnDestroy
 * removes the same four listeners. SnowBallReadyShoot, SnowBallShoot and SnowRescue turn view
 * actions into game events. Room-info and create-game messages pass their LGameRoomInfoVO to
 * UpdateRoomInfo before the base handling runs.
 */
using UnityEngine;

/// <summary>
///   <para>打雪仗Model</para>
/// </summary>
public class PlaySnowGameMsgModel : PlayBaseGameMsgModel
{
    public PlaySnowGameMsgModel(IBaseGameView gameView)
        : base(gameView)
    {
    }

    public override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        MsgMgr.AddListener(UIEventID.IsShowUnfreezeButton, OnShowRescue);
        MsgMgr.AddListener(UIEventID.SF_BATTLE_INFO, OnSnowBattleInfo);
        // The unfreeze and attack-result events share one handler that ignores their payloads and
        // only asks for fresh battle info.
        MsgMgr.AddListener(GameEventID.SnowballFightAllPlayerUnfreeze, SnowBattleInfoRequest);
        MsgMgr.AddListener(GameEventID.SnowballFightAllPlayerAttackResulCheck, SnowBattleInfoRequest);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Each removal uses the same delegate as its registration in RegisterUIEvent so that the
        // listener is matched.
        MsgMgr.RemoveListener(UIEventID.IsShowUnfreezeButton, OnShowRescue);
        MsgMgr.RemoveListener(UIEventID.SF_BATTLE_INFO, OnSnowBattleInfo);
        MsgMgr.RemoveListener(GameEventID.SnowballFightAllPlayerUnfreeze, SnowBattleInfoRequest);
        MsgMgr.RemoveListener(GameEventID.SnowballFightAllPlayerAttackResulCheck, SnowBattleInfoRequest);
    }

    void OnSnowBattleInfo(EventMessage evt)
    {
        // Params[0] is cast directly, so the event must carry an LSnowBattleInfoVO first; the team
        // score is replaced before InitPlayer runs with info.users.
        LSnowBattleInfoVO info = (LSnowBattleInfoVO)evt.Params[0];
        this.RoomInfo.gameInfo.teamScore = info.teamScore;
        InitPlayer(info.users);
    }

    void SnowBattleInfoRequest(EventMessage evt)
    {
        BattleInfoRequest();
    }

    void OnShowRescue(EventMessage evt)
    {
        // The view given to the constructor must implement ISnowGameView for the button to be
        // toggled.
        var isShow = (bool)evt.Params[0];
        (_gameView as ISnowGameView).ShowRescueButton(isShow);
    }


    /// <summary>
    /// 雪球瞄准发射
    /// </summary>
    public void SnowBallReadyShoot()
    {
        MsgMgr.SendMessage(GameEventID.SnowballFightChangeReadyShootState);
    }

    /// <summary>
    /// 雪球发射
    /// </summary>
    public void SnowBallShoot()
    {
        MsgMgr.SendMessage(GameEventID.Attack);
    }

    /// <summary>
    /// 解冻
    /// </summary>
    public void SnowRescue()
    {
        Debug.Log("发送解冻------");
        MsgMgr.SendMessage(GameEventID.SnowballFightHelpUnfreeze);
    }

    /**更新Room信息*/
    protected override void GroupInfo(EventMessage message)
    {
        // UpdateRoomInfo runs before the base handling of the same message.
        UpdateRoomInfo((LGameRoomInfoVO)message.Params[0]);
        base.GroupInfo(message);
    }

    protected override void CreateGameType(EventMessage evt)
    {
        UpdateRoomInfo((LGameRoomInfoVO)evt.Params[0]);
        base.CreateGameType(evt);
    }
}
