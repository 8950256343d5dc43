/*
 * Drives the end-of-match ranking screen. Awake caches the score text, countdown and scroll
 * content. Callers then set the score, run the countdown and build one row per ranked player.
 * Building the rows records the local player's zero-based place, which the share button sends
 * later. The rematch and viewer buttons pass their requests to the assigned RoomPanelPresenter.
 */
using XLua;
using System.Collections.Generic;
using System;

public class ResultRankControl : MineBaseControl {
	
	private UnityEngine.UI.Text _scoreValueTxt = default(UnityEngine.UI.Text);
	private CountdownControl _countdownControl = default(CountdownControl);
	private UnityEngine.RectTransform _content = default(UnityEngine.RectTransform);
	/// <summary>
	/// Holds the rows built by InstantiateItems. That method only appends, so DestoryItems must run
	/// first or the old rows stay in the list beside the new ones.
	/// </summary>
	private List<PlayerRankItemControl> itemControls = new List<PlayerRankItemControl>();

	/// <summary>
	/// Zero-based rank of the local player, set in InstantiateItems. It stays 0 until a row with a
	/// matching userId is found.
	/// </summary>
	private int gameResultNO = default(int);

	private RoomPanelPresenter _roomPanelPresenter;

	
	public RoomPanelPresenter RoomPanelPresenter
	{  
		get { return _roomPanelPresenter; }
		set { _roomPanelPresenter = value; }
	}


	/// <summary>
	/// Looks up the child parts by fixed path. The other methods use these fields, so they assume
	/// Awake has already run.
	/// </summary>
	private void Awake()
	{
		_scoreValueTxt = GetChildComponent<UnityEngine.UI.Text>(transform.gameObject, "TopBar/ScoreValue");
		_countdownControl = GetChildComponent<CountdownControl>(transform.gameObject, "BottomBar/MathingCountdown/Sec");
		_content = GetChildComponent<UnityEngine.RectTransform>(transform.gameObject, "Content/Viewport/Content");
	}

	
	public void SetScoreValue(int score)
	{
		// The G format on an int gives plain digits, so 1500 becomes "1500".
		_scoreValueTxt.text = string.Format("{0:G}" , score);
	}

	
	public void StartCountdown(int time)
	{
		_countdownControl.StartCountDown(time);
	}

	public void StopCountdown()
	{
		_countdownControl.StopCountDown();
	}

	public void OnClickSwitchRoomButton()
	{
		this.RoomPanelPresenter.SendRematchRoomMessage();
	}

	public void OnClickGoViewerButton()
	{
		this.RoomPanelPresenter.SendSwitchRoleMessage(MineData.Role.Viewer , 0);
	}

	public void OnShareBtnClick()
	{
		ShareInfoModel shareModel = new ShareInfoModel();
		shareModel.gId = Singleton<BaseModel>.Instance.gameId;
		shareModel.groupId = Singleton<BaseModel>.Instance.groupId;
		shareModel.roomId = (int)Singleton<BaseModel>.Instance.roomId;
		shareModel.gameType = Singleton<BaseModel>.Instance.gameType;
		shareModel.gameResultNO = this.gameResultNO;

		AlertExtension.Dialog(UIAdapter.GetUI<UI_CommonSharePannel>(new UI_CommonSharePannelData()
		{
			sharePosition = SharePosition.GAME_RESULT,
			infoModel = shareModel,
		})
		, 1f);
	}

	public void DestoryItems()
	{
		if (itemControls != null)
		{
			foreach (var item in itemControls)
			{
				item.DestroySelf();
			}

			itemControls.Clear();
		}
	}

	public void InstantiateItems(GameRankResultData resultData)
	{
		float offsetY = 0f;
		for (int i = 0; i < resultData.rankingList.Count; i++)
		{
			var go = LoadPrefab(_content , "Prefab/Game/Mine/AB/PlayerRankItem");
			go.GetComponent<PlayerRankItemControl>().Replace(resultData.rankingList[i] , i);
			itemControls.Add(go.GetComponent<PlayerRankItemControl>());
			// Adds up each row's height so the content can be sized to hold every row.
			offsetY += go.GetComponent<UnityEngine.RectTransform>().rect.height;

			if (resultData.rankingList[i].userId == Singleton<BaseModel>.Instance.userId)
			{
				this.gameResultNO = i;
				if (resultData.rankingList[i].gainedUserScore != null)
				{
					// The popup opens only when the player gained a positive coin or score amount.
					// A null gain, or one with neither value above zero, shows nothing.
					if (resultData.rankingList[i].gainedUserScore.coin > 0 || resultData.rankingList[i].gainedUserScore.score > 0)
					{
						//获得金币弹窗
						UI_CommonGoldAlertElement.Create(resultData.rankingList[i].gainedUserScore , () => {
						});
					}
				}
			}
		}

		// Width is 0 and height is the summed row heights, so three 100-unit rows give 300.
		_content.sizeDelta = new UnityEngine.Vector2(0 , offsetY);
	}


    public ResultRankControl() {
    }
}
