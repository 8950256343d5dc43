/*
 * Polls Util.NewAvailable every two seconds and sends MsgMgr connect or disconnect messages only
 * when the result changes from the last value held in _isConnected. Seeding that field in Start
 * means the state at startup sends no message.
 */
using System.Collections;
using UnityEngine;
/// <summary>
/// 网络检测
/// </summary>
public class NetDetector : MonoBehaviour
{
    private bool _isConnected;
    /// <summary>
    /// Cached once so every poll reuses it.
    /// </summary>
    private WaitForSeconds _waitForSeconds;

    private void Start()
    {
        _isConnected = Util.NewAvailable;
        _waitForSeconds = new WaitForSeconds(2);
        StartCoroutine(Timer());
    }

    private IEnumerator Timer()
    {
        while (true)
        {
            // The wait comes first, so the first check runs two seconds after Start.
            yield return _waitForSeconds;

            if (Util.NewAvailable)
            {
                if (!_isConnected)
                {
                    Debug.Log("NetDetector <color=red>网络连接</color>");
                    _isConnected = true;
                    // Only the regained edge is delayed, by three seconds; a drop noticed in that
                    // window suppresses the pending NetConnect message.
                    this.Delay(3, () => { if (_isConnected) MsgMgr.SendMessage(UIEventID.NetConnect); });
                }
            }
            else
            {
                if (_isConnected)
                {
                    Debug.Log("NetDetector <color=red>网络断开</color>");
                    _isConnected = false;
                    // Sent at once, unlike the delayed connect message.
                    MsgMgr.SendMessage(UIEventID.NetDisconnect);
                }
            }
        }
    }
}
