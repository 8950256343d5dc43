using System;
using System.Collections.Generic;
using UnityEngine;

public class MapPanelPresenter
{
	private readonly IMapDataOperation _mapDataOperation;
	private readonly IMapPanelAction _mapPanelAction;

	private RoundMarkData _currRoundMarkData;
	
	public MapPanelPresenter(IMapPanelAction mapPanelAction, IMapDataOperation operation) {
		_mapPanelAction = mapPanelAction;
		_mapDataOperation = operation;

		_currRoundMarkData = new RoundMarkData();
	}

	public bool RoundClickable() {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("MapPanelPresenter.RoundClickable is hotfix");
#endif

		return _mapDataOperation.RoundClickable();
	}

	public void SetRoundClickable(bool clickable) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("MapPanelPresenter.SetRoundClickable is hotfix");
#endif

		_mapDataOperation.SetRoundClickable(clickable);
	}

	public void SendMarkMessage(MarkData mark) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("MapPanelPresenter.SendMarkMessage is hotfix");
#endif

		_mapDataOperation.SendMarkMessage(mark);
	}

	public UserData GetUserWithId(int id) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("MapPanelPresenter.SendMarkMessage is hotfix");
#endif

		if (_mapDataOperation == null) {
			return null;
		}

		return _mapDataOperation.QuickGetUserWithOpenId(id);
	}

	public void OnRoomInfoMessage(MineRoomData roomData) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("MapPanelPresenter.OnRoomInfoMessage is hotfix");
#endif

		_currRoundMarkData?.Reset(roomData.round, !roomData.roundClickable);
		
		_mapDataOperation.UpdateMapDatas(roomData.map, roomData.roundClickable);
		_mapPanelAction.UpdateMapWithDatas(roomData.map, roomData.roundClickable);

		if (roomData.status == MineData.GameState.Preparing) {
			_mapPanelAction.SwitchMapView(MapPanelState.Matching, roomData.ready);
		}else if (roomData.status == MineData.GameState.RoundStart || roomData.status == MineData.GameState.RoundEnd) {
			_mapPanelAction.SwitchMapView(MapPanelState.Playing);
		}

		if (roomData.roundMark != null) {
			foreach (var mark in roomData.roundMark) {
				if (!MineData.MyselfIsPlayer) {
					OnMarkMessage(mark);
				}
				else {
					_currRoundMarkData.MarkHandle(MineData.Me.userId, (tmpMark) => { OnMarkHandle(tmpMark); }, mark);
				}
			}
		}
	}

	public void OnGameStartMessage(List<List<CellData>> map) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("MapPanelPresenter.OnGameStartMessage is hotfix");
#endif

		var roomData = _mapDataOperation.UpdateMapDatas(map, true);
		SetRoundClickable(true);
		_mapPanelAction.UpdateMapWithDatas(map, roomData.roundClickable);
		
		_mapPanelAction.SwitchMapView(MapPanelState.Playing);
		_currRoundMarkData?.Reset(1);
	}

	public void OnMarkMessage(MarkData mark) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("MapPanelPresenter.OnMarkMessage is hotfix");
#endif

		if (!MineData.MyselfIsPlayer) {
			OnMarkHandle(mark);
			return;
		}
		_currRoundMarkData.MarkHandle(MineData.Me.userId, (tmpMark) => { OnMarkHandle(tmpMark); }, mark);
	}

	private void ClearMarkCache() {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("MapPanelPresenter.ClearMarkCache is hotfix");
#endif
		// 回合结束时，清除以前的缓存标记
		_currRoundMarkData?.MarkHandle(MineData.Me.userId, (mark) => { OnMarkHandle(mark); });
	}
	
	private void OnMarkHandle(MarkData mark) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("MapPanelPresenter.OnMarkHandle is hotfix");
#endif

		var changeCell = _mapDataOperation.MarkHandle(mark);
		if(changeCell != null) {
			var location = changeCell.GetMarkLocation();
			if(location != null) {
				_mapPanelAction.UpdateCellWithData(changeCell, location.x, location.y);
				return;
			}
		}
		throw new MissingReferenceException("location not found");
	}

	public void OnGameOverMessage(GameRankResultData resultData) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("MapPanelPresenter.OnGameOverMessage is hotfix");
#endif

		_mapPanelAction.SwitchMapView(MapPanelState.GameOver);
		ClearMarkCache();
		_currRoundMarkData?.Reset(1);
	}

	public void OnRoundResultMessage(RoundResultData data) {
#if (UNITY_EDITOR) 
		throw  new AccessViolationException("MapPanelPresenter.OnRoundResultMessage is hotfix");
#endif

		_mapDataOperation.SetRoundClickable(false);
		
		var resultUsers = _mapDataOperation.SortRoundResultUsers(data);
		
		_mapPanelAction.UpdateResultScoreWitchData(resultUsers);
		
		ClearMarkCache();

		_currRoundMarkData?.Reset(-404, true);
	}

	public void OnRoundStartMesage(RoundStartData data) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("MapPanelPresenter.OnRoundStartMesage is hotfix");
#endif

		SetRoundClickable(true);
		_mapDataOperation.RoundStartMapHandle(data, (cellData, x, y) => {
			if (cellData != null) {
				_mapPanelAction.UpdateCellWithData(cellData, x, y);
			}
		});

		_currRoundMarkData?.Reset(data.round);
	}

	internal void OnRematchMessage(int roomId) {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("RoomPanelPresenter.OnRematchMessage is hotfix");
#endif
	}
	
	public void Release() {
#if (UNITY_EDITOR) 
		throw new AccessViolationException("MapPanelPresenter.Release is hotfix");
#endif
		_mapDataOperation?.Release();
	}
}
