// The MySQL network layer of the direct provider: the TCP stream, the packet framing (3-byte length,
// 1-byte sequence number) and the little-endian reading and writing of the protocol's values.
namespace Devart.MyDac
{
    using System;
    using System.IO;
    using System.Net.Sockets;

    public partial class TMySqlNet
    {
        /// <summary>
        /// Largest payload one frame can carry, the maximum of the 3-byte length field. Send and
        /// Receive split and join payloads at this size, and a frame of exactly this length means
        /// another frame follows.
        /// </summary>
        private const int MaxPacket = 0xFFFFFF;

        private Socket FSocket;
        /// <summary>
        /// All reads and writes go through this stream, and its being null is what marks the
        /// connection as closed.
        /// </summary>
        private Stream FStream;
        /// <summary>
        /// One buffer serves both directions: writes build the outgoing payload from index 0, and
        /// Receive or Load overwrite it with an incoming one. A packet still being built is
        /// therefore lost if Receive runs before Send. The buffer only grows or is replaced by a
        /// larger one.
        /// </summary>
        private byte[] FBuffer = new byte[256];
        private int FPosition;
        /// <summary>
        /// While writing, this is the furthest position written, so moving Position back to patch a
        /// field does not shorten the packet. While reading, it is the payload size.
        /// </summary>
        private int FLength;
        /// <summary>
        /// Number for the next frame to send. Send adds one per frame, and Receive sets it to one
        /// past the last received frame, so a reply continues the exchange. Being a byte, it wraps
        /// from 255 to 0.
        /// </summary>
        private byte FSeq;
        private int FTimeout;

        public TMySqlNet()
        {
        }

        /// <summary>Wraps an already open stream (used when the stream is not a socket).</summary>
        public TMySqlNet(Stream stream)
        {
            FStream = stream;
        }

        /// <summary>
        /// Opens an IPv4 TCP socket, waits for the connection, and wraps the socket in a
        /// NetworkStream that owns it.
        /// </summary>
        public void Connect(string host, int port, int timeoutSec)
        {
            FSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // Disables Nagle's algorithm, so small command packets are sent at once instead of
            // being held back for coalescing.
            FSocket.NoDelay = true;
            IAsyncResult ar = FSocket.BeginConnect(host, port, null, null);
            // A timeout of zero or less falls back to 15 seconds. For example, timeoutSec 5 waits
            // 5000 ms.
            if (!ar.AsyncWaitHandle.WaitOne(timeoutSec > 0 ? timeoutSec * 1000 : 15000))
            {
                FSocket.Close();
                throw new EMySqlException(2003, new object[] { host, port }, null);
            }
            try
            {
                // EndConnect rethrows any failure of the connection attempt. Such a failure is
                // reported exactly like a timeout, with host and port.
                FSocket.EndConnect(ar);
            }
            catch (SocketException)
            {
                FSocket.Close();
                throw new EMySqlException(2003, new object[] { host, port }, null);
            }
            // Passing true makes the stream own the socket, so closing the stream also closes the
            // socket.
            FStream = new NetworkStream(FSocket, true);
        }

        /// <summary>Read and write timeout in seconds; 0 waits without limit.</summary>
        public int Timeout
        {
            get { return FTimeout; }
            set
            {
                // The value is kept even without a socket so the getter returns it. It reaches the
                // socket only when set after Connect, because Connect does not apply it. For
                // example, 30 becomes 30000 ms.
                FTimeout = value;
                if (FSocket != null)
                {
                    FSocket.ReceiveTimeout = value * 1000;
                    FSocket.SendTimeout = value * 1000;
                }
            }
        }

        public bool Connected { get { return FStream != null; } }

