/*
 * Shows a long vertical list through a fixed pool of at most itemGenerate item views, rebinding
 * them to data rows as the content scrolls. The data and the TopIndex/DownIndex window of visible
 * rows live in a ScrollViewDS. AddData, RemoveData and InsertData resize the content to fit every
 * row, then either rebind the views with RefreshList or only update the window with
 * RefreshLimitIndex. OnScrollChange moves the window one row at a time once an edge view has left
 * the viewport by more than an item height, then calls RefreshList. Awake must run first, since it
 * sizes the view array and reads the item height.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class InfinityScrollRect : MonoBehaviour
{
    public RectTransform contentRect;
    public RectTransform contentContainerRect;
    public RectTransform viewport;
    public GameObject itemPrefab;
    public PoolNames poolName;

    public UnityEvent ReloadChangEvent;

    /// <summary>
    /// Sets the length of arrayCurrent when Awake runs, so it caps how many item views exist at
    /// once.
    /// </summary>
    public int itemGenerate = 10;
    public float padding = 0;//每行数加的一个间隔
    /// <summary>
    /// Read once in Awake from the prefab, then used for every row position, for each view's height
    /// and for the content height.
    /// </summary>
    private float itemHeight = -1;//根据每个Item的高获取ScrollView的高度

    private ScrollViewDS<IInfinityScrollBaseItemData> scrollViewData;
    private InfinityScrollBaseItem[] arrayCurrent;
    private ScrollRect scrollRect;
    private Vector2 lastPosition;


    void Awake()
    {

        scrollRect = GetComponent<ScrollRect>();
        viewport = scrollRect.viewport;
        scrollViewData = new ScrollViewDS<IInfinityScrollBaseItemData>();
        arrayCurrent = new InfinityScrollBaseItem[itemGenerate];
        scrollRect.onValueChanged.AddListener(OnScrollChange);
        if (itemPrefab == null)
        {
            Debug.LogWarning("No prefab/Gameobject Item linking");
        }

        // GetItem forces each pooled view to this height, so it holds for all rows.
        itemHeight = itemPrefab.transform.rectTransform().GetHeight();
        contentRect.SetHeight(0);
        scrollViewData.DownIndex = scrollViewData.TopIndex = 0;

        if (contentContainerRect == null)
        {
            contentContainerRect = contentRect;
        }

        // Baseline that OnScrollChange compares against to tell which way the content moved.
        lastPosition = contentContainerRect.anchoredPosition;
    }



    public void RefreshList()
    {
        // Number of live views. For example, itemGenerate 10 with 4 rows gives 4 views, and with
        // 25 rows gives 10.
        int colCount = Mathf.Min(itemGenerate, scrollViewData.Count);
        RefreshLimitIndex();
        for (int i = 0; i < colCount; i++)
        {
            if (arrayCurrent[i] == null)
            {
                var pattern = GetItem();
                arrayCurrent[i] = pattern;
            }
            // Slot index % colCount reuses the view of the row that left one edge for the row
            // entering the other. For example, with colCount 10 and TopIndex 3, row 12 lands in
            // slot 2.
            int index = scrollViewData.TopIndex + i;
            arrayCurrent[index % colCount].Reload(scrollViewData[index], index);
            // Views are anchored to the top, so y grows more negative going down. For example,
            // itemHeight 100, padding 10 and index 2 give -(200 + 30) = -230.
            arrayCurrent[index % colCount].rectTransform().anchoredPosition = new Vector2(0, (itemHeight * -index) + padding * -(index + 1));
        }

        // Views in slots at or past colCount are returned to the pool when the list has fewer rows
        // than the pool.
        for (int i = colCount; i < itemGenerate; i++)
        {
            if (arrayCurrent[i] != null)
            {
                MonoSingleton<SimpleObjectPool>.Instance.ReturnObjectToPool(arrayCurrent[i].gameObject);
                arrayCurrent[i] = null;
            }
        }

        if (ReloadChangEvent != null)
            ReloadChangEvent.Invoke();
    }

    private void RefreshLimitIndex()
    {
        int colCount = Mathf.Min(itemGenerate, scrollViewData.Count);
        // When every row fits in the pool, the window covers the whole list. With zero rows,
        // DownIndex becomes -1.
        if (scrollViewData.Count <= itemGenerate)
        {
            scrollViewData.TopIndex = 0;
            scrollViewData.DownIndex = colCount - 1;
        }
        else
        {
            if (scrollViewData.DownIndex <= scrollViewData.TopIndex)
            {
                // Once the list outgrows the pool, DownIndex must name the last row of the
                // window before scrolling can compare against it.
                scrollViewData.DownIndex = scrollViewData.TopIndex + itemGenerate - 1;  //马上把下限刷新出来
            }
        }
    }
    /// <summary>
    /// 获取要绘制的Item控件
    /// </summary>
    /// <returns></returns>
    InfinityScrollBaseItem GetItem()
    {
        GameObject go = null;
        // The Test pool name instantiates a fresh prefab copy instead of taking one from
        // SimpleObjectPool.
        if (poolName == PoolNames.Test)
            go = GameObject.Instantiate<GameObject>(itemPrefab, contentRect.transform);
        else
        {
            go = MonoSingleton<SimpleObjectPool>.Instance.GetObjectFromPool(poolName);
            go.transform.SetParent(contentRect, false);
        }
        go.transform.LocalScale(Vector3.one);
        RectTransform rect = go.transform.rectTransform();
        // Stretches across the content's top edge with a top-centre pivot, so anchoredPosition.y
        // is the row's top offset and padding insets both sides.
        rect.anchorMin = new Vector2(0, 1);
        rect.anchorMax = new Vector2(1, 1);
        rect.pivot = new Vector2(0.5f, 1);
        rect.SetHeight(itemHeight);
        rect.SetLeft(padding);
        rect.SetRight(padding);
        return go.GetComponent<InfinityScrollBaseItem>();
    }

    /// <summary>
    /// 在绘制的Item返回对象池时，那么被返回的先绘制的Item刷新绘制Item数据
    /// </summary>
    /// <param name="vec"></param>
    public void OnScrollChange(Vector2 vec)
    {
        // Scrolling that only changes x leaves the rows unchanged.
        if (contentContainerRect.anchoredPosition.y == lastPosition.y)
        {
            return;
        }

        // The content's y rises as it is dragged up, which brings later rows into view.
        bool isDown = contentContainerRect.anchoredPosition.y > lastPosition.y;
        lastPosition = contentContainerRect.anchoredPosition;
        if (isDown)
        {
            if (scrollViewData.DownIndex + 1 < scrollViewData.Count)
            {
                // This branch needs more rows than views, so row r sits in slot r % itemGenerate,
                // the same as in RefreshList.
                var index = scrollViewData.TopIndex % itemGenerate;

                var bottomPoint = AppUtils.InverseRectTransformPoint(arrayCurrent[index].transform, viewport);
                float topPoint = viewport.anchoredPosition.y + viewport.GetHeight() / 2;

                // For example, with a viewport 400 tall centred at 0, topPoint is 200. The window
                // moves down once the top row's converted y minus 50 exceeds 300, for itemHeight
                // 100.
                if (bottomPoint.y - (itemHeight / 2) - topPoint > itemHeight)
                {
                    scrollViewData.TopIndex++;
                    scrollViewData.DownIndex += 1;
                    RefreshList();
                }
            }
        }
        else
        {
            if (scrollViewData.TopIndex > 0)
            {
                // Mirror case: the bottom row's view is tested against the viewport's bottom edge
                // before the window moves up one row.
                var index = scrollViewData.DownIndex % itemGenerate;
                var topPoint = AppUtils.InverseRectTransformPoint(arrayCurrent[index].transform, viewport);
                var bottomPoint = viewport.anchoredPosition.y - viewport.GetHeight() / 2;
                if (bottomPoint - (topPoint.y + itemHeight / 2) > itemHeight)
                {
                    scrollViewData.TopIndex--;
                    scrollViewData.DownIndex -= 1;
                    RefreshList();
                }
            }

        }
    }

    /// <summary>
    /// 清空绘制数据，重复利用ScrollView
    /// </summary>
    public void Clear()
    {
        scrollViewData.Clear();
        scrollViewData.TopIndex = scrollViewData.DownIndex = 0;
        contentRect.SetHeight(0);
        for (int i = 0; i < arrayCurrent.Length; i++)
        {
            if (arrayCurrent[i] != null)
            {
                // Views from the Test pool are only dropped from the array, not handed back to a
                // pool.
                if (poolName != PoolNames.Test)

                    MonoSingleton<SimpleObjectPool>.Instance.ReturnObjectToPool(arrayCurrent[i].gameObject);
                arrayCurrent[i] = null;
            }
        }
        // Resetting both the content position and the baseline keeps the next scroll comparison
        // from reading a stale direction.
        this.lastPosition = this.contentContainerRect.anchoredPosition = Vector2.zero;
    }

    /// <summary>
    /// 追加要绘制的数据
    /// </summary>
    /// <param name="_item"></param>
    /// <param name="isReCalculate"></param>
    public void AddData(IInfinityScrollBaseItemData _item, bool isReCalculate = false)
    {
        scrollViewData.Add(_item);
        // Height counts one padding above each row plus one below the last. For example, 3 rows of
        // 100 with padding 10 give 340.
        contentRect.SetHeight(scrollViewData.Count * itemHeight + padding * (scrollViewData.Count + 1));
        // Without recalculation only the window bounds change, and the views show old data until
        // RefreshList runs.
        if (isReCalculate)
        {
            RefreshList();
        }
        else
        {
            RefreshLimitIndex();
        }
    }

    /// <summary>
    /// 移除绘制数据
    /// </summary>
    /// <param name="_item"></param>
    /// <param name="isReCalculate"></param>
    public void RemoveData(IInfinityScrollBaseItemData _item, bool isReCalculate = false)
    {
        scrollViewData.Remove(_item);
        contentRect.SetHeight(scrollViewData.Count * itemHeight + padding * (scrollViewData.Count + 1));
        if (isReCalculate)
        {
            RefreshList();
        }
        else
        {
            RefreshLimitIndex();
        }
    }
    public void InsertData(IInfinityScrollBaseItemData _item, int index, bool isReCalculate = false)
    {
        scrollViewData.Insert(_item, index);
        contentRect.SetHeight(scrollViewData.Count * itemHeight + padding * (scrollViewData.Count + 1));
        if (isReCalculate)
        {
            RefreshList();
        }
        else
        {
            RefreshLimitIndex();
        }
    }
    public void AddData(ICollection phonebook)
    {
        foreach (var data in phonebook)
        {
            // Entries that do not implement IInfinityScrollBaseItemData are added as null. The
            // single RefreshList afterwards rebinds the views once for the whole batch.
            AddData(data as IInfinityScrollBaseItemData, false);
        }
        RefreshList();
    }

    /// <summary>
    /// 获取数量
    /// </summary>
    public int Count
    {
        get
        {
            return scrollViewData.Count;
        }
    }

    /// <summary>
    /// 获取Item列表对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public List<T> AllItem<T>() where T : InfinityScrollBaseItem
    {
        List<T> t = new List<T>();
        // Stops at the first empty slot. The list follows slot order, not row order, and views
        // that are not a T become null.
        for (int i = 0; i < itemGenerate; i++)
        {
            if (arrayCurrent[i] == null)
            {
                //请求item太多
                break;
            }
            t.Add(arrayCurrent[i] as T);
        }
        return t;
    }
}
