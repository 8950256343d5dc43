/*
 * Shows one selectable avatar slider entry as an icon and a name tinted by selection state, and
 * reports clicks through selectCallback with the entry's data.
 */
using Core.Tool;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Pairs a slider's data with whether its entry is shown as selected.
/// </summary>
public class UI_AvatarSliderItemData
{
    public HeadSliderMaterialData NetData;
    public bool isSelect;
}

public class UI_AvatarSliderItem : MonoBehaviour, IPointerClickHandler
{
    private static string PATH = "Prefab/UIPrefab/Element/UI_AvatarSliderItem";

    public Action<UI_AvatarSliderItemData, UI_AvatarSliderItem> selectCallback;

    private UI_AvatarSliderItemData _data;

    [SerializeField]
    public Image SliderImage;
    [SerializeField]
    public Text SliderText;

    private void Init()
    {
    }

    public static UI_AvatarSliderItem Create()
    {
        var ui = ResLoader.LoadAndCreat(PATH).GetComponent<UI_AvatarSliderItem>();
        ui.Init();
        return ui;
    }

    public UI_AvatarSliderItemData GetData()
    {
        return _data;
    }

    void OnDestroy()
    {
    }

    private void ResetSliderValue(EventMessage eventMessage)
    {
    }

    /// <summary>
    /// Null data is ignored and the previous _data is kept. The icon loads only when the item
    /// already has a parent. Selected entries get a solid purple tint and others a 40%-opaque
    /// black, applied to both image and text.
    /// </summary>
    public void UpdateData(UI_AvatarSliderItemData data)
    {
        if (null != data)
        {
            _data = data;
            SliderText.text = data.NetData.name;
            if (transform.parent != null)
            {
                this.Load(data.NetData.icon, (x) => { SliderImage.sprite = x.ToSprite(); }, LRUCacheGCLevel.High);
            }

            var color = Color.white;
            if (data.isSelect)
            {
                color = new Color(89.0f / 255.0f, 71.0f / 255.0f, 245.0f / 255.0f);
                SliderImage.color = color;
            }
            else
            {
                color = new Color(0f, 0f, 0f, 0.4f);
                SliderImage.color = color;
            }
            SliderText.color = color;
        }
    }

    /// <summary>
    /// Passes the last data from UpdateData, or null if none was set yet.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        selectCallback?.Invoke(_data, this);
    }
}
