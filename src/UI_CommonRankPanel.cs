/*
 * Shows the ranking at the end of a round and lets the player change room, switch to observing, or
 * share the result. Create loads the prefab and runs InitUI. InitUI picks the background colour
 * and, for game ids 1 and 2, swaps the scroll list for the double rank list. GameRankInfo fills
 * whichever list is visible, so it depends on InitUI having run first. A TimeControler added to
 * the panel's own object counts down to the next round. The panel destroys itself when a
 * game-start or rematch event arrives, or when the player confirms a room change.
 */
using BestHTTP;
using UnityEngine;
using UnityEngine.UI;

public class UI_CommonRankPanelData : UIPanelData
{
    /// <summary>
    /// Countdown driver, added to this panel's object by the first GameRankInfo call and reused by
    /// later calls.
    /// </summary>
    public TimeControler CurTimeC;
    /// <summary>
    /// Position passed to GameRankInfo and later sent with the observe request.
    /// </summary>
    public int CurPos;
}

public class UI_CommonRankPanel : MonoBehaviour
{
    public const string NAME = "UI_CommonRankPanel";
    public const string PATH = "Prefab/Game/PublicOldGame/AB/UI_CommonRankPanel";
    [SerializeField] public GameObject MultiContent;

    [SerializeField] public GameObject DoubleContent;

    [SerializeField] public GameObject MyScore;

    [SerializeField] public Button ChangeRoomBtn;

    [SerializeField] public Button ObserveBtn;

    [SerializeField] public Text TimeText;

    [SerializeField] public Text TitleText;

    [SerializeField] public Button ShareBtn;

    [SerializeField] public Image ImageBg;

    [SerializeField] public Transform ScrollView;

    [SerializeField] public Transform DoubleRankList;

    /// <summary>
    /// 1-based rank of the local user in the last ranking, copied into the share model; it stays 0
    /// if the user had no row.
    /// </summary>
    private int gameResultNO;

    private UI_CommonRankPanelData mPrivateData;

    // Use this for initialization
    protected void InitUI(IUIData uiData = null)
    {
        // Handlers are attached here rather than in Start, and Create calls InitUI once per panel.
        ChangeRoomBtn.onClick.AddListener(OnChangeRoomBtnClick);
        ObserveBtn.onClick.AddListener(OnObserveBtnClick);
        ShareBtn.onClick.AddListener(OnShareBtnClick);
        TimeText.text = "";
        // The observe button and the score block stay hidden until GameRankInfo finds the local
        // user in the ranking.
        ObserveBtn.gameObject.SetActive(false);
        MyScore.Hide();
        int gameId = BaseModel.Instance.gameId;
        // Game ids not listed keep the prefab's background and the scroll list.
        switch (gameId)
        {
            case 6:
                Color colorBg;
                ColorUtility.TryParseHtmlString("#35977C", out colorBg);
                ImageBg.color = colorBg;
                break;
            case 3:
                Color colorBg2;
                ColorUtility.TryParseHtmlString("#6386C0", out colorBg2);
                ImageBg.color = colorBg2;
                break;
            case 2:
                Color colorBg3;
                ColorUtility.TryParseHtmlString("#DDD6C7", out colorBg3);
                ImageBg.color = colorBg3;
                // Hiding ScrollView is what makes GameRankInfo build UI_DoubleRankElement rows
                // instead of UI_CommonRankElement rows.
                ScrollView.Hide();
                DoubleRankList.Show();
                break;
            case 1:
                Color colorBg4;
                ColorUtility.TryParseHtmlString("#61AE52", out colorBg4);
                ImageBg.color = colorBg4;
                ScrollView.Hide();
                DoubleRankList.Show();
                break;
        }
    }

    public static UI_CommonRankPanel Create(Transform parent)
    {
        UI_CommonRankPanel panel = ResLoader.LoadAndCreat(PATH, parent).GetComponent<UI_CommonRankPanel>();
        panel.InitUI();
        return panel;
    }

    protected void Start()
    {
        // Both events lead to the same close, and OnDestroy removes these same two handlers.
        MsgMgr.AddListener(UIEventID.GameStart, GameStart);
        MsgMgr.AddListener(UIEventID.REMATCH_REQUEST, GameRematch);
    }

