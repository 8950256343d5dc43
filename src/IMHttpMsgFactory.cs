/*
 * Static builders that turn arguments into JSON request strings for HTTP calls, and Lua can call
 * them too. Bodies with only numeric fields are joined by hand, while most others go through
 * LitJson JsonData, a Hashtable or JsonMapper. The chat and gift senders use NiceJson JsonObject.
 * The methods share no state. The chat and gift builders call ExtJsonString to embed a nested JSON
 * string with the chat type and the say-hi flag. Those builders also cast ChatData.CurBaseInfo to
 * one specific info type, so the caller must pass data of the matching kind.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using XLua;
using UnityEngine;
using LitJson;
using NiceJson;

[XLua.LuaCallCSharp]
public class IMHttpMsgFactory
{
    /// <summary>
    /// 获取感兴趣的人
    /// </summary>
    /// <param name="userId">用户ID</param>
    /// <returns></returns>
    public static string InterestUserMsg(long userId)
    {
        // String concatenation writes the long as a bare JSON number, e.g. userId 42 gives
        // {"userId":42}.
        return "{\"userId\":" + userId + "}";
    }
    /// <summary>
    /// 获取推荐的人,非会员
    /// </summary>
    /// <param name="userId">用户ID</param>
    /// <returns></returns>
    public static string RecommendUserMsg(long userId)
    {
        return "{\"userId\":" + userId + "}";
    }

    /// <summary>
    /// 获取通讯录好友
    /// </summary>
    /// <returns></returns>
    public static string PhoneUserMsg()
    {
        // An empty JSON object is sent because this request takes no parameters.
        return "{}";
    }
    /// <summary>
    /// 获取备案的好友
    /// </summary>
    /// <param name="updateV">更新版本</param>
    /// <returns></returns>
    public static string FriendsListMsg(string updateV)
    {
        JsonData req = new JsonData();
        req["updateV"] = updateV;
        return req.ToJson();
    }
    /// <summary>
    /// 提交举报
    /// </summary>
    /// <param name="uId">举报人ID</param>
    /// <param name="userId">被举报人ID</param>
    /// <param name="reasonId">举报原因ID</param>
    /// <param name="content">举报原因</param>
    /// <param name="imageList">截图</param>
    /// <returns></returns>
    public static string AccusedUserMsg(long uId, long userId, int reasonId, string content = null, List<string> imageList = null)
    {
        JsonData req = new JsonData();
        req["reasonId"] = reasonId;
        req["reportedUserId"] = userId;
        req["userId"] = uId;
        req["content"] = content;
        // When no list is passed, images stays null, so the imageList key is still assigned but
        // holds no array.
        JsonData images = null;
        if (imageList != null)
        {
            images = new JsonData();
            // Setting the array type up front means an empty imageList still serializes as an
            // empty JSON array.
            images.SetJsonType(JsonType.Array);
            foreach (string image in imageList)
            {
                images.Add(image);
            }
        }
        req["imageList"] = images;
        return req.ToJson();
    }
    /// <summary>
    /// 搜索用户
    /// </summary>
    /// <param name="keyword">关键字:手机号,用户ID</param>
    /// <returns></returns>
    public static string SearchUserMsg(string keyword)
    {
        JsonData req = new JsonData();
        req["keyword"] = keyword;
        return req.ToJson();
    }
    /// <summary>
    /// 关注用户
    /// </summary>
    /// <param name="optId">操作人ID</param>
    /// <param name="optedId">操作被人ID</param>
    /// <param name="ty">操作类型 1 添加好友 2 删除好友 3 拉黑 4 从黑名单移除</param>
    /// <param name="validMessage">验证消息  类型添加好友 && 验证方式 为 2 || 3时需要传入</param>
    /// <param name="content">加入黑名单的理由</param>
    /// <returns></returns>
    public static string OperateUserMsg(long optId, long optedId, int ty, string validMessage = "", string content = "")
    {
        // Both optional strings default to empty, so validMessage and msgContent appear in the
        // body even when the caller omits them.
        JsonData req = new JsonData();
        req["optUserId"] = optId;
        req["optedUserId"] = optedId;
        req["type"] = ty;
        req["validMessage"] = validMessage;
        req["msgContent"] = content;
        return req.ToJson();
    }

    /// <summary>
    /// This overload is for callers that already built the body. It serializes arg exactly as
    /// given, with no key renaming or checks.
    /// </summary>
    public static string OperateUserMsg(JsonData arg)
    {
        return arg.ToJson();
    }
    /// <summary>
    /// 获取用户动画模型
    /// </summary>
    /// <param name="uId">用户ID</param>
    /// <param name="updateV">更新版本</param>
    /// <returns></returns>
    public static string FetchUserFigureMsg(long uId, long updateV, bool isGame)
    {
        // Here updateV is a long and is written as a JSON number. materialAccuracyList takes the
        // HttpUtils game preset when isGame is true and the default preset otherwise.
        Hashtable req = new Hashtable();
        req.Add("userId", uId);
        req.Add("updateV", updateV);
        req.Add("materialAccuracyList", isGame? HttpUtils.DefaultGameModelRequestValue : HttpUtils.DefaultModelRequestValue);
        return LitJson.JsonMapper.ToJson(req);
    }
    /// <summary>
    /// 是否可聊天
    /// </summary>
    /// <param name="uId">用户ID</param>
    /// <returns></returns>
    public static string CanChatMsg(long uId)
    {
        // The id goes under toUserId here, unlike the userId key used by the other concatenated
        // bodies.
        return "{\"toUserId\":" + uId + "}";
    }
    /// <summary>
    /// 拉黑 解黑用户
    /// </summary>
    /// <param name="uId">用户ID</param>
    /// <returns></returns>
    public static string OptBlackUserMsg(long uId)
    {
        return "{\"userId\":" + uId + "}";
    }
    /// <summary>
    /// 获取黑名单列表
    /// </summary>
    /// <returns></returns>
    public static string FetchBlackListMsg()
    {
        return "{}";
    }
    /// <summary>
    /// 获取用户信息
    /// </summary>
    /// <param name="imid">云信ID</param>
    /// <param name="uid">uid</param>
    /// <returns></returns>
    public static string FetchUserInfoMsg(string imid, long uid)
    {
        JsonData req = new JsonData();
        req["fetchImId"] = imid;
        req["fetchUserId"] = uid;
        return req.ToJson();
    }

    //客户端上传通信录
    public static string PhoneListMsg(string phoneList)
    {
        // The input is parsed and each entry is read by the keys identifier, name and numList, so
        // the string is expected to be a JSON list of such objects.
        JsonData rootJsonData = JsonMapper.ToObject(phoneList);
        JsonData rootData = new JsonData();
        JsonData list = new JsonData();
        // The array type is set before the loop so that an input with no entries still yields
        // "books":[].
        list.SetJsonType(JsonType.Array);
        foreach (JsonData jsonData in rootJsonData)
        {
            JsonData item = new JsonData();
            // Fields are renamed for the server and numList is copied as-is, e.g.
            // {"identifier":"7","name":"A","numList":["123"]} becomes
            // {"id":"7","phoneName":"A","phoneNumberList":["123"]}.
            item["id"] = jsonData["identifier"].ToString();
            item["phoneName"] = jsonData["name"].ToString();
            item["phoneNumberList"] = jsonData["numList"];
            list.Add(item);
        }

        rootData["books"] = list;
        return rootData.ToJson();
    }

    /// <summary>
    /// 发送邀请好友加入X-man消息
    /// </summary>
    /// <returns></returns>
    public static string InviteNewUserMsg(string phoneNumber)
    {
        JsonData req = new JsonData();
        req["phoneNumber"] = phoneNumber;
        return req.ToJson();
    }

    public static string FetchGiftMsg(string v)
    {
        JsonData req = new JsonData();
        req["updateV"] = v;
        return req.ToJson();
    }

    public static string FetchAnimationMsg(int aType, string v)
    {
        JsonData req = new JsonData();
        req["updateV"] = v;
        // actionType is written as a JSON number next to the string updateV.
        req["actionType"] = aType;
        return req.ToJson();
    }

    public static string CollectAnimationMsg(long id, string showText)
    {
        JsonData req = new JsonData();
        req["showText"] = showText;
        req["actionId"] = id;
        return req.ToJson();
    }

    /// <summary>
    /// This overload omits showText and writes only the actionId number.
    /// </summary>
    public static string CollectAnimationMsg(long id)
    {
        return "{\"actionId\":" + id + "}";
    }

    public static string SwitchBackGroundMsg(bool b)
    {
       // The flag is written as a lowercase JSON literal, because bool.ToString would give True or
       // False, which JSON does not accept.
       return "{\"background\":" + (b ? "true" : "false") + "}";
    }

    /// <summary>
    /// 模型动画消息
    /// </summary>
    /// <param name="data">chat数据</param>
    /// <param name="setDefault">设置使用</param>
    /// <param name="uId">好友UID</param>
    /// <param name="teamID">好友teamID</param>
    /// <returns></returns>
    public static string SendAnimationMsg(ChatData data, int setDefault, long uId, string teamID)
    {

        // CurBaseInfo is cast to ModelAnimationInfo for actionId and showText, so it must hold
        // that type or the cast throws InvalidCastException. messageBody is the whole info object
        // serialized by LitJson and nested as a string.
        JsonObject callMsg = new JsonObject();
        callMsg.Add("actionId", ((ModelAnimationInfo)data.CurBaseInfo).CurAnimationId);
        callMsg.Add("messageBody", LitJson.JsonMapper.ToJson(data.CurBaseInfo));
        callMsg.Add("setDefault", setDefault);
        callMsg.Add("showText", ((ModelAnimationInfo)data.CurBaseInfo).CurAnimationText);
        callMsg.Add("toUserId", uId);
        callMsg.Add("msgId", data.CurBaseInfo.Uuid);
        callMsg.Add("ext", ExtJsonString(ChatType.ModelAnimation, data));
        callMsg.Add("teamId", teamID);
        return callMsg.ToJsonString();
    }
    /// <summary>
    /// 游戏聊天消息
    /// </summary>
    /// <param name="actionId">动画ID</param>
    /// <param name="showText">界面展示文本</param>
    /// <param name="data">数据</param>
    /// <param name="setDefault">设置为默认使用</param>
    /// <param name="uId">对方UID</param>
    /// <param name="teamID">对方teamID</param>
    /// <returns></returns>
    public static string SendGameChatMsg(int actionId, string showText, ChatData data, int setDefault, long uId, string teamID)
    {
        JsonObject callMsg = new JsonObject();
        callMsg.Add("actionId", actionId);
        // Only the text content goes into the attachment, and CurBaseInfo must be a TextInfo for
        // the cast to succeed.
        CustomMessageAttachment attachment = new CustomMessageAttachment();
        attachment.GameChatMsg = ((TextInfo)data.CurBaseInfo).CurContent;
        callMsg.Add("messageBody", LitJson.JsonMapper.ToJson(attachment));
        callMsg.Add("setDefault", setDefault);
        callMsg.Add("showText", showText);
        callMsg.Add("toUserId", uId);
        callMsg.Add("msgId", data.CurBaseInfo.Uuid);
        callMsg.Add("ext", ExtJsonString(ChatType.GameChatMsg, data));
        callMsg.Add("teamId", teamID);
        return callMsg.ToJsonString();

    }

    /// <summary>
    /// 私聊送礼物消息
    /// </summary>
    /// <param name="data">数据</param>
    /// <param name="receiveUserId">对方UID</param>
    /// <returns></returns>
    public static string SendIMGiftMsg(ChatData data, long receiveUserId)
    {
        JsonObject request = new JsonObject();
        // attachment nests the serialized GiftInfo as a string, while count and giftId are read
        // from it again as top-level fields. from is 1 here and 0 in SendGameGiftMsg, and
        // receiveImId comes from the info's otherId.
        request.Add("attachment", LitJson.JsonMapper.ToJson(data.CurBaseInfo));
        request.Add("ext", ExtJsonString(ChatType.Gift, data));
        request.Add("count", ((GiftInfo)data.CurBaseInfo).CurGiftNum);
        request.Add("giftId", ((GiftInfo)data.CurBaseInfo).CurGiftId);
        request.Add("from", 1);
        request.Add("receiveImId", data.CurBaseInfo.otherId);
        request.Add("receiveUserId", receiveUserId);
        return request.ToJsonString();

    }
    /// <summary>
    /// 游戏送礼物消息
    /// </summary>
    /// <param name="data">数据</param>
    /// <param name="count">数量</param>
    /// <param name="giftId">礼物ID</param>
    /// <param name="teamId">对方TEAMID</param>
    /// <returns></returns>
    public static string SendGameGiftMsg(ChatData data, int count, long giftId, string teamId)
    {

        // This builder follows the text-message path, so CurBaseInfo must be a TextInfo and ext is
        // tagged GameChatMsg. The team id goes into receiveImId and receiveUserId is fixed at 0.
        JsonObject callMsg = new JsonObject();
        CustomMessageAttachment attachment = new CustomMessageAttachment();
        attachment.GameChatMsg = ((TextInfo)data.CurBaseInfo).CurContent;
        callMsg.Add("attachment", LitJson.JsonMapper.ToJson(attachment));
        callMsg.Add("ext", ExtJsonString(ChatType.GameChatMsg, data));
        callMsg.Add("count", count);
        callMsg.Add("giftId", giftId);
        callMsg.Add("from", 0);
        callMsg.Add("receiveImId", teamId);
        callMsg.Add("receiveUserId", 0);
        return callMsg.ToJsonString();
    }

    public static string ExtJsonString(ChatType chatType, ChatData chatData)
    {
        // Both values are strings, e.g. chat type Gift with IsSayHi false yields
        // {"ChatType":"Gift","IsSayHi":"False"}. Callers store this result as a nested string
        // inside their own JSON.
        Dictionary<string, string> dict = new Dictionary<string, string>() { { "ChatType", chatType.ToString() } };
        dict.Add("IsSayHi",chatData.IsSayHi.ToString());
        return LitJson.JsonMapper.ToJson(dict);
    }
}
