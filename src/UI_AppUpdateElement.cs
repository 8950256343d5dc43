/*
 * Shows an app-update prompt and drives the download and install of the new package. Create loads
 * the prefab, and Init fills the title and description from the update model. The download button
 * calls AppVersionUpdate, which branches on platform and reports back through start, progress,
 * fail and finish callbacks; these switch between the button and the progress bar.
 * StartDownloadApp wraps the large-file downloader and saves the folder of a finished package in
 * PlayerPrefs, so RemoveApkFile can delete it later.
 */
using DG.Tweening;
using System;
using System.IO;
using BestHTTP;
using UnityEngine;
using UnityEngine.UI;

public class UI_AppUpdateElement : MonoBehaviour
{
    //功能太单一 没有Panel层级了
    // 版本更新
    static string PATH = "Prefab/UIPrefab/Element/UI_AppUpdateElement";
    /// <summary>
    /// PlayerPrefs key under which SaveApkFileDir stores the folder of the last downloaded package,
    /// and which RemoveApkFile reads and clears.
    /// </summary>
    static readonly string ApkFilePathKey = "PlanetApkFilePath";

    public bool ShowCloseButton
    {
        set
        {
            if (CloseButton != null)
                CloseButton.gameObject.SetActive(value);
        }
    }

    // ReSharper disable once FieldCanBeMadeReadOnly.Local
    private VerUpdate _updateModel;
    [SerializeField]public Button DownloadButton;
    [SerializeField]public Text DescText;
    [SerializeField]public Text TitleText;
    [SerializeField]public Transform ProgressView;
    [SerializeField]public Image ProgressRect;
    [SerializeField]public Text ProgressText;
    [SerializeField]public Text Text;
    [SerializeField]public Button CloseButton;

    /// <summary>
    /// Write-only trigger: assigning true starts the same flow as a click on the download button,
    /// and assigning false does nothing.
    /// </summary>
    public bool StartDonwload
    {
        set
        {
            if (value)
            {
                OnDownloadButtonClick();
            }
        }
    }

    // ReSharper disable once FieldCanBeMadeReadOnly.Local
    private string localPath;

    /// <summary>
    /// Called once from Create. Listeners are registered here, so a second call would add duplicate
    /// handlers. With a null model, the title and description keep the prefab's text.
    /// </summary>
    private void Init(VerUpdate updateModel)
    {
        DownloadButton.onClick.AddListener(OnDownloadButtonClick);
        CloseButton.onClick.AddListener(OnCloseButtonClick);
        _updateModel = updateModel;
        if (_updateModel == null)
            return;

        TitleText.text = _updateModel.title;
        DescText.text = _updateModel.describe;
    }

    #region 动态创建
    public static UI_AppUpdateElement Create(VerUpdate updateModel)
    {
        UI_AppUpdateElement element = ResLoader.LoadAndCreat(PATH,false).GetComponent<UI_AppUpdateElement>();
        element.Init(updateModel);
        return element;
    }
    #endregion
    #region 相应控件点击
    private void OnDownloadButtonClick()
    {
        // localPath is set only after an Android download finishes, so a second click installs
        // that package instead of downloading it again.
        if (localPath.IsNotNullAndEmpty() && UnityCallOtherPlatform.isAndroid())
        {
            UnityCallOtherPlatform.InstallApkPackage(localPath);
            return;
        }
        AppVersionUpdate(() =>
        {
            DownloadButton.gameObject.SetActive(false);
            ProgressView.gameObject.SetActive(true);
        }, progress =>
        {
            ProgressRect.fillAmount = (float)progress;
            Debug.Log("download apk progress : " + progress);

            // Rounds up to a whole percent and caps the result at 100. For example, progress 0.423
            // gives 42.3, rounds up to 43 and shows "43%"; 1.004 would give 101 and is clamped to
            // 100.
            var prc = Math.Ceiling(progress * 100) > 100 ? 100 :  Math.Ceiling(progress * 100);
            string value = prc + "%";
            ProgressText.text = value;
        }, ()=>{
            // The fail callback brings the button back with a retry label.
            DownloadButton.gameObject.SetActive(true);
            ProgressView.gameObject.SetActive(false);
            Text.text = "重新下载";
        }, ()=>{
            // The finish callback relabels the button for installing; on Android, the next click
            // takes the localPath branch above.
            DownloadButton.gameObject.SetActive(true);
            ProgressView.gameObject.SetActive(false);
            Text.text = "开始安装";
        });
    }
    private void OnCloseButtonClick()
    {
        Destroy(gameObject);
    }

