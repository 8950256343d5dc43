/*
 * Handles group (team) messages pushed over the socket, keyed by a head string. A GROUP_INFO reply
 * stores the group id in BaseModel and forwards the data to the UI. Joining or leaving a group
 * does not update state directly; it asks the server for fresh group info using that stored id,
 * and the answer comes back as GROUP_INFO.
 */
using UnityEngine;

/// <summary>
/// 用作处理游戏组队相关的公共逻辑，例如：
/// 1. 游戏房间组队修改
/// 2. 社交组队修改
/// 3. 界面逻辑等
/// </summary>
public class GameGroupCommonModel :Singleton<GameGroupCommonModel>,INetModel
{
    public void NewCallbackHandle(NewTcpMsgType type, string data)
    {
    }

    /// <summary>
    /// 组队消息回调
    /// </summary>
    public void CallbackHandle(string head, string json)
    {
        Debug.LogFormat("GameGroupCommonModel   接受消息：head = {0},data =  {1} ",head,json);
        // Heads other than these three are logged above and otherwise ignored.
        switch (head)
        {
            case "GROUP_INFO":
            {
                //组队信息的请求
                GroupInfoRes res = LitJson.JsonMapper.ToObject<GroupInfoRes>(json);
                // This stored id is what later JOIN_GROUP and LEAVE_GROUP refreshes send, cast to
                // int.
                Singleton<BaseModel>.Instance.groupId = res.groupId;
                //发送给chatmodel显示    处理数据在SetGameGroupElement
                MsgMgr.SendMessage(UIEventID.SetFriendBattlePlayers, res);
                break;
            }
            case "JOIN_GROUP":
            {
                JoinGroupRes res = LitJson.JsonMapper.ToObject<JoinGroupRes>(json);
                var req = new GroupInfoRequestReq
                {
                    groupId = (int)Singleton<BaseModel>.Instance.groupId
                };
                string msg = LitJson.JsonMapper.ToJson(req);
                MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("GROUP_INFO_REQUEST", msg));
                break;
            }
            case "LEAVE_GROUP":
            {
                LeaveGroupRes res = LitJson.JsonMapper.ToObject<LeaveGroupRes>(json);
                var req = new GroupInfoRequestReq
                {
                    groupId = (int)Singleton<BaseModel>.Instance.groupId
                };
                string msg = LitJson.JsonMapper.ToJson(req);
                MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("GROUP_INFO_REQUEST", msg));
                break;
            }
        }
    }
}