        public void Close()
        {
            if (FStream != null)
            {
                // Close errors are swallowed because Close also runs on a broken connection, just
                // before Send or ReadFully throw.
                try { FStream.Close(); } catch (IOException) { } catch (SocketException) { }
                FStream = null;
            }
            // The socket is not closed separately here, because the NetworkStream made by Connect
            // owns it.
            FSocket = null;
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Callers must fetch the array again after any write, Receive or Load, since growing
        /// replaces it.
        /// </summary>
        public byte[] Buffer { get { return FBuffer; } }
        public int Position { get { return FPosition; } set { FPosition = value; } }
        public int Length { get { return FLength; } }
        public byte Sequence { get { return FSeq; } set { FSeq = value; } }

        // ---- writing: the payload is built from Buffer[0]; Send frames it ----

        /// <summary>Starts a new outgoing packet; a command starts a new exchange (sequence 0).</summary>
        public void NewPacket(bool resetSequence)
        {
            // Commands restart the numbering at 0, while replies inside an exchange keep the
            // current number.
            if (resetSequence)
                FSeq = 0;
            FPosition = 0;
            FLength = 0;
        }

        private void Grow(int count)
        {
            // Capacity at least doubles. For example, with 256 bytes, position 250 and count 10,
            // the new size is max(512, 260) = 512.
            if (FPosition + count > FBuffer.Length)
                Array.Resize(ref FBuffer, Math.Max(FBuffer.Length * 2, FPosition + count));
        }

        private void Advance(int count)
        {
            FPosition += count;
            // For example, after writing 10 bytes, setting Position to 2 and writing an Int16,
            // Length stays 10.
            if (FPosition > FLength)
                FLength = FPosition;
        }

        public void WriteByte(byte value)
        {
            Grow(1);
            FBuffer[FPosition] = value;
            Advance(1);
        }

        public void WriteBool(bool value)
        {
            WriteByte((byte)(value ? 1 : 0));
        }

        public void WriteInt16(int value)
        {
            Grow(2);
            // Little-endian: low byte first. Bits above the written width are dropped.
            FBuffer[FPosition] = (byte)value;
            FBuffer[FPosition + 1] = (byte)(value >> 8);
            Advance(2);
        }

        public void WriteInt24(int value)
        {
            Grow(3);
            // For example, 0x123456 is stored as 56 34 12.
            FBuffer[FPosition] = (byte)value;
            FBuffer[FPosition + 1] = (byte)(value >> 8);
            FBuffer[FPosition + 2] = (byte)(value >> 16);
            Advance(3);
        }

        public void WriteInt32(int value)
        {
            Grow(4);
            for (int i = 0; i < 4; i++)
                FBuffer[FPosition + i] = (byte)(value >> (8 * i));
            Advance(4);
        }

        public void WriteInt64(long value)
        {
            Grow(8);
            for (int i = 0; i < 8; i++)
                FBuffer[FPosition + i] = (byte)(value >> (8 * i));
            Advance(8);
        }

        public void WriteBytes(byte[] value, int offset, int count)
        {
            Grow(count);
            System.Buffer.BlockCopy(value, offset, FBuffer, FPosition, count);
            Advance(count);
        }

        public void WriteBytes(byte[] value)
        {
            // A null array writes nothing. WriteString then emits only the terminator, and
            // WriteFieldBytes only a zero length.
            if (value != null)
                WriteBytes(value, 0, value.Length);
        }

        /// <summary>Writes the bytes followed by a terminating zero.</summary>
        public void WriteString(byte[] value)
        {
            WriteBytes(value);
            WriteByte(0);
        }

        /// <summary>Writes a length-encoded integer: 1, 3, 4 or 9 bytes depending on the value.</summary>
        public void WriteFieldLength(long value)
        {
            // Values 251 and up need a prefix because those first bytes are markers. For example,
            // 300 becomes FC 2C 01, and 70000 becomes FD 70 11 01.
            if (value < 251)
                WriteByte((byte)value);
            else if (value < 0x10000)
            {
                WriteByte(0xFC);
                WriteInt16((int)value);
            }
            else if (value < 0x1000000)
            {
                WriteByte(0xFD);
                WriteInt24((int)value);
            }
            else
            {
                // The largest form takes 9 bytes: the marker plus 8 value bytes.
                WriteByte(0xFE);
                WriteInt64(value);
            }
        }

        /// <summary>Writes the length of the bytes, then the bytes.</summary>
        public void WriteFieldBytes(byte[] value)
        {
            WriteFieldLength(value == null ? 0 : value.Length);
            WriteBytes(value);
        }

        /// <summary>Writes count copies of value at the current position.</summary>
        public void Fill(byte value, int count)
        {
            // Extends Length like the other writes, so the filled bytes are part of the packet
            // Send frames.
            Grow(count);
            for (int i = 0; i < count; i++)
                FBuffer[FPosition + i] = value;
            Advance(count);
        }

        /// <summary>Sends the packet built since NewPacket, split into 16 MB frames where needed.</summary>
        public void Send()
        {
            CheckOpen();
            int offset = 0;
            int left = FLength;
            byte[] header = new byte[4];
            try
            {
                while (true)
                {
                    // A payload of MaxPacket+10 bytes goes out as a full frame followed by a
                    // 10-byte frame. A payload of exactly MaxPacket is followed by an empty frame,
                    // since only a short frame ends the loop. An empty payload sends one header
                    // with length 0.
                    int chunk = Math.Min(left, MaxPacket);
                    header[0] = (byte)chunk;
                    header[1] = (byte)(chunk >> 8);
                    header[2] = (byte)(chunk >> 16);
                    header[3] = FSeq++;
                    FStream.Write(header, 0, 4);
                    FStream.Write(FBuffer, offset, chunk);
                    offset += chunk;
                    left -= chunk;
                    if (chunk < MaxPacket)
                        break;
                }
                FStream.Flush();
            }
            catch (IOException e)
            {
                // After an I/O failure the connection is closed before throwing, so Connected
                // reads false afterwards.
                Close();
                throw new EMySqlException(2013, e.Message);
            }
            // Clears the packet after a successful send but keeps the sequence, so the next packet
            // continues the exchange.
            FPosition = 0;
            FLength = 0;
        }

        // ---- reading: Receive loads one packet's payload into Buffer[0..Length) ----

        private void CheckOpen()
        {
            // Reached before Connect or after Close, including a Close caused by an earlier I/O
            // failure.
            if (FStream == null)
                throw new EMySqlException(2006);
        }

        private void ReadFully(byte[] buf, int offset, int count)
        {
            while (count > 0)
            {
                int n;
                try
                {
                    // Stream.Read may return fewer bytes than asked, so the loop repeats until
                    // count is filled.
                    n = FStream.Read(buf, offset, count);
                }
                catch (IOException e)
                {
                    Close();
                    throw new EMySqlException(2013, e.Message);
                }
                // A read of 0 bytes means the peer closed the stream. The connection is closed
                // before the exception is thrown.
                if (n <= 0)
                {
                    Close();
                    throw new EMySqlException(2013);
                }
                offset += n;
                count -= n;
            }
        }

        /// <summary>Reads the next packet (joining 16 MB frames) and returns its length.</summary>
        public int Receive()
        {
            CheckOpen();
            byte[] header = new byte[4];
            // Resets the cursor so joined frames collect from index 0, replacing any unsent
            // outgoing packet.
            FLength = 0;
            FPosition = 0;
            int chunk;
            do
            {
                ReadFully(header, 0, 4);
                // Reads the 3-byte little-endian frame length, for example bytes 05 00 00 give 5.
                chunk = header[0] | (header[1] << 8) | (header[2] << 16);
                // When frames are joined, the last frame's number determines what the next sent
                // frame uses.
                FSeq = (byte)(header[3] + 1);
                // Grows only to the exact size needed, not doubling as writes do.
                if (FLength + chunk > FBuffer.Length)
                    Array.Resize(ref FBuffer, FLength + chunk);
                ReadFully(FBuffer, FLength, chunk);
                FLength += chunk;
            } while (chunk == MaxPacket);
            return FLength;
        }

        /// <summary>Loads a payload from bytes already in hand (a packet read earlier).</summary>
        public void Load(byte[] payload)
        {
            // The buffer is replaced only when too small. Older bytes beyond the new Length remain
            // but are unreachable through the reads.
            if (payload.Length > FBuffer.Length)
                FBuffer = new byte[payload.Length];
            System.Buffer.BlockCopy(payload, 0, FBuffer, 0, payload.Length);
            FLength = payload.Length;
            FPosition = 0;
        }

        private void Need(int count)
        {
            // Checks against Length, not capacity, so reads never reach stale bytes past the
            // payload. The position does not move when this throws.
            if (FPosition + count > FLength)
                throw new EMySqlException(2027);
        }

        /// <summary>
        /// Also true at once for an empty packet.
        /// </summary>
        public bool Eof { get { return FPosition >= FLength; } }

        public byte PeekByte()
        {
            // Lets a caller inspect a marker byte before choosing how to parse the rest.
            Need(1);
            return FBuffer[FPosition];
        }

        public byte ReadByte()
        {
            Need(1);
            return FBuffer[FPosition++];
        }

        public int ReadInt16()
        {
            Need(2);
            // Bytes are combined as unsigned values, so the result ranges from 0 to 65535 and is
            // never negative.
            int r = FBuffer[FPosition] | (FBuffer[FPosition + 1] << 8);
            FPosition += 2;
            return r;
        }

        public int ReadInt24()
        {
            Need(3);
            int r = FBuffer[FPosition] | (FBuffer[FPosition + 1] << 8) | (FBuffer[FPosition + 2] << 16);
            FPosition += 3;
            return r;
        }

        public int ReadInt32()
        {
            Need(4);
            int r = BitConverter.ToInt32(FBuffer, FPosition);
            FPosition += 4;
            return r;
        }

        public long ReadInt64()
        {
            Need(8);
            long r = BitConverter.ToInt64(FBuffer, FPosition);
            FPosition += 8;
            return r;
        }

        /// <summary>Reads a length-encoded integer; 0xFB (a NULL column) gives -1.</summary>
        public long ReadFieldLength()
        {
            byte b = ReadByte();
            switch (b)
            {
                // Returning -1 keeps NULL distinct from a zero length, and ReadFieldBytes relies
                // on that.
                case 0xFB: return -1;
                case 0xFC: return ReadInt16();
                case 0xFD: return ReadInt24();
                case 0xFE: return ReadInt64();
                // A first byte below 251 is the value itself.
                default: return b;
            }
        }

        public byte[] ReadBytes(int count)
        {
            Need(count);
            // Returns a copy, so the result stays valid after the next Receive reuses the buffer.
            byte[] r = new byte[count];
            System.Buffer.BlockCopy(FBuffer, FPosition, r, 0, count);
            FPosition += count;
            return r;
        }

        /// <summary>Reads up to the terminating zero (or to the end of the packet).</summary>
        public byte[] ReadString()
        {
            int start = FPosition;
            // For example, with bytes 'a', 'b', 0, 'c' this returns two bytes and leaves the
            // position on 'c'. Without a zero byte, the rest of the packet is taken.
            while (FPosition < FLength && FBuffer[FPosition] != 0)
                FPosition++;
            byte[] r = new byte[FPosition - start];
            System.Buffer.BlockCopy(FBuffer, start, r, 0, r.Length);
            // Steps past the terminator only when one was found. The terminator is never part of
            // the result.
            if (FPosition < FLength)
                FPosition++;
            return r;
        }

        /// <summary>Reads a length-encoded string; null for a NULL column.</summary>
        public byte[] ReadFieldBytes()
        {
            long len = ReadFieldLength();
            if (len < 0)
                return null;
            // The length is checked by Need against the payload, so a length running past the
            // packet throws instead of reading beyond it.
            return ReadBytes((int)len);
        }

        public byte[] ReadRest()
        {
            // Takes everything left in the payload, giving an empty array when the packet is
            // already consumed.
            return ReadBytes(FLength - FPosition);
        }
    }
}
