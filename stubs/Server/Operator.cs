// Stand-in for the app's servers: what an operator does (update offers, blocked accounts, hotfix patch, share cards, notices), one command a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public sealed partial class Server
    {
        public const string CommandHelp =
            "update none|optional|forced [TITLE]   offer an app update in the start config\n" +
            "block ACCOUNT | unblock ACCOUNT        mark an account (login name, mobile or user id) blocked\n" +
            "hotfix FILE | hotfix none              serve a patch zip as the start config's hotFixZipUrl\n" +
            "card ACCOUNT TEXT                      a share token whose fetchShareInfo gives a planet-sign card\n" +
            "notice ACCOUNT topbar|fullscreen|important TEXT   push a notice to a user";

        private long noticeIds;

        /// <summary>Runs one operator command; returns what to print. An unknown command throws ArgumentException.</summary>
        public string Command(string line)
        {
            var w = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return "";
            string Arg(int i) => i < w.Length ? w[i] : throw new ArgumentException("missing argument\n" + CommandHelp);
            lock (State)
            {
                switch (w[0])
                {
                    case "update":
                    {
                        int type = Array.IndexOf(new[] { "none", "optional", "forced" }, Arg(1));
                        if (type < 0) throw new ArgumentException("update none|optional|forced");
                        var title = string.Join(" ", w.Skip(2));
                        Options.VerUpdate = type == 0 ? null : new JObject
                        {
                            ["describe"] = "新版本", ["downUrl"] = FileUrl("app/update.apk"), ["newVersion"] = 99.0,
                            ["title"] = title == "" ? "发现新版本" : title, ["updateType"] = type,
                        };
                        return "update offer: " + Arg(1);
                    }
                    case "block":
                    case "unblock":
                    {
                        var u = Account(Arg(1));
                        u.Status = w[0] == "block" ? -1 : 0;
                        return $"user {u.Id} {(u.Status == 0 ? "unblocked" : "blocked")}";
                    }
                    case "hotfix":
                    {
                        if (Arg(1) == "none")
                        {
                            Options.HotfixKey = null;
                            return "no hotfix";
                        }
                        // the client names the patch folder after the zip's file name
                        var key = "hotfix/" + Path.GetFileName(Arg(1));
                        State.Files[key] = new StoredFile { Key = key, ContentType = "application/zip", Data = File.ReadAllBytes(Arg(1)) };
                        Options.HotfixKey = key;
                        return "hotfix: " + HttpUrl + "files/" + key;
                    }
                    case "card":
                    {
                        var u = Account(Arg(1));
                        var token = "c" + State.Now.ToString("x") + u.Id;
                        State.Shares[token] = new JObject { ["shareUserId"] = u.Id, ["data"] = new JObject(), ["card"] = string.Join(" ", w.Skip(2)) };
                        return $"card token {token}: put '#{token}#' on the phone's clipboard";
                    }
                    case "notice":
                    {
                        var u = Account(Arg(1));
                        var kinds = new Dictionary<string, string> { ["topbar"] = "SYS_NOTICE_TOP_BAR", ["fullscreen"] = "SYS_NOTICE_FULL_SCREEN", ["important"] = "IMPORTANT_NOTICE" };
                        if (!kinds.TryGetValue(Arg(2), out var kind)) throw new ArgumentException("notice ACCOUNT topbar|fullscreen|important TEXT");
                        PushNotice(u, kind, "通知", w.Length > 3 ? w[3] : "", "operatorNotice", "");
                        return $"{kind} pushed to user {u.Id}";
                    }
                    default:
                        throw new ArgumentException("unknown command " + w[0] + "\n" + CommandHelp);
                }
            }
        }

        /// <summary>A user by login name, mobile or id; an unknown login name is made as an account (password set at its first login).</summary>
        private User Account(string name)
        {
            var u = State.Users.FirstOrDefault(x => x.UserSign == name || x.Mobile == name || x.Id.ToString() == name);
            if (u == null)
            {
                u = State.NewUser();
                u.UserSign = name;
            }
            return u;
        }

        /// <summary>A notice as the IM system message FriendModel reads (kind: SYS_NOTICE_TOP_BAR, SYS_NOTICE_FULL_SCREEN, IMPORTANT_NOTICE); an important one
        /// names its sender (from, else the user it goes to), whose nickname fills its [NICKNAME]; call under lock (State).</summary>
        public void PushNotice(User to, string kind, string title, string content, string bizType, string schema, User from = null)
        {
            var now = State.Now;
            var n = new JObject { ["noticeId"] = "n" + (++noticeIds) };
            if (kind == "IMPORTANT_NOTICE")
            {
                n["userId"] = to.Id;
                n["imId"] = (from ?? to).ImId;
                n["content"] = content;
                n["timestamp"] = now;
                n["schema"] = schema;
            }
            else
            {
                n["bizType"] = bizType;
                n["schemaUrl"] = schema;
                n["showStrategy"] = "newest";
                n["showPriority"] = 1;
                n["showDurationMs"] = 3000;
                n["showIntervalMs"] = 1000;
                n["showDelayMs"] = 0;
                n["sendTimestamp"] = now;
                n["expireTimestamp"] = now + 24 * 3600 * 1000L;
                n["allowShowScenes"] = new JArray();
                n["notAllowShowScenes"] = new JArray();
                if (kind == "SYS_NOTICE_FULL_SCREEN")
                {
                    n["imageUrl"] = Blank;
                    n["showClose"] = true;
                }
                else
                {
                    n["title"] = title;
                    n["content"] = content;
                    n["iconUrl"] = Blank;
                    n["iconLocation"] = "";
                }
            }
            PushSystem(to, to, kind, n);
        }
    }
}
