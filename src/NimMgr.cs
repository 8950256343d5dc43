/*
 * Bridges the NIM instant-messaging SDK to the app's own models and UI events. InitSDK starts the
 * SDK and registers every SDK callback handled below, and Login then drives the login result into
 * the isLoginOk flag and the LoginCallback event. Incoming chat and system messages are turned
 * into app data types and pushed to SessionMessageModel and MsgMgr, with most of that work routed
 * through MonoThreadAction.Run. Being kicked out, logging out and switching account each clear the
 * flags and reset SDK or app state in their own order. Pause and focus reports go out over HTTP
 * only while both flags are set.
 */
using Main;
using Main.Model;
using NIM;
using Newtonsoft.Json.Linq;
using System;
using UnityEngine;
using XLua;

/// <summary>
/// 网易相关
/// </summary>
public class NimMgr : MonoSingleton<NimMgr> {
    /// <summary>
    /// Set only by InitSDK's result and cleared by SwitchAccount and OnAppLogoutCompleted; the only
    /// reads are the background and foreground report gates at the end of the class.
    /// </summary>
    bool isInitOk;
    /// <summary>
    /// Cached login flag, set only by a successful kNIMLoginStepLogin result in Login; a failed
    /// login leaves it as it was. It gates DoLogout and the pause and focus reports.
    /// </summary>
    bool isLoginOk;

    #region 事件

    /// <summary>
    /// Parked login listener: when a login result arrives and LoginCallback is empty, this handler
    /// is moved into LoginCallback for the next result instead of being invoked.
    /// </summary>
    public event Action<string> tempPauseLoginCallback;

    /// <summary>
    /// Receives string.Empty on a successful login or the serialized SDK result on a failure.
    /// </summary>
    public event Action<string> LoginCallback;

    public event Action KickOtherClientsCallback;

    public event Action LoginOutCallback;

    public event Action KickedoutCallback;

    public event Action SendMessageResultCallback;

    public event Action MessageReceivedCallback;

    /// <summary>
    /// Raised only for point-to-point custom system messages (kNIMSysMsgTypeCustomP2PMsg), carrying
    /// the message content.
    /// </summary>
    public event Action<NIM.SysMessage.NIMSysMessageContent> ServerPushMsgCallback;


    #endregion


    //除了异常, 所有API接口调用都系线程安全的，如果在多个线程中调用，请调用方自行做好线程安全保护。
    public void InitSDK() {
        // The second and third arguments are passed as an empty string and null; only the returned
        // bool is kept.
        isInitOk = ClientAPI.Init(NimCfg.AppDataPath, "", null);
        if (isInitOk) {
            Debug.Log("[nim] : 初始化成功");
        } else {
            Debug.LogError($"[nim] : 语音SDK 初始化状态：失败 ");
        }
        // Handlers are registered whether or not Init succeeded, so a failed init still replaces
        // any handlers set earlier.
        RegisterEvent();
    }

    //
    // 摘要:
    //     登录状态
    public bool IsLogin {
        get {
            // Returns the cached flag without asking the SDK; CheckoutLoginState queries the SDK's
            // live state instead.
            return isLoginOk;
        }
    }


    void RegisterEvent() {
        // Auto-relogin results are only logged by OnAutoRelogin and do not change isLoginOk or
        // raise LoginCallback.
        ClientAPI.RegAutoReloginCb(new ClientAPI.LoginResultDelegate(OnAutoRelogin), null);
        ClientAPI.RegKickoutCb(new ClientAPI.KickoutResultHandler(OnKickedoutCallback));
        ClientAPI.RegKickOtherClientCb(new ClientAPI.KickOtherClientResultHandler(OnKickOtherClients));

        // These are plain assignments, so each call replaces the previous handler rather than
        // adding one; OnAppLogoutCompleted sets the message handlers back to null.
        NIM.SysMessage.SysMsgAPI.ReceiveSysMsgHandler = new EventHandler<NIM.SysMessage.NIMSysMsgEventArgs>(OnReceiveSysMessage);

        //SDK 监听消息发送的状态消息发送结果必须通过此回调获取消息发送成功与否。
        NIM.TalkAPI.OnSendMessageCompleted = new EventHandler<MessageArcEventArgs>(OnSendMessageResult);
        NIM.TalkAPI.OnReceiveMessageHandler = new EventHandler<NIMReceiveMessageEventArgs>(OnMessageReceived);

    }

