// Stand-in for the NetEase IM SDK's client, talk, system message, team, video chat and chat room APIs: written from the callers in src/; callbacks run on the main thread.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace NIM
{
    public enum NIMLoginState
    {
        kNIMLoginStateLogin = 1,
        kNIMLoginStateUnLogin = 2
    }

    public enum NIMLoginStep
    {
        kNIMLoginStepLinking = 0,
        kNIMLoginStepLink = 1,
        kNIMLoginStepLogin = 2
    }

    public enum NIMLogoutType
    {
        kNIMLogoutChangeAccout = 1,
        kNIMLogoutKickout = 2,
        kNIMLogoutAppExit = 3
    }

    public class NIMLoginResult
    {
        public NIMLoginStep LoginStep { get; set; }
        public ResponseCode Code { get; set; }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(new { login_step = (int)LoginStep, err_code = (int)Code });
        }
    }

    public class NIMLogoutResult
    {
        public ResponseCode Code { get; set; }
    }

    public class NIMKickoutResult
    {
        public int ClientType { get; set; }
        public int KickReason { get; set; }
    }

    public class NIMKickoutOtherDeviceInfo
    {
    }

    public class NIMKickOtherResult
    {
        public ResponseCode ResCode { get; set; }
        public List<string> DeviceIDs { get; set; } = new List<string>();
    }

    public class LoginResultEventArgs : EventArgs
    {
    }

    /// <summary>Login, logout and login state; the IM service is the server stand-in (see StandInServer).</summary>
    public static class ClientAPI
    {
        public delegate void LoginResultDelegate(NIMLoginResult result);

        public delegate void LogoutResultDelegate(NIMLogoutResult result);

        public delegate void KickoutResultHandler(NIMKickoutResult result);

        public delegate void KickOtherClientResultHandler(NIMKickOtherResult result);

        public delegate void MultiSpotLoginNotifyResultHandler(string json);

        public delegate void DndConfigureDelegate(ResponseCode code, string json);

        private static NIMLoginState state = NIMLoginState.kNIMLoginStateUnLogin;
        private static KickoutResultHandler kickoutCb;
        private static KickOtherClientResultHandler kickOtherCb;

        /// <summary>Remembers the data folder (received files go below it).</summary>
        public static bool Init(string appDataDir, string appInstallDir = "", object config = null)
        {
            // appInstallDir and config are ignored in this stub. The SDK applies them when it
            // starts up.
            StandInServer.DataDir = appDataDir ?? "";
            return true;
        }

        public static void Cleanup(string json = null)
        {
            StandInServer.StopPolling();
            state = NIMLoginState.kNIMLoginStateUnLogin;
        }

        /// <summary>
        /// The handler is dropped, so auto-relogin results never reach the caller. The SDK keeps
        /// this handler and calls it when it logs in again by itself.
        /// </summary>
        public static void RegAutoReloginCb(LoginResultDelegate handler, string json = null)
        {
        }

        public static void RegKickoutCb(KickoutResultHandler handler)
        {
            kickoutCb = handler;
        }

        public static void RegKickOtherClientCb(KickOtherClientResultHandler handler)
        {
            kickOtherCb = handler;
        }

        public static NIMLoginState GetLoginState()
        {
            return state;
        }

        /// <summary>POST im/login {appKey, account, token}; the handler sees the steps Linking, Link and Login (with the code).</summary>
        public static void Login(string appKey, string account, string token, LoginResultDelegate handler)
        {
            Task.Run(() =>
            {
                Step(handler, NIMLoginStep.kNIMLoginStepLinking, ResponseCode.kNIMResSuccess);
                var reply = StandInServer.Post("im/login", new JObject { ["appKey"] = appKey, ["account"] = account, ["token"] = token });
                int code = StandInServer.Code(reply);
                if (code < 0)
                {
                    Step(handler, NIMLoginStep.kNIMLoginStepLogin, ResponseCode.kNIMResTimeoutError);
                    return;
                }
                Step(handler, NIMLoginStep.kNIMLoginStepLink, ResponseCode.kNIMResSuccess);
                if (code == 200)
                {
                    StandInServer.StopPolling();
                    StandInServer.Account = account;
                    StandInServer.Session = (string)reply["session"] ?? "";
                    state = NIMLoginState.kNIMLoginStateLogin;
                    StandInServer.StartPolling();
                }
                Step(handler, NIMLoginStep.kNIMLoginStepLogin, (ResponseCode)code);
            });
        }

        private static void Step(LoginResultDelegate handler, NIMLoginStep step, ResponseCode code)
        {
            var result = new NIMLoginResult { LoginStep = step, Code = code };
            UnityEngine.StandIn.Post(() => handler?.Invoke(result));
        }

        public static void Logout(NIMLogoutType logoutType, LogoutResultDelegate handler)
        {
            string account = StandInServer.Account;
            string session = StandInServer.Session;
            StandInServer.StopPolling();
            state = NIMLoginState.kNIMLoginStateUnLogin;
            Task.Run(() =>
            {
                if (account != null)
                {
                    StandInServer.Post("im/logout", new JObject { ["account"] = account, ["session"] = session, ["type"] = logoutType.ToString() });
                }
                var result = new NIMLogoutResult { Code = ResponseCode.kNIMResSuccess };
                UnityEngine.StandIn.Post(() => handler?.Invoke(result));
            });
        }

        public static void Logout(NIMLogoutType logoutType, int timeoutSeconds)
        {
            Logout(logoutType, (LogoutResultDelegate)null);
        }

        /// <summary>The stand-in keeps one device per account, so there is never another one to kick.</summary>
        public static void KickOtherClients(NIMKickoutOtherDeviceInfo info)
        {
            var result = new NIMKickOtherResult { ResCode = ResponseCode.kNIMResSuccess };
            UnityEngine.StandIn.Post(() => kickOtherCb?.Invoke(result));
        }

        internal static void KickedOut(int clientType, int reason)
        {
            state = NIMLoginState.kNIMLoginStateUnLogin;
            var result = new NIMKickoutResult { ClientType = clientType, KickReason = reason };
            UnityEngine.StandIn.Post(() => kickoutCb?.Invoke(result));
        }
    }

    /// <summary>Sending and receiving messages.</summary>
    public static class TalkAPI
    {
        public static EventHandler<NIMReceiveMessageEventArgs> OnReceiveMessageHandler;

        public static EventHandler<MessageArcEventArgs> OnSendMessageCompleted;

        /// <summary>Uploads the attachment file if any, then POST im/send; OnSendMessageCompleted reports the result.</summary>
        public static void SendMessage(NIMIMMessage message)
        {
            message.SenderID = StandInServer.Account;
            Task.Run(() =>
            {
                var attachment = message is NIMImageMessage i ? (NIMMessageAttachment)i.ImageAttachment
                    : message is NIMAudioMessage a ? a.AudioAttachment
                    : message is NIMVideoMessage v ? v.VideoAttachment : null;
                int code = 200;
                if (attachment != null && string.IsNullOrEmpty(attachment.RemoteUrl) && !string.IsNullOrEmpty(message.LocalFilePath))
                {
                    attachment.RemoteUrl = StandInServer.Upload(message.LocalFilePath);
                    if (attachment.RemoteUrl == null)
                    {
                        code = (int)ResponseCode.kNIMResParameterError;
                    }
                }
                if (code == 200)
                {
                    code = StandInServer.Code(StandInServer.Post("im/send", StandInServer.FromMessage(message)));
                    if (code < 0)
                    {
                        code = (int)ResponseCode.kNIMResTimeoutError;
                    }
                }
                var arc = new MessageArc
                {
                    MsgId = message.ClientMsgID,
                    TalkId = message.ReceiverID,
                    Response = (ResponseCode)code,
                    MsgTimetag = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
                };
                UnityEngine.StandIn.Post(() => OnSendMessageCompleted?.Invoke(null, new MessageArcEventArgs(arc)));
            });
        }
    }

    public static class VChatAPI
    {
        /// <summary>
        /// This does nothing in this stub. The SDK's VChat cleanup releases the video chat module.
        /// </summary>
        public static void Cleanup()
        {
        }
    }
}

