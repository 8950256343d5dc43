/*
 * Handles a rematch view's buttons: going home destroys the view and broadcasts a quit event,
 * while rematch invokes the assigned delegate, doing nothing when none is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class RematchControl : MonoBehaviour
{
    private OnSwitchRoomDelegate _onRematchRoomDelegate;
    public OnSwitchRoomDelegate OnRematchRoomDelegate
    {
        get { return _onRematchRoomDelegate; }
        set { _onRematchRoomDelegate = value; }
    }

    public void OnClickBackHomeButton()
    {
        Destroy(transform.gameObject);
        MsgMgr.SendMessage(UIEventID.QuitGame);
    }
    
    public void OnClickRematchButton()
    {
        OnRematchRoomDelegate?.Invoke();
    }

}
