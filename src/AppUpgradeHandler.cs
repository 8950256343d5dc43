/*
 * Decides whether a forced app update dialog takes the notice slot in the handler chain. It passes
 * the notice on when there is no update data, the update is not forced, or no page is open, and
 * claims it while a dialog is already showing.
 */
using System;
using UnityEngine;

public class AppUpgradeHandler : NoticeHandler
{
    public VerUpdate UpdateModel;
    private bool _isDisplaying = false;

    protected override void HandleBusiness(Action<bool> completionCallback)
    {
        if (UpdateModel == null)
        {
            Debug.Log("<color=red>Update 升级信息不存在</color>");
            completionCallback(false);
            return;
        }

        // Non-forced updates never show a dialog here; on non-iOS platforms an Unforced update
        // also removes the downloaded APK file before passing the notice on.
        if (UpdateModel.updateType != VerUpdate.UpdateType.Forced)
        {
            Debug.Log("<color=red>Update 非强制升级</color>");
            if (!UnityCallOtherPlatform.isIos() && UpdateModel.updateType == VerUpdate.UpdateType.Unforced)
            {
                UI_AppUpdateElement.RemoveApkFile();
            }
            completionCallback(false);
            return;
        }
        if (UIAdapter.CurrPage == null)
        {
            Debug.Log("<color=red>Update 面板不存在</color>");
            completionCallback(false);
            return;
        }
        if (_isDisplaying)
        {
            Debug.Log("<color=red>Update 正在展示</color>");
            completionCallback(true);
            return;
        }

        Debug.Log("<color=red>Update 展示</color>");
        _isDisplaying = true;

        UI_AppUpdateElement element = UI_AppUpdateElement.Create(UpdateModel);
        element.ShowCloseButton = false;
        element.Dialog(1f);
    }
}