namespace NIM.SysMessage
{
    public enum NIMSysMsgType
    {
        kNIMSysMsgTypeTeamApply = 0,
        kNIMSysMsgTypeTeamReject = 1,
        kNIMSysMsgTypeTeamInvite = 2,
        kNIMSysMsgTypeTeamInviteReject = 3,
        kNIMSysMsgTypeFriendAdd = 5,
        kNIMSysMsgTypeFriendDel = 6,
        kNIMSysMsgTypeCustomP2PMsg = 100,
        kNIMSysMsgTypeCustomTeamMsg = 101,
        kNIMSysMsgTypeUnknown = 1000
    }

    public class NIMSysMessageContent
    {
        public NIMSysMsgType MsgType { get; set; }
        public string SenderId { get; set; }
        public string ReceiverId { get; set; }
        public long Timetag { get; set; }
        public string Message { get; set; }

        /// <summary>The payload (for custom messages the JSON the server sent).</summary>
        public string Attachment { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(new { msg_type = MsgType.ToString(), from_account = SenderId, to_account = ReceiverId, msg = Message, attach = Attachment });
        }
    }

    public class NIMSysMessage
    {
        public NIMSysMessageContent Content { get; set; }
    }

    public class NIMSysMsgEventArgs : EventArgs
    {
        public NIMSysMsgEventArgs(NIMSysMessage message)
        {
            Message = message;
        }

