/*
 * Holds the client's billiard table state, balls keyed by id plus the remaining ball types, and
 * updates it from server JSON messages. CallbackHandle routes each message by head, parses it with
 * LitJson, stores any map it carries and then raises a MsgMgr event for the UI. Broadcasts whose
 * round differs from GetRound() are dropped.
 */
using System.Collections.Generic;

public class BilliardModel : BaseGameModel<BilliardModel>, INetModel
{
    /// <summary>
    /// 所有的弹珠
    /// </summary>
    private Dictionary<string, OldMapData> AllBilliardDic = new Dictionary<string, OldMapData>();

    /// <summary>
    /// 剩余的三种球
    /// </summary>
    private List<LeftBallData> AllLeftBallList = new List<LeftBallData>();

    public void NewCallbackHandle(NewTcpMsgType type, string data)
    {
    }

    public void CallbackHandle(string head, string json)
    {
        base.CallbackHandle(head, json);

        switch (head)
        {
            case "GAME_START":
                //1发送玩家信息同步-进入游戏时
                NetMain.Instance.Send(WSMsgFactory.NetMsg("SYNC_USERS_REQUEST", "{}"));
                
                // The start map is stored before GameStart fires, so listeners already see the
                // balls.
                GameStartRes game_Start = LitJson.JsonMapper.ToObject<GameStartRes>(json);
                OnReceiveRoomInfo(game_Start.map);
                MsgMgr.SendMessage(UIEventID.GameStart);
                break;

            case "DISS_BALL_BROADCAST":
                DissBallBroadcastRes diss_ball_broadcast = LitJson.JsonMapper.ToObject<DissBallBroadcastRes>(json);
                if (GetRound() == diss_ball_broadcast.round)
                    MsgMgr.SendMessage(UIEventID.SetOtherPlayerShoot, diss_ball_broadcast);
                break;

            case "DISS_BALL_RESULT_BROADCAST":
                DissBallResultBroadcastRes diss_ball_result_broadcast = LitJson.JsonMapper.ToObject<DissBallResultBroadcastRes>(json);
                if (GetRound() == diss_ball_result_broadcast.round)
                {
                    OnReceiveRoomInfo(diss_ball_result_broadcast.map);
                    MsgMgr.SendMessage(UIEventID.SetShootResult);
                }
                break;

            case "PULL_DISS_BALL_RESULT":
                PullDissBallResultRes pull_diss_ball_result = LitJson.JsonMapper.ToObject<PullDissBallResultRes>(json);
                if (GetRound() == pull_diss_ball_result.round)
                    MsgMgr.SendMessage(UIEventID.RoundEnd, pull_diss_ball_result.round);
                break;
        }
    }

    public override void OnReceiveRoundStart(string json)
    {
        // Clear empties the old list object in place, so any caller still holding it from
        // GetAllLeftBall also sees it emptied.
        AllLeftBallList.Clear();

        RoundStartRes round_start = LitJson.JsonMapper.ToObject<RoundStartRes>(json);
        CurRound = round_start.round;
        AllLeftBallList = round_start.leftBalls;
        // New balls are merged: an id already stored keeps its entry. addBall must be present,
        // because its Count is read directly.
        for (int i = 0; i < round_start.addBall.Count; i++)
        {
            OldMapData ball = round_start.addBall[i];
            if (!AllBilliardDic.ContainsKey(ball.id))
                AllBilliardDic.Add(ball.id, ball);
        }

        // Integer division gives whole seconds, e.g. 15500 becomes 15.
        MsgMgr.SendMessage(UIEventID.RoundStart, round_start.currentUserId, round_start.countdown / 1000);
    }

    public override void OnReceiveRoomInfo<E>(List<E> curList, string json = null)
    {
        if (curList is List<OldMapData> billiard_List)
        {
            // Any other list type is ignored. For a ball list the table is rebuilt, keeping the
            // first entry of a repeated id.
            AllBilliardDic.Clear();
            for (int i = 0; i < curList.Count; i++)
            {
                if (!AllBilliardDic.ContainsKey(billiard_List[i].id))
                    AllBilliardDic.Add(billiard_List[i].id, billiard_List[i]);
            }
        }
    }

    /// <summary>
    /// Returns the live dictionary, so callers see later updates and clears.
    /// </summary>
    public Dictionary<string, OldMapData> GetAllBilliard()
    {
        return AllBilliardDic;
    }

    public List<LeftBallData> GetAllLeftBall()
    {
        return AllLeftBallList;
    }
}
