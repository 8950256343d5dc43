/*
 * Shows transient pop-ups for the room: a reused toast that hides itself after one second, and a
 * rematch dialog whose buttons either close the game or request a rematch through
 * RoomPanelPresenter.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// 弹出UI相关界面控制组件

public class PopPanelControl : MineBaseControl, IPopPanelAction
{
    private GameObject _cacheToast;
    private GameObject _cacheRematchDialog;
    private Coroutine _toastCoroutine;

    public RoomPanelPresenter RoomPanelPresenter { get; set; }

    private UI_GameCommonDialog commonDialog;

    private void OnDisable()
    {
        // After the toast is destroyed here, Unity's null check treats it as null, so the next
        // ShowToast builds a new one.
        if (_cacheToast)
        {
            Destroy(_cacheToast);
        }
    }
    
    /// <summary>
    /// 显示吐司
    /// </summary>
    /// <param name="content"></param>
    public void ShowToast(string content)
    {
        if (_cacheToast == null)
        {
            _cacheToast = LoadPrefabAndSetPos(transform, "Prefab/Game/Mine/AB/Toast", Vector3.zero);
        }
        else
        {
            _cacheToast.SetActive(true);
        }
        
        GetChildComponent<Text>(_cacheToast, "Content").text = content;
        // Stopping the previous hide coroutine gives each new toast a full second, e.g. two toasts
        // half a second apart both hide one second after the second.
        if (_toastCoroutine != null)
        {
            StopCoroutine(_toastCoroutine);
        }
        _toastCoroutine = StartCoroutine(ToastDuration());
    }

    IEnumerator ToastDuration()
    {
        yield return new WaitForSeconds(1f);
        if (_cacheToast != null)
        {
            _cacheToast.SetActive(false);
        }
    }

    public void ShowRematchDialog()
    {
        var dialog = UIAdapter.GetUI<UI_GameCommonDialog>(new UI_GameCommonDialogData
        {
            title = "暂未找到对手，是否重新等待? ",
            leftBtnText = "返回首页",
            rightBtnText = "继续等待",
        }, true);
        dialog.Dialog(1);
        // 返回首页
        dialog.CancelClickCall = () =>
        {
            UIAdapter.GetUI<UI_MinePlayPanel>().OnCloseGame();
        };
        
        // 再来一局
        dialog.SureClickCall = () =>
        {
            MsgMgr.SendMessage(UIEventID.REMATCH_REQUEST);
            RoomPanelPresenter.SendRematchRoomMessage();
        };
    }
}
