/*
 * Client-side network handler for the beast game: it turns incoming server messages into UI events
 * and wraps player actions as outgoing requests. Incoming heads arrive in CallbackHandle, which
 * hands each known one to a Handler method. That method parses the JSON with LitJson and posts the
 * result through MsgMgr.SendMessage. Outgoing calls build a head plus a JSON body and send it
 * through the NetMain singleton. The latest competition snapshot and a pending-board flag are kept
 * between messages, so the board from GAME_START is pushed only when the next round step starts.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

namespace Game.Beast
{
    /// <summary>
    /// 暗兽逻辑
    /// </summary>
    public class JungleModel : BaseGameModel<JungleModel>, INetModel
    {
        /// <summary>
        /// Message heads shared with the server. Those ending in _REQUEST are sent from here, and
        /// the heads matched in CallbackHandle are received.
        /// </summary>
        private const string ROOM_INFO_REQUEST = "ROOM_INFO_REQUEST"; // 房间信息请求
        private const string COMPETITION_INFO_REQUEST = "COMPETITION_INFO_REQUEST"; // 比赛信息请求
        private const string COMPETITION_INFO = "COMPETITION_INFO"; // 比赛信息
        private const string LEAVE_ROOM_REQUEST = "LEAVE_ROOM_REQUEST"; // 离开房间
        private const string LEAVE_ROOM = "LEAVE_ROOM"; // 离开房间结果
        private const string START_GAME = "START_GAME"; // 开始游戏
        private const string GAME_START_RESPONSE = "GAME_START_RESPONSE"; // 开始游戏
        private const string GAME_START = "GAME_START"; // 开始游戏

        private const string GAME_GO_PIECE_REQUEST = "GAME_GO_PIECE_REQUEST"; // 走棋
        private const string GAME_GO_PIECE = "GAME_GO_PIECE"; // 走棋

        private const string GAME_OVER_REQUEST = "GAME_OVER_REQUEST"; //游戏结束
        private const string GAME_RESULT = "GAME_RESULT"; // 游戏结果

        private const string GAME_AGAIN_REQUEST = "GAME_AGAIN_REQUEST"; // 游戏重来
        private const string GAME_AGAIN = "GAME_AGAIN"; // 游戏重来
        private const string GAME_AGAIN_RESULT_REQUEST = "GAME_AGAIN_RESULT_REQUEST"; // 重开游戏
        private const string GAME_AGAIN_RESULT = "GAME_AGAIN_RESULT"; // 重开游戏结果

        private const string GAME_DRAW_REQUEST = "GAME_DRAW_REQUEST"; // 游戏和局
        private const string GAME_DRAW = "GAME_DRAW"; // 游戏和局
        private const string GAME_DRAW_RESULT_REQUEST = "GAME_DRAW_RESULT_REQUEST"; // 游戏和局
        private const string GAME_DRAW_RESULT = "GAME_DRAW_RESULT"; // 游戏和局

        private const string JOIN_ROOM_FAIL = "JOIN_ROOM_FAIL"; // 加入房间失败
        private const string JOIN_ROOM_SUCCESS = "JOIN_ROOM_SUCCESS"; // 加入房间成功

        private const string ROUND_STEP_START = "ROUND_STEP_START"; // 回合阶段开始
        private const string ROUND_STEP_RESULT = "ROUND_STEP_RESULT"; // 回合阶段结果

        /// <summary>
        /// Latest competition data from COMPETITION_INFO or GAME_START. HandlerRoundStepStart reads
        /// it while the flag below is set.
        /// </summary>
        private JungleCompetitionModel _jungleCompetitionModel;
        /// <summary>
        /// Set by GAME_START and cleared by the next ROUND_STEP_START, so the stored board reaches
        /// the UI once per start.
        /// </summary>
        private bool _updateCheckboard;

        public void CallbackHandle(string head, string json)
        {
            // The base handler sees every head first. Heads with an empty case, or with no case,
            // do nothing more here.
            base.CallbackHandle(head, json);
            switch (head)
            {
                case COMPETITION_INFO:
                    HandlerCheckerboard(json);
                    break;
                case LEAVE_ROOM:
                    break;
                case GAME_START_RESPONSE:
                    break;
                case GAME_START:
                    HandlerGameStart(json);
                    break;
                case GAME_RESULT:
                    HandlerGameResult(json);
                    break;
                case GAME_AGAIN:
                    break;
                case GAME_AGAIN_RESULT:
                    break;
                case GAME_DRAW:
                    HandlerGameDraw(json);
                    break;
                case GAME_DRAW_RESULT:
                    HandlerGameDrawResult(json);
                    break;
                case JOIN_ROOM_FAIL:
                    break;
                case JOIN_ROOM_SUCCESS:
                    break;
                case ROUND_STEP_START:
                    HandlerRoundStepStart(json);
                    break;
                case ROUND_STEP_RESULT:
                    HandlerRoundStepResult(json);
                    break;
            }
        }


        public override void OnReceiveRoomInfo<T>(List<T> map, string json)
        {
            var data = JsonMapper.ToObject<RoomInfoRes>(json);
            // Only room status 3 triggers a competition info request. The map argument is not
            // read.
            if (data.status == 3)
            {
                CompetitionInfoRequest();
            }
        }

        public override void OnReceiveRoundStart(string json)
        {
        }

        /// <summary>
        /// 走棋（翻棋，移动，吃）
        /// </summary>
        public void goPiece(long userId, JungleActionType type, JunglePointModel curPoint, JungleStatus status, JunglePointModel nextPoint = null)
        {
            // Server and client axes are swapped: the client's y goes into the server x and the
            // client's x into the server y. For example, a curPoint with x=2, y=5 is sent as x=5,
            // y=2. next stays null when no nextPoint is given.
            JungleLocationModel cur = new JungleLocationModel();
            cur.x = curPoint.y;
            cur.y = curPoint.x;
            JungleLocationModel next = null;
            if (nextPoint != null)
            {
                next = new JungleLocationModel();
                next.x = nextPoint.y;
                next.y = nextPoint.x;
            }

            string request =
                JsonMapper.ToJson(new JungleGoPieceModel(type, cur, status, next, userId));
            MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg(GAME_GO_PIECE_REQUEST, request));
        }


        /// <summary>
        /// 比赛信息请求
        /// </summary>
        public void CompetitionInfoRequest()
        {
            MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg(COMPETITION_INFO_REQUEST, "{}"));
        }


        /// <summary>
        /// 游戏结束请求
        /// </summary>
        public void GameOverRequest(int result, int type)
        {
            // The body is built by string concatenation, so result 1 and type 2 give
            // {"result":1,"type":2}.
            MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg(GAME_OVER_REQUEST,
                "{\"result\":" + result + ",\"type\":" + type + "}"));
        }

        /// <summary>
        /// 请求和局
        /// </summary>
        public void GameDrawRequest()
        {
            MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg(GAME_DRAW_REQUEST, "{}"));
        }

        /// <summary>
        /// 游戏和了结果
        /// </summary>
        /// <param name="status">和局请求操作：0.发起 1.同意（返回和局结果）2.不同意</param>
        public void GameDrawResultResponse(int status)
        {
            MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg(GAME_DRAW_RESULT_REQUEST,
                "{\"status\":" + status + "}"));
        }

        /// <summary>
        /// 处理比赛信息
        /// </summary>
        private void HandlerCheckerboard(string json)
        {
            var o = JsonMapper.ToObject<JungleCompetitionModel>(json);
            _jungleCompetitionModel = o;
            // Status 0 starts a round timer from the snapshot. remainTimeMs is turned into whole
            // seconds by truncation, so 15500 becomes 15. The board event below is sent in every
            // case.
            if (o.competition.status == 0)
            {
                MsgMgr.SendMessage(UIEventID.RoundStart, o.competition.firstGoUserId,
                    (int) (o.competition.remainTimeMs / 1000));
            }

            MsgMgr.SendMessage(UIEventID.JungleReceiveCheckerboard, o.competition);
        }

        /// <summary>
        /// 处理游戏开始通知
        /// </summary>
        private void HandlerGameStart(string json)
        {
            Debug.Log("<color=orange>游戏开始 </color>");
            Debug.Log(json);
            var o = JsonMapper.ToObject<JungleCompetitionModel>(json);
            _jungleCompetitionModel = o;
            // The board is not sent now; it waits for the next ROUND_STEP_START.
            _updateCheckboard = true;
            MsgMgr.SendMessage(UIEventID.GameStart, o.competition.firstGoUserId);
        }

        /// <summary>
        /// 处理游戏结果
        /// </summary>
        private void HandlerGameResult(string json)
        {
            Debug.Log("<color=orange>收到游戏结果 </color>");
            var o = JsonMapper.ToObject<JungleGameOverModel>(json);
            MsgMgr.SendMessage(UIEventID.JungleGameResult, o);
            // After posting the result, the client asks the server to resync users.
            MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("SYNC_USERS_REQUEST", "{}"));
        }

        /// <summary>
        /// 处理游戏开始阶段
        /// </summary>
        private void HandlerRoundStepStart(string json)
        {
            var o = JsonMapper.ToObject<JungleRoundStepStartModel>(json);
            // currentPlayerIds must hold at least one id, because First() throws on an empty list.
            // countdownSec is divided by 1000 and truncated before it is sent.
            MsgMgr.SendMessage(UIEventID.RoundStart, o.currentPlayerIds.First(), (int) (o.countdownSec / 1000));
            if (_updateCheckboard)
            {
                // Clearing the flag before sending keeps the board from being pushed again on
                // later steps.
                _updateCheckboard = false;
                MsgMgr.SendMessage(UIEventID.JungleReceiveCheckerboard, _jungleCompetitionModel.competition);
            }

            MsgMgr.SendMessage(UIEventID.JungleRoundStepStart, o);
        }

        /// <summary>
        /// 处理游戏阶段结果
        /// </summary>
        private void HandlerRoundStepResult(string json)
        {
            Debug.Log("<color=orange>收到 Round step result </color>");
            var o = JsonMapper.ToObject<JungleRoundStepResultModel>(json);
            // Points arrive in server axes and are swapped to client axes, the reverse of goPiece.
            // Either point may be absent.
            o.curPoint?.SwitchXy();
            o.nextPoint?.SwitchXy();
            // Only Flip and Move results reach the UI; any other action type is parsed and then
            // dropped.
            if (o.type == JungleActionType.Flip || o.type == JungleActionType.Move)
            {
                Debug.Log("<color=orange>解析 Round step result </color>");
                MsgMgr.SendMessage(UIEventID.JungleRoundStepResult, o);
                Debug.Log("<color=orange>发送 Round step result </color>");
            }
        }

        /// <summary>
        /// 处理游戏和局申请通知
        /// </summary>
        private void HandlerGameDraw(string json)
        {
            // The JSON is ignored and the UI gets an empty string as the draw-offer payload.
            MsgMgr.SendMessage(UIEventID.JungleGameDraw, "");
        }

        /// <summary>
        /// 处理游戏和局结果
        /// </summary>
        private void HandlerGameDrawResult(string json)
        {
            var o = JsonMapper.ToObject<JungleGameDrawResultModel>(json);
            MsgMgr.SendMessage(UIEventID.JunglGameDrawResult, o);
        }

        public void NewCallbackHandle(NewTcpMsgType type, string data)
        {
        }
    }
}
