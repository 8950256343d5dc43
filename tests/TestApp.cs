using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The engine stand-in and the app's singletons are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Joins the app as the host does: a fresh engine, the server stand-in on free loopback ports,
/// and AppConfig pointed at it. Frames are run by the test.
/// </summary>
public sealed class TestApp : IDisposable
{
    public readonly StubServer.Server Server;

    public TestApp()
    {
        // the phone's time zone, as the host sets it (UTC+8, as the app's clock code takes it)
        Environment.SetEnvironmentVariable("TZ", "Asia/Shanghai");
        TimeZoneInfo.ClearCachedData();
        StandIn.Reset();
        // Singleton<T> instances outlive the engine's objects: start each test from new ones.
        foreach (var type in typeof(AppConfig).Assembly.GetTypes())
        {
            var b = type.BaseType;
            while (b != null && !(b.IsGenericType && b.GetGenericTypeDefinition() == typeof(Singleton<>))) b = b.BaseType;
            if (!type.ContainsGenericParameters && b != null && b.GetGenericArguments()[0] == type)
            {
                b.GetField("instance").SetValue(null, null);
            }
        }
        // MsgMgr's listeners are process-wide too: a panel the last test left open must not hear this test's events.
        ((System.Collections.IDictionary)typeof(MsgMgr).GetField("mListeners", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
        // So is the input plug-in's keyboard event (the chat page leaves it only when hidden).
        typeof(Mopsicus.Plugins.MobileInput).GetField("OnShowKeyboard", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        // So are the avatar stage's keeper, its recorder and the game's managers.
        foreach (var (type, field) in new[] { (typeof(Avatar.AvCharacterCompany), "_avCharacterCompany"), (typeof(AvatarRecord), "_instance"), (typeof(RuningGameManager), "Instance"), (typeof(BaseTemplateManager), "Instance") })
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        StandIn.DataFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        URLMap.Clear();
        Server = StubServer.Server.Start(new StubServer.ServerOptions { Verbose = false });
        AppConfig.USE_CUSTOM = true;
        AppConfig.HTTP_SERVER_URL = Server.HttpUrl;
        AppConfig.GameIp = AppConfig.NewGameIp = AppConfig.Game2Ip = "127.0.0.1";
        AppConfig.GamePort = Server.GamePort;
        AppConfig.NewGamePort = Server.NewGamePort;
        AppConfig.Game2Port = Server.KcpPort;
        AppConfig.ShowAccountLogin = true;
    }

    /// <summary>Runs frames in real time until done() holds; fails after the given seconds.</summary>
    public void RunUntil(Func<bool> done, double seconds = 10)
    {
        var clock = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out waiting for the app");
            StandIn.RunFrame(1f / 60f);
            Thread.Sleep(2);
        }
    }

    /// <summary>As UI_LoginPanel does it: start config, account login, start config from the user; then LoginSuccess (IM login) if asked.</summary>
    public BaseUserModel LogIn(string account, bool im = false)
    {
        // the boot scene's InitObj carries MonoThreadAction (APPInit requires it): SDK callbacks reach the main thread through it
        new GameObject("InitObj").AddComponent<MonoThreadAction>();
        int started = -1;
        Singleton<UserModelCtrl>.Instance.StartConfig(code => started = code);
        RunUntil(() => started != -1);
        Assert.Equal(0, started);

        BaseUserModel user = null;
        bool? ok = null;
        Singleton<UserModelCtrl>.Instance.AccountLogin(account, "secret", (u, success) => { user = u; ok = success; });
        RunUntil(() => ok != null);
        Assert.True(ok);
        Singleton<UserModelCtrl>.Instance.UpdateStartConfig(user);
        if (im)
        {
            string done = null;
            Singleton<UserModelCtrl>.Instance.LoginSuccess(x => done = x);
            RunUntil(() => done != null);
            Assert.Equal("true", done);
        }
        return user;
    }

    /// <summary>An account with a figure already saved (LoginSuccess then goes on to the IM login).</summary>
    public StubServer.User MakeUser(string sign)
    {
        lock (Server.State)
        {
            var u = Server.State.NewUser();
            u.UserSign = sign;
            u.Password = "secret";
            u.HasFigure = true;
            u.NewUser = false;
            return u;
        }
    }

    /// <summary>A second player on the server stand-in: a user with a session of its own.</summary>
    public (long id, string session) OtherPlayer()
    {
        lock (Server.State)
        {
            var u = Server.State.NewUser();
            var s = Server.State.NewSession();
            s.User = u;
            return (u.Id, s.Id);
        }
    }

    /// <summary>Polls the IM relay as the peer until an event matches.</summary>
    public JObject PollFor(ImPeer peer, Func<JObject, bool> match)
    {
        JObject found = null;
        RunUntil(() => (found = peer.Poll().OfType<JObject>().FirstOrDefault(match)) != null);
        return found;
    }

    /// <summary>A first start as the boot scene makes it (CreateGame loads once per process: each test is a new start); returns the privacy page.</summary>
    public UI_CommentUserPrivacyPanel FirstStart()
    {
        typeof(CreateGame).GetField("IsFirstRun", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
        Boot.Build();
        RunUntil(() => UIAdapter.Instance != null && UIAdapter.Instance.CurrentPage is UI_CommentUserPrivacyPanel);
        return (UI_CommentUserPrivacyPanel)UIAdapter.Instance.CurrentPage;
    }

    /// <summary>A first start with the privacy page agreed: the loading page, then the login page.</summary>
    public UI_LoginPanel ToLoginPage()
    {
        Assert.True(PointerInput.Click(FirstStart().agressButton1.gameObject));
        RunUntil(() => UIAdapter.Instance.CurrentPage is UI_LoginPanel);
        return (UI_LoginPanel)UIAdapter.Instance.CurrentPage;
    }

    /// <summary>An account with no avatar to make logs in on the login page and reaches the hall (IM logged in too).</summary>
    public UI_IMFrameworkPanel ToHall(string sign)
    {
        Server.Options.NeedGenFace = false;
        ToLoginPage();
        LoginOnPage(sign);
        RunUntil(() => UIAdapter.Instance.CurrentPage is UI_IMFrameworkPanel);
        RunUntil(() => MonoSingleton<NimMgr>.Instance.IsLogin);
        return (UI_IMFrameworkPanel)UIAdapter.Instance.CurrentPage;
    }

    /// <summary>A raw packet of the UDP frame server's format (17-byte header, protobuf body) from another player.</summary>
    public static void SendKcp(System.Net.Sockets.UdpClient to, NewGameNetCode type, Google.Protobuf.IMessage body)
    {
        var b = body == null ? new byte[0] : Google.Protobuf.MessageExtensions.ToByteArray(body);
        var packet = new byte[17 + b.Length];
        packet[3] = (byte)packet.Length;
        packet[4] = 1;
        packet[11] = (byte)((int)type >> 8);
        packet[12] = (byte)(int)type;
        Array.Copy(b, 0, packet, 17, b.Length);
        to.Send(packet, packet.Length);
    }

    /// <summary>The exceptions the app logs from now on (each would show the user its error tip).</summary>
    public static System.Collections.Generic.List<string> Exceptions()
    {
        var list = new System.Collections.Generic.List<string>();
        Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Exception) list.Add(text + "\n" + stack); };
        return list;
    }

    // What the app asked the phone's Java side, from the log.
    public static System.Collections.Generic.List<string> PhoneCalls()
    {
        var calls = new System.Collections.Generic.List<string>();
        Application.logMessageReceived += (text, stack, type) =>
        {
            if (text.StartsWith("Android: ")) calls.Add(text.Substring(9));
        };
        return calls;
    }

    /// <summary>Types the account and password into the login page shown and taps login.</summary>
    public void LoginOnPage(string sign)
    {
        var element = ((UI_LoginPanel)UIAdapter.Instance.CurrentPage).LoginAccountElement;
        element.accountTextField.text = sign;
        element.accountTextField.onEndEdit.Invoke(sign);
        element.passwordTextField.text = "secret";
        element.passwordTextField.onEndEdit.Invoke("secret");
        Assert.True(PointerInput.Click(element.loginButton.gameObject));
    }

    /// <summary>The message layer as the boot scene holds it (built as host/Program.cs does), so tips can be shown and read.</summary>
    public UnityEngine.UI.Text MsgBoxUp()
    {
        var box = new GameObject("MsgBox");
        box.SetActive(false);
        GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.AddComponent<RectTransform>();
            go.transform.SetParent(parent.transform, false);
            return go;
        }
        Child(box, "Waiting").SetActive(false);
        var avatarLoading = Child(box, "AvatarLoading");
        Child(Child(avatarLoading, "AvatarLoadingTip"), "Text").AddComponent<UnityEngine.UI.Text>();
        Child(box, "WaitingTips").SetActive(false);
        var tooltip = Child(box, "Tooltip");
        tooltip.AddComponent<CanvasGroup>();
        var tip = Child(tooltip, "Text");
        var text = tip.AddComponent<UnityEngine.UI.Text>();
        tip.AddComponent<UnityEngine.UI.LayoutElement>();
        foreach (var (path, name) in new[] { ("Prefab/MsgBox/AdditionalTip", "AddtionalTip"), ("Prefab/MsgBox/SocketTips", "SocketTips") })
        {
            var go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path), box.transform);
            go.name = name;
            go.SetActive(false);
        }
        box.AddComponent<MsgBox>();
        box.SetActive(true);
        return text;
    }

    public void Dispose()
    {
        StandIn.Reset();
        Server.Dispose();
    }
}

