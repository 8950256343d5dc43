/*
 * Manages one game TCP connection and all HTTP requests for a Unity client. Hand creates a
 * TCPObject and registers it with the SocketThread component. Send stamps every outgoing TCP
 * header with the current groupId. RecvMsg queues incoming messages, and FixedUpdate hands them to
 * HandOutGate one per step while also driving a ping/pong heartbeat whose timeout drops the
 * socket. Disconnects, or focus returning while gameId is positive, start a reconnection coroutine
 * that gives up once more than five attempts are counted. HTTP requests go to a resolved IP unless
 * a proxy is configured, carry the original domain as Host, and are mapped to a JSON payload plus
 * an integer code; ShutDownGameServer must run when a game ends so pending sends drain and state
 * resets before the next Hand.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using Google.Protobuf;
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using BestHTTP;
using LitJson;

/// <summary>
/// 网络连接管理器,专门处理HTTP和TCP连接，客户端至队友之间的通信不管服务器类型如何，均使用TCP通信（游戏为C#游戏服，或lua房间服）
/// 客户端至管理器时（如手机客户端至ios内包服，调用大厅功能，或者客户端登陆至大厅等功能时）均使用HTTP协议，使用HTTP协议时也可加入TCP通道，
/// 使用lua 通知服务器进行推送，例如游戏开始时由TCP进行推送，
/// 客户端内部的各个页面已经通过各个manager实现通信，管理页面之间的消息传送
/// </summary>
/// 
[RequireComponent(typeof(SocketThread))]
public class NetMain : MonoSingleton<NetMain>
{
    /// <summary>
    /// Serializes OnDisconnected's check-and-start of the reconnection coroutine; no other member
    /// takes this lock.
    /// </summary>
    private readonly object locker = new object();
    /// <summary>
    /// Incoming TCP messages wait here between RecvMsg and FixedUpdate; the concurrent queue lets
    /// RecvMsg enqueue while FixedUpdate dequeues, and BackToFocus drains it to discard stale
    /// messages.
    /// </summary>
    private ConcurrentQueue<BaseMsg> recvMsg = new ConcurrentQueue<BaseMsg>();
    private HandOutGate handOut;
    private float HeartbeatInterval = 0.2f;//发送心跳的间隔时间
    private float HeartFailTime = 10;//发送心跳到收到回应的间隔 超时机制
    /// <summary>
    /// -1 means the pong timer is off; a PONG sets it to 0, after which SocketUpdate adds
    /// fixedDeltaTime each step until the next PONG resets it. It returns to -1 whenever the socket
    /// is dropped or cleared, so a stale count cannot trigger another timeout.
    /// </summary>
    private float HeartPongTime = -1;//收到心跳回应 Time.fixedDeltaTime
    /// <summary>
    /// Seconds accumulated since the last PING; reset to 0 each time one is sent.
    /// </summary>
    private float HeartbeatTime;
    private TCPObject _TCPObject;

    public event Action ReconnectionEvent;//重连成功回调
    public bool isClosing { get; private set; }


    /// <summary>
    /// Proxy settings are read from PlayerPrefs on every access, so a changed value applies to the
    /// next request; HasProxy depends only on the IP being non-empty.
    /// </summary>
    private string ProxyIp { get { return PlayerPrefs.GetString("proxy_ip"); } }
    private string ProxyPort { get { return PlayerPrefs.GetString("proxy_port"); } }
    private bool HasProxy { get { return !string.IsNullOrEmpty(ProxyIp); } }


    /// <summary>
    /// Looked up on each access; RequireComponent on the class keeps a SocketThread on the same
    /// GameObject.
    /// </summary>
    private SocketThread socketThread { get { return gameObject.GetComponent<SocketThread>(); } }
    void Start()
    {
        handOut = Singleton<HandOutGate>.Instance;
    }

    /// <summary>
    /// 心跳机制主逻辑
    /// </summary>
    void SocketUpdate()
    {
        // Example: with a fixed step of 0.02 s, ten steps reach the 0.2 s interval, so a PING goes
        // out every tenth FixedUpdate.
        HeartbeatTime += Time.fixedDeltaTime;
        if (HeartbeatTime >= HeartbeatInterval)
        {
            HeartbeatTime = 0;
            Instance.Send(WSMsgFactory.NetMsg(NewTcpMsgType.PING, "{}"));
        }
        if (HeartPongTime >= 0)
            HeartPongTime += Time.fixedDeltaTime;

        // After 10 s without a new PONG the socket is removed from the socket thread, but only
        // while connected and not already reconnecting; resetting to -1 stops the check from
        // firing again on every step.
        if (HeartPongTime >= HeartFailTime)//超时判定掉线
        {
            if (GameServer != null && GameServer.IsConnected && !isReconnection)
            {
                NorrovelDebug.InfoBlue("---超时,自动断开---");
                socketThread.RemoveSocket(GameServer);
                HeartPongTime = -1;
            }
        }
    }

    /// <summary>
    /// 主游戏服务器
    /// </summary>
    public TCPObject GameServer
    {
        get { return _TCPObject; }
        set { _TCPObject = value; }
    }

    /// <summary>
    /// 连接游戏服务器并进行握手
    /// </summary>
    /// <param name="handOk">握手成功的回调</param>
    /// <param name="handFaild">握手失败的回调</param>
    public void Hand(System.Action handOk = null, System.Action<string> handFaild = null)
    {
        try
        {

            // Only an absent or idle connection is acted on: when GameServer is connected or
            // connecting, neither callback runs. The recursive call after clearing GameServer
            // always takes the creation branch, so it recurses once.
            if (GameServer == null)
            {
                GameServer = new TCPObject(this);
                socketThread.AddSocket(GameServer);
                // HandSuccessCallback rides along with the caller's handOk so a successful
                // handshake also sets isHandOk, which OnDisconnected requires before it will
                // reconnect.
                GameServer.ConnectServer(handFaild, new Action[] { handOk, HandSuccessCallback });
            }
            else if (!(GameServer.IsConnected || GameServer.IsConnecting))
            {
                socketThread.RemoveSocket(GameServer);
                GameServer = null;
                Hand(handOk, handFaild);
            }
        }
        catch (Exception e)
        {
            // Exceptions from creating or connecting are reported through handFaild as text rather
            // than thrown; with no handFaild they go unreported.
            handFaild?.Invoke(e.ToString());
        }
    }

    private void HandSuccessCallback()
    {
        // isHandOk arms automatic reconnection; clearing isReconnection lets the heartbeat timeout
        // act again and allows a later coroutine to start.
        isHandOk = true;
        isReconnection = false;
    }

    /// <summary>
    /// 游戏发送,发送的json数据会在TCPObject中把头部的json数据替换为换行，服务器收到一个数据包之后用json解析器可得一个完整的jsonObject（头部以及内容）
    /// </summary>
    /// <param name="msg">要发送的消息</param>
    public void Send(BaseMsg msg)
    {
        // While ShutDownGameServer is draining, new messages are dropped so only those already
        // queued get sent.
        if (isClosing)
        {
            return;
        }
        if (GameServer != null)
        {
            // Locking the connection object keeps concurrent callers' header rewrite and send from
            // interleaving. Example: a header {"a":1} becomes {"a":1,"groupId":<current groupId>}
            // before sending; a null header is sent unchanged.
            lock (GameServer)
            {
                if (msg.header != null)
                {
                    var json = JsonMapper.ToObject(msg.header);
                    json["groupId"] = Singleton<BaseModel>.Instance.groupId;
                    msg.header = json.ToJson();
                }
                GameServer.Send(msg);
            }
        }
    }
    /// <summary>
    /// domain转成Id返回， Ip地址转换
    /// </summary>
    /// <param name="uri"></param>
    private void DomainToIp(string uri, out string oldDomain, out string ipUri, bool useLocalApi = false)
    {
        // oldDomain is always the URI host and ipUri starts as the input, so a failed or skipped
        // lookup leaves the request aimed at the original domain. useLocalApi uses the system
        // resolver; otherwise the platform lookup runs unless selfInfo disables it.
        var tmp = new Uri(uri);
        oldDomain = tmp.Host;
        ipUri = uri;
        if (useLocalApi)
        {
            try
            {
                var ips = System.Net.Dns.GetHostAddresses(oldDomain);//获取域名下的ip
                foreach (var ip in ips)
                {
                    if (ip != null)
                    {
                        // Only the first occurrence, normally the host, is swapped, so a repeat of
                        // the domain later in the path or query stays as written.
                        ipUri = uri.ReplaceFirst(oldDomain, "" + ip.ToString());//只替换第一次出现的域名
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                ipUri = uri;
                NorrovelDebug.WarningRed("Dns.GetHostAddresses " + e.Message);
            }
        }
        else if (Singleton<BaseModel>.Instance.selfInfo == null || Singleton<BaseModel>.Instance.selfInfo.banHttpDNS == false)
        {
            //运营商域名解析ip
            string httpIp = UnityCallOtherPlatform.QueryIp(oldDomain);
            // This runs before selfInfo is loaded or when banHttpDNS is false; with banHttpDNS
            // true, ipUri stays the input uri.
            ipUri = uri.ReplaceFirst(oldDomain, httpIp);
        }
    }
    /// <summary>
    /// Http协议发送消息入口，可根据需求进行修改
    /// Php通信格式：
    /// Jason Format
    /// {"header":{}, "data":{}, "timestamp":0, "tokenId":"string"}
    /// </summary>
    /// <param name="msg">数据data区，格式为Json</param>
    /// <param name="uri">URL</param>
    /// <param name="cb">回调，data区，error区</param>
    /// <param name="methodType">http协议的方法,默认为post</param>
    /// <param name="isAsync">是否异步</param>
    /// <param name="seconds">超时时间</param>
    public void Send(string msg, string uri, Action<JsonData, int> cb = null,
    HTTPMethods methodType = HTTPMethods.Post, bool isAsync = true, int seconds = 20)
    {
        // The argument order flips here: this overload takes msg then uri, the one it calls takes
        // uri then msg. Every response goes through ParseResponse, so callers get the data area
        // and an integer code.
        Send(uri, msg,
            (request, response) => ParseResponse(request, response, uri, cb),
            false, seconds, methodType, isAsync);
    }

    public void Send(string uri, string msg, OnRequestFinishedDelegate callback
        , bool isKeepAlive = false, int seconds = 20,
         HTTPMethods methodType = HTTPMethods.Post, bool isAsync = true)
    {
        if (isAsync)
        {
            // DNS resolution runs off the main thread, then the request itself is built and sent
            // back on the main thread through Loom.
            Loom.RunAsync(() =>
            {
                DomainToIp(uri, out string domain, out string ipUri);
                Loom.QueueOnMainThread((param) =>
                {
                    // With a proxy configured the original URL is kept for the proxy to resolve;
                    // otherwise the resolved IP URL is used, with the domain still sent as the
                    // Host header.
                    Send(HasProxy ? uri : ipUri, domain, msg, callback,
                         false, seconds, methodType);
                }, null);
            });
        }
        else
        {
            // in game,domain不一定能解析失败。无缓存情况下，同步方法等待时间过长.goto try catch。
            DomainToIp(uri, out string domain, out string ipUri, useLocalApi: true);
            Send(HasProxy ? uri : ipUri, domain, msg, callback,
                 false, seconds, methodType);
        }
    }

    //代理优先
    private void Send(string uri, string domain, string msg, OnRequestFinishedDelegate callback
        , bool isKeepAlive = false, int seconds = 20, HTTPMethods methodType = HTTPMethods.Post)
    {
        Uri url = new Uri(uri);
        // The Host header carries the original domain, so the request still names its site even
        // when the URL holds an IP address.
        HTTPRequest request = new HTTPRequest(url, methodType, isKeepAlive, callback);
        request.Timeout = TimeSpan.FromSeconds(seconds);
        request.AddHeader("User-Agent", UnityCallOtherPlatform.getUserAgent());
        request.AddHeader("Host", domain);
        AddProxy(request);
        // HttpHead wraps the message with the common header fields, and the result becomes the
        // UTF-8 request body.
        var head = Singleton<HttpHead>.Instance.AddCommonHeader(msg);
        Debug.Log("REQ: " + url + "\r\n" + url.Host + "\r\n" + head);
        request.RawData = Encoding.UTF8.GetBytes(head);
        request.Send();
    }
    /// <summary>
    /// 解析服务器返回的http请求，与服务器格式匹配
    /// </summary>
    /// <param name="uri">自动打log信息中显示发送的url</param>
    /// <param name="cb">允许发送人处理返回的消息</param>
    private void ParseResponse(HTTPRequest req, HTTPResponse res, string uri, Action<JsonData, int> cb)
    {
        // Codes passed to cb: 0 with the data area when bizStatus is 0; a nonzero bizStatus with
        // the whole response JSON; NullErrorCode, ServerErrorCode, ClientErrorCode or -1 with null
        // data; PhyErrorCode when NetPhyTip rejects the request.
        if (HttpUtils.NetPhyTip(req))//Http连接成功才进行数据解析
        {
            if (res == null)
            {
                MessageBoxExtension.ShowTip("Response为空，请求失败", 30, 3);
                Debug.LogError("[HTTP Response为空 ]  请求地址是：" + uri);
                cb?.Invoke(null, HttpUtils.NullErrorCode);
            }
            else
            {
                if (res.IsSuccess)//服务器成功响应的，服务器无异常情况下，StatusCode为200
                {
                    var str = res.DataAsText;
                    NorrovelDebug.InfoGreen("RESP:" + uri + " " + str);
                    var head = new HttpUtils.HttpFormatHead(JsonMapper.ToObject(str));//服务器返回json匹配
                    if (head.bizStatus == 0)
                    {
                        cb?.Invoke(head.data, 0);
                    }
                    else//错误码详细则可以分类处理
                    {
                        Debug.Log("~~~服务器返回错误码~~~：" + head.bizStatus + ": " + head.bizMessage);
                        cb?.Invoke(head.ToJson(), head.bizStatus);
                    }
                }
                else
                {
                    // Example: 503 maps to ServerErrorCode, 404 to ClientErrorCode, and a
                    // non-success status below 400 falls through to -1.
                    if (res.StatusCode >= 500)
                    {
                        Debug.LogError("[HTTP 服务器异常 ]  错误码是: " + res.StatusCode + ",请求地址是：" + uri);
                        MessageBoxExtension.ShowTip("服务器出现异常或者重启中……", 30, 3);
                        cb?.Invoke(null, HttpUtils.ServerErrorCode);//服务器异常
                    }
                    else if (res.StatusCode >= 400)
                    {
                        Debug.LogError("[HTTP 客户端异常 ]  错误码是: " + res.StatusCode + ",请求地址是：" + uri);
                        MessageBoxExtension.ShowTip("网络请求出现异常", 30, 3);
                        cb?.Invoke(null, HttpUtils.ClientErrorCode);//客户端问题
                    }
                    else
                    {
                        MessageBoxExtension.ShowTip("网络请求失败", 30, 3);
                        cb?.Invoke(null, -1);
                    }
                }
                res.Dispose();
            }
            HTTPRequestStates state = HTTPRequestStates.Finished;//已完成
            if (req != null)
                state = req.State;
            // States ordered before Finished are treated as still open; a null request counts as
            // finished and is not aborted.
            if (state < HTTPRequestStates.Finished)
            {
                req.Abort();//连接未终止，则此时强行断开，防止MessageBox被卡在ShowLoading中
            }
        }
        else
        {
            cb?.Invoke(null, HttpUtils.PhyErrorCode);//网络连接失败
        }
    }
    private void AddProxy(HTTPRequest request)
    {
        string port = ProxyPort;
        string ip = ProxyIp;
        if (HasProxy)
        {
            // An IP without a port falls back to port 8888, and the proxy is always reached over
            // plain http.
            if (port.IsNullOrEmpty())
            {
                port = "8888";
            }
            request.Proxy = new HTTPProxy(new Uri("http://" + ip + ":" + port));
        }
    }

    /// <summary>
    /// 接受tcp套接字的方法通过委托写入主线程并通过队列中出队的形式传递
    /// </summary>
    /// <param name="msg"></param>
    public void RecvMsg(BaseMsg msg)
    {
        // The PONG is recorded before the closing check, so heartbeat timing keeps updating during
        // shutdown; outside shutdown PONGs are also queued like any other message.
        if (msg.newType == NewTcpMsgType.PONG)
        {
            HeartPongTime = 0;//处理
        }
        if (isClosing)
        {
            return;
        }
        recvMsg?.Enqueue(msg);
    }

    /// <summary>
    /// Counts reconnection attempts for the on-screen tip; ReconnectionTimes gives up once the
    /// count exceeds _reconnetCount.
    /// </summary>
    private int _reconnetTimes = 0;
    private const int _reconnetCount = 5;
    /// <summary>
    /// isReconnection marks a running Reconnection coroutine; isHandOk marks a completed handshake
    /// since the last disconnect.
    /// </summary>
    bool isReconnection = false;
    bool isHandOk = false;

    public void OnDisconnected()//网络丢失时自动调用
    {
        Debug.Log("<color=red>网络停止</color>");
        // Each disconnect restarts the attempt count. Reconnection starts only while gameId is
        // positive, the component is active and a handshake succeeded; clearing isHandOk and
        // checking isReconnection keep repeated disconnect calls from starting more than one
        // coroutine.
        _reconnetTimes = 0;
        // While the app is paused or unfocused nothing starts here; OnApplicationFocus starts
        // reconnection when focus returns.
        if (ApplicationPause) return;
        lock (locker)
        {
            if (Singleton<BaseModel>.Instance.gameId > 0)//在游戏中的才进行重连
            {
                if (isActiveAndEnabled && isHandOk)
                {
                    isHandOk = false;
                    if (!isReconnection)
                    {
                        isReconnection = true;
                        reconnectionCoroutine = StartCoroutine(Reconnection());
                    }
                }
            }
        }
    }

    private void FixedUpdate()
    {
        // Nothing runs while gameId is zero or below, and the heartbeat runs only when it is at
        // least 8.
        var gid = Singleton<BaseModel>.Instance.gameId;
        
        if (gid <= 0)
        {
            return;
        }
        if (gid >= 8)
        {
            SocketUpdate();
        }

        if (recvMsg == null || recvMsg.IsEmpty)
        {
            return;
        }
        // Only one message reaches HandOutGate per fixed step, so a backlog of five messages takes
        // five steps to clear.
        if (!recvMsg.TryDequeue(out var msg)) return;
        if (msg == null) return;
        handOut.CallbackHandle(msg);
    }


    private WaitForSeconds _waitForSeconds = new WaitForSeconds(1);
    private UnityEngine.Coroutine reconnectionCoroutine;
    /// <summary>
    /// Each pass either waits or makes one attempt. With no network it counts an attempt and waits
    /// 3 s; while connecting it waits 1 s; otherwise it drops the old socket and calls Hand again,
    /// counting an attempt. ReconnectionTimes stops this coroutine once the count passes five.
    /// </summary>
    IEnumerator Reconnection()
    {
        Debug.Log("<color=red>网络状况差，正在尝试重连</color>");
        // Turns off the heartbeat timeout so it cannot remove the socket being re-established.
        HeartPongTime = -1;
        while (true)
        {
            if (!Util.NewAvailable)//网络不可用时暂时退出
            {
                ReconnectionTimes();
                yield return new WaitForSeconds(3);
                continue;
            }
            if (GameServer.IsConnected)
            {
                break;
            }
            if (GameServer.IsConnecting)
            {
                yield return _waitForSeconds;
                continue;
            }
            socketThread.RemoveSocket(GameServer);
            GameServer = null;
            Exception exception = null;
            try
            {
                Debug.Log("正在重连……");
                ReconnectionTimes();
                // The empty failure callback keeps Hand's errors from surfacing; whether the new
                // connection came up is checked below and on the next pass.
                Hand(null, (str) => { });//重新连接
            }
            catch (Exception e)
            {
                Debug.Log("~~~~~~~~~~" + e);
                exception = e;
            }
            if (exception != null)
            {
                yield return _waitForSeconds;
                continue;
            }
            if (GameServer != null && GameServer.IsConnected)
            {
                break;
            }
            else
            {
                yield return _waitForSeconds;
            }
        }
        // Reaching here means GameServer is connected. Flags and the count reset, BackToFocus with
        // no messages discards everything received before the reconnect, and subscribers are
        // notified.
        isReconnection = false;
        reconnectionCoroutine = null;
        _reconnetTimes = 0;
        BackToFocus();//发送编辑缓存的消息IP替换等
        Debug.Log("重新连接成功");
        MessageBoxExtension.ShowSocketTips(this, SocketTipType.ReconnectSucc, null);
        ReconnectionEvent?.Invoke();
    }
    private void ReconnectionTimes()//重连次数更新,达到次数后停止重连
    {
        _reconnetTimes++;
        Debug.Log("正在重连……" + _reconnetTimes + "次");
        MessageBoxExtension.ShowSocketTips(this, SocketTipType.Reconnecting, new SocketTipsData()
        {
            reconnetTimes = _reconnetTimes,
            reconnetCount = _reconnetCount
        });
        // Example: calls 1 to 5 show the reconnecting tip as n of 5; the sixth shows the failure
        // tip, stops the coroutine and raises GameNetDisconnect.
        if (_reconnetTimes > _reconnetCount)
        {
            MessageBoxExtension.ShowSocketTips(this, SocketTipType.ReconnectFail, null);
            StopCoroutine(reconnectionCoroutine);
            _reconnetTimes = 0;
            MsgMgr.SendMessage(UIEventID.GameNetDisconnect);
        }
    }
    private bool ApplicationPause = false;
    private void OnApplicationFocus(bool hasFocus)//网络临时中断，会重置 socket 的 获取机型 信息。
    {
        // ApplicationPause mirrors lost focus, so OnDisconnected ignores drops while the app is
        // unfocused.
        ApplicationPause = !hasFocus;
        if (hasFocus)
        {
            if (Singleton<BaseModel>.Instance.gameId > 0)//在游戏中的才进行重连
            {
                // Any running reconnection is stopped first, so at most one coroutine continues
                // after focus returns.
                if (reconnectionCoroutine != null)//挂后台网络会停止，会临时触发onConnect 导致 acPaused延迟重置，此时游戏已经连接上了。
                {
                    StopCoroutine(reconnectionCoroutine);
                }
                if (GameServer != null && !GameServer.IsConnected)//只挂后台不重新连接了，不会触发onconnect和 OnApplicationPause的事件。
                {
                    isReconnection = true;
                    reconnectionCoroutine = StartCoroutine(Reconnection());
                }
            }
        }
    }
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == true)
        {
            // A connected socket is removed and the heartbeat timer turned off; with
            // ApplicationPause set, OnDisconnected returns early, leaving reconnection to
            // OnApplicationFocus.
            ApplicationPause = true;
            if (GameServer != null && GameServer.IsConnected)
            {
                socketThread.RemoveSocket(GameServer);
                HeartPongTime = -1;
            }
        }
    }


    /// <summary>
    /// 清掉消息缓存，并发送传入的消息
    /// </summary>
    public void BackToFocus(params BaseMsg[] someMsg)
    {
        // Does nothing unless connected. Queued incoming messages are logged and discarded rather
        // than dispatched, then the given messages go through Send, which still adds groupId.
        if (GameServer != null && GameServer.IsConnected)
        {
            if (recvMsg != null && !recvMsg.IsEmpty)
            {
                while (recvMsg.TryDequeue(out var msg))
                {
                    if (msg != null)
                        UnityEngine.Debug.Log(msg.ToString());
                }
            }
            foreach (var msg in someMsg)
            {
                Send(msg);
            }
        }
    }
    /// <summary>
    /// 关闭游戏后,应该调用此方法，进行与服务器再次连接时的数据初始化
    /// </summary>
    public void ShutDownGameServer()
    {
        // Game data is cleared on every call, but isClosing lets only one WaitForClear run at a
        // time.
        Singleton<BaseModel>.Instance.ClearGameData();
        if (!isClosing)
        {
            isClosing = true;
            StartCoroutine(WaitForClear());
        }
    }

    IEnumerator WaitForClear()
    {
        if (GameServer != null && GameServer.IsConnected)
        {
            // Waits frame by frame until the connection's send queue is empty, then 0.1 s more, so
            // queued messages get a chance to go out before the Dispose below.
            while (GameServer.SendQueueCount > 0)//发送消息队列 跳出循环
            {
                yield return null;
            }
            yield return new WaitForSeconds(0.1f);
        }
        // From here the connection state returns to its initial values, so the next Hand builds a
        // fresh TCPObject; ReconnectionEvent subscribers are dropped too.
        isClosing = false;
        if (GameServer != null)
        {
            GameServer.Dispose();         
            socketThread.RemoveSocket(GameServer);

        }
        GameServer = null;
        ReconnectionEvent = null;
        isHandOk = false;
        HeartPongTime = -1;
        UnityEngine.Debug.Log("GameServer 清除");
        UnityEngine.Debug.Log("<color=yellow>~~~~~~~~~~~~~~断开TCP~~~~~~~~~~~~~</color>");
        // A reconnection still running at shutdown is stopped, and the closing tip is shown.
        if (reconnectionCoroutine != null)
        {
            MessageBoxExtension.ShowSocketTips(this, SocketTipType.CloseTips, null);
            StopCoroutine(reconnectionCoroutine);
            reconnectionCoroutine = null;
        }
    }


    private void OnDestroy()
    {//结束应用程序时,抛弃网络信息
        UnityEngine.Debug.Log("网络连接断开");
        socketThread.ShutDown();
    }
    /// <summary>
    /// 上传文件
    /// </summary>
    /// <param name="fields">表单</param>
    /// <param name="fileLists">文件列表</param>
    /// <param name="uri">请求地址</param>
    /// <param name="cb">回调委托</param>
    /// <param name="methodType">请求方法</param>
    /// <param name="isAsync">是否异步处理</param>
    /// <param name="seconds">http连接超时</param>
    public void SendWithImage(Dictionary<string, string> fields, List<UploadFileInfo> fileLists, string uri, Action<JsonData, int> cb = null,
        HTTPMethods methodType = HTTPMethods.Post, bool isAsync = true, int seconds = 20)
    {
        // Same response handling as the JSON Send: ParseResponse turns the upload result into data
        // and a code.
        SendWithImage(fields, fileLists, uri,
            (request, response) => ParseResponse(request, response, uri, cb),
            false, seconds, methodType, isAsync);
    }
    /// <summary>
    /// http上传文件
    /// </summary>
    /// <param name="fields">表单</param>
    /// <param name="fileLists">上传列表</param>
    /// <param name="uri">Url地址</param>
    /// <param name="callback">回调内容</param>
    /// <param name="isKeepAlive">是否长连接</param>
    /// <param name="seconds">超时时间</param>
    /// <param name="methodType">请求方式</param>
    /// <param name="isAsync">异步处理线程创建</param>
    public void SendWithImage(Dictionary<string, string> fields, List<UploadFileInfo> fileLists, string uri, OnRequestFinishedDelegate callback
        , bool isKeepAlive = false, int seconds = 20, HTTPMethods methodType = HTTPMethods.Post, bool isAsync = true)
    {
        if (isAsync)
        {
            // Resolution follows the same proxy and Host rules as Send, with DNS off the main
            // thread and the request sent on it.
            Loom.RunAsync(() =>
            {
                DomainToIp(uri, out string domain, out string ipUri);
                Loom.QueueOnMainThread((param) =>
                {
                    SendWithImage(fields, fileLists, HasProxy ? uri : ipUri, domain, (request, response) => callback(request, response), false, seconds, methodType);
                }, null);
            });
        }
        else
        {
            DomainToIp(uri, out string domain, out string ipUri,true);
            SendWithImage(fields, fileLists, HasProxy ? uri : ipUri, domain, (request, response) => callback(request, response), false, seconds, methodType);
        }
    }
    private void SendWithImage(Dictionary<string, string> fields, List<UploadFileInfo> fileLists, string uri, string domain, OnRequestFinishedDelegate callback
        , bool isKeepAlive = false, int seconds = 20, HTTPMethods methodType = HTTPMethods.Post)
    {
        Uri url = new Uri(uri);
        HTTPRequest request = new HTTPRequest(url, methodType, callback);
        // The timeout grows with the file count: with the default 20 s and two files it is 20 + 2
        // × 20 = 60 s.
        request.Timeout = TimeSpan.FromSeconds(seconds + (fileLists?.Count * 20 ?? null) ?? 0);//默认20秒超时，每个文件超时20秒
        request.AddHeader("User-Agent", UnityCallOtherPlatform.getUserAgent());
        request.AddHeader("Host", domain);
        AddProxy(request);
        Debug.Log("REQ: " + url + "\r\n" + url.Host);
        foreach (var field in fields)
        {
            request.AddField(field.Key, field.Value);
            Debug.Log("Field: " + field.Key + ":" + field.Value);
        }
        // The common header is sent as a clientEnv form field here, instead of wrapping a JSON
        // body as Send does.
        request.AddField("clientEnv", Singleton<HttpHead>.Instance.GetCommonHeaderJson());
        foreach (var fileInfo in fileLists)
        {
            // Only entries marked Available are read from disk and attached, each whole file
            // loaded into memory under its field name, file name and MIME type.
            if (fileInfo.Available)
            {
                var data = System.IO.File.ReadAllBytes(fileInfo.Path);
                request.AddBinaryData(fileInfo.FieldName, data, fileInfo.FileName, fileInfo.MineTypeString);
                Debug.Log("Field: " + fileInfo.FieldName + " " + fileInfo.Path);
            }
        }
        request.AddHeader("Norrovel-Content-Type", "file");//指定http传输为上传文件时使用，文件全部会以二进制流传输
        request.Send();
    }
}
