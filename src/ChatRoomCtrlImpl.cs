/*
 * Runs in-game chat and keeps the player in the chat team of the current game room. Outgoing
 * messages are wrapped in a GameMsgRes, serialized to JSON inside a ChatData, and handed to
 * ChatModel or SessionMessageModel depending on their type. Incoming game messages arrive through
 * MsgMgr, are re-typed by msgType, and are passed to the registered IChangeView unless the local
 * user sent them. A CreateGame event makes LeaveTeam leave the team stored in BaseModel.gameTeamId
 * and then join the new room's team. Call init to subscribe, and set the view before any message
 * arrives, because ReceiveGameMessage uses IView without checking it.
 */
using LitJson;
using NIM;
using NIM.Team;
using System;
using UnityEngine;

public class ChatRoomCtrlImpl : Singleton<ChatRoomCtrlImpl>
{
    private IChangeView IView;
    public void init()
    {
        MsgMgr.RemoveListener(UIEventID.ReceiveGameMessage, ReceiveGameMessage);
        MsgMgr.AddListener(UIEventID.ReceiveGameMessage, ReceiveGameMessage);
        
        // Cleanup removes this subscription and the one above, so init has to run again before
        // room or message events are handled.
        MsgMgr.AddListener(UIEventID.CreateGame, OnRoomInfo);

    }
    public void SetViewChangeListener(IChangeView view)
    {
        IView = view;
    }
    //加入游戏组
    private void JoinTeam(string targetTeamId)
    {
        // gameTeamId is stored before the join request is answered, so it holds targetTeamId
        // whatever response code the callback later logs.
        Singleton<BaseModel>.Instance.gameTeamId = targetTeamId;
        TeamAPI.ApplyForJoiningTeam(targetTeamId, "附言信息", data =>
        {
            Debug.LogFormat("加入群聊:{0},结果 = {1}", Singleton<BaseModel>.Instance.gameTeamId, data.TeamEvent.ResponseCode);
        });
    }
    //创建游戏聊天室
    private void CreateTeam(string targetTeamId)
    {
        var info = new NIM.Team.NIMTeamInfo()
        {
            TeamType = NIM.Team.NIMTeamType.kNIMTeamTypeNormal,
        };
        TeamAPI.CreateTeam(info, null, "", data =>
        {
            Debug.LogFormat("创建群聊{0},{1}", data.TeamEvent.ResponseCode, data.TeamEvent.TeamId);
            // Only kNIMResTeamInviteSuccess leads on to UpdateTeam; any other code is just logged.
            if (data.TeamEvent.ResponseCode == NIM.ResponseCode.kNIMResTeamInviteSuccess)
            {
                UpdateTeam(data.TeamEvent.TeamId, targetTeamId);
            }

        });
    }
    //修改群聊
    private void UpdateTeam(string srcTeamId, string targetTeamId)
    {
        var info = new NIM.Team.NIMTeamInfo()
        {
            TeamId = targetTeamId,
            Name = "修改",
        };
        // Sends an update for the team srcTeamId whose info carries targetTeamId as TeamId and a
        // fixed name; the result is only logged.
        TeamAPI.UpdateTeamInfo(srcTeamId, info, data =>
        {
            Debug.Log("修改结果" + data);
        });
    }
    //退出游戏聊天组
    public void LeaveTeam(string currentTeamId, string newTeamId)
    {
        // When a current team exists, the join is sent from inside the leave callback, after the
        // leave response, whatever its code. With no current team, newTeamId is joined at once,
        // and an empty newTeamId means leave only.
        if (currentTeamId.IsNotNullAndEmpty())
        {
            // Cleared at once, before the leave response; a following JoinTeam then sets it again,
            // so leaving "A" for "B" moves gameTeamId from "A" to "" to "B".
            Singleton<BaseModel>.Instance.gameTeamId = "";
            TeamAPI.LeaveTeam(currentTeamId, data =>
            {
                Debug.Log("退出群聊" + data.TeamEvent.ResponseCode + currentTeamId);
                if (newTeamId.IsNotNullAndEmpty())
                {
                    JoinTeam(newTeamId);
                }
            });
        }
        else
        {
            if (newTeamId.IsNotNullAndEmpty())
            {
                JoinTeam(newTeamId);
            }
        }
    }
    /// <summary>
    /// 1.游戏切换或退出游戏之前执行Cleanup 
    /// 2.开始游戏，邀请好友的时候从列表进入聊天页面，进入游戏聊天室，离开原来聊天室的群组
    /// </summary>
    public void Cleanup()
    {
        // The empty new team id makes this a leave-only call.
        LeaveTeam(Singleton<BaseModel>.Instance.gameTeamId, "");
        MsgMgr.RemoveListener(UIEventID.ReceiveGameMessage, ReceiveGameMessage);
        MsgMgr.RemoveListener(UIEventID.CreateGame, OnRoomInfo);
    }
    //发送消息
    public void SendMsg(TextBodyData bodyData, MsgType msgType, SendAction sendData = null)
    {
        GameMsgRes gameMsgRes = new GameMsgRes();
        gameMsgRes.roomId = Singleton<BaseModel>.Instance.roomId;
        gameMsgRes.msgChannel = (int)NIMMsgChannel.Game;
        FromUserData fromUserData = new FromUserData();
        fromUserData.headUrl = Singleton<BaseModel>.Instance.selfInfo.user.figure.headBodyImg;
        // The user id falls back to 0 before the user is initialized, but headUrl and nickName are
        // read from selfInfo regardless.
        long userId = Singleton<UserModelCtrl>.Instance.IsInitUser ? Singleton<BaseModel>.Instance.selfInfo.user.id : 0;
        fromUserData.nickName = Singleton<BaseModel>.Instance.selfInfo.user.nickName;
        fromUserData.userId = userId;
        gameMsgRes.fromUser = fromUserData;
        gameMsgRes.to = "";
        // All four handled types set msgType and body the same way; any other MsgType returns here
        // and nothing is sent.
        switch (msgType)
        {
            case MsgType.TEXT:
                gameMsgRes.msgType = (int)ChatMsgResType.Text;
                gameMsgRes.body = bodyData;
                break;
            case MsgType.EMOJI:
                gameMsgRes.msgType = (int)ChatMsgResType.Emoji;
                gameMsgRes.body = bodyData;
                break;

            case MsgType.Animation:
                gameMsgRes.msgType = (int)ChatMsgResType.Action;
                gameMsgRes.body = bodyData;
                break;
            case MsgType.GIFT:
                gameMsgRes.msgType = (int)ChatMsgResType.Gift;
                gameMsgRes.body = bodyData;
                break;
            default:
                return;
        }

        ChatData chatData = GameChatData(JsonMapper.ToJson(gameMsgRes));
        chatData.CurBaseInfo.imId = Singleton<BaseModel>.Instance.imId;
        // Without a game team, otherId falls back to "1".
        chatData.CurBaseInfo.otherId = Singleton<BaseModel>.Instance.gameTeamId.IsNullOrEmpty() ? "1" : Singleton<BaseModel>.Instance.gameTeamId;
        // Animation needs a non-null sendData, because its showText, setDefault and toUserId are
        // read, and a body that is an ActBodyData. The message is shown locally at once, without
        // waiting for the send result.
        if (msgType == MsgType.Animation)
        {
            ActBodyData actBodyData = gameMsgRes.body as ActBodyData;
            Singleton<ChatModel>.Instance.SendGameAnimationMsg((int)actBodyData.ActId, sendData.showText, chatData, sendData.setDefault, sendData.toUserId, Singleton<BaseModel>.Instance.gameTeamId, (x, y) =>
            {
                // A nonzero result code shows the returned text y as a tip. The gift branch below
                // handles failures the same way.
                if (x != 0)
                {
                    MessageBoxExtension.ShowTip(y, 30, 1.5f);
                }
            });
            ChatComponent.Instance.ShowMsg(true, MsgType.Animation, ChatComponent.Instance.NickName(), bodyData);
        }
        else if (msgType == MsgType.GIFT)
        {
            GiftBodyData giftBodyData = gameMsgRes.body as GiftBodyData;
            // A gift body carries its details as a JSON string, which is parsed here only to get
            // giftNum. Unlike animations, gifts are not shown locally.
            GiftContentData giftContentData = JsonMapper.ToObject<GiftContentData>(giftBodyData.content);
            Singleton<ChatModel>.Instance.SendGameGiftMsg(chatData, giftContentData.giftNum, giftBodyData.GiftId, Singleton<BaseModel>.Instance.gameTeamId, (x, y) =>
            {
                if (x != 0)
                {
                    MessageBoxExtension.ShowTip(y, 30, 1.5f);
                }
            });

        }
        else
        {
            // Text and emoji messages go through the session message model instead of ChatModel.
            Singleton<SessionMessageModel>.Instance.SendMessage(chatData, true);
        }
    }

