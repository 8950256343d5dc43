/*
 * Keeps the list of player controls for a match and passes network data to them. InitGame sets the
 * frame rate, orientation, touch and physics settings, creates the view-state receiver and
 * subscribes to frame and player-info updates; DestroyGameManager sets these back. Frame updates
 * reach every player, matched by IndexId. Player-info updates reach only the first non-local
 * player with a matching UserId. RemoveAllPlayer resets the effect pools and destroys the players,
 * and moves the camera under the players root before the local player is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 基础游戏管理器
/// </summary>
public class BaseGameManager : IViewState
{
    /// <summary>
    /// 所有玩家列表
    /// </summary>
    public List<BaseControl> BasePlayerList = new List<BaseControl>();

    protected ViewStateReceiver ViewStateReceiver;

    public List<EffectInfoTemplate> UseingEffectList = new List<EffectInfoTemplate>();

    private Camera MainC;

    /// <summary>
    /// 初始化游戏
    /// </summary>
    protected virtual void InitGame()
    {
        // The quotient is 1 / (3 × fixedDeltaTime). For example, a fixedDeltaTime of 0.02 gives
        // 1000 / 60 ≈ 16.67, which is multiplied by ConstData.NetFrameScale and then truncated by
        // the int cast.
        Application.targetFrameRate = (int)(1000 / (Time.fixedDeltaTime * 3 * 1000) * ConstData.NetFrameScale); //获取到游戏逻辑帧数
        AppUtils.SetLandscape();
        Input.multiTouchEnabled = true;
        Physics.queriesHitBackfaces = true;
        ViewStateReceiver = new ViewStateReceiver();
        // Both lambdas call the virtual UpdateByNet overloads, so subclasses that override them
        // receive the network data.
        ModelHandle.GetInstance().GetDataObservable().AddObserver(this, new Subscriber<FrameEventEx>((type, data) => { UpdateByNet(type, data); })); //注册后端帧数据回调
        ModelHandle.GetInstance().GetDataObservable().AddObserver(this, new Subscriber<ModelPlayerInfo>((type, data) => { UpdateByNet(type, data); })); //注册后端模型上线数据回调
        BaseTemplateManager.IsDelete = false;//重置模板管理器的删除状态
        BaseTemplateManager.GetInstance();//游戏的初始化再初始化一下模板管理器
    }

    /// <summary>
    /// 把所有玩家的数据更新给所有其他玩家
    /// </summary>
    /// <param name="type"></param>
    /// <param name="frame"></param>
    protected virtual void UpdateByNet(int type, FrameEventEx frame)
    {
        if(BasePlayerList == null)
        {
            return;
        }
        // Each control scans the frame's messages and takes the first one with its IndexId. A
        // control with no message still gets called with null and the frame's NetLogicNum.
        foreach (BaseControl control in BasePlayerList)
        {
            bool IsUpdate = false;
            foreach (FrameMsg msg in frame.FrameEvent.FrameMsg)
            {
                if(msg.IndexId == control.PlayerData.IndexId)
                {
                    IsUpdate = true;
                    control.UpdateByNet(msg, frame.NetLogicNum);
                    break;
                }
            }
            if (!IsUpdate)
            {
                control.UpdateByNet(null, frame.NetLogicNum);
            }
        }
    }

    /// <summary>
    /// 更新服务器同步过来的玩家动作数据
    /// </summary>
    /// <param name="type"></param>
    /// <param name="modelPlayerInfo"></param>
    protected virtual void UpdateByNet(int type, ModelPlayerInfo modelPlayerInfo)
    {
        for (int i = 0; i < BasePlayerList.Count; i++)
        {
            BaseControl control = BasePlayerList[i];
            // The local user is skipped. The loop returns after the first match, so any later
            // control with the same UserId is never updated.
            if (control.PlayerData.UserId != Singleton<BaseModel>.Instance.userId
                && control.PlayerData.UserId == modelPlayerInfo.UserId)
            {
                control.UpdateByNet(modelPlayerInfo);
                return;
            }
        }
    }

    protected Camera GetCamera()
    {
        if(!MainC)
        {
            // The camera is found by object name and cached. Unity's bool check on MainC makes a
            // destroyed camera be looked up again.
            GameObject mGameObject = GameObject.Find("Game Duplicate Main Camera");
            if (mGameObject)
            {
                MainC = mGameObject.GetComponent<Camera>();
            }
        }
        return MainC;
    }

    /// <summary>
    /// 根据玩家的序号IndexId获取玩家控制操作类
    /// </summary>
    /// <param name="indexId"></param>
    /// <returns></returns>
    protected BaseControl GetPlayerToIndexId(int indexId)
    {
        // Linear search that returns the first control whose IndexId matches, or null if none
        // does.
        for (int i = 0; i < BasePlayerList.Count; i++)
        {
            if (BasePlayerList[i].PlayerData.IndexId == indexId)
            {
                return BasePlayerList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 根据玩家的身份Id(UserId)获取玩家控制操作类
    /// </summary>
    /// <param name="userId"></param>
    /// <returns></returns>
    protected BaseControl GetPlayerToUserId(int userId)
    {
        // Linear search that returns the first control whose UserId matches, or null if none does.
        for (int i = 0; i < BasePlayerList.Count; i++)
        {
            if (BasePlayerList[i].PlayerData.UserId == userId)
            {
                return BasePlayerList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Reset
    /// </summary>
    public virtual void Reset()
    {
        RemoveAllPlayer();
    }

    /// <summary>
    /// DestroyGameManager
    /// </summary>
    public virtual void DestroyGameManager()
    {
        RemoveAllPlayer();
        // Skipped once the template manager is flagged as deleted.
        if (!BaseTemplateManager.IsDelete)
        {
            BaseTemplateManager.GetInstance().DestroyTemplateManager();
        }
        // The receiver is created in InitGame, so InitGame must have run before this call.
        GetStateReceiver().OnStateChange(this, ViewStateReceiver.State.DESTROY); //通知UI销毁
        Util.ClearMemory();
        // Sets back the physics, frame-rate and multi-touch values that InitGame changed, with the
        // frame rate fixed at 30.
        Physics.queriesHitBackfaces = false;
        Application.targetFrameRate = 30;
        Input.multiTouchEnabled = false;
    }

    public ViewStateReceiver GetStateReceiver()
    {
        return ViewStateReceiver;
    }

    /// <summary>
    /// 创建角色模型
    /// </summary>
    /// <param name="playerData">角色数据</param>
    /// <param name="isFrameMode">帧模式</param>
    public virtual void CreatePlayer(UIPlayerModel playerData, bool isFrameMode = true)
    {
    }

    public void RemoveAllPlayer()
    {
        // Every pool type listed in UseingEffectList is reset, but the list itself is kept.
        if(!BaseTemplateManager.IsDelete)
        {
            for (int i = 0; i < UseingEffectList.Count; i++)
            {
                BaseTemplateManager.GetInstance().ResetEffectPool(UseingEffectList[i].Type); //重置对象池
            }
        }
        for (int i = 0; i < BasePlayerList.Count; i++)
        {
            if (Singleton<BaseModel>.Instance.userId == BasePlayerList[i].PlayerData.UserId)
            {
                // The camera is moved under BasePlayersRoot before the local player's hierarchy is
                // destroyed below.
                if(!BaseTemplateManager.IsDelete && GetCamera())
                {
                    GetCamera().transform.SetParent(BaseTemplateManager.GetInstance().BasePlayersRoot.transform); //重定义摄像机的父节点
                }
            }
            // Destroys the parent object of each control's transform at once, not the control's
            // own object, so every listed control needs a parent. The list is cleared only after
            // the loop.
            Object.DestroyImmediate(BasePlayerList[i].transform.parent.gameObject);
        }
        BasePlayerList.Clear();
    }

    /// <summary>
    /// 移除一个指定玩家
    /// </summary>
    /// <param name="userId">GameUserId</param>
    public void RemovePlayer(int userId)
    {
        BaseControl baseControl = GetPlayerToUserId(userId);
        if(baseControl)
        {
            // Pushes each active child effect back to the pool before the player is destroyed.
            // Unlike RemoveAllPlayer, this uses deferred Destroy on the control's own object.
            BaseEffectEventControl[] eventControls = baseControl.gameObject.GetComponentsInChildren<BaseEffectEventControl>(); //通知粒子特效回收
            foreach (var item in eventControls)
            {
                item.OnParticleSystemStopped();
            }

            BasePlayerList.Remove(baseControl);
            Object.Destroy(baseControl.gameObject);
        }
    }
}
