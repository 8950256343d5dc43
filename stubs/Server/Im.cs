// Stand-in for the IM service the NIM SDK stand-in (stubs/NIM/Relay.cs) talks to: login, send, poll, teams, system messages, uploads.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public sealed partial class Server
    {
        /// <summary>The relay account of an app user (made at its login, token = user.imToken).</summary>
        public ImAccount ImAccountFor(User u)
        {
            var a = ImAccount(u.ImId);
            a.Token = u.ImToken;
            return a;
        }

        private ImAccount ImAccount(string account)
        {
            if (!State.Im.TryGetValue(account, out var a))
            {
                a = new ImAccount { Account = account };
                State.Im[account] = a;
            }
            return a;
        }

        /// <summary>Queues a poll event for an account; "msg" events also get id, time and timestamp.</summary>
        public JObject ImQueue(string to, JObject e)
        {
            e["id"] = ++State.ImMessageIds;
            e["time"] = State.Now;
            if (e["timestamp"] == null || e.Value<long?>("timestamp") == 0) e["timestamp"] = State.Now;
            if (e["to"] == null) e["to"] = to;
            ImAccount(to).Queue.Add(e);
            Log("IM -> " + to + " " + Short(e.ToString(Formatting.None)));
            return e;
        }

        /// <summary>
        /// A custom message the server sends on a user's behalf (gifts, actions): body {content, ext},
        /// serverExt = ext. to is an account, or a team id for sessionType "team".
        /// </summary>
        public void ImCustom(string from, string to, string sessionType, string content, string ext, string clientMsgId)
        {
            JToken c;
            try { c = JToken.Parse(string.IsNullOrEmpty(content) ? "{}" : content); } catch (JsonException) { c = new JObject(); }
            var e = new JObject
            {
                ["kind"] = "msg", ["from"] = from, ["to"] = to, ["sessionType"] = sessionType, ["type"] = "custom",
                ["clientMsgId"] = string.IsNullOrEmpty(clientMsgId) ? Guid.NewGuid().ToString("N") : clientMsgId,
                ["serverExt"] = ext, ["body"] = new JObject { ["content"] = c, ["ext"] = ext },
            };
            Deliver(e);
        }

        /// <summary>A system (server push) message: attach is the JSON text FriendModel reads ({type, ...}).</summary>
        public void PushSystem(User from, User to, string kind, JObject attachment)
        {
            attachment["type"] = kind;
            ImQueue(to.ImId, new JObject
            {
                ["kind"] = "sysmsg",
                ["type"] = "CustomP2PMsg",
                ["system"] = true,
                ["sysKind"] = kind,
                ["from"] = from.ImId,
                ["to"] = to.ImId,
                ["msg"] = "",
                ["timetag"] = State.Now,
                ["attach"] = attachment.ToString(Formatting.None),
            });
        }

        /// <summary>Delivers a "msg" event: to the account, or to every other member of a team.</summary>
        private void Deliver(JObject e)
        {
            var to = e.Value<string>("to") ?? "";
            var from = e.Value<string>("from") ?? "";
            if (e.Value<string>("sessionType") == "team" && State.Teams.TryGetValue(to, out var members))
            {
                foreach (var m in members.Where(m => m != from).ToList()) ImQueue(m, (JObject)e.DeepClone());
            }
            else if (to != "") ImQueue(to, e);
        }

        private void HandleIm(HttpListenerContext ctx, string path)
        {
            byte[] raw;
            using (var ms = new MemoryStream())
            {
                ctx.Request.InputStream.CopyTo(ms);
                raw = ms.ToArray();
            }
            if (path == "im/upload")
            {
                // kept under a name with no extension: the client adds "?imageView&thumbnail=WxH" to an image's URL and
                // takes the extension from the end of that (audio and video messages carry theirs)
                var name = Path.GetFileNameWithoutExtension(ctx.Request.QueryString["name"] ?? "file");
                string url;
                lock (State) url = StoreFile("im/" + State.Now + "-" + name, ctx.Request.ContentType, raw);
                WriteText(ctx, 200, "application/json; charset=utf-8", new JObject { ["code"] = 200, ["url"] = url }.ToString(Formatting.None));
                return;
            }
            JObject body = new JObject();
            if (raw.Length > 0)
            {
                try { body = JObject.Parse(Encoding.UTF8.GetString(raw)); }
                catch (JsonException) { WriteText(ctx, 400, "application/json", "{\"code\":414,\"error\":\"bad json\"}"); return; }
            }
            JObject reply;
            lock (State)
            {
                var account = body.Value<string>("account") ?? ctx.Request.QueryString["account"] ?? "";
                switch (path)
                {
                    case "im/login":
                    {
                        var token = body.Value<string>("token") ?? "";
                        State.Im.TryGetValue(account, out var a);
                        var user = State.ByImId(account);
                        bool ok = account != "" && (user != null ? user.ImToken == token : a == null || a.Token == null || a.Token == token);
                        if (!ok)
                        {
                            reply = new JObject { ["code"] = 302, ["error"] = "bad account or token" };
                            Log($"IM login {account} refused");
                            break;
                        }
                        a = ImAccount(account);
                        if (a.Token == null) a.Token = token;
                        if (a.Session != null) a.KickedSessions.Add(a.Session);
                        a.Session = "im" + (++State.ImMessageIds);
                        a.Online = true;
                        reply = new JObject { ["code"] = 200, ["session"] = a.Session };
                        Log($"IM login {account} session {a.Session}");
                        break;
                    }
                    case "im/logout":
                    {
                        if (State.Im.TryGetValue(account, out var a) && a.Session == body.Value<string>("session"))
                        {
                            a.Online = false;
                            a.Session = null;
                        }
                        reply = new JObject { ["code"] = 200 };
                        break;
                    }
                    case "im/send":
                    {
                        var to = body.Value<string>("to") ?? "";
                        if (to == "") { reply = new JObject { ["code"] = 414, ["error"] = "no to" }; break; }
                        var from = body.Value<string>("from") ?? "";
                        var target = State.ByImId(to);
                        var sender = State.ByImId(from);
                        if (target != null && sender != null && target.Blacklist.ContainsKey(sender.Id))
                        {
                            // the receiver blocked the sender: the message is taken and dropped
                            reply = new JObject { ["code"] = 200, ["blocked"] = true };
                            break;
                        }
                        var e = (JObject)body.DeepClone();
                        e["kind"] = "msg";
                        Deliver(e);
                        reply = new JObject { ["code"] = 200, ["id"] = e["id"], ["time"] = e["time"] };
                        break;
                    }
                    case "im/poll":
                    {
                        var session = ctx.Request.QueryString["session"] ?? body.Value<string>("session") ?? "";
                        var a = ImAccount(account);
                        if (session != "" && a.KickedSessions.Remove(session))
                        {
                            reply = new JObject { ["events"] = new JArray(new JObject { ["kind"] = "kickout", ["clientType"] = 0, ["reason"] = 1 }) };
                            break;
                        }
                        reply = new JObject { ["code"] = 200, ["events"] = new JArray(a.Queue) };
                        a.Queue.Clear();
                        break;
                    }
                    case "im/team/create":
                    {
                        var id = "team" + (++State.ImMessageIds);
                        var members = new System.Collections.Generic.HashSet<string> { account };
                        foreach (var m in (body["members"] as JArray ?? new JArray())) members.Add(m.ToString());
                        State.Teams[id] = members;
                        reply = new JObject { ["code"] = 200, ["teamId"] = id };
                        break;
                    }
                    case "im/team/apply":
                    {
                        var id = body.Value<string>("teamId") ?? "";
                        if (!State.Teams.TryGetValue(id, out var members)) State.Teams[id] = members = new System.Collections.Generic.HashSet<string>();
                        members.Add(account);
                        reply = new JObject { ["code"] = 200, ["teamId"] = id };
                        break;
                    }
                    case "im/team/leave":
                    {
                        var id = body.Value<string>("teamId") ?? "";
                        if (State.Teams.TryGetValue(id, out var members)) members.Remove(account);
                        reply = new JObject { ["code"] = 200, ["teamId"] = id };
                        break;
                    }
                    case "im/team/update":
                    {
                        var id = body.Value<string>("teamId") ?? "";
                        var newId = body.Value<string>("newTeamId");
                        if (!string.IsNullOrEmpty(newId) && newId != id && State.Teams.TryGetValue(id, out var members))
                        {
                            State.Teams.Remove(id);
                            State.Teams[newId] = members;
                            id = newId;
                        }
                        reply = new JObject { ["code"] = 200, ["teamId"] = id };
                        break;
                    }
                    default:
                        reply = new JObject { ["code"] = 404, ["error"] = "unknown " + path };
                        break;
                }
            }
            WriteText(ctx, 200, "application/json; charset=utf-8", reply.ToString(Formatting.None));
        }
    }
}
