/*
 * Base state for walking a buffer's linked list of byte blocks: the buffer, a current node that
 * starts at the list's first block, an operated position, and a lock for subclasses.
 */
using System.Collections.Generic;

namespace HiSocket
{
    internal abstract class ByteBlockOperator
    {
        protected readonly object Locker = new object();

        public ByteBlockOperator(IByteBlockBuffer byteBlockBuffer)
        {
            ByteBlockBuffer = byteBlockBuffer;
            Node = ByteBlockBuffer.LinkedList.First;
        }

        protected IByteBlockBuffer ByteBlockBuffer { get; }

        /// <summary>
        /// 当前操作节点
        /// </summary>
        public LinkedListNode<byte[]> Node { get; set; }

        /// <summary>
        /// 已操作位置
        /// </summary>
        public int Position { get; set; }
        
    }
}
