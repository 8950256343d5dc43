/*
 * A single task row. setData fills in its text and sizes the gold and score badges to fit that
 * text. The row's own Button, wired in Start, acts on taskData.key: contacts opens the phone book,
 * friend opens the share dialog, and game jumps to the hall. Clicks are ignored while a game is in
 * progress.
 */
using UnityEngine;
using UnityEngine.UI;
using XLua;

[Hotfix]
public class UI_TaskListElement : MonoBehaviour
{
    public Image Tip;
    public Text Msg;
    public Text GoldText;
    public Text ScoreText;
    public Image Gold;
    public Image Score;
    public Button Arrow;

    /// <summary>
    /// Set by setData, which must run before the first click because OnClick reads it without a
    /// null check.
    /// </summary>
    TaskData taskData;

    void Start()
    {
        transform.GetComponent<Button>().onClick.AddListener(OnClick);
    }

    void OnClick()
    {
        if (Singleton<BaseModel>.Instance.HasInGame)
        {
            return;
        }

        // "gift" and any key not listed here do nothing when clicked.
        switch (taskData.key)
        {
            case "tongxuelu":
                PhoneFriendsClick();
                break;
            case "friend":
                var shareInfoModel = new ShareInfoModel();
                shareInfoModel.userId = Singleton<BaseModel>.Instance.userId;
                shareInfoModel.fullBodyUrl = Singleton<BaseModel>.Instance.figure.fullBodyImg;
                AlertExtension.Dialog(UIAdapter.GetUI<UI_CommonSharePannel>(new UI_CommonSharePannelData
                {
                    sharePosition = SharePosition.INFO,
                    infoModel = shareInfoModel,
                }));
                break;
            case "game":
                UIAdapter.Dispose();
                UIAdapter.JumpToPage("UI_IMFrameworkPanel",
                    true, 
                    new UI_IMFrameworkPanelData() { defaultPage = UI_IMFrameworkPanelData.IM_FW_Page.Hall }, 
                    false);
                break;
        }
    }

    public void setData(TaskData data)
    {
        taskData = data;
        Msg.text = data.taskName;
        GoldText.text = data.coinDesc;
        ScoreText.text = data.scoreDesc;
        if (data.key == "gift")
        {
            Gold.Hide();
            Arrow.Hide();
        }
        else {
            Arrow.Show();
            Gold.Show();
        }
        // Each badge is its text's preferred width plus 70, at a fixed height of 40. For example,
        // a text width of 50 gives a 120×40 badge.
        Gold.GetComponent<RectTransform>().sizeDelta = new Vector2(GoldText.preferredWidth+70, 40);
        Score.GetComponent<RectTransform>().sizeDelta = new Vector2(ScoreText.preferredWidth+70, 40);
    }

    void PhoneFriendsClick()
    {
        //打开通讯录UI
        MonoSingleton<APPInit>.Instance.RequestContactsData(WaitForData);

    }

    public void WaitForData()
    {
        Singleton<FriendModel>.Instance.PhoneBookUsers((x) =>
        {
            MessageBoxExtension.HideWaiting(this);

            // A result of 0 opens the phone book page. Any other value shows a failure tip for 1.5
            // seconds.
            if (x == 0)
            {

                UIAdapter.JumpToPage("UI_PhoneBookPanel");
            }
            else
            {
                MessageBoxExtension.ShowTip("数据获取失败", 30, 1.5f);
            }
        });
    }
}
