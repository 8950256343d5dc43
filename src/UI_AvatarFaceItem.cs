/*
 * A selectable face-material tile for avatar editing. UpdateData draws a placeholder, a cancel
 * tile, or a cover image together with its download state. A click reports statistics and records
 * the item as the latest selection in AvatarModelService. It then either invokes selectCallback at
 * once or starts a download whose callback selects the item only if it is still the latest
 * selection. Single items (netData) download as dress or texture, chosen by their belongType,
 * while recommended items (recNetData) download as a file list.
 */
using System;
using Avatar.DownloadPlugin;
using UnityEngine;
using UnityEngine.UI;

public class UI_AvatarFaceItem : MonoBehaviour
{
    [SerializeField] public Button FaceItemBg;

    [SerializeField] public Image FaceSelectBorder;
    [SerializeField] public Image FaceImage;
    [SerializeField] public Text FaceName;
    [SerializeField] public Image PlaceHolderImage;
    /// <summary>
    /// Shown in place of FaceImage when the data is a cancel item.
    /// </summary>
    public Image CancelImage;

    /// <summary>
    /// Resource path that Create passes to ResLoader to instantiate the tile.
    /// </summary>
    private static string PATH = "Prefab/UIPrefab/Element/UI_AvatarFaceItem";

    /// <summary>
    /// Receives the item data and this tile when a selection takes effect: on a cancel click, on a
    /// click whose assets are already local, or when a download finishes while the item is still
    /// the latest selection.
    /// </summary>
    public Action<UI_AvatarFaceItemData, UI_AvatarFaceItem> selectCallback;

    /// <summary>
    /// Assigned only by UpdateData for non-null, non-fake data; while it is null, clicks are
    /// ignored.
    /// </summary>
    private UI_AvatarFaceItemData _data;

    public UI_AvatarFaceItemData Data
    {
        get { return _data; }
    }

    /// <summary>
    /// Created lazily by UpdateDownloadUI as a child of this tile, then reused for every later
    /// state change.
    /// </summary>
    private UI_AvatarDownloadElement _downloadElement;

    /// <summary>
    /// Must run once per instance; Create calls it, and a second call would register the click
    /// listener twice.
    /// </summary>
    void Init()
    {
        FaceItemBg.onClick.AddListener(OnFaceItemBgClick);
    }

    public static UI_AvatarFaceItem Create()
    {
        // GetComponent returns null unless the prefab root carries this component, in which case
        // Init would throw.
        UI_AvatarFaceItem item = ResLoader.LoadAndCreat(PATH, false).GetComponent<UI_AvatarFaceItem>();
        item.Init();
        return item;
    }

    public void UpdateData(UI_AvatarFaceItemData data)
    {
        // Fake data shows only the placeholder and returns before _data is assigned.
        if (data != null && data.IsFake)
        {
            PlaceHolderImage.Show();
            FaceItemBg.Hide();
            return;
        }

        // Null data leaves the tile exactly as it was.
        if (data != null)
        {
            _data = data;
            PlaceHolderImage.Hide();
            FaceItemBg.Show();

            if (_data.isCancelItem)
            {
                CancelImage.Show();
                FaceImage.Hide();
                FaceSelectBorder.gameObject.SetActive(_data.isSelect);
            }
            else
            {
                CancelImage.Hide();
                FaceImage.Show();
                FaceSelectBorder.gameObject.SetActive(_data.isSelect);

                // The cover image is requested only while the tile has a parent transform.
                if (transform.parent != null)
                {
                    string coverUrl = null;
                    if (data.isRecommend)
                    {
                        coverUrl = _data.recNetData.coverUrl;
                    }
                    else
                    {
                        coverUrl = _data.netData.coverUrl;
                    }

                    // The raw cover URL is rewritten by CropQiNiuImageUrl for the AvatarEdit page
                    // at the Middle device level before it is loaded.
                    coverUrl = ImageUtils.CropQiNiuImageUrl(coverUrl, ImageUtils.CropImagePage.AvatarEdit,
                        DeviceLevel.Middle);
                    this.Load(coverUrl, x =>
                    {
                        // Unity's overloaded bool is false once the tile is destroyed, so a load
                        // that completes late does not write to a dead image.
                        if (!this)
                        {
                            return;
                        }

                        FaceImage.sprite = x.ToSprite(300, 300);
                    });
                }

                // A download in progress shows progress, assets that are local or already selected
                // go through DownloadZip so that filePath and the selection resolve, and anything
                // else shows the initial download state.
                CheckStatus(state =>
                {
                    if (state == ResLocalState.Downloading)
                    {
                        UpdateDownloadUI(ResDownloadState.Progressing);
                    }
                    else if (state == ResLocalState.Local || data.isSelect)
                    {
                        DownloadZip();
                    }
                    else
                    {
                        UpdateDownloadUI(ResDownloadState.Initial);
                    }
                });
            }
        }
    }

