/*
 * Routes each incoming socket message to the model of the game it belongs to. CallbackHandle logs
 * the message, runs the shared error-tip check and passes connection results straight to
 * NewGameModel. It then stores the room id from a matching room-info message and drops messages
 * for another game or room before switching on the game id. The constructor fetches the
 * BilliardModel singleton once, while the other models are looked up for each message.
 */
using UnityEngine;

/// <summary>
/// 消息处理器，连接方SocketManage和接收方GetMessage
/// 将Socket方发过来的数据分发给各个玩法GetMessage，也接受玩法页面传来的命令请求
/// </summary>
public class HandOutGate : Singleton<HandOutGate> {

    BilliardModel BilliardModelInstance;
    
    /// <summary>
    /// 构造函数
    /// </summary>
    private HandOutGate()
    {
        BilliardModelInstance = Singleton<BilliardModel>.Instance;
    }

    /// <summary>
    /// 回调处理方法
    /// </summary>
    /// <param name="msg">Message.</param>
    public void CallbackHandle(BaseMsg msg) {
        // PONG and MOVE are not logged. Other messages are logged by their string type when
        // newType is NONE, and by newType otherwise.
        if (msg.newType == NewTcpMsgType.PONG
            || msg.newType == NewTcpMsgType.MOVE)
        {
            //过滤该错误日志
        }
        else if(msg.newType == NewTcpMsgType.NONE)
        {
            NorrovelDebug.InfoGreen(System.DateTime.Now + "接收:" + msg.mType + "：" + msg.jsonData + " header消息 = " + msg.header);
        }else
        {
            NorrovelDebug.InfoGreen(System.DateTime.Now + "接收:" + msg.newType + "：" + msg.jsonData + " header消息 = " + msg.header);
        }

        GameErrorTips.ErrorTips(msg.jsonData);
        //连接成功和连接失败直接统一先调用
        if(msg.newType == NewTcpMsgType.CONNECT_SUCCESS || msg.newType == NewTcpMsgType.CONNECT_FAIL)
        {
            Singleton<NewGameModel>.Instance.NewCallbackHandle(msg.newType, msg.jsonData);
            return;
        }
        // The room id has to be stored before the room filter below. Otherwise the room-info
        // message that sets the room would itself be discarded for having a different room.
        if ((msg.mType == "ROOM_INFO" || msg.newType == NewTcpMsgType.ROOM_INFO) && msg.gameId == Singleton<BaseModel>.instance.gameId)
        {
            Singleton<BaseModel>.instance.roomId = msg.roomId;
        }
        if (msg.gameId != Singleton<BaseModel>.instance.gameId) return; //非当前这个玩法的消息
        // JOIN_ROOM_FAIL is let through whatever its room id.
        if (msg.roomId != Singleton<BaseModel>.instance.roomId && msg.newType != NewTcpMsgType.JOIN_ROOM_FAIL)
        {
            return;
        } //非当前这个房间的消息
        // Only the running game still receives WS_PONG and SYNC_ROTATION messages.
        if (msg.gameId != (int)GameId.Running) //判断跑步游戏 不处理心跳消息
        {
            if (msg.mType == "WS_PONG" || msg.mType == "SYNC_ROTATION") return; //心跳消息不做数据处理
        }
        switch ((GameId)msg.gameId)
        {
            case GameId.Billiard:
			
                BilliardModelInstance.CallbackHandle(msg.mType, msg.jsonData);
                break;
            case GameId.MineSweeping:
                Singleton<MineModel>.Instance.CallbackHandle(msg.mType, msg.jsonData);
                break;
            case GameId.Gobang:
                Singleton<GobangModel>.Instance.CallbackHandle(msg.mType, msg.jsonData);
                break;
            case GameId.Jungle:
                Singleton<Game.Beast.JungleModel>.Instance.CallbackHandle(msg.mType, msg.jsonData);
                break;
            case GameId.Running:
                Singleton<NewGameModel>.Instance.NewCallbackHandle(msg.newType, msg.jsonData);
                break;
            case GameId.SnowballFight:
                Singleton<SFModel>.Instance.NewCallbackHandle(msg.newType, msg.jsonData);
                break;
        }
    }
    
    
    
    
}
