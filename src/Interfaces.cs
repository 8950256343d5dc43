/*
 * Declares the contracts shared by game views, data models, networking, caching, pooling and UI
 * panels. No behaviour lives here, so each implementer decides how the members act. Several
 * contracts build on one another: map and room data operations extend IBaseDataOperation, the
 * running and snowball views extend IBaseGameView, scene UIs extend IViewState, and the socket
 * connection extends IWebSocket. Many methods hand results back through Action callbacks rather
 * than return values, for example on the friends, user, image and avatar picture contracts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IActionPanelAction
{
    void UpdateMineCount(int count);
    void UpdateActionItems(bool existViewer, bool isLooking);
    void UpdateSwitchRect(bool queued, bool isViewer);
    void UpdateItemsWithDatas(List<UserData> visitor);
}

/// <summary>
/// AdditionClickHandle takes an index, which pairs with a position in the array that
/// AdditionContent returns; IsLeft and target describe where that content is anchored.
/// </summary>
public interface IAdditionalData
{
    bool IsLeft { get; }
    Transform target { get; }
    string[] AdditionContent();
    void AdditionClickHandle(int index);
}

/// <summary>
/// 存档管理接口
/// </summary>
public interface IArchiveManager
{
    void DeleteAll();
    void DeleteKey(string key);
    bool HasKey(string key);
    /// <summary>
    /// SetThing has three overloads: store under a key with an optional replace flag that defaults
    /// to true, store a whole JSONObject, or store a nested value under key and secondKey.
    /// </summary>
    void SetThing(string key, JSONObject content, bool isReplace = true);
    void SetThing(JSONObject _content);
    void SetThing(string key, string secondKey, JSONObject secondContent);
    JSONObject GetThing(string key = "");
}

/// <summary>
/// IMapDataOperation and IRoomDataOperation share this base, so either can be released or asked for
/// room data through it.
/// </summary>
public interface IBaseDataOperation
{
    MineRoomData RoomData { get; set; }
    UserData QuickGetUserWithOpenId(int openId);
    List<ResultUserData> SortRoundResultUsers(RoundResultData data);
    void Release();
}

public interface IBaseGameView
{
    void ChangeGameState(int state);
    void CountDownTime(int totalTime);
    void GetExpectTime(int status, int expectTime, int totalTime, int roomType);
    void SetUserList(NewGamePlayerBaseData self, List<NewGamePlayerBaseData> others);
    void ReceiveGameMsg(string msg);
    void GameOver(LGameOverVO overVo);
    void ChangeRole(long userId, int role);
    void RemovePlayer(long userId);
    void AddOnePlayer(NewGamePlayerBaseData data);
    void SyncUserState(long userId, int status);
    void JoinRoomFail();
    void RoomSizeData(int roomSizeMin, int roomSizeMax);
}

/// <summary>
/// Mirrors IBaseGameView but with UI-side types (UIPlayerModel, GameOver, Player), an extra
/// roomType on ChangeGameState, and added InitUI, Release, frame-waiting and reconnect members.
/// Through IViewState every scene UI also exposes a ViewStateReceiver.
/// </summary>
public interface IBaseSceneUI : IViewState
{
    void InitUI(IUIData uiData = null);
    void Release();
    void ChangeGameState(int state, int roomType);
    void CountDownTime(int totalTime);
    void GetExpectTime(int status, int expectTime, int totalTime, int roomType);
    void SetUserList(UIPlayerModel self, List<UIPlayerModel> others);
    void ReceiveGameMsg(string msg);
    void GameOver(GameOver overVo);
    void ChangeRole(long userId, int role);
    void RemovePlayer(long userId);
    void AddOnePlayer(Player data);
    void SyncUserState(long userId, int status);
    void JoinRoomFail();
    void RoomSizeData(int roomSizeMin, int roomSizeMax);
    void ShowFrameWaiting(bool onlyWait);
    void HideFrameWaiting(bool onlyWait);
    void Reconnect(int reSetCount = -1);
    void ReconnectSucc();
}

public interface IChangeView
{
    void ShowMsg(bool send, MsgType msgType, string name, TextBodyData msg, string ActionShowText = "");
}

public interface IChatRoomCtrl
{
    void init();
    void SendMsg(TextBodyData bodyData, MsgType msgType);
    void Cleanup();
}

public interface IDataObserver
{
    /// <summary>
    /// The method is generic, so one observer can take payloads of any type, and the int argument
    /// lets it tell notifications apart.
    /// </summary>
    void onChanged<T>(int type, T t);
}

public interface IFactory<T>
{
    T Create();
}

public interface IFriendsModel
{
    List<UserVO> interestList { get; }
    List<UserVO> recommendNewList { get; }
    List<UserVO> recommendOldList { get; }
    List<UserVO> phoneList { get; }
    bool NewFriendSign { get; }
    void OptFriends(string optMsg, Action<int> callback);
    void UpdFriendsList(Action<int> callback);
    void InterestUserList(Action<int> callback);
    void PhoneBookUsers(Action<int> callback);
    void RecommendUsers(Action<int> callback);
    void SearchUsers(string keyword, Action<List<UserVO>, int> callback);
    void UpPhoneBook(string data, Action<int> callback);
}

public interface IImageManager
{
    void Load(string name, Action<string> complete, LRUCacheGCLevel gcLevel);
    Texture2D GetTexture2D(string name);
    void RemoveOneFromMemory(string path);
    void GC(params LRUCacheGCLevel[] ignoreGCLevels);
}

/// <summary>
/// The constraint refers to itself: M must be an ILRUCacheItem&lt;T, M&gt;, so NextNode and
/// PrevNode return the concrete item type and items chain both ways without casts. T must be
/// IComparable to serve as the key.
/// </summary>
public interface ILRUCacheItem<T, M> where T : IComparable where M : class, ILRUCacheItem<T, M>
{
    T Key { get; set; }
    M NextNode { get; set; }
    M PrevNode { get; set; }
    long Size { get; set; }
    bool CanUse { get; }
    /// <summary>
    /// GCLevel pairs with the params LRUCacheGCLevel[] arguments of ILRUCache.Clear and
    /// IImageManager.GC, which name the levels to leave in place.
    /// </summary>
    LRUCacheGCLevel GCLevel { get; set; }
    void Dispose();
}

/// <summary>
/// TValue is its own node type, so Head and Tail expose the two ends of the chain directly, and
/// Add, AddToHead, Insert and RemoveOldOne operate on that chain; sizes are long, like
/// MemorySizeLimit.
/// </summary>
public interface ILRUCache<TKey, TValue> where TKey : IComparable where TValue : class, ILRUCacheItem<TKey, TValue>
{
    long MemorySizeLimit { get; set; }
    float FreeMemorySize { get; }
    int Count { get; }
    TValue this[TKey k] { get; set; }
    TValue Head { get; }
    TValue Tail { get; }
    void Add(TKey k, TValue v);
    void Insert(TValue v, int index);
    void AddToHead(TValue v);
    bool Remove(TKey k);
    void RemoveOldOne();
    bool ContainsKey(TKey k);
    void Clear(params LRUCacheGCLevel[] ignoreGCLevels);
}

/// <summary>
/// Sizes are passed as long, so values beyond int range still fit. OnAllDownloadFinish passes one
/// local path for each GameResource.
/// </summary>
public interface ILoadingMapView
{
    void OnProgressChange(long currentSize, long totalSize);
    void OnAllDownloadFinish(Dictionary<GameResource, string> mapLocalPath);
    void OnShowSureDialog(long totalSize);
}

public interface IMapDataOperation : IBaseDataOperation
{
    CellData MarkHandle(MarkData mark);
    void SendMarkMessage(MarkData mark);
    void RoundStartMapHandle(RoundStartData roundStartData, OnCellDataLoopDelegate loopDelegate);
    MineRoomData UpdateMapDatas(List<List<CellData>> map, bool clickable = false);
    bool RoundClickable();
    void SetRoundClickable(bool clickable);
    List<List<CellData>> ResetMapData();
}

public interface IMapPanelAction
{
    void UpdateMapWithDatas(List<List<CellData>> mapDatas, bool roundClickable = false);
    void UpdateCellWithData(CellData cellData, int row, int column);
    void UpdateResultScoreWitchData(List<ResultUserData> users);
    void SwitchMapView(MapPanelState gameState, bool ready = false);
}

public interface IMarketLoginClickable : IUserTermViewable
{
    void ClickLogin(LoginType loginType);
}

public interface IMsgBox
{
    void ShowTip(string content, int fontSize, float showTime);
    void HideTip();
    void ShowTipsContent(string content, int fontSize);
    void ShowWaiting();
    void HideWaiting();
    void ShowAdditionTip(IAdditionalData additionalData);
    void HideAdditionTip();
    void ShowSocketTips(SocketTipType type, SocketTipsData data);
    void ShowAvatarLoading(string content);
    void HideAvatarLoading();
}

public interface INetModel
{
    void CallbackHandle(string type, string data);
    void NewCallbackHandle(NewTcpMsgType type, string data);
}

/// <summary>
/// Declares the same six events as IWebSocket, so a listener can follow connection state without
/// seeing the connect and send members.
/// </summary>
public interface INetStateHandle
{
    event Action OnOpen;
    event Action<string> OnMessage;
    event Action<byte[]> OnBinary;
    event Action<ushort, string> OnClosed;
    event Action<Exception> OnError;
    event Action<string> OnErrorDesc;
}

/// <summary>
/// Init and Resume both take optional IUIData, and Close destroys the panel unless false is passed.
/// </summary>
public interface IPanel
{
    UIMoveType MoveType { get; }
    Transform Transform { get; }
    UIPanelInfo PanelInfo { get; set; }
    void Init(IUIData uiData = null);
    void Show();
    void Hide();
    void Close(bool destroy = true);
    void Resume(IUIData uiData = null);
}

public interface IPlayerPanelAction
{
    void UpdatePlayerList(List<UserData> roomUsers, bool showScore = false);
    void UpdatePlayer(UserData user, bool showScore = false);
    void UpdatePlayerListScore(List<UserData> roomUsers);
    void UpdatePlayerListScoreWithData(List<ResultUserData> resultUsers, List<UserData> users);
    void UpdatePlayerScore(UserData user);
    void UpdatePlayerOfKing(UserData user);
    void ClearPlayerOfKing();
    void LaunchMessageLoop(int sec);
    void StartPlayerCountdown(RoundStartData roundStartData);
    void CancelLoopMessage();
    void StopPlayersCountDown();
    void StopPlayerCountDown(int id);
}

/// <summary>
/// Name pairs with the string name that IWebSocketConnection.RemovePlugin and GetPlugin take.
/// </summary>
public interface IPlugin
{
    string Name { get; }
    HiSocket.TcpConnection Connection { get; set; }
    void Destroy();
}

/// <summary>
/// DeSpawn returns a bool so the caller learns whether the object was taken back; IPoolable lets a
/// pooled item track and react to being recycled.
/// </summary>
public interface IPool<T>
{
    T Spawn();
    bool DeSpawn(T obj);
}

public interface IPoolable
{
    void OnRecycled();
    bool IsRecycled { get; set; }
}

public interface IPopPanelAction
{
    void ShowToast(string content);
    void ShowRematchDialog();
}

public interface IRoomDataOperation : IBaseDataOperation
{
    bool IsPlayer { get; }
    bool IsQueued { get; }
    void Open(string openId);
    void RequestMatchRoom(OnRequestDelegate requestDelegate);
    void RequestReqisterUser(UserData userData);
    void SendJoinRoomMessage(int roomId);
    void SendRoomInfoMessage(int roomId);
    void SendPingMessage(int roomId);
    void SendSyncPlayerMessage(int openId);
    void SendLeaveRoomMessage(int roomId);
    void SendSwitchRoleMessage(MineData.Role role, int position);
    void SendLineUpMessage(bool lineUP);
    void SendRematchMessage();
    RoomUsersData SyncUserHandle(RoomUsersData usersData, bool duplicate = false);
    MineRoomData RoundStartRoomHandle(RoundStartData roundStartData);
    void RoundResultScoreHandle(RoundResultData data, RoundResultScoreDelegate scoreDelegate);
    void OnGameOverHandle(GameRankResultData resultData);
    MineRoomData OnGameStartHandle();
    void RematchHandle(int roomId);
    UserData GetMaxScore();
}

public interface IRunningGameView : IBaseGameView
{
    void AddCoinNum(int count);
}

/// <summary>
/// List-like contract over an exposed T[] Data with a settable Capacity and two settable positions,
/// TopIndex and DownIndex, alongside Count; it is disposable.
/// </summary>
public interface IScrollViewDS<T> : IDisposable
{
    T[] Data { get; }
    int Capacity { get; set; }
    int Count { get; }
    int TopIndex { get; set; }
    int DownIndex { get; set; }
    void Add(T item);
    void Add(T[] item);
    void Insert(T item, int index);
    void Remove(T item);
    void RemoveAt(int index);
    int GetIndex(T item);
    void SwapIndex(T item1, T item2);
    void SwapIndex(int index1, int index2);
    T this[int arg] { get; set; }
    void Clear();
}

public interface ISnowGameView : IBaseGameView
{
    void ShowRescueButton(bool show);
}

public interface IUserModelCtrl
{
    void PlatformLinkIn(int platform, string userSign, Action<BaseUserModel, bool> callback);
    void AccountFullInfo(string nickName, Action<bool, string, int> callback);
    void AccountReg(string userSign, string passWord, Action<BaseUserModel> callback);
    void MobileLinkIn(string identifyCode, string telNum, Action<BaseUserModel, string, int> callback);
    void AccountLogin(string userSign, string passWord, Action<BaseUserModel, bool> callback);
    void AccountLogout(Action<bool> callback);
    void SendIdentifyCode(string telNum, Action<bool, int, string> callback);
    void FetchUserFigure(long userId, bool isGame, UserFigureVO orgFiguireVo = null, Action<UserFigureVO, int, string, bool> callback = null);
    void StartConfig(Action<int> callback);
    void FetchUserData(Action<DetailUserModel> callback);
}

public interface IUserTermViewable
{
    void ClickCheckoutTerms(bool isAgree);
    void ClickTerms(TermsType termsType);
}

public interface IViewState
{
    ViewStateReceiver GetStateReceiver();
}

public interface IWebSocket : IDisposable
{
    event Action OnOpen;
    event Action<string> OnMessage;
    event Action<byte[]> OnBinary;
    event Action<ushort, string> OnClosed;
    event Action<Exception> OnError;
    event Action<string> OnErrorDesc;
    BestHTTP.WebSocket.WebSocket Socket { get; }
    bool IsConnected { get; }
    Uri Uri { get; }
    Queue<string> SendBuffer { get; }
    void Connect();
    void Send(string str);
    void Disconnect();
}

/// <summary>
/// Adds message-level traffic on top of IWebSocket: Send(BaseMsg) overloads the string Send, the
/// two events carry BaseMsg objects, and plugins are attached and looked up by name.
/// </summary>
public interface IWebSocketConnection : IWebSocket, IDisposable
{
    event Action<BaseMsg> OnSendMessage;
    event Action<BaseMsg> OnReceiveMessage;
    void Send(BaseMsg msg);
    void AddPlugin(IPlugin plugin);
    void RemovePlugin(string name);
    IPlugin GetPlugin(string name);
}

public interface LoadAvatarPic
{
    void loadAvatarPic(Action<Texture2D> callback);
}
