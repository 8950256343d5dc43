/*
 * Builds gift requests and assembles chat message records. The first SendGift fills a SendGiftReq
 * and posts it through the NetMain singleton; on a successful business status it deducts the paid
 * coins from the shared BaseModel user and broadcasts UpdateCoin. The second overload fills a
 * request from an existing gift chat record. CreateChatData picks a BaseInfo subtype by ChatType,
 * reads its fields from positional params, then stamps a new Guid, the local IM id and the
 * receiver.
 */
using System;
using BestHTTP;
using LitJson;
using UnityEngine;
using LiteDB;

public class NetDataLogin : MonoSingleton<NetDataLogin>
{
    //===================================================================

    #region 发送礼物


    /// <summary>
    /// 发送礼物
    /// </summary>
    /// <param name="count">数量</param>
    /// <param name="giftId">礼物id</param>
    /// <param name="userId">接收方userId</param>
    /// <param name="imId">接收方imId</param>
    /// <param name="uuid">消息唯一id， 跨端接收方imId必传</param>
    public void SendGift(int count, long giftId, long userId, string imId = null, string uuid ="")
    {
        SendGiftReq giftReq = new SendGiftReq();

        giftReq.giftId = giftId;
        giftReq.count = count;
        giftReq.receiveUserId = userId;
        giftReq.ext = ChatType.Gift.ToString();

        // With a receiver IM id the gift goes out as an IM message: from is 1 and a JSON
        // attachment carries the gift id, the count and the uuid.
        if (imId != null)
        {
            giftReq.receiveImId = imId;
            giftReq.from = 1;

            SendGiftAttachment attachment = new SendGiftAttachment();
            attachment.CurGiftId = giftId;
            attachment.CurGiftNum = count;
            attachment.CurFriendIMId = uuid;

            giftReq.attachment = JsonMapper.ToJson(attachment);
        }
        else
        {
            giftReq.from = 0;
        }

        MonoSingleton<NetMain>.Instance.Send(AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_SEND_GIFT,
            JsonMapper.ToJson(giftReq), (originalRequest, response) => {

                // A null response is only logged; no tip is shown and the coin balance is
                // unchanged.
                if (response == null)
                {
                    Debug.LogError("发送异常");
                    return;
                }

                if(response.IsSuccess)
                {
                    //{"bizStatus":0,"code":0,"data":{"payCoin":1000,"exCredit":6}}
                    JsonData result = JsonMapper.ToObject(response.DataAsText);
                    // bizStatus 0 means the gift was paid for, 2 shows the coin-shortage tip, and
                    // any other value shows a generic failure tip.
                    int bizStatus = int.Parse(result["bizStatus"].ToString());

                    if (bizStatus == 0)
                    {
                        long payCoin = long.Parse(result["data"]["payCoin"].ToString());

                        // Deducts data.payCoin from the locally cached balance, e.g. 5000 coins
                        // minus a payCoin of 1000 leaves 4000; UpdateCoin then tells listeners to
                        // refresh.
                        Singleton<BaseModel>.Instance.selfInfo.user.userDetailInfo.coinNum -= long.Parse(result["data"]["payCoin"].ToString());

                        MsgMgr.SendMessage(UIEventID.UpdateCoin);
                    }
                    else if (bizStatus == 2)
                    {
                        MessageBoxExtension.ShowTip("金币不足", 30, 1.5f);
                    }
                    else
                    {
                        MessageBoxExtension.ShowTip("赠送失败", 30, 1.5f);
                    }
                }
                else
                {
                    // Transport-level failures are only logged, with the message and the status
                    // code.
                    Debug.LogError("服务器异常 : " + response.Message + ",StatusCode = " + response.StatusCode);
                }
            },
            false, 20);
    }

    /// <summary>
    /// 发送礼物
    /// </summary>
    /// <param name="cData">聊天数据</param>
    /// <param name="userId">接收方userId</param>
    public void SendGift(ChatData cData, long userId)
    {
        // Assumes cData.CurBaseInfo is a GiftInfo, as CreateChatData makes for ChatType.Gift; any
        // other subtype throws InvalidCastException at the cast.
        SendGiftReq giftReq = new SendGiftReq();

        giftReq.giftId = ((GiftInfo)cData.CurBaseInfo).CurGiftId;
        giftReq.count = ((GiftInfo)cData.CurBaseInfo).CurGiftNum;
        giftReq.receiveUserId = userId;
        giftReq.ext = ChatType.Gift.ToString();

        // The receiver IM id comes from the chat record's otherId, and unlike the first overload
        // the attachment carries no uuid.
        giftReq.receiveImId = cData.CurBaseInfo.otherId;
        giftReq.from = 1;

        SendGiftAttachment attachment = new SendGiftAttachment();
        attachment.CurGiftId = giftReq.giftId;
        attachment.CurGiftNum = giftReq.count;

        giftReq.attachment = JsonMapper.ToJson(attachment);
    }