        public NIMSysMessage Message { get; private set; }
    }

    public static class SysMsgAPI
    {
        public static EventHandler<NIMSysMsgEventArgs> ReceiveSysMsgHandler;

        /// <summary>A "sysmsg" poll event: {type: "CustomP2PMsg" (NIMSysMsgType without kNIMSysMsgType), from, to, msg, attach}.</summary>
        internal static void Receive(JObject e)
        {
            if (!Enum.TryParse("kNIMSysMsgType" + (string)e["type"], out NIMSysMsgType type))
            {
                type = NIMSysMsgType.kNIMSysMsgTypeUnknown;
            }
            var attach = e["attach"];
            var content = new NIMSysMessageContent
            {
                MsgType = type,
                SenderId = (string)e["from"],
                ReceiverId = (string)e["to"],
                Timetag = (long?)e["timetag"] ?? 0,
                Message = (string)e["msg"],
                Attachment = attach == null ? null : attach.Type == JTokenType.String ? (string)attach : attach.ToString(Formatting.None)
            };
            var args = new NIMSysMsgEventArgs(new NIMSysMessage { Content = content });
            UnityEngine.StandIn.Post(() => ReceiveSysMsgHandler?.Invoke(null, args));
        }
    }
}

namespace NIM.Team
{
    public enum NIMTeamType
    {
        kNIMTeamTypeNormal = 0    }

    public class NIMTeamInfo
    {
        public string TeamId { get; set; }
        public string Name { get; set; }
        public NIMTeamType TeamType { get; set; }
    }

    public class NIMTeamEvent
    {
        public ResponseCode ResponseCode { get; set; }
        public string TeamId { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(new { code = (int)ResponseCode, tid = TeamId });
        }
    }

    public class NIMTeamEventData
    {
        public NIMTeamEvent TeamEvent { get; set; }

        public override string ToString()
        {
            return TeamEvent?.ToString() ?? "{}";
        }
    }

    public class NIMTeamEventArgs : EventArgs
    {
    }

    public delegate void TeamChangedNotificationDelegate(NIMTeamEventData data);

    /// <summary>Teams (used for game chat), kept by the server stand-in: POST im/team/create, apply, leave, update.</summary>
    public static class TeamAPI
    {
        /// <summary>Answers kNIMResTeamInviteSuccess with the new team id on success, as when members were invited.</summary>
        public static void CreateTeam(NIMTeamInfo info, string[] idList, string postscript, TeamChangedNotificationDelegate action)
        {
            var members = new JArray();
            foreach (var id in idList ?? new string[0])
            {
                members.Add(id);
            }
            Call("im/team/create", new JObject { ["name"] = info?.Name, ["type"] = info?.TeamType.ToString(), ["members"] = members, ["postscript"] = postscript }, action, true);
        }

        public static void ApplyForJoiningTeam(string tid, string reason, TeamChangedNotificationDelegate action)
        {
            Call("im/team/apply", new JObject { ["teamId"] = tid, ["reason"] = reason }, action, false);
        }

        public static void LeaveTeam(string tid, TeamChangedNotificationDelegate action)
        {
            Call("im/team/leave", new JObject { ["teamId"] = tid }, action, false);
        }

        public static void UpdateTeamInfo(string tid, NIMTeamInfo info, TeamChangedNotificationDelegate action)
        {
            Call("im/team/update", new JObject { ["teamId"] = tid, ["newTeamId"] = info?.TeamId, ["name"] = info?.Name }, action, false);
        }

        private static void Call(string path, JObject body, TeamChangedNotificationDelegate action, bool create)
        {
            body["account"] = StandInServer.Account;
            Task.Run(() =>
            {
                var reply = StandInServer.Post(path, body);
                int code = StandInServer.Code(reply);
                if (code < 0)
                {
                    code = (int)ResponseCode.kNIMResTimeoutError;
                }
                else if (create && code == 200)
                {
                    code = (int)ResponseCode.kNIMResTeamInviteSuccess;
                }
                var data = new NIMTeamEventData
                {
                    TeamEvent = new NIMTeamEvent { ResponseCode = (ResponseCode)code, TeamId = (string)reply["teamId"] ?? (string)body["teamId"] }
                };
                UnityEngine.StandIn.Post(() => action?.Invoke(data));
            });
        }
    }
}

namespace NIMChatRoom
{
    public static partial class ChatRoomApi
    {
        /// <summary>
        /// This does nothing in this stub. The SDK's chat room cleanup releases the chat room
        /// module.
        /// </summary>
        public static void Cleanup()
        {
        }
    }
}