    void OnKickedoutCallback(NIMKickoutResult result) {
        Debug.Log("OnKickedoutCallback");
        Debug.Log($"账号被踢:{result.ClientType},{result.KickReason}");
        // The SDK's kick-out callback is handed to MonoThreadAction.Run, and the rest of the
        // teardown runs inside that action.
        MonoThreadAction.Run(x =>
        {
            KickedoutCallback?.Invoke();
            // The UI and model teardown below runs only after the app-side account logout reports
            // success; on failure only a tip is shown and all state stays as it is.
            Singleton<UserModelCtrl>.Instance.AccountLogout((success) =>
            {
                if (success) {
                    MsgMgr.SendMessage(UIEventID.LogOut);
                    MessageBoxExtension.ShowTip("账号在其他端登录", 30, 1.5f);
                    // The SDK logout here uses the kickout type and a numeric second argument,
                    // unlike DoLogout, which passes OnAppLogoutCompleted. As a result, that
                    // method's handler clearing and SDK cleanup do not run on this path.
                    NIM.ClientAPI.Logout(NIM.NIMLogoutType.kNIMLogoutKickout, 10);
                    LRUCacheManager.ClearImageCache();
                    UIAdapter.Dispose();
                    // Cached images and UI are disposed before jumping to the login panel, and the
                    // model resets run after the jump is requested.
                    UIAdapter.JumpToPage("UI_LoginPanel", true, null, false, true);
                    Singleton<UserModelCtrl>.Instance.UpdateStartConfig(null);
                    // The user id is set to an empty string rather than null, so code checking it
                    // with IsNullOrEmpty treats the user as logged out.
                    Singleton<BaseModel>.Instance.selfInfo.jcnuserid = "";
                    Singleton<FriendModel>.Instance.DoLogout();
                    Singleton<IMCacheModel>.Instance.DoLogout();
                    Singleton<BaseModel>.Instance.DoLogout();
                    AvatarHelper.DoLogout();
                    Singleton<HomeItemVideoPlayModel>.Instance.DoLogout();

                    URLMap.Clear();
                } else {
                    MessageBoxExtension.ShowTip("退出登录失败", 30, 1.5f);
                }
            });

        });
    }

    /// <summary>
    /// 检查登录状态
    /// </summary>
    public bool CheckoutLoginState() {
        // Live query of the SDK, independent of isLoginOk; only the exact kNIMLoginStateLogin
        // state counts as logged in.
        return NIM.ClientAPI.GetLoginState() == NIM.NIMLoginState.kNIMLoginStateLogin;
    }

    /// <summary>
    /// 发消息
    /// </summary>
    /// <param name="msg"></param>
    public void SendMsg(NIM.NIMIMMessage msg) {
        // Uses the SDK's live state rather than isLoginOk, so a dropped connection takes the
        // reconnect branch even if the cached flag is still true.
        if (NIM.ClientAPI.GetLoginState() == NIM.NIMLoginState.kNIMLoginStateLogin) {
            //将消息推送到手机
            msg.PushContent = "自定义推送文案";
            // Push is always enabled with a fixed text, the sender's nickname left out of the
            // push, and no payload, overwriting whatever the caller set on these fields.
            msg.NeedPush = true;
            msg.NeedPushNick = false;
            msg.PushPayload = null;
            NIM.TalkAPI.SendMessage(msg);
        } else {//开始重连
                //这里有段BUG，在我的微信登录 多端登录会重复进来
            if (Singleton<BaseModel>.Instance.selfInfo != null && !String.IsNullOrEmpty(Singleton<BaseModel>.Instance.selfInfo.user.imId) && !String.IsNullOrEmpty(Singleton<BaseModel>.Instance.selfInfo.user.imToken)) {
                //防止登录回调 其它端正常的顶掉
                NimMgr.Instance.LoginCallback = null;
                // Relogs in with the stored imId and imToken. The message passed to SendMsg is
                // neither sent nor kept on this path, so callers must resend after login.
                Login(Singleton<BaseModel>.Instance.selfInfo.user.imId, Singleton<BaseModel>.Instance.selfInfo.user.imToken);
            } else {
                // With no self info or an empty imId or imToken, the method logs out instead;
                // DoLogout does nothing unless isLoginOk is true.
                DoLogout();
            }
        }
    }

