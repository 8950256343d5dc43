/*
 * Holds the data behind one face item, built from a catalogue item, a recommended figure, or as a
 * placeholder or cancel entry.
 */
using UnityEngine;


public class UI_AvatarFaceItemData
{
    public bool IsFake;

    public readonly HeadItemMaterialData netData;

    public readonly AvatarRecommendHeadFigure recNetData;

    public readonly bool isRecommend;
    
    public bool isCancelItem => _isCancelItem;
    public string filePath;
    public bool isSelect;
    private readonly bool _isCancelItem;

    /// <summary>
    /// Catalogue items use netData.id and recommended ones use recNetData.headFigureNum.
    /// </summary>
    public long itemId
    {
        get
        {
            if (!isRecommend)
            {
                return netData.id;
            }

            return recNetData.headFigureNum;
        }
    }

    /// <summary>
    /// 用这个构造函数就行了
    /// </summary>
    public UI_AvatarFaceItemData(HeadItemMaterialData data, bool isCancelItem = false)
    {
        _isCancelItem = isCancelItem;
        isRecommend = false;
        // A cancel item ignores the passed data, so netData stays null.
        if (!isCancelItem)
        {
            this.netData = data;
        }
    }
    public UI_AvatarFaceItemData(AvatarRecommendHeadFigure data)
    {
        _isCancelItem = false;
        isRecommend = true;
        this.recNetData = data;
    }

    /// <summary>
    /// Placeholder data only sets IsFake; every other field keeps its default.
    /// </summary>
    public UI_AvatarFaceItemData(bool isPlaceHolder)
    {
        IsFake = isPlaceHolder;
    }
}
