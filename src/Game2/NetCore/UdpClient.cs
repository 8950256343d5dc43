/*
 * Runs a KCP session on its own thread: it connects, then loops updating the session, sending
 * queued and ping messages, and reading incoming data until _running is zero or an error occurs.
 * SendRawData encodes outgoing RawData with EncodeRawHandler and queues it on RawSendHandler,
 * which the loop drains. Incoming messages are copied out of a shared buffer, run through
 * DecodeRawHandler, and passed to NetClientListener by the chained RawReceiveHandler. Start, Run
 * and Stop share the _running flag, and _pingStartTime holds the deadline by which a reply to the
 * last ping must arrive.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using Game2.NetCore.Handler;
using Game2.NetCore.Interface;
using KcpProject;
using UnityEngine;
using UnityEngine.Networking;

namespace Game2.NetCore
{
    public class UdpClient
    {
        private const string Host = "127.0.0.1";
        private const int Port = 12345;
        /// <summary>
        /// This buffer is reused for every incoming message, so each one is copied out before it is
        /// decoded.
        /// </summary>
        private readonly byte[] _dataBuffer = new byte[4096];
        private readonly DecodeRawHandler _decodeRawHandler = new DecodeRawHandler();

        private readonly bool _isDebug;
        private UDPSession _udpSession;

        private RawSendHandler _sendFrameHandler;

        private RawReceiveHandler _rawReceiveHandler;
        private RawHandleChain _rawHandler;

        private int _running;

        private long _pingStartTime;

        private INetClientListener _netClientListener;
        public INetClientListener NetClientListener
        {
            get
            {
                return _netClientListener;
            }
            set
            {
                _netClientListener = value;
            }
        }

        /// <param name="connectListener"></param>
        public UdpClient(INetClientListener connectListener = null)
        {
            NetClientListener = connectListener;
        }

        public void Start()
        {
            // Swapping 1 for 1 changes nothing, so this only reads the flag and reports a running
            // loop instead of starting a second thread.
            if (Interlocked.CompareExchange(ref _running, 1, 1) == 1)
            {
                NetClientListener?.OnError(UdpError.Connect, "已经存在网络实例x.");
                Debug.LogWarning("已经存在网络实例x");
                return;
            }
            var thread = new Thread(Run);
            thread.Start();
        }

        public void Stop()
        {
            // The loop checks this flag once per pass, so it exits after the current iteration
            // rather than at once.
            Interlocked.Exchange(ref _running, 0);
            _sendFrameHandler?.Release();
            _rawReceiveHandler?.Release();
        }

        /// <summary>
        /// Returns false until Run has connected and created the handlers. The encoder fills
        /// rawData.fullData before the message is queued, and the send loop transmits it later.
        /// </summary>
        public bool SendRawData(RawData rawData)
        {
            if (_rawHandler == null || _sendFrameHandler == null)
            {
                return false;
            }

            _rawHandler.HandleMessage(ref rawData);
            _sendFrameHandler.AddMsg(rawData);
            return true;
        }

        private void Run()
        {
            // Claims the flag atomically, so only the thread that moves it from 0 to 1 goes on to
            // connect.
            if (Interlocked.CompareExchange(ref _running, 1, 0) == 1)
            {
                NetClientListener?.OnError(UdpError.Connect, "已经存在网络实例.");
                Debug.LogWarning("该KCP会话已经被创建");
                return;
            }

            _udpSession = new UDPSession();
            try
            {
                if (_isDebug)
                {
                    _udpSession.Connect(Host, Port);
                }
                else
                {
                    if (AppConfig.IS_TEST_ENVIRONMENT)
                    {
                        _udpSession.Connect(AppConfig.Game2Ip, AppConfig.Game2Port);
                    }
                    else
                    {
                        string ip = UnityCallOtherPlatform.QueryIp(AppConfig.Game2UrlHost);
                        NorrovelDebug.InfoPurple("获取到了新游戏ip=" + ip);
                        // The resolved address replaces Game2Ip only when it differs from the host
                        // name; otherwise the Game2Ip already configured is used.
                        if (!ip.Equals(AppConfig.Game2UrlHost))
                        {
                            AppConfig.Game2Ip = ip;
                        }
                        _udpSession.Connect(AppConfig.Game2Ip, AppConfig.Game2Port);
                    }
                }
            }
            catch (SocketException e)
            {
                _udpSession = null;
                NetClientListener?.OnError(UdpError.Connect, "connect error.");
                Debug.LogError(e);
                return;
            }

            NetClientListener?.OnStart();

            _sendFrameHandler = new RawSendHandler(_udpSession);
            _rawReceiveHandler = new RawReceiveHandler();
            _decodeRawHandler.NextReceiveRawChain = _rawReceiveHandler;
            _rawHandler = new EncodeRawHandler();
            _pingStartTime = 0;

            while (Interlocked.CompareExchange(ref _running, 0, 0) != 0)
            {
                _udpSession.Update();

                var time = _sendFrameHandler.HandlePingMessage(_rawHandler);
                if (time > 0)
                {
                    // A ping sent at time 10000 sets the deadline to 14000. If no pong arrives
                    // before then, the branch below ends the loop.
                    _pingStartTime = time + 5000 - 1000; //5秒没有收到数据表示网络超时
                }
                else if (_pingStartTime > 0 && _pingStartTime - RawSendHandler.GetMillisecond() <= 0)
                {
                    NetClientListener?.OnError(UdpError.Internal, "Server Internal Error.");
                    Debug.LogError("Server Internal Error.");
                    break;
                }

                // A negative result from the send queue ends the loop, and the session is then
                // closed below.
                if (_sendFrameHandler.HandleMessage() < 0)
                {
                    NetClientListener?.OnError(UdpError.Send, "Send Message failed.");
                    break;
                }

                var received = _udpSession.Recv2();
                if (received == 0)
                {
                    // Nothing arrived, so wait and skip buffer draining for this pass.
                    Thread.Sleep(30);
                    continue;
                }

                if (received < 0)
                {
                    Debug.Log("Receive Message failed.");
                    NetClientListener?.OnError(UdpError.Receive, "Receive Message failed.");
                    break;
                }

                int length;
                // Pulls every complete message the session holds into _dataBuffer until it reports
                // a zero length.
                while ((length = _udpSession.HandleBuffer(_dataBuffer, 0, _dataBuffer.Length)) != 0)
                {
                    var data = new byte[length];
                    Buffer.BlockCopy(_dataBuffer, 0, data, 0, length);
                    var rawData = new RawData { fullData = data };
                    _decodeRawHandler.HandleMessage(ref rawData, NetClientListener);
                    if (rawData.IsPong)
                    {
                        // A pong moves the deadline out to long.MaxValue, so no timeout fires
                        // until the next ping sets a new one.
                        _pingStartTime = long.MaxValue;
                    }
                }

                Thread.Sleep(30);
            }

            // Every exit from the loop, including the error breaks, closes the session and reports
            // OnClosed.
            _pingStartTime = 0;
            _udpSession?.Close();
            _udpSession = null;
            NetClientListener?.OnClosed();
            Debug.Log("UDPClient Close");
        }
    }
}