    /// <summary>
    /// 踢目标端
    /// </summary>
    /// <param name="info"></param>
    public void DoKickOtherClients(NIM.NIMKickoutOtherDeviceInfo info) {
        NIM.ClientAPI.KickOtherClients(info);
    }

    void OnKickOtherClients(NIM.NIMKickOtherResult result) {
        string deviceIds = string.Empty;
        // Builds a log string with a trailing separator, for example device IDs a and b give "a ;
        // b ; ".
        foreach (var item in result.DeviceIDs) {
            deviceIds += item + " ; ";
        }
        Debug.Log($"操作结果:{result.ResCode},{deviceIds}");
        KickOtherClientsCallback?.Invoke();
    }

    #region 登录
    public void Login(string account, string token) {
        // The lambda runs once per login step; only kNIMLoginStepLogin changes state, while the
        // linking and link steps are only logged.
        NIM.ClientAPI.Login(NimCfg.APP_KEY, account, token, (result) => {
            switch (result.LoginStep) {
                case NIM.NIMLoginStep.kNIMLoginStepLinking:
                    Debug.Log($"[nim] : 建立连接");
                    break;
                case NIM.NIMLoginStep.kNIMLoginStepLink:
                    Debug.Log($"[nim] : 连接到服务器");
                    break;
                case NIM.NIMLoginStep.kNIMLoginStepLogin:
                    // A successful login sets isLoginOk but a failed one never clears it, so a
                    // stale true can survive a failed relogin.
                    if (result.Code == NIM.ResponseCode.kNIMResSuccess) {
                        isLoginOk = true;
                        Debug.Log("isLoginOk " + isLoginOk.ToString());
                        Debug.Log("[nim] : 登录成功");
                        // When LoginCallback has listeners they get the result; otherwise a parked
                        // tempPauseLoginCallback is promoted without being called, so it first
                        // fires on the next login result.
                        if (LoginCallback != null) LoginCallback?.Invoke(string.Empty);
                        else if (tempPauseLoginCallback != null) { LoginCallback = tempPauseLoginCallback; tempPauseLoginCallback = null; }
                    } else {
                        Debug.Log($"[nim] : 登录失败 : {result.Code}");
                        // The failure path uses the same promote-or-invoke rule as success,
                        // passing result.Serialize() so listeners can tell failure from the empty
                        // success string.
                        if (LoginCallback != null) LoginCallback?.Invoke(result.Serialize());
                        else if (tempPauseLoginCallback != null) { LoginCallback = tempPauseLoginCallback; tempPauseLoginCallback = null; }
                    }
                    break;
            }
        });
    }
    void OnAutoRelogin(NIM.NIMLoginResult result) {
        Debug.Log($"[nim] :  自动重连:{result.Serialize()}");
    }

