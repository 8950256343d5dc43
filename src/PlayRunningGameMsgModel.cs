/*
 * Handles the running-game events raised by NewGameModel and passes their results to the game
 * view. RegisterUIEvent subscribes to the attack-check and coin-pickup events, and OnDestroy must
 * remove those same two handlers. Both handlers credit coins only when the local user is the
 * actor, and both then call BattleInfoRequest. Attack checks also look up the attacker and a
 * target in RoomInfo.users to show a battle report.
 */
using BestHTTP.SignalRCore;
using System;
using UnityEngine;

/// <summary>
/// Running 消息处理类
/// </summary>
public class PlayRunningGameMsgModel : PlayBaseGameMsgModel
{
    public PlayRunningGameMsgModel(IBaseGameView gameView) : base(gameView)
    {
    }

    public override void RegisterUIEvent()
    {
        base.RegisterUIEvent();

        MsgMgr.AddListener(GameEventID.NewGameOtherPlayerAttackCheck, OnPlayerAttackCheck);

        MsgMgr.AddListener(GameEventID.NewGameHideGold, OnPickCoin);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        MsgMgr.RemoveListener(GameEventID.NewGameOtherPlayerAttackCheck, OnPlayerAttackCheck);

        MsgMgr.RemoveListener(GameEventID.NewGameHideGold, OnPickCoin);
    }

    /// <summary>
    /// 有玩家拾取了金币
    /// </summary>
    /// <param name="evt"></param>
    private void OnPickCoin(EventMessage evt)
    {
        NewGamePickupCoinRes res = (NewGamePickupCoinRes)evt.Params[0];
        // The coin count goes up only for the local player; pickups by others still lead to the
        // request below.
        if (res.userId == Singleton<BaseModel>.Instance.userId)
        {
            ((IRunningGameView)_gameView).AddCoinNum(res.coinAmount);
        }
        BattleInfoRequest();
    }

    /// <summary>
    /// 玩家攻击判定
    /// </summary>
    /// <param name="evt"></param>
    private void OnPlayerAttackCheck(EventMessage evt)
    {
        NewGameAttackRes res = (NewGameAttackRes)evt.Params[0];

        // The award needs a non-null target list and the local user as the attacker; an empty list
        // still counts.
        if (res.targetUserIds != null && res.userId == Singleton<BaseModel>.Instance.userId)
        {
            ((IRunningGameView)_gameView).AddCoinNum(res.coinAward);
        }

        NewGamePlayerBaseData ackPlayer = null;
        NewGamePlayerBaseData beAckPlayer = null;

        // beAckPlayer ends as the last room user, in RoomInfo.users order, whose id is in the
        // target list. Example: with targets [5,7] and users ordered 7 then 5, it ends as user 5.
        foreach (var target in RoomInfo.users)
        {
            if (target.userId == res.userId)
            {
                ackPlayer = target;
            }
            if (res.targetUserIds != null && res.targetUserIds.Count > 0)
            {
                foreach (var heheid in res.targetUserIds)
                {
                    long hehe = heheid;
                    if (target.userId == hehe)
                    {
                        beAckPlayer = target;
                    }
                }
            }
        }

        // A report is shown only when both the attacker and a target are found in the room.
        if (ackPlayer != null && beAckPlayer != null)
        {
            (_gameView as UI_PlayGameCtrlPanel).BattleReport(ackPlayer, beAckPlayer);
        }

        BattleInfoRequest();
    }

    protected override void CreateGameType(EventMessage evt)
    {
        // The room info is read from the event before the base class handles it.
        LGameRoomInfoVO vo = (LGameRoomInfoVO)evt.Params[0];
        base.CreateGameType(evt);

        // The countdown shows only for a CreateGame event when the room is already InGame.
        if (evt.Type == (int)UIEventID.CreateGame && vo.roomInfo.status == (int)RoomApi.RoomStatus.InGame) 
        {
            (_gameView as UI_PlayGameCtrlPanel).ShowVampireCountDown();
        } 
    }
}
