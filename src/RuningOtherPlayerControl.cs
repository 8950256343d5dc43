/*
 * Drives a remote player in the running game and hands most of its game logic to a RuningExtend
 * object. InitConfig fills that extension from config entry 1: attack range and angle, civilian
 * and monster speeds, and six named hug and effect points that the game manager later looks up by
 * the same names. PlayAction records a bear hug so that FixedUpdate, in frame mode, replays it
 * until both animation layers show it. It turns Attack into a hug or a failed hug by checking the
 * attack range. With IsKeepAnimation set, Run and the zero action only toggle the hug-fail-to-idle
 * flag.
 */
using System;
using UnityEngine;

/// <summary>
/// 玩家2 重写部分函数
/// </summary>
public class RuningOtherPlayerControl:BaseOtherPlayerControl
{
    /// <summary>
    /// 是否是熊抱
    /// </summary>
    private bool IsBear = false;
    /// <summary>
    /// 熊抱的动作
    /// </summary>
    private ActionInfo.Types.ActionType BearActionType;
    #region //重写基类核心方法
    /// <summary>
    /// 初始化信息
    /// </summary>
    [XLua.Hotfix]
    protected override void InitConfig()
    {
        // The base config runs first; then CurBaseExtend is replaced with a RuningExtend, which
        // every later cast relies on.
        base.InitConfig();
        CurBaseExtend = new RuningExtend();
        // Every value set below comes from the config entry with key 1.
        NewGameConfig playerSpeed = MonoSingleton<GameCache>.Instance.NewGameConfigDataDic[1];
        ((RuningExtend)CurBaseExtend).AttackRadius = playerSpeed.AttackRadius;
        ((RuningExtend)CurBaseExtend).AttackAngle = playerSpeed.AttackAngle;
        ((RuningExtend)CurBaseExtend).PlayerMoveSpeed = playerSpeed.CivilianSpeed;
        ((RuningExtend)CurBaseExtend).MonsterMoveSpeed = playerSpeed.MonsterSpeed;
        ((RuningExtend)CurBaseExtend).InitHugInfo(this,
            playerSpeed.ManHugMan, "ManHugMan");
        ((RuningExtend)CurBaseExtend).InitHugInfo(this,
            playerSpeed.ManHugWoman, "ManHugWoman");
        ((RuningExtend)CurBaseExtend).InitHugInfo(this,
            playerSpeed.WomanHugMan, "WomanHugMan");
        ((RuningExtend)CurBaseExtend).InitHugInfo(this,
            playerSpeed.WomanHugWoman, "WomanHugWoman");
        ((RuningExtend)CurBaseExtend).InitHugInfo(this,
            playerSpeed.EffectPointInfo, "EffectPointInfo");  
        ((RuningExtend)CurBaseExtend).InitHugInfo(this,
            playerSpeed.TipsPointInfo, "TipsPointInfo"); 
    }

    /// <summary>
    /// 碰撞检测
    /// </summary>
    [XLua.Hotfix]
    protected override void CheckCollision()
    {
        ((RuningExtend)CurBaseExtend).CheckCollision(this);
    }
    /// <summary>
    /// 每帧逻辑
    /// </summary>
    [XLua.Hotfix]
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        // Runs only in frame mode while a bear hug is pending.
        if (IsFrameMode && IsBear)
        {
            // If neither layer 0 nor layer 1 plays a clip whose name contains the hug type, the
            // hug is started again.
            if (!CurActionControl.GetCurAnimationName(0).
                Contains(BearActionType.ToString())&&
                !CurActionControl.GetCurAnimationName(1).
                    Contains(BearActionType.ToString()))
            {
                CurActionControl.PlayAction(BearActionType);
            }

            // The flag is cleared only when both layers show the hug. For example, layer 0 on
            // HugManBear and layer 1 on Run matches neither test, so it keeps waiting.
            if (CurActionControl.GetCurAnimationName(0).
                Contains(BearActionType.ToString()) &&
                CurActionControl.GetCurAnimationName(1).
                    Contains(BearActionType.ToString()))
            {
                IsBear = false;
            }
        }
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    [XLua.Hotfix]
    public override void InitRoleData<T,R> (string resPath, string[] controllerName)
    {
        // Base role data is set up first, then the extension sets up its own with the same path
        // and names.
        base.InitRoleData<T,R>(resPath, controllerName);
        ((RuningExtend)CurBaseExtend).InitRoleData(this, resPath, controllerName);
    }

