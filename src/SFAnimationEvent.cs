/*
 * Unity animation event handlers that forward each event to controllers found on this object or
 * its parents. FinishEvent reports an ended attack; TriggerEvent hides the hand snowball and fires
 * a shot.
 */
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.Networking;
using XLua;


/// <summary>
/// Sf animation event.
/// 用于触发动画事件
/// </summary>
public class SFAnimationEvent : MonoBehaviour
{
    /// <summary>
    /// 动画完成事件
    /// </summary>
    public void FinishEvent()
    {
        //找到父类
        SFBaseControl parent = GetComponentInParent<SFBaseControl>();
        if(parent)
            parent.AttackFinish();
    }


    /// <summary>
    /// 动画触发事件
    /// </summary>
    public void TriggerEvent()
    {
        //找到父类
        SFBaseControl parent = GetComponentInParent<SFBaseControl>();
        if (parent)
            parent.IsShowHandSnowball(false);

        // This lookup is independent of the one above, so a player still shoots even if no
        // SFBaseControl is found.
        SFPlayerControl player = GetComponentInParent<SFPlayerControl>();
        if (player)
            player.Shoot();
    }

    public void UnfreezeFinishEvent()
    {


    }
}
