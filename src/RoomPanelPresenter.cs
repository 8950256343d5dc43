using System;
using System.Collections.Generic;
using UnityEngine;

public class RoomPanelPresenter
{
	private readonly IRoomDataOperation _roomDataOperation;
	private readonly IPlayerPanelAction _playerPanelAction;
	private readonly IActionPanelAction _actionPanelAction;
	private readonly IPopPanelAction _popPanelAction;

	public RoomPanelPresenter(IPlayerPanelAction panelAction,IActionPanelAction actionPanelAction, IPopPanelAction popPanelAction,IRoomDataOperation operation) {
		_playerPanelAction = panelAction;
		_actionPanelAction = actionPanelAction;
		_popPanelAction = popPanelAction;
		_roomDataOperation = operation;
	}

	public void GoToMine() {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.GoToMine is hotfix");
#endif

		_roomDataOperation?.RequestMatchRoom(requestDelegate: (roomId) => {
			if (roomId > 0) {
				MineData.RoomId = roomId;
			}
		});
	}

	public void LeaveRoomHandle() {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.LeaveRoomHandle is hotfix");
#endif

		_roomDataOperation.SendLeaveRoomMessage(MineData.RoomId);
		_roomDataOperation.Release();

		if (_playerPanelAction != null) {
			_playerPanelAction.CancelLoopMessage();
		}
		
		_popPanelAction.ShowToast("退出房间");
	}

	internal void SendRematchRoomMessage() {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.SendRematchRoomMessage is hotfix");
#endif
		_roomDataOperation.SendRematchMessage();
	}

	internal void SendSwitchRoleMessage(MineData.Role role, int position = 0) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.SendSwitchRoleMessage is hotfix");
#endif
		
		_roomDataOperation.SendSwitchRoleMessage(role, position);
	}

	internal void SendLineUpMessage(bool lineUP) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.SendLineUpMessage is hotfix");
#endif
		_roomDataOperation.SendLineUpMessage(lineUP);
	}

	public void MessageLoop() {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.MessageLoop is hotfix");
#endif
	}
	
	public void OnOpenSocketFinished() {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.OnOpenSocketFinished is hotfix");
#endif

		_roomDataOperation.SendRoomInfoMessage(MineData.RoomId);
	}

	internal void OnRoomInfoMessage(MineRoomData roomData) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.OnRoomInfoMessage is hotfix");
#endif
		
		MineData.RoomId = roomData.roomId;
		_roomDataOperation.RoomData = roomData;

		_actionPanelAction.UpdateMineCount(roomData.residualMines);

		UpdateRoomUsersWithDatas(roomData.room, roomData.status);
		
			if(roomData.status != MineData.GameState.Preparing) {
			var roundStartData = new RoundStartData();
			roundStartData.countdown = roomData.countDown.roundResult;
			_playerPanelAction.StartPlayerCountdown(roundStartData);
			if (roomData.roundMark != null) {
				foreach (var mark in roomData.roundMark) {
					OnMarkMessage(mark);
				}
			}
		}
	}

	internal void OnActiveViewerPanel(OnActiveViewerPanelDelegate viewerPanelDelegate) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.OnActiveViewerPanel is hotfix");
#endif
		
		var isViewer = !_roomDataOperation.IsPlayer;
		var isWaiting = _roomDataOperation.IsQueued;
		viewerPanelDelegate(_roomDataOperation.RoomData.room.visitor, isWaiting, isViewer);
	}

	internal List<UserData> GetViewers() {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.GetViewers is hotfix");
#endif
		return _roomDataOperation.RoomData.room.visitor;
	}

	internal void OnRematchMessage(int roomId) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.OnRematchMessage is hotfix");
#endif
		
		_roomDataOperation.SendLeaveRoomMessage(MineData.RoomId);

		MineData.RoomId = roomId;
		BaseModel.Instance.roomId = roomId;
		_roomDataOperation.RematchHandle(roomId);
		_roomDataOperation.SendJoinRoomMessage(roomId);
		_roomDataOperation.SendRoomInfoMessage(roomId);
	}

	internal void OnMarkMessage(MarkData user) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.OnMarkMessage is hotfix");
#endif

		if (user != null && _playerPanelAction != null) {
			_playerPanelAction.StopPlayerCountDown(user.userId);
		}
	}

	internal void OnJoinRoomMessage(UserData user) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.OnJoinRoomMessage is hotfix");
#endif
		
		_roomDataOperation.SendSyncPlayerMessage(user.userId);
	}

	internal void OnLeaveRoomMesasge(UserData userData) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.OnLeaveRoomMesasge is hotfix");
