/*
 * Plays avatar actions on the shared character stage. PlayAnimation picks a render texture, then
 * sends single-person actions to PlaySingle and all other actions to PlayDouble, while
 * PlaySingleByAll creates one character per listed user. Each path gets genders, faces and
 * clothing through GetFigureVo, records the request id in CurMsgId, and gives a fluent setup chain
 * a ready callback and a result callback. The ready callback applies faces and passes the
 * characters to the caller's callback. The result callback broadcasts StartPlayAnim with a
 * duration on code 0, and PlayAnimationOver plus a play-state check on code 1.
 */
using Avatar;
using Core.Tool;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayAnimationLogic : MonoSingleton<PlayAnimationLogic>
{
    AvatarCharacterControl _myCharacterControl;
    /// <summary>
    /// Entry point for a chat or preview action; data.ActionInfo must be non-null whenever data is.
    /// The render texture is switched before the null check, so a null request still changes it and
    /// then only reports PlayAnimationOver.
    /// </summary>
    public void PlayAnimation(ActionUserData data, StageType stageType = StageType.Message, Transform rect = null, string msgId = "", bool isPreview = false, Func<List<AvatarCharacterControl>, bool> callBack = null, bool loop = false, bool frameMode = false)
    {
        Debug.Log("============> PlayAnimation");
        if (stageType == StageType.ActionPreview)
        {
            AvCharacterCompany.Instance.ChangeCameraRenderTexture(ResLoader.Load<RenderTexture>("RenderTexture/ActionPreviewRenderTexture"));
        }
        else
        {
            AvCharacterCompany.Instance.ChangeCameraRenderTexture(ResLoader.Load<RenderTexture>("RenderTexture/ChatRenderTextureFull"));
        }
        if (data == null)
        {
            MsgMgr.SendMessage(UIEventID.PlayAnimationOver);
            return;
        }
        // actionType 1 takes the single-person path; every other value, including 0, goes to the
        // two-person path.
        if (data.ActionInfo.actionType == 1)
            PlaySingle(data, stageType, rect, msgId, callBack, loop, frameMode);
        else
            PlayDouble(data, stageType, rect, msgId, isPreview, callBack, loop, frameMode);
    }
    /// <summary>
    /// Plays one character for the first listed user. With no users it falls back to a female
    /// default with no figure, no clothes and user id 0.
    /// </summary>
    private void PlaySingle(ActionUserData data, StageType stageType = StageType.Message, Transform rect = null, string msgId = "",
        Func<List<AvatarCharacterControl>, bool> callBack = null, bool loop = false, bool frameMode = false)
    {
        var actionPath = data.ActionPath;
        AvatarGender gender = AvatarGender.Female;
        UserFigureVO sendUserFigureVo = null;
        Dictionary<long, string> dictionary = null;
        var userId = 0L;
        if (data.UserIds != null && data.UserIds.Count > 0)
        {
            userId = data.UserIds[0];
            GetFigureVo(userId, data, out gender, out sendUserFigureVo, out dictionary);
        }
        NorrovelDebug.InfoLightblue("===========> Dance will play");
        // Set before setup so the ready callback below can tell whether this request is still the
        // latest one.
        CurMsgId = msgId;

        var requireData = new AvatarRequireData(gender, userId.ToString())
        {
            PartList = dictionary
        };
        // The first SetupDance argument says whether the dancer is the local user, compared
        // through Self.id.
        AvCharacterCompany.Instance.SetupText(data.ActionShowText)
            .SetupStage(stageType, rect, data.ActionInfo.actionType, gender)
            .SetupDance(userId == Singleton<BaseModel>.Instance.Self.id, actionPath, requireData,
            (AvatarCharacterControl character) =>
            {
                // A later play call overwrites CurMsgId, so a character that finishes loading for
                // a superseded message gets no face, text or capture, and the callback returns
                // true.
                if (CurMsgId != msgId) return true;
                // Capture is only added for chat messages played for someone other than the local
                // user.
                if (stageType == StageType.Message && userId != Singleton<BaseModel>.Instance.Self.id)
                    AvCharacterCompany.Instance.AddCharCaptureAction(character);
                AvCharacterCompany.Instance.AddCharActionTextAction(character);
                var resService = new AvatarResService(true);
                resService.SetCharacterCtrl(character);
                resService.SetFace(sendUserFigureVo);
                // The caller's result is a nullable bool. With no callback, or when CanInvoke
                // yields null, result is null and the lambda returns false.
                var result = callBack?.CanInvoke()?.Invoke(new List<AvatarCharacterControl>() { character });
                NorrovelDebug.InfoGreen("===========> Dance play");
                return result != null && (bool)result;
            }, loop,
            (result, playCout, control) =>
            {
                // Code 1 hides a non-looping stage and then notifies listeners; code 0 announces
                // the start with this control's AnimDuration.
                if (result == 1)
                {
                    if (!loop)
                        AvCharacterCompany.Instance.AllActive(false);
                    MsgMgr.SendMessage(UIEventID.PlayAnimationOver);
                    MsgMgr.SendMessage(UIEventID.CheckIMCahtPlayState);
                }
                else if (result == 0)
                {
                    MsgMgr.SendMessage(UIEventID.StartPlayAnim, msgId/*msgId消息发送唯一ID*/, control.AnimDuration);
                }
            }, msgId, frameMode, stageType);
    }

    /// <summary>
    /// Creates one character per user in data.UserIds and loops by default. It returns silently,
    /// without PlayAnimationOver, when the list is null or empty. Unlike the other paths, its ready
    /// callback does not check CurMsgId.
    /// </summary>
    public void PlaySingleByAll(ActionUserData data, StageType stageType = StageType.Message, Transform rect = null, string msgId = "",
        Action<AvatarCharacterControl> callBack = null, Func<bool> interruptAction = null, bool loop = true)
    {
        if (null == data.UserIds || data.UserIds.Count <= 0) return;
        var actionPath = data.ActionPath;
        // Three parallel arrays indexed like UserIds; GetFigureVo writes straight into slot i
        // through its out parameters.
        AvatarGender[] genderArray = new AvatarGender[data.UserIds.Count];
        UserFigureVO[] sendUserFigureVoArray = new UserFigureVO[data.UserIds.Count];
        Dictionary<long, string>[] dictionaryArray = new Dictionary<long, string>[data.UserIds.Count];
        for (int i = 0; i < data.UserIds.Count; i++)
        {
            var userId = data.UserIds[i];
            GetFigureVo(userId, data, out genderArray[i], out sendUserFigureVoArray[i], out dictionaryArray[i]);
        }
        CurMsgId = msgId;
        // 播放功能
        var count = 0;
        var genderData = new List<AvatarGender>(genderArray);
        
        AvCharacterCompany.Instance.SetupText(data.ActionShowText)
            .SetupStage(stageType, rect, data.UserIds.Count, AvatarGender.Middle)
            .SetupCreateOnlyActionList(actionPath, genderData, dictionaryArray.ToList(), loop, 
             (list) =>
                {
                    if (list == null || list.Count <= 0) return;
                    list.ForEach(control =>
                    {
                        var resService = new AvatarResService(true);
                        resService.SetCharacterCtrl(control);
                        resService.SetFace(sendUserFigureVoArray[count++]);
                        callBack?.InvokeSafe(control);
                    });
                },
            (result, playCount, control) =>
            {
                if (result == 1)
                {
                    if (!loop)
                        AvCharacterCompany.Instance.AllLeave();
                    MsgMgr.SendMessage(UIEventID.PlayAnimationOver);
                    MsgMgr.SendMessage(UIEventID.CheckIMCahtPlayState);
                }
                else if (result == 0)
                {
                    MsgMgr.SendMessage(UIEventID.StartPlayAnim, msgId/*msgId消息发送唯一ID*/, control.AnimDuration);
                }
            }, () => { return interruptAction?.CanInvoke()?.Invoke() ?? false; });
    }
    /// <summary>
    /// Plays a two-character action. UserIds[0] supplies the first character, and the second comes
    /// from UserIds[1] when there are at least two users.
    /// </summary>
    private void PlayDouble(ActionUserData data, StageType stageType = StageType.Message, Transform rect = null, string msgId = "",
        bool isPreview = false,
        Func<List<AvatarCharacterControl>, bool> callBack = null, bool loop = false, bool frameMode = false)
    {
        var actionPath = data.ActionPath;
        AvatarGender gender = AvatarGender.Female;
        UserFigureVO sendUserFigureVo = null;
        Dictionary<long, string> dictionary = null;
        var isSelf = false;
        if (data.UserIds != null && data.UserIds.Count > 0)
        {
            var userId = data.UserIds[0];
            isSelf = userId == Singleton<BaseModel>.Instance.userId;
            GetFigureVo(userId, data, out gender, out sendUserFigureVo, out dictionary);
        }
        AvatarGender targetGender = AvatarGender.Female;
        UserFigureVO targetUserFigureVo = null;
        Dictionary<long, string> targetDictionary = null;
        if (null != data.UserIds)
        {
            if (data.UserIds.Count > 1)
            {
                GetFigureVo(data.UserIds[1], data, out targetGender, out targetUserFigureVo, out targetDictionary);
            }
            else if (data.UserIds.Count > 0)
            {
                // With only one user, a preview sets the partner's gender without a figure, while
                // a normal play uses the same user as the partner.
                if (isPreview)
                {
                    // applyGender 0 picks the opposite of the local user's gender (Girl gives
                    // Male, anything else gives Female); 1 forces Male; any other value forces
                    // Female.
                    if (data.ActionInfo.applyGender == 0)
                        targetGender = Singleton<BaseModel>.Instance.gender == GenderType.Girl ? AvatarGender.Male : AvatarGender.Female;
                    else if (data.ActionInfo.applyGender == 1)
                        targetGender = AvatarGender.Male;
                    else
                        targetGender = AvatarGender.Female;
                }
                else
                {
                    GetFigureVo(data.UserIds[0], data, out targetGender, out targetUserFigureVo, out targetDictionary);
                }
            }
            
        }
        // The background is female only when both characters are female; for example, Female with
        // Male gives Male.
        var backgroundGender = gender == AvatarGender.Female && targetGender == AvatarGender.Female ? AvatarGender.Female : AvatarGender.Male;
        NorrovelDebug.InfoLightblue("===========> DoubleDance will play");
        CurMsgId = msgId;
        // A missing figure gives a null user id string and an empty part list rather than a null
        // list.
        var requireData = new AvatarRequireData(gender, sendUserFigureVo?.userId.ToString())
        {
            PartList = dictionary ?? new Dictionary<long, string>()
        };
        var requireDataTarget = new AvatarRequireData(targetGender, targetUserFigureVo?.userId.ToString())
        {
            PartList = targetDictionary ?? new Dictionary<long, string>()
        };
        // The last StepDoubleDance argument is true only when both genders match and the first
        // user is not the local user.
        AvCharacterCompany.Instance.SetupText(data.ActionShowText)
            .SetStage(stageType, rect, false, data.ActionInfo.actionType, backgroundGender)
            .StepDoubleDance(actionPath, requireData, requireDataTarget,
              loop,
              (list) =>
                {
                    if (CurMsgId != msgId) return true;
                    NorrovelDebug.InfoGreen("===========> DoubleDance play");
                    // Only the first and last controls get faces. With a single control, only the
                    // sender's face is applied, and any middle entries are left untouched.
                    for (int i = 0; i < list.Count; i++)
                    {
                        var control = list[i];
                        if (i == 0)
                        {
                            var resService = new AvatarResService(true);
                            resService.SetCharacterCtrl(control);
                            resService.SetFace(sendUserFigureVo);
                        }
                        else if (i == list.Count - 1)
                        {
                            var resService = new AvatarResService(true);
                            resService.SetCharacterCtrl(control);
                            resService.SetFace(targetUserFigureVo);
                        }
                    }
                    var result = callBack?.CanInvoke()?.Invoke(list);
                    return result != null && (bool)result;
                },
                (result, first, second) =>
                {
                    if (result == 1)
                    {
                        // A non-looping game stage removes its characters; other stages only hide
                        // them.
                        if (!loop)
                        {
                            if (stageType == StageType.Game)
                                AvCharacterCompany.Instance.AllLeave();
                            else
                                AvCharacterCompany.Instance.AllActive(false);
                        }
                        MsgMgr.SendMessage(UIEventID.PlayAnimationOver);
                        MsgMgr.SendMessage(UIEventID.CheckIMCahtPlayState);
                    }
                    else if (result == 0)
                    {
                        // The reported duration is the longer of the two; for example, 2.5 and 3.0
                        // give 3.0.
                        float duration = first.AnimDuration > second.AnimDuration ? first.AnimDuration : second.AnimDuration;
                        MsgMgr.SendMessage(UIEventID.StartPlayAnim, msgId/*msgId消息发送唯一ID*/, duration);
                    }
                }, msgId, frameMode, stageType, gender == targetGender && !isSelf);
    }
    /// <summary>
    /// Gets one user's gender, figure and clothing from data.UserFigureDataDict. Every miss (no
    /// dictionary, an empty dictionary, an absent or null entry, or a null figure) yields Female
    /// with a null figure and null parts, so callers go on with defaults.
    /// </summary>
    private void GetFigureVo(long userId, ActionUserData data, out AvatarGender sendGenderType, out UserFigureVO figureVo, out Dictionary<long, string> sendPartList)
    {
        if (null == data?.UserFigureDataDict || data.UserFigureDataDict.Count == 0)
        {
            sendGenderType = AvatarGender.Female;
            figureVo = null;
            sendPartList = null;
            return;
        }

        var dictionary = data.UserFigureDataDict;

        if (!dictionary.ContainsKey(userId) || dictionary[userId] == null)
        {
            sendGenderType = AvatarGender.Female;
            figureVo = null;
            sendPartList = null;
            return;
        }

        // The local user's figure comes from BaseModel instead of the dictionary entry.
        if (Singleton<BaseModel>.Instance.userId == userId)
            figureVo = Singleton<BaseModel>.Instance.figure;
        else
            figureVo = dictionary[userId].GetFigureVo(false);

        if (null == figureVo)
        {
            sendGenderType = AvatarGender.Female;
            sendPartList = null;
            figureVo = null;
            return;
        }
        else
            sendGenderType = figureVo.Gender == GenderType.Boy ? AvatarGender.Male : AvatarGender.Female;

        // The clothes are copied into a new dictionary, so later changes to it leave the stored
        // map alone.
        sendPartList = new Dictionary<long, string>(dictionary[userId].GetClothes(false));
    }
    /// <summary>
    /// Id of the latest play request. Every play method overwrites it before setup, and the
    /// PlaySingle and PlayDouble ready callbacks compare against it.
    /// </summary>
    public string CurMsgId;
}
