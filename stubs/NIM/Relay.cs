// Stand-in for the NetEase IM service behind the NIM SDK: a small HTTP relay through the server stand-in (paths im/...), written for the callers in src/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace NIM
{
    /// <summary>
    /// Talks to the server stand-in: POST im/login, im/logout, im/send, im/upload, im/team/*, and
    /// GET im/poll for queued messages, system messages and kick-outs. Base URL: the app's
    /// AppConfig.HTTP_SERVER_URL.
    /// </summary>
    public static class StandInServer
    {
        /// <summary>Pause between two polls.</summary>
        private const int PollMilliseconds = 200;

        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        internal static string Account;
        internal static string Session;
        internal static string DataDir = "";
        private static int pollGeneration;

        public static string BaseUrl
        {
            get
            {
                string url = null;
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    var setting = asm.GetType("AppConfig")?.GetField("HTTP_SERVER_URL");
                    if (setting != null)
                    {
                        url = setting.GetValue(null) as string;
                        break;
                    }
                }
                return (url ?? "").TrimEnd('/') + "/";
            }
        }

        /// <summary>POSTs a JSON body; the reply's "code" (or -1 when the server is not reached) and the reply.</summary>
        internal static JObject Post(string path, JObject body)
        {
            try
            {
                var content = new StringContent(body.ToString(Newtonsoft.Json.Formatting.None), Encoding.UTF8, "application/json");
                using (var response = Client.PostAsync(BaseUrl + path, content).GetAwaiter().GetResult())
                {
                    var text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    var reply = string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
                    if (reply["code"] == null)
                    {
                        reply["code"] = (int)response.StatusCode;
                    }
                    return reply;
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is Newtonsoft.Json.JsonException)
            {
                return new JObject { ["code"] = -1, ["error"] = e.Message };
            }
        }

        internal static int Code(JObject reply)
        {
            return (int?)reply["code"] ?? -1;
        }

        /// <summary>Uploads a local file, returns its URL (null on failure).</summary>
        internal static string Upload(string localPath)
        {
            if (string.IsNullOrEmpty(localPath) || !File.Exists(localPath))
            {
                return null;
            }
            try
            {
                var content = new ByteArrayContent(File.ReadAllBytes(localPath));
                var url = BaseUrl + "im/upload?name=" + Uri.EscapeDataString(Path.GetFileName(localPath));
                using (var response = Client.PostAsync(url, content).GetAwaiter().GetResult())
                {
                    var reply = JObject.Parse(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
                    return (string)reply["url"];
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is Newtonsoft.Json.JsonException || e is IOException)
            {
                return null;
            }
        }

        /// <summary>Downloads a URL into the SDK data folder, returns the local path (null on failure).</summary>
        internal static string Download(string url, string ext)
        {
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }
            try
            {
                var dir = Path.Combine(string.IsNullOrEmpty(DataDir) ? Path.GetTempPath() : DataDir, "nim_files");
                Directory.CreateDirectory(dir);
                var path = Path.Combine(dir, Guid.NewGuid().ToString("N") + (string.IsNullOrEmpty(ext) ? "" : "." + ext.TrimStart('.')));
                File.WriteAllBytes(path, Client.GetByteArrayAsync(url).GetAwaiter().GetResult());
                return path;
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is IOException)
            {
                return null;
            }
        }

        internal static void StartPolling()
        {
            int generation = Interlocked.Increment(ref pollGeneration);
            string account = Account;
            string session = Session;
            new Thread(() => PollLoop(generation, account, session)) { IsBackground = true, Name = "NIM poll" }.Start();
        }

        internal static void StopPolling()
        {
            Interlocked.Increment(ref pollGeneration);
        }

        /// <summary>
        /// The stub fetches incoming messages, system messages and kick-outs by polling im/poll
        /// over HTTP every 200 ms on a background thread, while the NetEase IM SDK receives them
        /// over its own persistent connection. A loop keeps running only while the generation it
        /// was started with is current. A later StartPolling or a StopPolling ends it, and this is
        /// also checked between events.
        /// </summary>
        private static void PollLoop(int generation, string account, string session)
        {
            while (Volatile.Read(ref pollGeneration) == generation)
            {
                JObject reply;
                try
                {
                    var url = BaseUrl + "im/poll?account=" + Uri.EscapeDataString(account) + "&session=" + Uri.EscapeDataString(session ?? "");
                    reply = JObject.Parse(Client.GetStringAsync(url).GetAwaiter().GetResult());
                }
                catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is Newtonsoft.Json.JsonException)
                {
                    reply = null;
                }
                if (reply?["events"] is JArray events)
                {
                    foreach (JObject e in events)
                    {
                        if (Volatile.Read(ref pollGeneration) != generation)
                        {
                            return;
                        }
                        Dispatch(e);
                    }
                }
                Thread.Sleep(PollMilliseconds);
            }
        }

        private static void Dispatch(JObject e)
        {
            switch ((string)e["kind"])
            {
                case "msg":
                    var message = ToMessage(e);
                    var args = new NIMReceiveMessageEventArgs(new NIMReceivedMessage { ResCode = ResponseCode.kNIMResSuccess, MessageContent = message });
                    UnityEngine.StandIn.Post(() => TalkAPI.OnReceiveMessageHandler?.Invoke(null, args));
                    break;
                case "sysmsg":
                    SysMessage.SysMsgAPI.Receive(e);
                    break;
                case "kickout":
                    StopPolling();
                    ClientAPI.KickedOut((int?)e["clientType"] ?? 0, (int?)e["reason"] ?? 1);
                    break;
            }
        }

        private static readonly Dictionary<string, NIMMessageType> Types = new Dictionary<string, NIMMessageType>
        {
            { "text", NIMMessageType.kNIMMessageTypeText },
            { "image", NIMMessageType.kNIMMessageTypeImage },
            { "audio", NIMMessageType.kNIMMessageTypeAudio },
            { "video", NIMMessageType.kNIMMessageTypeVideo },
            { "notification", NIMMessageType.kNIMMessageTypeNotification },
            { "custom", NIMMessageType.kNIMMessageTypeCustom }
        };

        internal static string TypeName(NIMMessageType type)
        {
            foreach (var p in Types)
            {
                if (p.Value == type)
                {
                    return p.Key;
                }
            }
            return "text";
        }

        /// <summary>The JSON the relay carries for a message (im/send body, im/poll "msg" event).</summary>
        internal static JObject FromMessage(NIMIMMessage m)
        {
            var body = new JObject();
            switch (m)
            {
                case NIMTextMessage t:
                    body["text"] = t.TextContent;
                    break;
                case NIMImageMessage i:
                    var image = i.ImageAttachment ?? new NIMImageAttachment();
                    body["url"] = image.RemoteUrl;
                    body["width"] = image.Width;
                    body["height"] = image.Height;
                    body["ext"] = image.FileExtension;
                    body["size"] = image.Size;
                    break;
                case NIMAudioMessage a:
                    var audio = a.AudioAttachment ?? new NIMAudioAttachment();
                    body["url"] = audio.RemoteUrl;
                    body["duration"] = audio.Duration;
                    body["ext"] = audio.FileExtension;
                    body["size"] = audio.Size;
                    break;
                case NIMVideoMessage v:
                    var video = v.VideoAttachment ?? new NIMVideoAttachment();
                    body["url"] = video.RemoteUrl;
                    body["duration"] = video.Duration;
                    body["ext"] = video.FileExtension;
                    body["size"] = video.Size;
                    break;
                default:
                    var custom = m.GetType().GetProperty("CustomContent");
                    if (custom != null)
                    {
                        var value = custom.GetValue(m);
                        body["content"] = value == null ? null : JToken.FromObject(value);
                        body["ext"] = (string)m.GetType().GetProperty("Extention").GetValue(m);
                    }
                    break;
            }
            return new JObject
            {
                ["session"] = Session,
                ["from"] = Account,
                ["to"] = m.ReceiverID,
                ["sessionType"] = m.SessionType == NIMSessionType.kNIMSessionTypeTeam ? "team" : "p2p",
                ["type"] = TypeName(m.MessageType),
                ["clientMsgId"] = m.ClientMsgID,
                ["timestamp"] = m.TimeStamp,
                ["serverExt"] = m.ServerExtension,
                ["body"] = body
            };
        }

        private static NIMIMMessage ToMessage(JObject e)
        {
            var body = e["body"] as JObject ?? new JObject();
            Types.TryGetValue((string)e["type"] ?? "text", out var type);
            NIMIMMessage m;
            switch (type)
            {
                case NIMMessageType.kNIMMessageTypeImage:
                    m = new NIMImageMessage
                    {
                        ImageAttachment = new NIMImageAttachment
                        {
                            RemoteUrl = (string)body["url"],
                            Width = (int?)body["width"] ?? 0,
                            Height = (int?)body["height"] ?? 0,
                            FileExtension = (string)body["ext"],
                            Size = (long?)body["size"] ?? 0
                        }
                    };
                    break;
                case NIMMessageType.kNIMMessageTypeAudio:
                    var audio = new NIMAudioAttachment
                    {
                        RemoteUrl = (string)body["url"],
                        Duration = (int?)body["duration"] ?? 0,
                        FileExtension = (string)body["ext"],
                        Size = (long?)body["size"] ?? 0
                    };
                    m = new NIMAudioMessage { AudioAttachment = audio, LocalFilePath = Download(audio.RemoteUrl, audio.FileExtension) };
                    break;
                case NIMMessageType.kNIMMessageTypeVideo:
                    var video = new NIMVideoAttachment
                    {
                        RemoteUrl = (string)body["url"],
                        Duration = (int?)body["duration"] ?? 0,
                        FileExtension = (string)body["ext"],
                        Size = (long?)body["size"] ?? 0
                    };
                    m = new NIMVideoMessage { VideoAttachment = video, LocalFilePath = Download(video.RemoteUrl, video.FileExtension) };
                    break;
                case NIMMessageType.kNIMMessageTypeCustom:
                    m = new NIMCustomMessage<object>
                    {
                        CustomContent = body["content"] as JObject ?? new JObject(),
                        Extention = (string)body["ext"]
                    };
                    break;
                case NIMMessageType.kNIMMessageTypeNotification:
                    m = new NIMBaseMessage { MessageType = NIMMessageType.kNIMMessageTypeNotification };
                    break;
                default:
                    m = new NIMTextMessage { TextContent = (string)body["text"] };
                    break;
            }
            m.SenderID = (string)e["from"];
            m.ReceiverID = (string)e["to"];
            m.SessionType = (string)e["sessionType"] == "team" ? NIMSessionType.kNIMSessionTypeTeam : NIMSessionType.kNIMSessionTypeP2P;
            m.ClientMsgID = (string)e["clientMsgId"];
            m.TimeStamp = (long?)e["timestamp"] ?? 0;
            m.ServerExtension = (string)e["serverExt"];
            return m;
        }
    }
}
