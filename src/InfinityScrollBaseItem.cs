/*
 * Base class for a scroll list item that stores the data and position it was last given and
 * reports its size from its RectTransform.
 */
using UnityEngine;

/// <summary>
/// 滚动列表Item基类
/// </summary>
public class InfinityScrollBaseItem : MonoBehaviour
{
    public IInfinityScrollBaseItemData data;
    /// <summary>
    /// Starts at int.MinValue, so an item that has never been reloaded has no valid position.
    /// </summary>
    int index = int.MinValue;
    public int Index { get { return index; } private set { index = value; } }

    void Awake()
    {

    }

    public virtual void Reload(IInfinityScrollBaseItemData _data, int _index)
    {
        data = _data;
        Index = _index;
        // The GameObject name follows the index, so index 3 gives item_3.
        this.gameObject.name = "item_" + Index;
    }

    public float Width
    {
        get
        {
            return this.rectTransform().GetWidth();
        }
    }

    public float Height
    {
        get
        {
            return this.rectTransform().GetHeight();
        }
    }
}