    public void DoLogout() {
        //将退出在IM的回调去执行，之前是到IMMgr里面的回调
        if (isLoginOk) {
            // Only a cached login triggers the SDK logout; OnAppLogoutCompleted then does the
            // cleanup and raises LoginOutCallback, so nothing is raised when not logged in.
            NIM.ClientAPI.Logout(NIM.NIMLogoutType.kNIMLogoutAppExit, OnAppLogoutCompleted);
        }
    }
    //切换账号
    public void SwitchAccount(Action callback) {
        // On the macOS editor the SDK logout call is skipped, but the flags are still cleared and
        // the callback still runs.
        if (Application.platform != RuntimePlatform.OSXEditor) {
            NIM.ClientAPI.Logout(NIM.NIMLogoutType.kNIMLogoutChangeAccout, 10);
        }
        // Flags are cleared right away and the callback is invoked synchronously, without waiting
        // for any SDK logout result or unregistering the handlers set in RegisterEvent.
        isLoginOk = false;
        Debug.Log("isLoginOk " + isLoginOk.ToString());
        isInitOk = false;
        callback?.Invoke();
    }
    /// <summary>
    /// Message handlers are detached first so no SDK message callbacks reach this class during and
    /// after the cleanup below.
    /// </summary>
    void OnAppLogoutCompleted(NIM.NIMLogoutResult result) {
        //切换账号的时候，反注册回掉，不然会一直回调
        NIM.SysMessage.SysMsgAPI.ReceiveSysMsgHandler = null;
        NIM.TalkAPI.OnReceiveMessageHandler = null;
        NIM.TalkAPI.OnSendMessageCompleted = null;

        isInitOk = false;
        isLoginOk = false;
        Debug.Log("isLoginOk " + isLoginOk.ToString());
        // Chat room, client, audio and video modules are cleaned up in turn, and LoginOutCallback
        // is raised only after all four calls return.
        NIMChatRoom.ChatRoomApi.Cleanup();
        NIM.ClientAPI.Cleanup();
        NIMAudio.AudioAPI.UninitModule();
        NIM.VChatAPI.Cleanup();
        Debug.Log("[ nim ]NIM.ClientAPI.Cleanup end");
        LoginOutCallback?.Invoke();
    }

    #endregion

    #region 消息
    //收到系统通知
    void OnReceiveSysMessage(System.Object sender, NIM.SysMessage.NIMSysMsgEventArgs e) {
        //收到其它人发的系统通知
        NIM.SysMessage.NIMSysMessage _sysMessage = e.Message;
        // Every system message is logged here by type, but only kNIMSysMsgTypeCustomP2PMsg has
        // effects beyond logging; other types, including ones not listed, fall through.
        NorrovelDebug.InfoWhite("[nim] ：MsgType ： " + _sysMessage.Content.MsgType);
        switch (_sysMessage.Content.MsgType) {
            case NIM.SysMessage.NIMSysMsgType.kNIMSysMsgTypeTeamApply:
                Debug.Log("[nim] ：收到系统通知,申请入群");
                break;
            case NIM.SysMessage.NIMSysMsgType.kNIMSysMsgTypeTeamReject:
                Debug.Log("[nim] ：收到系统通知,拒绝申请入群");
                break;
            case NIM.SysMessage.NIMSysMsgType.kNIMSysMsgTypeTeamInvite:
                Debug.Log("[nim] ：收到系统通知,邀请入群");
                break;
            case NIM.SysMessage.NIMSysMsgType.kNIMSysMsgTypeTeamInviteReject:
                Debug.Log("[nim] ：收到系统通知,拒绝邀请入群");
                break;
            case NIM.SysMessage.NIMSysMsgType.kNIMSysMsgTypeFriendAdd:
                Debug.Log("[nim] ：收到系统通知,加好友(云信监听，没处理)");
                break;
            case NIM.SysMessage.NIMSysMsgType.kNIMSysMsgTypeFriendDel:
                Debug.Log("[nim] ：收到系统通知,删除好友(云信监听，没处理)");
                break;
            case NIM.SysMessage.NIMSysMsgType.kNIMSysMsgTypeCustomP2PMsg:
                // The event is raised inside MonoThreadAction.Run, while the log line after the
                // action is written directly in this handler.
                MonoThreadAction.Run(x =>
                {
                    NorrovelDebug.InfoWhite("[nim] ：收到系统通知,点对点透传消息 - " + _sysMessage.Content);
                    if (ServerPushMsgCallback != null) { NorrovelDebug.InfoWhite($"[nim] ： ServerPushMsgCallback实现了"); }
                    else { NorrovelDebug.InfoWhite($"[nim] ：ServerPushMsgCallback没有实现"); }
                    ServerPushMsgCallback?.Invoke(_sysMessage.Content);
                });
                Debug.Log("[nim] ：收到系统通知,点对点透传消息 - " + _sysMessage.Content);
                break;
            case NIM.SysMessage.NIMSysMsgType.kNIMSysMsgTypeCustomTeamMsg:
                Debug.Log("[nim] ：收到系统通知,群透传消息");
                break;
            case NIM.SysMessage.NIMSysMsgType.kNIMSysMsgTypeUnknown:
                Debug.Log("[nim] ：收到系统通知,未知类型，作为默认");
                break;
        }
    }

