/*
 * Always reports false, so the chain moves straight to NextHandler.
 */
using System;

/// <summary>
/// 抽奖结果处理 - 模拟
/// </summary>
public class LotteryHandler : NoticeHandler
{
    protected override void HandleBusiness(Action<bool> completionCallback)
    {
        completionCallback(false);
    }
}
