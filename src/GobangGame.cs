/*
 * Defines the shapes that LitJson fills from the server's JSON for a gobang match, and the message
 * head strings used to ask for and receive match state, moves, draw offers, take-backs and
 * results. PieceData and PiecePosition describe one stone by colour and grid cell.
 * GobangGameStartRes and WithDrawStep carry lists of these stones for board state. Field names act
 * as JSON keys, so renaming a field changes which key it binds to.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;


/// <summary>
/// 结果mode
/// </summary>
public class GobangGameOverRes
{
    public int result;
    public int type;
    public int status;
    public int isAgree; //1同意
}

public class GobangGameStartRes
{
    public long firstUserId;
    public long currentUserId;
    /// <summary>
    /// Milliseconds; OnReceiveMapInfo turns it into whole seconds by integer division, so 9800
    /// becomes 9.
    /// </summary>
    public int remainTimeMS;
    public int status;
    public List<PieceData> checkerboard;
}

public class GobangRoundStartRes
{
    public int countdownSec;
    /// <summary>
    /// Only the first id is read by GobangModel.OnReceiveRoundStart.
    /// </summary>
    public List<long> currentPlayerIds;
}

public class GobangNetCode
{
    /// <summary>
    /// 请求局面信息
    /// </summary>
    public const string COMPETITION_INFO_REQUEST = "COMPETITION_INFO_REQUEST";

    /// <summary>
    /// 局面信息
    /// </summary>
    public const string COMPETITION_INFO = "COMPETITION_INFO";

    /// <summary>
    /// 回合开始通知
    /// </summary>
    public const string ROUND_STEP_START = "ROUND_STEP_START";

    /// <summary>
    /// 落子请求
    /// </summary>
    public const string GAME_GO_PIECE_REQUEST = "GAME_GO_PIECE_REQUEST";

    /// <summary>
    /// 回合结果
    /// </summary>
    public const string ROUND_STEP_RESULT = "ROUND_STEP_RESULT";

    /// <summary>
    /// 请求对局授和
    /// </summary>
    public const string GAME_DRAW_REQUEST = "GAME_DRAW_REQUEST";

    /// <summary>
    /// 请求对局授和结果
    /// </summary>
    public const string GAME_DRAW = "GAME_DRAW";

    /// <summary>
    /// 请求对局授和确认结果
    /// </summary>
    public const string GAME_DRAW_RESULT_REQUEST = "GAME_DRAW_RESULT_REQUEST";

    /// <summary>
    /// 请求对局授和确认结果
    /// </summary>
    public const string GAME_DRAW_RESULT = "GAME_DRAW_RESULT";


    /// <summary>
    /// Take-back heads; GobangModel reacts to GAME_WITHDRAW, GAME_WITHDRAW_REPLY and
    /// GAME_WITHDRAW_STEP.
    /// </summary>
    public const string GAME_WITHDRAW_REQUEST = "GAME_WITHDRAW_REQUEST";
    public const string GAME_WITHDRAW = "GAME_WITHDRAW";
    public const string GAME_WITHDRAW_REPLY_REQUEST = "GAME_WITHDRAW_REPLY_REQUEST";
    public const string GAME_WITHDRAW_REPLY = "GAME_WITHDRAW_REPLY";
    public const string GAME_WITHDRAW_STEP = "GAME_WITHDRAW_STEP";

    public const string GAME_OVER_REQUEST = "GAME_OVER_REQUEST";
    public const string GAME_RESULT = "GAME_RESULT";
}

/// <summary>
/// grid信息
/// </summary>
public class PieceData
{
    public PiecePosition point;
    public int type; //0 黑棋 1白棋

    /// <summary>
    /// Empty constructor lets the JSON mapper create the object before filling its fields.
    /// </summary>
    public PieceData()
    {
    }

    /// <summary>
    /// Builds a stone from a board coordinate: true gives type 0, false gives type 1.
    /// </summary>
    public PieceData(Vector2 vector2, bool isBlack)
    {
        point = new PiecePosition(vector2);
        type = isBlack ? 0 : 1;
    }
}

public class PiecePosition
{
    public int x;
    public int y;

    public PiecePosition()
    {
    }

    public PiecePosition(Vector2 vector2)
    {
        // Casting to int truncates toward zero, so (3.7, 2.2) becomes cell (3, 2).
        x = (int) vector2.x;
        y = (int) vector2.y;
    }
}

public class WithDrawStep
{
    /// <summary>
    /// Holds the moves that a take-back message lists, decoded straight from GAME_WITHDRAW_STEP.
    /// </summary>
    public List<PieceData> step;
}