#endif

		_roomDataOperation.SendSyncPlayerMessage(userData.userId);

	}

	internal void OnContinueWaitingMessage(int countdown) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.OnContinueWaitingMessage is hotfix");
#endif
		
		_popPanelAction.ShowRematchDialog();
	}

	internal void OnGameStartMessage() {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.OnGameStartMessage is hotfix");
#endif

		var roomData = _roomDataOperation.OnGameStartHandle();
		if (roomData == null) {
			Debug.LogError("The user is null after receiving game_start_msg");
			return;
		}

		if (_playerPanelAction != null) {
			
			_playerPanelAction.UpdatePlayerList(roomData.GetUsers(), roomData.status != MineData.GameState.Preparing);
		}
	}

	internal void OnLeaveRoomForceMessage() {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.OnLeaveRoomForceMessage is hotfix");
#endif
		SimpleRoteManager.GetMgr().PopPage();
	}

	internal void OnSwitchRoleMessage(UserData user) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.OnSwitchRoleMessage is hotfix");
#endif

		_roomDataOperation.SendSyncPlayerMessage(MineData.Me.userId);
	}

	internal void OnSwitchLineUpMessage(int id, bool lineUp) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.OnSwitchLineUpMessage is hotfix");
#endif

		_roomDataOperation.SendSyncPlayerMessage(MineData.Me.userId);
	}
	
	internal void Release() {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.Release is hotfix");
#endif
		_roomDataOperation?.Release();
	}

	internal void OnSyncUserMessage(RoomUsersData2 users) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.OnSyncUserMessage is hotfix");
#endif

		RoomUsersData roomData = new RoomUsersData();
		roomData.users = users.users;
		roomData.visitor = users.visitors;

		var roomUsersData = _roomDataOperation.SyncUserHandle(roomData);
		UpdateRoomUsersWithDatas(roomUsersData, _roomDataOperation.RoomData.status);
	}

	private void UpdateRoomUsersWithDatas(RoomUsersData roomData, MineData.GameState state) {
		var isWaiting = _roomDataOperation.IsQueued;
		var isViewer = !_roomDataOperation.IsPlayer;

		_actionPanelAction.UpdateActionItems(roomData.visitor != null && roomData.visitor.Count > 0,isViewer);
		_actionPanelAction.UpdateSwitchRect(isWaiting, isViewer);
		_actionPanelAction.UpdateItemsWithDatas(roomData.visitor);
		
		if (_playerPanelAction != null) {
			_playerPanelAction.UpdatePlayerList(roomData.users, state != MineData.GameState.Preparing);
		}
	}

	internal void OnRoundStartMessage(RoundStartData roundStartData) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.OnRoundStartMessage is hotfix");
#endif

		_roomDataOperation.RoundStartRoomHandle(roundStartData);

		_actionPanelAction.UpdateMineCount(roundStartData.residualMines);
		
		if (_playerPanelAction != null) {
			if (roundStartData.round > 1) {
				var maxUser = _roomDataOperation.GetMaxScore();
				_playerPanelAction.UpdatePlayerOfKing(maxUser);
			}

			if (!roundStartData.lastRound) {
				_playerPanelAction.StartPlayerCountdown(roundStartData);
				MessageBoxExtension.ShowTip($"第{roundStartData.round}回合",30, 1.5f);
			}
			else {
				_playerPanelAction.ClearPlayerOfKing();
			}
		}
	}

	internal void OnRoundResultMessage(RoundResultData data) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.OnRoundResultMessage is hotfix");
#endif
		_roomDataOperation.RoundResultScoreHandle(data, (resultUsers, users) => {
			if (_playerPanelAction != null) {
				_playerPanelAction.UpdatePlayerListScoreWithData(resultUsers, users);
				_playerPanelAction.StopPlayersCountDown();
			}
		});
	}

	internal void OnGameOverMessage(GameRankResultData resultData) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.OnGameOverMessage is hotfix");
#endif

		_roomDataOperation.OnGameOverHandle(resultData);

		if (_playerPanelAction != null) {
			_playerPanelAction.StopPlayersCountDown();
			_playerPanelAction.UpdatePlayerList(_roomDataOperation.RoomData.GetUsers(), false);
		}
		
		_roomDataOperation.SendSyncPlayerMessage(MineData.Me.userId);
	}

	internal void SendSyncUserMessage(int id) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.SendSyncUserMessage is hotfix");
#endif

		_roomDataOperation.SendSyncPlayerMessage(id);
	}
}
