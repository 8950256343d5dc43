using UnityEngine;

/// <summary>
/// UI事件事件ID
/// </summary>
public enum UIEventID
{
    /// <summary>
    /// No member has an initializer, so values run from 0 in declaration order. Inserting or moving
    /// a member renumbers every member after it.
    /// </summary>
    Game_PressGainStuff, //对局信息事件
    FinshLoadConfig, //热更加载完成
    Load_Process, //加载进度
    CreateGame,
    /********************************/
    ReceiveReviewStatus, //回放  状态数据
    /********************************/
    RoundStart, // 回合开始
    RoundEnd, // 回合结束
    SetOtherPlayerDir, // 同步设置方向
    SetOtherPlayerShoot, //同步设置力量方向
    SetShootResult, //设置射击结果
    SetPlayerAndObservers, //台球更新UI
    SetFriendBattlePlayers, //设置PK用户
    RoundResult, // 回合得分结果
    PlayingCountDownOver, // 回合结束阶段，计时完成
    GameOver,
    ReceiveGameMessage,
    GameStart, // 游戏开始
    IMChange, //IM的变化
    IMAnimSaveClick, //IM保存动画按钮
    IMAnimShareClick, //动画分享点击
    AddMessage, /**接收聊天消息**/
    IMNewMsgPushIn, //IM界面收到新消息
    QuitGame, //退出游戏
    StopPlayAnimation, //停止播放动画
    PlayAnimation, //播放动画
    PlayAnimationOver, //播放动画结束
    PlayCaptureOver, //播放偷动作截图结束
    AvatarResetSlider,//化身UI滑动到顶部
    AvatarRePhoto,//化身UI拍摄下一张
    HomePage, //游戏主页
    AvatarResNotFound, //化身apk资源没找到
    AvatarCharacterDestory, //化身人物模型销毁
    Avatar2D3DAnimSuccess, //播放2d3d过渡动画成功
    Avatar2D3DAnimFail, //播放2d3d过渡动画失败
    AvatarReceiveNativeData, //从native接收数据成功后调用
    AvatarAsynSaveFail, //异步保存到沙盒中报错
    Avatar2D3DFaceReady, //2d3d脸初始化完成

    AvatarIMCapture,
    FigureUpdate, //化身更新
    IMHeadIconClick,
    StartPlayAnim,
    FriendDataChanged,
    NewFriendMsg, //新好友变动
    GameUpdateTopBarUserinfo, //更新大厅界面的头像和金币显示
    UpdateCoin,		//更新金币
    IMChatSnedSucceed,//IM聊天发送成功
    IMChatSendFailed,//IM聊天发送失败
    UpdatePhysics,//动态更新刚体限制
    StopPlayVoice,//停止播放IM聊天音频
    ClickChatElement,	//在聊天窗口点击了某个元素
    IMGameChange, //IM游戏状态修改
    CheckIMCahtPlayState, //任务相关事件
    TaskCompleted,
    ImageMsgLoadComplete,
    /// <summary>
    /// REMATCH_REQUEST is 54 here but 1002 in NewTcpMsgType, so the two enums must not be cast into
    /// each other.
    /// </summary>
    REMATCH_REQUEST, //再来一局
    GAME_READY, // 通知进入游戏准备状态
    CONNECT_SUCCESS, // 登录成功，连接到game服务器以后发送这条信息
    CONNECT_FAIL, // 登录失败
    // 动作块更改  20000
    ACTION_RECENTLY_CHANGE, // 广播触发更改最近动作列表
    /// <summary>
    /// Counting from 0, ACTION_RECENTLY_CHANGE above is 58 and this member is 59.
    /// </summary>
    COLLECT_ACTION_CHANGE, // 广播触发更改收藏动作列表
    /// <summary>
    /// JOIN_ROOM_FAIL is 60 here and 1005 in NewTcpMsgType.
    /// </summary>
    JOIN_ROOM_FAIL, // 加入房间失败，解析房间ID失败或者其他
    ROOM_CLOSE,// 服务器关闭推送

    SYS_BREAK, // 系统消息，直接显示，比如断线之类的
    CHAT_KEYBOARD_SHOW, //拉起键盘的事件
    UpdateUserinfo,		//当用户更新个人资料
    UpdateBlackList,	//当黑名单发生变化
    ChangeUIPanel,		//切换界面
    LogOut,     //退出登录
    //小游戏，台球相关事件
    Group_info, //台球分组通知
    JOIN_GROUP, //台球加入分组
    JOIN_GROUP_FAIL, //台球加入分组失败
    GROUP_GAME_START_FAIL, //台球开始游戏失败
    GAME_DRAW, //台球平
    GAME_DRAW_RESULT, //台球平局结果
    GAME_WITHDRAW, //台球悔棋
    GAME_WITHDRAW_REPLY, //台球悔棋反馈
    GAME_WITHDRAW_STEP, //最近两步台球位置
    GAME_RESULT, //游戏结束
    MAP_INFO, //最新地图信息

    //森林
    JungleReceiveCheckerboard,

    //接收死亡棋子位置等信息
    JungleRoundStepStart,

    //回合开始，需要更新棋盘并显示四个骰子的点数以及对应棋子可以移动的位置
    JungleRoundStepResult,

    //服务器裁判通知移动结果
    JungleGameResult,

    //游戏结束
    JungleGameDraw,

    //请求和棋
    JunglGameDrawResult,  //请求和棋回调，

    //im
    ImUpdateSayHiChatList, //更新打招呼list
    ImRemoveOneChat, //删除一个会话
    ImRemoveSayHiChat, //删除打招呼chat
    ImRemoveImportantNoticeChat, //删除重要通知chat
    ImReceiveImportantNotice, //收到重要通知
    ImClearSayHiUnreadChatNumber, //无痕消息，打招呼面板未读信息置零
    ImUpdateUnreadMessageNumber, //更新消息未读数字角标
    NetDisconnect, // 网络掉线通知，已经进入大厅
    NetConnect, // 网络连接通知，已经进入大厅
    RunningGameMsg, // 跑酷游戏消息
    SyncUserState, // 玩家的网络状态改变通知
    BATTLE_INFO, // 全部战斗数据获取成功
    JOIN_ROOM, // 新玩家加入房间广播
    SYNC_GAMING_TIME, // 游戏中剩余时间变化
    GameNetDisconnect, //游戏中的网络消息，网络断线后会收到
    IsShowUnfreezeButton,//是否显示解冻按钮
    SF_BATTLE_INFO, // 雪球大战战斗全量数据广播
    HotStartApp, //热启动app
    LotteryRefreshTimer,//老虎机刷新时间到
    SceneLoadingEnd,//场景加载完成结束
    FRAME_START, // 游戏开始
    SHOW_WAITING, //通用等待显示
    HIDE_WAITING, //通用等待隐藏
    ShowVampire_time,//评分界面开启吸吮效果

}
