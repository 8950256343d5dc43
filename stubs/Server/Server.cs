// Stand-in for the app's servers: start/stop, the HTTP listener and the request plumbing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public class ServerOptions
    {
        // 0 picks a free loopback port, -1 leaves that server off
        public int HttpPort;
        public int GamePort;
        public int NewGamePort;
        public int KcpPort;
        // new accounts go through avatar creation (user.needGenFace) until a figure is saved
        public bool NeedGenFace = true;
        // print each request/reply to the console
        public bool Verbose = true;
        // the start config's verUpdate {describe, downUrl, newVersion, title, updateType 0 none / 1 optional / 2 forced}; null: no update
        public Newtonsoft.Json.Linq.JObject VerUpdate;
        // the kept file the start config's hotFixZipUrl points at (Operator.cs "hotfix"); null: none
        public string HotfixKey;
    }

    /// <summary>A business error: answered as {bizStatus, bizMessage, data:null}.</summary>
    public class ApiError : Exception
    {
        public int Status;
        public ApiError(int status, string message) : base(message) { Status = status; }
    }

    /// <summary>One HTTP API request as the handlers see it.</summary>
    public class Req
    {
        public string Path;
        public JObject Body = new JObject();
        public JObject Env = new JObject();
        public Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public Dictionary<string, string> FileNames = new Dictionary<string, string>();
        public Session Session;
        public User User => Session?.User;

        public User Me
        {
            get
            {
                if (User == null) throw new ApiError(10, "请先登录");
                return User;
            }
        }

        public string Str(string key, string def = "")
        {
            var t = Body[key];
            return t == null || t.Type == JTokenType.Null ? def : t.Type == JTokenType.String ? (string)t : t.ToString(Formatting.None);
        }

        public long Long(string key, long def = 0)
        {
            var t = Body[key];
            if (t == null || t.Type == JTokenType.Null) return def;
            return long.TryParse(t.ToString(), out var v) ? v : def;
        }

        public JToken Json(string key)
        {
            // fields of a multipart form carry JSON as text
            var t = Body[key];
            if (t != null && t.Type == JTokenType.String)
            {
                try { return JToken.Parse((string)t); } catch (JsonException) { }
            }
            return t;
        }
    }

    public sealed partial class Server : IDisposable
    {
        public ServerOptions Options { get; }
        public State State { get; } = new State();
        public int HttpPort { get; private set; } = -1;
        public int GamePort { get; private set; } = -1;
        public int NewGamePort { get; private set; } = -1;
        public int KcpPort { get; private set; } = -1;
        public string HttpUrl => "http://127.0.0.1:" + HttpPort + "/";
        public const string BlankKey = "static/blank.png";
        /// <summary>URL of the blank picture used for config covers and icons.</summary>
        public string Blank => HttpUrl + "files/" + BlankKey;

        private HttpListener listener;
        private readonly CancellationTokenSource cts = new CancellationTokenSource();
        private readonly Dictionary<string, Func<Req, JToken>> routes = new Dictionary<string, Func<Req, JToken>>();
        private readonly List<IDisposable> parts = new List<IDisposable>();

        private Server(ServerOptions options)
        {
            Options = options;
        }

        public static Server Start(int http = 0, int game = 0, int newGame = 0, int kcp = 0)
        {
            return Start(new ServerOptions { HttpPort = http, GamePort = game, NewGamePort = newGame, KcpPort = kcp });
        }

        public static Server Start(ServerOptions options)
        {
            var s = new Server(options);
            s.RegisterApi();
            if (options.HttpPort >= 0) s.StartHttp(options.HttpPort == 0 ? FreeTcpPort() : options.HttpPort);
            // the picture behind every cover and icon URL of the config data: a 1x1 PNG
            s.State.Files[BlankKey] = new StoredFile { Key = BlankKey, ContentType = "image/png", Data = Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==") };
            s.MakePlaceholders();
            if (options.GamePort >= 0)
            {
                var g = new OldGameServer(s, options.GamePort);
                s.parts.Add(g);
                s.GamePort = g.Port;
            }
            if (options.NewGamePort >= 0)
            {
                var g = new NewGameServer(s, options.NewGamePort);
                s.parts.Add(g);
                s.NewGamePort = g.Port;
            }
            if (options.KcpPort >= 0)
            {
                var k = new KcpGameServer(s, options.KcpPort);
                s.parts.Add(k);
                s.KcpPort = k.Port;
            }
            return s;
        }

        public static int FreeTcpPort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Log(string text)
        {
            if (Options.Verbose) Console.WriteLine("[server] " + text);
        }

        /// <summary>Printed whatever Verbose says (codes sent by "SMS" and the like).</summary>
        public void Say(string text)
        {
            Console.WriteLine("[server] " + text);
        }

        public void Dispose()
        {
            cts.Cancel();
            try { listener?.Stop(); listener?.Close(); } catch (Exception) { }
            foreach (var p in parts)
            {
                try { p.Dispose(); } catch (Exception) { }
            }
        }

        // ---------------------------------------------------------------- HTTP

        private void StartHttp(int port)
        {
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            HttpPort = port;
            Task.Run(AcceptLoop);
        }

        private async Task AcceptLoop()
        {
            while (!cts.IsCancellationRequested)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Handle(ctx));
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            try
            {
                var path = ctx.Request.Url.AbsolutePath.TrimStart('/');
                if (path.StartsWith("im/")) { HandleIm(ctx, path); return; }
                if (path == "upload" || path == "qiniu/upload") { HandleUpload(ctx); return; }
                if (path.StartsWith("files/")) { HandleFile(ctx, path.Substring(6)); return; }
                HandleApi(ctx, path);
            }
            catch (Exception e)
            {
                Say("error " + e);
                try { WriteText(ctx, 500, "text/plain", e.Message); } catch (Exception) { }
            }
        }

        private void HandleApi(HttpListenerContext ctx, string path)
        {
            var req = ReadRequest(ctx, path);
            JObject reply;
            lock (State)
            {
                req.Session = State.GetSession(req.Env.Value<string>("jcnuserid"));
                try
                {
                    if (!routes.TryGetValue(path, out var handler)) throw new ApiError(404, "unknown path " + path);
                    var data = handler(req);
                    reply = new JObject { ["bizStatus"] = 0, ["bizMessage"] = "ok", ["data"] = data ?? new JObject() };
                }
                catch (ApiError e)
                {
                    reply = new JObject { ["bizStatus"] = e.Status, ["bizMessage"] = e.Message, ["data"] = null };
                }
            }
            var text = reply.ToString(Formatting.None);
            Log("HTTP " + path + " " + Short(req.Body.ToString(Formatting.None)) + " -> " + Short(text));
            WriteText(ctx, 200, "application/json; charset=utf-8", text);
        }

        private static string Short(string s) => s.Length > 300 ? s.Substring(0, 300) + "..." : s;

        private Req ReadRequest(HttpListenerContext ctx, string path)
        {
            var req = new Req { Path = path };
            byte[] raw;
            using (var ms = new MemoryStream())
            {
                ctx.Request.InputStream.CopyTo(ms);
                raw = ms.ToArray();
            }
            var type = ctx.Request.ContentType ?? "";
            if (type.StartsWith("multipart/form-data"))
            {
                foreach (var part in Multipart.Parse(raw, type))
                {
                    if (part.FileName != null)
                    {
                        req.Files[part.Name] = part.Data;
                        req.FileNames[part.Name] = part.FileName;
                    }
                    else req.Body[part.Name] = Encoding.UTF8.GetString(part.Data);
                }
            }
            else if (type.StartsWith("application/x-www-form-urlencoded") && !LooksLikeJson(raw))
            {
                foreach (var kv in Encoding.UTF8.GetString(raw).Split('&', StringSplitOptions.RemoveEmptyEntries))
                {
                    int eq = kv.IndexOf('=');
                    var k = WebUtility.UrlDecode(eq < 0 ? kv : kv.Substring(0, eq));
                    var v = eq < 0 ? "" : WebUtility.UrlDecode(kv.Substring(eq + 1));
                    req.Body[k] = v;
                }
            }
            else if (raw.Length > 0)
            {
                try
                {
                    if (JToken.Parse(Encoding.UTF8.GetString(raw)) is JObject o) req.Body = o;
                }
                catch (JsonException) { }
            }
            foreach (var key in ctx.Request.QueryString.AllKeys)
            {
                if (key != null && req.Body[key] == null) req.Body[key] = ctx.Request.QueryString[key];
            }
            var env = req.Json("clientEnv");
            if (env is JObject eo) req.Env = eo;
            return req;
        }

        private static bool LooksLikeJson(byte[] raw)
        {
            foreach (var b in raw)
            {
                if (b == ' ' || b == '\r' || b == '\n' || b == '\t') continue;
                return b == '{';
            }
            return false;
        }

        public static void WriteText(HttpListenerContext ctx, int status, string type, string text)
        {
            WriteBytes(ctx, status, type, Encoding.UTF8.GetBytes(text));
        }

        public static void WriteBytes(HttpListenerContext ctx, int status, string type, byte[] data)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.OutputStream.Close();
        }

        private void Route(string path, Func<Req, JToken> handler) => routes[path] = handler;
    }

    /// <summary>multipart/form-data reader (fields and files).</summary>
    public static class Multipart
    {
        public class Part
        {
            public string Name;
            public string FileName;
            public string ContentType;
            public byte[] Data;
        }

        public static List<Part> Parse(byte[] body, string contentType)
        {
            var parts = new List<Part>();
            string boundary = null;
            foreach (var p in contentType.Split(';'))
            {
                var t = p.Trim();
                if (t.StartsWith("boundary=")) boundary = t.Substring(9).Trim('"');
            }
            if (boundary == null) return parts;
            var delim = Encoding.ASCII.GetBytes("--" + boundary);
            int pos = IndexOf(body, delim, 0);
            while (pos >= 0)
            {
                int start = pos + delim.Length;
                if (start + 2 <= body.Length && body[start] == '-' && body[start + 1] == '-') break;
                start += 2; // CRLF
                int headEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), start);
                if (headEnd < 0) break;
                var head = Encoding.UTF8.GetString(body, start, headEnd - start);
                int dataStart = headEnd + 4;
                int next = IndexOf(body, delim, dataStart);
                if (next < 0) break;
                int dataEnd = next - 2; // CRLF before the delimiter
                var part = new Part { Data = new byte[Math.Max(0, dataEnd - dataStart)] };
                Array.Copy(body, dataStart, part.Data, 0, part.Data.Length);
                foreach (var line in head.Split("\r\n"))
                {
                    var l = line.ToLowerInvariant();
                    if (l.StartsWith("content-disposition:"))
                    {
                        part.Name = Attr(line, "name");
                        part.FileName = Attr(line, "filename");
                    }
                    else if (l.StartsWith("content-type:")) part.ContentType = line.Substring(13).Trim();
                }
                if (part.Name != null) parts.Add(part);
                pos = next;
            }
            return parts;
        }

        private static string Attr(string line, string name)
        {
            foreach (var p in line.Split(';'))
            {
                var t = p.Trim();
                if (t.StartsWith(name + "=")) return t.Substring(name.Length + 1).Trim('"');
            }
            return null;
        }

        public static int IndexOf(byte[] data, byte[] pat, int from)
        {
            for (int i = from; i <= data.Length - pat.Length; i++)
            {
                int j = 0;
                while (j < pat.Length && data[i + j] == pat[j]) j++;
                if (j == pat.Length) return i;
            }
            return -1;
        }
    }
}