    #endregion

    /// <summary>
    /// 创建聊天数据结构体
    /// </summary>
    /// <param name="receiveImid"></param>
    /// <param name="type"></param>
    /// <param name="param"></param>
    /// <returns></returns>
    public ChatData CreateChatData(string receiveImid, ChatType type, params object[] param)
    {
        ChatData cData = new ChatData();
        cData.CurStartTime = DateTime.Now;

        BaseInfo mBaseInfo = null;

        cData.CurType = type;


        // param is positional per type and each cast unboxes, so values must be the exact boxed
        // type; passing a long where an int is read throws InvalidCastException.
        switch (type)
        {
            case ChatType.First:
                mBaseInfo = new BaseInfo();
                break;
            case ChatType.Game:
                mBaseInfo = new GameInfo();
                break;
            case ChatType.PhotoRoom:
                mBaseInfo = new PhotoRoomInfo();
                break;
            // Gift expects (int giftId, int count, long targetUserId, bool isSayHi).
            case ChatType.Gift:
                mBaseInfo = new GiftInfo();
                ((GiftInfo)mBaseInfo).CurGiftId = (int)param[0];
                ((GiftInfo)mBaseInfo).CurGiftNum = (int)param[1];
                ((GiftInfo)mBaseInfo).CurTargetUserId = (long)param[2];
                cData.IsSayHi = (bool)param[3];
                break;
            case ChatType.Image:
                mBaseInfo = new ImageInfo();
                ((ImageInfo)mBaseInfo).CurMaxUrl = (string)param[0];
                ((ImageInfo)mBaseInfo).CurMinUrl = (string)param[1];
                ((ImageInfo)mBaseInfo).CurMinWidth = (int)param[2];
                ((ImageInfo)mBaseInfo).CurMinHeight = (int)param[3];
                ((ImageInfo)mBaseInfo).sourceUrl = (string)param[4];
                cData.IsSayHi = (bool)param[5];
                break;
            // ModelAnimation expects (int animationId, name, text, target user id, bool isSayHi,
            // int tag, int actionType); name, text and target id go through ToString, and the id
            // through long.Parse, so those accept any type.
            case ChatType.ModelAnimation:
                mBaseInfo = new ModelAnimationInfo();
                ((ModelAnimationInfo)mBaseInfo).CurAnimationId = (int)param[0];
                ((ModelAnimationInfo)mBaseInfo).CurAnimationName = param[1].ToString();
                ((ModelAnimationInfo)mBaseInfo).CurAnimationText = param[2].ToString();
                ((ModelAnimationInfo)mBaseInfo).CurTargetUserId = long.Parse(param[3].ToString());
                cData.IsSayHi = (bool)param[4];
                ((ModelAnimationInfo)mBaseInfo).CurAnimationTag = (int)param[5];
                ((ModelAnimationInfo)mBaseInfo).CurActionType = (int)param[6];
                break;
            case ChatType.Text:
                mBaseInfo = new TextInfo();
                ((TextInfo)mBaseInfo).CurContent = (string)param[0];
                cData.IsSayHi = (bool)param[1];
                break;
            case ChatType.VisitingCard:
                mBaseInfo = new VisitingCardInfo();
                ((VisitingCardInfo)mBaseInfo).CurFriendIMId = (string)param[0];
                cData.IsSayHi = (bool)param[1];
                break;
            // Voice expects (string path, int length, int fileSize, bool isSayHi).
            case ChatType.Voice:
                mBaseInfo = new VoiceInfo();
                ((VoiceInfo)mBaseInfo).CurPath = (string)param[0];
                ((VoiceInfo)mBaseInfo).CurLength = (int)param[1];
                ((VoiceInfo)mBaseInfo).FileSize = (int)param[2];
                cData.IsSayHi = (bool)param[3];
                break;
        }

        // A ChatType not listed in the switch leaves mBaseInfo null, so this line throws
        // NullReferenceException.
        mBaseInfo.Uuid = Guid.NewGuid().ToString();

        // Each record gets a fresh Guid uuid, the sender is the local IM id from BaseModel, and
        // otherId is the receiver.
        mBaseInfo.imId = Singleton<BaseModel>.Instance.imId;

        mBaseInfo.otherId = receiveImid;

        cData.CurBaseInfo = mBaseInfo;

        return cData;
    }
}
