/*
 * Fetches one user's figure description and downloads the assets it refers to, reporting the
 * outcome through AvatarFigureService status and a callback. The constructor does all the starting
 * work: it initialises the figure from the local copy, marks it Progressing and asks UserModelCtrl
 * for the figure. A returned figure updates the friend's cached data and leads to
 * DownloadAvatarResource; a null result ends in Error. DownloadAvatarResource builds the file
 * list, hands it to AssetDownloadManager and sorts the finished files into cloth paths by material
 * id and texture paths by part before DownloadFinish reports. StopTask sets a flag and cancels the
 * running download list.
 */
using System;
using System.Collections.Generic;
using Avatar.DownloadPlugin;
using Newtonsoft.Json.Linq;

public class FigureDownloadTask
{
    /// <summary>
    /// Checked only after the figure fetch returns. Once set, the task reports Initial instead of
    /// downloading.
    /// </summary>
    bool _hasStop;

    readonly Action<long, AvatarFigureData> _callback;
    /// <summary>
    /// Stays empty until DownloadFileList returns an id, so a StopTask called before that passes
    /// the empty id.
    /// </summary>
    string _taskId = string.Empty;
    readonly long _userId;

    public FigureDownloadTask(long userId, bool isGame, Action<long, AvatarFigureData> callback = null)
    {
        _callback = callback;
        _userId = userId;

        // The locally held figure, which may be null, supplies the last update time (0 when there
        // is none) and is passed on to the fetch.
        UserFigureVO figure = AvatarFigureService.Instance.GetFigure(userId, isGame);
        AvatarFigureService.Instance.InitFigure(userId, figure, figure != null ? figure.lastUpdateTime : 0, isGame);
        AvatarFigureService.Instance.UpdateFigureDataStatus(userId, ResDownloadState.Progressing, isGame);

        // Captured before the fetch and used on the error path.
        var avatarFigureData = AvatarFigureService.Instance.GetFigureData(userId, isGame);
        UserModelCtrl.Instance.FetchUserFigure(userId, isGame, figure, (ufVO, code, msg, updated) =>
        {
            if (ufVO != null)
            {
                var userVo = FriendModel.Instance.GetUserDataById(userId);

                if (userVo != null)
                {
                    userVo.figure = ufVO;
                    userVo.headUrl = ufVO.headBodyImg;
                    // FigureUpdate is sent only when the fetch reports that the figure changed.
                    if (updated)
                    {
                        MsgMgr.SendMessage(UIEventID.FigureUpdate, userVo);
                    }
                }

                DownloadAvatarResource(ufVO, isGame);
            }
            else
            {
                DownloadFinish(avatarFigureData, ResDownloadState.Error, isGame);
            }
        });
    }

    public void StopTask()
    {
        _hasStop = true;
        AssetDownloadManager.Instance.StopDownList(_taskId);
    }

    private UserFigureVO GetLocalFigure(long userId, bool isGame)
    {
        return AvatarFigureService.Instance.GetFigure(userId, isGame);
    }

    private void DownloadFinish(AvatarFigureData figureData, ResDownloadState resState, bool isGame)
    {
        // The status is written only when it differs from the current one, but the callback always
        // runs.
        if (figureData != null && figureData.GetState(isGame) != resState)
        {
            AvatarFigureService.Instance.UpdateFigureDataStatus(_userId, resState, isGame);
        }

        _callback?.Invoke(_userId, figureData);
    }


    private void DownloadAvatarResource(UserFigureVO figureVo, bool isGame)
    {
        // If the status already reads Finished when the fetch returns, nothing is downloaded and
        // the task reports Finished.
        if (AvatarFigureService.Instance.GetFigureDataStatus(_userId, isGame) == ResDownloadState.Finished)
        {
            var figureData = AvatarFigureService.Instance.GetFigureData(_userId, isGame);
            DownloadFinish(figureData, ResDownloadState.Finished, isGame);
            return;
        }

        if (_hasStop)
        {
            var avatarFigureData = AvatarFigureService.Instance.GetFigureData(_userId, isGame);
            // A stopped task resets the status to Initial, so a later Down starts over instead of
            // seeing Progressing.
            DownloadFinish(avatarFigureData, ResDownloadState.Initial, isGame);
            return;
        }

        FreeListDownloadData downloadData = PrepareDownloadList(figureVo);
        // With nothing to fetch, empty cloth and texture maps are set and the figure is reported
        // Finished.
        if (downloadData.FileList.Count == 0)
        {
            var setCloth = new Dictionary<long, string>();
            var setTex = new Dictionary<AvatarPart, string>();
            var resState = ResDownloadState.Finished;
            AvatarFigureService.Instance.SetFigureCloth(_userId, setCloth, isGame);
            AvatarFigureService.Instance.SetFigureTexture(_userId, setTex, isGame);
            
            var figureData = AvatarFigureService.Instance.GetFigureData(_userId, isGame);

            DownloadFinish(figureData, resState, isGame);
            return;
        }

        AvatarFigureService.Instance.UpdateFigureDataStatus(_userId, ResDownloadState.Progressing, isGame); 
        _taskId = AssetDownloadManager.Instance.DownloadFileList(downloadData, result =>
        {
            Dictionary<long, string> setCloth = new Dictionary<long, string>();
            Dictionary<AvatarPart, string> setTex = new Dictionary<AvatarPart, string>();
            ResDownloadState resState = ResDownloadState.Finished;

            // One failed file makes the whole result Error, but the files that did finish are
            // still applied.
            foreach (ResDownloadResult downloadResult in result.DownloadResults)
            {
                if (downloadResult.DownloadState == ResDownloadState.Finished)
                {
                    string extra = downloadResult.Extra;
                    if (!string.IsNullOrEmpty(extra))
                    {
                        // Extra is the "id,part" string built in ClothDownloadDatas and
                        // MakeupDownloadDatas: "1024,7" gives material id 1024 and part 7. An
                        // extra with fewer than two fields is ignored.
                        string[] strings = extra.Split(',');
                        if (strings.Length > 1)
                        {
                            long materialId = long.Parse(strings[0]);
                            AvatarPart part = (AvatarPart)strings[1].ToInt(0);
                            AvartPartBelongType partType = AvatarHelper.BelongPart(part);
                            // Body parts are keyed by material id and head parts by part, so a
                            // later file for the same head part replaces the earlier path.
                            if (partType == AvartPartBelongType.Body)
                            {
                                setCloth.AddOrReplace(materialId, downloadResult.FullName);
                            }
                            else if (partType == AvartPartBelongType.Head)
                            {
                                setTex.AddOrReplace(part, downloadResult.FullName);
                            }
                        }
                    }
                }
                else
                {
                    resState = ResDownloadState.Error;
                }
            } 
            
            AvatarFigureService.Instance.SetFigureCloth(_userId, setCloth, isGame);
            AvatarFigureService.Instance.SetFigureTexture(_userId, setTex, isGame);
            
            var figureData = AvatarFigureService.Instance.GetFigureData(_userId, isGame);
            DownloadFinish(figureData, resState, isGame);
        });
    }

