/*
 * Shows the matchmaking overlay while waiting for an opponent. Create instantiates the prefab
 * under a parent and calls Init. Init wires up the invite button, sets a background for the
 * current game and subscribes to match events. GAME_READY switches the status text to ready.
 * GameStart and REMATCH_REQUEST destroy the overlay, and OnDestroy unsubscribes the same three
 * handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameCommonMatchElement : MonoBehaviour
{
    private static string PATH = "Prefab/Game/PublicOldGame/AB/UI_GameCommonMatchElement";

    public TimeControler CurTimer;

    //邀请按钮
    [SerializeField] public Button InviteBtn;
    [SerializeField] public Image ImageBg;
    [SerializeField] public Text TimeText;

    private void Init()
    {
        InviteBtn.onClick.AddListener(OnInviteBtnClick);
        // The sprite path is built from the current gameId, so each game needs its own background
        // asset.
        ImageBg.sprite =ResLoader.Load<Sprite>("UI/Game/PublicOldGame/AB/GameMatch/Game_match_GameId_" + Singleton<BaseModel>.Instance.gameId + "_bg");
        // For Gobang the background is loaded but hidden.
        if (Singleton<BaseModel>.Instance.gameId == (int)GameId.Gobang )
        {
            ImageBg.enabled = false;
        }
        // These subscriptions must match the removals in OnDestroy; a listener left behind would
        // be invoked on a destroyed object.
        MsgMgr.AddListener(UIEventID.GameStart,GameStart);
        MsgMgr.AddListener(UIEventID.REMATCH_REQUEST,GameRematch);
        MsgMgr.AddListener(UIEventID.GAME_READY,GameReady);
    }

    private void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.GameStart,GameStart);
        MsgMgr.RemoveListener(UIEventID.REMATCH_REQUEST,GameRematch);
        MsgMgr.RemoveListener(UIEventID.GAME_READY,GameReady);
    }

    private void GameReady(EventMessage msg)
    {
        changeText(true);   
    }

    private void GameStart(EventMessage msg)
    {
        CloseElement();
    }

    private void GameRematch(EventMessage msg)
    {
        CloseElement();
    }

    void CloseElement()
    {
        // Either event may arrive after the object is already gone; the check avoids acting on it
        // then.
        if(gameObject != null)
        {
            GameObject.Destroy(this.gameObject);
        }
    }
    public void changeText(bool ready)
    {
        // True shows the "starting soon" text; false shows the "searching for players" text.
        TimeText.text = ready ? "游戏即将开始……" : "正在寻找玩家…… ";
    }

    public static UI_GameCommonMatchElement Create(Transform parent, int totalTime = 3)
    {
        UI_GameCommonMatchElement instance = ResLoader.LoadAndCreat(PATH, parent).GetComponent<UI_GameCommonMatchElement>();
        instance.Init();
        return instance;
    }

    /// <summary>
    /// 创建界面
    /// </summary>
    /// <param name="parent">父体</param>
    /// <param name="ready">是否处于准备状态</param>
    /// <returns></returns>
    public static UI_GameCommonMatchElement Create(Transform parent, bool ready)
    {
        UI_GameCommonMatchElement instance = ResLoader.LoadAndCreat(PATH, parent).GetComponent<UI_GameCommonMatchElement>();
        instance.Init();
        // Unlike the other overload, this one sets the status text at creation, for an overlay
        // opened in an already-ready state.
        instance.changeText(ready);
        return instance;
    }
    

    private void OnInviteBtnClick()
    {
        // The share data is filled from the current game, group and room, so the invite points at
        // this room.
        ShareInfoModel shareInfoModel = new ShareInfoModel();
        shareInfoModel.gId = Singleton<BaseModel>.Instance.gameId;
        shareInfoModel.groupId = Singleton<BaseModel>.Instance.groupId;
        // roomId is narrowed to int for the share model.
        shareInfoModel.roomId = (int)Singleton<BaseModel>.Instance.roomId;
        shareInfoModel.gameType = Singleton<BaseModel>.Instance.gameType;
        AlertExtension.Dialog(UIAdapter.GetUI<UI_CommonSharePannel>(new UI_CommonSharePannelData() { sharePosition = SharePosition.GAME, infoModel = shareInfoModel }, true), 1f);
    }

}
