/*
 * Turns an action into animation event records for the running mode. SetActionType picks the
 * animator clip that matches the action, and SetNoticeInfo builds events for it, either from JSON
 * config entries or from the clip's own events. TriggerMsg and FinishMsg react to those events by
 * toggling the parent BaseControl's animation-keeping and control-lock state.
 */
using System.Linq;
using UnityEngine;
using XLua;

public class RuningAnimationFrameEventControl : BaseAnimationFrameEventControl
{
    /// <summary>
    /// HugFailIdle and HugFailRun share one clip and config key, "HugFail"; any other action uses
    /// its enum name.
    /// </summary>
    private string GetAnimationName(ActionInfo.Types.ActionType action)
    {
        var funName = action.ToString();
        if ((action == ActionInfo.Types.ActionType.HugFailIdle) ||
            (action == ActionInfo.Types.ActionType.HugFailRun))
        {
            funName = "HugFail";
        }
        return funName;
    }

    [DoNotGen]
    protected override void SetNoticeInfo(AnimationClip clip, ActionInfo.Types.ActionType action)
    {
        // The config path ignores the clip's own events, and its entries produce events only when
        // the current game id is Running.
        if (IsReadConfig)
        {
            var funName = GetAnimationName(action);
            var configList = GetConfig(funName);
            for (int i = 0; i < configList.Count; i++)
            {
                var json = configList[i];
                GameId gameId = (GameId)Singleton<BaseModel>.Instance.gameId;
                if (gameId == GameId.Running)
                {
                    var config = LitJson.JsonMapper.ToObject<RunningAnimationEventConfig>(json);
                    // Only the parameter slot matching Paramtype gets the parsed value; the others
                    // get 0 or an empty string, and no object reference is passed.
                    CreateAnimationInfo(GetFunctionName(config.EventType),
                        config.EventStartTime,
                        config.Paramtype == (int)AnimationEventConfig.ParamType.Int ? config.Param.ToInt() : 0,
                        config.Paramtype == (int)AnimationEventConfig.ParamType.Float ? config.Param.ToFloat() : 0,
                        config.Paramtype == (int)AnimationEventConfig.ParamType.String ? config.Param : "",
                        null, action);
                }
            }
        }
        else
        {
            for (int i = 0; i < clip.events.Length; i++)
            {
                var animationEvent = clip.events[i];
                // Matching is by substring, so a clip event whose function name contains several
                // base names yields one record per match.
                for (int j = 0; j < BaseEventNameArray.Length; j++)
                {
                    if (animationEvent.functionName.Contains(BaseEventNameArray[j]))
                    {
                        CreateAnimationInfo(BaseEventNameArray[j], animationEvent.time, animationEvent.intParameter, animationEvent.floatParameter, animationEvent.stringParameter, animationEvent.objectReferenceParameter, action);
                    }
                }
            }
        }
    }

    [DoNotGen]
    public override void SetActionType(Animator animator, ActionInfo.Types.ActionType action, bool isCancelPrevEvent = false)
    {
        CurAnimator = animator;
        CurActionType = action;
        if (isCancelPrevEvent)
        {
            // Records from earlier actions are dropped only when isCancelPrevEvent is true.
            CurAnimationList.Clear();
        }
        var funName = GetAnimationName(action);
        var clipList = CurAnimator.runtimeAnimatorController.animationClips;
        for (int i = 0; i < clipList.Length; i++)
        {
            // The first clip in controller order whose name contains the key wins, so a clip named
            // "HugFailLoop" would also match "HugFail"; if none matches, no events are set up.
            if (clipList[i].name.Contains(funName))
            {
                SetNoticeInfo(clipList[i], CurActionType);
                break;
            }
        }
    }

    [DoNotGen]
    public override void TriggerMsg(ActionInfo.Types.ActionType curAction, AnimationInfo aniInfo)
    {
        BaseControl curBaseControl = GetComponentInParent<BaseControl>();
        if (curBaseControl)
        {
            if ((curAction == ActionInfo.Types.ActionType.RunningLoop) ||
                (curAction == ActionInfo.Types.ActionType.RunningStart))
            {
                // MoveLock is checked first, so a parameter containing both words locks, and one
                // containing neither leaves IsKeepAnimation unchanged.
                if (aniInfo.StringParameter.Contains("MoveLock"))
                {
                    curBaseControl.IsKeepAnimation = true;
                }
                else if (aniInfo.StringParameter.Contains("MoveUnlock"))
                {
                    curBaseControl.IsKeepAnimation = false;
                }
            }
        }
    }

    [DoNotGen]
    public override void FinishMsg(ActionInfo.Types.ActionType curAction, AnimationInfo aniInfo)
    {
        BaseControl curBaseControl = GetComponentInParent<BaseControl>();
        if (curBaseControl)
        {
            if ((curAction == ActionInfo.Types.ActionType.KillEnter) ||
                (curAction == ActionInfo.Types.ActionType.KillLoop) ||
                (curAction == ActionInfo.Types.ActionType.KillEnterLoop) ||
                (curAction == ActionInfo.Types.ActionType.FailAttack) ||
                (curAction == ActionInfo.Types.ActionType.Beaten))
            {
                // When a kill, failed-attack or beaten action finishes, control is unlocked and
                // the character controller is re-enabled if it was off.
                curBaseControl.IsLockControl = false;
                if (!curBaseControl.CurCC.enabled)
                {
                    curBaseControl.CurCC.enabled = true;
                }
            }
        }
    }
}
