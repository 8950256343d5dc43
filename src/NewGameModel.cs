/*
 * Turns server push messages for this game into local events. Each message type handled in
 * NewCallbackHandle runs the base handler first, has its JSON deserialized by LitJson into its
 * matching response class, and is broadcast through MsgMgr under one GameEventID. Listeners such
 * as PlayRunningGameMsgModel subscribe to those IDs. CallbackHandle reacts only to the
 * CONTINUE_WAITING head, and the room-info and round-start overrides only log.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using LitJson;

public class NewGameModel : BaseGameModel<NewGameModel>, INetModel
{
    public void NewCallbackHandle(NewTcpMsgType type, string data)
    {
        // The base handler runs before any event is sent, so shared state it updates is current
        // when listeners react.
        base.NewCallbackHandle(type, data);
        switch (type)
        {
            case NewTcpMsgType.MOVE_BEGIN:
                {
                    NewGameMoveBeginRes res = JsonMapper.ToObject<NewGameMoveBeginRes>(data);
                    MsgMgr.SendMessage(GameEventID.NewGameOtherPlayerStartMove, res);
                }
                break;
            case NewTcpMsgType.MOVE:
                {
                    NewGameMoveRes res = JsonMapper.ToObject<NewGameMoveRes>(data);
                    MsgMgr.SendMessage(GameEventID.NewGameOtherPlayerMove, res);
                }
                break;
            case NewTcpMsgType.MOVE_STOP:
                {
                    NewGameMoveEndRes res = JsonMapper.ToObject<NewGameMoveEndRes>(data);
                    MsgMgr.SendMessage(GameEventID.NewGameOtherPlayerStopMove, res);
                }
                break;
            case NewTcpMsgType.ATTACK_BEGIN:
                {
                    NewGameAttackBeginRes res = JsonMapper.ToObject<NewGameAttackBeginRes>(data);
                    MsgMgr.SendMessage(GameEventID.NewGameOtherPlayerAttack, res);
                }
                break;
            case NewTcpMsgType.ATTACK:
                {
                    NewGameAttackRes res = JsonMapper.ToObject<NewGameAttackRes>(data);
                    MsgMgr.SendMessage(GameEventID.NewGameOtherPlayerAttackCheck, res);
                }
                break;
            case NewTcpMsgType.PICKUP_COIN:
                {
                    NewGamePickupCoinRes res = JsonMapper.ToObject<NewGamePickupCoinRes>(data);
                    MsgMgr.SendMessage(GameEventID.NewGameHideGold, res);
                }
                break;
            case NewTcpMsgType.COIN_REFRESH:
                {
                    // 刷新金币
                    NewGameRefreshCoinRes res = JsonMapper.ToObject<NewGameRefreshCoinRes>(data);
                    // Unlike the other cases, listeners get only the coins list, not the response
                    // object.
                    MsgMgr.SendMessage(GameEventID.NewGameRefreshGold, res.coins);
                }
                break;
            case NewTcpMsgType.TURN_TO:
                {
                    NewGameTurnToRes res = JsonMapper.ToObject<NewGameTurnToRes>(data);
                    MsgMgr.SendMessage(GameEventID.NewGameTurn, res);
                }
                break;
            // Message types without a case are left to the base handler and raise no event here.
            default:
                break;
        }
    }

    public void CallbackHandle(string head, string json)
    {
        base.CallbackHandle(head, json);
        // A CONTINUE_WAITING head confirms the shared common dialog, as if its sure button were
        // pressed.
        if (head == "CONTINUE_WAITING")
        {
            Debug.Log("~~~~~~~~~~~~~~~~等待~~~~~~~~~~~~~~~~~~~~~");
            UIAdapter.GetUI<UI_GameCommonDialog>().OnSureClick();
        }
    }

    /// <summary>
    /// Nothing is built from the room info here; the override only logs.
    /// </summary>
    public override void OnReceiveRoomInfo<E>(List<E> map, string json)
    {
        Debug.Log("~~~~~~~~~~~~~~~~进入房间~~~~~~~~~~~~~~~~~~~~~");
    }

    public override void OnReceiveRoundStart(string json)
    {
        Debug.Log("~~~~~~~~~~~~~~~~回合开始~~~~~~~~~~~~~~~~~~~~~");
    }
}
