/*
 * Drives one color swatch in the avatar editor and the small download badge laid over it.
 * UpdateData stores the item data and paints the swatch. For hair it asks AssetDownloadManager
 * about the item's asset state and either shows progress or requests the download. A finished
 * download reads the hair color out of a material bundle and, for the selected item, applies it to
 * the character. Clicks go through the same state check, so selectCallback fires only once the
 * asset is local or for the cancel item. UpdateDownloadUI lazily creates a badge and forwards each
 * state to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Avatar;
using Avatar.DownloadPlugin;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Swatch component; Create loads its prefab and UpdateData must be called before clicks, since
/// OnPointerClick reads _data without a null check.
/// </summary>
public class UI_AvatarColorItem : MonoBehaviour, IPointerClickHandler
{
    private UI_AvatarDownloadElement _downloadElement;
    private static string PATH = "Prefab/UIPrefab/Element/UI_AvatarColorItem";


	[UnityEngine.SerializeField]
	public CircleImage ColorImage;
	[UnityEngine.SerializeField]
	public UnityEngine.UI.Image ColorSelectImage;


	public UI_AvatarColorItemData Data
	{
		get
		{
            return _data;
		}
	}

	
	

    public System.Action<UI_AvatarColorItemData, UI_AvatarColorItem> selectCallback;
    private void Init()
    {

    }

    public static UI_AvatarColorItem Create()
    {
        // ResLoader instantiates the prefab at PATH, and the component is taken from its root
        // object.
        UI_AvatarColorItem element = ResLoader.LoadAndCreat(UI_AvatarColorItem.PATH, false).GetComponent<UI_AvatarColorItem>();
        element.Init();
        return element;
    }

	private UI_AvatarColorItemData _data;
    private AvatarCharacterControl _characterControl;

    /// <summary>
    /// A null characterControl keeps the one passed earlier, so callers can refresh the data
    /// without passing the character again; null data leaves the item unchanged.
    /// </summary>
    public void UpdateData(UI_AvatarColorItemData data, AvatarCharacterControl characterControl = null)
    {
        if (characterControl != null)
        {
            _characterControl = characterControl;
        }
        if (data != null)
        {
            _data = data;
            // The cancel item shows a fixed sprite and a flat opaque color and returns before any
            // selection or download handling.
            if(data.isCancelItem)
            {
                this.ColorSelectImage.Show();
                var image = Resources.Load("UI/Page/UI_AvatarColorItem/color_none", typeof(Sprite)) as Sprite;
                ColorSelectImage.sprite = image;
                ColorImage.sprite = null;
                ColorImage.color = new Color(0.8745098f, 0.8745098f, 0.8745098f, 1);
                return;
            }
            if (data.isSelect)
            {
                this.ColorSelectImage.Show();
            }
            else
            {
                this.ColorSelectImage.Hide();
            }
            SetColor();
            // Only hair swatches go through the download flow; other parts stop after SetColor.
            if (_data.part == AvatarPart.Hair)
            {
                // A download already running only shows the progress badge; any other state calls
                // DownloadZip.
                CheckStatus((state) =>
                {
                    if (state == ResLocalState.Downloading)
                    {
                        UpdateDownloadUI(ResDownloadState.Progressing);
                    }
                    else
                    {
                        DownloadZip();
                    }
                });
            }
        }
    }

    /// <summary>
    /// Without DownloadData there is nothing to fetch, so the callback is given Local at once
    /// instead of asking the manager.
    /// </summary>
    private void CheckStatus(Action<ResLocalState> action)
    {
        if (_data.DownloadData != null)
        {
            AssetDownloadManager.Instance.CheckAssetState(_data.DownloadData, action);
        }
        else
        {
            action?.InvokeGracefully(ResLocalState.Local);
        }
    }

    private void DownloadZip()
    {
        if (_data.DownloadData != null)
        {
            AssetDownloadManager.Instance.DownDress(_data.DownloadData,
                (result) =>
                {
                    if (result.DownloadState == ResDownloadState.Finished)
                    {
                        _data.hairMaterialPath = result.FullName;
                        // IsGetColor makes the bundle read happen once per data object, and
                        // StartCoroutine needs an active GameObject, so an inactive item skips it.
                        if (!_data.IsGetColor && this.gameObject.activeSelf &&
                            _data.hairMaterialPath.IsNotNullAndEmpty())
                        {
                            StartCoroutine(LoadAssetBundle(_data.hairMaterialPath));
                        }

                        // Only the selected item pushes the downloaded material onto the
                        // character.
                        if (_data.isSelect)
                        {
                            AvatarHelper.SetColor(_characterControl, AvatarPart.Hair, null, _data.hairMaterialPath);
                        }

                        UpdateDownloadUI(ResDownloadState.Finished);
                    }
                    else
                    {
                        MessageBoxExtension.ShowTip("啊哦好像有点问题", 30, 1.5f);
                        Debug.LogWarning("头发材质球下载失败");
                        UpdateDownloadUI(ResDownloadState.Error);
                    }
                });
        }
        else
        {
            MessageBoxExtension.ShowTip("啊哦好像有点问题", 30, 1.5f);
            Debug.LogWarning("头发材质球下载失败");
        }
    }

    /// <summary>
    /// The badge is created on first use as a child of this item and reused after that; the swatch
    /// image is passed so the badge can change its alpha.
    /// </summary>
    private void UpdateDownloadUI(ResDownloadState resDownloadState)
    {
        if (transform == null)
        {
            return;
        }
        if (_downloadElement == null)
        {
            _downloadElement = UI_AvatarDownloadElement.Create(this.transform);
        }
        _downloadElement.UpdateUI(resDownloadState, ColorImage);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The cancel item needs no asset, so it is reported as selected right away.
        if (_data.isCancelItem)
        {
            selectCallback?.Invoke(_data, this);
            return;
        }
        CheckStatus((state) =>
        {
            // Clicks are ignored while a download is running, so a second download is never
            // requested from here.
            if (state == ResLocalState.Downloading)
            {
                return;
            }
            else if (state == ResLocalState.Local)
            {
                selectCallback?.Invoke(_data, this);
            }
            else
            {
                // States other than Downloading and Local show the progress badge and start the
                // download; selection waits for a later click.
                UpdateDownloadUI(ResDownloadState.Progressing);
                DownloadZip();
            }
        });
    }

    private void SetColor()
    {
        // Nothing is painted while the item has no parent.
        if (transform.parent != null)
        {
            if (_data.part == AvatarPart.Hair)
            {
                this.ColorImage.color = _data.HairColor;
            }
            else
            {
                // Non-hair swatches load their image from the URL or path in _data.color, and the
                // loaded texture is stored back on the data.
                ImageManagerExtension.Load(this, _data.color, (string x) =>
                {
                    // The load finishes later, and by then the Unity object may be destroyed,
                    // which makes it compare as false.
                    if (!this)
                    {
                        return;
                    }
                    this.ColorImage.sprite = (ImageManagerExtension.ToSprite(x));
                    this._data.texture = this.ColorImage.mainTexture;
                }, LRUCacheGCLevel.High);
            }
        }
    }

    IEnumerator LoadAssetBundle(string assetBundlePath)
    {
        // The downloaded path is treated as a directory, and the first non-empty file in it is
        // loaded as the bundle.
        var path = new DirectoryInfo(assetBundlePath);
        
        if (!path.Exists || path.GetFiles().Length == 0)
        {
            yield break;
        }

        FileInfo fileInfo = null;
        foreach (var t in path.GetFiles())
        {
            if (t.Length <= 0) continue;
            fileInfo = t;
            break;
        }

        if (fileInfo == null)
        {
            yield break;
        }

        var www = AssetBundle.LoadFromFileAsync(fileInfo.FullName);
        yield return www;
        var assetBundle = www.assetBundle;
        if (assetBundle == null)
        {
            NorrovelDebug.ErrorRed("color Failed to load AssetBundle!");
        }
        else
        {
            var allMaterials = assetBundle.LoadAllAssets<Material>();
            ColorImage.sprite = null;
            // Each material overwrites HairColor, so with several materials the last one loaded
            // wins.
            foreach (var material in allMaterials)
            {
                _data.HairColor = material.color;
            }

            _data.IsGetColor = true;
            ColorImage.color = _data.HairColor;
            // Unload(false) frees the bundle but keeps the loaded materials, whose color was
            // already copied.
            assetBundle.Unload(false);
        }
    }
}

/// <summary>
/// Badge for a swatch's download state, with a spinner for progress, a download icon for Need, a
/// refresh icon for Error, and hidden once Finished.
/// </summary>
public class UI_AvatarDownloadElement : MonoBehaviour
{
    private UI_DownloadAnimElement _animElement;

    /// <summary>
    /// Lets the first UpdateUI run even when the new state equals the default _status.
    /// </summary>
    private bool _firstInit = true;
    private ResDownloadState _status;

    [UnityEngine.SerializeField]
	public UnityEngine.UI.Image DownloadImage;
	[UnityEngine.SerializeField]
	public UnityEngine.UI.Image RefreshImage;
	[UnityEngine.SerializeField]
	public UnityEngine.UI.Image RedImage;
	[UnityEngine.SerializeField]
	public UnityEngine.UI.Image BlueImage;
	[UnityEngine.SerializeField]
	public UnityEngine.RectTransform AnimElement;

    
    private static string PATH = "Prefab/UIPrefab/Element/UI_AvatarDownloadElement";

    private void Init()
    {
        _animElement = AnimElement.GetComponent<UI_DownloadAnimElement>();
        // Init applies the default state right away, which uses up _firstInit; a later call with
        // that same state is then skipped.
        UpdateUI(this._status);
    }

    public static UI_AvatarDownloadElement Create(Transform parent)
    {
        UI_AvatarDownloadElement element = ResLoader.LoadAndCreat(UI_AvatarDownloadElement.PATH, parent, false, false).GetComponent<UI_AvatarDownloadElement>();
        element.Init();
        return element;
    }


    void Awake()
    {
        
    }

    public void StartAnimation()
    {
        if (_animElement != null)
        {
            _animElement.StartAnimation();
        }
    }

    public void StopAnimation()
    {
        if (_animElement != null)
        {
           _animElement.StopAnimation();
        }
    }

    public ResDownloadState GetDownloadStatus()
    {
        return this._status;
    }

    public void UpdateUI(ResDownloadState status, Graphic changeAlphaImage = null)
    {
        // Repeated states are skipped, so each tip and animation call happens only on a state
        // change.
        if (!_firstInit && this._status == status) return;
        
        _firstInit = false;
        if (_animElement == null)
        {
            // Without the animation component the call returns before _status is stored.
            return;
        }
        _status = status;
        if (changeAlphaImage)
        {
            // The swatch is dimmed to 0.4 alpha while downloading and returned to full opacity for
            // every other state.
            if (status == ResDownloadState.Progressing)
            {
                var color = changeAlphaImage.color;
                color.a = 0.4f;
                changeAlphaImage.color = color;
            }
            else
            {
                var color = changeAlphaImage.color;
                color.a = 1f;
                changeAlphaImage.color = color;
            }
        }
        // States not handled below only update _status and the alpha.
        if (status == ResDownloadState.Progressing)
        {
            this.gameObject.SetActive(true);
            this.AnimElement.gameObject.SetActive(true);
            this.DownloadImage.gameObject.SetActive(false);
            this.RefreshImage.gameObject.SetActive(false);
            StartAnimation();
        }
        else if (status == ResDownloadState.Need)
        {
            this.gameObject.SetActive(true);
            this.AnimElement.gameObject.SetActive(false);
            this.DownloadImage.gameObject.SetActive(true);
            this.RefreshImage.gameObject.SetActive(false);
            StopAnimation();
        }
        else if (status == ResDownloadState.Finished)
        {
            this.gameObject.SetActive(false);
            this.AnimElement.gameObject.SetActive(false);
            this.DownloadImage.gameObject.SetActive(false);
            this.RefreshImage.gameObject.SetActive(false);
            StopAnimation();
        }
        else if (status == ResDownloadState.Error) //下载失败操作
        {
            MessageBoxExtension.ShowTip("啊哦好像有点问题", 30, 1.5f);
            this.gameObject.SetActive(true);
            this.AnimElement.gameObject.SetActive(false);
            this.DownloadImage.gameObject.SetActive(false);
            this.RefreshImage.gameObject.SetActive(true);
            StopAnimation();
        }
    }
}
