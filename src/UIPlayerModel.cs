/*
 * Holds per-player match stats and provides a small publish/subscribe system tied to view
 * lifetimes. A DataObservable source registers subscribers in one static table keyed by
 * ViewStateObserver wrappers, each tagged with its owning source. SetValue on a source walks the
 * table and calls onChanged only on that source's entries. Subscriber forwards a payload only when
 * it can be cast to its type R. Each wrapper also hooks its view's ViewStateReceiver, so when that
 * view reports DESTROY the entry removes itself from the table.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;

//玩家数据模型
public class UIPlayerModel : Player
{
    private int killCount;//杀死的玩家数量
    private int coinCount;//吃金币的数量
    private bool isMvp = false;//是否MVP
    private List<float> initPosition;//初始位置
    private List<float> initRotation;//初始旋转

    private int attackerUserId;

    public int AttackerUserId
    {
        get { return attackerUserId; }
        set { attackerUserId = value; }
    }

    public int KillCount
    {
        get
        {
            return killCount;
        }

        set
        {
            killCount = value;
        }
    }

    public int CoinCount
    {
        get
        {
            return coinCount;
        }

        set
        {
            coinCount = value;
        }
    }

    public bool IsMvp
    {
        get
        {
            return isMvp;
        }

        set
        {
            isMvp = value;
        }
    }

    /// <summary>
    /// The setter stores the caller's list itself, so later changes to that list show up here too.
    /// </summary>
    public List<float> InitPosition
    {
        get
        {
            return initPosition;
        }

        set
        {
            initPosition = value;
        }
    }

    public List<float> InitRotation
    {
        get
        {
            return initRotation;
        }

        set
        {
            initRotation = value;
        }
    }
}


//对外开放广播数据的数据源
public class MutableDataObservable : DataObservable
{
    /// <summary>
    /// Makes the protected SetValue callable from outside, so any holder can broadcast to this
    /// source's subscribers.
    /// </summary>
    public void SetValue<T>(int type, T msg)
    {
        base.SetValue(type, msg);
    }
}

//数据观察者
public class Subscriber<R> : IDataObserver where R : class
{
    private System.Action<int, R> _action;

    public Subscriber(System.Action<int, R> action)
    {
        _action = action;
    }

    /// <summary>
    /// Payloads that are null or not an R are dropped silently, so one source can carry several
    /// message types and each subscriber sees only its own.
    /// </summary>
    public void onChanged<T>(int type, T t)
    {
        R data = t as R;

        if (data != null)
        {
            _action?.Invoke(type, data);
        }
            
    }
}

// 数据源
// 数据源存储 注册在他上面的所有订阅者
public abstract class DataObservable
{
    /// <summary>
    /// Static table shared by all sources. Each entry records the source it was added to, so SetValue
    /// and Clear on a source only reach that source's subscribers.
    /// </summary>
    private static System.Collections.Concurrent.ConcurrentDictionary<ViewStateObserver, IDataObserver> observerMaps =
        new System.Collections.Concurrent.ConcurrentDictionary<ViewStateObserver, IDataObserver>();

    //添加数据订阅者
    //receiver 需要添加订阅者的消息接收者
    //observer 订阅者
    public void AddObserver(IViewState receiver, IDataObserver observer)
    {
        // A fresh wrapper is created on each call and used as the key, so adding the same observer
        // twice gives two entries and two notifications per SetValue.
        var state = new ViewStateObserver(receiver, observer);
        state.owner = this;
        observerMaps.TryAdd(state, observer);
    }

	
    private static void RemoveObserver(ViewStateObserver receiver)
    {
        if (observerMaps.ContainsKey(receiver))
        {
            observerMaps.TryRemove(receiver, out IDataObserver temp);
        }
    }

    //当一个广播信号Active状态改内容时触发
    public static void OnViewStateChanged(ViewStateObserver receiver, ViewStateReceiver.State state)
    {
        // Only DESTROY is handled; removing this wrapper's entry stops a destroyed view from
        // receiving further updates.
        if (state == ViewStateReceiver.State.DESTROY && observerMaps != null)
        {
            if (observerMaps.Keys.Contains(receiver))
            {
                RemoveObserver(receiver);
            }
        }
    }

	//更新参数
    private void Update<T>(int type, T t)
    {
        // The table is shared by all sources, so each broadcast scans every entry and filters by
        // owner.
        foreach (var pair in observerMaps)
        {
            if (pair.Key.owner == this && pair.Value != null)
            {
                pair.Value.onChanged(type, t);
            }
        }
    }

	//设置更新函数
    protected void SetValue<T>(int type, T t)
    {
        Update(type, t);
    }

	//清楚所有观察者
    public void Clear()
    {
        // Keys on a ConcurrentDictionary returns a snapshot, so removing entries inside this loop
        // is allowed.
        foreach (var key in observerMaps.Keys)
        {
            if (key.owner == this)
            {
                observerMaps.TryRemove(key, out IDataObserver temp);
            }
        }
    }
    
    //观察者维护类 监听this的状态来观察
    public class ViewStateObserver
    {
        //引用包含数据监听的类
        private IViewState receiver;
        //引用观察者类
        private IDataObserver observer;
        //所属的数据源
        internal DataObservable owner;

        public ViewStateObserver(IViewState receiver, IDataObserver observer)
        {
            this.receiver = receiver;
            this.observer = observer;
            // Registration happens in the constructor, so the entry can remove itself as soon as
            // the receiver's state holder reports DESTROY.
            AddStateListener();
        }

        //监听类是否释放 更新数据状态将要释放，则把引用类的数据源中也要清除
        void AddStateListener()
        {
            receiver.GetStateReceiver().AddCallStateAction((viewState, state) =>
            {
                OnViewStateChanged(this, state);
            });
        }
    }
}


//一个持有人，可以用来观察this的状态
public class ViewStateReceiver
{
    public enum State
    {
        DESTROY
    }

    //需要执行的events
    private List<System.Action<IViewState, State>> _actions;
    
    //添加执行的events
    public void AddCallStateAction(System.Action<IViewState, State> action)
    {
        if (_actions == null)
        {
            _actions = new List<Action<IViewState, State>>();
        }

        // Duplicate delegates are skipped, but each ViewStateObserver passes a new lambda, so all
        // of those are kept.
        if (!_actions.Contains(action))
        {
            _actions.Add(action);
        }
    }
    
    //set 某状态的时候触发
    public void OnStateChange(IViewState viewState,State state)
    {
        if (state == State.DESTROY)
        {
            NotifyAndClear(viewState, state);
        }
    }

	//执行event并清除
    private void NotifyAndClear(IViewState viewState,State state)
    {
        if (_actions == null || _actions.Count == 0)
        {
            return;
        }

        foreach (var act in _actions)
        {
            act?.Invoke(viewState, state);
        }
        // Callbacks run only once: after a DESTROY the list is emptied, so a repeated DESTROY does
        // nothing.
        _actions.Clear();
    }
}
