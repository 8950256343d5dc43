/*
 * Turns incoming gobang server messages into UI events through MsgMgr, picking a handler by head
 * string and decoding each payload into the shapes from GobangGame.cs. The base handler runs first
 * for every head. Room info with status 3 makes the model ask for the full match state, and the
 * COMPETITION_INFO reply is decoded by OnReceiveMapInfo and sent on as MAP_INFO. After GAME_RESULT
 * the model also asks the server to sync users.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class GobangModel : BaseGameModel<GobangModel>, INetModel
{
    public void NewCallbackHandle(NewTcpMsgType type, string data)
    {
    }

    public void CallbackHandle(string head, string json)
    {
        // Shared handling in the base class runs before the game dispatch; heads with no case
        // below get no game-specific action.
        base.CallbackHandle(head, json);
        switch (head)
        {
            case GobangNetCode.COMPETITION_INFO:
                OnReceiveMapInfo(json);
                break;
            // Literal head not kept in GobangNetCode; only firstUserId is passed to the UI.
            case "GAME_START":

                var start = JsonMapper.ToObject<GobangGameStartRes>(json);
                MsgMgr.SendMessage(UIEventID.GameStart, start.firstUserId);
                break;
            case GobangNetCode.ROUND_STEP_START:
                OnReceiveRoundStart(json);
                break;
            case GobangNetCode.ROUND_STEP_RESULT:
                MsgMgr.SendMessage(UIEventID.RoundResult, JsonMapper.ToObject<PieceData>(json));
                break;
            case GobangNetCode.GAME_DRAW:
                //首先发送向客户端发起授和请求的请求
                MsgMgr.SendMessage(UIEventID.GAME_DRAW);
                break;
            case GobangNetCode.GAME_DRAW_RESULT:
                // Only status is passed on; the other fields of the decoded object are dropped.
                MsgMgr.SendMessage(UIEventID.GAME_DRAW_RESULT, JsonMapper.ToObject<GobangGameOverRes>(json).status);
                break;

            case GobangNetCode.GAME_WITHDRAW:
                //首先发送向对方发起悔棋请求
                MsgMgr.SendMessage(UIEventID.GAME_WITHDRAW);
                break;

            case GobangNetCode.GAME_WITHDRAW_REPLY:
                MsgMgr.SendMessage(UIEventID.GAME_WITHDRAW_REPLY,
                    JsonMapper.ToObject<GobangGameOverRes>(json).isAgree);
                break;
            case GobangNetCode.GAME_WITHDRAW_STEP:
                //游戏从开局到当前回合  每回合玩家落子情况
                MsgMgr.SendMessage(UIEventID.GAME_WITHDRAW_STEP, JsonMapper.ToObject<WithDrawStep>(json));
                break;
            case GobangNetCode.GAME_RESULT:
                // Decoded as GameOverRes, not GobangGameOverRes.
                var over = JsonMapper.ToObject<GameOverRes>(json);
                MsgMgr.SendMessage(UIEventID.GameOver, over);
                // Sent after GameOver is published, with an empty JSON object as body.
                MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("SYNC_USERS_REQUEST", "{}"));
                break;
        }
    }

    private void OnReceiveMapInfo(string json)
    {
        // Empty or "{}" payloads stop here, so no timer and no MAP_INFO event is sent.
        if (json.IsNullOrEmpty() || json.Equals("{}")) return;
        var piece = JsonMapper.ToObject<GobangGameStartRes>(json);

        //发送待操作计时器
        if (piece.status == 1)
        {
            // Status 1 sends RoundStart twice, first for firstUserId and then for currentUserId,
            // each with the same remaining seconds.
            MsgMgr.SendMessage(UIEventID.RoundStart, piece.firstUserId, piece.remainTimeMS / 1000);
            MsgMgr.SendMessage(UIEventID.RoundStart, piece.currentUserId, piece.remainTimeMS / 1000);
        }

        // Sent whatever the status, after any timer events.
        MsgMgr.SendMessage(UIEventID.MAP_INFO, piece);
    }

    public override void OnReceiveRoomInfo<PieceData>(List<PieceData> curList, string json)
    {
        var piece = JsonMapper.ToObject<RoomInfoRes>(json);
        // Only status 3 acts; every other status is ignored here.
        switch (piece.status)
        {
            case 3:
                MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg(GobangNetCode.COMPETITION_INFO_REQUEST, "{}"));
                break;
        }
    }

    public override void OnReceiveRoundStart(string json)
    {
        var start = JsonMapper.ToObject<GobangRoundStartRes>(json);
        // Uses only the first id, so an empty list throws; 30000 divided by 1000 gives 30.
        MsgMgr.SendMessage(UIEventID.RoundStart, start.currentPlayerIds[0], start.countdownSec / 1000);
    }
}
