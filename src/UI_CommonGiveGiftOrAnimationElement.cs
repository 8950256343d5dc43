/*
 * Builds a panel for interacting with another user: sending them a gift, sending a two-person
 * action, adding them as a friend or opening their home page. Create loads the prefab, resets its
 * scale and position and calls Init. Init wires the buttons, fills in the user's name and
 * portrait, builds the gift icons, checks friendship and requests the user's game level. The gift
 * tab and the action tab replace each other's content: switching tabs destroys the other tab's
 * icons and rebuilds the current tab's list if it is empty. Gift and action sends both go through
 * ChatComponent, then close the panel through OnBgBtnClick, which also signals that the input box
 * should be shown again.
 */
using System.Collections.Generic;
using Avatar;
using Avatar.DownloadPlugin;
using BestHTTP;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class UI_CommonGiveGiftOrAnimationElement : MonoBehaviour
{
    static string PATH =
        "Prefab/Game/PublicOldGame/AB/UI_CommonGiveGiftOrAnimationElement";

    [SerializeField] public Button BgBtn;
    [SerializeField] public Button AddFriendBtn;
    [SerializeField] public Button AddNumBtn;
    [SerializeField] public Button SubtractNumBtn;
    [SerializeField] public Button GiveBtn;
    [SerializeField] public Button SendBtn;
    [SerializeField] public Image IconImg;
    [SerializeField] public Image CoinImg;
    [SerializeField] public InputField InputField;
    [SerializeField] public RectTransform Content;
    [SerializeField] public Text NameText;
    [SerializeField] public Text PriceText;
    [SerializeField] public Button GiftBtn;
    [SerializeField] public Button ActBtn;
    [SerializeField] public Button HomeBtn;
    [SerializeField] public Image GameLevelIcon;
    [SerializeField] public RectTransform GameStars;
    [SerializeField] public RectTransform ScrollView;
    [SerializeField] public RectTransform Panel;
    [SerializeField] public AnimationListElement AnimationListElement;
    
    /// <summary>
    /// Init sets this, so it always points to the panel created most recently.
    /// </summary>
    public static UI_CommonGiveGiftOrAnimationElement Instance;

    /// <summary>
    /// Stays null until a gift is both picked and confirmed as downloaded locally; OnGiveBtnClick
    /// does nothing while it is null.
    /// </summary>
    public UI_IMGiftIconElementData CurGiftData;

    /// <summary>
    /// Gift count, kept within 1 to 99 by the buttons and by the input field listener.
    /// </summary>
    public int CurNum = 1;

    public UsersData CurUser;

    public List<UI_IMGiftIconElement> GiftIconList = new List<UI_IMGiftIconElement>();

    public List<UI_IMAnimationElement> ActIconList = new List<UI_IMAnimationElement>();
    private AnimationConfigData CurActData;
    private UI_GameLevelElement levelElement;

    private void Awake()
    {
        // Registered here and removed in OnDestroy, so the coin text keeps up with balance changes
        // while the panel exists.
        MsgMgr.AddListener(UIEventID.UpdateCoin, UpdateCoin);
    }

    private void UpdateCoin(EventMessage msg)
    {
        PriceText.text = Singleton<BaseModel>.Instance.Coin.ToString();
    }

    void Init(UsersData curUser)
    {
        Instance = this;
        
        levelElement = transform.Find("Bg/GameObject/GameObject/GameLevel").GetComponent<UI_GameLevelElement>();

        BgBtn.onClick.AddListener(OnBgBtnClick);
        AddFriendBtn.onClick.AddListener(OnAddFriendBtnClick);
        AddNumBtn.onClick.AddListener(OnAddNumBtnClick);
        SubtractNumBtn.onClick.AddListener(OnSubtractNumBtnClick);
        GiveBtn.onClick.AddListener(OnGiveBtnClick);
        GiftBtn.onClick.AddListener(OnChageGiftBtnClick);
        ActBtn.onClick.AddListener(OnChageActBtnClick);

        // For the current user's own profile the home button is hidden and never given a listener.
        if (curUser?.userId == Singleton<BaseModel>.Instance.userId)
        {
            HomeBtn.Hide();
        }
        else
        {
            HomeBtn.onClick.AddListener(OnHomeBtnClick);
        }

        CurUser = curUser;

        NameText.text = curUser.nickName;
        this.Load(curUser.halfBodyImg, str => { IconImg.sprite = str.ToSprite(); }, LRUCacheGCLevel.High);
        CreateGift();

        // 手动复位表情礼物按钮状态
        GiftBtn.transform.Find("Checkmark").Show();
        ActBtn.transform.Find("Checkmark").Hide();
        ActBtn.GetComponentInChildren<Text>().color = Color.gray;
        GiftBtn.GetComponentInChildren<Text>().color = Color.black;

        CheackIsFriend();

        FecthUseGameLevel();
        
        AnimationListElement.Hide();
    }

    /// <summary>
    /// 查询当前用户当前正在玩的游戏及所处的游戏等级
    /// </summary>
    private void FecthUseGameLevel()
    {
        // The request asks for the target user's level in the game currently stored in BaseModel.
        UserSegmentClientVO data = new UserSegmentClientVO();
        data.gameId = Singleton<BaseModel>.Instance.gameId;
        data.targetUserId = CurUser.userId;
        MonoSingleton<NetMain>.Instance.Send(AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_GAME_FETCH_USER_GAMELEVEL,
            JsonMapper.ToJson(data), onUserGameLevel);
    }
    
    
    /// <summary>
    /// On success it reads data.gameSegment from the response; when the request fails, the level
    /// display is left unchanged.
    /// </summary>
    void onUserGameLevel(HTTPRequest originalRequest, HTTPResponse response)
    {
        if(response.IsSuccess)
        {
            string dataAsText = response.DataAsText;
            JsonData jd = JsonMapper.ToObject(dataAsText);
            Debug.Log(dataAsText);
            var gameSegment = JsonMapper.ToObject<GameSegmentData>(jd["data"]["gameSegment"].ToJson());
            levelElement.SetGameLevel(gameSegment);
        }
    }

    /// <summary>
    /// 判断当前界面用户是否已经为好友
    /// </summary>
    void CheackIsFriend()
    {
        if (CurUser.userId != Singleton<BaseModel>.Instance.userId)
        {
            // CheackIsFriend passes itself to IsFriend as the callback argument, and the return
            // value decides visibility right away.
            if (Singleton<FriendModel>.Instance.IsFriend(CurUser.userId, CheackIsFriend))
            {
                AddFriendBtn.Hide();
            }
            else
            {
                AddFriendBtn.Show();
            }
        }
        else
        {
            AddFriendBtn.Hide();
        }
    }

    private void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.UpdateCoin, UpdateCoin);
        for (int i = 0; i < GiftIconList.Count; i++)
        {
            // Removes the handlers added in CreateGift so the gift icons no longer call back into
            // this destroyed panel.
            GiftIconList[i].OnClickGift -= SetCurGiftData;
        }
    }

    void CreateGift()
    {
        // Only the first gift in the list is highlighted by default.
        bool isFirst = false;
        for (int i = 0; i < Singleton<ChatModel>.Instance.giftList.Count; i++)
        {
            var itemd = Singleton<ChatModel>.Instance.giftList[i];
            var giftData = new UI_IMGiftIconElementData(itemd);
            var item = UI_IMGiftIconElement.Create(Content, giftData);
            item.OnClickGift += SetCurGiftData;
            GiftIconList.Add(item);
            if (!isFirst)
            {
                item.IsShowSelect(true);
                // The first gift only looks selected at this point. The download callback sets
                // CurGiftData only if the gift is local, no other gift has been chosen yet and the
                // icon is still in GiftIconList.
                CurGiftData = null;
                DownLoadDataExtend.CheckGift(giftData.NetData.id, (state) =>
                {
                    // 还没下载成功，不可选择
                    if (state != ResLocalState.Local)
                    {
                        return;
                    }

                    if (CurGiftData != null || !GiftIconList.Contains(item))
                    {
                        return;
                    }

                    CurGiftData = giftData;
                });

                isFirst = true;
            }
        }

        PriceText.text = Singleton<BaseModel>.Instance.Coin.ToString();

        // Values over 99 are clamped, so typing 150 sets CurNum to 99, shows the tip and writes
        // "99" back. An empty string leaves CurNum as it was.
        InputField.onValueChanged.AddListener((string str) =>
        {
            if (!string.IsNullOrEmpty(str))
            {
                CurNum = int.Parse(str);
                if (CurNum > 99)
                {
                    CurNum = 99;
                    MessageBoxExtension.ShowTip("赠送礼物最大数量为99");
                }

                InputField.text = CurNum.ToString();
            }
        });
    }

    void CreateAnimation()
    {
    }

    /// <summary>
    /// Picking a different gift resets the count to 1 and highlights only the matching icon;
    /// clicking the gift already selected changes nothing.
    /// </summary>
    void SetCurGiftData(UI_IMGiftIconElementData giftData)
    {
        if (CurGiftData != giftData)
        {
            CurNum = 1;
            InputField.text = "1";
            CurGiftData = giftData;
            for (int i = 0; i < GiftIconList.Count; i++)
            {
                GiftIconList[i].IsShowSelect(GiftIconList[i].GiftData == giftData);
            }
        }
    }

    public static UI_CommonGiveGiftOrAnimationElement Create(Transform parent, UsersData curUser)
    {
        var go = ResLoader.LoadAndCreat(PATH, parent);
        var view = go.GetComponent<UI_CommonGiveGiftOrAnimationElement>();
        // Resets the scale and position after the prefab is parented, before Init fills in the
        // content.
        view.transform.LocalScale(Vector3.one).LocalPosition(Vector3.zero);
        
        view.Init(curUser);
        return view;
    }

    #region 按钮回调

    /// <summary>
    /// 最外层Panel点击事件，也是预览界面底部返回按钮
    /// </summary>
    public void OnBgBtnClick()
    {
        // Also used after a gift or action has been sent, so every closing path sends
        // ChangeUIPanel with true.
        Destroy(gameObject);
        // 事件驱动，显示隐藏输入框
        MsgMgr.SendMessage(UIEventID.ChangeUIPanel, true);
    }

    /// <summary>
    /// 加好友（跳转到添加好友页面）
    /// </summary>
    void OnAddFriendBtnClick()
    {
        UserVO user = new UserVO();
        // The user id is cast to int to fit the UserVO field.
        user.id = (int) CurUser.userId;
        user.nickName = CurUser.nickName;
        user.headUrl = CurUser.headUrl;
      
        UIAdapter.JumpToPage("UI_AddFriendPanel", true, new UI_AddFriendPanelData()
        {
            userVo = user
        });
    }

    void OnAddNumBtnClick()
    {
        CurNum++;
        // For example, at 99 a press first makes 100, which is clamped back to 99 with the tip.
        if (CurNum > 99)
        {
            CurNum = 99;
            MessageBoxExtension.ShowTip("赠送礼物最大数量为99");
        }

        InputField.text = CurNum.ToString();
    }

    void OnSubtractNumBtnClick()
    {
        CurNum--;
        // The count never drops below 1.
        if (CurNum < 1)
        {
            CurNum = 1;
        }

        InputField.text = CurNum.ToString();
    }

    void OnGiveBtnClick()
    {
        if (CurGiftData != null && CurGiftData.NetData != null)
        {
            // CurGiftData is read again when the download check answers, so it uses whatever gift
            // is selected at that moment.
            DownLoadDataExtend.CheckGift(CurGiftData.NetData.id, (state) =>
            {
                // 还没下载成功，不可选择
                if (state != ResLocalState.Local)
                {
                    return;
                }
                if (CurNum < 1)
                {
                    MessageBoxExtension.ShowTip("礼物数量至少为1");
                    return;
                }

                //4584: [礼物赠送]余额不足时，其提示应为 “金币不足”
                if (Singleton<BaseModel>.Instance.Coin >= CurGiftData.NetData.coinPrice * CurNum)
                {
                    GiftBodyData giftData = new GiftBodyData();
                    GiftContentData content = new GiftContentData();
                    content.receiveName = CurUser.nickName;
                    content.giftNum = CurNum;
              
                    // The receiver name and count go into a JSON string in content, while the gift
                    // id is set as its own field.
                    giftData.content = JsonMapper.ToJson(content);
                    giftData.GiftId = CurGiftData.NetData.id;
                    ChatComponent.Instance.SendMsg(giftData, MsgType.GIFT);
                    // The gift is sent and also shown locally in the chat as the current user's
                    // message before the panel closes.
                    ChatComponent.Instance.ShowMsg(true, MsgType.GIFT, ChatComponent.Instance.NickName(), giftData);
                    OnBgBtnClick();
                }
                else
                {
                    MessageBoxExtension.ShowTip("金币不足");
                }
            });
            
        }
    }

    /// <summary>
    /// Switches to the gift tab and swaps the tab icons and colours. Gift icons are rebuilt only
    /// when the action tab has cleared them, so switching back keeps any gift already created.
    /// </summary>
    void OnChageGiftBtnClick()
    {
        GiftBtn.transform.Find("Checkmark").Show();
        ActBtn.transform.Find("Checkmark").Hide();
        GiftBtn.transform.Find("Icon").GetComponent<Image>().sprite =
            ResLoader.Load<Sprite>("UI/Game/PublicOldGame/AB/im_game_icon_liwu_yixuan");
        ActBtn.transform.Find("Icon").GetComponent<Image>().sprite =
            ResLoader.Load<Sprite>("UI/Game/PublicOldGame/AB/im_game_icon_biaoqing_weixuan");
        ActBtn.GetComponentInChildren<Text>().color = Color.gray;
        GiftBtn.GetComponentInChildren<Text>().color = Color.black;

        Panel.Show();
        AnimationListElement.Hide();
        ScrollView.Show();

        for (int i = 0; i < ActIconList.Count; i++)
        {
            Destroy(ActIconList[i].gameObject);
        }

        ActIconList.Clear();
        if (GiftIconList.Count == 0)
        {
            CreateGift();
        }

        AnimationListElement.HideSeperatorLine(true);
    }

    /// <summary>
    /// Switches to the action tab. The action list is set up only on the first visit, using the
    /// target user's gender type.
    /// </summary>
    void OnChageActBtnClick()
    {
        GiftBtn.transform.Find("Checkmark").Hide();
        ActBtn.transform.Find("Checkmark").Show();
        GiftBtn.transform.Find("Icon").GetComponent<Image>().sprite =
            ResLoader.Load<Sprite>("UI/Game/PublicOldGame/AB/im_game_icon_liwu_weixuan");
        ActBtn.transform.Find("Icon").GetComponent<Image>().sprite =
            ResLoader.Load<Sprite>("UI/Game/PublicOldGame/AB/im_game_icon_biaoqing_yixuan");


        GiftBtn.GetComponentInChildren<Text>().color = Color.gray;
        ActBtn.GetComponentInChildren<Text>().color = Color.black;

        Panel.Hide();
        ScrollView.Hide();

        AnimationListElement.Show();
        if (!AnimationListElement.isInit)
        {
            AnimationListElement.Init(2, 16, OnAnimItemClick, OnAnimItemLongPress,CurUser.GenderType);
        }

        #region 预留

        for (int i = 0; i < GiftIconList.Count; i++)
        {
            // Each handler is removed before its icon is destroyed, which matches what OnDestroy
            // does.
            GiftIconList[i].OnClickGift -= SetCurGiftData;
            Destroy(GiftIconList[i].gameObject);
        }

        GiftIconList.Clear();
        if (ActIconList.Count == 0)
        {
            CreateAnimation();
        }

        #endregion

        AnimationListElement.HideSeperatorLine(true);
    }

    /// <summary>
    /// A short tap sends the action right away with an empty showText.
    /// </summary>
    private void OnAnimItemClick(ActionListItem item)
    {
        Debug.Log("[ IM ] 动作列表 item 点击 - " + item.data.id);
        OnSendBtnClick(item,
            new SendAction() {actionId = item.data.id, showText = ""});
    }

    /// <summary>
    /// A long press hides the input box and opens a preview. Confirming the preview copies its
    /// showText onto the item and sends it. Closing the preview shows the input box again.
    /// </summary>
    private void OnAnimItemLongPress(ActionListItem item)
    {
        Debug.Log("[ IM ] 动作列表 item 长按 - " + item.data.id);
        MsgMgr.SendMessage(UIEventID.ChangeUIPanel, false);
        UI_IMAnimationPreviewElement.Create(item, 0, null, vo =>
        {
            item.data.showText = vo.showText;
            OnSendBtnClick(item, vo);
        }).AddCloseListener(() =>
        {
            // 事件驱动，显示隐藏输入框 false为隐藏
            MsgMgr.SendMessage(UIEventID.ChangeUIPanel, true);
        });
    }

    /// <summary>
    /// Remembers the chosen action data and marks only the given element as selected in
    /// ActIconList.
    /// </summary>
    public void SetAnimationXuanzhong(UI_IMAnimationElement element, AnimationConfigData actData)
    {
        CurActData = actData;
        for (int i = 0; i < ActIconList.Count; i++)
        {
            ActIconList[i].SetXuanZhongState(ActIconList[i] == element);
        }
    }

    void OnSendBtnClick(ActionListItem item, SendAction vo = null)
    {
        // Two-person actions can only target another user; choosing yourself shows a tip instead.
        if (Singleton<BaseModel>.Instance.userId != CurUser.userId)
        {
            ActBodyData data = new ActBodyData();
            data.SendUserID = Singleton<BaseModel>.Instance.userId;
            data.TargetUserID = CurUser.userId;
            // The content shows the action name followed by an @ mention of the target's nickname
            // in a fixed colour.
            data.content = $"{item.data.showName}<color=#FC975A>@{CurUser.nickName}</color>";
            data.ActId = item.data.id;
            data.TagId = item.tagId;
            data.ShowText = vo.showText;
            ChatComponent.Instance.SendMsg(data, MsgType.Animation, vo);
            OnBgBtnClick();
        }
        else
        {
            MessageBoxExtension.ShowTip("不能送给自己双人动作");
        }
    }

    /// <summary>
    /// The animation-complete event is raised before jumping to the target user's info page.
    /// </summary>
    void OnHomeBtnClick()
    {
        AvatarAnimEvent.OnAnimComplete();
        UIAdapter.JumpToPage("UI_AvatarInfoPanel", true, new UI_AvatarInfoPanelData()
        {
            userId = CurUser.userId
        });
    }
    #endregion
}