    public void ReceiveGameMessage(EventMessage eventMessage)
    {
        GameMsgRes gameMsgRes = (GameMsgRes)eventMessage.Params[0];
        TextBodyData bodyData = null;
        if (gameMsgRes.msgType == (int)ChatMsgResType.Text)
        {
            // The body arrives untyped, so a JSON round trip rebuilds it as the concrete class for
            // msgType; for example, an Emoji code yields an EmojiBodyData. Each of these classes
            // is assignable to TextBodyData.
            gameMsgRes.body = JsonMapper.ToObject<TextBodyData>(JsonMapper.ToJson(gameMsgRes.body));
            bodyData = (TextBodyData)gameMsgRes.body;
        }
        else if (gameMsgRes.msgType == (int)ChatMsgResType.Emoji)
        {
            gameMsgRes.body = JsonMapper.ToObject<EmojiBodyData>(JsonMapper.ToJson(gameMsgRes.body));
            bodyData = (EmojiBodyData)gameMsgRes.body;
        }
        else if (gameMsgRes.msgType == (int)ChatMsgResType.Action)
        {
            gameMsgRes.body = JsonMapper.ToObject<ActBodyData>(JsonMapper.ToJson(gameMsgRes.body));
            bodyData = (ActBodyData)gameMsgRes.body;
        }
        else if (gameMsgRes.msgType == (int)ChatMsgResType.Gift)
        {
            gameMsgRes.body = JsonMapper.ToObject<GiftBodyData>(JsonMapper.ToJson(gameMsgRes.body));
            bodyData = (GiftBodyData)gameMsgRes.body;
        }
        else
        {
            return;
        }
        //发送消息则自己不接收
        if (Singleton<UserModelCtrl>.Instance.IsInitUser && Singleton<BaseModel>.Instance.selfInfo.user.id == gameMsgRes.fromUser.userId)
        {
            return;
        }
        // The int msgType is turned into a MsgType by a direct numeric cast.
        IView.ShowMsg(false, (MsgType)gameMsgRes.msgType, gameMsgRes.fromUser.nickName, bodyData);

    }