    /// <summary>
    /// 按照UserFigureVO创建下载数据
    /// </summary>
    /// <param name="figureVo"></param>
    /// <param name="withCloth"></param>
    /// <returns></returns>
    public static FreeListDownloadData PrepareDownloadList(UserFigureVO figureVo, bool withCloth=true)
    {
        FreeListDownloadData freeListDownloadData = new FreeListDownloadData();
        System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
        // The list holds cloth materials, then makeup textures, then face and eyebrow data. Null
        // groups add nothing, so a null figure gives an empty list, which DownloadAvatarResource
        // treats as already done.
        var clothDatas = ClothDownloadDatas(figureVo);
        var makeup = MakeupDownloadDatas(figureVo);
        var otherDatas = OtherDownloadDatas(figureVo);

        if (clothDatas != null)
        {
            arrayList.AddRange(clothDatas);
        }

        if (makeup != null)
        {
            arrayList.AddRange(makeup);
        }

        if (otherDatas != null)
        {
            arrayList.AddRange(otherDatas);
        }

        freeListDownloadData.FileList = arrayList;
        return freeListDownloadData;
    }


    private static List<AssetDownloadData> ClothDownloadDatas(UserFigureVO figureVo)
    {
        if (figureVo?.materialList == null || figureVo.materialList.Count == 0)
        {
            return null;
        }

        List<AssetDownloadData> cloths = new List<AssetDownloadData>();
        foreach (FigureMaterial material in figureVo.materialList)
        {
            // Materials with keyType 0 are left out of the list.
            if (material.keyType != 0)
            {
                AssetDownloadData data = new AssetDownloadData(material.lastUpdateTime, 
                    material.id.ToString(), 
                    material.downloadUrl, 
                    material.key, 
                    AssetType.Dress, 
                    $"{material.id},{(int)material.keyType}");
                cloths.Add(data);
            }
        }

        return cloths;
    }

    private static List<AssetDownloadData> MakeupDownloadDatas(UserFigureVO figureVo)
    {
        if (figureVo?.makeup == null || figureVo.makeup.Count == 0)
        {
            return null;
        }

        List<AssetDownloadData> textures = new List<AssetDownloadData>();
        foreach (FigureMakeup material in figureVo.makeup)
        {
            if (material.keyType != 0)
            {
                AssetDownloadData data = new AssetDownloadData(material.lastUpdateTime, 
                    material.id.ToString(), 
                    !string.IsNullOrEmpty(material.etcFileUrl)
                    ? material.etcFileUrl
                    : material.textureUrl, 
                    material.key, 
                    AssetType.Texture,
                    $"{material.id},{(int)material.keyType}");
                textures.Add(data);
            }
        }

        return textures;
    }

    private static List<AssetDownloadData> OtherDownloadDatas(UserFigureVO figureVo)
    {
        if (figureVo == null)
        {
            return null;
        }

        List<AssetDownloadData> otherDatas = new List<AssetDownloadData>();

        // Both items are requested at High quality. Either may be null and is then skipped.
        AssetDownloadData faceLay = figureVo.FaceTextureDownData(Avatar.QualityLevel.High);
        if (faceLay != null)
        {
            otherDatas.Add(faceLay);
        }

        AssetDownloadData eyeBrow = figureVo.EyeBrownDownData(Avatar.QualityLevel.High);
        if (eyeBrow != null)
        {
            otherDatas.Add(eyeBrow);
        }
        return otherDatas;
    }
}