    //发消息的回调，不用别的地方写回调了
    // 在子线程中
    void OnSendMessageResult(System.Object sender, MessageArcEventArgs args) {
        Debug.Log("OnSendMessageResult");
        // The SDK message id and the full event args go to SessionMessageModel, which matches them
        // to the outgoing message; nothing is routed through MonoThreadAction here.
        Singleton<SessionMessageModel>.Instance.UpdateSendMessageResult(args.ArcInfo.MsgId, args);
    }

    //收到消息(点对点文本、自定义、自定义消息类型)
    void OnMessageReceived(System.Object sender, NIM.NIMReceiveMessageEventArgs args) {
        // The whole conversion runs inside MonoThreadAction.Run; each early return below ends only
        // this action, not the SDK callback.
        MonoThreadAction.Run(x =>
         {
             ChatData chatData = new ChatData();

             if (args != null) {
                 if (args.Message != null) {
                     chatData.IsRead = false;
                     chatData.SendState = ChatSendState.Success;
                     // Every received message starts as unread with send state Success and the SDK
                     // timestamp converted through Util.ConvertIntDateTime.
                     chatData.CurStartTime = Util.ConvertIntDateTime(args.Message.MessageContent.TimeStamp);
                     chatData.IsUnreadChat = true;
                     string serverExtension = args.Message.MessageContent.ServerExtension;
                     Debug.Log("ServerExtension 收到：" + serverExtension);
                     if (StringExtention.IsNotNullAndEmpty(serverExtension)) {
                         LitJson.JsonData extensionData = LitJson.JsonMapper.ToObject(serverExtension);
                         Debug.Log("ServerExtension 收到:" + extensionData);
                         // IsSayHi is read with bool.Parse, so "true" or "false" in any letter
                         // case works, while values such as "1" throw inside this action.
                         if (extensionData.HasKey("IsSayHi")) {
                             string isSayHi = extensionData["IsSayHi"].ToString();
                             chatData.IsSayHi = bool.Parse(isSayHi);
                         }
                     }
                     // Notification messages are dropped after the extension parse, so they never
                     // reach SessionMessageModel or the UI events.
                     if (args.Message.MessageContent.MessageType == NIM.NIMMessageType.kNIMMessageTypeNotification) {
                         return;
                     }
                     BaseInfo baseInfo = null;

                     // Each branch creates the matching BaseInfo subtype and casts MessageContent
                     // to the SDK class for that MessageType.
                     if (args.Message.MessageContent.MessageType == NIM.NIMMessageType.kNIMMessageTypeText) {
                         Debug.Log("收到消息" + ((NIM.NIMTextMessage)args.Message.MessageContent).TextContent);
                         baseInfo = new TextInfo();
                         ((TextInfo)baseInfo).CurContent = ((NIM.NIMTextMessage)args.Message.MessageContent).TextContent;
                         chatData.CurType = ChatType.Text;
                     } else if (args.Message.MessageContent.MessageType == NIM.NIMMessageType.kNIMMessageTypeAudio) {
                         baseInfo = new VoiceInfo();
                         ((VoiceInfo)baseInfo).CurPath = ((NIM.NIMAudioMessage)args.Message.MessageContent).LocalFilePath;
                         ((VoiceInfo)baseInfo).CurLength = ((NIM.NIMAudioMessage)args.Message.MessageContent).AudioAttachment.Duration;
                         ((VoiceInfo)baseInfo).FileSize = (int)((NIM.NIMAudioMessage)args.Message.MessageContent).AudioAttachment.Size;
                         chatData.CurType = ChatType.Voice;
                     } else if (args.Message.MessageContent.MessageType == NIM.NIMMessageType.kNIMMessageTypeVideo) {
                         baseInfo = new VideoInfo();
                         ((VideoInfo)baseInfo).CurPath = ((NIM.NIMVideoMessage)args.Message.MessageContent).LocalFilePath;
                         ((VideoInfo)baseInfo).CurLength = ((NIM.NIMVideoMessage)args.Message.MessageContent).VideoAttachment.Duration;
                         chatData.CurType = ChatType.Video;
                     } else if (args.Message.MessageContent.MessageType == NIM.NIMMessageType.kNIMMessageTypeImage) {

                         baseInfo = new ImageInfo();
                         NIMImageAttachment ImageAttachment = ((NIM.NIMImageMessage)args.Message.MessageContent).ImageAttachment;
                         ((ImageInfo)baseInfo).CurMaxUrl = ImageAttachment.RemoteUrl;
                         ((ImageInfo)baseInfo).CurMinWidth = ImageAttachment.Width;
                         ((ImageInfo)baseInfo).CurMinHeight = ImageAttachment.Height;
                         Vector2Int thumbnailSize = AppUtils.GetThumbnailSize(ImageAttachment.Width, ImageAttachment.Height);
                         // The thumbnail URL adds a query to the remote URL; for example, if
                         // GetThumbnailSize returns (200,150) the result ends with
                         // "?imageView&thumbnail=200x150".
                         string CurMinUrl = ImageAttachment.RemoteUrl + "?imageView&thumbnail=" + thumbnailSize.x + "x" + thumbnailSize.y;
                         ((ImageInfo)baseInfo).CurMinUrl = CurMinUrl;
                         chatData.CurType = ChatType.Image;
                         // Thumbnail creation is requested as soon as the image info is filled,
                         // before the message is stored.
                         MonoSingleton<HandleThumbnailTask>.Instance.CreateImageThumbnial(baseInfo as ImageInfo);
                     } else if (args.Message.MessageContent.MessageType == NIM.NIMMessageType.kNIMMessageTypeCustom) {
                         NIMCustomMessage<object> customMessage = (NIM.NIMCustomMessage<object>)args.Message.MessageContent;
                         // A non-empty ServerExtension other than the literal "False" replaces
                         // Extention, so the server-side value wins when both are present.
                         if (!string.IsNullOrEmpty(customMessage.ServerExtension) && customMessage.ServerExtension != "False") {
                             customMessage.Extention = customMessage.ServerExtension;
                         }
                         // Messages with no usable Extention are dropped, because the ChatType
                         // read below needs it.
                         if (customMessage == null || string.IsNullOrEmpty(customMessage.Extention)) {
                             Debug.Log("自定义消息异常，未处理");
                             return;
                         }
                         // The subtype is chosen by comparing the ChatType entry with enum names,
                         // for example "Gift" selects the gift branch, while CustomContent is
                         // converted with Newtonsoft into CustomMessageAttachment.
                         string type = LitJson.JsonMapper.ToObject(customMessage.Extention)["ChatType"].ToString();
                         CustomMessageAttachment customMsg = ((JObject)customMessage.CustomContent).ToObject<CustomMessageAttachment>();

                         if (type.Equals(ChatType.Game.ToString())) {

                             baseInfo = new GameInfo();
                             ((GameInfo)baseInfo).CurGameId = customMsg.CurGameId;
                             ((GameInfo)baseInfo).CurState = customMsg.CurState;
                             ((GameInfo)baseInfo).CurGroupId = customMsg.CurGroupId;
                             ((GameInfo)baseInfo).CurRoomId = customMsg.CurRoomId;
                             ((GameInfo)baseInfo).CurGameType = customMsg.CurGameType;
                             ((GameInfo)baseInfo).gameFromType= customMsg.gameFromType;
                             chatData.CurType = ChatType.Game;
                         } else if (type.Equals(ChatType.PhotoRoom.ToString())) {

                             baseInfo = new PhotoRoomInfo();
                             ((PhotoRoomInfo)baseInfo).RoomId = customMsg.CurRoomId;
                             ((PhotoRoomInfo)baseInfo).ShareContent = customMsg.ShareContent;
                             ((PhotoRoomInfo)baseInfo).AndroidUrl = customMsg.AndroidUrl;
                             ((PhotoRoomInfo)baseInfo).IOSUrl = customMsg.IOSUrl;
                             ((PhotoRoomInfo)baseInfo).RoomType = customMsg.CurRoomType;
                             ((PhotoRoomInfo)baseInfo).Description = customMsg.CurAnimationText;
                             ((PhotoRoomInfo)baseInfo).UserId = customMsg.CurTargetUserId;
                             ((PhotoRoomInfo)baseInfo).TogetherId = customMsg.CurTogetherUserId;
                             chatData.CurType = ChatType.PhotoRoom;
                         } else if (type.Equals(ChatType.ModelAnimation.ToString())) {
                             baseInfo = new ModelAnimationInfo();
                             ((ModelAnimationInfo)baseInfo).CurAnimationId = customMsg.CurAnimationId;
                             ((ModelAnimationInfo)baseInfo).CurAnimationName = customMsg.CurAnimationName;
                             ((ModelAnimationInfo)baseInfo).CurAnimationText = customMsg.CurAnimationText;
                             ((ModelAnimationInfo)baseInfo).CurAnimationTag = customMsg.CurAnimationTag;
                             ((ModelAnimationInfo)baseInfo).CurTargetUserId = customMsg.CurTargetUserId;
                             ((ModelAnimationInfo)baseInfo).CurActionType = customMsg.CurActionType;
                             chatData.CurType = ChatType.ModelAnimation;
                         } else if (type.Equals(ChatType.Gift.ToString())) {
                             baseInfo = new GiftInfo();
                             ((GiftInfo)baseInfo).CurGiftId = customMsg.CurGiftId;
                             ((GiftInfo)baseInfo).CurGiftNum = customMsg.CurGiftNum;
                             //将对方赠送的礼物弄到本地缓存
                             if (customMsg.CurFriendIMId != null && customMsg.CurFriendIMId != "") {
                                 // Overwrites the message's ClientMsgID with CurFriendIMId, which
                                 // becomes baseInfo.Uuid further down when the message is stored.
                                 args.Message.MessageContent.ClientMsgID = customMsg.CurFriendIMId;
                             }
                             chatData.CurType = ChatType.Gift;

                             //任务相关，只有自己收到的词才有任务
                             if (Singleton<BaseModel>.Instance.selfInfo.user.imId == customMessage.ReceiverID) {
                                 // The gift task event fires only when the current user is the
                                 // receiver.
                                 MsgMgr.SendMessage(UIEventID.TaskCompleted, TaskStatus.Gift);
                             }
                         } else if (type.Equals(ChatType.First.ToString())) {
                             chatData.CurType = ChatType.First;
                         } else if (type.Equals(ChatType.VisitingCard.ToString())) {
                             baseInfo = new VisitingCardInfo();
                             chatData.CurType = ChatType.VisitingCard;
                             ((VisitingCardInfo)baseInfo).CurFriendIMId = customMsg.CurFriendIMId;
                         } else if (type.Equals(ChatType.GameChatMsg.ToString())) {
                             // Game chat is forwarded only when ReceiverID matches the stored
                             // gameTeamId. It then returns in every case, so it is never stored as
                             // a chat record.
                             if (args.Message.MessageContent.ReceiverID == Singleton<BaseModel>.Instance.gameTeamId) {
                                 GameMsgRes gameMsg = LitJson.JsonMapper.ToObject<GameMsgRes>(customMsg.GameChatMsg);
                                 MsgMgr.SendMessage(UIEventID.ReceiveGameMessage, gameMsg);
                             }
                             return;
                         }
                     }
                     //如果为空了，则不是系统认识的消息
                     if (baseInfo == null) {
                         // Unrecognised custom types and the First type, which sets no info, are
                         // stored with a plain BaseInfo.
                         baseInfo = new BaseInfo();
                     }

                     // Only messages addressed to the current user's imId are stored and
                     // broadcast; any other receiver, such as a team id, is discarded here.
                     if (Singleton<BaseModel>.Instance.selfInfo.user.imId == args.Message.MessageContent.ReceiverID) {
                         baseInfo.imId = args.Message.MessageContent.SenderID;
                         baseInfo.otherId = args.Message.MessageContent.SenderID;
                         // Both imId and otherId are the sender, and Uuid is the client message
                         // id, possibly replaced in the gift branch.
                         baseInfo.Uuid = args.Message.MessageContent.ClientMsgID;
                         chatData.CurBaseInfo = baseInfo;
                         // The message is stored first, then IMChange with Add and IMNewMsgPushIn
                         // are sent with the same ChatData instance.
                         Singleton<SessionMessageModel>.Instance.ReceiveNewMessage(chatData, true);
                         MsgMgr.SendMessage(UIEventID.IMChange, chatData, ChatChangeState.Add);
                         MsgMgr.SendMessage(UIEventID.IMNewMsgPushIn, chatData);
                     }
                 }
             }
         });
    }

