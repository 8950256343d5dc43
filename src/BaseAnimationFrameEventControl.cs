/*
 * Schedules an action's animation events on a fixed-step timer instead of waiting for the clip to
 * fire them. SetActionType picks the controller clip whose name contains the action. SetNoticeInfo
 * then turns that clip's events, or per-game config rows when Init enabled config reading, into
 * AnimationInfo entries in CurAnimationList. Each FixedUpdate advances every entry and, once its
 * time is reached, dispatches it by name to the Finish, AddLock, Trigger or ContinuousAnimation
 * handler and drops it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One pending event: FinishTime is the number of seconds after scheduling at which it fires, and
/// CurTime starts at zero and is advanced only by FixedUpdate.
/// </summary>
[Serializable]
public class AnimationInfo
{
    public string FunceName;
    public ActionInfo.Types.ActionType ActionType;
    public string StringParameter;
    public int IntParameter;
    public float CurTime;
    public float FinishTime;
    public float FloatParameter;
    public UnityEngine.Object ObjectParameter;

    public AnimationInfo(string funceName, float finishTime, int intParameter, float floatParameter, string stringParameter, UnityEngine.Object objectParameter, ActionInfo.Types.ActionType actionType)
    {
        this.FunceName = funceName;
        this.ActionType = actionType;
        this.FinishTime = finishTime;
        this.IntParameter = intParameter;
        this.FloatParameter = floatParameter;
        this.StringParameter = stringParameter;
        this.ObjectParameter = objectParameter;
    }
}
    public class BaseAnimationFrameEventControl : MonoBehaviour
{
    /// <summary>
    /// 动效事件方法
    /// </summary>
    protected string [] BaseEventNameArray = new string[] { "FinishEvent", "AddLockEvent", "TriggerEvent", "ContinuousAnimationEvent" };
    /// <summary>
    /// 当前动画播报事件集合
    /// </summary>
    public List<AnimationInfo> CurAnimationList = new List<AnimationInfo>();
    /// <summary>
    /// 性别
    /// </summary>
    protected  int Gender;

    /// <summary>
    /// 是否读取配置，后台动作考虑到不通游戏，需要从配置表进行读取。根据GameID动态执行
    /// </summary>
    protected bool IsReadConfig = false;
    /// <summary>
    /// 当前设定的动画器
    /// </summary>
    protected Animator CurAnimator;
    /// <summary>
    /// 当前动作行为
    /// </summary>
    public ActionInfo.Types.ActionType CurActionType;

    /// <summary>
    /// 设置提示动画，通常当动画动效发生改变时候调用
    /// </summary>
    /// <param name="clip">动效文件</param>
    /// <param name="action">动效行为</param>
    protected virtual void SetNoticeInfo(AnimationClip clip, ActionInfo.Types.ActionType action)
    {
        // With config reading on, the clip is ignored: rows come from the game cache, filtered by
        // action name and Gender, and the method returns without looking at clip events.
        if (IsReadConfig)
        {
            var configs = GetConfig(action.ToString());
            for (int k = 0; k < configs.Count; k++)
            {
                var itemStr = configs[k];
                GameId gameId = (GameId)Singleton<BaseModel>.Instance.gameId;
                switch (gameId)
                {
                    case GameId.Running:
                        RunningAnimationEventConfig runningAnimationEventConfig = LitJson.JsonMapper.ToObject<RunningAnimationEventConfig>(itemStr);
                        // Paramtype picks which field receives Param: 1 parses it as int, 2 as
                        // float, 3 keeps it as string, and the other fields stay 0 or empty;
                        // EventStartTime becomes the firing time.
                        CreateAnimationInfo(GetFunctionName(runningAnimationEventConfig.EventType), runningAnimationEventConfig.EventStartTime, runningAnimationEventConfig.Paramtype == 1 ? 
                            StringExtention.ToInt(runningAnimationEventConfig.Param, 0):0, runningAnimationEventConfig.Paramtype == 2 ? StringExtention.ToFloat(runningAnimationEventConfig.Param, 0f) : 0,
                            runningAnimationEventConfig.Paramtype == 3 ? runningAnimationEventConfig.Param : "", null, action);
                        break;
                    default:break;
                }
            }
            return;
        }

        UnityEngine.AnimationEvent[] animationEvents = clip.events;
        foreach (var item in animationEvents)
        {
            for (int i = 0; i < BaseEventNameArray.Length; i++)
            {
                // This is a substring match, so an event named FinishEventB is still recorded as
                // FinishEvent, and a name containing several base names yields one entry per
                // match.
                if (item.functionName.Contains(BaseEventNameArray[i]))
                {
                    ///创建动画播报结果
                    CreateAnimationInfo(BaseEventNameArray[i], item.time, item.intParameter, item.floatParameter, item.stringParameter, item.objectReferenceParameter, action);
                }
            }
        }
    }

    /// <summary>
    /// 创建动画信息记录
    /// </summary>
    protected void CreateAnimationInfo(string funceName, float time, int intParameter, float floatParameter, string stringParameter, UnityEngine.Object objectParameter, ActionInfo.Types.ActionType actionType)
    {
        var animationInfo = new AnimationInfo(funceName, time, intParameter, floatParameter, stringParameter, objectParameter, actionType);
        CurAnimationList.Add(animationInfo);
    }

    /// <summary>
    /// 根据事件类型，返回方法名称
    /// </summary>
    /// <param name="eventType"></param>
    /// <returns></returns>
    protected string GetFunctionName(int eventType)
    {
        // An event type at or past the array end gives an empty name, which matches no dispatch
        // branch, so that entry is removed at its time without running a handler.
        var functionName = "";
        if (eventType < BaseEventNameArray.Length)
        {
            functionName = BaseEventNameArray[eventType];
        }
        return functionName;
    }

    /// <summary>
    /// 获取配置文件列表
    /// </summary>
    /// <param name="animationName"></param>
    /// <returns></returns>
    protected List<string> GetConfig(string animationName)
    {
        // The list is empty for any game other than Running; each matching row is serialised to
        // JSON so that SetNoticeInfo can parse it back as a RunningAnimationEventConfig.
        var configs = new List<string>();

        GameId gameId = (GameId)Singleton<BaseModel>.Instance.gameId;
        switch (gameId)
        {
            case GameId.Running:
                foreach (var item in MonoSingleton<GameCache>.Instance.RunningAnimationEventDataDic.Values)
                {
                    if (item.AnimationName == animationName && item.Gender == Gender)
                    {
                        configs.Add(LitJson.JsonMapper.ToJson(item));
                    }
                }
                break;
            default:break;
        }
        return configs;
    }

    protected virtual void FixedUpdate()
    {
        // Expired entries are collected and removed after the loop, because removing inside the
        // index loop would shift later entries and skip one.
        var animationInfoAccumulationList = new List<AnimationInfo>();
        // Count is re-read on each pass, so entries added by a handler during this loop, such as
        // those queued by ContinuousAnimationMsg, are also advanced in this same tick.
        for (int i = 0; i < CurAnimationList.Count; i++)
        {
            var animationInfo = CurAnimationList[i];
            // Time counts from when the entry was created, not from the Animator's playback; e.g.
            // an event at 0.5 s with a 0.02 s step fires after about 25 ticks.
            animationInfo.CurTime += Time.fixedDeltaTime;
            if (animationInfo.CurTime >= animationInfo.FinishTime)
            {
                animationInfoAccumulationList.Add(animationInfo);
                if (BaseEventNameArray[0] == animationInfo.FunceName)
                {
                    FinishMsg(animationInfo.ActionType, animationInfo);
                }
                else if (BaseEventNameArray[1] == animationInfo.FunceName)
                {
                    AddLockMsg(animationInfo.ActionType, animationInfo);
                }
                else if (BaseEventNameArray[2] == animationInfo.FunceName)
                {
                    TriggerMsg(animationInfo.ActionType, animationInfo);
                }
                else if (BaseEventNameArray[3] == animationInfo.FunceName)
                {
                    ContinuousAnimationMsg(animationInfo.ActionType, animationInfo);
                }
            }
        }

        for (int j = 0; j < animationInfoAccumulationList.Count; j++)
        {
            CurAnimationList.Remove(animationInfoAccumulationList[j]);
        }
    }

    /// <summary>
    /// 动画事件方法名称无法支持的重载
    /// </summary>
    private void FinishEvent() { }
    /// <summary>
    /// These empty methods, with FinishEvent above, give clip events named exactly after the base
    /// names a receiver on this component; the real handling happens in FixedUpdate's timed
    /// dispatch.
    /// </summary>
    private void AddLockEvent() { }
    private void TriggerEvent() { }
    private void ContinuousAnimationEvent() { }

    /// <summary>
    /// Call this before SetActionType: Gender filters config rows, and IsReadConfig chooses between
    /// config rows and clip events.
    /// </summary>
    public void Init(int gender,bool isReadConfig)
    {
        this.Gender = gender;
        this.IsReadConfig = isReadConfig;
    }

    /// <summary>
    /// 设置动画行为状态
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="action"></param>
    public virtual void SetActionType(Animator animator, ActionInfo.Types.ActionType action, bool isCancelPrevEvent = false)
    {
        CurAnimator = animator;
        CurActionType = action;
        // Without cancelling, entries from the previous action keep counting and still fire
        // alongside the new ones.
        if (isCancelPrevEvent)
        {
            CurAnimationList.Clear();
        }
        AnimationClip[] clips = CurAnimator.runtimeAnimatorController.animationClips;
        // Only the first clip whose name contains the action name is scheduled, so Attack could
        // match a clip named HeavyAttack if that clip comes first; if no clip matches, nothing is
        // queued.
        for (int i = 0; i < clips.Length; i++)
        {
            if (clips[i].name.Contains(CurActionType.ToString()))
            {
                SetNoticeInfo(clips[i], CurActionType);
                return;
            }
        }
    }

    #region 动画信息处理
    /// <summary>
    /// 结束当前事件，通常是动画播放结束都会执行
    /// </summary>
    /// <param name="curAction"></param>
    public virtual void FinishMsg(ActionInfo.Types.ActionType curAction, AnimationInfo aniInfo)
    {
        // The component lookup runs on every call. Only Attack and Shapeshifting release the lock
        // and notify the action controller.
        BaseControl baseControl = GetComponentInParent<BaseControl>();
        if (baseControl)
        {
            switch (curAction)
            {
                case ActionInfo.Types.ActionType.Attack:
                case ActionInfo.Types.ActionType.Shapeshifting:
                    baseControl.IsLockControl = false;
                    baseControl.CurActionControl.BoolActionCallback(curAction);
                    break;
                default: break;
            }
        }
    }

    /// <summary>
    /// 增加锁定期
    /// </summary>
    /// <param name="curAction"></param>
    public virtual void AddLockMsg(ActionInfo.Types.ActionType curAction, AnimationInfo aniInfo)
    {
        BaseControl baseControl = GetComponentInParent<BaseControl>();
        if (baseControl)
        {
            // The lock stays set until a FinishMsg for Attack or Shapeshifting clears it.
            baseControl.IsLockControl = true;
        }
    }
    /// <summary>
    /// 触发事件
    /// </summary>
    /// <param name="curAction"></param>
    public virtual void TriggerMsg(ActionInfo.Types.ActionType curAction, AnimationInfo aniInfo)
    {
    }

    /// <summary>
    /// 连续动效播放
    /// </summary>
    /// <param name="curAction"></param>
    public virtual void ContinuousAnimationMsg(ActionInfo.Types.ActionType curAction, AnimationInfo aniInfo)
    {
        // IntParameter holds the next action's enum value. The current Animator is reused, so
        // SetActionType must already have set it. Pending entries are kept because cancellation is
        // not requested.
        SetActionType(CurAnimator,(ActionInfo.Types.ActionType)aniInfo.IntParameter);
    }
    #endregion
}