    #endregion
    #region APK下载and安装

    // ReSharper disable once ParameterHidesMember
    private void AppVersionUpdate(Action startCallback, Action<double> progressAction, Action failAction = null, Action finishAction = null)
    {
        // The URL comes from the cached self info in BaseModel, not from the model passed to
        // Create.
        var url = Singleton<BaseModel>.Instance.selfInfo.verUpdate.downUrl;
        if (url == null)
        {
            failAction?.InvokeSafe();
            MessageBoxExtension.ShowTip("下载地址出错",30, 1.5f);
            return;
        }

        // On Android, a successful download records localPath, runs the finish callback and
        // launches the installer at once. A null path counts as failure.
        if (UnityCallOtherPlatform.isAndroid())
        {
            StartDownloadApp(url, startCallback, destPath =>
            {
                if (destPath != null)
                {
                    localPath = destPath;
                    finishAction?.InvokeSafe();
                    UnityCallOtherPlatform.InstallApkPackage(destPath);
                }
                else
                {
                    failAction?.InvokeSafe();
                    Debug.Log("下载失败");
                    MessageBoxExtension.ShowTip("下载失败, 请重试",30, 1.5f);
                }
                Debug.Log("安卓apk下载路径 " + destPath);
            }, progressAction);
            return;
        }

        // On iOS nothing is downloaded: only the store page opens, and none of the callbacks run.
        if (UnityCallOtherPlatform.isIos())
        {
            UnityCallOtherPlatform.OpenAppStore(url == null ? "https://itunes.apple.com/cn/app/id1479669432?mt=8" : url);
            return;
        }

        // Other platforms only download; on success the finish callback runs without any install.
        StartDownloadApp(url == null ? "https://cdn.example/app/latest.apk" : url, startCallback, destPath =>
        {
            Debug.Log("安卓apk下载路径 " + destPath);
            if (destPath != null)
            {
                finishAction?.InvokeSafe();
            }
            else
            {
                failAction?.InvokeSafe();
                Debug.Log("下载失败");
                MessageBoxExtension.ShowTip("下载失败, 请重试",30, 1.5f);
            }
        }, progressAction);
    }

    private static void StartDownloadApp(string sourceUrl, Action startAction = null, Action<string> finishAction = null, Action<double> progressAction = null)
    {
        startAction?.InvokeSafe();
        var largeFileDownData = new global::Avatar.DownloadPlugin.LargeFileDownData(0, "0", sourceUrl, FileType.Apk, 0, false, null);
        // An empty or null result path is passed on as null, which callers treat as failure. A
        // good path is also saved so it can be cleaned up later.
        largeFileDownData.StartDownload((path,ext) =>
        {
            UnityEngine.Debug.Log("result : "+ path);
            if (!string.IsNullOrEmpty(path))
            {
                finishAction?.Invoke(path);
                SaveApkFileDir(path);
            }
            else
            {
                finishAction?.Invoke(null);
            }

        }, (l, l1) =>
        {
            // Progress is the first argument divided by the second, in float. For example, (512,
            // 2048) gives 0.25.
            var prc = l * 1f / l1;
            progressAction?.InvokeSafe(prc);
        });
    }

    private static void SaveApkFileDir(string filePath)
    {
        var dir = Path.GetDirectoryName(filePath);
        PlayerPrefs.SetString(ApkFilePathKey, dir);
    }

    public static bool RemoveApkFile()
    {
        // Returns false when no folder was recorded or the folder no longer exists. Otherwise it
        // deletes the folder with its contents, clears the key and returns true.
        var dir = PlayerPrefs.GetString(ApkFilePathKey);
        if (!dir.IsNotNullAndEmpty() || !Directory.Exists(dir))
            return false;
        
        Directory.EnumerateFiles(dir);
        Directory.Delete(dir, true);
        PlayerPrefs.SetString(ApkFilePathKey, null);
        return true;
    }

    #endregion
}
