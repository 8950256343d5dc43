/*
 * Drives a player in the running mode. InitConfig copies camera, attack, speed and hug settings
 * from config entry 1 into a RuningExtend, and collision checks, role data and object creation are
 * handed to that extend. For a Normal player, CheckCollision also shows a shared risk marker when
 * a Monster is near. PlayAction rewrites requests: Attack becomes a hug success or fail, and Run
 * or Idle are filtered while IsKeepAnimation is set. A bear-hug request sets IsBear, and
 * FixedUpdate in frame mode keeps replaying it until both body layers show it.
 */
using System;
using UnityEngine;
using TrueSync;

public class RuningPlayerControl : BasePlayerControl
{
    /// <summary>
    /// Set together with BearActionType by PlayAction for a bear hug. FixedUpdate clears it only
    /// once both skeleton layers are playing that action.
    /// </summary>
    private bool IsBear = false;

    private ActionInfo.Types.ActionType BearActionType;

    /// <summary>
    /// The value 10 applies only until InitConfig replaces it with config.RiskRadius.
    /// </summary>
    private float RiskRadius = 10;

    protected override void InitConfig()
    {
        var config = MonoSingleton<GameCache>.Instance.NewGameConfigDataDic[1];

        // Must be created before the casts below, since each of them assumes CurBaseExtend is a
        // RuningExtend.
        CurBaseExtend = new RuningExtend();
        CameraLeftAndRightSpeed = config.CameraLeftAndRightSpeed;
        CameraUpAndDownSpeed = config.CameraUpAndDownSpeed;
        CameraMoveDownPosition = config.CameraMoveDownPosition;
        CameraMoveUpPosition = config.CameraMoveUpPosition;
        CameraStartPos = Util.StrToVector3(config.CameraStartPos);
        // Parenting comes first so the position and rotation set next are local to the player, and
        // the camera follows it.
        GetCamera().transform.SetParent(transform);
        GetCamera().LocalPosition(CameraStartPos);
        GetCamera().LocalRotation(Quaternion.Euler(Util.StrToVector3(config.CameraStartRotate)));
        GetCamera().farClipPlane = config.CameraViewingDistance;

        ((RuningExtend)CurBaseExtend).AttackRadius = config.AttackRadius;
        ((RuningExtend)CurBaseExtend).AttackAngle = config.AttackAngle;
        ((RuningExtend)CurBaseExtend).PlayerMoveSpeed = config.CivilianSpeed;
        ((RuningExtend)CurBaseExtend).MonsterMoveSpeed = config.MonsterSpeed;
        ((RuningExtend)CurBaseExtend).InitHugInfo(this,config.ManHugMan,"ManHugMan");
        ((RuningExtend)CurBaseExtend).InitHugInfo(this, config.ManHugWoman, "ManHugWoman");
        ((RuningExtend)CurBaseExtend).InitHugInfo(this, config.WomanHugMan, "WomanHugMan");
        ((RuningExtend)CurBaseExtend).InitHugInfo(this, config.WomanHugWoman, "WomanHugWoman");

        ((RuningExtend)CurBaseExtend).InitHugInfo(this, config.EffectPointInfo, "EffectPointInfo");
        ((RuningExtend)CurBaseExtend).InitHugInfo(this, config.TipsPointInfo, "TipsPointInfo");

        RiskRadius = config.RiskRadius;

        // The base call runs last, after the extend and the camera fields are filled.
        base.InitConfig();
    }

    protected override void CheckCollision()
    {
        ((RuningExtend)CurBaseExtend).CheckCollision(this);
        // Only Normal players scan for monsters; any other role falls through and hides the
        // marker.
        if (PlayerData.Role == Player.Types.RoleType.Normal)
        {
            // The sphere has radius RiskRadius around the player and uses only the PlayerLayer
            // mask.
            var cols = Physics.OverlapSphere(transform.position, RiskRadius, LayerMask.GetMask(PlayerLayer));
            foreach (var item in cols)
            {
                var control = item.GetComponent<BaseControl>();
                if (control && control.PlayerData.Role == Player.Types.RoleType.Monster)
                {
                    // The first Monster found shows the marker and ends the scan.
                    IsShowRisk(true);
                    return;
                }
            }
        }

        // Reached when no Monster is in range or the role is not Normal.
        IsShowRisk(false);
    }

