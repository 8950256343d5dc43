/*
 * Represents one purchasable cloth group and the tile that shows, downloads and selects it.
 * Building UI_AvatarClothItemData registers each material's category with AvatarModelService and
 * assembles a suit download request from the materials that are not local. UpdateData fills in the
 * price, ownership and cover, then asks the download manager for the suit's state and updates the
 * download overlay. A click checks the same state and then selects at once, downloads first, or
 * does nothing while a download is running. AvatarModelService.Instance.lastGroupImteData holds
 * the most recently clicked group and decides whether a finished download may still select its
 * item.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_AvatarClothItemData
{
    /// <summary>
    /// Set only by the single-bool constructor; such items carry no group or download data and are
    /// shown as a bare placeholder image.
    /// </summary>
    public bool IsFake;
    public MaterialGroupData materialGroupData;
    public readonly Avatar.DownloadPlugin.DressDownloadData suitDownloadData;
    public System.Collections.Generic.Dictionary<long, string> pathDict;
    public bool isSelect;        // 选中
    public bool isPlaceHolder;   // 是否为素材下载组占位无意义的数据
    
    /// <summary>
    /// Leaves materialGroupData, pathDict and suitDownloadData null and isPlaceHolder false.
    /// </summary>
    public UI_AvatarClothItemData(bool isPlaceHolder)
    {
        IsFake = isPlaceHolder;
    }

    public UI_AvatarClothItemData(MaterialGroupData groupData, bool isPlaceHolderItem = false)
    {
        isPlaceHolder = isPlaceHolderItem;
        // Placeholder items keep materialGroupData and suitDownloadData null, so the tile returns
        // before it reads either of them.
        if (isPlaceHolderItem)
        {
            return;
        }
                
        materialGroupData = groupData;
        // Starts empty and is replaced with the per-material file paths once the suit reports a
        // finished download.
        pathDict = new System.Collections.Generic.Dictionary<long, string>();

        foreach (var data in materialGroupData.materialIds)
        {
            // 记录素材所属分类
            AvatarModelService.Instance.AddCategoryKey(data.categoryId, data.key);
        }

        // The suit request is identified by the group id as a string and the group's last update
        // time; its asset list is filled by SetupDonwloadDatas below.
        suitDownloadData = new Avatar.DownloadPlugin.DressDownloadData(groupData.lastUpdateTime, groupData.id.ToString())
        {
            DressDataList = new System.Collections.Generic.List<Avatar.DownloadPlugin.AssetDownloadData>()
        };
        
        SetupDonwloadDatas(groupData.materialIds);
    }

    private void SetupDonwloadDatas(System.Collections.Generic.List<MaterialIdData> list)
    {
        // A null or empty material list leaves the suit request with no assets.
        if (list == null || list.Count == 0)
        {
            return;
        }

        foreach (var data in list)
        {
            // 不是本地文件才去下载
            if (data.keyType != MaterialType.Local)
            {
                // Each asset uses the material id both as its id and as the last argument, and
                // carries the file size as ContentLength. Local materials are skipped, so a group
                // made only of local materials yields an empty asset list.
                var tempData = new Avatar.DownloadPlugin.AssetDownloadData(data.lastUpdateTime, data.id.ToString(), data.downloadUrl, data.key, Avatar.DownloadPlugin.AssetType.Dress, data.id + "")
                {
                    ContentLength = data.fileSize
                };
                suitDownloadData.DressDataList.Add(tempData);
            }                
        }
    }
}

public class UI_AvatarClothItem : MonoBehaviour
{
    [SerializeField] public Button Bg;
    [SerializeField] public Image SelectBorder;
    [SerializeField] public Image Image;
    [SerializeField] public RectTransform UnlockGroup;
    [SerializeField] public RectTransform PriceGroup;
    [SerializeField] public RectTransform LockGroup;
    [SerializeField] public Text Price;
    [SerializeField] public Text HaveGot;
    [SerializeField] public Text LockReason;
    [SerializeField] public Image PlaceHolderImage;
    private static string PATH = "Prefab/UIPrefab/Element/UI_AvatarClothItem";
    /// <summary>
    /// _sprite and _spriteUrl cache the last loaded cover, so rebinding to the same URL reuses the
    /// sprite without another load.
    /// </summary>
    private Sprite _sprite;
    private string _spriteUrl;
    private bool _requestingDetail;
    private UI_AvatarClothItemData _data; // 数据
    private UI_AvatarDownloadElement _downloadElement;
    
    private void Init()
    {
        // The download overlay is created as a child of this tile and starts hidden.
        _downloadElement = UI_AvatarDownloadElement.Create(transform);
        _downloadElement.Hide();
        Bg.onClick.AddListener(OnItemClick);
    }

    public static UI_AvatarClothItem Create()
    {
        var view = ResLoader.LoadAndCreat(PATH, false).GetComponent<UI_AvatarClothItem>();

        view.Init();

        return view;
    }

    public UI_AvatarClothItemData GetData()
    {
        return _data;
    }
    
    public void UpdateData(UI_AvatarClothItemData data)
    {
        // Fake items show only the placeholder image and return before _data is assigned.
        if (data != null && data.IsFake) 
        {
            Bg.Hide();
            PlaceHolderImage.Show();
            return;
        }

        // A null argument changes nothing.
        if (data!= null)
        {
            _data = data;
            // 不展示占位图片
            if (_data.isPlaceHolder)
            {
                Bg.Hide();
                // 占位数据不会下载
                _downloadElement.Hide();
                return;
            }
            
            Bg.Show();
            PlaceHolderImage.Hide();
            // Loading
            _downloadElement.Show();
            // Every real item bound here shows the unlock group and hides the lock group.
            UnlockGroup.gameObject.SetActive(true);
            LockGroup.gameObject.SetActive(false);
            SelectBorder.gameObject.SetActive(_data.isSelect);
            
            if (_data.materialGroupData.buyed)
            {
                PriceGroup.gameObject.SetActive(false);
                HaveGot.gameObject.SetActive(true);
            }
            else
            {
                PriceGroup.gameObject.SetActive(true);
                HaveGot.gameObject.SetActive(false);
                Price.text = _data.materialGroupData.coin.ToString();
            }

            // The cover is only fetched once the item has a parent; after that the cached sprite
            // is reused while the cover URL stays the same.
            if (transform.parent != null)
            {
                // The cover URL is rewritten for the avatar-edit crop at middle device level
                // before it is compared with the cached URL, so the cache key is the cropped URL.
                var url = ImageUtils.CropQiNiuImageUrl(_data.materialGroupData.coverUrl, ImageUtils.CropImagePage.AvatarEdit, DeviceLevel.Middle);
                if (_sprite != null && _spriteUrl == url)
                {
                    Image.sprite = _sprite;
                }
                else
                {
                    this.Load(url, x =>
                    {
                        // The tile may be destroyed before the load finishes; Unity's overloaded
                        // bool check catches that case and drops the result.
                        if (!this)
                        {
                            return;
                        }
                        _sprite = ImageManagerExtension.ToSprite(x);
                        _spriteUrl = url;
                        Image.sprite = _sprite;
                    }, LRUCacheGCLevel.High);
                }
            }
            
            // The download state is checked on every rebind, so a reused tile shows the state of
            // the newly bound suit.
            this.CheckStatus(state =>
            {
                if (state == Avatar.DownloadPlugin.ResLocalState.Downloading)
                {
                    UpdateDownloadUI(Avatar.DownloadPlugin.ResDownloadState.Progressing);
                }
                else if (state == Avatar.DownloadPlugin.ResLocalState.Local)
                {
                    // Even when the suit is reported local, DownloadSuit still runs, and its
                    // results supply the material file paths stored in pathDict. A result that is
                    // not finished shows a tip and switches the overlay to its error state.
                    this.DownloadSuit(result =>
                    {
                        if (AvatarHelper.SuitDownloadStatus(result.DownloadResults) ==
                            Avatar.DownloadPlugin.ResDownloadState.Finished)
                        {
                            // 记录各个素材的文件路径
                            _data.pathDict = AvatarHelper.ClothFilePaths(result.DownloadResults);
                            UpdateDownloadUI(Avatar.DownloadPlugin.ResDownloadState.Finished);
                        } 
                        else
                        {
                            MessageBoxExtension.ShowTip("啊哦好像有点问题", 30, 1.5f);
                            Debug.LogWarning("套装素材下载失败");
                            UpdateDownloadUI(Avatar.DownloadPlugin.ResDownloadState.Error);
                        }
                    });
                }
                else
                {
                    // Any other state puts the overlay in its initial, not-downloaded look.
                    UpdateDownloadUI(Avatar.DownloadPlugin.ResDownloadState.Initial);
                }
            });
        }
    }

    private void OnItemClick()
    {
        if (_data == null || (_data != null && _data.IsFake))
        {
            return;
        }
        if (_data.isPlaceHolder || AvatarModelService.Instance.ClothGroupAnimating) // 禁止重复点击占位符
        {
            return;
        }
        
        // The click is reported with the group id, and its source depends on whether the current
        // user still needs a generated face.
        MonoSingleton<StatisticsManager>.Instance.Report(new StatisticsModel(StatisticsConstant.STATISTICS_ACTION_CLICK,
            StatisticsConstant.STATISTICS_TYPE_CLOTHGROUP, "materialClick", _data.materialGroupData.id.ToString(), Singleton<BaseModel>.Instance.selfInfo.user.needGenFace ? StatisticsConstant.STATISTICS_FROM_NEW_USER : StatisticsConstant.STATISTICS_FROM_USER_CENTER,
            GetType().ToString(), "", null), false);
        
        AvatarModelService.Instance.lastGroupImteData = _data.materialGroupData;   // for quick set
        // 检查素材组状态
        this.CheckStatus(state =>
        {
            // A click while the suit is downloading does nothing further here.
            if (state == Avatar.DownloadPlugin.ResLocalState.Downloading)
            {
            }
            else if (state == Avatar.DownloadPlugin.ResLocalState.Local)
            {
                // Clears the previous selection in AvatarModelService before this item is handed
                // to selectCallback.
                AvatarModelService.ClearLastSelectData();
                selectCallback?.Invoke(_data, this);
            }
            else
            {
                // The overlay switches to progress before the download starts, so the tile shows
                // feedback at once.
                UpdateDownloadUI(Avatar.DownloadPlugin.ResDownloadState.Progressing);
                this.DownloadSuit(result =>
                {
                    if (AvatarHelper.SuitDownloadStatus(result.DownloadResults) ==
                        Avatar.DownloadPlugin.ResDownloadState.Finished)
                    {
                        // 记录各个素材的文件路径
                        _data.pathDict = AvatarHelper.ClothFilePaths(result.DownloadResults);
                        // Selects only if this group is still the last one clicked. For example,
                        // click A, then click B before A's download finishes: lastGroupImteData
                        // now holds B's group, so A's completion updates A's overlay but does not
                        // select A.
                        if (AvatarModelService.Instance.lastGroupImteData != null && AvatarModelService.Instance.lastGroupImteData == _data.materialGroupData) // 第一次或快速点击重复下载不设置
                        {
                            selectCallback?.Invoke(_data, this);
                        }
                        UpdateDownloadUI(Avatar.DownloadPlugin.ResDownloadState.Finished);
                    } 
                    else
                    {
                        MessageBoxExtension.ShowTip("啊哦好像有点问题", 30, 1.5f);
                        Debug.LogWarning("套装素材下载失败");
                        UpdateDownloadUI(Avatar.DownloadPlugin.ResDownloadState.Error);
                    }
                });
            }
        });
    }
    
    private void CheckStatus(Action<Avatar.DownloadPlugin.ResLocalState> action)
    {
        // Needs _data with a non-null suitDownloadData; the fake and placeholder guards in
        // UpdateData and OnItemClick return before these calls are reached.
        Avatar.DownloadPlugin.AssetDownloadManager.Instance.CheckSuitState(_data.suitDownloadData, action);
    }

    private void DownloadSuit(Action<Avatar.DownloadPlugin.ResQueueDownResult> finishAction)
    {
        Avatar.DownloadPlugin.AssetDownloadManager.Instance.DownSuit(_data.suitDownloadData,
            finishAction);
    }

    /// <summary>
    /// If the overlay is missing it is created again, and then it draws the given state against the
    /// cover image.
    /// </summary>
    private void UpdateDownloadUI(Avatar.DownloadPlugin.ResDownloadState resDownloadState)
    {
        // 对象被销毁
        if (transform == null)
        {
            return;
        }

        if (_downloadElement == null)
        {
            _downloadElement = UI_AvatarDownloadElement.Create(transform);
        }
        _downloadElement.UpdateUI(resDownloadState, Image);
    }

    /// <summary>
    /// Receives the bound data and this tile when a suit is ready to be selected; only OnItemClick
    /// raises it.
    /// </summary>
    public System.Action<UI_AvatarClothItemData, UI_AvatarClothItem> selectCallback;
}