    private void OnFaceItemBgClick()
    {
        if (_data == null || (_data != null && _data.IsFake))
        {
            return;
        }

        // Only non-cancel items are reported. For a recommended item with makeup ids 3 and 7,
        // itemId becomes "3,7"; a single item reports its own id.
        if (!_data.isCancelItem)
        {
            string makeupString = "";
            if (_data.isRecommend)
            {
                foreach (var makeupItem in _data.recNetData.makeup)
                {
                    if (makeupString == "")
                    {
                        makeupString = makeupItem.id.ToString();
                    }
                    else
                    {
                        makeupString = makeupString + "," + makeupItem.id.ToString();
                    }
                }
            }
            else
            {
                makeupString = _data.netData.id.ToString();
            }

            StatisticsManager.Instance.Report(new StatisticsModel(
                action: StatisticsConstant.STATISTICS_ACTION_CLICK,
                typeId: StatisticsConstant.STATISTICS_TYPE_MAKEUP,
                subTypeId: "materialClick",
                itemId: makeupString,
                subItemId: BaseModel.Instance.selfInfo.user.needGenFace
                    ? StatisticsConstant.STATISTICS_FROM_NEW_USER
                    : StatisticsConstant.STATISTICS_FROM_USER_CENTER,
                from: GetType().ToString()
            ));
        }

        if (_data.isCancelItem)
        {
            // Cancel clears both last-selection records, so no pending download will fire
            // selectCallback afterwards.
            AvatarModelService.ClearLastSelectData();
            selectCallback?.Invoke(_data, this);
        }
        else
        {
            // The item is recorded before the state check so that a download callback, including
            // one already in flight, can confirm this item is still the one wanted.
            if (_data.isRecommend)
            {
                AvatarModelService.Instance.lastSelectRecommendItemData = _data.recNetData;
            }
            else
            {
                AvatarModelService.Instance.lastSelectFaceItemData = _data.netData;
            }

            CheckStatus(state =>
            {
                if (state == ResLocalState.Downloading)
                {
                    // Clicking during a download does nothing more; since the record now points at
                    // this item, the running download's callback will select it.
                    return;
                }

                if (state == ResLocalState.Local)
                {
                    // The record is cleared before selecting, so a later download completion for
                    // the same data does not select it a second time.
                    AvatarModelService.ClearLastSelectData();
                    selectCallback?.Invoke(_data, this);
                }
                else
                {
                    UpdateDownloadUI(ResDownloadState.Progressing);
                    DownloadZip();
                }
            });
        }
    }

    /// <summary>
    /// Forwards the check to the asset manager for single or list data. When there is no download
    /// data, the action receives Local, so the item counts as ready without any download.
    /// </summary>
    private void CheckStatus(Action<ResLocalState> action)
    {
        if (!_data.isRecommend)
        {
            if (_data.netData.singleDownloadData != null)
            {
                AssetDownloadManager.Instance.CheckAssetState(_data.netData.singleDownloadData, action);
            }
            else
            {
                action?.InvokeGracefully(ResLocalState.Local);
            }
        }
        else
        {
            if (_data.recNetData.listDownloadData != null)
            {
                AssetDownloadManager.Instance.CheckFreeListState(_data.recNetData.listDownloadData, action);
            }
            else
            {
                action?.InvokeGracefully(ResLocalState.Local);
            }
        }
    }

