/*
 * Frames messages with a 17-byte header and passes decoded ones to a listener. A chain hands one
 * RawData by reference from node to node, and each node changes it in HandleSelfMessage before the
 * next node sees it. The encoder writes the header and body into fullData. The decoder reads the
 * same fields back in the same order, and the receive handler set after it chooses a listener
 * callback by MsgType.
 */
using KcpProject;

namespace Game2.NetCore.Handler
{
    public abstract class RawHandleChain : IReceiveRawHandler
    {
        private IReceiveRawHandler _nextReceiveRawChain; //接收下一节点

        public IReceiveRawHandler NextReceiveRawChain //设置下一节点
        {
            set => _nextReceiveRawChain = value;
        }

        /// <summary>
        /// A false from this node stops the chain and is returned as the result, and the last node
        /// returns true. The listener is only passed along, so only a non-chain node such as
        /// RawReceiveHandler acts on it.
        /// </summary>
        public bool HandleMessage(ref RawData rawData, Interface.IRawDataListener listener = null)
        {
            if (!HandleSelfMessage(ref rawData))
            {
                return false;
            }

            if (_nextReceiveRawChain == null)
            {
                return true;
            }

            return _nextReceiveRawChain.HandleMessage(ref rawData, listener);
        }

        protected abstract bool HandleSelfMessage(ref RawData rawData);

        public void Release()
        {
        }
    }

    public class EncodeRawHandler : RawHandleChain
    {
        /// <summary>
        ///     编码其他数据
        /// </summary>
        /// <param name="rawData"></param>
        /// <returns></returns>
        protected override bool HandleSelfMessage(ref RawData rawData)
        {
            // 17 is the header size: the length int, the version byte, then three ints. A 10-byte
            // body gives 27, and that total, header included, is the first value written.
            var dataLength = (rawData.BodyData == null ? 0 : rawData.BodyData.Length) + 17;
            var byteBuffer = ByteBuffer.Allocate(dataLength, false);
            byteBuffer.WriteInt(dataLength);
            byteBuffer.WriteByte(rawData.Ver);
            byteBuffer.WriteInt(rawData.FrameNum);
            byteBuffer.WriteInt(rawData.MsgType);
            // The timestamp slot is always written as zero here.
            byteBuffer.WriteInt(0);
            if (rawData.BodyData != null)
            {
                byteBuffer.WriteBytes(rawData.BodyData);
            }

            rawData.fullData = byteBuffer.ToArray();
            byteBuffer.Clear();
            return true;
        }
    }

    public class DecodeRawHandler : RawHandleChain
    {
        protected override bool HandleSelfMessage(ref RawData rawData)
        {
            if (rawData?.fullData == null)
            {
                return false;
            }

            var byteBuffer = ByteBuffer.Allocate(rawData.fullData, false);
            rawData.TotalLength = byteBuffer.ReadInt();
            rawData.Ver = byteBuffer.ReadByte();
            rawData.FrameNum = byteBuffer.ReadInt();
            rawData.MsgType = byteBuffer.ReadInt();
            rawData.Timestamp = byteBuffer.ReadInt();
            // Whatever lies between the read position after the header and the buffer capacity
            // becomes the body.
            var bodyData = new byte[byteBuffer.Capacity - byteBuffer.ReaderIndex];
            System.Buffer.BlockCopy(byteBuffer.RawBuffer, byteBuffer.ReaderIndex, bodyData, 0, bodyData.Length);
            byteBuffer.Clear();
            rawData.BodyData = bodyData;
            return true;
        }
    }

    public class RawReceiveHandler : IReceiveRawHandler
    {
        /// <summary>
        ///     接收其他数据 Decode
        /// </summary>
        /// <param name="rawData"></param>
        /// <param name="listener"></param>
        public bool HandleMessage(ref RawData rawData, Interface.IRawDataListener listener)
        {
            // Net-broadcast frame updates go to OnFrameByNet and every other type goes to
            // OnStateMessage. A null listener drops the message, but true is still returned.
            if ((int)NewGameNetCode.UPDATE_BY_NET_BROADCAST == rawData.MsgType)
            {
                listener?.OnFrameByNet(rawData);
                return true;
            }

            listener?.OnStateMessage(rawData);
            return true;
        }

        /// <summary>
        ///     资源释放
        /// </summary>
        public void Release()
        {
        }
    }
}
