/// <summary>
/// Drives the running game scene by reacting to room, frame and model events on top of
/// NewGameBaseControl. RegisterUIEvent subscribes coin and role handlers on the shared model
/// observable; these update the RunningSceneUI view or ask RuningGameManager to create gold. Room
/// info first removes interpolated transforms and restores player effects, then builds players
/// normally or in frame mode depending on the message type and room Status, and finally passes
/// control to the base class. Frame start adds the interpolated transforms back. Most members first
/// hand the call to a non-null XLua hotfix bridge and skip their body.
/// </summary>
public class RunningGameControl : NewGameBaseControl {
    private static XLua.DelegateBridge _c__Hotfix0_ctor;
    
    	

    private static XLua.DelegateBridge __Hotfix0_RegisterUIEvent;
	private static XLua.DelegateBridge __Hotfix0_OnCoinChange;
	private static XLua.DelegateBridge __Hotfix0_OnChangeRole;
	private static XLua.DelegateBridge __Hotfix0_RoomInfoLogic;
	private static XLua.DelegateBridge __Hotfix0_CreatePlayer;
	private static XLua.DelegateBridge __Hotfix0_FrameStartLogic;
    public RunningGameControl(IBaseSceneUI gameView) : base(gameView) {
        // This runs before the hotfix check, so when the current data has Status 3 it is replayed
        // through UpdateRoomInfo even if a hotfix replaces the rest of the constructor.
        if (ModelHandle.GetInstance().GetCurrentAllData().Status == 3) {
            UpdateRoomInfo(1022, ModelHandle.GetInstance().GetCurrentAllData());
        }
        var hotfix = _c__Hotfix0_ctor;
        if (hotfix != null) {
            hotfix.__Gen_Delegate_Imp409(this, gameView);
            return;
        }
    }

    public override void RegisterUIEvent() {
        var hotfix = __Hotfix0_RegisterUIEvent;
        if (hotfix != null) {
            hotfix.__Gen_Delegate_Imp101(this);
            return;
        }
        base.RegisterUIEvent();
        // Both handlers are registered against the view on the shared observable, one for player
        // model changes and one for coin data.
        ModelHandle.GetInstance().GetDataObservable()
            .AddObserver(this._gameView,
                new Subscriber<UIPlayerModel>(this.OnChangeRole));
        ModelHandle.GetInstance().GetDataObservable()
            .AddObserver(this._gameView,
                new Subscriber<GolodInifo>(this.OnCoinChange));
    }


		private void BaseRegisterUIEvent()
        {
            base.RegisterUIEvent();
        }
	

	private void OnCoinChange(int type, GolodInifo coinData) {
        var hotfix = __Hotfix0_OnCoinChange;
        if (hotfix != null) {
            hotfix.__Gen_Delegate_Imp729(this, type, coinData);
            return;
        }
        // A pickup only adds the coin amount to the scene counter and returns. ADD_GOLD_COIN
        // spawns gold instead, and any other type is ignored.
        if (type == (int)NewGameUICode.PICKUP_COIN_ACTION) {
            ((RunningSceneUI)this._gameView).AddCoinNum(coinData.amount);
            return;
        }
        if (type == (int)NewGameUICode.ADD_GOLD_COIN) {
            RuningGameManager.GetInstance().CreateGold(coinData);
        }
    }

    private void OnChangeRole(int type, UIPlayerModel playerModel) {
        var hotfix = __Hotfix0_OnChangeRole;
        if (hotfix != null) {
            hotfix.__Gen_Delegate_Imp729(this, type, playerModel);
            return;
        }
        // Only attack actions change the player's displayed role and post a battle report with the
        // attacker's data, looked up by id.
        if (type == (int)NewGameUICode.ATTACK_ACTION) {
            this._gameView.ChangeRole(playerModel.UserId, (int) playerModel.Role);
            ((RunningSceneUI)this._gameView).BattleReport(
                ModelHandle.GetInstance().GetUIUserDataById(playerModel.AttackerUserId), playerModel);
        }
    }

    protected override void RoomInfoLogic(int type, RoomInfo a) {
        var hotfix = __Hotfix0_RoomInfoLogic;
        if (hotfix != null) {
            hotfix.__Gen_Delegate_Imp729(this, type, a);
            return;
        }
        // These two calls run on every room update, before any player is built.
        RuningGameManager.GetInstance().RemoveInterpolatedTransformFromSelf();
        RuningGameManager.GetInstance().RestorePlayerEffect();
        // ROOM_INFO with Status 1 or 2 builds players normally. LOAD_INFO or GAME_START with
        // Status 3 builds them in frame mode.
        if (type == (int)NewGameNetCode.ROOM_INFO && (a.Status == 1 || a.Status == 2)) {
            CreatePlayer(false);
            if (Singleton<GameMananger>.Instance.CurrentGameScene == GameScenes.ReadyScene) {
                MsgMgr.SendMessage(UIEventID.SceneLoadingEnd, new object[0]);
            }
        }
        if ((type == (int)NewGameNetCode.LOAD_INFO || type == (int)NewGameNetCode.GAME_START) && a.Status == 3) {
            CreatePlayer(true);
        }
        // Base logic runs last, after the players exist.
        base.RoomInfoLogic(type, a);
    }

    private void BaseRoomInfoLogic(int type, RoomInfo a) {
        base.RoomInfoLogic(type, a);
    }

    protected override void CreatePlayer(bool isFrameMode) {
        var hotfix = __Hotfix0_CreatePlayer;
        if (hotfix != null) {
            hotfix.__Gen_Delegate_Imp418(this, isFrameMode);
            return;
        }
        // Only the normal path resets the manager first; frame mode adds players on top of the
        // existing state.
        if (!isFrameMode) {
            RuningGameManager.GetInstance().Reset();
        }
        var _allUIPlayersData = ModelHandle.GetInstance().GetAllUIPlayersData();
        for (var i = 0; i < _allUIPlayersData.Count; i++) {
            RuningGameManager.GetInstance().CreatePlayer(_allUIPlayersData[i], isFrameMode);
        }
    }

    private void BaseCreatePlayer(bool isFrameMode) {
        base.CreatePlayer(isFrameMode);
    }

    protected override void FrameStartLogic() {
        var hotfix = __Hotfix0_FrameStartLogic;
        if (hotfix != null) {
            hotfix.__Gen_Delegate_Imp101(this);
            return;
        }
        // Base frame-start logic runs before interpolation is re-added, undoing the removal done
        // in RoomInfoLogic.
        base.FrameStartLogic();
        RuningGameManager.GetInstance().AddInterpolatedTransformToSelf();
        ((RunningSceneUI)this._gameView).ShowVampireCountDown();
    }

    private void BaseFrameStartLogic() {
        base.FrameStartLogic();
    }
}