    /// <summary>
    /// Body items download through DownDress and Head items through DownTexture. Recommended items
    /// download their whole file list through DownloadFileList.
    /// </summary>
    private void DownloadZip()
    {
        if (!_data.isRecommend)
        {
            if (_data.netData.belongType == AvartPartBelongType.Body)
            {
                if (_data.netData.singleDownloadData != null)
                {
                    // Captures the current data reference, so the callback works on the item that
                    // started the download even if UpdateData later assigns new data to this tile.
                    var itemData = _data;
                    AssetDownloadManager.Instance.DownDress(_data.netData.singleDownloadData, result =>
                    {
                        if (result.DownloadState == ResDownloadState.Finished)
                        {
                            itemData.filePath = result.FullName;
                            // Selection fires only if this item's netData is still the latest face
                            // selection, and clearing the record keeps that from happening twice.
                            if (AvatarModelService.Instance.lastSelectFaceItemData != null &&
                                AvatarModelService.Instance.lastSelectFaceItemData == itemData.netData)
                            {
                                AvatarModelService.Instance.lastSelectFaceItemData = null;
                                selectCallback?.Invoke(itemData, this);
                            }
                        }
                        else
                        {
                            MessageBoxExtension.ShowTip("啊哦好像有点问题", 30, 1.5f);
                            Debug.LogWarning($"脸部素材下载失败");
                        }

                        // The download element is updated with the result state whether the
                        // download succeeded or failed.
                        UpdateDownloadUI(result.DownloadState);
                    });
                }
                else
                {
                    // Without download data there is nothing to fetch, so the error state and a
                    // tip are shown.
                    UpdateDownloadUI(ResDownloadState.Error);
                    MessageBoxExtension.ShowTip("啊哦好像有点问题", 30, 1.5f);
                    Debug.LogWarning($"脸部素材下载失败");
                }
            }
            else if (_data.netData.belongType == AvartPartBelongType.Head)
            {
                if (_data.netData.singleDownloadData != null)
                {
                    var itemData = _data;
                    AssetDownloadManager.Instance.DownTexture(_data.netData.singleDownloadData, result =>
                    {
                        if (result.DownloadState == ResDownloadState.Finished)
                        {
                            itemData.filePath = result.FullName;
                            if (AvatarModelService.Instance.lastSelectFaceItemData != null &&
                                AvatarModelService.Instance.lastSelectFaceItemData == itemData.netData)
                            {
                                AvatarModelService.Instance.lastSelectFaceItemData = null;
                                selectCallback?.Invoke(itemData, this);
                            }
                        }
                        else
                        {
                            MessageBoxExtension.ShowTip("啊哦好像有点问题", 30, 1.5f);
                            Debug.LogWarning($"脸部素材下载失败");
                        }

                        UpdateDownloadUI(result.DownloadState);
                    });
                }
                else
                {
                    UpdateDownloadUI(ResDownloadState.Error);
                    MessageBoxExtension.ShowTip("啊哦好像有点问题", 30, 1.5f);
                    Debug.LogWarning($"脸部素材下载失败");
                }
            }
        }
        else
        {
            if (_data.recNetData.listDownloadData != null)
            {
                AssetDownloadManager.Instance.DownloadFileList(_data.recNetData.listDownloadData, result =>
                {
                    // The list counts as downloaded only if every file result is Finished; an
                    // empty result list also counts as success.
                    bool downSuccess = true;
                    foreach (var singleResult in result.DownloadResults)
                    {
                        if (singleResult.DownloadState != ResDownloadState.Finished)
                        {
                            downSuccess = false;
                            break;
                        }
                    }

                    if (downSuccess)
                    {
                        // Same latest-selection check as for single items, but against the
                        // recommended-item record.
                        if (AvatarModelService.Instance.lastSelectRecommendItemData != null &&
                            AvatarModelService.Instance.lastSelectRecommendItemData == _data.recNetData)
                        {
                            AvatarModelService.Instance.lastSelectRecommendItemData = null;
                            selectCallback?.Invoke(_data, this);
                        }

                        UpdateDownloadUI(ResDownloadState.Finished);
                    }
                    else
                    {
                        MessageBoxExtension.ShowTip("啊哦好像有点问题", 30, 1.5f);
                        Debug.LogWarning($"脸部推荐形象下载失败");
                        UpdateDownloadUI(ResDownloadState.Error);
                    }
                });
            }
            else
            {
                UpdateDownloadUI(ResDownloadState.Error);
                MessageBoxExtension.ShowTip("啊哦好像有点问题", 30, 1.5f);
                Debug.LogWarning($"脸部素材下载失败");
            }
        }
    }
    
    private void UpdateDownloadUI(ResDownloadState resDownloadState)
    {
        // Unity's null check is true for a destroyed tile, which matters because this runs from
        // asynchronous download callbacks.
        if (this == null)
        {
            return;
        }

        if (_downloadElement == null)
        {
            _downloadElement = UI_AvatarDownloadElement.Create(transform);
        }

        // FaceImage is passed along so the download element can present the state over the cover.
        _downloadElement.UpdateUI(resDownloadState, FaceImage);
    }
}
