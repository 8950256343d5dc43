/*
 * Shows a network-status banner while the socket reconnects. Callers pass a SocketTipType to
 * ShowSocketTips, which first sets the container's scale from BaseModel.Instance.gameId. It then
 * calls Show on one of three tip images and Hide on the others: progress with attempt counts,
 * failure, or success. Failure and success hide themselves after Show_Time seconds through a
 * name-based Invoke of HideTips. OnDestroy cancels any such pending call.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Carries the attempt numbers shown while reconnecting; with the defaults the text reads (1/2).
/// </summary>
public class SocketTipsData
{
    public int reconnetTimes = 1;
    public int reconnetCount = 2;
}

public class SocketTips : MonoBehaviour
{
    private static string PATH = "Prefab/Game/SocketTips";
    [SerializeField] public Transform Con;
    [SerializeField] public Image Tips1;
    [SerializeField] public Text Tips1Text;
    [SerializeField] public Image Tips2;
    [SerializeField] public Image Tips3;

    /// <summary>
    /// Seconds a failure or success tip stays up before HideTips runs.
    /// </summary>
    private const int Show_Time = 3;

    private void Awake()
    {
    }

    /// <summary>
    /// Drops any pending HideTips Invoke queued by the failure or success paths.
    /// </summary>
    void OnDestroy()
    {
        CancelInvoke();
    }

    private void Clear()
    {
    }

    public void ShowSocketTips( SocketTipType type, SocketTipsData mData )
    {
        //销毁了不执行
        if (gameObject == null || gameObject.name.Contains("null")) return;

        //直播的时候变小
        if (BaseModel.Instance.gameId >= 8)
        {
            // gameId 8 and above get a half-size banner. Lower ids set full size back, so a banner
            // shown earlier at half size does not keep the smaller scale.
            Con.LocalScale(new UnityEngine.Vector3(0.5f, 0.5f, 1f));
        }
        else
        {
            Con.LocalScale(new UnityEngine.Vector3(1f, 1f, 1f));
        }

        NorrovelDebug.InfoBlue("SocketTipType" + type.ToString());
        // SocketTipType values not listed here change only the scale.
        switch ( type )
        {
            case SocketTipType.Reconnecting:
                NetOffReconnection(mData.reconnetTimes, mData.reconnetCount);
                break;

            case SocketTipType.ReconnectFail:
                ReconnectionFail();
                break;

            case SocketTipType.ReconnectSucc:
                ReconnectionSucc();
                break;

            case SocketTipType.CloseTips:
                HideTips();
                break;
        }
    }

    private void NetOffReconnection( int times, int count )
    {
        transform.Show();
        Tips2.Hide();
        Tips3.Hide();
        Tips1.Show();
        // This state starts no timer and stays up until another type arrives; times 1 and count 2
        // show (1/2).
        Tips1Text.text = "正在重连中…(" + times + "/" + count + ")";
    }

    private void ReconnectionFail()
    {
        transform.Show();
        Tips1.Hide();
        Tips2.Hide();
        Tips3.Show();
        // Cancelling first drops an earlier pending hide, so the new tip gets the full Show_Time.
        // Invoke finds HideTips by its string name, so renaming the method stops the timer without
        // a compile error.
        CancelInvoke();
        Invoke("HideTips", Show_Time);
    }

    private void ReconnectionSucc()
    {
        transform.Show();
        Tips1.Hide();
        Tips3.Hide();
        Tips2.Show();
        CancelInvoke();
        Invoke("HideTips", Show_Time);
    }

    private void HideTips()
    {
        transform.Hide();
        Tips1.Hide();
        Tips2.Hide();
        Tips3.Hide();
    }
}
