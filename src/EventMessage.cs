/*
 * Carries an integer message type with an optional sender and parameter array. Each constructor
 * sets only the parts it is given and leaves the rest null, and ToString renders all three for
 * logging.
 */
using System;
using UnityEngine;

public class EventMessage
{
    /// <summary>
    /// 消息类型
    /// </summary>
    public int Type
    {
        get;
        set;
    }

    /// <summary>
    /// 参数
    /// </summary>
    public object[] Params
    {
        get;
        set;
    }

    /// <summary>
    /// 消息发送者
    /// </summary>
    public object Sender
    {
        get;
        set;
    }

    public EventMessage(int type)
    {
        this.Type = type;
    }

    public EventMessage(int type, params object[] param)
    {
        this.Type = type;
        this.Params = param;
    }

    public EventMessage(int type, object sender, params object[] param)
    {
        this.Type = type;
        this.Params = param;
        this.Sender = sender;
    }

    /// <summary>
    /// Joins the parameters with " , ". For example, Type 5 with no sender and params 1 and 2 gives
    /// "5 [ null ]  [ 1 , 2 ] ". Null or empty Params print "null".
    /// </summary>
    public override string ToString()
    {

        string paramStr = null;

        if (this.Params != null)
        {
            for (int i = 0; i < this.Params.Length; i++)
            {
                if ((this.Params.Length > 1 && this.Params.Length - 1 == i) || this.Params.Length == 1) //如果是最后一位，或者只有一位
                {
                    paramStr += this.Params[i];
                }
                else
                {
                    paramStr += this.Params[i] + " , ";
                }
            }
        }

        return this.Type + " [ " + (this.Sender == null ? "null" : this.Sender.ToString()) + " ]  [ " + (paramStr == null ? "null" : paramStr.ToString()) + " ] ";
        
    }

    /// <summary>
    /// The clone is shallow: Params goes in as the array itself, so the clone shares it and the
    /// Sender.
    /// </summary>
    public EventMessage Clone()
    {

        return new EventMessage(this.Type, this.Sender, this.Params); 
    }
    
}