    /// <summary>
    /// 创建对象
    /// 主要是特效（创建的方法）
    /// </summary>
    [XLua.Hotfix]
    public override void CreateObject()
    {
        ((RuningExtend)CurBaseExtend).CreateObject(this);
    }

    /// <summary>
    /// 播放对应动作
    /// </summary>
    [XLua.Hotfix]
    public override void PlayAction(ActionInfo.Types.ActionType actionType)
    {
        // With no action control, every request is dropped.
        if (CurActionControl)
        {
            if (actionType == ActionInfo.Types.ActionType.HugManBear || 
                actionType == ActionInfo.Types.ActionType.HugWomanBear)
            {
                // The flag and type are saved before playing, so FixedUpdate can keep replaying
                // the hug.
                IsBear = true;
                BearActionType = actionType;
                base.PlayAction(actionType);
                return;
            }
            // Action types other than the bear hugs, Attack, Run and zero are not played at all.
            if (actionType == ActionInfo.Types.ActionType.Attack)
            {
                BaseControl attackRangeControl = ((RuningExtend) CurBaseExtend).CheckAttackRange(this);
                if (attackRangeControl)
                {
                    // A target in range turns the attack into HugManWoman for a female target and
                    // HugManMan otherwise.
                    actionType = attackRangeControl.PlayerData.Gender == (int)CommonMsg.PlayerGender.GenderFemale?
                        ActionInfo.Types.ActionType.HugManWoman : ActionInfo.Types.ActionType.HugManMan;
                    base.PlayAction(actionType);
                }
                else
                {
                    // On a miss nothing plays while layer 0 is already in HugFail. Otherwise it
                    // plays HugManIdle if layer 1 is idle, or HugFail if not.
                    if (!CurActionControl.GetCurAnimationName(0).Contains("HugFail"))
                    {
                        actionType = CurActionControl.GetCurAnimationName(1).Contains("Idle")
                            ? ActionInfo.Types.ActionType.HugManIdle : ActionInfo.Types.ActionType.HugFail;
                        base.PlayAction(actionType);
                    }
                }
            }
            else if (actionType == ActionInfo.Types.ActionType.Run)
            {
                // Without IsKeepAnimation, Run plays normally. With it, nothing plays; the flag is
                // set while layer 1 is in HugFail and cleared otherwise.
                if (!IsKeepAnimation)
                {
                    base.PlayAction(actionType);
                    return;
                }

                if (CurActionControl.GetCurAnimationName(1).Contains("HugFail"))
                {
                    ((RuningActionControl)CurActionControl).SetHugFailToIdleState(true);
                }
                else if (((RuningActionControl)CurActionControl).GetHugFailToIdleState())
                {
                    ((RuningActionControl)CurActionControl).SetHugFailToIdleState(false); 
                }
            }
            else if ((int)actionType ==0)
            {
                // Handles the zero action the same way as Run, but the flag is set while layer 1
                // shows a Run clip.
                if (!IsKeepAnimation)
                {
                    base.PlayAction(actionType);
                    return;
                }
                
                if (CurActionControl.GetCurAnimationName(1).Contains("Run"))
                {
                    ((RuningActionControl)CurActionControl).SetHugFailToIdleState(true);
                }
                else if (((RuningActionControl)CurActionControl).GetHugFailToIdleState())
                {
                    ((RuningActionControl)CurActionControl).SetHugFailToIdleState(false);
                }
            }
        }
    }
    #endregion
}