    void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.GameStart, GameStart);
        MsgMgr.RemoveListener(UIEventID.REMATCH_REQUEST, GameRematch);
    }

    void GameRematch(EventMessage msg)
    {
        CloseElement();
    }

    void GameStart(EventMessage msg)
    {
        CloseElement();
    }

    void CloseElement()
    {
        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }

    public void GameRankInfo(EventMessage msg, int playerPos)
    {
        // Stored first, so the observe button shown below sends the position from this ranking.
        mData.CurPos = playerPos;
        GameOverRes gameInfo = (GameOverRes)msg.Params[0];
        if (mData.CurTimeC == null)
        {
            mData.CurTimeC = gameObject.AddComponent<TimeControler>();
        }

        mData.CurTimeC.StopCountDown();
        // countdown is in milliseconds and integer division cuts it to whole seconds, e.g. 5500
        // becomes 5; each tick writes the remaining time plus a next-round message into TimeText.
        mData.CurTimeC.InitTotalSecond(gameInfo.countdown / 1000, (str) =>
        {
            TimeText.text = str + "秒后开始下一局";
        }, () =>
        {
        }, 1);
        for (int i = 0; i < gameInfo.rankingList.Count; i++)
        {
            // ScrollView visibility was set by InitUI from the game id; multi rows get a 1-based
            // rank, while double rows get the 0-based index, or -1 for every row when result is 3.
            if (ScrollView.gameObject.active)
            {
                UI_CommonRankElement.Create(gameInfo.rankingList[i], i + 1, MultiContent.transform);
            }
            else
            {
                UI_DoubleRankElement.Create(gameInfo.rankingList[i], gameInfo.result == 3 ? -1 : i, DoubleContent.transform);
            }
            // The local user's row sets the share rank, puts the score in the title, and reveals
            // the score block and the observe button.
            if (gameInfo.rankingList[i].userId == BaseModel.Instance.userId)
            {
                gameResultNO = i + 1;
                TitleText.text = gameInfo.rankingList[i].score.ToString() + "分";
                MyScore.Show();
                ObserveBtn.gameObject.SetActive(true);
                if (gameInfo.rankingList[i].gainedUserScore != null)
                {
                    // The reward popup appears only when gained coin or score is positive; a null
                    // or all-zero gain shows nothing.
                    if (gameInfo.rankingList[i].gainedUserScore.coin > 0 || gameInfo.rankingList[i].gainedUserScore.score > 0)
                    {
                        UI_CommonGoldAlertElement.Create(gameInfo.rankingList[i].gainedUserScore, () =>
                        {
                        });
                    }
                }
            }
        }
    }

    void OnChangeRoomBtnClick()
    {
        var widget = UIAdapter.GetUI<UI_GameCommonDialog>(new UI_GameCommonDialogData()
        {
            title = "是否确定要更换新房间?",
            leftBtnText = "取消",
            rightBtnText = "确认更换"
        });
        widget.Dialog();
        widget.CancelClickCall = () =>
        {
        };

        widget.SureClickCall = () =>
        {
            // Confirming sends a rematch request with an empty JSON body and destroys the panel at
            // once, without waiting for the REMATCH_REQUEST event.
            MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("REMATCH_REQUEST", "{}"));
            CloseElement();
        };
    }

    void OnObserveBtnClick()
    {
        SwitchRoleRequestReq req = new SwitchRoleRequestReq();
        // Role 2 is requested for the position stored by GameRankInfo; before that call CurPos is
        // 0.
        req.role = 2;
        req.position = mData.CurPos;
        MonoSingleton<NetMain>.Instance.Send(
            WSMsgFactory.NetMsg("SWITCH_ROLE_REQUEST", LitJson.JsonMapper.ToJson(req)));
    }

    void OnShareBtnClick()
    {
        ShareInfoModel shareInfo = new ShareInfoModel();
        // Values are read from BaseModel at click time; roomId is narrowed from long to int, and
        // gameResultNO is 0 if the user had no row.
        shareInfo.gId = BaseModel.Instance.gameId;
        shareInfo.groupId = BaseModel.Instance.groupId;
        shareInfo.roomId = (int)BaseModel.Instance.roomId;
        shareInfo.gameType = BaseModel.Instance.gameType;
        shareInfo.gameResultNO = gameResultNO;
        UI_CommonSharePannel widget = UIAdapter.GetUI<UI_CommonSharePannel>
        (new UI_CommonSharePannelData()
        {
            sharePosition = SharePosition.GAME_RESULT,
            infoModel = shareInfo
        });
            widget.Dialog();
    }

    /// <summary>
    /// Creates the data lazily on first read, so a read never returns null; assigning null makes
    /// the next read create a fresh instance.
    /// </summary>
    public UI_CommonRankPanelData mData
    {
        get
        {
            if (mPrivateData == null)
            {
                mPrivateData = new UI_CommonRankPanelData();
            }

            return (UI_CommonRankPanelData)mPrivateData;
        }
        set
        {
            mPrivateData = value;
        } 
    }
}
