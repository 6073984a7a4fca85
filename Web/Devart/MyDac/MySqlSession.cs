// A session of the direct MySQL provider: the handshake and login (mysql_native_password), the
// commands and the reading of their results (OK, error, column definitions, rows).
namespace Devart.MyDac
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    public partial class TMySqlSession
    {
        // client capability flags
        public const uint CLIENT_LONG_PASSWORD = 0x1, CLIENT_FOUND_ROWS = 0x2, CLIENT_LONG_FLAG = 0x4,
            CLIENT_CONNECT_WITH_DB = 0x8, CLIENT_COMPRESS = 0x20, CLIENT_PROTOCOL_41 = 0x200,
            CLIENT_TRANSACTIONS = 0x2000, CLIENT_SECURE_CONNECTION = 0x8000,
            CLIENT_MULTI_STATEMENTS = 0x10000, CLIENT_MULTI_RESULTS = 0x20000,
            CLIENT_PS_MULTI_RESULTS = 0x40000, CLIENT_PLUGIN_AUTH = 0x80000;
        /// <summary>
        /// Drives one connection through the MySQL client/server protocol over TMySqlNet, whose
        /// buffer holds the packet just received. Connect parses the greeting, negotiates
        /// capability flags and answers with a scrambled password, following one auth switch
        /// request if the server sends one. Every command goes through WriteCommand, which first
        /// drains any unread result through FreeQuery. ReadQueryResult then sorts the reply into
        /// OK, error, LOAD DATA LOCAL INFILE, or a result header whose column definitions it reads
        /// with a TMySqlResultSet. The status field records whether rows are still on the wire, and
        /// the OK and EOF readers keep the last counts and serverStatus.
        /// </summary>
        public const int SERVER_MORE_RESULTS_EXISTS = 8;

        public TMySqlNet net;
        public int serverStatus;
        /// <summary>
        /// Starts as an empty array, so fields is never null before or between results.
        /// </summary>
        public TMySqlFieldInfo[] fields = new TMySqlFieldInfo[0];
        public int fieldCount;
        public TMySqlStatus status;
        public bool protocol41;
        public long extraInfo;
        public long affectedRows;
        public long insertId;
        public int warningCount;
        public bool SkipPacket;
        public string serverVersion = "";
        public uint threadId;
        public uint serverCaps;
        public uint clientFlags;
        public byte charsetNr = 33;
        public string info = "";
        /// <summary>
        /// The result set still reading rows, if any. FreeQuery drains through it; its ReceiveRow
        /// resets this field when it reaches the end.
        /// </summary>
        internal TMySqlResultSet pendingResult;

        public TMySqlSession()
        {
            net = new TMySqlNet();
        }

        /// <summary>Opens the socket, reads the server greeting and logs in.</summary>
        public void Connect(string host, int port, string user, string password, string database,
            uint flags, int timeoutSec)
        {
            net.Connect(host, port, timeoutSec);
            net.Receive();
            // The server may refuse the connection with an error packet instead of a greeting.
            if (net.PeekByte() == 0xFF)
            {
                net.ReadByte();
                throw ReadError();
            }
            int protocolVersion = net.ReadByte();
            if (protocolVersion != 10)
                throw new EMySqlException(2007, new object[] { protocolVersion }, null);
            serverVersion = Encoding.ASCII.GetString(net.ReadString());
            threadId = (uint)net.ReadInt32();
            // The first 8 bytes of the seed, followed by one filler byte that is skipped.
            byte[] seed1 = net.ReadBytes(8);
            net.ReadByte();
            serverCaps = (uint)net.ReadInt16();
            byte[] seed2 = new byte[0];
            string plugin = "mysql_native_password";
            // A greeting that ends after the capability bits leaves seed2 empty and the plugin at
            // its default.
            if (!net.Eof)
            {
                net.ReadByte(); // server charset
                serverStatus = net.ReadInt16();
                serverCaps |= (uint)net.ReadInt16() << 16;
                int authLen = net.ReadByte();
                net.ReadBytes(10);
                if ((serverCaps & CLIENT_SECURE_CONNECTION) != 0)
                {
                    // Example: authLen 21 reads 13 bytes; its trailing zero is dropped, leaving 12
                    // bytes, so the seed totals 20 bytes.
                    seed2 = net.ReadBytes(Math.Max(13, authLen - 8));
                    if (seed2.Length > 0 && seed2[seed2.Length - 1] == 0)
                        Array.Resize(ref seed2, seed2.Length - 1);
                }
                if ((serverCaps & CLIENT_PLUGIN_AUTH) != 0 && !net.Eof)
                    plugin = Encoding.ASCII.GetString(net.ReadString());
            }
            protocol41 = (serverCaps & CLIENT_PROTOCOL_41) != 0;
            // Only servers with both the 4.1 protocol and secure connection are accepted.
            if (!protocol41 || (serverCaps & CLIENT_SECURE_CONNECTION) == 0)
                throw new EMySqlException(2047);
            byte[] seed = new byte[seed1.Length + seed2.Length];
            Buffer.BlockCopy(seed1, 0, seed, 0, seed1.Length);
            Buffer.BlockCopy(seed2, 0, seed, seed1.Length, seed2.Length);

            // Compression is always removed from the caller's flags, and the flags this code needs
            // are always added.
            clientFlags = (flags & ~CLIENT_COMPRESS) | CLIENT_LONG_PASSWORD | CLIENT_LONG_FLAG | CLIENT_PROTOCOL_41
                | CLIENT_TRANSACTIONS | CLIENT_SECURE_CONNECTION | CLIENT_MULTI_RESULTS | CLIENT_PS_MULTI_RESULTS
                | CLIENT_PLUGIN_AUTH;
            if (!string.IsNullOrEmpty(database))
                clientFlags |= CLIENT_CONNECT_WITH_DB;
            // Bits the server lacks are dropped, except CLIENT_LONG_PASSWORD. Example: with no
            // CLIENT_PLUGIN_AUTH from the server, the plugin name below is not sent.
            clientFlags &= serverCaps | CLIENT_LONG_PASSWORD;

            byte[] pw = Encoding.UTF8.GetBytes(password ?? "");
            // When the greeting names another plugin, an empty answer is sent; the server may then
            // ask for a switch.
            byte[] auth = plugin == "mysql_native_password" ? Scramble(pw, seed) : new byte[0];
            net.NewPacket(false);
            net.WriteInt32((int)clientFlags);
            // This 4-byte field follows the flags in the position the protocol gives the client's
            // maximum packet size.
            net.WriteInt32(0x1000000);
            net.WriteByte(charsetNr);
            // After the charset byte come 23 reserved zero bytes.
            net.Fill(0, 23);
            net.WriteString(Encoding.UTF8.GetBytes(user ?? ""));
            // The answer goes as one length byte followed by its bytes, which fits the 20-byte
            // scramble.
            net.WriteByte((byte)auth.Length);
            net.WriteBytes(auth);
            if ((clientFlags & CLIENT_CONNECT_WITH_DB) != 0)
                net.WriteString(Encoding.UTF8.GetBytes(database));
            if ((clientFlags & CLIENT_PLUGIN_AUTH) != 0)
                net.WriteString(Encoding.ASCII.GetBytes("mysql_native_password"));
            net.Send();

            net.Receive();
            byte first = net.PeekByte();
            // 0xFE right after login is an auth switch request. Only mysql_native_password is
            // followed, and only once.
            if (first == 0xFE)
            {
                // auth switch request: the server names the method and sends a new seed
                net.ReadByte();
                plugin = Encoding.ASCII.GetString(net.ReadString());
                if (plugin != "mysql_native_password")
                    throw new EMySqlException(2059, new object[] { plugin }, null);
                byte[] newSeed = net.ReadRest();
                if (newSeed.Length > 0 && newSeed[newSeed.Length - 1] == 0)
                    Array.Resize(ref newSeed, newSeed.Length - 1);
                net.NewPacket(false);
                net.WriteBytes(Scramble(pw, newSeed));
                net.Send();
                net.Receive();
                first = net.PeekByte();
            }
            if (first == 0xFF)
            {
                net.ReadByte();
                throw ReadError();
            }
            ReadOk();
            status = TMySqlStatus.msReady;
        }

        /// <summary>The mysql_native_password answer: SHA1(pw) xor SHA1(seed + SHA1(SHA1(pw))).</summary>
        public static byte[] Scramble(byte[] password, byte[] seed)
        {
            // An empty password gives an empty answer instead of a hash.
            if (password.Length == 0)
                return new byte[0];
            using (SHA1 sha = SHA1.Create())
            {
                byte[] stage1 = sha.ComputeHash(password);
                byte[] stage2 = sha.ComputeHash(stage1);
                byte[] buf = new byte[seed.Length + stage2.Length];
                Buffer.BlockCopy(seed, 0, buf, 0, seed.Length);
                Buffer.BlockCopy(stage2, 0, buf, seed.Length, stage2.Length);
                // SHA-1 yields 20 bytes, and each byte is xored with the same byte of stage1.
                byte[] r = sha.ComputeHash(buf);
                for (int i = 0; i < r.Length; i++)
                    r[i] ^= stage1[i];
                return r;
            }
        }

        /// <summary>Reads the rest of an error packet (after its 0xFF) into an exception.</summary>
        public EMySqlException ReadError()
        {
            int code = net.ReadInt16();
            string state = null;
            // The SQL state appears only in the 4.1 protocol, as '#' followed by 5 ASCII
            // characters.
            if (protocol41 && !net.Eof && net.PeekByte() == (byte)'#')
            {
                net.ReadByte();
                state = Encoding.ASCII.GetString(net.ReadBytes(5));
            }
            string msg = Encoding.UTF8.GetString(net.ReadRest());
            EMySqlException e = new EMySqlException(code, msg);
            e.SqlState = state;
            return e;
        }

        private void ReadOk()
        {
            // Skips the OK header byte; the two counts are length-encoded, and status and warnings
            // are read only if the packet goes on.
            net.ReadByte();
            affectedRows = net.ReadFieldLength();
            insertId = net.ReadFieldLength();
            if (!net.Eof)
                serverStatus = net.ReadInt16();
            if (!net.Eof)
                warningCount = net.ReadInt16();
            info = net.Eof ? "" : Encoding.UTF8.GetString(net.ReadRest());
        }

        /// <summary>True when the packet in the buffer is an EOF packet (0xFE, short).</summary>
        public bool IsEofPacket()
        {
            // A row may also start with 0xFE, as the 8-byte length prefix, but such a row is at
            // least 9 bytes long; so only a 0xFE packet shorter than 9 bytes counts as EOF.
            return net.Length < 9 && net.Length > 0 && net.Buffer[0] == 0xFE;
        }

        /// <summary>Reads an EOF packet's warning count and status.</summary>
        public void ReadEof()
        {
            net.ReadByte();
            // Pre-4.1 EOF packets are only the marker byte, so warnings and status are read only
            // when 4 more bytes are present.
            if (net.Length >= 5)
            {
                warningCount = net.ReadInt16();
                serverStatus = net.ReadInt16();
            }
        }

        /// <summary>Starts a command packet; a result still being read is skipped first.</summary>
        public void WriteCommand(TServerCommand command)
        {
            // Unread rows of a previous result would otherwise be taken as the reply to this
            // command.
            FreeQuery();
            net.NewPacket(true);
            net.WriteByte((byte)command);
        }

        /// <summary>Sends a command with its argument; unless skipCheck, its result is read.</summary>
        public void SimpleCommand(TServerCommand command, byte[] arg, int length, bool skipCheck)
        {
            WriteCommand(command);
            if (arg != null)
                net.WriteBytes(arg, 0, Math.Min(length, arg.Length));
            net.Send();
            if (!skipCheck)
                ReadQueryResult();
        }

        /// <summary>Reads the answer to a query: an OK, an error, or the columns of a result
        /// whose rows are then read through a TMySqlResultSet.</summary>
        public void ReadQueryResult()
        {
            // Counters are reset first, so a thrown error does not leave the previous command's
            // values behind.
            fieldCount = 0;
            fields = new TMySqlFieldInfo[0];
            affectedRows = 0;
            insertId = 0;
            net.Receive();
            byte first = net.PeekByte();
            if (first == 0xFF)
            {
                net.ReadByte();
                throw ReadError();
            }
            if (first == 0x00)
            {
                ReadOk();
                status = TMySqlStatus.msReady;
                return;
            }
            // The server asks for a local file; an empty packet is sent instead, and the OK or
            // error that follows is read.
            if (first == 0xFB)
            {
                // LOAD DATA LOCAL INFILE: no file is sent; an empty packet ends the transfer
                net.NewPacket(false);
                net.Send();
                net.Receive();
                if (net.PeekByte() == 0xFF)
                {
                    net.ReadByte();
                    throw ReadError();
                }
                ReadOk();
                status = TMySqlStatus.msReady;
                return;
            }
            // A result header: the column count, optionally followed by extra info.
            int count = (int)net.ReadFieldLength();
            extraInfo = net.Eof ? 0 : net.ReadFieldLength();
            // Column definitions arrive as text rows, 7 values each under 4.1 or 5 before it, and
            // end with an EOF packet.
            TMySqlResultSet meta = new TMySqlResultSet(this, null, protocol41 ? 7 : 5, null);
            meta.ReadRows(false);
            fields = meta.ReadFieldsInfo(count);
            fieldCount = count;
            // -1 tells callers the reply is a result with rows, not an update count.
            affectedRows = -1;
            // Must come after ReadRows, because ReceiveRow sets msReady when it reads the
            // definitions' EOF packet.
            status = TMySqlStatus.msUseResult;
        }

        /// <summary>Reads and drops the rows of a result that was not read to its end.</summary>
        public void FreeQuery()
        {
            // Draining happens only while rows are pending and the socket is up; the state is
            // reset either way.
            if (status == TMySqlStatus.msUseResult && net.Connected)
            {
                if (pendingResult != null)
                    pendingResult.Clear();
                else
                    SkipRows();
            }
            status = TMySqlStatus.msReady;
            pendingResult = null;
        }

        internal void SkipRows()
        {
            while (true)
            {
                // Row packets are discarded unparsed, so this works without knowing the columns or
                // the row format.
                net.Receive();
                if (IsEofPacket())
                {
                    ReadEof();
                    break;
                }
                if (net.PeekByte() == 0xFF)
                {
                    net.ReadByte();
                    status = TMySqlStatus.msReady;
                    throw ReadError();
                }
            }
            status = TMySqlStatus.msReady;
        }

        /// <summary>
        /// Valid after the last OK or EOF packet, since only ReadOk and ReadEof update serverStatus
        /// after login.
        /// </summary>
        public bool MoreResults { get { return (serverStatus & SERVER_MORE_RESULTS_EXISTS) != 0; } }

        public void Close()
        {
            if (net.Connected)
            {
                try
                {
                    // Set first, so the session is not left waiting on a result even if sending
                    // the quit fails.
                    status = TMySqlStatus.msReady;
                    net.NewPacket(true);
                    net.WriteByte((byte)TServerCommand.scQuit);
                    net.Send();
                }
                catch (EMySqlException)
                {
                }
                // The socket is closed even when sending the quit raised EMySqlException.
                net.Close();
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
