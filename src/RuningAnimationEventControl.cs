/*
 * Overrides the base trigger and finish animation hooks; each looks up a BaseControl on this
 * object or its parents and acts only when one exists.
 */
using UnityEngine;
using XLua;

public class RuningAnimationEventControl : BaseAnimationEventControl
{
    [DoNotGen]
    public override void TriggerEvent()
    {
        BaseControl curBaseControl = GetComponentInParent<BaseControl>();
        if (curBaseControl)
        {

        }
    }

    [DoNotGen]
    public override void FinishEvent()
    {
        BaseControl curBaseControl = GetComponentInParent<BaseControl>();
        if (curBaseControl)
        {

        }
    }
}
