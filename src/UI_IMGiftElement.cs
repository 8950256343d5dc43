/*
 * Provides the chat gift panel. It shows the user's coin balance, a grid of gift icons, a quantity
 * field limited to 1–99, and a give button. Init builds one icon per entry in ChatModel's gift
 * list and subscribes SetCurGiftData to each icon's click event. SetCurGiftData keeps a single
 * gift selected. Giving only proceeds when the chosen gift's resources are local, no gift
 * animation is loading, and the coins cover price times quantity. The coin label follows
 * UpdateCoin events from Awake until OnDestroy, and DeleteIMGiftElement unsubscribes the icons
 * before destroying the panel.
 */
using System ;
using System . Collections . Generic ;
using Avatar . DownloadPlugin ;
using UnityEngine ;
using UnityEngine . UI ;
public class UI_IMGiftElement : MonoBehaviour
{
    /// <summary>
    /// Set in Init to the most recently created panel, and not cleared when the panel is destroyed.
    /// </summary>
    public static UI_IMGiftElement Instance;
    private static string PATH = "Prefab/UIPrefab/Element/UI_IMGiftElement";

    [SerializeField]
    public RectTransform Bg;

    [SerializeField]
    public RectTransform Bottom;

    [SerializeField]
    public RectTransform ScrollView;
    [SerializeField]
    public Button SubtractBtn;
    [SerializeField]
    public Button AddBtn;
    [SerializeField]
    public Button GiveBtn;
    [SerializeField]
    public RectTransform GiftParent;

    [SerializeField]
    public RectTransform BottomBg;
    [SerializeField]
    public Text PriceText;

    [SerializeField]
    public InputField NumInputField;

