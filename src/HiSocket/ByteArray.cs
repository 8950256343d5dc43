/*
 * Keeps a growable byte queue behind one lock: Write appends at the tail, Insert splices at any
 * index, and Read takes bytes from the head and removes them, so reads come back in first-in
 * order. Every member locks the same object, so a Read's length check, copy and removal happen as
 * one step.
 */
using System.Collections.Generic;

namespace HiSocket
{
    /// <summary>
    /// 有长度的数组
    /// </summary>
    public class ByteArray : IByteArray
    {
        private readonly List<byte> bytes = new List<byte>();

        private readonly object locker = new object();

        /// <summary>
        /// 数组长度
        /// </summary>
        public int Length
        {
            get
            {
                lock (locker)
                {
                    return bytes.Count;
                }
            }
        }

        /// <summary>
        /// 从头部开始读取并删除
        /// </summary>
        /// <param name="length">长度</param>
        public byte[] Read(int length)
        {
            lock (locker)
            {
                // Length takes the same lock again; C# locks are re-entrant, so this does not
                // block. Asking for more bytes than are held throws and leaves the buffer
                // unchanged.
                if (length > Length)
                {
                    throw new System.Exception("length error: don't have so many bytes to read");
                }

                var readBytes = bytes.GetRange(0, length);
                bytes.RemoveRange(0, length);

                return readBytes.ToArray();
            }
        }

        /// <summary>
        /// 压入字节
        /// </summary>
        /// <param name="bytes">字节数组</param>
        public void Write(byte[] bytes)
        {
            lock (locker)
            {
                this.bytes.InsertRange(this.bytes.Count, bytes);
            }
        }

        /// <summary>
        /// 将字节数组插入到指定位置，插入后原来位置及其之后数据依次后移
        /// </summary>
        /// <param name="index">位置</param>
        /// <param name="bytes">要插入的字节数组</param>
        public void Insert(int index, byte[] bytes)
        {
            lock (locker)
            {
                this.bytes.InsertRange(index, bytes);
            }
        }
    }
}