    private void OnRoomInfo(EventMessage evt)
    {
        string teamId = "";
        // The payload's type depends on the current game: RoomInfoRes for Jungle, Gobang and
        // Billiard, and MineRoomData for MineSweeping. Other games leave teamId as "", so the call
        // below only leaves the current team.
        switch ((GameId)Singleton<BaseModel>.Instance.gameId)
        {
            case GameId.Jungle:
            case GameId.Gobang:
            case GameId.Billiard:
                {
                    RoomInfoRes RoomInfoRes = (RoomInfoRes)evt.Params[0];
                    teamId = RoomInfoRes.teamId;
                    break;
                }
            case GameId.MineSweeping:
                {
                    MineRoomData MineRoomData = (MineRoomData)evt.Params[0];
                    teamId = MineRoomData.teamId;
                    break;
                }
            default:
                break;
        }
        LeaveTeam(Singleton<BaseModel>.Instance.gameTeamId, teamId);


    }

    public static ChatData GameChatData(string msg)
    {
        ChatData chatData = new ChatData
        {
            CurType = ChatType.GameChatMsg
        };

        TextInfo textInfo = new TextInfo();
        textInfo.CurContent = msg;
        chatData.CurBaseInfo = textInfo;
        chatData.CurStartTime = DateTime.Now;
        BaseInfo curBaseInfo = chatData.CurBaseInfo;
        Guid guid = System.Guid.NewGuid();
        // CurBaseInfo is the TextInfo set above, so every call gives the message a new GUID and
        // the local time as its start time.
        curBaseInfo.Uuid = guid.ToString();
        return chatData;
    }

}
