/*
 * Handles animation events that toggle the control lock on the nearest BaseControl in this object
 * or its parents. AddLockEvent sets the lock, and FinishEvent clears it and reports back only when
 * CurActionType, set through SetActionType, is Attack or Shapeshifting.
 */
using UnityEngine;

public class BaseAnimationEventControl : MonoBehaviour
{



    public ActionInfo.Types.ActionType CurActionType;

    /// <summary>
    /// 结束动效播放
    /// </summary>
    public virtual void FinishEvent()
    {
        BaseControl baseControl = GetComponentInParent<BaseControl>();
        if (baseControl)
        {
            switch (CurActionType)
            {
                // Other action types finish without touching the lock, so a lock set by
                // AddLockEvent stays in place.
                case ActionInfo.Types.ActionType.Attack:
                case ActionInfo.Types.ActionType.Shapeshifting:
                    baseControl.IsLockControl = false;
                    baseControl.CurActionControl.BoolActionCallback(CurActionType);
                    break;
                default:break;
            }
        }
    }
    /// <summary>
    /// 开启锁定期
    /// </summary>
    public virtual void AddLockEvent()
    {
        BaseControl baseControl = GetComponentInParent<BaseControl>();
        if (baseControl)
        {
            baseControl.IsLockControl = true;
        }
    }


    public virtual void TriggerEvent()
    {
    }

    public void SetActionType(ActionInfo.Types.ActionType actionType)
    {
        CurActionType = actionType;
    }
}
