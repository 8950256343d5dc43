/*
 * Hosts the Minesweeper play screen. Initialising marks the user as in a game and loads the scene,
 * and after that global UI events drive the panel. Creating a room removes the match element, game
 * start shows the start element, and game over shows the over element. Game over then jumps to a
 * level animation page carrying the event message, and resuming with that page's data builds the
 * rank panel. Leaving goes through a confirm dialog to OnCloseGame, which tears down the room, the
 * connection and the caches, then returns to the IM framework page.
 */
using XLua;
using System;

public class UI_MinePlayPanelData : UIPanelData {
	
    public UI_MinePlayPanelData() {
    }
}

public class UI_MinePlayPanel : UIPanel {
	public UI_GameButtonBarElement _gameButtonBarElement;
	public UnityEngine.Transform RankPanel;
	public UnityEngine.Transform MapPanel;

	public const string NAME = "UI_MinePlayPanel";

	UI_MinePlayPanelData mPrivateData = null;

	protected override void InitUI(IUIData uiData = null)
	{
		Singleton<BaseModel>.Instance.HasInGame = true;

		// Assigned through the mData setter, which also fills mUIData. A missing or mismatched
		// uiData falls back to empty data, and that empty data reaches mUIData as well.
		mData = uiData as UI_MinePlayPanelData;

		if (mData == null)
		{
			mData = new UI_MinePlayPanelData();
		}

		//加载场景
		MonoSingleton<LoadSceneHelper>.Instance.Load(SceneName.Minesweeper, () => {

		});
	}


	private void OnApplicationFocus(bool hasFocus) {
		if (hasFocus)
		{
			Singleton<MineModel>.Instance.CheckLastRoom();
		}
	}

	protected override void RegisterUIEvent()
	{
		MsgMgr.AddListener(UIEventID.QuitGame, OnQuitGame);
		MsgMgr.AddListener(UIEventID.GameOver, GameOver);
		MsgMgr.AddListener(UIEventID.GameStart, GameStart);
		MsgMgr.AddListener(UIEventID.CreateGame, OnRoomInfo); //房间信息
	}

    /// <summary>
    /// Removes the same four listeners that RegisterUIEvent adds, so a destroyed panel is no longer
    /// called by later events.
    /// </summary>
    private void OnDestroy() {
		MsgMgr.RemoveListener(UIEventID.GameOver, GameOver);
		MsgMgr.RemoveListener(UIEventID.QuitGame, OnQuitGame);
		MsgMgr.RemoveListener(UIEventID.GameStart, GameStart);
		MsgMgr.RemoveListener(UIEventID.CreateGame, OnRoomInfo);
	}

	/// <summary>
	/// 房间信息
	/// </summary>
	/// <param name="msg"></param>
	private void OnRoomInfo(EventMessage msg)
	{
		var overPanel = MapPanel.GetComponentInChildren<UI_GameCommonMatchElement>();
		if (overPanel != null && overPanel.gameObject != null)
		{
			UnityEngine.Object.Destroy(overPanel.gameObject);
		}
	}

	/// <summary>
	/// 游戏开始
	/// </summary>
	/// <param name="msg"></param>
	private void GameStart(EventMessage msg)
	{
		// Any open common dialog, such as the leave confirmation, is closed before the start
		// element appears.
		var uiDialog = UIAdapter.GetUI<UI_GameCommonDialog>();
		if (uiDialog != null && uiDialog.gameObject != null)
		{
			UnityEngine.Object.Destroy(uiDialog.gameObject);
		}
		UI_GameCommonStartElement.Create(MapPanel, 3);
	}


	/// <summary>
	/// 游戏结束
	/// </summary>
	/// <param name="msg"></param>
	private void GameOver(EventMessage msg)
	{
		UI_GameCommonOverElement.Create(MapPanel, () => {
			UI_CommonGameLevelAniPanelData uIData = new UI_CommonGameLevelAniPanelData() { msg = msg };
			UIAdapter.JumpToPage(UI_CommonGameLevelAniPanel.NAME, false, uIData);
		}, 3);
	}

    protected override void OnHide()
	{
		canvasGroup.alpha = 1;
		canvasGroup.blocksRaycasts = true;
	}

    protected override void OnResume(IUIData uiData = null)
	{
		var data = uiData as UI_CommonGameLevelAniPanelData;

		// Only data of type UI_CommonGameLevelAniPanelData, like the data built in GameOver,
		// creates a rank panel. Any other resume data is ignored.
		if (uiData != null)
		{
			if (data != null)
			{
				UI_CommonRankPanel.Create(RankPanel).GameRankInfo(data.msg , 0);
			}
		}

	}

	private void OnQuitGame(EventMessage msg)
	{
		OnBackBtnClick();
	}

    protected override void OnUpdate()
	{

	}

	/// <summary>
	/// Opens a confirm dialog whose title depends on whether the room is still Preparing. Only the
	/// confirm button leads to OnCloseGame, and cancel does nothing.
	/// </summary>
	protected override void OnBackBtnClick()
	{
		//正在匹配❤// 显示 正在匹配对手  是否退出该房间
		//比赛结束 ui展示界面  显示 是否确定要离开当前游戏房间
		UI_GameCommonDialog dialogui = UIAdapter.GetUI<UI_GameCommonDialog>(new UI_GameCommonDialogData(){
			title = Singleton<MineModel>.Instance.RoomStatus != MineData.GameState.Preparing ? "是否确定要离开当前游戏房间？ " : "正在寻找对⼿，是否退出该房间？ ",
			leftBtnText = "取消",
			rightBtnText = "确认退出",
		});
		AlertExtension.Dialog(dialogui);

		dialogui.CancelClickCall = () => { };
		dialogui.SureClickCall = () =>
		{
			OnCloseGame();
		};


	}

    public void OnCloseGame()
	{
		LRUCacheManager.ClearImageCache(LRUCacheGCLevel.Low);

		UI_IMAnimationPreviewElement.ExitGameDestroy();

		Avatar.AvatarAnimEvent.OnAnimComplete();

		// The leave request is sent before ShutDownGameServer is called, which keeps it ahead of
		// the connection teardown.
		MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("LEAVE_ROOM_REQUEST", "{}"));

		MonoSingleton<LoadSceneHelper>.Instance.Load(SceneName.Game , ()=>{
			
		});

		MonoSingleton<NetMain>.Instance.ShutDownGameServer();
		UnityCallOtherPlatform.leaveChannel();
		// Cleared here to pair with the flag set in InitUI.
		Singleton<BaseModel>.Instance.HasInGame = false;
		UIAdapter.Dispose(UI_IMFrameworkPanel.NAME);

		UIAdapter.JumpToPage(UI_IMFrameworkPanel.NAME, true, null, false, true);
		Singleton<HomeHallModel>.Instance.ClearGameList();
		MonoSingleton<UIABManager>.Instance.DisposeCache(false);
	}

	
	protected override void ClearUIComponents()
	{

	}


	/// <summary>
	/// The getter lazily creates empty data, so it never returns null. The setter keeps mUIData and
	/// mPrivateData the same.
	/// </summary>
	public UI_MinePlayPanelData mData
	{  
		get
		{
			if (mPrivateData == null)
			{
				mPrivateData = new UI_MinePlayPanelData();
			}
			return mPrivateData;
		}
		set
		{
			mUIData = value;
			mPrivateData = value;
		}
	}

    public UI_MinePlayPanel() {
    }
}
