/*
 * Singleton that stands between chat data and both the NIM SDK and the IMCacheModel cache.
 * SendMessage turns a ChatData into the matching NIM message type and stamps it with receiver,
 * timestamp, client id, session type and server extension. It hands the message to NimMgr unless
 * isSend is false, then caches the ChatData and raises an IMChange Add event. In the macOS editor
 * it never calls the SDK. The other methods pass send results, received messages and list queries
 * to IMCacheModel, and the session getters can sort newest first, with one also adding the
 * important-notification session.
 */
using NIM;
using NIM.Session;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 会话消息模型
/// </summary>
public class SessionMessageModel : Singleton<SessionMessageModel>
{
    /// <summary>
    /// 发送消息
    /// </summary>
    /// <param name="chatData">消息内容</param>
    /// <param name="isSend">是否实际发出</param>
    public void SendMessage(ChatData chatData, bool isSend = true,bool isSuccess = false)
    {
        // Any message passing through here is flagged as not unread before it is built.
        chatData.IsUnreadChat = false;
        // isSuccess falls back to isSend only when false. With the defaults (true, false) the
        // state becomes Success, with (false, false) it becomes Faile, and passing isSuccess true
        // gives Success even when nothing is sent.
        if (!isSuccess) {
            isSuccess = isSend;
        }
        NIMBaseMessage nimBaseMsg = null;
        // Each branch casts CurBaseInfo with "as" to the subtype implied by CurType. A mismatched
        // subtype yields null, and the next member access throws.
        if (chatData.CurType == ChatType.Text)
        {
            nimBaseMsg = new NIMTextMessage()
            {
                TextContent = (chatData.CurBaseInfo as TextInfo).CurContent
            };
        }
        else if(chatData.CurType == ChatType.Image)
        {
            nimBaseMsg = new NIMImageMessage();
            // The image path comes from CurMaxUrl, while the attachment size comes from the min
            // width and height. The extension is always "png".
            nimBaseMsg.LocalFilePath = (chatData.CurBaseInfo as ImageInfo).CurMaxUrl;

            var imgAtth = new NIMImageAttachment();
            imgAtth.Width = (chatData.CurBaseInfo as ImageInfo).CurMinWidth;
            imgAtth.Height = (chatData.CurBaseInfo as ImageInfo).CurMinHeight;
            imgAtth.FileExtension = "png";
            (nimBaseMsg as NIMImageMessage).ImageAttachment = imgAtth;
        }
        else if (chatData.CurType == ChatType.Voice)
        {
            nimBaseMsg = new NIMAudioMessage();
            nimBaseMsg.LocalFilePath = (chatData.CurBaseInfo as VoiceInfo).CurPath;

            // Size and duration come from VoiceInfo, and the extension is fixed to "amr".
            var voiceAtth = new NIMAudioAttachment();
            voiceAtth.Size = (chatData.CurBaseInfo as VoiceInfo).FileSize;
            voiceAtth.DisplayName = "audio";
            voiceAtth.FileExtension = "amr";
            voiceAtth.Duration = (chatData.CurBaseInfo as VoiceInfo).CurLength;
            (nimBaseMsg as NIMAudioMessage).AudioAttachment = voiceAtth;
        }
        else if (chatData.CurType == ChatType.Video)
        {
            nimBaseMsg = new NIMVideoMessage();
            nimBaseMsg.LocalFilePath = (chatData.CurBaseInfo as VideoInfo).CurPath;
            // Only the duration is set on the video attachment.
            var attachment = new NIMVideoAttachment();
            attachment.Duration = (chatData.CurBaseInfo as VideoInfo).CurLength;
            (nimBaseMsg as NIMVideoMessage).VideoAttachment = attachment;
        }
        else if (chatData.CurType == ChatType.Gift)
        {
            // Gift and every later type use a custom message. Its Extention holds the same
            // IMHttpMsgFactory JSON that is also written to ServerExtension below.
            nimBaseMsg = new NIMCustomMessage<CustomMessageAttachment>();
            CustomMessageAttachment customMsg = new CustomMessageAttachment();
            customMsg.CurGiftId = (chatData.CurBaseInfo as GiftInfo).CurGiftId;
            customMsg.CurGiftNum = (chatData.CurBaseInfo as GiftInfo).CurGiftNum;
            (nimBaseMsg as NIMCustomMessage<CustomMessageAttachment>).CustomContent = customMsg;
            (nimBaseMsg as NIMCustomMessage<CustomMessageAttachment>).Extention = IMHttpMsgFactory.ExtJsonString(chatData.CurType, chatData);
        }
        else if (chatData.CurType == ChatType.ModelAnimation)
        {
            nimBaseMsg = new NIMCustomMessage<CustomMessageAttachment>();
            CustomMessageAttachment customMsg = new CustomMessageAttachment();
            customMsg.CurAnimationId = (chatData.CurBaseInfo as ModelAnimationInfo).CurAnimationId;
            customMsg.CurAnimationTag = (chatData.CurBaseInfo as ModelAnimationInfo).CurAnimationTag;
            (nimBaseMsg as NIMCustomMessage<CustomMessageAttachment>).CustomContent = customMsg;
            (nimBaseMsg as NIMCustomMessage<CustomMessageAttachment>).Extention = IMHttpMsgFactory.ExtJsonString(chatData.CurType, chatData);
        }
        else if (chatData.CurType == ChatType.Game)
        {
            nimBaseMsg = new NIMCustomMessage<CustomMessageAttachment>();
            CustomMessageAttachment customMsg = new CustomMessageAttachment();
            customMsg.CurGameId = (chatData.CurBaseInfo as GameInfo).CurGameId;
            customMsg.CurState = (chatData.CurBaseInfo as GameInfo).CurState;
            customMsg.CurGroupId = (chatData.CurBaseInfo as GameInfo).CurGroupId;
            customMsg.CurRoomId = (chatData.CurBaseInfo as GameInfo).CurRoomId;
            customMsg.CurGameType = (chatData.CurBaseInfo as GameInfo).CurGameType;
            customMsg.gameFromType = (chatData.CurBaseInfo as GameInfo).gameFromType;
            (nimBaseMsg as NIMCustomMessage<CustomMessageAttachment>).Extention = IMHttpMsgFactory.ExtJsonString(chatData.CurType, chatData);
            (nimBaseMsg as NIMCustomMessage<CustomMessageAttachment>).CustomContent = customMsg;
        }
        else if (chatData.CurType == ChatType.PhotoRoom)
        {
            // The photo room Description is carried in the CurAnimationText field.
            nimBaseMsg = new NIMCustomMessage<CustomMessageAttachment>();
            CustomMessageAttachment customMsg = new CustomMessageAttachment();
            customMsg.CurRoomId = (chatData.CurBaseInfo as PhotoRoomInfo).RoomId;
            customMsg.CurRoomType = (chatData.CurBaseInfo as PhotoRoomInfo).RoomType;
            customMsg.AndroidUrl = (chatData.CurBaseInfo as PhotoRoomInfo).AndroidUrl;
            customMsg.IOSUrl = (chatData.CurBaseInfo as PhotoRoomInfo).IOSUrl;
            customMsg.ShareContent = (chatData.CurBaseInfo as PhotoRoomInfo).ShareContent;
            customMsg.CurAnimationText = (chatData.CurBaseInfo as PhotoRoomInfo).Description;
            customMsg.CurTargetUserId = (chatData.CurBaseInfo as PhotoRoomInfo).UserId;
            customMsg.CurTogetherUserId = (chatData.CurBaseInfo as PhotoRoomInfo).TogetherId;

            (nimBaseMsg as NIMCustomMessage<CustomMessageAttachment>).Extention = IMHttpMsgFactory.ExtJsonString(chatData.CurType, chatData);
            (nimBaseMsg as NIMCustomMessage<CustomMessageAttachment>).CustomContent = customMsg;
        }
        else if (chatData.CurType == ChatType.First)
        {
            // The attachment stays empty, so only the extension JSON carries this message's data.
            nimBaseMsg = new NIMCustomMessage<CustomMessageAttachment>();
            CustomMessageAttachment customMsg = new CustomMessageAttachment();

            (nimBaseMsg as NIMCustomMessage<CustomMessageAttachment>).Extention = IMHttpMsgFactory.ExtJsonString(chatData.CurType, chatData);
            (nimBaseMsg as NIMCustomMessage<CustomMessageAttachment>).CustomContent = customMsg;
        }
        else if (chatData.CurType == ChatType.VisitingCard)
        {
            nimBaseMsg = new NIMCustomMessage<CustomMessageAttachment>();
            CustomMessageAttachment customMsg = new CustomMessageAttachment();
            customMsg.CurFriendIMId = (chatData.CurBaseInfo as VisitingCardInfo).CurFriendIMId;

            (nimBaseMsg as NIMCustomMessage<CustomMessageAttachment>).Extention = IMHttpMsgFactory.ExtJsonString(chatData.CurType, chatData);
            (nimBaseMsg as NIMCustomMessage<CustomMessageAttachment>).CustomContent = customMsg;
        }
        else if (chatData.CurType == ChatType.GameChatMsg)
        {
            nimBaseMsg = new NIMCustomMessage<CustomMessageAttachment>();
            CustomMessageAttachment customMsg = new CustomMessageAttachment();
            // The game chat text travels in the GameChatMsg field of the attachment, not as a text
            // message.
            customMsg.GameChatMsg = (chatData.CurBaseInfo as TextInfo).CurContent;
            (nimBaseMsg as NIMCustomMessage<CustomMessageAttachment>).Extention = IMHttpMsgFactory.ExtJsonString(chatData.CurType, chatData);
            (nimBaseMsg as NIMCustomMessage<CustomMessageAttachment>).CustomContent = customMsg;
        }
        // A CurType with no branch above gets an empty text message, so the header assignments
        // below never hit null.
        if (nimBaseMsg == null) {
            nimBaseMsg = new NIMTextMessage();
        }
        // The state is set from isSuccess before sending, not from the SDK result.
        // UpdateSendMessageResult passes the real result to the cache later.
        chatData.SendState = isSuccess ? ChatSendState.Success : ChatSendState.Faile;
        nimBaseMsg.ReceiverID = chatData.CurBaseInfo.otherId;
        nimBaseMsg.TimeStamp = Util.ConvertDateTimeInt(chatData.CurStartTime);
        // The client message id reuses CurBaseInfo.Uuid, which is also the key used for the cache
        // update below.
        nimBaseMsg.ClientMsgID = chatData.CurBaseInfo.Uuid;
        Util.ConvertIntDateTime(nimBaseMsg.TimeStamp);
        // GameChatMsg is sent as a team session and every other type as one-to-one.
        if (chatData.CurType ==  ChatType.GameChatMsg)
        {
            nimBaseMsg.SessionType = NIMSessionType.kNIMSessionTypeTeam;
        }
        else
        {
            nimBaseMsg.SessionType = NIMSessionType.kNIMSessionTypeP2P;
        }
        nimBaseMsg.ServerExtension = IMHttpMsgFactory.ExtJsonString(chatData.CurType, chatData);
        Debug.Log("ServerExtension 发送：" + nimBaseMsg.ServerExtension);
        // In the macOS editor the SDK is skipped whatever isSend is. Non-game messages are still
        // cached and announced so the UI behaves as if the message was sent.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            // 处理游戏消息 不存本地
            if (chatData.CurType != ChatType.GameChatMsg)
            {
                Singleton<IMCacheModel>.Instance.UpdateOrAddSessionMsg(chatData.CurBaseInfo.Uuid, chatData);
                MsgMgr.SendMessage(UIEventID.IMChange, chatData, ChatChangeState.Add);
            }
            return;
        }
        // With isSend false the message is built but never sent, yet it is still cached and
        // announced below.
        if (isSend)
        {
            MonoSingleton<NimMgr>.Instance.SendMsg(nimBaseMsg);
        }
        // 同理
        if (chatData.CurType != ChatType.GameChatMsg)
        {
            Singleton<IMCacheModel>.Instance.UpdateOrAddSessionMsg(chatData.CurBaseInfo.Uuid, chatData);
            MsgMgr.SendMessage(UIEventID.IMChange, chatData, ChatChangeState.Add);
        }
    }


    /// <summary>
    /// 处理消息发送结果
    /// </summary>
    /// <param name="msgId">本地消息ID</param>
    /// <param name="args">回调参数</param>
    public void UpdateSendMessageResult(string msgId, MessageArcEventArgs args)
    {
        // The id and SDK result go straight to IMCacheModel, which owns the update of the stored
        // message.
        Singleton<IMCacheModel>.Instance.UpdateSendMessageResult(msgId, args);
    }


    /// <summary>
    /// 收到新消息
    /// </summary>
    /// <param name="chatData"></param>
    public void ReceiveNewMessage(ChatData chatData, bool isUpdateCounter = true)
    {
        // Passing false skips the unread increment, but the message is still cached. Unlike
        // SendMessage, no IMChange event is raised here.
        if (isUpdateCounter)
        {
            Singleton<IMCacheModel>.Instance.UpdMsgCounterOne(chatData.CurBaseInfo.otherId);
        }
        Singleton<IMCacheModel>.Instance.UpdateOrAddSessionMsg(chatData.CurBaseInfo.Uuid, chatData);
    }


    /// <summary>
    /// 根据用户Id获取消息列表
    /// </summary>
    /// <param name="friendId"></param>
    public List<ChatData> GetMessageListWithFriendId(string friendId)
    {
        return Singleton<IMCacheModel>.Instance.GetSessionMsgList(friendId);
    }


    /// <summary>
    /// 根据用户Id获取消息列表(添加分页)
    /// </summary>
    /// <param name="friendId"></param>
    public List<ChatData> GetPageMessageListWithFriendId(string friendId, int index = 0, int length = 20)
    {
        // The index and length (defaults 0 and 20) are passed unchanged, and IMCacheModel decides
        // how they select the page.
        return Singleton<IMCacheModel>.Instance.GetPageMessageListWithFriendId(friendId, index, length);
    }

    /// <summary>
    /// 获取会话
    /// </summary>
    public List<ChatData> GetSessionListByAccount(bool isSort = false)
    {
        List<ChatData> list = Singleton<IMCacheModel>.Instance.GetSessionList();
        // When the cache supplies a notification session, its CurStartTime is first copied from
        // the notification, so sorting places it by the notification's time.
        ChatData data = Singleton<IMCacheModel>.Instance.ImportantNotificationChatData();
        if (data != null)
        {
            NorrovelDebug.InfoWhite("获取通知会话 添加了会话");
            data.CurStartTime = data.notification.CurStartTime;
            list.Add(data);
        }
        else
        {
            NorrovelDebug.InfoWhite("没有获取通知会话 ");
        }
        // 排序会话
        if (isSort)
        {
            // Comparing y to x sorts descending, so sessions at 12:00 and 10:00 end up 12:00
            // first. List.Sort is not stable, so sessions with equal times may swap.
            list.Sort(delegate (ChatData x, ChatData y)
            {
                return y.CurStartTime.CompareTo(x.CurStartTime);
            });
        }
        NorrovelDebug.InfoWhite("会话个数" + list.Count);
        return list;
    }

    /// <summary>
    /// 获取好友（们）会话
    /// </summary>
    public List<ChatData> GetFriendSessionListByAccount(bool isSort = false)
    {
        // Same as GetSessionListByAccount, but without adding the notification session.
        List<ChatData> list = Singleton<IMCacheModel>.Instance.GetSessionList();
        // 排序会话
        if (isSort)
        {
            list.Sort(delegate (ChatData x, ChatData y)
            {
                return y.CurStartTime.CompareTo(x.CurStartTime);
            });
        }
        NorrovelDebug.InfoWhite("会话个数" + list.Count);
        return list;
    }
}
