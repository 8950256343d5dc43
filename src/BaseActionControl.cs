/*
 * Drives a character's Animator from action types, using each action's name as the animator
 * parameter name. PlayAction passes the action to the frame-event component beside the Animator
 * and records it. Attack and Shapeshifting are held as bools that BoolActionCallback later clears,
 * and every other action fires a trigger.
 */
using UnityEngine;

public class BaseActionControl : MonoBehaviour {
    public Animator CurAnimator;

    /// <summary>
    ///     当前动作 点击触发的
    /// </summary>
    public ActionInfo.Types.ActionType CurInputActionType;

    private void Awake() {
        CurAnimator = transform.GetComponent<Animator>();
        //设置不用root控制 不如会因为root有向前的位移让角色回退
        CurAnimator.applyRootMotion = false;
    }

    /// <summary>
    /// Resets the bool that PlayAction set. It only matters for Attack and Shapeshifting, because
    /// the other actions use triggers.
    /// </summary>
    public void BoolActionCallback(ActionInfo.Types.ActionType actionType) {
        CurAnimator.SetBool(actionType.ToString(), false);
    }

    public void ChangeRunTimeAnimator(RuntimeAnimatorController animatorController) {
        if (CurAnimator.runtimeAnimatorController != animatorController) {
            CurAnimator.applyRootMotion = false;
            CurAnimator.runtimeAnimatorController = animatorController;
        }
    }

    public virtual void PlayAction(ActionInfo.Types.ActionType actionType) {
        // Needs a BaseAnimationFrameEventControl on the Animator's object, or GetComponent yields
        // null and this line throws.
        CurAnimator.GetComponent<BaseAnimationFrameEventControl>().SetActionType(CurAnimator, actionType);
        if (actionType == ActionInfo.Types.ActionType.Attack ||
            actionType == ActionInfo.Types.ActionType.Shapeshifting) {
            CurAnimator.SetBool(actionType.ToString(), true);
        }
        else {
            CurAnimator.SetTrigger(actionType.ToString());
        }

        CurInputActionType = actionType;
    }

    /// <summary>
    /// Returns the name of the first clip playing on the layer, or an empty string when there is no
    /// Animator or no clip.
    /// </summary>
    public string GetCurAnimationName(int layer = 0) {
        var stateName = "";
        if (CurAnimator) {
            var aniInfo = CurAnimator.GetCurrentAnimatorClipInfo(layer);
            if (aniInfo.Length >= 1)
                stateName = aniInfo[0].clip.name;
        }

        return stateName;
    }

    public bool IsInTransition(int layer = 0) {
        // A missing Animator counts as being in transition.
        if (CurAnimator == null) return true;

        return CurAnimator.IsInTransition(layer);
    }
}