/// <summary>Another account on the IM relay, talking to it straight with HttpClient.</summary>
public sealed class ImPeer
{
    private static readonly HttpClient Client = new HttpClient();
    private readonly string url;
    public readonly string Account;
    public readonly string Session;

    public ImPeer(TestApp app, StubServer.User u)
    {
        url = app.Server.HttpUrl.TrimEnd('/') + "/";
        Account = u.ImId;
        Session = (string)Post("im/login", new JObject { ["account"] = u.ImId, ["token"] = u.ImToken })["session"];
    }

    public JObject Post(string path, JObject body)
    {
        var content = new StringContent(body.ToString(), Encoding.UTF8, "application/json");
        var text = Client.PostAsync(url + path, content).Result.Content.ReadAsStringAsync().Result;
        return JObject.Parse(text);
    }

    public JArray Poll()
    {
        var text = Client.GetStringAsync(url + "im/poll?account=" + Account + "&session=" + Session).Result;
        return (JArray)JObject.Parse(text)["events"];
    }

    public JObject SendText(string to, string text)
    {
        return Post("im/send", new JObject
        {
            ["from"] = Account, ["to"] = to, ["sessionType"] = "p2p", ["type"] = "text",
            ["clientMsgId"] = Guid.NewGuid().ToString("N"), ["body"] = new JObject { ["text"] = text },
        });
    }
}

