/*
 * Queues raw network messages and sends them over a KCP UDP session, one at a time from the head
 * of a concurrent queue. HandlePingMessage queues a ping once more than five seconds have passed
 * since the last one. HandleMessage drains the queue and keeps each message queued until a send
 * reports bytes written. Release discards anything unsent.
 */
using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace Game2.NetCore.Handler
{
    public sealed class RawSendHandler
    {
        private readonly ConcurrentQueue<RawData> _inputQueue = new ConcurrentQueue<RawData>();
        private KcpProject.UDPSession _udpSession;
        /// <summary>
        /// Holds the time of construction or of the last queued ping, in milliseconds; AddMsg does
        /// not update it.
        /// </summary>
        private long _lastTime;

        public RawSendHandler(KcpProject.UDPSession udpSession)
        {
            _lastTime = GetMillisecond();
            this._udpSession = udpSession;
        }

        public const long MaxTimeInterval = 5000;

        /// <summary>
        /// Return LastTime
        /// </summary>
        public long HandlePingMessage(RawHandleChain encodeRaw)
        {
            long cur = GetMillisecond();
            if (cur - _lastTime > MaxTimeInterval)
            {
                NorrovelDebug.InfoWhite("I'm Ping !!!");

                var ping = RawData.CreatePing(0);
                // When an encode chain is given, the ping passes through it before queuing; with
                // null it is queued as created.
                encodeRaw?.HandleMessage(ref ping, null);

                _inputQueue.Enqueue(ping);
                _lastTime = cur;
                return cur;
            }
            return -1;
        }

        public int HandleMessage()
        {
            while (!_inputQueue.IsEmpty)
            {
                // Peeks rather than dequeues, so a message that fails to send stays at the head
                // for the next call.
                if (!_inputQueue.TryPeek(out RawData rawData) || rawData == null)
                {
                    Debug.Log("Miss FrameMsg.");
                    continue;
                }

                int sentBytes = -1;
                try
                {
                    sentBytes = _udpSession.Send(rawData.fullData, 0, rawData.fullData.Length);
                }
                catch (System.Net.Sockets.SocketException)
                {
                    sentBytes = -1;
                }

                // Returns -1 on a send error or SocketException and 1 when Send took nothing, and
                // in both cases the message stays queued; 200 means the queue was emptied.
                if (sentBytes < 0)
                {
                    Debug.Log("Write message failed.");
                    return -1;
                }

                if (sentBytes == 0)
                {
                    Debug.Log("发送消息过多，等待发送中...");
                    return 1;
                }

                // The message is removed only after a positive send count, and the dequeue is
                // retried until it succeeds.
                while (!_inputQueue.TryDequeue(out RawData _)) { }
            }

            return 200;
        }

        public void Release()
        {
            while (!_inputQueue.IsEmpty)
            {
                _inputQueue.TryDequeue(out _);
            }
        }

        public void AddMsg(RawData rawData)
        {
            _inputQueue.Enqueue(rawData);
        }

        public static long GetMillisecond()
        {
            var time = DateTime.Now;
            time = time.ToUniversalTime();
            // A tick is 100 ns, so subtracting the Unix epoch's tick count and dividing by 10000
            // gives UTC milliseconds since that epoch.
            return (time.Ticks - 621355968000000000) / 10000;
        }
    }
}
