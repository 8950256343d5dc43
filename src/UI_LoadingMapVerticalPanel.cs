/*
 * Shows a loading bar while two game resource packages are fetched in order, then returns to the
 * previous page. InitUI clears the low-level image cache and starts LoadMapProgress, which waits
 * 0.1 seconds and requests game info; its callback starts the GameUiPublic download, whose success
 * chains into the GameUI download.
 */
using Avatar;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_LoadingMapVerticalPanel : UIPanel
{

    [SerializeField]
    public HorizontalProgressBar Progress;

    public const string NAME = "UI_LoadingMapVerticalPanel";

    /// <summary>
    /// 界面私有数据
    /// </summary>
    UI_LoadingMapVerticalPanelData mPrivateData = null;

    /// <summary>
    /// 界面渲染
    /// </summary>
    /// <param name="uiData"></param>
    protected override void InitUI(IUIData uiData = null)
    {
        mData = uiData as UI_LoadingMapVerticalPanelData ?? new UI_LoadingMapVerticalPanelData();
        LRUCacheManager.ClearImageCache(LRUCacheGCLevel.Low);
        StartCoroutine(LoadMapProgress());
    }

    IEnumerator LoadMapProgress()
    {
        yield return new WaitForSeconds(0.1f);
        Action<HomeGameData> func = (data) =>
        {
            // The first stage fills the bar from 0 to 0.5.
            LoadWeightsByType(GameResource.GameUiPublic, 0f, 0.5f, "");
        };

        HomeHallModel.Instance.FetchGameInfo(BaseModel.Instance.gameId, func);
    }

    /// <summary>
    /// lastProgress and weights map one download onto a slice of the bar: during GameUI, 40 of 80
    /// units downloaded gives 0.5 + 0.5 × 0.5 = 0.75.
    /// </summary>
    void LoadWeightsByType(GameResource gameResource, float lastProgress, float weights, string basePath)
    {
        Debug.Log("开始下载：" + gameResource);
        DownLoadDataExtend.CheckAndDownGameResource((GameId)Singleton<BaseModel>.Instance.gameId, gameResource, "", (path, extra) =>
        {
            // An empty path stops the chain and leaves the bar where it was.
            if (!string.IsNullOrEmpty(path))
            {
                switch (gameResource)
                {
                    case GameResource.GameUiPublic:
                        // GameUiPublic stores its path with true and GameUI with false, and only
                        // then does the next stage start.
                        ConstData.SetGameABLocalPath(path, true);
                        LoadWeightsByType(GameResource.GameUI, 0.5f, 0.5f, "");
                        Progress.SetProgressValue(0.5f);
                        break;
                    case GameResource.GameUI:
                        ConstData.SetGameABLocalPath(path, false);
                        Progress.SetProgressValue(1f);
                        // Navigation back happens before _finishLoadBack runs, and that callback
                        // is optional.
                        UIAdapter.BackToPage(null, true);
                        mData._finishLoadBack?.Invoke();
                        break;
                }
            }
        }, (state) =>
        {
        }, (downSize, totalSize) =>
        {
            Progress.SetProgressValue(lastProgress + weights * ((float)downSize / (float)totalSize) );
        });
    }

    /// <summary>
    /// 界面还原
    /// </summary>
    /// <param name="uiData"></param>
    protected override void OnResume(IUIData uiData = null)
    {
    }

    protected override void RegisterUIEvent()
    {
    }

    protected override void OnUpdate()
    {

    }

    /// <summary>
    /// Empty override, so the back action does nothing while loading.
    /// </summary>
    protected override void OnBackBtnClick()
    {

    }

    protected override void ClearUIComponents()
    {
        Progress = null;
    }

    public UI_LoadingMapVerticalPanelData mData
    {
        get
        {
            return mPrivateData ?? (mPrivateData = new UI_LoadingMapVerticalPanelData());
        }

        set
        {
            mUIData = value;
            mPrivateData = value;
        }
    }
}
