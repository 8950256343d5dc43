/*
 * Close handling shared by popups: click sound, removal from PopUpMgr's queue, then
 * self-destruction.
 */
using UnityEngine;
using XLua;

public class BasePopUp : MonoBehaviour
{
    protected virtual void OnCloseBtnClick()
    {
        MonoSingleton<SoundManage>.Instance.PlayerSound(gameObject, "SE_btnClick");
        PopUpMgr.RemoveMessage(gameObject);
        Destroy(gameObject);
    }
}
