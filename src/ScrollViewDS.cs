/*
 * Holds item data for a recycling scroll list in an array-backed list that grows on demand. Items
 * can be indexed, added, inserted, removed, searched and swapped. Count marks how many leading
 * slots of the array are live, and every index check uses it. TopIndex and DownIndex record the
 * first and last shown positions, and their setters clamp them to the live range.
 */
using System;

/// <summary>
/// 用于循环滚动，差分渲染的列表数据,可索引
/// </summary>
/// <typeparam name="T"></typeparam>
public class ScrollViewDS<T> : IScrollViewDS<T>, IDisposable where T : IInfinityScrollBaseItemData
{
    //扩容初始大小
    const int DEFAULTCAPACITY = 8;

    /// <summary>
    /// Slots at Count and beyond may still hold old references, because removal and Clear only
    /// lower Count.
    /// </summary>
    private T[] data;
    private int count;
    /// <summary>
    /// The constructor sets both fields directly to -1. Going through the setters would clamp them,
    /// so after Clear they read 0 instead.
    /// </summary>
    private int _topIndex;
    private int _downIndex;

    public T[] Data
    {
        get { return data; }
        private set { data = value; }
    }

    public int Capacity
    {
        get
        {
            return Data.Length;
        }
        set
        {
            // Growing copies only the first Count items into a new array; asking for less than
            // Count throws.
            if (value == Capacity)
            {
                return;
            }
            if (value < Count)
            {
                throw new ArgumentOutOfRangeException("容量太小，请正确设置 ：" + value);
            }

            var newData = new T[value];
            //原始数据copy
            Array.Copy(Data, 0, newData, 0, Count);
            Data = newData;
        }
    }

    public int Count
    {
        get { return count; }
        private set
        {
            count = value;
        }
    }

    //当前数据元素对应的preFab的Index
    public int TopIndex
    {
        get
        {
            return _topIndex;
        }
        set
        {
            _topIndex = value;
            // Clamps to 0 through Count - 1. When Count is 0, Count - 1 is -1 and the second test
            // lifts it to 0.
            if (_topIndex >= Count)
                _topIndex = Count - 1;
            if (_topIndex < 0)
                _topIndex = 0;
        }
    }

    public int DownIndex
    {
        get
        {
            return _downIndex;
        }
        set
        {
            _downIndex = value;
            if (_downIndex >= Count)
                _downIndex = Count - 1;
            if (_downIndex < 0)
                _downIndex = 0;
        }
    }

    //根据默认的数列来生成数据
    public ScrollViewDS()
        : this(DEFAULTCAPACITY)
    {
    }

    public ScrollViewDS(int capacity)
    {
        Data = new T[capacity];
        _topIndex = _downIndex = -1;
        Count = 0;
    }

    public T this[int arg]
    {
        get
        {
            if (arg > Count - 1 || arg < 0)
            {
                throw new ArgumentOutOfRangeException("索引越界 : " + arg);
            }
            return Data[arg];
        }
        set
        {
            if (arg > Count - 1 || arg < 0)
            {
                throw new ArgumentOutOfRangeException("索引越界 : " + arg);
            }
            Data[arg] = value;
        }
    }

    public void Add(T item)
    {
        if (Count == Capacity)
        {
            // Capacity doubles when full, for example 8 to 16. A capacity of 0 starts again at 8.
            Capacity = Capacity == 0 ? DEFAULTCAPACITY : Capacity * 2;
        }
        Data[Count] = item;
        Count++;
    }

    /// <summary>
    /// 添加一组数据
    /// </summary>
    /// <param name="items"></param>
    public void Add(T[] items)
    {
        for (int i = 0; i < items.Length; i++)
        {
            Add(items[i]);
        }
    }

    public void Insert(T item, int index)
    {
        if (index < 0 || index > Count)
        {
            throw new ArgumentOutOfRangeException("索引越界 : " + index);
        }
        if (Count == Capacity)
        {
            Capacity *= 2;
        }
        // Items from index onward shift right by one, which opens the slot for the new item. An
        // index equal to Count appends.
        Array.Copy(Data, index, Data, index + 1, Count - index);
        Data[index] = item;
        Count++;
    }

    public void Remove(T item)
    {
        // An item that is not found gives index -1, so RemoveAt throws
        // ArgumentOutOfRangeException.
        RemoveAt(GetIndex(item));
    }

    //获取某个数据项的索引,不存在返回-1
    public int GetIndex(T item)
    {
        int index = -1;

        for (int i = 0; i < Count; i++)
        {
            // Equals is used, so the first item equal by the element type's own Equals is
            // returned.
            if (Data[i].Equals(item))
            {
                index = i;
                break;
            }
        }
        return index;
    }

    //移除某个位置上的元素
    public void RemoveAt(int index)
    {
        if (index < 0 || index >= Count)
        {
            throw new ArgumentOutOfRangeException("索引越界 : " + index);
        }

        // Later items shift left over the removed slot; with index 2 and Count 5, items 3 and 4
        // move to 2 and 3.
        Array.Copy(Data, index + 1, Data, index, Count - index - 1);
        Count--;
    }

    public void SwapIndex(T item1, T item2)
    {
        // Either item being absent gives -1, and the index overload then throws.
        SwapIndex(GetIndex(item1), GetIndex(item2));
    }

    public void SwapIndex(int index1, int index2)
    {
        if (index1 < 0 || index1 >= Count)
        {
            throw new ArgumentOutOfRangeException("索引越界 : " + index1);
        }

        if (index2 < 0 || index2 >= Count)
        {
            throw new ArgumentOutOfRangeException("索引越界 : " + index2);
        }

        //交换数据
        var tempData = Data[index1];
        Data[index1] = Data[index2];
        Data[index2] = tempData;
    }

    /// <summary>
    /// 释放数据
    /// </summary>
    public void Dispose()
    {
        Clear();
    }

    /// <summary>
    /// 清除数据
    /// </summary>
    public void Clear()
    {
        Count = 0;
        // Both setters clamp -1 to 0 because Count is now 0, so after Clear TopIndex and DownIndex
        // read 0.
        TopIndex = DownIndex = -1;
    }
}
