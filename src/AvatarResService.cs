/*
 * Loads a user's figure data onto one avatar character control. It builds download requests for
 * clothing, hair, the face texture and makeup textures, hands them to AssetDownloadManager, and
 * applies the results to the character through AvatarHelper and the control's GeneratePart. The
 * character is set with SetCharacterCtrl and cleared when a destroy message names that same
 * control; each AssetDownloadManager callback checks it for null and reports false if it is gone.
 * Each Set method stores its figure in _userFigureVo, which ResNotFound uses to decide whether to
 * log 404s and to tag them; DestroyService removes both listeners and clears it. Results reach
 * callers through Action<bool> callbacks wrapped by CanInvoke.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Avatar.DownloadPlugin;
using Core.Tool;
using LitJson;

public class AvatarResService{
    /// <summary>
    /// Target of every part, texture and color applied here; null until SetCharacterCtrl, and set
    /// back to null by CharacterDestory, after which pending download callbacks report false
    /// instead of touching the character.
    /// </summary>
    Avatar.AvatarCharacterControl _avatarCharacter;

    public Avatar.AvatarCharacterControl AvatarCharacter => _avatarCharacter;

    /// <summary>
    /// Last figure passed to any Set method; it is read only by ResNotFound, both as the switch for
    /// logging and for the user id in the log line.
    /// </summary>
    UserFigureVO _userFigureVo;

    /// <summary>
    /// The register flag only controls the destroy listener; the 404 listener is added in every
    /// case, and DestroyService removes both.
    /// </summary>
    public AvatarResService(bool register = true) {
        if (register) {
            MsgMgr.AddListener(UIEventID.AvatarCharacterDestory, CharacterDestory);
        }

        MsgMgr.AddListener(UIEventID.AvatarResNotFound, ResNotFound);
    }

    public void DestroyService() {        
        MsgMgr.RemoveListener(UIEventID.AvatarCharacterDestory, CharacterDestory);
        MsgMgr.RemoveListener(UIEventID.AvatarResNotFound, ResNotFound);
        _userFigureVo = null;
    }

    void ResNotFound(EventMessage evt) {
        if (_userFigureVo == null) {
            // 换装列表绑定了资源404的事件, 但换装模块不看
            return;
        }

        object[] param = evt.Params;
        // Params[0] is read only when at least one parameter was sent.
        if (param != null && param.Length >= 1) {
            NorrovelDebug.ErrorRed($"资源404!用户id:{_userFigureVo.userId} 时间:{DateTime.Now} 地址:{evt.Params[0]}");
        }
    }

    void CharacterDestory(EventMessage eventMessage) {
        // Params[0] is read without a length check; an object of another type becomes null through
        // as and changes nothing. Only the exact instance held here is cleared, so destroying some
        // other character leaves this service's character in place.
        Avatar.AvatarCharacterControl avatarCharacter = eventMessage.Params[0] as Avatar.AvatarCharacterControl;
        if (avatarCharacter != null && avatarCharacter == _avatarCharacter) {
            _avatarCharacter = null;
        }
    }

    public void SetCharacterCtrl(Avatar.AvatarCharacterControl avatarCharacter) {
        _avatarCharacter = avatarCharacter;
    }

    /// <summary>
    /// Cloth and face are started one after the other without waiting, so their downloads overlap
    /// and each reports through its own callback; there is no combined result. SetCloth is called
    /// with filterBody false, so body parts are kept.
    /// </summary>
    public void SetAllRes(UserFigureVO userFigureVo,Action<bool> clothFinishAction = null, Action<bool> faceFinishAction = null, bool replaceLast = false, Avatar.AvatarLayer layer = Avatar.AvatarLayer.PostProcessing) {
        SetCloth(userFigureVo,clothFinishAction, replaceLast ,false,layer);
        SetFace(userFigureVo,faceFinishAction);
    }

    /// <summary>
    /// 根据id和url来设置真人脸部化妆素材
    /// </summary>
    public void SetFace(UserFigureVO userFigureVo,Action<bool> finishAction = null, Avatar.QualityLevel qualityLevel = Avatar.QualityLevel.High) {
        // These locals are captured by the three lambdas below and shared between them, so bones
        // and makeup can finish in either order.
        bool boneFinish = false;
        bool makeupFinish = false;
        bool boneSuc = false;
        bool makeupSuc = false;
        bool reported = false;
        // The face finishes only when both bones and makeup have reported, and it succeeds only
        // when both parts succeeded.
        Action<bool> checkAction = (suc) => {
            if (boneFinish && makeupFinish && !reported) {
                // Either part may report more than once, for example makeup through
                // DownloadTextures, so only the first time both flags are set is reported.
                reported = true;
                finishAction?.CanInvoke()?.Invoke(boneSuc && makeupSuc);
            }
        };
        SetFaceBones(userFigureVo, (suc) => {
            boneFinish = true;
            boneSuc = suc;
            checkAction(suc);
        }, qualityLevel);
        SetMakeup(userFigureVo, (suc) => {
            makeupFinish = true;
            makeupSuc = suc;
            checkAction(suc);
        }, qualityLevel);
    }

    /// <summary>
    /// Collects makeup textures for the given quality and hands them to DownloadTextures; a null
    /// figure or missing character reports false at once.
    /// </summary>
    void SetMakeup(UserFigureVO userFigureVo, Action<bool> makeUpFinishAction = null, Avatar.QualityLevel qualityLevel = Avatar.QualityLevel.High) {
        if (userFigureVo == null || _avatarCharacter == null) {
            makeUpFinishAction?.CanInvoke()?.Invoke(false);
            return;
        }

        _userFigureVo = userFigureVo;

        List<AssetDownloadData> list = new List<AssetDownloadData>();      
        List<FigureMakeup> makeups = userFigureVo.Makeup(qualityLevel);

        if (makeups == null || makeups.Count <= 0) {
            // 没微调上睫毛, 则去下载人脸预设的上睫毛
            AssetDownloadData assetDownloadData = userFigureVo.EyeBrownDownData(qualityLevel);
            if (assetDownloadData != null) {
                list.Add(assetDownloadData);
            }

            // With no eyebrow preset either, the list is empty and DownloadTextures reports true
            // without downloading.
            DownloadTextures(list, makeUpFinishAction);
            return;
        }

        bool containUpEyelash = false;
        // Entries with an empty URL are skipped. An EyeBrow entry marks the eyebrow as present, so
        // the preset below is not added. For example two entries, an EyeBrow with a URL and one
        // with an empty URL, give a list of one item and no preset.
        foreach (var item in makeups) {
            string url = item.TextureUrl(qualityLevel);
            if (string.IsNullOrEmpty(url)) {
                continue;
            }
            if (item.keyType == AvatarPart.EyeBrow) {
                containUpEyelash = true;
            }
            // The URL is already known to be non-empty here, so DownloadData does not return null;
            // the material id is passed both as id and as the extra argument.
            list.Add(DownloadData(item.lastUpdateTime, item.id.ToString(), url, item.key, item.id.ToString()));
        }

        if (!containUpEyelash) {
            AssetDownloadData assetDownloadData = userFigureVo.EyeBrownDownData(qualityLevel);
            if (assetDownloadData != null) {
                list.Add(assetDownloadData);
            }
        }

        DownloadTextures(list, makeUpFinishAction);
    }

    /// <summary>
    /// Each entry is downloaded with its own callback, and the callbacks share finishCount and
    /// failed through the closure; a null or empty list reports true at once.
    /// </summary>
    void DownloadTextures(List<AssetDownloadData> list, Action<bool> finishAction = null) {
        if (list == null || list.Count == 0) {
            finishAction?.CanInvoke()?.Invoke(true);
            return;
        }
        //统计完成情况
        int finishCount = 0;
        bool failed = false;
        foreach (AssetDownloadData downloadData in list) {
            AssetDownloadManager.Instance.DownTexture(downloadData, (ResDownloadResult result) => {
                if (_avatarCharacter == null) {
                    finishAction?.CanInvoke()?.Invoke(false);
                    return;
                }

                // The count goes up before the state check, so failures count too, but a failure
                // returns early and never reaches the final comparison. After the first failure
                // the action gets false once, and it gets true only if every callback succeeded.
                finishCount++;
                if (result.DownloadState == ResDownloadState.Finished) {
                    // PartKey is mapped back to an AvatarPart; an empty Extra gives 0, otherwise
                    // Extra is parsed as a long, so "123" passes 123 and a non-numeric value would
                    // make long.Parse throw.
                    AvatarHelper.GeneratePart(_avatarCharacter, AvatarPartKey.Key(downloadData.PartKey), result.FullName, string.IsNullOrEmpty(result.Extra) ? 0 : long.Parse(result.Extra));
                    NorrovelDebug.InfoGreen("脸部素材下载成功 " + downloadData.PartKey);
                }
                else {
                    Debug.Log("脸部素材下载失败 " + downloadData.PartKey);
                    if (!failed) {
                        failed = true;
                        finishAction?.CanInvoke()?.Invoke(false);
                    }
                    return;
                }

                // For a list of 3 that all finish, the third callback brings finishCount to 3 and
                // reports true.
                if (finishCount >= list.Count && !failed) {
                    finishAction?.CanInvoke()?.Invoke(true);
                }
            });
        }
    }

    /// <summary>
    /// 设置服装素材
    /// </summary>
    public void SetCloth(UserFigureVO userFigureVo,Action<bool> bodyFinishAction = null, bool replaceLast = false, bool filterBody = false, Avatar.AvatarLayer layer = Avatar.AvatarLayer.PostProcessing) {
        // Downloads every clothing material as one dress request plus an optional hair color
        // texture, then generates all parts in one call and applies the hair color afterwards.
        if (userFigureVo == null || _avatarCharacter == null) {
            bodyFinishAction?.CanInvoke()?.Invoke(false);
            return;
        }

        _userFigureVo = userFigureVo;

        List<FigureMaterial> materialList = userFigureVo.materialList;
        // With filterBody, body parts are dropped from a copy and the caller's materialList is
        // left as it was. A null materialList is left for the null check below.
        if (filterBody && materialList != null) {
            materialList = new List<FigureMaterial>();
            foreach (var d in userFigureVo.materialList) {
                if (!Avatar.PartResData.IsBody(d.key))
                    materialList.Add(d);
            }
        }

        // An empty list, including one where filterBody removed every entry, reports true with no
        // download.
        if (materialList == null || materialList.Count == 0) {
            bodyFinishAction?.CanInvoke()?.Invoke(true);
            return;
        }

        // 0 对于DressDownloadData来说 表示要判断是否全部文件都存在 不管更新时间
        long ticks = AvatarHelper.TotalSecondsFrom1970();
        // The seconds value from TotalSecondsFrom1970 is passed as the string second argument,
        // next to the 0 the comment above describes.
        DressDownloadData dressDownloadData = new DressDownloadData(0, ticks.ToString()) {
            DressDataList = new List<AssetDownloadData>()
        };

        foreach (var item in materialList) {
            // Materials whose key type is Unknown are not downloaded.
            if (item.keyType == AvatarPart.Unknown) {
                continue;
            }

            AssetDownloadData assetDownloadData = new AssetDownloadData(item.lastUpdateTime, item.id.ToString(), item.downloadUrl, item.key, AssetType.Dress, item.id + "");
            dressDownloadData.DressDataList.Add(assetDownloadData);
        }

        AvatarPinchSetting avatarPinchSetting = new AvatarPinchSetting(userFigureVo);
        string hairColorUrl = avatarPinchSetting.Color(AvatarPartKey.KeyString(AvatarPart.Hair));
        // 个性化颜色
        bool containHairColor = hairColorUrl != null && hairColorUrl.IsNotNullAndEmpty();
        // -999 serves as the extra of the hair color entry and later as its key in pathDic, so
        // that lookup relies on no material using the id -999.
        long tempHairColorId = -999L;
        if (containHairColor) {
            // The color entry has lastUpdateTime 0 and the MD5 of its URL as its part key.
            AssetDownloadData assetDownloadData = new AssetDownloadData(0, "0", hairColorUrl, Util.md5(hairColorUrl), AssetType.Dress, tempHairColorId + "");
            dressDownloadData.DressDataList.Add(assetDownloadData);
        }

        AssetDownloadManager.Instance.DownDressList(dressDownloadData, (ResQueueDownResult result) => {
            if (_avatarCharacter == null) {
                bodyFinishAction?.CanInvoke()?.Invoke(false);
                return;
            }

            //判断全部下载
            if (AvatarHelper.SuitDownloadStatus(result.DownloadResults) == ResDownloadState.Finished) {
                Dictionary<long, string> pathDic = AvatarHelper.ClothFilePaths(result.DownloadResults);

                // 个性化颜色
                string hairColorPath = "";
                if (containHairColor) {
                    // The indexer needs an entry keyed -999 in pathDic; the color path is taken
                    // out before GeneratePart so that only garment paths are passed to it.
                    hairColorPath = pathDic[tempHairColorId];
                    pathDic.Remove(tempHairColorId);
                }

                // The hair color is set inside GeneratePart's callback, on the control it passes
                // back, so it lands after the parts exist; replaceLast and layer are forwarded,
                // with false as the fourth argument.
                _avatarCharacter.GeneratePart(pathDic, (control) => {
                    if (containHairColor) {
                        AvatarHelper.SetColor(control, AvatarPart.Hair,null, hairColorPath);
                    }

                    NorrovelDebug.InfoGrey("AvatarService:素材穿着成功");
                    bodyFinishAction?.CanInvoke()?.Invoke(true);
                }, replaceLast,false,layer);
            }
            else {
                NorrovelDebug.WarningRed("AvatarService:套装素材下载失败");
                bodyFinishAction?.CanInvoke()?.Invoke(false);
            }
        });
    }

    /// <summary>
    /// 设置头发素材
    /// </summary>
    public void SetHair(UserFigureVO userFigureVo,Action<bool> hairFinishAction = null, Avatar.QualityLevel qualityLevel = Avatar.QualityLevel.High) {
        // Same flow as SetCloth, but only the first Hair material is downloaded, together with the
        // optional hair color; qualityLevel is not used.
        if (userFigureVo == null || _avatarCharacter == null) {
            hairFinishAction?.CanInvoke()?.Invoke(false);
            return;
        }
        _userFigureVo = userFigureVo;

        List<FigureMaterial> materialList = userFigureVo.materialList;

        if (materialList == null || materialList.Count == 0) {
            hairFinishAction?.CanInvoke()?.Invoke(true);
            return;
        }

        // 0 对于DressDownloadData来说 表示要判断是否全部文件都存在 不管更新时间
        long ticks = AvatarHelper.TotalSecondsFrom1970();
        DressDownloadData dressDownloadData = new DressDownloadData(0, ticks.ToString()) {
            DressDataList = new List<AssetDownloadData>()
        };

        // break stops after the first match; if no Hair entry exists and there is no color, the
        // dress request is still sent with an empty list.
        foreach (var item in materialList) {
            if (item.keyType == AvatarPart.Hair) {
                AssetDownloadData assetDownloadData = new AssetDownloadData(item.lastUpdateTime, item.id.ToString(), item.downloadUrl, item.key, AssetType.Dress, item.id + "");
                dressDownloadData.DressDataList.Add(assetDownloadData);
                break;
            }
        }

        AvatarPinchSetting avatarPinchSetting = new AvatarPinchSetting(userFigureVo);
        string hairColorUrl = avatarPinchSetting.Color(AvatarPartKey.KeyString(AvatarPart.Hair));
        // 个性化颜色
        bool containHairColor = hairColorUrl != null && hairColorUrl.IsNotNullAndEmpty();
        long tempHairColorId = -999L;
        if (containHairColor) {
            AssetDownloadData assetDownloadData = new AssetDownloadData(0, "0", hairColorUrl, Util.md5(hairColorUrl), AssetType.Dress, tempHairColorId + "");
            dressDownloadData.DressDataList.Add(assetDownloadData);
        }

        AssetDownloadManager.Instance.DownDressList(dressDownloadData, (ResQueueDownResult result) => {
            if (_avatarCharacter == null) {
                hairFinishAction?.CanInvoke()?.Invoke(false);
                return;
            }

            //判断全部下载
            if (AvatarHelper.SuitDownloadStatus(result.DownloadResults) == ResDownloadState.Finished) {
                Dictionary<long, string> pathDic = AvatarHelper.ClothFilePaths(result.DownloadResults);

                // 个性化颜色
                string hairColorPath = "";
                if (containHairColor) {
                    hairColorPath = pathDic[tempHairColorId];
                    pathDic.Remove(tempHairColorId);
                }

                // Unlike SetCloth, replaceLast is fixed to false, the fourth argument to true and
                // the layer to PostProcessing.
                _avatarCharacter.GeneratePart(pathDic, (control) => {
                    if (containHairColor) {
                        AvatarHelper.SetColor(control, AvatarPart.Hair, null, hairColorPath);
                    }

                    NorrovelDebug.InfoWhite("AvatarService:头发穿着成功");
                    hairFinishAction?.CanInvoke()?.Invoke(true);
                }, false, true, Avatar.AvatarLayer.PostProcessing);
            }
            else {
                NorrovelDebug.InfoWhite("AvatarService:头发下载失败");
                hairFinishAction?.CanInvoke()?.Invoke(false);
            }
        });
    }

    /// <summary>
    /// 根据id和url来设置面部骨骼素材
    /// </summary>
    public void SetFaceBones(UserFigureVO userFigureVo, Action<bool> faceBoneFinishAction = null, Avatar.QualityLevel qualityLevel = Avatar.QualityLevel.High) {
        // Downloads the face texture, then applies eyelid texture, face part, skeleton sizes,
        // blend shape, per-part alpha and color textures in that order.
        if (userFigureVo == null || _avatarCharacter == null) {
            faceBoneFinishAction?.CanInvoke()?.Invoke(false);
            return;
        }

        _userFigureVo = userFigureVo;

        // With no face texture URL the face part is regenerated without a file and the face
        // restored, yet false is reported, so SetFace also reports false for such a figure.
        if (string.IsNullOrEmpty(userFigureVo.TextureUrl(qualityLevel))) {
            AvatarHelper.GeneratePart(_avatarCharacter, AvatarPart.FaceTexture);

            AvatarHelper.RestoreFace(_avatarCharacter);

            faceBoneFinishAction?.CanInvoke()?.Invoke(false);
            return;
        }

        AssetDownloadData downloadFace = userFigureVo.FaceTextureDownData(qualityLevel);
        AssetDownloadManager.Instance.DownTexture(downloadFace, (ResDownloadResult result) => {
            if (_avatarCharacter == null) {
                faceBoneFinishAction?.CanInvoke()?.Invoke(false);
                return;
            }

            //判断全部下载
            if (result.DownloadState == ResDownloadState.Finished) {
                //直接赋值, 不需要再经过AvatarHelper.SetColor执行GeneratePart.
                if (userFigureVo.gender != 1) { //男或者非男非女
                    this._avatarCharacter.emotionController.setTexture(WeakEyelidAPI.WeakEyelid(result.FullName, WeakEyelidAPI.MODEL_PATH_B, WeakEyelidAPI.MASK_PATH_B, 1024, 1024));
                }
                else {
                    this._avatarCharacter.emotionController.setTexture(WeakEyelidAPI.WeakEyelid(result.FullName, WeakEyelidAPI.MODEL_PATH_A, WeakEyelidAPI.MASK_PATH_A, 1024, 1024));
                }
                AvatarHelper.GeneratePart(_avatarCharacter, AvatarPart.FaceTexture, result.FullName);

                AvatarPinchSetting avatarPinchSetting = new AvatarPinchSetting(userFigureVo);

                string skeletonParams = userFigureVo.skeletonParams;
                // dic is parsed only when skeletonParams is non-empty, and the same condition
                // guards the face adjustment and blend shape below, so an empty string skips both.
                Dictionary<string, List<float>> dic = string.IsNullOrEmpty(skeletonParams) ? null : JsonMapper.ToObject<Dictionary<string, List<float>>>(skeletonParams);
                if (!string.IsNullOrEmpty(skeletonParams)) {
                    //亲妈传了左右眼大小, 用亲妈的
                    float leftEyeScale = userFigureVo.GetPupil(0), rightEyeScale = userFigureVo.GetPupil(1);
                    if (avatarPinchSetting.Info.ContainsKey(AvatarPartKey.KeyString(AvatarPart.LEyeScale))) {
                        leftEyeScale = avatarPinchSetting.Info[AvatarPartKey.KeyString(AvatarPart.LEyeScale)].b;
                    }
                    if (avatarPinchSetting.Info.ContainsKey(AvatarPartKey.KeyString(AvatarPart.REyeScale))) {
                        rightEyeScale = avatarPinchSetting.Info[AvatarPartKey.KeyString(AvatarPart.REyeScale)].b;
                    }

                    AvatarHelper.AdjustAllFace(_avatarCharacter, dic, leftEyeScale, rightEyeScale);

                    // Avatar.SmrType.head_00 是为了兼容旧版流程而已: AvatarCharacterConfig.MaleSkinMeshIndex
                    userFigureVo.GetBlendShapeWeight(out int index, out float weight);
                    AvatarHelper.SetBlendShapeWeight(_avatarCharacter, index, weight, Avatar.SmrType.head_00);
                }

                //设置默认配置
                AvatarHelper.SetDefaultAlpha(_avatarCharacter);

                //设置个性化配置
                foreach (var avatarPart in AvatarHelper.AlphaPartList) {
                    //分类
                    string key = AvatarPartKey.KeyString(avatarPart);
                    // Alpha starts at 100, is replaced by the first category for this part whose
                    // defaultTransparency is not 100, and then by the user's a value if it differs
                    // from AlphaInitValue by more than EPSINON. For example a category value of 60
                    // with a user value equal to AlphaInitValue gives 60, and a user value of 30
                    // gives 30.
                    float alpha = 100f;
                    HeadCategoryData headCategoryData = null;

                    if (Singleton<AvatarModelService>.Instance.categoryList != null && Singleton<AvatarModelService>.Instance.categoryList.Count > 0) {
                        // Where never returns null, so the ?. and the list null check do not
                        // change the result; only list[0] is used.
                        List<HeadCategoryData> list = Singleton<AvatarModelService>.Instance.categoryList.Where((cateData) => cateData.defaultTransparency != 100 && cateData.keyType == avatarPart)?.ToList();
                        if (list != null && list.Count > 0) {
                            headCategoryData = list[0];
                            alpha = headCategoryData.defaultTransparency;
                        }
                    }

                    List<KeyValuePair<string, AvatarPinchData>> pairs = avatarPinchSetting.Info.Where(pair => pair.Key.Equals(key))?.ToList();
                    if (pairs != null && pairs.Count > 0) {
                        KeyValuePair<string, AvatarPinchData> pair = pairs[0];
                        float alphaUser = pair.Value.a;
                        if (Math.Abs(alphaUser - AvatarPinchSetting.AlphaInitValue) > AvatarPinchSetting.EPSINON) {
                            alpha = alphaUser;
                        }
                    }
                    else {
                        // With no user entry for this part, the category's transparency is written
                        // into the pinch setting through UpdateAlpha.
                        if (headCategoryData != null) {
                            avatarPinchSetting.UpdateAlpha(headCategoryData,null,alpha);
                        }
                    }
                    AvatarHelper.SetAlpha(_avatarCharacter, avatarPart, alpha);
                }

                // Each pinch entry with a non-empty co URL is loaded and applied as a color
                // texture in the load callback, so the finish action below may run before these
                // textures are set.
                foreach (KeyValuePair<string, AvatarPinchData> pair in avatarPinchSetting.Info) {
                    // foreach declares a new key variable for each iteration, so each load
                    // callback colors its own part.
                    AvatarPart key = AvatarPartKey.Key(pair.Key);
                    string url = pair.Value.co;
                    if (!url.IsNotNullAndEmpty()) {
                        continue;
                    }
                    UIAdapter.Load(url, (urlPath) => {
                        Texture texture2D;
                        texture2D = urlPath.ToTexture2D();
                        AvatarHelper.SetColor(_avatarCharacter, key, texture2D);
                    });
                }

                NorrovelDebug.InfoGreen("脸部处理完成");
                faceBoneFinishAction?.CanInvoke()?.Invoke(true);
            }
            else {
                NorrovelDebug.WarningRed("脸部纹理下载失败");
                faceBoneFinishAction?.CanInvoke()?.Invoke(false);
            }
        });
    }

    /// <summary>
    /// Downloads only the eyebrow texture and reports to no one; with no URL the empty list ends in
    /// DownloadTextures at once.
    /// </summary>
    public void SetEyeBrown(UserFigureVO userFigureVo, Avatar.QualityLevel qualityLevel = Avatar.QualityLevel.High) {
        if (userFigureVo == null || _avatarCharacter == null) {
            return;
        }

        _userFigureVo = userFigureVo;

        string EyeTextureUrl = userFigureVo.EyeBrowTextureUrl(qualityLevel);
        List<AssetDownloadData> list = new List<AssetDownloadData>();
        if (!string.IsNullOrEmpty(EyeTextureUrl)) {
            // An empty id and extra mean the part is generated with 0 as its last argument.
            list.Add(DownloadData(0, "", EyeTextureUrl, AvatarPartKey.KeyString(AvatarPart.EyeBrow)));
        }

        DownloadTextures(list);
    }

    /// <summary>
    /// Builds a texture-type request, as opposed to the Dress type used for clothing; an empty URL
    /// returns null, so callers either check the URL first or skip null results.
    /// </summary>
    public static AssetDownloadData DownloadData(long lastUpdateTime, string id, string url, string partKey, string extra = "") {
        if (string.IsNullOrEmpty(url)) {
            return null;
        }
        AssetDownloadData assetDownloadData = new AssetDownloadData(lastUpdateTime, id, url, partKey, AssetType.Texture, extra);

        return assetDownloadData;
    }
}
