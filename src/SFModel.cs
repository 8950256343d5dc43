/*
 * Dispatches incoming snowball-fight TCP messages. After the base handler runs, the JSON of each
 * recognised type is parsed with LitJson into its response class and rebroadcast on MsgMgr as a
 * game event. Player action changes are further split by action code into stop-move, move, attack,
 * help-unfreeze, ready-attack and all-player unfreeze events, while an Icebound code is parsed but
 * not forwarded. The room-info and round-start callbacks only write a log line.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
///   <para>游戏数据中心</para>     
/// </summary>    
public class SFModel : BaseGameModel<SFModel>, INetModel
{
    #region 消息处理

    /// <summary>
    /// The new modifier hides rather than overrides the base method, so a call through a
    /// BaseGameModel reference reaches only the base version; this one calls base first, so base
    /// handling precedes every type handled here.
    /// </summary>
    public new void NewCallbackHandle(NewTcpMsgType type, string data)
    {
        base.NewCallbackHandle(type, data);
        switch (type) {
            case NewTcpMsgType.SF_PLAYER_ACTION_CHANGE:
                SFPlayerActionChangeRes playerActionChangeRes = JsonMapper.ToObject<SFPlayerActionChangeRes>(data);
                // actionCode is cast to ActionType; Icebound and any unlisted code raise no event.
                switch ((ActionType)playerActionChangeRes.actionCode) {
                    case ActionType.Icebound:
                        break;
                    case ActionType.Idle:
                        MsgMgr.SendMessage(GameEventID.SnowballFightOtherPlayerStopMove, playerActionChangeRes);
                        break;
                    // Run and the four Ready-direction codes all raise the same move event, so the
                    // payload's actionCode is the only way to tell them apart.
                    case ActionType.Run:
                    case ActionType.ReadyUp:
                    case ActionType.ReadyDown:
                    case ActionType.ReadyLeft:
                    case ActionType.ReadyRight:
                        MsgMgr.SendMessage(GameEventID.SnowballFightOtherPlayerMove, playerActionChangeRes);
                        break;
                    case ActionType.Attack:
                        MsgMgr.SendMessage(GameEventID.SnowballFightOtherPlayerAttack, playerActionChangeRes);
                        break;
                    case ActionType.HelpUnfreeze:
                        MsgMgr.SendMessage(GameEventID.SnowballFightOtherPlayerHelpUnfreeze, playerActionChangeRes);
                        break;
                    case ActionType.ReadyIdle:
                        MsgMgr.SendMessage(GameEventID.SnowballFightOtherPlayerReadyAttack, playerActionChangeRes);
                        break;
                    // PlaySnowGameMsgModel answers this all-player unfreeze event with a
                    // battle-info request.
                    case ActionType.Unfreeze:
                        MsgMgr.SendMessage(GameEventID.SnowballFightAllPlayerUnfreeze, playerActionChangeRes);
                        break;
                }
                break;

            case NewTcpMsgType.SF_INVINCIBLE_OVER:
                SFInvincibleRes invincibleOverRes = JsonMapper.ToObject<SFInvincibleRes>(data);
                MsgMgr.SendMessage(GameEventID.SnowballFightAllPlayerInvincibleOver, invincibleOverRes);
                break;

            case NewTcpMsgType.SF_ATTACK_RESULT:
                SFAttackResultRes attackResultRes = JsonMapper.ToObject<SFAttackResultRes>(data);
                // PlaySnowGameMsgModel also turns this attack-result event into a battle-info
                // request.
                MsgMgr.SendMessage(GameEventID.SnowballFightAllPlayerAttackResulCheck, attackResultRes);
                break;

            case NewTcpMsgType.SF_CREATE_SNOWBALL:
                SFCreateSnowBallRes sfCreateSnowBallResponse = JsonMapper.ToObject<SFCreateSnowBallRes>(data);
                MsgMgr.SendMessage(
                    GameEventID.SnowballFightOtherPlayerCreateSnowBall, sfCreateSnowBallResponse);

                break;
        }
    }

    #endregion

    #region 初始化

    /// <summary>
    ///     玩家进入房间后初始化
    /// </summary>
    /// <typeparam name="E"></typeparam>
    /// <param name="map">玩家起始出生点</param>
    /// <param name="json">其他玩家信息</param>
    public override void OnReceiveRoomInfo<E>(List<E> map, string json)
    {
        // Both parameters are ignored, and no player setup happens here.
        Debug.Log("~~~~~~~~~~~~~~~~打雪仗进入房间~~~~~~~~~~~~~~~~~~~~~");
    }

    /// <summary>
    ///     回合开始
    /// </summary>
    public override void OnReceiveRoundStart(string json)
    {
        Debug.Log("~~~~~~~~~~~~~~~~打雪仗回合开始~~~~~~~~~~~~~~~~~~~~~");
    }

    #endregion
}
