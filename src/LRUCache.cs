/*
 * Keeps items in a dictionary keyed by T, plus a doubly linked list threaded through each item's
 * own PrevNode and NextNode, with Head as the least recently used item and Tail as the most
 * recent. Add appends new items at Tail and adds their Size to EstimatedMemorySize. Indexer reads
 * and re-adding a key move the entry to Tail through ChangeOrder. TrimSize evicts from Head with
 * RemoveOldOne, which disposes the evicted item, so the dictionary, the list and the size total
 * must always be changed together.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// LRU 内存数据缓存模块
/// </summary>
public class LRUCache<T, M> : ILRUCache<T, M>
    where T : IComparable
    where M : class, ILRUCacheItem<T, M>
{
    /// <summary>
    /// Used when the constructor gets a capacity of zero or less; it only sizes the dictionary and
    /// never limits the item count.
    /// </summary>
    private const int DEFAULT_CAPCITY = 16;
    /// <summary>
    /// 20971520 is 20 * 1024 * 1024; the limit is compared with the summed item Size values.
    /// </summary>
    private const long DEFAULT_MEMORY_SIZE_MAX = 20971520;//20M
    /// <summary>
    /// The MemorySizeLimit setter replaces any value below this with DEFAULT_MEMORY_SIZE_MAX.
    /// </summary>
    private const long MEMORY_SIZE_MIN = 1024 * 1024 * 5;//5M
    /// <summary>
    /// TrimSize evicts only once the dictionary holds at least this many entries, so a small cache
    /// can stay over its limit.
    /// </summary>
    private const int PoolMinSize = 10;
    private float CapcityFactor; //加速因子
    private Dictionary<T, M> allCacheItems; //缓存map
    private long memorySize; //缓存大小
    /// <summary>
    /// 初期化LRU
    /// </summary>
    public LRUCache() : this(DEFAULT_MEMORY_SIZE_MAX, DEFAULT_CAPCITY)
    {
    }

    /// <summary>
    /// 初期化LRU
    /// </summary>
    /// <param name="memorySizeLimit">最大缓存大小</param>
    /// <param name="capacity">缓存数量 默认 16</param>
    public LRUCache(long memorySizeLimit, int capacity)
    {
        if (capacity <= 0)
        {
            capacity = DEFAULT_CAPCITY;
        }

        allCacheItems = new Dictionary<T, M>(capacity);
        // Goes through the setter, so limits under 5M become 20M; usage is still 0 here, so the
        // overflow check cannot throw.
        MemorySizeLimit = memorySizeLimit;
        EstimatedMemorySize = 0;
        
        Head = null;
        Tail = null;
    }

    /// <summary>
    /// 设定最大缓存大小
    /// </summary>
    public long MemorySizeLimit
    {
        get { return memorySize;} 
        set
        {
            // Example: 1000000 is below 5242880, so the stored limit becomes 20971520, not
            // 1000000.
            if (value < MEMORY_SIZE_MIN)
	        {
		        value = DEFAULT_MEMORY_SIZE_MAX;
	        }

            // Shrinking the limit below current usage throws instead of evicting items.
            if (value < EstimatedMemorySize) //缓存大小比当前使用小就报错
            {
                throw new Exception("LRU更新内存溢出");
            }

            NorrovelDebug.InfoBlue(" [LRU] 图片池子大小更新为 ： " + value );
            memorySize = value;
        }
    }

    private M head;
    /// <summary>
    /// 队列头
    /// </summary>
    public M Head { get => head; private set => head = value; }

    private M tail;
    /// <summary>
    /// 队列尾巴
    /// </summary>
    public M Tail { get => tail; private set => tail = value; }

    private float estimatedMemorySize;
    /// <summary>
    /// 已使用空间
    /// </summary>
    public float EstimatedMemorySize { get => estimatedMemorySize; private set => estimatedMemorySize = value; }

    /// <summary>
    /// 当前可使用空间
    /// </summary>
    public float FreeMemorySize 
    { 
        get
        {
            // Clamped to zero, so TrimSize's test for FreeMemorySize == 0 also catches usage above
            // the limit.
            float ret = memorySize - EstimatedMemorySize;
            if (ret < 0)
            {
                ret = 0;
            }
            return ret;
        } 
    }

    public int Count { get { return allCacheItems.Count; } }

    public M this[T k]
    {
        get {
            if (!allCacheItems.ContainsKey(k))
            {
                throw new ArgumentException("LRU 传入的key 不存在： " + k);
            }

            M res = allCacheItems[k];
            // A read counts as a use: the item moves to Tail, so lookups change the eviction
            // order.
            ChangeOrder(k, res);
            return res;
        }
        set { Add(k,value); }
    }

    public virtual void Add(T k, M v)
    {
        // Null items or items with a Size of zero or less are ignored without error.
        if (v == null || v.Size <= 0)
            return;

        if (allCacheItems.ContainsKey(k))
        {
            M old = allCacheItems[k];
            // ChangeOrder swaps v in for the old node in the dictionary and the list and puts it
            // at Tail; then only the size difference is applied, and replacing never calls
            // TrimSize.
            ChangeOrder(k, v);
            EstimatedMemorySize = EstimatedMemorySize - old.Size + v.Size;
            if (old != v)
            {
                // The old item is disposed only when it is a different object, so re-adding the
                // same object keeps it usable.
                old.Dispose();
            }
        }
        else
        {
            if (Head == null)
            {
                Head = v;
                Tail = v;
            }
            else
            {
                Tail.NextNode = v;
                v.PrevNode = Tail;
                Tail = v;
            }

            // Size is counted and TrimSize runs before v enters the dictionary, so Count there
            // excludes v; v sits at Tail, so eviction stops before reaching it.
            EstimatedMemorySize = EstimatedMemorySize + v.Size;
            TrimSize();
            allCacheItems.Add(k, v);
        }
    }
    
    /// <summary>
    /// m is the node currently stored under k and v is its replacement, which may be the same
    /// object; in each branch v ends up at Tail.
    /// </summary>
    private void ChangeOrder(T k, M v)
    {
        if (allCacheItems.ContainsKey(k))
        {
            //原来的值
            M m = allCacheItems[k];
            allCacheItems[k] = v;
            // m is already last, so v takes its place, and becomes Head too when m was the only
            // node.
            if (Tail.Equals(m))
            {
                v.PrevNode = m.PrevNode;

                if (Head == m)
                {
                    Head = v;
                }
                else
                {
                    m.PrevNode.NextNode = v;
                }

                v.NextNode = null;
                Tail = v;
            }
            else if (Head == m)
            {
                // m is first, so Head advances to the next node and v is appended after the
                // current Tail.
                Head = m.NextNode;
                Head.PrevNode = (null);

                v.PrevNode = Tail;

                Tail.NextNode = v;
                Tail = v;
                m.NextNode = null;
            }
            else
            {
                // Example: for list A-m-B, A and B are linked directly, m's links are cleared, and
                // v is appended to give A-B-v.
                m.PrevNode.NextNode = m.NextNode;
                m.NextNode.PrevNode = m.PrevNode;

                m.NextNode = null;
                m.PrevNode = null;

                Tail.NextNode = v;
                v.PrevNode = Tail;
                Tail = v;
            }
        }
    }

    private void TrimSize()
    {
        if (Count >= PoolMinSize)
        {
            // Stops once one item is left, so a single item larger than the limit stays cached.
            while (FreeMemorySize == 0 && Head != Tail)
            {
                NorrovelDebug.InfoBlue(" [LRU] 超出内存 清理图片： " + Head.Key );
                RemoveOldOne();
            }
        }
    }

    public void Insert(M v, int index)
    {
        throw new NotImplementedException("暂时不支持");
    }
    public void AddToHead(M v)
    {
        throw new NotImplementedException("暂时不支持");
    }


    /// <summary>
    /// 移除该节点
    /// </summary>
    public bool Remove(T k)
    {
        if (allCacheItems.ContainsKey(k))
        {
            M lrv = allCacheItems[k];
            if (lrv == Head)
            {
                // RemoveOldOne also removes the dictionary entry, subtracts the size and disposes
                // the item.
                RemoveOldOne(); //移除头部数据
            }
            else if (lrv == Tail)
            {
                allCacheItems.Remove(k);
                EstimatedMemorySize = EstimatedMemorySize - lrv.Size;
                lrv.PrevNode.NextNode = null;
                Tail = lrv.PrevNode;
                lrv.PrevNode = null;
                lrv.Dispose();
            }
            else
            {
                allCacheItems.Remove(k);
                EstimatedMemorySize = EstimatedMemorySize - lrv.Size;
                lrv.PrevNode.NextNode = lrv.NextNode;
                lrv.NextNode.PrevNode = lrv.PrevNode;
                lrv.Dispose();
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 移除最旧的节点
    /// </summary>
    public void RemoveOldOne()
    {
        if (Head != null)
        {
            M lrv = Head;
            // Removes by the item's own Key, so that Key must equal the key it was added under.
            allCacheItems.Remove(Head.Key);
            EstimatedMemorySize = EstimatedMemorySize - Head.Size;

            if (Head.NextNode == null)
            {
                Tail = null;
                Head = null;
            }
            else
            {
                Head.NextNode.PrevNode = null;
                Head = Head.NextNode;
            }
            lrv.NextNode = null;
            lrv.Dispose();
        }
    }

    public bool ContainsKey(T k)
    {
        if (k == null)
            return false;

        return allCacheItems.ContainsKey(k);
    }

    public void Clear(params LRUCacheGCLevel[] ignoreGCLevels)
    {
        // Items whose GCLevel is in the list are kept; called with no arguments, it removes every
        // item.
        var ignoreLevels = ignoreGCLevels.ToList();
        List<M> needRemoveCache = new List<M>();
        foreach (var cache in allCacheItems.Values)
        {
            if (!ignoreLevels.Contains(cache.GCLevel))
            {
                needRemoveCache.Add(cache);
            }
        }

        // Items are collected first because Remove changes allCacheItems, and changing a
        // Dictionary while enumerating its Values throws InvalidOperationException.
        foreach (var item in needRemoveCache)
        {
            Remove(item.Key);
        }
        needRemoveCache.Clear();
        needRemoveCache = null;
        NorrovelDebug.InfoBlue(" [LRU] 图片缓存被清空 忽略列表 ： " + string.Join(",", ignoreGCLevels));
    }

    /// <summary>
    /// 缓存统计数据
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        // memorySize is a long, so its MB figure is a whole number, while the float values keep
        // their fractions.
        return "[ LRU ] 最大内存数：" + memorySize / 1024 / 1024 + "MB, 使用：" + EstimatedMemorySize / 1024 / 1024 + "MB, 剩余:" + FreeMemorySize / 1024 / 1024 + "MB, 元素数：" + Count;
    }
}