    public float CurHeight;
    public float CurMoveHeight;
    /// <summary>
    /// Stays null until a gift whose resources are already local is chosen; OnGiveBtnClick returns
    /// early while it is null.
    /// </summary>
    public UI_IMGiftIconElementData CurGiftData;
    private UserVO CurUser;
    private Action CallbackSend;
    /// <summary>
    /// The quantity to give. The buttons, the input handler and the overflow tip keep it within
    /// 1–99, but clearing the field can leave it at 0.
    /// </summary>
    public int CurNum = 1;
    private float IphoneOffectY = 68;
    public List<UI_IMGiftIconElement> IconList = new List<UI_IMGiftIconElement>();
    void Awake()
    {
        MsgMgr.AddListener(UIEventID.UpdateCoin, UpdateCoin);
        CurHeight = Bottom.sizeDelta.y;
        CurMoveHeight = CurHeight;
    }
    private void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.UpdateCoin, UpdateCoin);
    }
    private void UpdateCoin(EventMessage msg)
    {
        // PriceText holds the user's coin total, not a gift price.
        PriceText.text = Singleton<BaseModel>.Instance.Coin.ToString();
    }
    private void Init(UserVO user, Action callbackSend)
    {
        Instance = this;
        CallbackSend = callbackSend;
        SubtractBtn.onClick.AddListener(OnSubtractBtnClick);
        AddBtn.onClick.AddListener(OnAddBtnClick);
        GiveBtn.onClick.AddListener(OnGiveBtnClick);
        // Tapping the dimmed background resets the quantity to 1 before the chat panel hides the
        // gifts.
        EventTriggerListener.Get(Bg.gameObject).onClick = delegate { CurNum = 1; UIAdapter.GetUI<UI_IMChatPanel>().OnHideGiftClick(); };
        NumInputField.text = CurNum.ToString();
        CurUser = user;
        //动态生成礼物选择按钮
        bool isFirst = false;
        List<GiftConfigData> List = Singleton<ChatModel>.Instance.giftList;
        for (int i = 0; i < List.Count; i++)
        {
            GiftConfigData config = List[i];
            var giftData = new UI_IMGiftIconElementData(config);
            UI_IMGiftIconElement element = UI_IMGiftIconElement.Create(GiftParent, giftData);
            element.OnClickGift += SetCurGiftData;
            IconList.Add(element);
            // The first gift is preselected. The highlight and CurGiftData are applied only once
            // its CheckGift reports Local, so an undownloaded first gift leaves no gift selected.
            if (!isFirst)
            {
                element.IsShowSelect(true);
                CurGiftData = null;
                giftData.NetData.id.CheckGift(state => {
                    if (state == ResLocalState.Local)
                    {
                        CurGiftData = giftData;
                    }
                });
                isFirst = true;
            }
        }
        PriceText.text = Singleton<BaseModel>.Instance.Coin.ToString();
        NumInputField.onValueChanged.AddListener((str) => {
            if (!string.IsNullOrEmpty(str))
            {
                // Values above 99 are clamped and written back to the field. For example, typing
                // 150 sets CurNum to 99 and shows the limit tip.
                CurNum = int.Parse(str);
                if (CurNum > 99)
                {
                    CurNum = 99;
                    MessageBoxExtension.ShowTip("赠送礼物最大数量为99", 30, 1.5f);
                }

                NumInputField.text = CurNum.ToString();
            }
            else
            {
                // The new text is empty here, so TryParse fails and sets CurNum to 0;
                // OnGiveBtnClick rejects that value with a tip.
                int.TryParse(NumInputField.text, out CurNum);
            }
        });
    }
    public void SetCurGiftData(UI_IMGiftIconElementData giftData)
    {
        // Picking the already selected gift keeps the current quantity. Switching gifts resets the
        // quantity to 1.
        if (CurGiftData != giftData)
        {
            CurNum = 1;
            NumInputField.text = CurNum.ToString();
            CurGiftData = giftData;
            for (int i = 0; i < IconList.Count; i++)
            {
                // Selection is matched by GiftConfigData reference, so exactly the icon built from
                // the same config is highlighted.
                IconList[i].IsShowSelect(IconList[i].GiftData.NetData == giftData.NetData);
            }
        }
    }
    public static UI_IMGiftElement Create(Transform parent, UserVO user, Action callbackSend)
    {
        UI_IMGiftElement element = ResLoader.LoadAndCreat(PATH, parent, isWorldStays: false).GetComponent<UI_IMGiftElement>();
        element.LocalScale(Vector3.one);
        element.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        element.Init(user, callbackSend);
        return element;
    }
    public void DeleteIMGiftElement()
    {
        for (int i = 0; i < IconList.Count; i++)
        {
            // Removing these subscriptions stops the icons from calling back into this panel once
            // it has been destroyed.
            IconList[i].OnClickGift -= SetCurGiftData;
        }
        this.gameObject.DestroySelf();
    }
    private void OnSubtractBtnClick()
    {
        CurNum--;
        if (CurNum < 1) { CurNum = 1; }

        NumInputField.text = CurNum.ToString();
    }
    private void OnAddBtnClick()
    {
        CurNum++;
        if (CurNum > 99) { CurNum = 99; MessageBoxExtension.ShowTip("赠送礼物最大数量为99", 30, 1.5f); }

        NumInputField.text = CurNum.ToString();
    }
    private void OnGiveBtnClick()
    {
        // The send callback fires on every tap, even when no gift is selected or a later check
        // stops the send.
        CallbackSend?.InvokeGracefully();

        if (CurGiftData == null) { return; }

        CurGiftData.NetData.id.CheckGift(state => {
            if (state != ResLocalState.Local) { return; }
            if (MonoSingleton<PlayGiftLogic>.Instance.IsLoading()) { return; }

            if (CurNum < 1) { MessageBoxExtension.ShowTip("礼物数量至少为1", 30, 1.5f); return; }

            // The cost is the unit price times the quantity. For example, a price of 20 and a
            // quantity of 5 need at least 100 coins.
            if (Singleton<BaseModel>.Instance.Coin >= CurGiftData.NetData.coinPrice * CurNum)
            {
                // CurGiftData is checked again because the CheckGift callback can run after the
                // selection has changed.
                if (CurGiftData == null) { return; }
                UIAdapter.GetUI<UI_IMChatPanel>().SendGiftMsg((int)CurGiftData.NetData.id, CurNum);
                CurNum = 1;
                NumInputField.text = CurNum.ToString();
            }
            else
            {
                MessageBoxExtension.ShowTip("金币不足", 30, 1.5f);
            }
        });
    }
}
