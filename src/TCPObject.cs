/*
 * Wraps one TcpConnection for the game socket. It connects, frames and sends queued messages, and
 * turns received bytes into BaseMsg objects for NetMain. Send only adds to a queue; SocketThread's
 * loop calls OnSend and OnReceive, which handle one message and one length-prefixed packet per
 * call. Unpack hands each complete packet to the connection's ReceiveEvent. HandleReceiveData,
 * subscribed to the connection's OnReceive, parses data in one of two formats chosen by the
 * current gameId: JSON below 8, a binary header-plus-body layout from 8 up. A ping in either
 * format is answered with a pong and does not reach NetMain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using HiSocket;
using UnityEngine;

/// <summary>
/// TCP对象
/// </summary>
public class TCPObject : IPackage
{
    /// <summary>
    /// 连接对象
    /// </summary>
    private TcpConnection tcpConnection;
    /// <summary>
    /// 连接中
    /// </summary>
    public bool IsConnecting
    {
        // False until ConnectServer has created the connection.
        get
        {
            if (tcpConnection == null)
            {
                return false;
            }

            return tcpConnection.isConnecting;
        }

    }


    /// <summary>
    /// Set to the connection's receive buffer in ConnectServer; OnReceive unpacks from it.
    /// </summary>
    private IByteArray receiveMsg;

    private NetMain netMain;

    /// <summary>
    /// 发送消息队列
    /// </summary>
    private Queue<BaseMsg> sendMsgQueue = new Queue<BaseMsg>();

    /// <summary>
    /// 发送消息队列
    /// </summary>
    public int SendQueueCount
    {
        get
        {
            return this.sendMsgQueue.Count;
        }
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    public TCPObject(NetMain _netMain)
    {
        netMain = _netMain;
    }

    /// <summary>
    /// 连接游戏
    /// </summary>
    public void ConnectServer(Action<string> handFailed, params Action[] handOk)
    {
        // Each call builds a new TcpConnection and subscribes every handler before any connect
        // attempt.
        try
        {
            tcpConnection = new TcpConnection(this);

            foreach (var action in handOk)
            {
                tcpConnection.OnConnected += action;
            }

            tcpConnection.OnConnectedFailed += handFailed;
            tcpConnection.OnReceive += HandleReceiveData;
            this.receiveMsg = tcpConnection.ReceiveBytes;

            tcpConnection.OnConnecting += OnConnecting;
            tcpConnection.OnDisconnected += OnDisconnected;
            tcpConnection.OnSocketSend += OnSocketSend;
            // In the test environment the configured IP is used directly. A gameId below 8 selects
            // the GameIp/GamePort pair, and 8 or higher selects NewGameIp/NewGamePort.
            if (AppConfig.IS_TEST_ENVIRONMENT)
            {
                if (Singleton<BaseModel>.Instance.gameId < 8)
                {
                    tcpConnection.Connect(AppConfig.GameIp, AppConfig.GamePort);
                }
                else
                {
                    tcpConnection.Connect(AppConfig.NewGameIp, AppConfig.NewGamePort);
                }
            }
            else
            {
                // Otherwise the host name is resolved off the main thread, and the stored IP is
                // replaced only when QueryIp returns something other than the host string itself.
                // Connect then runs back on the main thread with whichever IP is stored.
                Loom.RunAsync(() =>
                {
                    if (Singleton<BaseModel>.Instance.gameId < 8)
                    {
                        var ip = UnityCallOtherPlatform.QueryIp(AppConfig.GameSocketUrl);
                        if (!ip.Equals(AppConfig.GameSocketUrl))
                        {
                            AppConfig.GameIp = ip;
                        }
                    }
                    else
                    {
                        var ip = UnityCallOtherPlatform.QueryIp(AppConfig.NewGameHost);
                        Debug.Log("获取到了新游戏ip=" + ip);
                        if (!ip.Equals(AppConfig.NewGameHost))
                        {
                            AppConfig.NewGameIp = ip;
                        }
                    }

                    Loom.QueueOnMainThread((param) =>
                    {
                        if (Singleton<BaseModel>.Instance.gameId < 8)
                        {
                            tcpConnection.Connect(AppConfig.GameIp, AppConfig.GamePort);
                        }
                        else
                        {
                            tcpConnection.Connect(AppConfig.NewGameIp, AppConfig.NewGamePort);
                        }

                    }, null);
                });
            }


        }
        catch (Exception e)
        {
            throw e;
        }
    }

    #region 处理数据
    void OnSocketSend(byte[] data)
    {
    }
    /// <summary>
    /// 网络消息处理，可能是服务器主动推送的
    /// </summary>
    void HandleReceiveData(byte[] data)
    {
        // Old format: each packet is one JSON BaseMsg.
        if (Singleton<BaseModel>.Instance.gameId < 8)
        {
            BaseMsg tmpMsg = BaseMsg.Parse(data);
            if (tmpMsg.mType == "SOCKET_PING")
            {
                // A SOCKET_PING is answered with SOCKET_PONG through NetMain and is not passed on.
                MonoSingleton<NetMain>.Instance.Send(new BaseMsg("SOCKET_PONG"
                   , Singleton<BaseModel>.Instance.gameId
                   , Singleton<BaseModel>.Instance.roomId, "{}"));
                return;
            }
            netMain.RecvMsg(tmpMsg);
        }
        else
        {

            // New format, with every integer big-endian: a 4-byte type, a 2-byte header length H,
            // H bytes of header text, a 4-byte body length B, then B body bytes. Each field is
            // reversed before BitConverter reads it in host order.
            var headBytes = GetData(data, 0, 4);
            Array.Reverse(headBytes);
            //协议号
            var headType = BitConverter.ToInt32(headBytes, 0);
            // A PING is answered with a PONG before the rest of the packet is parsed.
            if (headType == (int)NewTcpMsgType.PING)
            {
                MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg(NewTcpMsgType.PONG, "{}"));
                return;
            }
            //头长度
            var headLengthBytes = GetData(data, 4, 2);
            Array.Reverse(headLengthBytes);
            var headLength = BitConverter.ToInt16(headLengthBytes, 0);
            //头
            var headJson = System.Text.Encoding.Default.GetString(GetData(data, 6, headLength));
            //体字节数组长度
            var bodyByteLengthBytes = GetData(data, 6 + headLength, 4);
            Array.Reverse(bodyByteLengthBytes);
            var bodyByteLength = BitConverter.ToInt32(bodyByteLengthBytes, 0);

            var tmpMsg = BaseMsg.NewParse((NewTcpMsgType)headType, headJson, GetData(data, 10 + headLength, bodyByteLength));
            netMain.RecvMsg(tmpMsg);
        }

    }

    /// <summary>
    /// Copies up to readLength bytes starting at startIndex. If src ends first the result is
    /// shorter, and a startIndex at or past the end gives an empty array; e.g. 8 bytes, start 6,
    /// length 4 gives 2 bytes.
    /// </summary>
    private byte[] GetData(byte[] src, int startIndex, int readLength)
    {
        List<byte> tmp = new List<byte>();
        for (int i = startIndex; i < src.Length; i++)
        {
            if (tmp.Count >= readLength)
            {
                break;
            }
            tmp.Add(src[i]);
        }
        return tmp.ToArray();
    }
    #endregion
    #region Socket监听
    /// <summary>
    /// 正在连接中
    /// </summary>
    void OnConnecting()
    {
        Debug.Log("<color=yellow>网络连接中...</color>");

    }
    /// <summary>
    /// 调用断开连接
    /// </summary>
    void OnDisconnected()
    {
        // Disconnects are passed straight to NetMain.
        netMain.OnDisconnected();
    }
    #endregion

    #region 基本方法
    /// <summary>
    /// 是否已连接
    /// </summary>
    public bool IsConnected
    {
        get
        {
            if (tcpConnection == null)
            {
                return false;
            }

            return tcpConnection.IsConnected;
        }
    }
    /// <summary>
    /// 释放
    /// </summary>
    public void Dispose()
    {
        if (tcpConnection != null)
            tcpConnection.Dispose();

        // The queue is cleared too, so messages still waiting are not sent.
        sendMsgQueue.Clear();
    }

    /// <summary>
    /// 发送数据
    /// </summary> 
    public void Send(BaseMsg msg)
    {
        // Enqueues under the queue's SyncRoot, the same lock OnSend takes, so other threads can
        // add messages while the socket thread takes them out.
        lock (((ICollection)sendMsgQueue).SyncRoot)
        {
            sendMsgQueue.Enqueue(msg);
        }
    }
    #endregion

    #region 发送和接收
    /// <summary>
    /// 发送消息
    /// </summary>
    public void OnSend()
    {
        lock (((ICollection)sendMsgQueue).SyncRoot)
        {
            // Sends at most one message per call; the rest wait for later passes of the socket
            // thread.
            if (sendMsgQueue.Count > 0)
            {
                BaseMsg msg = sendMsgQueue.Dequeue();
                if (tcpConnection != null && msg != null)
                {
                    if (Singleton<BaseModel>.Instance.gameId < 8)
                    {
                        // Old format: the message's JSON text goes to the connection as its bytes.
                        var json = Encoding.Default.GetBytes(msg.ToJson());
                        NorrovelDebug.InfoLightblue("[ SOCKET ]  开始 发送 {" + System.DateTime.Now + "} = 类型 " + msg.mType + " 内容 = " + msg.jsonData);
                        tcpConnection.Send(json); //添加一个自定义消息头，是一个有长度
                    }
                    else
                    {
                        // MOVE_REQUEST and PING messages are left out of the log.
                        if (msg.newType != NewTcpMsgType.MOVE_REQUEST && msg.newType != NewTcpMsgType.PING)
                        {
                            NorrovelDebug.InfoOlive("发送:" + msg.newType + msg.header + msg.jsonData);
                        }

                        // Builds the same layout HandleReceiveData reads: type, header length as a
                        // 16-bit short, header, body length, body. Each number is reversed from
                        // BitConverter's host order. A 20-byte header and a 5-byte body give
                        // 4+2+20+4+5 = 35 bytes. The header length is cast to short, so it must
                        // stay within 32767 bytes.
                        var headBytes = Encoding.Default.GetBytes(msg.header);
                        var netBytes = new List<byte>();
                        var tcpTypeBytes = BitConverter.GetBytes((int)msg.newType);
                        Array.Reverse(tcpTypeBytes);
                        AddData(ref netBytes, tcpTypeBytes);
                        var headByteLength = BitConverter.GetBytes((short)headBytes.Length);
                        Array.Reverse(headByteLength);
                        AddData(ref netBytes, headByteLength);
                        AddData(ref netBytes, headBytes);
                        var bodyBytes = Encoding.Default.GetBytes(msg.jsonData);
                        var bodyByteLength = BitConverter.GetBytes(bodyBytes.Length);
                        Array.Reverse(bodyByteLength);
                        AddData(ref netBytes, bodyByteLength);
                        AddData(ref netBytes, bodyBytes);
                        tcpConnection.Send(netBytes.ToArray()); //添加一个自定义消息头，是一个有长度
                    }

                }
            }
        }
    }
    /// <summary>
    /// Appends each byte of array to the end of src, in order.
    /// </summary>
    private void AddData(ref List<byte> src, byte[] array)
    {
        for (int i = 0; i < array.Length; i++)
        {
            src.Add(array[i]);
        }
    }

    /// <summary>
    /// 消息接收
    /// </summary>
    public void OnReceive()
    {
        // Does nothing before ConnectServer has run. Otherwise it takes at most one packet from
        // receiveMsg and hands it to the connection's ReceiveEvent.
        if (tcpConnection == null)
            return;
        Unpack(receiveMsg, tcpConnection.ReceiveEvent);
    }
    #endregion

    #region IPackage

    /// <summary>
    /// 拆分粘包
    /// </summary> 
    /// <param name="source">数据</param> 
    /// <param name="unpackedHandler"></param>
    public void Unpack(IByteArray source, Action<byte[]> unpackedHandler)
    {
        // Locks the buffer itself so the length prefix and the body are read together.
        lock (source)
        {
            // Fewer than 4 buffered bytes leaves the buffer untouched. The 4-byte big-endian
            // prefix is read first. If it is zero or larger than the bytes left, the prefix is put
            // back at the front in its original order to wait for more data. E.g. a prefix of 10
            // with 6 bytes after it is put back; with 10 or more bytes after it, exactly 10 are
            // read.
            if (source.Length >= 4)
            {
                byte[] sizeTmp = source.Read(4);
                Array.Reverse(sizeTmp);

                int size = BitConverter.ToInt32(sizeTmp, 0);

                if (size == 0 || size > source.Length)
                {
                    Array.Reverse(sizeTmp);
                    source.Insert(0, sizeTmp);
                    return;
                }

                byte[] value = source.Read(size);

                //数据报回调给接收的地方
                unpackedHandler(value);
            }
        }
    }

    /// <summary>
    /// 数据打包 
    /// </summary> 
    /// <param name="source">数据</param>
    /// <param name="packedHandler">发送的回调</param>
    public void Pack(IByteArray source, Action<byte[]> packedHandler)
    {
        //len of a bag
        byte[] len = BitConverter.GetBytes(source.Length);

        // The prefix holds the payload length before the prefix is added, reversed into the
        // big-endian order that Unpack reads.
        Array.Reverse(len);

        source.Insert(0, len);

        // Reads out the whole buffer, prefix included, and passes it to packedHandler.
        byte[] outPutByteData = source.Read(source.Length);


        packedHandler(outPutByteData);
    }
    #endregion IPackage


}
