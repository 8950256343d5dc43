/*
 * Lists the contacts held in FriendModel.phoneList in an InfinityScrollRect, along with the reward
 * coin and score counts from the same model. It shows an empty-state placeholder when the list is
 * empty. OnShow sends ChangeUIPanel with false and OnHide sends it with true, so the two messages
 * bracket the time the panel is visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_PhoneBookPanelData : UIPanelData
{
}

public class UI_PhoneBookPanel : UIPanel
{
    InfinityScrollRect infinityScrollView;
    private UI_NoFriendElement _noFriendElement;

    public const string NAME = "UI_PhoneBookPanel";
    [SerializeField] public Button BackBtn;
    [SerializeField] public Text CoinNum;
    [SerializeField] public Text ScoreNum;
    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_PhoneBookPanelData ?? new UI_PhoneBookPanelData();
        // Looked up once in InitUI; OnShow needs it to be present among the children.
        infinityScrollView = GetComponentInChildren<InfinityScrollRect>();
    }

    protected override void OnShow()
    {
        base.OnShow();

        MessageBoxExtension.HideWaiting(this);
        // Clearing first keeps repeated shows from appending the contacts a second time.
        infinityScrollView.Clear();
        var list = FriendModel.Instance.phoneList;
        infinityScrollView.AddData(list);
        CoinNum.text = FriendModel.Instance.rewardCoinNum;
        ScoreNum.text = FriendModel.Instance.rewardScoreNum;
        ShowNoFriend(list.Count > 0 ? true : false);
        MsgMgr.SendMessage(UIEventID.ChangeUIPanel, false);
    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnUpdate()
    {
        
    }

    void ShowNoFriend(bool hasFriends)
    {
        if (!hasFriends)
        {
            if (_noFriendElement == null)
            {
                // Created once and parented to the panel, then only toggled on later shows.
                _noFriendElement = UI_NoFriendElement.Create("暂无通讯录好友", "", UI_NoFriendElement.NoFriendType.FriendContact);
                _noFriendElement.transform.SetParent(transform, false);
            }
            _noFriendElement.gameObject.SetActive(true);
        }
        else
        {
            if (_noFriendElement != null)
            {
                _noFriendElement.gameObject.SetActive(false);
            }
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        MsgMgr.SendMessage(UIEventID.ChangeUIPanel, true);
    }

    protected override void ClearUIComponents()
    {
        BackBtn = null;
    }

    /// <summary>
    /// The getter creates empty data on first read, so callers never get null. The setter also
    /// updates the base mUIData.
    /// </summary>
    public UI_PhoneBookPanelData mData
    {
        get
        {
            UI_PhoneBookPanelData uiData = mPrivateData;
            if (uiData == null)
            {
                uiData = new UI_PhoneBookPanelData();
                mPrivateData = uiData;
            }
            return uiData;
        }
        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }

    private UI_PhoneBookPanelData mPrivateData = null;
}
