/*
 * Defines the client's outgoing request payloads, the string codes that name each protocol
 * message, and a helper that builds the nickname-check request. TextCheck calls GetTimeStamp and
 * AesEncrypt to turn the caller's token and the current time into a verification key. It then
 * wraps that key and the text in a JSON string. The message codes are plain constants whose values
 * equal their own names.
 */
using System;
using Newtonsoft.Json;


public class GameStartClientVo
{
    public int groupId; //客户队伍id，请求类型:GAME_START_REQUEST
}

/// <summary>
/// 客户端查询用户分段上行
/// </summary>
public class UserSegmentClientVO
{
    public int gameId; //游戏id
    public long targetUserId; //要查询分段的用户
}

public class CommonMsgFactory
{
    /**密钥**/
    private static string key = "REPLACE_KEY_16_B";

    /// <summary>
    /// 昵称违规检测的包
    /// </summary>
    /// <param name="textContent"></param>
    /// <param name="token"></param>
    /// <returns></returns>
    public static string TextCheck( string textContent, string token )
    {
        //组装时间戳
        var verificationKey = AesEncrypt(token + ":APP_SECRET_PLACEHOLDER:" + GetTimeStamp(), key);
        // The verification key encrypts the token, a fixed middle segment and the millisecond
        // timestamp, joined by colons, so it differs on every call. textContent goes into the JSON
        // exactly as given.
        return
            "{\"textContent\":\"" + textContent + "\",\"verificationKey\":\"" + verificationKey + "\"}";
    }

    /// <summary>
    /// AES加密
    /// </summary>
    /// <param name="text"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    public static string AesEncrypt( string text, string key )
    {
        // The key bytes are the UTF-8 encoding of key, so key must encode to 16, 24 or 32 bytes or
        // the RijndaelManaged Key setter throws.
        var Key = System.Text.Encoding.UTF8.GetBytes(key);
        var TextToBytes = System.Text.Encoding.UTF8.GetBytes(text);
        // ECB takes no IV. PKCS7 always adds padding: a 20-byte text becomes 32 bytes, and a
        // 16-byte text also becomes 32 because a full padding block is added.
        var MyRijndaelManaged = new System.Security.Cryptography.RijndaelManaged
        {
            Key = Key,
            Mode = System.Security.Cryptography.CipherMode.ECB,
            Padding = System.Security.Cryptography.PaddingMode.PKCS7, //PaddingMode填充模式
        };

        var MyCrytpo = MyRijndaelManaged.CreateEncryptor();
        var EncrytArray = MyCrytpo.TransformFinalBlock(TextToBytes, 0, TextToBytes.Length);
        // 32 bytes of ciphertext become a 44-character Base64 string.
        return Convert.ToBase64String(EncrytArray, 0, EncrytArray.Length);
    }

    /// <summary>
    /// 获取时间戳（毫秒）
    /// </summary>
    /// <returns></returns>
    public static string GetTimeStamp()
    {
        // Milliseconds since the Unix epoch in UTC; at 1.5 s past the epoch, TotalMilliseconds is
        // 1500 and the result is "1500".
        var ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        var TimeSpan = Convert.ToInt64(ts.TotalMilliseconds);
        return TimeSpan.ToString();
    }
}

/// <summary>
/// 协议的名字
/// </summary>
public class GameCommonNetCode
{
    //机器人匹配协议
    public const string MATCH_ROOM_REQUEST = "MATCH_ROOM_REQUEST"; //请求机器人匹配

    //创建组队请求
    public const string CREATE_GROUP_REQUEST = "CREATE_GROUP_REQUEST"; //创建组队的请求

    //加入组队请求
    public const string JOIN_GROUP_REQUEST = "JOIN_GROUP_REQUEST"; //请求加入组队的请求
    /// <summary>
    /// These three codes are the replies that follow a JOIN_GROUP_REQUEST.
    /// </summary>
    public const string JOIN_GROUP = "JOIN_GROUP"; //加入组队成功
    public const string JOIN_GROUP_FAIL = "JOIN_GROUP_FAIL"; //加入组队失败
    public const string GROUP_INFO = "GROUP_INFO"; //加入组队成功后返回的组队信息

    //游戏开始
    public const string GAME_START_REQUEST = "GAME_START_REQUEST"; //游戏开始请求
    public const string GAME_START_FAIL = "GAME_START_FAIL"; //游戏开始失败

    public const string GROUP_MATCH_REQUEST = "GROUP_MATCH_REQUEST"; //队伍匹配开始请求
    public const string GAME_READY = "GAME_READY";
}
