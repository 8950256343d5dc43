/*
 * Starts actions on the character's animator by trigger name and exposes the HugFailToIdle
 * animator bool for reading and writing.
 */
using UnityEngine;
using XLua;

public class RuningActionControl : BaseActionControl
{
    [DoNotGen]
    public override void PlayAction(ActionInfo.Types.ActionType actionType)
    {
        CurAnimator.GetComponent<RuningAnimationFrameEventControl>().SetActionType(CurAnimator, actionType);
        SetHugFailToIdleState(false);
        // The trigger name is the enum name, so the animator's trigger parameters must match the
        // ActionType names exactly.
        CurAnimator.SetTrigger(actionType.ToString());
        CurInputActionType = actionType;
    }

    public void SetHugFailToIdleState(bool isPlay)
    {
        CurAnimator.SetBool("HugFailToIdle", isPlay);
    }

    public bool GetHugFailToIdleState()
    {
        return CurAnimator.GetBool("HugFailToIdle");
    }
}