/// <summary>A raw socket player; frames are a 4-byte big-endian length and the payload. Send/Expect speak the old room server's JSON {type, data, extend}.</summary>
public sealed class RawPlayer : IDisposable
{
    private readonly TcpClient client;
    private readonly NetworkStream stream;
    private readonly string session;

    public RawPlayer(int port, string session)
    {
        this.session = session;
        client = new TcpClient("127.0.0.1", port);
        client.ReceiveTimeout = 5000;
        stream = client.GetStream();
    }

    public void Send(string type, object data, int gId, long roomId)
    {
        Write(Encoding.UTF8.GetBytes(new JObject
        {
            ["type"] = type,
            ["data"] = JToken.FromObject(data),
            ["extend"] = new JObject { ["gId"] = gId, ["roomId"] = roomId, ["jcnuserid"] = session },
        }.ToString(Newtonsoft.Json.Formatting.None)));
    }

    /// <summary>Reads messages until one of the type comes (others are skipped).</summary>
    public JObject Expect(string type)
    {
        while (true)
        {
            var msg = JObject.Parse(Encoding.UTF8.GetString(Read()));
            if (msg.Value<string>("type") == type) return msg;
        }
    }

    public void Write(byte[] payload)
    {
        var frame = new byte[4 + payload.Length];
        frame[0] = (byte)(payload.Length >> 24);
        frame[1] = (byte)(payload.Length >> 16);
        frame[2] = (byte)(payload.Length >> 8);
        frame[3] = (byte)payload.Length;
        Array.Copy(payload, 0, frame, 4, payload.Length);
        stream.Write(frame, 0, frame.Length);
    }

    public byte[] Read()
    {
        var head = ReadExact(4);
        return ReadExact((head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3]);
    }

    private byte[] ReadExact(int n)
    {
        var buf = new byte[n];
        for (int got = 0; got < n;)
        {
            int r = stream.Read(buf, got, n - got);
            if (r <= 0) throw new Exception("connection closed");
            got += r;
        }
        return buf;
    }

    public void Dispose() => client.Close();
}

/// <summary>What the panels pass to the model's data observable: a view that is never destroyed here.</summary>
public sealed class View : IViewState
{
    private readonly ViewStateReceiver receiver = new ViewStateReceiver();
    public ViewStateReceiver GetStateReceiver() => receiver;
}
