/*
 * Shows the running-game tip panel: a countdown and role message, or an attacker-versus-target
 * report. The component subscribes to ShowVampire_time in Awake and unsubscribes in OnDestroy.
 * Each tick sets the text and a digit sprite until the count reaches zero. At zero it runs the
 * callback stored by ShowWait and shows the role text. Both the finish step and ShowReport cancel
 * pending Invoke calls, then schedule HideTips for three seconds later.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RunningTips : MonoBehaviour
{
    private static string PATH = "Prefab/Game/Running/AB/RunningTips";
    private TimeControler CurTimerResponse;
    private Player MySelf;
    private Action CountDownBack = null; // 回调

    [SerializeField]
    public RectTransform Report;
    [SerializeField]
    public UI_GamePlayerSmallHeader player1;
    [SerializeField]
    public UI_GamePlayerSmallHeader player2;
    [SerializeField]
    public Text Text;
    [SerializeField]
    public RectTransform TxtTips;
    [SerializeField]
    public Text player1Name; 
    [SerializeField]
    public Text player2Name;
    [SerializeField]
    public Image TimeImage;

    private void Init() {
        
    }

    private void Awake()
    {
        NorrovelDebug.InfoBlue("RunningTips Awake");
        MsgMgr.AddListener(UIEventID.ShowVampire_time, UpdateCountDown);
    }

    private void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.ShowVampire_time, UpdateCountDown);
    }

    private void UpdateCountDown(EventMessage evt)
    {
        int countDownNum = (int)evt.Params[0];
        Text.text = countDownNum + "秒后红方现身";
        // Positive counts pick a sprite named after the number. Example: 3 loads
        // "UI/Game/Running/AB/Vampire/3"; zero or below runs the finish step.
        if (countDownNum > 0)
        {
            TimeImage.sprite = ResLoader.Load<Sprite>("UI/Game/Running/AB/Vampire/"+countDownNum);
        }
        else {
            CountDownFinish();
        }
    }

    /// <summary>
    /// 角色切换 更新显示
    /// </summary>
    public void UpdateChangeRole() {
        if (ModelHandle.GetInstance().GetMySelfUIData().Role == Player.Types.RoleType.Monster)
        {
            Text.text = "你是红方玩家，抓住其他人！";
        }
        else {
            Text.text = "红方玩家已现身，远离TA!";
        }
    }

    /// <summary>
    /// 倒计时完成
    /// </summary>
    private void CountDownFinish() {
        if (CountDownBack != null) {
            CountDownBack();
        }
        TimeImage.Hide();
        Text.text = "";
        // Cancelling first stops an earlier HideTips from hiding the role message too soon.
        CancelInvoke();
        UpdateChangeRole();
        // HideTips is scheduled by its name as a string, so renaming that method stops this call
        // from finding it.
        Invoke("HideTips", 3.0f);
    }

    /// <summary>
    /// This stores the player and the callback for CountDownFinish, then shows the tip panel with
    /// the countdown image.
    /// </summary>
    public void ShowWait(long ms, Player mySelf, Action callback = null) 
    {
        MySelf = mySelf;
        CountDownBack = callback;
        TxtTips.Show();
        Report.Hide();
        TimeImage.Show();
        Text.Show();
    }

    public void ShowReport(Player ack, Player beAck)
    {
        TxtTips.Hide();
        Report.Show();

        player1.SetData(ack.UserId, (int)ack.Role, ack.HeadUrl);
        player2.SetData(beAck.UserId, (int)beAck.Role, beAck.HeadUrl);
        // A null nickname shows as empty text.
        player1Name.text = ack.NickName != null ? ack.NickName : "";
        player2Name.text = beAck.NickName != null ? beAck.NickName : "";
        TimeImage.Hide();
        // A new report cancels any pending hide, so the panel stays up for a full three seconds
        // from this call.
        CancelInvoke();
        Invoke("HideTips", 3.0f);
    }

    private void HideTips() {
        TxtTips.Hide();
        Report.Hide();
        TimeImage.Hide();
    }

    public static RunningTips Create()
    {
        RunningTips start = ResLoader.LoadAndCreat(PATH).GetComponent<RunningTips>();
        start.Init();
        return start;
    }
}
