/*
 * Registers animation state-machine controllers under their resource animation name, then
 * initializes or destroys them as one batch. FsmAutoTrigger pairs an animation name with a state
 * name. Awake builds the registry, so addFSMCtrl must run after Awake. isManagerInit gates the
 * batch calls: initAllFsmCtrl runs once, and only destroyAll resets the flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 自动状态触发器结构体

[Serializable]
public struct FsmAutoTrigger
{
    public string animName;
    public string stateName;
}

/// <summary>
/// 动画状态机管理类
/// </summary>
public class FSMManager : MonoBehaviour
{
    private Dictionary<string, AnimFSMCtrl> animFsmCtrlDic;

    private Dictionary<AnimFSMCtrl, List<FSMAutoTriggerCtrl>> autoTriggerCtrlDic;
    private bool isManagerInit;

    private void Awake()
    {
        this.init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void init()
    {
        this.animFsmCtrlDic = new Dictionary<string, AnimFSMCtrl>();
        this.isManagerInit = false;
    }

    /// <summary>
    /// 添加状态机
    /// </summary>
    /// <param name="fsmCtrl"></param>
    public void addFSMCtrl(AnimFSMCtrl fsmCtrl)
    {
        // A duplicate name is ignored, so the first controller registered under a name is kept.
        if (!this.animFsmCtrlDic.ContainsKey(fsmCtrl.resAnimName))
        {
            this.animFsmCtrlDic.Add(fsmCtrl.resAnimName, fsmCtrl);
        }
    }

    /// <summary>
    /// 获取状态机
    /// </summary>
    /// <param name="resAnimName"></param>
    /// <returns></returns>
    public AnimFSMCtrl getFsmCtrl(string resAnimName)
    {
        // The dictionary indexer throws KeyNotFoundException for a name that was never added.
        return this.animFsmCtrlDic[resAnimName];
    }

    /// <summary>
    /// 初始化所有状态机
    /// </summary>
    public void initAllFsmCtrl()
    {
        // After the first run, later calls do nothing, so controllers added afterwards are not
        // initialized until destroyAll has reset the flag.
        if (!this.isManagerInit)
        {
            foreach (KeyValuePair<string, AnimFSMCtrl> kvp in this.animFsmCtrlDic)
            {
                kvp.Value.fsmConfigInitBySelf();
            }

            this.isManagerInit = true;
        }
    }

    /// <summary>
    /// 销毁所有状态机
    /// </summary>
    public void destroyAll()
    {
        // Nothing is destroyed or cleared unless initAllFsmCtrl ran first.
        if (this.isManagerInit)
        {
            foreach (KeyValuePair<string, AnimFSMCtrl> kvp in this.animFsmCtrlDic)
            {
                kvp.Value.destroyFsmCtrl();
            }

            // The registry is emptied, so controllers must be added again before the next
            // initAllFsmCtrl.
            this.animFsmCtrlDic.Clear();

            this.isManagerInit = false;
        }
    }
}
