/*
 * Turns server error payloads into on-screen tips. A raw JSON string or an ErrorTip object is
 * accepted, and its numeric code is looked up in a table that is filled on first use. A known code
 * shows the local tip text. Otherwise the server's own message is shown: for JSON only when a
 * "message" key exists, and for ErrorTip always through Reason. Both overloads share the lazily
 * built dictionary, so either one may be the first to trigger its construction.
 */
using System;
using System.Collections.Generic;
using LitJson;

public class GameErrorTips {
    /// <summary>
    /// Codes are grouped by hundreds by stage: 1–3 are forced disconnects, 101 is login, 201
    /// matching, 301s joining a room, 401–503 friend rooms, 601s group matching, 701s game start,
    /// 801 reconnect and 901s leaving a room.
    /// </summary>
    public enum GameErrorTipsCode
    {
        /// <summary>
        /// 房间已关闭
        /// </summary>
        SYS_BREAK_ROOM_CLOZE = 1,
        /// <summary>
        /// 服务器断开
        /// </summary>
        SYS_BREAK_NO_SERVICE = 2,
        /// <summary>
        /// 账号在别处登陆
        /// </summary>
        SYS_BREAK_OTHER_LOGIN = 3,

        ///连接成功后，访问游戏协议前先请求登陆
        CONNECT_FAIL_NEED_LOGIN = 101,

        ///第一阶段匹配模块
        ///匹配系统错误（云象匹配系统异常）
        MATCH_ROOM_FAIL_SYS_ERR = 201,

        ///匹配模块的游戏服务器
        ///请求参数错误
        JOIN_ROOM_FAIL_PARAM_ERR = 301,
        ///系统错误（房间系统错误）
        JOIN_ROOM_FAIL_SYS_ERR = 302,
        ///房间已关闭
        JOIN_ROOM_FAIL_ROOM_CLOZE = 303,

        ///自由组队
        ///创建好友房间创建群召唤失败（系统错误）
        CREATE_GROUP_FAIL_SYS_ERR = 401,
        ///加入好友房间失败（请求参数错误）
        JOIN_GROUP_FAIL_PARAM_ERR = 501,
        ///加入好友房间失败（系统错误）
        JOIN_GROUP_FAIL_SYS_ERR = 502,
        ///加入好友房间失败（房间已关闭）
        JOIN_GROUP_FAIL_GROUP_CLOZE = 503,

        ///群匹配
        ///加入群匹配请求失败（请求参数错误）
        GROUP_MATCH_FAIL_PARAM_ERR = 601,
        ///加入群匹配请求失败（系统错误）
        GROUP_MATCH_FAIL_SYS_ERR = 602,

        ///新增进度条
        ///加入群匹配请求失败（请求参数错误）
        GROUP_GAME_START_FAIL_PARAM_ERR = 701,
        ///加入群匹配请求失败（系统错误）
        GROUP_GAME_START_FAIL_SYS_ERR = 702,

        ///网络中断后重连失败-房间已经游戏结束 前端退回到首页
        SYNC_USERS_FAIL_ROOM_CLOZE = 801,

        //退出房间失败-房间已经游戏结束（回调前端告诉玩家，点击确认后退出房间）
        ROOM_CLOSE_ROOM_CLOSE = 901,

        //退出房间失败-不是房间成员（请求房间关闭你没有在房间里）
        ROOM_CLOSE_NOT_MEMBER = 902
    }

    /// <summary>
    /// Keyed by int rather than by the enum, so a code read from the server indexes the table
    /// directly without a cast to GameErrorTipsCode.
    /// </summary>
    static Dictionary<int, string> TipsDic;

