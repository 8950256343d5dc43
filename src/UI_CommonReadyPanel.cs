/*
 * Lets the player start a game with friends or by quick match, then opens the game's play screen
 * once a CreateGame event arrives. InitUI stores the panel data, subscribes to CreateGame and, one
 * frame later, opens the loading page. When loading completes, OnFinishLoaded applies the game
 * type to the UI and BaseModel and, for a scheme entry, replays the mode already held in
 * BaseModel.gameType. Quick match connects through NetMain, and CreateSocketSucceed picks the
 * first socket message from BaseModel's gameId, roomId and isLastRoomOrGroup. CreateGameType then
 * routes by gameId.
 */
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using Game.Beast;
using Google.Protobuf;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class UI_CommonReadyPanelData : UIPanelData
{
    public GameId CurGameType;
    /// <summary>
    /// When true, the panel enters a game by itself after loading finishes.
    /// </summary>
    public bool isEnterFromScheme = false;
    /// <summary>
    /// Passed to the group panel as CurUser by the friend button.
    /// </summary>
    public UserVO user;
}

public class UI_CommonReadyPanel : UIPanel
{
    /// <summary>
    /// Copied from the data in InitUI, set by EnterGame and cleared in OnClose; OnFinishLoaded
    /// reads it to decide on auto-entry.
    /// </summary>
    private bool isEnterFromScheme = false;
    public const string NAME = "UI_CommonReadyPanel";

    [SerializeField] public Image IconImg;

    [SerializeField] public Button FriendBtn;

    [SerializeField] public Text FriendBtnText;

    [SerializeField] public Button QuickBtn;

    [SerializeField] public Text QuickBtnText;

    private UI_CommonReadyPanelData mPrivateData;

    protected override void InitUI(IUIData uiData = null)
    {
        // Missing or wrongly typed data falls back to a default instance, so later reads of mData
        // never see null.
        mData = uiData as UI_CommonReadyPanelData ?? new UI_CommonReadyPanelData();
        FriendBtn.onClick.AddListener(OnFriendBtnClick);
        QuickBtn.onClick.AddListener(OnQuickBtnClick);
        isEnterFromScheme = mData.isEnterFromScheme;
        StartCoroutine(CheckDownloadState());
        MsgMgr.AddListener(UIEventID.CreateGame, CreateGameType);
    }

    IEnumerator CheckDownloadState()
    {
        // Waiting one frame puts off the page jump until after InitUI has returned.
        yield return null;
        UI_LoadingMapVerticalPanelData data = new UI_LoadingMapVerticalPanelData();
        // The loading page calls OnFinishLoaded when it finishes, and that is where the game type
        // is applied.
        data._finishLoadBack = OnFinishLoaded;
        UIAdapter.JumpToPage("UI_LoadingMapVerticalPanel", false, data);
    }

    private void OnFinishLoaded()
    {
        SetGameType(mData.CurGameType);
        if (isEnterFromScheme)
        {
            // Scheme entry skips the buttons and replays whichever mode BaseModel.gameType already
            // holds.
            EnterGame();
        }
    }

    private void OnBackClick()
    {
    }

