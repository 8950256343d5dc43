/*
 * Claims the notice when NotificationCenter handles a top-bar notification, otherwise passes it
 * on.
 */
using System;

public class TopNoticeHandler : NoticeHandler
{
    protected override void HandleBusiness(Action<bool> completionCallback)
    {
        bool handled = NotificationCenter.Instance.HandlerTopBarNotification();
        completionCallback(handled);
    }
}
