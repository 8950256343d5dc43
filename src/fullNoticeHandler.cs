/*
 * Claims the notice when NotificationCenter handles a full-screen notification; otherwise the
 * chain moves to NextHandler.
 */
using System;
/// <summary>
/// 全屏通知
/// </summary>
public class FullNoticeHandler : NoticeHandler
{
    protected override void HandleBusiness(Action<bool> completionCallback)
    {
        bool handled = NotificationCenter.Instance.HandlerFullScreenNotification();
        completionCallback(handled);
    }
}
