/*
 * Wraps the avatar-editing HTTP calls in a singleton. Each public request method builds its body
 * with a matching Msg* builder, sends it through the NetMain instance captured at construction,
 * and reports back through a callback with either parsed data or null plus the server's bizMessage
 * (or an empty string). Head materials are kept in memory per category. The category list and the
 * home data can be written to and read from PlayerPrefs, and the category list doubles as the
 * fallback when its fetch fails. Saving a pinched figure goes through the static SavePinchFigure
 * entry points: on success they install the returned figure into BaseModel and rebuild Setting,
 * and on failure they restore the figure passed in. DoLogout resets all per-user state held here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using BestHTTP;
using Newtonsoft.Json;
using UnityEngine;
using Core.Tool;

public class AvatarModelService : Singleton<AvatarModelService>, IMaterialsModelCtrl
{
    /// <summary>
    /// The three lastSelect fields are only cleared in this file, by ClearLastSelectData and
    /// DoLogout; they are set by their users.
    /// </summary>
    public HeadItemMaterialData lastSelectFaceItemData;
    public AvatarRecommendHeadFigure lastSelectRecommendItemData;
    public MaterialGroupData lastGroupImteData;
    /// <summary>
    /// Built from the user's current figure in the constructor and replaced on every successful
    /// save, on UpdateFigure, and with a default instance on logout.
    /// </summary>
    public AvatarPinchSetting Setting;

    /// <summary>
    /// Maps a category id to its key string. The first key stored for an id is kept and later ones
    /// are ignored (see AddCategoryKey).
    /// </summary>
    public Dictionary<long, string> categoryKeys;
    /// <summary>
    /// In-memory head materials keyed only by category id. Gender and itsItemId are not part of the
    /// key, so a hit is returned whatever values the caller passes. It is emptied only by DoLogout.
    /// </summary>
    public Dictionary<long, HeadMaterialData> headListDict;
    /// <summary>
    /// Never null after construction. It is replaced by each successful category fetch and is what
    /// a failed fetch hands back.
    /// </summary>
    public List<HeadCategoryData> categoryList;

    private NetMain _netMain;

    public bool ClothGroupAnimating = false;

    public float AvatarCenterX = 0f;
    public float AvatarCenterY = 0f;
    public float AvatarCenterYPercent = 1f;

    /// <summary>
    /// Order matters here. Setting is first given a default and then rebuilt from the stored
    /// figure. The category list is seeded from the PlayerPrefs cache, with an empty list if
    /// nothing is cached, so callers never see null.
    /// </summary>
    public AvatarModelService()
    {
        this._netMain = MonoSingleton<NetMain>.Instance;

        Setting = new AvatarPinchSetting();
        headListDict = new Dictionary<long, HeadMaterialData>();
        categoryKeys = new Dictionary<long, string>();

        SetupSetting(Singleton<BaseModel>.Instance.figure);

        categoryList = GetCachedCategorys();

        if (categoryList == null)
            categoryList = new List<HeadCategoryData>();
    }

    /// <summary>
    /// Sends the group id together with the id of every material in the group. On success the
    /// callback gets true and a fixed message; otherwise it gets false and the server's bizMessage,
    /// or an empty string when there is none.
    /// </summary>
    public void PurchaseMaterialGroup(MaterialGroupData model, Action<bool, string> callback)
    {
        List<long> ids = new List<long>();
        List<MaterialIdData> materialIds = model.materialIds;
        for (int i = 0; i < materialIds.Count; i++)
        {
           ids.Add(materialIds[i].id);
        }

        _netMain.Send(MsgPurchaseMaterialGroup(ids, model.id), AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_AVATAR_BUY_MATERIALGroup_URI, (json, code) =>
        {
            // Success for this endpoint is a response code of 1.
            if (code == 1)
            {
                callback?.CanInvoke()?.Invoke(true, "购买成功");
            }
            else
            {
                // The error text is taken from the response head when the body parsed. A null body
                // or an empty bizMessage falls through to the empty-string failure call below.
                if(json != null)
                {
                    HttpUtils.HttpFormatHead head = new HttpUtils.HttpFormatHead(json);
                    if(head != null && !string.IsNullOrEmpty(head.bizMessage))
                    {
                        callback?.CanInvoke()?.Invoke(false, head.bizMessage);
                        return;
                    }
                }
                callback?.CanInvoke()?.Invoke(false, "");

            }

        });
    }

    /// <summary>
    /// Sends an empty JSON object ("{}") and passes the "list" array as AvatarRecommendHeadFigure
    /// objects. This request gives the caller only null on failure, with no message.
    /// </summary>
    public void GetRecommendHeadFigureList(Action<List<AvatarRecommendHeadFigure>> callback)
    {
        _netMain.Send(MsgGetRecommendHeadFigureList(), AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_AVATAR_RECOMMEND_HEAD_FIGURE_URI, (json, code) => {
            if (code == 0 && json != null)
            {
                List<AvatarRecommendHeadFigure> list = JsonMapper.ToObject<List<AvatarRecommendHeadFigure>>(json["list"].ToJson());

                callback?.CanInvoke()?.Invoke(list);
            }
            else
            {
                callback?.CanInvoke()?.Invoke(null);
            }
        });
    }

    /// <summary>
    /// The request data object is passed back to the callback unchanged with every outcome, so a
    /// caller with several requests in flight can tell which one a response belongs to.
    /// </summary>
    public void GetMaterialByIds(UI_AvatarClothItemData data, Action<List<MaterialData>, UI_AvatarClothItemData, string> callback)
    {
        _netMain.Send(MsgGetMaterialByIds(data.materialGroupData.materialIds), AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_AVATAR_MATERIAL_DETAIL_URI, (json, code) =>
        {
            if (code == 0 && json != null)
            {
                List<MaterialData> materialDataList = JsonMapper.ToObject<List<MaterialData>>(json["list"].ToJson());

                callback?.CanInvoke()?.Invoke(materialDataList, data, "");
            }
            else
            {
                if(json != null)
                {
                    HttpUtils.HttpFormatHead head = new HttpUtils.HttpFormatHead(json);
                    if(head != null && !string.IsNullOrEmpty(head.bizMessage))
                    {
                        callback?.CanInvoke()?.Invoke(null, data, head.bizMessage);
                        return;
                    }
                }
                
                callback?.CanInvoke()?.Invoke(null, data, "");
            }
        });
    }

    /// <summary>
    /// Requests material groups with both model versions fixed at 1.1, an empty pageRecord and a
    /// page size of 200. Only this one page is requested; no follow-up pages are asked for here.
    /// </summary>
    public void GetMaterialGroup(GenderType genderType, long itsCategoryId = 0, long itsItemId = 0, Action<List<UI_AvatarClothItemData>,bool, string> callback = null)
    {
        double faceModelVersion = 1.1d;

        double bodyModelVersion = 1.1d;

        _netMain.Send(MsgGetMaterialGroup(bodyModelVersion, faceModelVersion, (int)genderType, "", 200, itsCategoryId, itsItemId)
            , AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_AVATAR_MATERIAL_GROUP_URI, (json, code) =>
        {
            if (code == 0 && json != null)
            {
                List<MaterialGroupData> materialGroupDataList = JsonMapper.ToObject<List<MaterialGroupData>>(json["list"].ToJson());
                // bool.Parse accepts only "true" or "false" in any letter case and throws
                // otherwise, so an unexpected hasLocked value raises an exception inside the
                // response handler.
                bool hasLocked = bool.Parse(json["hasLocked"].ToString());

                // Only the entries that FilterDisplayList keeps are turned into UI items. The list
                // order is preserved, and each item is wrapped with the flag false.
                List<MaterialGroupData> serverList = AvatarHelper.FilterDisplayList<MaterialGroupData>(materialGroupDataList);
                List<UI_AvatarClothItemData> uiList = new List<UI_AvatarClothItemData>();
                foreach (var serverData in serverList)
                {
                    uiList.Add(new UI_AvatarClothItemData(serverData, false));
                }
                callback?.CanInvoke()?.Invoke(uiList, hasLocked, "");
            }
            else
            {
                if(json != null)
                {
                    HttpUtils.HttpFormatHead head = new HttpUtils.HttpFormatHead(json);
                    if(head != null && !string.IsNullOrEmpty(head.bizMessage))
                    {
                        callback?.CanInvoke()?.Invoke(null, false, head.bizMessage);
                        return;
                    }
                }
                callback?.CanInvoke()?.Invoke(null, false, "");
            }
        });
    }

    /// <summary>
    /// Answers from headListDict synchronously, without a request, when the category is already
    /// loaded. Otherwise it fetches up to 100 head materials for the category, filters the list,
    /// caches it, and then calls back.
    /// </summary>
    public void GetHeadMaterialByCategory(HeadCategoryData categoryModel, GenderType genderType, long itsItemId, Action<HeadMaterialData, long, AvatarItemType, string> callback)
    {
        if (headListDict.ContainsKey(categoryModel.id))
        {
            callback?.CanInvoke()?.Invoke(headListDict[categoryModel.id], categoryModel.id, (AvatarItemType)categoryModel.cateType, "");
            return;
        }

        double faceModelVersion = 1.1d;

        double bodyModelVersion = 1.1d;

        _netMain.Send(MsgHeadMaterial(bodyModelVersion, faceModelVersion, categoryModel.id, (int)genderType, itsItemId)
            , AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_AVATAR_HEAD_MATERIAL_URI, (json, code) =>
        {
            if (code == 0 && json != null)
            {
                // The whole response body, not a "list" field, is mapped to HeadMaterialData; its
                // own list is filtered below.
                HeadMaterialData headMaterialData = JsonMapper.ToObject<HeadMaterialData>(json.ToJson());

                // A null mapping is not cached, so the next call for this category tries the
                // network again.
                if (headMaterialData != null)
                {
                    if (headMaterialData.list != null)
                    {
                        headMaterialData.list = AvatarHelper.FilterDisplayList<HeadItemMaterialData>(headMaterialData.list);
                    }

                    // Another request for the same category can finish while this one is in
                    // flight. Removing first keeps Dictionary.Add from throwing on the duplicate
                    // key, so the latest response wins.
                    if (headListDict.ContainsKey(categoryModel.id))
                        headListDict.Remove(categoryModel.id);

                    headListDict.Add(categoryModel.id, headMaterialData);
                }
                callback?.CanInvoke()?.Invoke(headMaterialData, categoryModel.id, (AvatarItemType)categoryModel.cateType, "");
            }
            else
            {
                if(json != null)
                {
                    HttpUtils.HttpFormatHead head = new HttpUtils.HttpFormatHead(json);
                    if(head != null && !string.IsNullOrEmpty(head.bizMessage))
                    {
                        // The failure path reports category id 0 and item type 0 instead of the
                        // requested category's values.
                        callback?.CanInvoke()?.Invoke(null, 0, 0, head.bizMessage);
                        return;
                    }
                }
                
                callback?.CanInvoke()?.Invoke(null, 0, 0, "");
            }
        });
    }

    /// <summary>
    /// On success this replaces categoryList and persists it to PlayerPrefs. On any failure it
    /// hands back whatever categoryList currently holds, which is the PlayerPrefs copy loaded at
    /// construction, the last successful fetch, or an empty list after logout.
    /// </summary>
    public void GetHeadCtegoryList(GenderType genderType, int itsItemId = 0, Action<List<HeadCategoryData>,bool, string> callback = null)
    {
        _netMain.Send(MsgGetHeadCtegoryList((int)genderType, itsItemId)
            , AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_AVATAR_HEAD_CATEGORYS_URI, (json, code) =>
        {
            if (code == 0 && json != null)
            {
                // 尝试获取showRecommend字段，如果没有则默认为false
                var hasRedDotVal = json["showRecommend"];
                // showRecommend is true only when the field exists and converts to 1. Any other
                // value, or a missing field, gives false.
                bool showRecommend = hasRedDotVal != null && hasRedDotVal.ToString().ToInt() == 1;
                
                List<HeadCategoryData> materialGroupDataList =
                    JsonMapper.ToObject<List<HeadCategoryData>>(json["list"].ToJson());

                materialGroupDataList = AvatarHelper.FilterDisplayList<HeadCategoryData>(materialGroupDataList);

                // The filtered list is stored, so later failures fall back to exactly what the
                // last success returned.
                categoryList = materialGroupDataList;

                CacheCategorys(materialGroupDataList);
                callback?.CanInvoke()?.Invoke(materialGroupDataList, showRecommend, "");
            }
            else
            {
                Debug.LogWarning("获取分类列表失败，使用缓存");  

                if(json != null)
                {
                    HttpUtils.HttpFormatHead head = new HttpUtils.HttpFormatHead(json);
                    if(head != null && !string.IsNullOrEmpty(head.bizMessage))
                    {
                        callback?.CanInvoke()?.Invoke(categoryList, false, head.bizMessage);
                        return;
                    }
                }

                callback?.CanInvoke()?.Invoke(categoryList, false, "");
            }
        });
    }

    /// <summary>
    /// Maps the whole response body to AvatarHomeData. Nothing is cached here; CacheHomeData has to
    /// be called separately.
    /// </summary>
    public void GetAvatarHomeInfo(long userId, long shareUserId = 0, Action<AvatarHomeData, string> callback = null)
    {
        _netMain.Send(MsgGetAvatarHomeInfo(userId, shareUserId)
            , AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_AVATAR_HOME_INFO_URI, (json, code) =>
        {
            if (code == 0 && json != null)
            {
                AvatarHomeData avatarHomeData = JsonMapper.ToObject<AvatarHomeData>(json.ToJson());
                callback?.CanInvoke()?.Invoke(avatarHomeData, "");
            }
            else
            {
                if(json != null)
                {
                    HttpUtils.HttpFormatHead head = new HttpUtils.HttpFormatHead(json);
                    if(head != null && !string.IsNullOrEmpty(head.bizMessage))
                    {
                        callback?.CanInvoke()?.Invoke(null, head.bizMessage);
                        return;
                    }
                }
                
                callback?.CanInvoke()?.Invoke(null, "");
            }
        });
    }

    /// <summary>
    /// 保存装扮
    /// </summary>
    public static void SavePinchFigureWithBytes(string fullimgToBase64String
        , string halfimgToBase64String
        , GenderType gender
        , long _suitGroupId
        , long inviterId
        , List<long> makeup
        , int pinchFlag
        , List<long> materials
        , int headFigureNum
        , string settingJson
        , string skeletonParams
        , string extraParams
        , UserFigureVO orgFigureVo)
    {
        // The first two arguments are file paths: FinishPinchFigureWithBytes uploads them as PNG
        // parts and then deletes them.
        Singleton<AvatarModelService>.Instance.FinishPinchFigureWithBytes(fullimgToBase64String
        , halfimgToBase64String
        , gender
        , _suitGroupId
        , inviterId
        , makeup
        , pinchFlag
        , materials
        , headFigureNum
        , settingJson
        , skeletonParams
        , extraParams, (vo, msg) =>
        {
            // A null figure means the save failed. The callback shows the server message, or a
            // default text, restores orgFigureVo, and raises AvatarAsynSaveFail so open views can
            // react.
            if (vo == null)
            {
                //保存失败
                if (!string.IsNullOrEmpty(msg))
                    MessageBoxExtension.ShowTip(msg, 30, 1.5f);
                else
                    MessageBoxExtension.ShowTip("保存失败", 30, 1.5f);

                //回复没保存之前的数据
                UpdateFigure(orgFigureVo,null, null);
                MsgMgr.SendMessage(UIEventID.AvatarAsynSaveFail);

            }
            else
            {
                // When the server sends back no materialSetting, the JSON the client sent is used
                // instead, so the Setting rebuilt next still matches what was saved.
                if (StringExtention.IsNullOrEmpty(vo.materialSetting))
                {
                    vo.materialSetting = settingJson;
                }

                //保存成功
                AvatarModelService.Instance.SetupSetting(vo);
                BaseModel.Instance.selfInfo.user.figure = vo;

                //刷新玩家StartConfig
                Singleton<UserModelCtrl>.Instance.UpdateStartConfig(BaseModel.Instance.selfInfo.user);

                Singleton<AvatarFigureService>.Instance.NeedUpdate(BaseModel.instance.userId, false);
            }
        });

    }

    /// <summary>
    /// Sends the figure fields as form values with the two images as file parts. Both local files
    /// are deleted as soon as any response arrives, whether the save succeeded or failed.
    /// </summary>
    public void FinishPinchFigureWithBytes(string fullBodyImgPath
        , string halfBodyImgPath
        , GenderType gender
        , long groupId
        , long inviterId
        , List<long> makeup
        , int pinchFlag
        , List<long> materialIdList
        , int headFigureNum
        , string materialSetting
        , string skeletonParams
        , string extraParams
        , Action<UserFigureVO, string> callback = null)
    {
        var files = new List<UploadFileInfo>
        {
            new UploadFileInfo(fullBodyImgPath, "fullBodyImgBytes", "fullBodyImg.png", NorrovelUploadMineType.ImagePng),
            new UploadFileInfo(halfBodyImgPath, "halfBodyImgBytes", "halfBodyImg.png", NorrovelUploadMineType.ImagePng)
        };
        _netMain.SendWithImage(MsgFinishPingFigureWithBytes(
            (int)gender
            , groupId
            , inviterId
            , makeup
            , pinchFlag
            , materialIdList
            , headFigureNum
            , materialSetting
            , skeletonParams
            , extraParams), files, AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_AVATAR_PING_FIGURE_URI, (json ,code) => {

                // Each path is checked before deleting, so a null or already removed file is
                // skipped without an error.
                if (fullBodyImgPath != null && System.IO.File.Exists(fullBodyImgPath)) {
                    System.IO.File.Delete(fullBodyImgPath);
                }
                if (halfBodyImgPath != null && System.IO.File.Exists(halfBodyImgPath)) {
                    System.IO.File.Delete(halfBodyImgPath);
                }

                if (code == 0 && json != null)
                {

                    UserFigureVO userFigureVO = JsonMapper.ToObject<UserFigureVO>(json.ToJson());

                    //保存当前性别
                    int nowGender = BaseModel.Instance.selfInfo.user.figure.gender;
                    userFigureVO.gender = nowGender;

                    callback?.CanInvoke()?.Invoke(userFigureVO, "");
                }
                else
                {
                    if(json != null)
                    {
                        HttpUtils.HttpFormatHead head = new HttpUtils.HttpFormatHead(json);
                        if(head != null && !string.IsNullOrEmpty(head.bizMessage))
                        {
                            callback?.CanInvoke()?.Invoke(null, head.bizMessage);
                            return;
                        }
                    }
                    
                    callback?.CanInvoke()?.Invoke(null, "");
                }



        });


    }

    /// <summary>
    /// 保存装扮
    /// </summary>
    public static void SavePinchFigure(string fullimgToBase64String
        , string halfimgToBase64String
        , GenderType gender
        , long _suitGroupId
        , long inviterId
        , List<long> makeup
        , int pinchFlag
        , List<long> materials
        , int headFigureNum
        , string settingJson
        , string skeletonParams
        , string extraParams
        , UserFigureVO orgFigureVo)
    {
        // Same flow as SavePinchFigureWithBytes, except that the two image arguments travel as
        // string fields inside the JSON body rather than as uploaded files.
        Singleton<AvatarModelService>.Instance.FinishPinchFigure(fullimgToBase64String
        , halfimgToBase64String
        , gender
        , _suitGroupId
        , inviterId
        , makeup
        , pinchFlag
        , materials
        , headFigureNum
        , settingJson
        , skeletonParams
        , extraParams, (vo, msg) =>
        {
            if (vo == null)
            {
                //保存失败
                if (!string.IsNullOrEmpty(msg))
                    MessageBoxExtension.ShowTip(msg, 30, 1.5f);
                else
                    MessageBoxExtension.ShowTip("保存失败", 30, 1.5f);

                //回复没保存之前的数据
                UpdateFigure(orgFigureVo, null, null);
                MsgMgr.SendMessage(UIEventID.AvatarAsynSaveFail);
            }
            else
            {
                // An empty materialSetting from the server is replaced with the JSON sent, for the
                // same reason as in the byte-upload variant.
                if (StringExtention.IsNullOrEmpty(vo.materialSetting))
                {
                    vo.materialSetting = settingJson;
                }

                //保存成功
                AvatarModelService.Instance.SetupSetting(vo);
                BaseModel.Instance.selfInfo.user.figure = vo;

                //刷新玩家StartConfig
                Singleton<UserModelCtrl>.Instance.UpdateStartConfig(BaseModel.Instance.selfInfo.user);

                Singleton<AvatarFigureService>.Instance.NeedUpdate(BaseModel.Instance.userId, false);
            }
        });
    }

    public void FinishPinchFigure(string fullBodyImg
        , string halfBodyImg
        , GenderType gender
        , long groupId
        , long inviterId
        , List<long> makeup
        , int pinchFlag
        , List<long> materialIdList
        , int headFigureNum
        , string materialSetting
        , string skeletonParams
        , string extraParams
        , Action<UserFigureVO, string> callback = null)
    {
        // Sends the JSON body built by MsgFinishPingFigure. Building that body also reads and
        // clears the share token.
        _netMain.Send(MsgFinishPingFigure(fullBodyImg
            , halfBodyImg
            , (int)gender
            , groupId
            , inviterId
            , makeup
            , pinchFlag
            , materialIdList
            , headFigureNum
            , materialSetting
            , skeletonParams
            , extraParams), AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_AVATAR_PING_FIGURE_URI, (json, code) =>
        {
            if (code == 0 && json != null)
            {
                UserFigureVO userFigureVO = JsonMapper.ToObject<UserFigureVO>(json.ToJson());

                //保存当前性别
                int nowGender = BaseModel.Instance.selfInfo.user.figure.gender;
                userFigureVO.gender = nowGender;

                callback?.CanInvoke()?.Invoke(userFigureVO, "");
            }
            else
            {
                if (json != null)
                {
                    HttpUtils.HttpFormatHead head = new HttpUtils.HttpFormatHead(json);
                    if (head != null && !string.IsNullOrEmpty(head.bizMessage))
                    {
                        callback?.CanInvoke()?.Invoke(null, head.bizMessage);
                        return;
                    }
                }

                callback?.CanInvoke()?.Invoke(null, "");
            }
        });
    }



    /// <summary>
    /// Collects only the id of each entry, so two entries with ids 5 and 9 produce {"ids":[5,9]}. A
    /// null list throws at ForEach.
    /// </summary>
    public string MsgGetMaterialByIds(List<MaterialIdData> ids)
    {
        List<long> msgIds = new List<long>();
        ids.ForEach(data => {
            msgIds.Add(data.id);
        });
        Hashtable hashtable = new Hashtable
        {
            {"ids", msgIds}
        };
        return JsonMapper.ToJson(hashtable);
    }

    /// <summary>
    /// Produces an object with keys groupId and materialIdList, for example group 12 with ids 5 and
    /// 9 gives groupId 12 and materialIdList [5,9].
    /// </summary>
    public string MsgPurchaseMaterialGroup(List<long> ids, long groupId)
    {
        Hashtable hashtable = new Hashtable
        {
            {"groupId",groupId },
            {"materialIdList",ids }
        };
        return JsonMapper.ToJson(hashtable);
    }

    public string MsgGetRecommendHeadFigureList()
    {
        Hashtable hashtable = new Hashtable();

        return JsonMapper.ToJson(hashtable);
    }

    /// <summary>
    /// Every request that carries materialAccuracyList takes it from
    /// HttpUtils.DefaultModelRequestValue.
    /// </summary>
    public string MsgGetMaterialGroup(double bodyModelVersion, double faceModelVersion, int gender, string pageRecord, int pageSize, long itsCategoryId = 0, long itsItemId = 0)
    {
        Hashtable hashtable = new Hashtable
        {
            {"bodyModelVersion",bodyModelVersion},
            {"faceModelVersion",faceModelVersion},
            {"gender",gender},
            {"pageRecord",pageRecord},
            {"pageSize",pageSize},
            {"itsCategoryId", itsCategoryId},
            {"itsItemId", itsItemId},
            {"materialAccuracyList",HttpUtils.DefaultModelRequestValue}
        };
        return JsonMapper.ToJson(hashtable);
    }
  


    /// <summary>
    /// Differs from the group request in sending a categoryId and using a fixed page size of 100
    /// with an empty pageRecord.
    /// </summary>
    public string MsgHeadMaterial(double bodyModelVersion, double faceModelVersion, long categoryId, int gender, long itsItemId)
    {
        Hashtable hashtable = new Hashtable
        {

            {"bodyModelVersion",bodyModelVersion},
            {"faceModelVersion",faceModelVersion},
            {"categoryId",categoryId},
            {"gender",gender},
            {"pageRecord",""},
            {"pageSize",100},
            {"itsItemId",itsItemId },
            {"materialAccuracyList",HttpUtils.DefaultModelRequestValue}
        };
        return JsonMapper.ToJson(hashtable);
    }

    public string MsgGetHeadCtegoryList(int gender, int itsItemId)
    {
        Hashtable hashtable = new Hashtable
        {
            {"gender",gender},
            {"itsItemId",itsItemId }
        };
        return JsonMapper.ToJson(hashtable);
    }

    /// <summary>
    /// shareUserId defaults to 0 in GetAvatarHomeInfo and is sent as-is.
    /// </summary>
    public string MsgGetAvatarHomeInfo(long userId, long shareUserId)
    {
        Hashtable hashtable = new Hashtable
        {

            {"userId",userId},
            {"shareUserId",shareUserId},
            {"materialAccuracyList",HttpUtils.DefaultModelRequestValue }
        };
        return JsonMapper.ToJson(hashtable);
    }

    public string MsgFinishPingFigure(string fullBodyImg
        , string halfBodyImg
        , int gender
        , long groupId
        , long inviterId
        , List<long> makeup
        , int pinchFlag
        , List<long> materialIdList
        , int headFigureNum
        , string materialSetting
        , string skeletonParams = ""
        , string extraParams = "")
    {
        // A null token is sent as an empty string. ClearShareToken is called while the body is
        // built, before anything is sent, so it runs even if the request later fails.
        string token = BaseModel.Instance.FetchShareToken();
        token = token.IsNullOrEmpty() ? "" : token;

        BaseModel.instance.ClearShareToken();

        Hashtable hashtable = new Hashtable
        {
            {"fullBodyImg",fullBodyImg},
            {"halfBodyImg",halfBodyImg},
            {"gender",gender},
            {"groupId",groupId},
            {"inviterId",inviterId},
            {"makeup",makeup},
            {"materialIdList",materialIdList},
            {"pinchFlag",pinchFlag },
            {"headFigureNum",headFigureNum},
            {"materialSetting",materialSetting},
            {"skeletonParams",skeletonParams},
            {"extraParams", extraParams},
                {"shareToken",token},
            {"materialAccuracyList",HttpUtils.DefaultModelRequestValue}
        };
        return JsonMapper.ToJson(hashtable);
    }

    public Dictionary<string, string> MsgFinishPingFigureWithBytes(int gender
        , long groupId
        , long inviterId
        , List<long> makeup
        , int pinchFlag
        , List<long> materialIdList
        , int headFigureNum
        , string materialSetting
        , string skeletonParams = ""
        , string extraParams = "")
    {
        // All form values are strings: numbers are converted with ToString, and lists and the
        // accuracy value are JSON-encoded, so makeup ids 3 and 7 become "[3,7]". String arguments
        // are stored as given, including null.
        Dictionary<string, string> map = new Dictionary<string, string>();
        // The token handling here matches MsgFinishPingFigure: a null token becomes an empty
        // string and the token is cleared while the map is built.
        string token = BaseModel.Instance.FetchShareToken();
        token = token.IsNullOrEmpty() ? "" : token;

        BaseModel.instance.ClearShareToken();

        map["gender"] = gender.ToString();
        map["groupId"] = groupId.ToString();
        map["inviterId"] = inviterId.ToString();
        map["makeup"] = JsonMapper.ToJson(makeup);
        map["materialIdList"] = JsonMapper.ToJson(materialIdList);
        map["pinchFlag"] = pinchFlag.ToString();
        map["headFigureNum"] = headFigureNum.ToString();
        map["materialSetting"] = materialSetting;
        map["skeletonParams"] = skeletonParams;
        map["extraParams"] = extraParams;
        map["shareToken"] = token;
        map["materialAccuracyList"] = JsonMapper.ToJson(HttpUtils.DefaultModelRequestValue);
        return map;
    }

    /// <summary>
    /// Replaces Setting with a new instance rather than updating the existing one, so any reference
    /// taken to the old Setting stops tracking changes.
    /// </summary>
    public void SetupSetting(UserFigureVO userFigureVo)
    {
        Setting = new AvatarPinchSetting(userFigureVo);
    }

    /// <summary>
    /// Reads the entry written by CacheHomeData, keyed by the current user id (user 42 reads
    /// "42_homeData"). It returns null when nothing is stored.
    /// </summary>
    public AvatarHomeData GetCachedHomeData()
    {
        string json = PlayerPrefs.GetString($"{BaseModel.Instance.userId}_homeData");
        if (string.IsNullOrEmpty(json))
            return null;

        AvatarHomeData avatarHomeData = JsonMapper.ToObject<AvatarHomeData>(json);

        return avatarHomeData;
    }

    /// <summary>
    /// Uses LitJson, matching GetCachedHomeData. A null homeData leaves any earlier cache in place.
    /// </summary>
    public void CacheHomeData(AvatarHomeData homeData)
    {
        if (homeData == null)
            return;

        string cacheStr = $"{BaseModel.Instance.userId}_homeData";
        string json = JsonMapper.ToJson(homeData);

        PlayerPrefs.SetString(cacheStr, json);
    }

    /// <summary>
    /// The key depends on BaseModel's current gender, so each gender keeps its own cached list.
    /// This reader uses Newtonsoft.Json, as CacheCategorys does, so the two must be changed
    /// together.
    /// </summary>
    List<HeadCategoryData> GetCachedCategorys()
    {
        string json = PlayerPrefs.GetString($"{BaseModel.Instance.gender}_categorys");
        if (string.IsNullOrEmpty(json))
            return null;

        var result = JsonConvert.DeserializeObject<List<HeadCategoryData>>(json);

        return result;
    }

    /// <summary>
    /// A null list is ignored and leaves the previous cache in place.
    /// </summary>
    public void CacheCategorys(List<HeadCategoryData> categorys)
    {
        if (categorys == null)
            return;

        string cacheStr = $"{BaseModel.Instance.gender}_categorys";
        string json = JsonConvert.SerializeObject(categorys);

        PlayerPrefs.SetString(cacheStr, json);
    }

    /// <summary>
    /// 组ID
    /// </summary>
    public long SuitGroupId(UserFigureVO userFigureVo)
    {
        // A null figure gives 0; otherwise the figure's groupId is returned.
        long _suitGroupId = 0;
        if (userFigureVo != null)
        {
            _suitGroupId = userFigureVo.groupId;
        }

        return _suitGroupId;
    }

    /// <summary>
    /// Joins five fixed values with the "~^" separator. When the resource
    /// "json/avatar_test_landmark" is missing, the third value is empty.
    /// </summary>
    public static string TestUploadFaceData()
    {
        string itsCategoryId = "1";
        string jsonFielPath = "UI/ForCoder/Test/avatar_test_upload";
        string jsonStr = Resources.Load<TextAsset>("json/avatar_test_landmark")?.text;


        string resultUrl = "60";
        string resultId = "31";


        return itsCategoryId + "~^"+ jsonFielPath + "~^" + jsonStr + "~^" + resultUrl + "~^" + resultId;
    }

    /// <summary>
    /// The first key for an id wins; later calls with the same id are ignored rather than throwing.
    /// </summary>
    public void AddCategoryKey(long id, string key)
    {
        if (categoryKeys.ContainsKey(id))
        {
            return;
        }
        this.categoryKeys.Add(id, key);
    }

    /// <summary>
    /// Returns an empty string, not null, for an unknown id.
    /// </summary>
    public string GetCategoryKey(long id)
    {
        if (this.categoryKeys.ContainsKey(id))
        {
            return this.categoryKeys[id];
        }

        return string.Empty;
    }

    /// <summary>
    /// Copies gender, userId and groupId from the old figure into the new one. It does nothing when
    /// either figure is null.
    /// </summary>
    public static void FullFigure(UserFigureVO orgFigureVo, UserFigureVO newFigureVo)
    {
        if (orgFigureVo == null || newFigureVo == null)
            return;

        newFigureVo.gender = orgFigureVo.gender;
        newFigureVo.userId = orgFigureVo.userId;
        newFigureVo.groupId = orgFigureVo.groupId;
    }

    /// <summary>
    /// A null or empty settingJson or skeletonParams leaves that field as it is, which is how the
    /// save failure path restores a figure unchanged. If either string is non-empty, figureVo must
    /// not be null.
    /// </summary>
    public static void UpdateFigure(UserFigureVO figureVo, string settingJson, string skeletonParams)
    {
        if (!string.IsNullOrEmpty(skeletonParams))
            figureVo.skeletonParams = skeletonParams;

        if (!string.IsNullOrEmpty(settingJson))
            figureVo.materialSetting = settingJson;

        // After the optional field updates this applies the figure everywhere: it marks the
        // current user's figure for refresh, rebuilds Setting, stores the figure on the user and
        // refreshes the start config.
        Singleton<AvatarFigureService>.Instance.NeedUpdate(BaseModel.Instance.userId, false);
        AvatarModelService.Instance.SetupSetting(figureVo);
        BaseModel.Instance.selfInfo.user.figure = figureVo;
        //刷新玩家StartConfig
        Singleton<UserModelCtrl>.Instance.UpdateStartConfig(BaseModel.Instance.selfInfo.user);

    }

    /// <summary>
    /// Clears only the three last-selection fields. Cached data and Setting are left untouched,
    /// unlike DoLogout.
    /// </summary>
    public static void ClearLastSelectData()
    {
        Singleton<AvatarModelService>.Instance.lastSelectFaceItemData = null;
        Singleton<AvatarModelService>.Instance.lastSelectRecommendItemData = null;
        Singleton<AvatarModelService>.Instance.lastGroupImteData = null;
    }
    /// <summary>
    /// Resets all per-user state. The head material and key caches are emptied, so the next
    /// requests go to the network. categoryList becomes an empty list rather than being reloaded
    /// from PlayerPrefs, so a failed category fetch before the next success returns an empty list.
    /// </summary>
    public void DoLogout()
    {
        lastSelectFaceItemData = null;
        lastSelectRecommendItemData = null;
        lastGroupImteData = null;
        Setting = new AvatarPinchSetting();
        categoryKeys.Clear();
        headListDict.Clear();
        categoryList = new List<HeadCategoryData>();
        ClothGroupAnimating = false;
    }
}
