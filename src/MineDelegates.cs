/*
 * Callback types for the mine-game contracts, each returning void; for example,
 * RoundStartMapHandle takes an OnCellDataLoopDelegate and RequestMatchRoom an OnRequestDelegate.
 */
using System.Collections.Generic;

public delegate void OnActiveViewerPanelDelegate(List<UserData> users, bool isQueue, bool isViewer);

public delegate void OnCancelQueueClickDelegate();

public delegate void OnCellDataLoopDelegate(CellData cellData, int x, int y);

public delegate void OnGoLookDelegate();

public delegate void OnQueueClickDelegate();

public delegate void OnRequestDelegate(int roomId);

public delegate void OnSwitchRoomDelegate();

public delegate void RoundMarkLoopDelegate(MarkData markData);

public delegate void RoundResultScoreDelegate(List<ResultUserData> resultUsers, List<UserData> users);