    //注销回调
    void OnDestroy() {
        Debug.Log("[nim] : OnDestroy...");
        // Destroying this object logs out through DoLogout, which only calls the SDK when
        // isLoginOk is set.
        DoLogout();
    }
    //当应用进入后台
    public void OnApplicationPause(bool pauseStatus) {
        // Reports going to background only while initialized and logged in, posting
        // SwitchBackGroundMsg(true) with a 20 passed as the last argument.
        if (pauseStatus && isInitOk && isLoginOk) {
            Debug.Log("[ nim ] App 进入后台，上报发送 = " + NIM.ClientAPI.GetLoginState());
            MonoSingleton<NetMain>.Instance.Send(IMHttpMsgFactory.SwitchBackGroundMsg(true),
                AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FRONT_BACK_EVENT, (x, y) =>
                {
                    Debug.Log("[ nim ] App 进入后台 ： " + y);
                }, BestHTTP.HTTPMethods.Post, false, 20);
        }
    }
    //当应用切入前台
    public void OnApplicationFocus(bool hasFocus) {
        // Mirror of OnApplicationPause for gaining focus, posting SwitchBackGroundMsg(false) under
        // the same flag checks; the boolean argument before 20 differs, true here and false there.
        if (hasFocus && isInitOk && isLoginOk) {
            Debug.Log("[ nim ] App 切入前台，上报发送 = " + NIM.ClientAPI.GetLoginState());
            MonoSingleton<NetMain>.Instance.Send(IMHttpMsgFactory.SwitchBackGroundMsg(false),
                AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_FRONT_BACK_EVENT, (x, y) =>
                {
                    Debug.Log("[ nim ] App 切入前台 ： " + y);
                }, BestHTTP.HTTPMethods.Post, true, 20);
        }
    }
    #endregion
}
