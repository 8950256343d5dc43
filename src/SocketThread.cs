/*
 * Runs one background thread that services every registered TCPObject. On each pass it locks the
 * socket list and, for each connected socket, handles one received packet and then one queued
 * outgoing message. Sockets are added and removed under the same lock, and RemoveSocket disposes
 * each socket it removes. ShutDown stops the loop, disposes and forgets all sockets, and waits for
 * the thread to exit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

/// <summary>
/// 网络线程
/// </summary>
public class SocketThread : MonoBehaviour
{
    /// <summary>
    /// 线程管理类型--临时代码
    /// </summary>
    Thread thread;

    /// <summary>
    /// 记录的所有socket
    /// </summary>
    List<TCPObject> allSockets = new List<TCPObject>();

    /// <summary>
    /// 线程管理类型--临时代码
    /// </summary>
    bool isRun;

    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        // isRun must be true before the thread starts, because Run leaves its loop as soon as it
        // reads false.
        isRun = true;
        thread = new Thread(Run);
        thread.Start();
        thread.IsBackground = true;
        Debug.Log("网络管理模块初始化完成");
    }

    /// <summary>
    /// 线程管理类型--临时代码
    /// </summary>
    public void ShutDown()
    {
        // Clearing isRun lets the loop finish its current pass; Join then blocks until Run
        // returns.
        isRun = false;
        foreach (TCPObject socket in allSockets)
        {
            socket.Dispose();
        }
        allSockets.Clear();
        if (thread != null)
        {
            thread.Join();
            thread = null;
        }
    }

    /// <summary>
    /// 添加socket到线程记录中
    /// </summary>
    /// <param name="socket">socket</param>
    public void AddSocket(TCPObject socket)
    {
        if (socket == null)
            return;

        // Locks the list's SyncRoot, the same object Run locks, so adding a socket never overlaps
        // a pass over the list. A socket already in the list is not added twice.
        lock (((ICollection)allSockets).SyncRoot)
        {
            if (allSockets.Contains(socket))
                return;
            allSockets.Add(socket);
        }

    }

    /// <summary>
    /// 从线程管理移出socket
    /// </summary>
    /// <param name="socket">socket</param>
    public void RemoveSocket(TCPObject socket)
    {
        lock (((ICollection)allSockets).SyncRoot)
        {
            // Only registered sockets are disposed; an unknown socket is left untouched.
            if (allSockets.Contains(socket))
            {
                allSockets.Remove(socket);
                socket.Dispose();
                socket = null;
            }
        }
    }

    /// <summary>
    /// 客户端消息处理
    /// </summary>
    void Run()
    {
        Debug.Log("网络管理 - > " + " 线程启动");
        int falseCount = 0;
        while (isRun)
        {
            try
            {
                //获取开始时间戳
                DateTime dateTimeStart = DateTime.Now;
                long sysTimeStart = dateTimeStart.Ticks;

                //为线程同步而锁定的对象-Monitor. Enter / Monitor. Exit提供的服务相同。
                lock (((ICollection)allSockets).SyncRoot)
                {
                    // Receive comes before send for each socket. OnReceive unpacks at most one
                    // packet and OnSend sends at most one message, so a busy socket is worked
                    // through one item per pass.
                    foreach (var socket in allSockets)
                    {
                        //判断连接状态区分
                        if (socket.IsConnected == true)
                        {
                            socket.OnReceive();//数据接收
                            socket.OnSend();//数据发送
                        }
                        else
                        {
                            falseCount++;
                        }
                    }
                }
               

                //获取程序运行完成后的时间戳
                DateTime dateTimeEnd = DateTime.Now;
                long sysTimeEnd = dateTimeEnd.Ticks;

                //运行耗时转化为毫秒：ticks / 10000
                long sysTick = sysTimeEnd - sysTimeStart;

                //当前Socket线程的理想运行是30ms，线程休息时间等于理想时间-线程运行耗时
                int threadSleepTime = 30 - NetCfg.TickToMilliSec(sysTick);

                //线程休息时间大于0,线程休眠1毫秒
                if (threadSleepTime > 0)
                {
                    // When a pass took under 30 ms the thread pauses for 1 ms; otherwise the next
                    // pass starts at once.
                    Thread.Sleep(1);
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and the loop keeps running; ThreadAbortException is not
                // logged.
                if (!(e is ThreadAbortException))
                    Debug.Log(e);
            }
        }
    }
}
