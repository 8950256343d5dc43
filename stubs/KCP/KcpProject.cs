// Stand-in for KcpProject (the KCP C# port: UDPSession, ByteBuffer): written from the callers in src/Game2/NetCore.
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;

namespace KcpProject
{
    /// <summary>
    /// UDP session. Each Send goes out as one datagram and each datagram received is one message
    /// (on loopback that is reliable enough; the peer is the server stand-in).
    /// </summary>
    public class UDPSession
    {
        private Socket socket;
        private readonly ConcurrentQueue<byte[]> received = new ConcurrentQueue<byte[]>();
        private readonly byte[] buffer = new byte[65536];

        public void Connect(string host, int port)
        {
            var address = IPAddress.TryParse(host, out var ip) ? ip : Dns.GetHostAddresses(host)[0];
            socket = new Socket(address.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            socket.Connect(new IPEndPoint(address, port));
        }

        /// <summary>Sends length bytes from index; returns the count sent, or -1 when closed.</summary>
        public int Send(byte[] data, int index, int length)
        {
            if (socket == null)
            {
                return -1;
            }
            return socket.Send(data, index, length, SocketFlags.None);
        }

        /// <summary>Moves every datagram waiting on the socket into the message queue.</summary>
        public void Update()
        {
            if (socket == null)
            {
                return;
            }
            try
            {
                while (socket.Available > 0)
                {
                    int n = socket.Receive(buffer);
                    var message = new byte[n];
                    Buffer.BlockCopy(buffer, 0, message, 0, n);
                    received.Enqueue(message);
                }
            }
            catch (SocketException)
            {
                // ICMP port unreachable and the like: the ping timeout of the caller reports it.
            }
        }

        /// <summary>Bytes waiting to be handled: 0 when none, -1 when the session is closed.</summary>
        public int Recv2()
        {
            if (socket == null)
            {
                return -1;
            }
            Update();
            int total = 0;
            foreach (var m in received)
            {
                total += m.Length;
            }
            return total;
        }

        /// <summary>Copies the next whole message into data at index; returns its length, 0 when none is left.</summary>
        public int HandleBuffer(byte[] data, int index, int length)
        {
            if (!received.TryPeek(out var message) || message.Length > length)
            {
                return 0;
            }
            received.TryDequeue(out message);
            Buffer.BlockCopy(message, 0, data, index, message.Length);
            return message.Length;
        }

        public void Close()
        {
            socket?.Close();
            socket = null;
        }
    }

    /// <summary>Byte buffer with big-endian ints (network order).</summary>
    public class ByteBuffer
    {
        private byte[] buf;
        private int writerIndex;

        private ByteBuffer(byte[] bytes, int written)
        {
            buf = bytes;
            writerIndex = written;
        }

        public static ByteBuffer Allocate(int capacity, bool fromPool)
        {
            return new ByteBuffer(new byte[capacity], 0);
        }

        public static ByteBuffer Allocate(byte[] bytes, bool fromPool)
        {
            return new ByteBuffer(bytes, bytes.Length);
        }

        public int Capacity { get { return buf.Length; } }

        public int ReaderIndex { get; private set; }

        public byte[] RawBuffer { get { return buf; } }

        private void Ensure(int n)
        {
            if (writerIndex + n > buf.Length)
            {
                Array.Resize(ref buf, Math.Max(buf.Length * 2, writerIndex + n));
            }
        }

        public void WriteByte(byte value)
        {
            Ensure(1);
            buf[writerIndex++] = value;
        }

        public void WriteInt(int value)
        {
            Ensure(4);
            buf[writerIndex++] = (byte)(value >> 24);
            buf[writerIndex++] = (byte)(value >> 16);
            buf[writerIndex++] = (byte)(value >> 8);
            buf[writerIndex++] = (byte)value;
        }

        public void WriteBytes(byte[] bytes)
        {
            Ensure(bytes.Length);
            Buffer.BlockCopy(bytes, 0, buf, writerIndex, bytes.Length);
            writerIndex += bytes.Length;
        }

        public byte ReadByte()
        {
            return buf[ReaderIndex++];
        }

        public int ReadInt()
        {
            int v = (buf[ReaderIndex] << 24) | (buf[ReaderIndex + 1] << 16) | (buf[ReaderIndex + 2] << 8) | buf[ReaderIndex + 3];
            ReaderIndex += 4;
            return v;
        }

        /// <summary>The written bytes.</summary>
        public byte[] ToArray()
        {
            var r = new byte[writerIndex];
            Buffer.BlockCopy(buf, 0, r, 0, writerIndex);
            return r;
        }

        public void Clear()
        {
            ReaderIndex = 0;
            writerIndex = 0;
        }
    }
}