    protected override void OnBackBtnClick()
    {
        // The game server connection is shut down before navigating back.
        MonoSingleton<NetMain>.Instance.ShutDownGameServer();
        UIAdapter.BackToPage(GetBackPageData());
    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnUpdate()
    {
    }

    void OnDestroy()
    {
    }

    void OnFriendBtnClick()
    {
        // With no network, only a tip is shown and gameType is left unchanged.
        if (!Util.NewAvailable)
        {
            MessageBoxExtension.ShowTip("没有连接网络", 30, 1.5f);
            return;
        }
        // gameType 2 marks friend mode and 1 marks quick mode; EnterGame and the join callbacks
        // rely on these values.
        BaseModel.Instance.gameType = 2;
        UIAdapter.JumpToPage("UI_GameCommonGroupPanel", true, new UI_GameCommonGroupPanelData()
        {
            IsMultiplayer = true,
            CurUser = mData.user,
            SkipNumber = 1
        });
    }
    void OnQuickBtnClick()
    {
        if (!Util.NewAvailable)
        {
            MessageBoxExtension.ShowTip("没有连接网络", 30, 1.5f);
            return;
        }
        BaseModel.Instance.gameType = 1;

        MonoSingleton<NetMain>.Instance.Hand(
            CreateSocketSucceed, HandleFailed);

        // Chat init runs right after Hand is called, not from its success callback.
        ChatRoomCtrlImpl.Instance.init();
    }

    void HandleFailed(string error)
    {
        MessageBoxExtension.ShowTip("连接失败", 30, 1.5f);
        Debug.LogError("连接失败 ： " + error);
    }

    public void SetGameType(GameId gameType)
    {
        mData.CurGameType = gameType;
        BaseModel.Instance.gameId = (int)gameType;
        // The icon path ends in the numeric gameId, e.g. gameId 3 loads GameReady_3.
        IconImg.sprite =
            ResLoader.Load<Sprite>(("UI/Game/PublicOldGame/AB/GameReady/GameReady_") + BaseModel.Instance.gameId);
        FriendBtn.GetComponent<Image>().sprite = ResLoader.Load<Sprite>("UI/Game/PublicOldGame/AB/wzq_anniu_huang");
        QuickBtn.GetComponent<Image>().sprite = ResLoader.Load<Sprite>("UI/Game/PublicOldGame/AB/wzq_anniu_lan");
        // Gobang has no quick match, so only the friend button is offered.
        if (gameType == GameId.Gobang)
        {
            QuickBtn.Hide();
        }
        else
        {
            QuickBtn.Show();
        }
    }

    /// <summary>
    /// HTTP callback: the waiting indicator is hidden on every outcome. A bizStatus of 0 stores
    /// roomId and groupId and opens the group panel, any other value shows a retry tip, and a
    /// failed HTTP response is only logged.
    /// </summary>
    private void FriendJoinRoom(HTTPRequest originalRequest, HTTPResponse response)
    {
        MessageBoxExtension.HideWaiting(this);
        if (response.IsSuccess)
        {
            BaseModel.Instance.gameType = 2;
            JsonData widget = JsonMapper.ToObject(response.DataAsText);
            if (int.Parse(widget["bizStatus"].ToString()) == 0)
            {
                BaseModel.Instance.roomId = long.Parse(widget["data"]["roomId"].ToString());
                BaseModel.Instance.groupId = long.Parse(widget["data"]["groupId"].ToString());

                UIAdapter.JumpToPage("UI_GameCommonGroupPanel", true, new UI_GameCommonGroupPanelData()
                {
                    IsMultiplayer = true
                });

            }
            else
            {
                MessageBoxExtension.ShowTip("运气不好在来一次", 30, 1.5f);
            }
        }
        else
        {
            Debug.LogError("服务器异常 : " + response.Message + ",StatusCode = " +
                response.StatusCode);
        }
    }

    /// <summary>
    /// Follows the same steps as FriendJoinRoom, but on bizStatus 0 it stores only roomId, shows
    /// the waiting indicator again and opens the socket; Hand gets no failure callback here.
    /// </summary>
    void QuickJoinRoom(HTTPRequest originalRequest, HTTPResponse response)
    {
        MessageBoxExtension.HideWaiting(this);

        if (response.IsSuccess)
        {
            BaseModel.Instance.gameType = 1;
            JsonData widget = JsonMapper.ToObject(response.DataAsText);
            if (int.Parse(widget["bizStatus"].ToString()) == 0)
            {
                BaseModel.Instance.roomId = long.Parse(widget["data"]["roomId"].ToString());
                Debug.Log("进入游戏RoomId" + BaseModel.Instance.roomId);
                MessageBoxExtension.ShowWaiting(this, false);

                MonoSingleton<NetMain>.Instance.Hand(CreateSocketSucceed, null);

                ChatRoomCtrlImpl.Instance.init();
                
            }
            else
            {
                MessageBoxExtension.ShowTip("运气不好再来一次", 30, 1.5f);
            }
        }
        else
        {
            Debug.LogError("服务器异常 : " + response.Message + ",StatusCode = " +
                response.StatusCode);
        }
    }

    void CreateSocketSucceed()
    {
        // Game ids 8 and above send a CONNECT message with a hand-built JSON of token and version,
        // and return before any room message.
        if (BaseModel.Instance.gameId >= 8)
        {
            MonoSingleton<NetMain>.Instance.Send(new BaseMsg(NewTcpMsgType.CONNECT,
                BaseModel.Instance.gameId, "",
                "{\"token\":\"" + BaseModel.Instance.norrovelUserId + "\",\"v\":\"" + BaseModel.Instance.version + "\"}"));
            return;

        }

        if (BaseModel.Instance.roomId > 0)
        {
            // isLastRoomOrGroup is one-shot: room info is requested once and the flag is cleared,
            // so the next connect joins by id instead.
            if (BaseModel.Instance.isLastRoomOrGroup)
            {
                MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("ROOM_INFO_REQUEST", "{}"));
                BaseModel.Instance.isLastRoomOrGroup = false;
            }
            else
            {
                // e.g. roomId 1234 with the flag clear sends JOIN_ROOM_REQUEST with the user id
                // and 1234; a roomId of 0 or less sends MATCH_ROOM_REQUEST instead.
                JoinRoomReq joinRoomReq = new JoinRoomReq();
                joinRoomReq.userId = BaseModel.Instance.userId;
                joinRoomReq.roomId = (int)BaseModel.Instance.roomId;
                string content = LitJson.JsonMapper.ToJson(joinRoomReq);
                MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("JOIN_ROOM_REQUEST", content));
            }
        }
        else
        {
            MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("MATCH_ROOM_REQUEST", "{}"));
        }
    }

    /// <summary>
    /// CreateGame handler; msg.Params[0] is cast to RoomInfoRes for billiard, gobang and jungle.
    /// </summary>
    public void CreateGameType(EventMessage msg)
    {
        MessageBoxExtension.HideWaiting(this);
        switch ((GameId)BaseModel.Instance.gameId)
        {
            case GameId.Billiard:
                BilliardMapManager.CreateBilliardGame((RoomInfoRes)msg.Params[0]);
                break;
            case GameId.MineSweeping:
                UIAdapter.JumpToPage("UI_MinePlayPanel", true, null);
                break;
            case GameId.Gobang:
                UI_CommonPlayingPanel panel =
                    UIAdapter.JumpToPage("UI_CommonPlayingPanel", true) as UI_CommonPlayingPanel;
                // Players and observers come from the game's model before SetGameStatus applies
                // the room state.
                panel.UpdatePlayersAndObservers(GobangModel.Instance.GetAllPlayer(),
                    GobangModel.Instance.GetAllObservers());
                RoomInfoRes roomInfo = ((RoomInfoRes)(msg.Params[0]));
                panel.SetGameStatus(roomInfo);
                break;
            case GameId.Jungle:
                UI_CommonPlayingPanel panel2 =
                    UIAdapter.JumpToPage("UI_CommonPlayingPanel", true) as UI_CommonPlayingPanel;
                panel2.UpdatePlayersAndObservers(JungleModel.Instance.GetAllPlayer(),
                    JungleModel.Instance.GetAllObservers());
                RoomInfoRes roomInfo2 = ((RoomInfoRes)(msg.Params[0]));
                panel2.SetGameStatus(roomInfo2);
                break;
            case GameId.Running:
                Debug.Log("~~~~~~~~~~~~~~~~~~~进入新游戏场景~~~~~~~~~~~~~~~~~~~~~~~~~~");
                MonoSingleton<LoadSceneHelper>.Instance.Load(SceneName.Game_test_01, () => { });
                break;
            // These ids, like any id not listed, open nothing here, though the waiting indicator
            // is still hidden.
            case GameId.Reversi:
            case GameId.Face2D:
            case GameId.Undercover:
                break;
        }
    }

    public void EnterGame()
    {
        // Setting the flag makes a later OnFinishLoaded auto-enter as well.
        isEnterFromScheme = true;
        // A gameType other than 1 or 2 does nothing.
        if (BaseModel.Instance.gameType == 1)
        {
            OnQuickBtnClick();
        }
        else if (BaseModel.Instance.gameType == 2)
        {
            OnFriendBtnClick();
        }
    }

    protected override void OnClose()
    {
        base.OnClose();
        isEnterFromScheme = false;
        MsgMgr.RemoveListener(UIEventID.CreateGame, CreateGameType);
    }

    protected override void OnHide()
    {
        base.OnHide();
        // Hiding unsubscribes, so CreateGame is ignored until OnShow adds the handler back.
        MsgMgr.RemoveListener(UIEventID.CreateGame, CreateGameType);
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Removing first stops repeated shows, and the add already made in InitUI, from
        // registering the handler more than once.
        MsgMgr.RemoveListener(UIEventID.CreateGame, CreateGameType);
        MsgMgr.AddListener(UIEventID.CreateGame, CreateGameType);
    }

    protected override void ClearUIComponents()
    {
        // Drops the references to the serialized controls.
        IconImg = null;
        FriendBtn = null;
        FriendBtnText = null;
        QuickBtn = null;
        QuickBtnText = null;
    }

    public UI_CommonReadyPanelData mData
    {
        get
        {
            if (mPrivateData == null)
            {
                mPrivateData = new UI_CommonReadyPanelData();
            }

            return (UI_CommonReadyPanelData)mPrivateData;
        }
        set
        {
            // Writes both the base mUIData and the local field, so the base panel and this
            // property hold the same data.
            mUIData = value;
            mPrivateData = value;
        }
    }
}
