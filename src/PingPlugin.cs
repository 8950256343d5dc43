/*
 * Holds the plugin's name and connection and manages one AsyncTask for pinging. StartPing creates
 * and starts the task on first use; after that it only sets Running back to true. StopPing,
 * reached through Destroy, stops a running task and drops the reference, so the next StartPing
 * builds a new task.
 */
using System;
using HiSocket;
using UnityEngine;
/// <summary>
/// 心跳插件
/// </summary>
public class PingPlugin : IPlugin
{
    string _name;
    public string Name
    {
        get { return this._name; }
    }

    TcpConnection _connection;
    public TcpConnection Connection
    {
        get { return this._connection; }
        set { this._connection = value; }
    }

    AsyncTask mPinging = null;
    public PingPlugin(string name)
    {
        _name = name;
    }

    void StartPing()
    {
        //计时器计时后发送一条ping消息
        if (mPinging == null)
        {
            mPinging = new AsyncTask(PingLogic);
            mPinging.Start();
        }
        else
        {
            mPinging.Running = true;
        }
    }


    void PingLogic()
    {

    }

    void StopPing()
    {
        try
        {
            if (mPinging != null)
            {
                if (mPinging.Running)
                {
                    mPinging.Stop();
                }
                mPinging = null;
            }
        }
        catch (Exception ex)
        {
            // Errors while stopping are only logged, so they do not leave Destroy.
            Debug.Log("关闭心跳异常： " + ex.ToString());
        }

    }

    public void Destroy()
    {
        StopPing();
    }
}