    private static void InitTipsDic()
    {
        // A fresh dictionary is created before filling it, so Add never meets an earlier key.
        // Adding the same code twice within this method would throw an ArgumentException.
        TipsDic = new Dictionary<int, string>();
        TipsDic.Add((int)GameErrorTipsCode.SYS_BREAK_ROOM_CLOZE, "房间已关闭");
        TipsDic.Add((int)GameErrorTipsCode.SYS_BREAK_NO_SERVICE, "服务器连接断开");
        TipsDic.Add((int)GameErrorTipsCode.SYS_BREAK_OTHER_LOGIN, "账号已在其他设备登陆");

        TipsDic.Add((int)GameErrorTipsCode.CONNECT_FAIL_NEED_LOGIN, "请重新登陆");

        TipsDic.Add((int)GameErrorTipsCode.MATCH_ROOM_FAIL_SYS_ERR, "开始匹配失败，稍后再试");
        
        TipsDic.Add((int)GameErrorTipsCode.JOIN_ROOM_FAIL_PARAM_ERR, "进入房间失败，稍后再试");
        TipsDic.Add((int)GameErrorTipsCode.JOIN_ROOM_FAIL_SYS_ERR, "进入房间失败，稍后再试");
        TipsDic.Add((int)GameErrorTipsCode.JOIN_ROOM_FAIL_ROOM_CLOZE, "房间已关闭");

        TipsDic.Add((int)GameErrorTipsCode.CREATE_GROUP_FAIL_SYS_ERR, "开始匹配失败，稍后再试");

        TipsDic.Add((int)GameErrorTipsCode.JOIN_GROUP_FAIL_PARAM_ERR, "开始匹配失败，稍后再试");
        TipsDic.Add((int)GameErrorTipsCode.JOIN_GROUP_FAIL_SYS_ERR, "开始匹配失败，稍后再试");
        TipsDic.Add((int)GameErrorTipsCode.JOIN_GROUP_FAIL_GROUP_CLOZE, "开始匹配失败，稍后再试");

        TipsDic.Add((int)GameErrorTipsCode.GROUP_MATCH_FAIL_PARAM_ERR, "开始匹配失败，稍后再试");
        TipsDic.Add((int)GameErrorTipsCode.GROUP_MATCH_FAIL_SYS_ERR, "开始匹配失败，稍后再试");

        TipsDic.Add((int)GameErrorTipsCode.GROUP_GAME_START_FAIL_PARAM_ERR, "开始游戏失败，稍后再试");
        TipsDic.Add((int)GameErrorTipsCode.GROUP_GAME_START_FAIL_SYS_ERR, "开始游戏失败，稍后再试");

        TipsDic.Add((int)GameErrorTipsCode.SYNC_USERS_FAIL_ROOM_CLOZE, "房间已关闭");

        TipsDic.Add((int)GameErrorTipsCode.ROOM_CLOSE_ROOM_CLOSE, "房间已关闭");
        TipsDic.Add((int)GameErrorTipsCode.ROOM_CLOSE_NOT_MEMBER, "房间已关闭");
    }

    public static void ErrorTips(String data)
    {
        if (TipsDic == null)
        {
            InitTipsDic();
        }
        // The cast of "code" to int below expects a JSON integer. A payload without "code" shows
        // nothing and logs nothing.
        JsonData jsonData = JsonMapper.ToObject(data);
        if (jsonData.HasKey("code"))
        {
            // Example: {"code":303} shows the local room-closed text, while
            // {"code":999,"message":"x"} falls through and shows "x".
            if (TipsDic.ContainsKey((int)jsonData["code"]))
            {
                MessageBoxExtension.ShowTip(TipsDic[(int)jsonData["code"]], 30, 1.5f);
            }
            else if (jsonData.HasKey("message"))
            {
                // With an unknown code, the server message is shown only when present.
                MessageBoxExtension.ShowTip(jsonData["message"].ToString(), 30, 1.5f);
            }

            if(jsonData.HasKey("message")){//解决sql对应的错误需要提示策划的问题
                NorrovelDebug.InfoPurple("服务器异常： code=" + jsonData["code"] + " message=" + jsonData["message"]);
            }
        }
    }

    public static void ErrorTips(ErrorTip data)
    {
        if (TipsDic == null) {
            InitTipsDic();
        }
        if (data != null)
        {
            // A null ErrorTip is ignored. A known code prefers the local text, and the log line
            // below is written for every non-null tip, whatever its code.
            if (TipsDic.ContainsKey(data.Code))
            {
                MessageBoxExtension.ShowTip(TipsDic[data.Code], 30, 1.5f);
            }
            else
            {
                MessageBoxExtension.ShowTip(data.Reason, 30, 1.5f);
            }
            NorrovelDebug.InfoPurple("服务器异常： code=" + data.Code + " message=" + data.Reason);
        }
    }

    public static void GetErrorTipsByCode(int type, int code) {

    }
}
