/*
 * Blinks an Image by chaining DOTween alpha fades. SetStartState must run first, because it binds
 * the Image. PlayAnimation then fades the alpha between 0 and 1 through ShowLogic, restores full
 * alpha and passes MsgId to the callback. Reset stops a run early.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AlphaAnimation : MonoBehaviour
{
    private Image Target;
    private float AnimationTime = 0.17f;
    private int LoopNum = 10;
    private int Num;
    private Action<string> Callback;

    private Color StartColor;

    private string MsgId;

    public void SetStartState(bool isShowBg)
    {
        this.Target = this.GetComponent<Image>();
        this.StartColor = Target.color;
        var tmp = Target.color;
        tmp.a = isShowBg ? 1 : 0;
        Target.color = tmp;
    }

    public void ClearCallback()
    {
        this.Callback = null;
    }
    
    /// <summary>
    /// 播放动画
    /// </summary>
    public void PlayAnimation(string msgId, Action<string> callback)
    {
        // Num is nonzero while a run is in progress, so a call made during a run is ignored.
        if (this.Target != null && Num == 0)
        {
            this.MsgId = msgId;
            this.StartColor = Target.color;
            var tmp = Target.color;
            tmp.a = 0;
            Target.color = tmp;
            this.Callback = callback;
            ShowLogic(true);
        }
    }

    /// <summary>
    /// 重置
    /// </summary>
    public void Reset()
    {
        Target.DOPause();
        if (Target != null)
        {
            Target.ColorAlpha(1f);
        }
        this.Num = 0;
        this.Callback = null;
    }


    private void ShowLogic(bool isShow)
    {
        Num++;
        // Each call is one fade of 0.085 s. Calls 1 to 20 schedule fades and the 21st ends the
        // run, about 1.7 s in all.
        if (Num > LoopNum * 2)
        {
            Num = 0;
            this.Target.ColorAlpha(1f);
            Callback?.InvokeGracefully(MsgId);
            return;
        }
        Target.DOFade(isShow ? 1 : 0, AnimationTime / 2f).onComplete = () =>
        {
            ShowLogic(!isShow);
        };
    }

}
