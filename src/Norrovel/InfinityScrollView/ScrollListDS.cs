/*
 * A growable array list with index-checked access: elements live in Data from 0 to Count - 1, and
 * the array doubles when Add or Insert finds it full. Insert and RemoveAt shift the tail with
 * Array.Copy, so inserting at the front moves every element.
 */
namespace Norrovel.InfinityScrollView {
    using System;

    public class ScrollListDS<T> {
        //默认容量
        private const int DEFAULTCAPACITY = 8;

        public T[] Data {
            get;
            private set;
        }

        public int Capacity {
            get {
                return Data.Length;
            }
            // Reallocates to the new size and copies the first Count elements; a size below Count
            // throws, and the current size changes nothing.
            set {

                //如果赋予的值与容量相等，结束。
                if (value == Capacity)
                    return;

                //如果赋予的值小于列表的以有长度
                if (value < Count) {
                    throw new ArgumentOutOfRangeException("容量太小，请正确设置 ：" + value);
                }
                //创建一个新的数组
                T[] newData = new T[value];

                //拷贝
                Array.Copy(Data, 0, newData, 0, Count);

                Data = newData;
            }
        }

        public int Count {
            get;
            private set;
        }

        //构造函数

        public ScrollListDS() : this(DEFAULTCAPACITY) {

        }
        public ScrollListDS(int capacity) {
            Data = new T[capacity];

            Count = 0;
        }
        /// <summary>
        /// Only 0 to Count - 1 is accepted, not the whole array, so slots past Count cannot be read
        /// even if they still hold earlier values.
        /// </summary>
        public T this[int arg] {
            get {
                if (arg > Count - 1 || arg < 0)
                    throw new ArgumentOutOfRangeException("索引越界 : " + arg);

                return Data[arg];
            }
            set {
                if (arg > Count - 1 || arg < 0)
                    throw new ArgumentOutOfRangeException("索引越界 : " + arg);

                Data[arg] = value;
            }
        }

        //往列表添加数据
        public void Add(T item) {

            //如果列表的长度等于容量
            if (Count == Capacity) {
                //容量翻倍
                Capacity *= 2;
            }

            //直接赋予数组元素
            Data[Count] = item;

            //更新列表长度
            Count++;
        }

        public void AddStart(T item) {
            Insert(item, 0);
        }

        public void Add(T[] items) {
            for (int i = 0; i < items.Length; ++i) {
                Add(items[i]);
            }
        }
        /// <summary>
        /// Both go through the indexer, so on an empty list they throw.
        /// </summary>
        public T First { get { return this[0]; } }
        public T Last { get { return this[Count - 1]; } }

        public void Insert(T item, int index) {
            if (index < 0 || index > Count)
                throw new ArgumentOutOfRangeException("索引越界 : " + index);

            if (Count == Capacity)
                Capacity *= 2;

            // Moves elements from index on up by one; Array.Copy handles the overlap. With [a, b,
            // c], inserting x at 0 gives [x, a, b, c].
            Array.Copy(Data, index, Data, index + 1, Count - index);

            Data[index] = item;

            Count++;
        }

        /// <summary>
        /// Uses Equals for the first match; an item not in the list gives -1, which RemoveAt
        /// rejects with an exception.
        /// </summary>
        public void Remove(T item) {
            RemoveAt(GetIndex(item));
        }

        public int GetIndex(T item) {
            int index = -1;

            for (int i = 0; i < Count; ++i) {
                if (Data[i].Equals(item)) {
                    index = i;
                    break;
                }
            }

            return index;
        }

        public T RemoveAt(int index) {
            if (index < 0 || index >= Count)
                throw new ArgumentOutOfRangeException("索引越界 : " + index);

            //1 取出要删除的元素
            T removeItem = this[index];

            //2 拷贝
            Array.Copy(Data, index + 1, Data, index, Count - index - 1);

            //3 让列表的长度减1
            Count--;

            return removeItem;
        }

        /// <summary>
        /// Only resets Count; the array and its capacity are kept for reuse.
        /// </summary>
        public void Clear() {
            Count = 0;
        }
    }
}
