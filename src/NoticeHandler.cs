/*
 * Base of a chain of notice handlers, in which each one either claims the notice or passes it to
 * NextHandler.
 */
using System;

/// <summary>
/// 通知处理投
/// </summary>
public abstract class NoticeHandler
{
    public NoticeHandler NextHandler;

    /// <summary>
    /// Reports the claiming handler with true; if no handler in the chain claims the notice,
    /// reports null and false.
    /// </summary>
    public void Handle(Action<NoticeHandler, bool> resultCallback)
    {
        HandleBusiness(handled =>
        {
            if (handled)
            {
                resultCallback(this, handled);
            }
            else
            {
                if (NextHandler != null)
                {
                    NextHandler.Handle(resultCallback);
                }
                else
                {
                    resultCallback(null, false);
                }
            }
        });
    }

    protected abstract void HandleBusiness(Action<bool> completionCallback);
}