    protected override void FixedUpdate()
    {
        //修复当动画为frame=100且为贴熊时，播贴熊动画被打断的问题
        base.FixedUpdate();
        if (IsFrameMode && IsBear)
        {
            // Matching is a substring test on the enum name. If neither layer's current animation
            // contains it, the bear action is replayed.
            if (!(CurActionControl.GetCurAnimationName((int)SkeletonAnimationLayer.LowerBody).Contains(BearActionType.ToString()) ||
                  CurActionControl.GetCurAnimationName((int)SkeletonAnimationLayer.UpperBody).Contains(BearActionType.ToString())))
            {
                CurActionControl.PlayAction(BearActionType);
            }
            if (CurActionControl.GetCurAnimationName((int)SkeletonAnimationLayer.LowerBody).Contains(BearActionType.ToString()) &&
                CurActionControl.GetCurAnimationName((int)SkeletonAnimationLayer.UpperBody).Contains(BearActionType.ToString()))
            {
                // If only one layer matches, neither branch runs and IsBear stays set, so the
                // check repeats next tick.
                IsBear = false;
            }
        }
    }

    void IsShowRisk(bool isShow)
    {
        var riskObj = RuningGameManager.GetInstance().GetRiskObj();
        // SetActive runs only when the state changes; a missing risk object is skipped.
        if (riskObj && riskObj.activeSelf != isShow)
        {
            riskObj.SetActive(isShow);
        }
    }

    public override void InitRoleData<T, R>(string resPath, string[] controllerName)
    {
        base.InitRoleData<T, R>(resPath, controllerName);
        ((RuningExtend)CurBaseExtend).InitRoleData(this,resPath, controllerName);
    }

    public override void CreateObject()
    {
        ((RuningExtend)CurBaseExtend).CreateObject(this);
    }

    public override void PlayAction(ActionInfo.Types.ActionType actionType)
    {
        // With no action control, nothing plays and no flag changes.
        if (CurActionControl)
        {
            if (actionType == ActionInfo.Types.ActionType.HugManBear || actionType == ActionInfo.Types.ActionType.HugWomanBear)
            {
                IsBear = true;
                BearActionType = actionType;
                base.PlayAction(actionType);
                return;
            }
            
            if (actionType == ActionInfo.Types.ActionType.Attack)
            {
                // A target in range picks the animation by its gender: a male target gives
                // HugWomanSuccess, and any other gives HugManSuccess.
                var control = ((RuningExtend)CurBaseExtend).CheckAttackRange(this);
                if (control)
                {
                    actionType = control.PlayerData.Gender == (int)CommonMsg.PlayerGender.GenderMale ? ActionInfo.Types.ActionType.HugWomanSuccess : ActionInfo.Types.ActionType.HugManSuccess;
                    base.PlayAction(actionType);
                    return;
                }
                // A fail is played only when the lower body is not already in HugFail. An
                // upper-body Idle gives HugManFail, anything else HugWomanFail. If HugFail is
                // already playing, the Attack is dropped.
                if (!CurActionControl.GetCurAnimationName((int)SkeletonAnimationLayer.LowerBody).Contains("HugFail"))
                {
                    actionType = CurActionControl.GetCurAnimationName((int)SkeletonAnimationLayer.UpperBody).Contains("Idle") ? ActionInfo.Types.ActionType.HugManFail : ActionInfo.Types.ActionType.HugWomanFail;
                    base.PlayAction(actionType);
                    return;
                }
            }
            else if (actionType == ActionInfo.Types.ActionType.Run)
            {
                // Run plays normally unless IsKeepAnimation is set.
                if (!IsKeepAnimation)
                {
                    base.PlayAction(actionType);
                    return;
                }
                
                // While HugFail is showing, Run only sets the flag. The next Run with the flag set
                // clears it, still without playing. If neither case matches, Run is dropped.
                if (CurActionControl.GetCurAnimationName((int)SkeletonAnimationLayer.UpperBody).Contains("HugFail"))
                {
                    ((RuningActionControl)CurActionControl).SetHugFailToIdleState(true);
                    return;
                }

                if (((RuningActionControl)CurActionControl).GetHugFailToIdleState())
                {
                    ((RuningActionControl)CurActionControl).SetHugFailToIdleState(false);
                    return;
                }
            }
            else if (actionType == ActionInfo.Types.ActionType.Idle)
            {
                if (!IsKeepAnimation)
                {
                    base.PlayAction(actionType);
                    return;
                }

                // Idle mirrors Run, but tests the upper body for "Run" instead of "HugFail".
                if (CurActionControl.GetCurAnimationName((int)SkeletonAnimationLayer.UpperBody).Contains("Run"))
                {
                    ((RuningActionControl)CurActionControl).SetHugFailToIdleState(true);
                    return;
                }

                if (((RuningActionControl)CurActionControl).GetHugFailToIdleState())
                {
                    ((RuningActionControl)CurActionControl).SetHugFailToIdleState(false);
                    return;
                }
            }
        }
    }
}
