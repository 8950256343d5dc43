/*
 * Carries one UDP message as header fields (total length, frame number, version, message type,
 * timestamp) plus an optional serialized body. The factory methods set TotalLength to a fixed 9
 * plus the body length, and two properties classify the message type.
 */
using Game2.Common;

namespace Game2.NetCore
{
    public class RawData
    {
        public int TotalLength;
        public int FrameNum;
        public byte Ver;
        public int MsgType;    
        public int Timestamp;
        public byte[] BodyData;
        public byte[] fullData;

        public RawData()
        {
            
        }
        
        public RawData(byte[] data)
        {
            BodyData = data;
        }
        
        public RawData(int totalLength, int frameNum, byte ver, int msgType, byte[] data)
        {
            TotalLength = totalLength;
            FrameNum = frameNum;
            Ver = ver;
            MsgType = msgType;
            BodyData = data;
        }
        
        public bool IsFrameData
        {
            get { return MsgType == (int)NewGameNetCode.UPDATE_BY_NET_BROADCAST || MsgType == (int)NewGameNetCode.UPDATE_BY_NET_REQUEST; } 
        }
        
        public bool IsPong
        {
            get { return MsgType == (int)NewGameNetCode.PONG; } 
        }

        public static RawData Create(int frameNum, byte ver, int msgType, byte[] data)
        {
            // A null body counts as zero bytes, so a 20-byte body gives a TotalLength of 29.
            int length = data?.Length ?? 0;
            return new RawData(9 + length, frameNum, ver, msgType, data);
        }
        
        /// <summary>
        /// A ping has no body and frame number 0, so its TotalLength is exactly 9.
        /// </summary>
        public static RawData CreatePing(byte ver)
        {
            return new RawData(9, 0, ver, (int)NewGameNetCode.PING, null);
        }
    }
}
