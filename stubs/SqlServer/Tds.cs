// Stand-in for Microsoft SQL Server: the server's side of TDS 7.4 as System.Data.SqlClient speaks it
// (pre-login without encryption, login, SQL batches, RPC with parameters, transaction requests, attention).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>One client connection: reads its messages, hands them to a session, writes the answers.</summary>
    public sealed class TdsConnection
    {
        const byte SqlBatch = 1, Rpc = 3, Attention = 6, TransactionManager = 14, Login7 = 16, PreLogin = 18;
        readonly Stream stream;
        readonly Server server;
        int packetSize = 4096;
        Session session;

        public TdsConnection(Server server, TcpClient client)
        {
            this.server = server;
            client.NoDelay = true;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                while (ReadMessage(out byte type, out byte status, out byte[] data))
                {
                    if ((status & 0x08) != 0 && session != null) session.Reset();
                    var output = new Output();
                    switch (type)
                    {
                        case PreLogin: WritePreLogin(output); break;
                        case Login7: Login(data, output); break;
                        case SqlBatch:
                        {
                            int start = SkipHeaders(data);
                            string sql = Encoding.Unicode.GetString(data, start, data.Length - start);
                            session.ExecuteBatch(sql, output);
                            break;
                        }
                        case Rpc: ReadRpc(data, output); break;
                        case TransactionManager: ReadTransaction(data, output); break;
                        case Attention: output.Done(Output.DoneToken, Output.DoneAttention, 0, 0); break;
                        default:
                            output.Error(0, 1, 20, "The stand-in does not take TDS messages of type " + type + ".", server.Name, "", 0);
                            output.Done(Output.DoneToken, Output.DoneError, 0, 0);
                            break;
                    }
                    WriteMessage(4, output.ToArray());
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (Exception e) { Log.Write("connection ended: " + e); }
            finally
            {
                session?.Close();
                stream.Dispose();
            }
        }

        bool ReadMessage(out byte type, out byte status, out byte[] data)
        {
            var all = new MemoryStream();
            type = 0; status = 0; data = null;
            var header = new byte[8];
            while (true)
            {
                if (!ReadExactly(header, 8)) return false;
                type = header[0]; status = header[1];
                int length = header[2] << 8 | header[3];
                var body = new byte[length - 8];
                if (!ReadExactly(body, body.Length)) return false;
                all.Write(body, 0, body.Length);
                if ((status & 0x01) != 0) break;
            }
            data = all.ToArray();
            return true;
        }

        bool ReadExactly(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        void WriteMessage(byte type, byte[] data)
        {
            int max = packetSize - 8, offset = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(max, data.Length - offset);
                var packet = new byte[n + 8];
                packet[0] = type;
                packet[1] = (byte)(offset + n >= data.Length ? 1 : 0);
                packet[2] = (byte)((n + 8) >> 8); packet[3] = (byte)(n + 8);
                // Bytes 4 and 5 stay zero, so every packet reports SPID 0, where SQL Server puts
                // the session's process id in the header.
                packet[6] = id++;
                Buffer.BlockCopy(data, offset, packet, 8, n);
                stream.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < data.Length);
            stream.Flush();
        }

        static void WritePreLogin(Output output)
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS (off)
            var options = new List<(byte, byte[])>
            {
                (0, new byte[] { 10, 50, 0x06, 0x40, 0, 0 }),
                (1, new byte[] { 2 }),
                (2, new byte[] { 0 }),
                (3, new byte[] { 0, 0, 0, 0 }),
                (4, new byte[] { 0 }),
            };
            int offset = options.Count * 5 + 1;
            var head = new MemoryStream();
            var body = new MemoryStream();
            foreach (var (token, value) in options)
            {
                head.WriteByte(token);
                head.WriteByte((byte)(offset >> 8)); head.WriteByte((byte)offset);
                head.WriteByte((byte)(value.Length >> 8)); head.WriteByte((byte)value.Length);
                body.Write(value, 0, value.Length);
                offset += value.Length;
            }
            head.WriteByte(0xFF);
            output.Raw(head.ToArray());
            output.Raw(body.ToArray());
        }

        void Login(byte[] d, Output output)
        {
            int requested = BitConverter.ToInt32(d, 8);
            string Field(int at)
            {
                int offset = BitConverter.ToUInt16(d, at), length = BitConverter.ToUInt16(d, at + 2);
                return length == 0 ? "" : Encoding.Unicode.GetString(d, offset, length * 2);
            }
            // Only the SQL login fields are read: the integrated-security flag and its SSPI data
            // are ignored, so such a login reaches CheckLogin with the user name as sent, where
            // SQL Server would run the SSPI handshake.
            string user = Field(40);
            int pwOffset = BitConverter.ToUInt16(d, 44), pwLength = BitConverter.ToUInt16(d, 46);
            var pw = new byte[pwLength * 2];
            for (int i = 0; i < pw.Length; i++)
            {
                byte b = (byte)(d[pwOffset + i] ^ 0xA5);
                pw[i] = (byte)((b << 4 | b >> 4) & 0xFF);
            }
            string password = Encoding.Unicode.GetString(pw);
            string database = Field(68);
            if (!server.CheckLogin(user, password))
            {
                output.Error(18456, 1, 14, "Login failed for user '" + user + "'.", server.Name, "", 1);
                output.Done(Output.DoneToken, Output.DoneError, 0, 0);
                return;
            }
            if (database.Length == 0) database = "master";
            if (!server.HasDatabase(database))
            {
                output.Error(4060, 1, 11, "Cannot open database \"" + database + "\" requested by the login. The login failed.", server.Name, "", 1);
                output.Done(Output.DoneToken, Output.DoneError, 0, 0);
                return;
            }
            if (requested >= 512 && requested <= 32767) packetSize = requested;
            session = new Session(server, database);
            output.EnvChange(1, database, "master");
            // The collation is always this fixed Chinese_PRC_CI_AS value, whatever the database;
            // SQL Server reports the collation of the database being opened.
            output.EnvChangeBytes(7, Output.Collation, new byte[0]);
            output.EnvChange(2, "us_english", "");
            output.EnvChange(4, packetSize.ToString(), "4096");
            // LoginAck always claims TDS 7.4 and a fixed server version, whatever the client asked
            // for; SQL Server acknowledges the TDS version it settles on with the client.
            output.LoginAck(server.Name);
            output.Done(Output.DoneToken, 0, 0, 0);
        }

        static int SkipHeaders(byte[] d)
        {
            if (d.Length < 4) return 0;
            int total = BitConverter.ToInt32(d, 0);
            return total >= 4 && total <= d.Length && total <= 4096 ? total : 0;
        }

        void ReadRpc(byte[] d, Output output)
        {
            var r = new TdsReader(d, SkipHeaders(d));
            while (!r.End)
            {
                int nameLength = r.UShort();
                string name;
                if (nameLength == 0xFFFF)
                {
                    int id = r.UShort();
                    // Only these five procedure ids get names; the cursor procedures and others
                    // that SQL Server also knows by id become "sp_#" plus the id.
                    name = id == 10 ? "sp_executesql" : id == 12 ? "sp_execute" : id == 13 ? "sp_prepexec" : id == 11 ? "sp_prepare" :
                        id == 15 ? "sp_unprepare" : "sp_#" + id;
                }
                else name = r.Chars(nameLength);
                // Flags such as WITH RECOMPILE and no-metadata are read and dropped here; SQL
                // Server acts on them, for example by leaving out column metadata.
                r.UShort(); // option flags
                var parameters = new List<RpcParam>();
                while (!r.End && r.Peek != 0x80 && r.Peek != 0xFF)
                {
                    var p = new RpcParam { Name = r.Chars(r.Byte()) };
                    byte status = r.Byte();
                    p.Output = (status & 1) != 0;
                    p.Default = (status & 2) != 0;
                    r.TypeAndValue(out p.Type, out p.Value);
                    parameters.Add(p);
                }
                session.ExecuteRpc(name, parameters, output);
                if (!r.End) r.Byte();
            }
        }

        void ReadTransaction(byte[] d, Output output)
        {
            var r = new TdsReader(d, SkipHeaders(d));
            int request = r.UShort();
            try
            {
                switch (request)
                {
                    // The isolation level and transaction name that follow a begin request are
                    // never read; SQL Server applies the isolation level and records the name.
                    case 5: session.BeginTransaction(output, true); break;
                    case 7:
                        r.Chars(r.Byte());
                        bool begin = !r.End && (r.Byte() & 1) != 0;
                        session.CommitTransaction(output, true);
                        if (begin) session.BeginTransaction(output, true);
                        break;
                    case 8:
                        r.Chars(r.Byte());
                        bool again = !r.End && (r.Byte() & 1) != 0;
                        session.RollbackTransaction(output, true);
                        if (again) session.BeginTransaction(output, true);
                        break;
                    // A save request is answered with a plain DONE and sets no savepoint, unlike
                    // SQL Server, which creates the named savepoint.
                    case 9: break;
                    // Distributed transaction requests, such as enlisting in or promoting a DTC
                    // transaction, end up here as an error; SQL Server takes them.
                    default: throw new TsqlException(0, "The stand-in does not take transaction requests of type " + request + ".");
                }
                output.Done(Output.DoneToken, 0, 0, 0);
            }
            catch (TsqlException e)
            {
                output.Error(e.Number, e.State, e.Class, e.Message, server.Name, "", 1);
                output.Done(Output.DoneToken, Output.DoneError, 0, 0);
            }
        }
    }

    public sealed class RpcParam
    {
        public string Name;
        public bool Output, Default;
        public TType Type;
        public object Value;
    }

    /// <summary>Reads little-endian TDS fields, the types and values of RPC parameters among them.</summary>
    public sealed class TdsReader
    {
        readonly byte[] d;
        int p;

        public TdsReader(byte[] data, int start) { d = data; p = start; }
        public bool End => p >= d.Length;
        public byte Peek => d[p];
        public byte Byte() => d[p++];
        public int UShort() { int v = BitConverter.ToUInt16(d, p); p += 2; return v; }
        public int Int() { int v = BitConverter.ToInt32(d, p); p += 4; return v; }
        public byte[] Bytes(int n) { var b = new byte[n]; Buffer.BlockCopy(d, p, b, 0, n); p += n; return b; }
        public string Chars(int n) { string s = Encoding.Unicode.GetString(d, p, n * 2); p += n * 2; return s; }

        public void TypeAndValue(out TType type, out object value)
        {
            byte t = Byte();
            switch (t)
            {
                case 0x26: // INTN
                {
                    int max = Byte(), len = Byte();
                    type = max == 1 ? new TType(TKind.TinyInt) : max == 2 ? new TType(TKind.SmallInt) : max == 8 ? TType.BigInt : TType.Int;
                    value = len == 0 ? null : (len == 1 ? d[p] : len == 2 ? BitConverter.ToInt16(d, p) : len == 4 ? BitConverter.ToInt32(d, p) : BitConverter.ToInt64(d, p));
                    p += len;
                    if (value != null) value = Convert.ToInt64(value);
                    return;
                }
                case 0x30: type = new TType(TKind.TinyInt); value = (long)Byte(); return;
                case 0x34: type = new TType(TKind.SmallInt); value = (long)BitConverter.ToInt16(Bytes(2), 0); return;
                case 0x38: type = TType.Int; value = (long)Int(); return;
                case 0x7F: type = TType.BigInt; value = BitConverter.ToInt64(Bytes(8), 0); return;
                case 0x32: type = TType.Bit; value = Byte() != 0 ? 1L : 0L; return;
                case 0x68: // BITN
                {
                    Byte(); int len = Byte();
                    type = TType.Bit;
                    value = len == 0 ? null : (Byte() != 0 ? 1L : 0L);
                    return;
                }
                case 0x6A: case 0x6C: // DECIMALN, NUMERICN
                {
                    Byte(); byte precision = Byte(), scale = Byte();
                    type = new TType(TKind.Decimal, 0, precision, scale);
                    int len = Byte();
                    if (len == 0) { value = null; return; }
                    bool positive = Byte() == 1;
                    var mag = Bytes(len - 1);
                    var ints = new int[4];
                    for (int i = 0; i < (len - 1) / 4 && i < 3; i++) ints[i] = BitConverter.ToInt32(mag, i * 4);
                    // The magnitude goes into a .NET decimal, which holds 96 bits and a scale of
                    // at most 28, while SQL Server's decimal holds up to 38 digits.
                    decimal dec = new decimal(ints[0], ints[1], ints[2], !positive, scale);
                    value = Values.ToStorage(dec);
                    return;
                }
                case 0x6D: // FLTN
                {
                    Byte(); int len = Byte();
                    type = len == 4 ? new TType(TKind.Real) : TType.Float;
                    value = len == 0 ? null : len == 4 ? (double)BitConverter.ToSingle(Bytes(4), 0) : BitConverter.ToDouble(Bytes(8), 0);
                    return;
                }
                case 0x3E: type = TType.Float; value = BitConverter.ToDouble(Bytes(8), 0); return;
                case 0x3B: type = new TType(TKind.Real); value = (double)BitConverter.ToSingle(Bytes(4), 0); return;
                case 0x6E: // MONEYN
                {
                    int max = Byte(), len = Byte();
                    type = max == 4 ? new TType(TKind.SmallMoney) : TType.Money;
                    value = len == 0 ? null : Values.ToStorage(Money(len));
                    return;
                }
                case 0x3C: type = TType.Money; value = Values.ToStorage(Money(8)); return;
                case 0x7A: type = new TType(TKind.SmallMoney); value = Values.ToStorage(Money(4)); return;
                case 0x6F: // DATETIMN
                {
                    int max = Byte(), len = Byte();
                    type = max == 4 ? new TType(TKind.SmallDateTime) : TType.DateTime;
                    value = len == 0 ? null : Values.ToStorage(DateTimeValue(len));
                    return;
                }
                case 0x3D: type = TType.DateTime; value = Values.ToStorage(DateTimeValue(8)); return;
                case 0x3A: type = new TType(TKind.SmallDateTime); value = Values.ToStorage(DateTimeValue(4)); return;
                case 0x28: // DATE
                {
                    int len = Byte();
                    type = new TType(TKind.Date);
                    value = len == 0 ? null : Values.ToStorage(new DateTime(1, 1, 1).AddDays(Days3()));
                    return;
                }
                case 0x29: // TIME
                {
                    int scale = Byte(), len = Byte();
                    // TIME parameters are typed as DateTime on the base date, where SQL Server
                    // keeps them as time.
                    type = TType.DateTime;
                    value = len == 0 ? null : Values.ToStorage(Values.BaseDate.Add(Time(scale, len)));
                    return;
                }
                case 0x2A: case 0x2B: // DATETIME2, DATETIMEOFFSET
                {
                    int scale = Byte(), len = Byte();
                    type = TType.DateTime;
                    if (len == 0) { value = null; return; }
                    int timeLength = len - 3 - (t == 0x2B ? 2 : 0);
                    var time = Time(scale, timeLength);
                    var date = new DateTime(1, 1, 1).AddDays(Days3()).Add(time);
                    // The offset is added to the UTC time the client sent and then dropped,
                    // leaving a plain DateTime; SQL Server keeps datetimeoffset values with their
                    // offset.
                    if (t == 0x2B) date = date.AddMinutes((short)UShort());
                    value = Values.ToStorage(date);
                    return;
                }
                case 0x24: // GUID
                {
                    Byte(); int len = Byte();
                    type = TType.Guid;
                    value = len == 0 ? null : Values.ToStorage(new Guid(Bytes(16)));
                    return;
                }
                case 0xE7: case 0xA7: case 0xAF: case 0xEF: // NVARCHAR, BIGVARCHR, BIGCHAR, NCHAR
                {
                    int max = UShort();
                    var collation = Bytes(5);
                    bool unicode = t == 0xE7 || t == 0xEF;
                    type = new TType(t == 0xE7 ? TKind.NVarChar : t == 0xA7 ? TKind.VarChar : t == 0xAF ? TKind.Char : TKind.NChar,
                        max == 0xFFFF ? -1 : unicode ? max / 2 : max);
                    byte[] bytes = max == 0xFFFF ? Plp() : ShortBytes();
                    value = bytes == null ? null : unicode ? Encoding.Unicode.GetString(bytes) : Encoding.GetEncoding(CodePage(collation)).GetString(bytes);
                    return;
                }
                case 0xA5: case 0xAD: // BIGVARBIN, BIGBINARY
                {
                    int max = UShort();
                    type = new TType(t == 0xA5 ? TKind.VarBinary : TKind.Binary, max == 0xFFFF ? -1 : max);
                    value = max == 0xFFFF ? Plp() : ShortBytes();
                    return;
                }
                case 0x63: case 0x23: case 0x22: // NTEXT, TEXT, IMAGE
                {
                    Int();
                    byte[] collation = t == 0x22 ? null : Bytes(5);
                    type = new TType(t == 0x63 ? TKind.NText : t == 0x23 ? TKind.Text : TKind.Image, -1);
                    int len = Int();
                    if (len == -1) { value = null; return; }
                    var bytes = Bytes(len);
                    value = t == 0x22 ? bytes : t == 0x63 ? Encoding.Unicode.GetString(bytes) : Encoding.GetEncoding(CodePage(collation)).GetString(bytes);
                    return;
                }
                case 0xF1: // XML
                {
                    if (Byte() != 0) { Chars(Byte()); Chars(Byte()); Chars(UShort()); }
                    type = new TType(TKind.Xml, -1);
                    var bytes = Plp();
                    value = bytes == null ? null : Encoding.Unicode.GetString(bytes);
                    return;
                }
                default:
                    // sql_variant, user-defined types and table-valued parameters all end up here,
                    // while SQL Server accepts them as RPC parameters.
                    throw new TsqlException(8016, "The stand-in does not take parameters of TDS type 0x" + t.ToString("X2") + ".");
            }
        }

        static int CodePage(byte[] collation)
        {
            int lcid = collation[0] | collation[1] << 8 | (collation[2] & 0x0F) << 16;
            if (lcid == 0) return 936;
            try { return System.Globalization.CultureInfo.GetCultureInfo(lcid).TextInfo.ANSICodePage; }
            catch { return 936; }
        }

        byte[] ShortBytes()
        {
            int len = UShort();
            return len == 0xFFFF ? null : Bytes(len);
        }

        byte[] Plp()
        {
            ulong total = BitConverter.ToUInt64(d, p); p += 8;
            if (total == ulong.MaxValue) return null;
            var all = new MemoryStream();
            while (true)
            {
                int chunk = Int();
                if (chunk == 0) break;
                all.Write(d, p, chunk); p += chunk;
            }
            return all.ToArray();
        }

        decimal Money(int len)
        {
            if (len == 4) return Int() / 10000m;
            long high = Int(); uint low = (uint)Int();
            return (high << 32 | low) / 10000m;
        }

        DateTime DateTimeValue(int len)
        {
            if (len == 4)
            {
                int days = UShort(), minutes = UShort();
                return Values.BaseDate.AddDays(days).AddMinutes(minutes);
            }
            int day = Int(); uint ticks = (uint)Int();
            return Values.BaseDate.AddDays(day).AddMilliseconds(Math.Round(ticks * 10 / 3.0));
        }

        int Days3() { int v = d[p] | d[p + 1] << 8 | d[p + 2] << 16; p += 3; return v; }

        TimeSpan Time(int scale, int len)
        {
            ulong v = 0;
            for (int i = 0; i < len; i++) v |= (ulong)d[p + i] << (8 * i);
            p += len;
            for (int i = scale; i < 7; i++) v *= 10;
            return TimeSpan.FromTicks((long)v);
        }
    }

    /// <summary>The tokens of one answer, written little-endian as TDS wants them.</summary>
    public sealed class Output
    {
        public const byte DoneToken = 0xFD, DoneProcToken = 0xFE, DoneInProcToken = 0xFF;
        public const int DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        // Chinese_PRC_CI_AS: LCID 0x0804, case, kana and width ignored.
        public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
        readonly MemoryStream m = new MemoryStream();
        public bool HasError;

        public byte[] ToArray() => m.ToArray();
        public void Raw(byte[] b) => m.Write(b, 0, b.Length);
        void B(byte v) => m.WriteByte(v);
        void U16(int v) { m.WriteByte((byte)v); m.WriteByte((byte)(v >> 8)); }
        void I32(int v) { U16(v & 0xFFFF); U16((v >> 16) & 0xFFFF); }
        void I64(long v) { I32((int)v); I32((int)(v >> 32)); }
        void BVarChar(string s) { s = s ?? ""; B((byte)s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
        void USVarChar(string s) { s = s ?? ""; U16(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }

        public void EnvChange(int type, string newValue, string oldValue)
        {
            var nb = Encoding.Unicode.GetBytes(newValue); var ob = Encoding.Unicode.GetBytes(oldValue);
            B(0xE3); U16(3 + nb.Length + ob.Length);
            B((byte)type); BVarChar(newValue); BVarChar(oldValue);
        }

        public void EnvChangeBytes(int type, byte[] newValue, byte[] oldValue)
        {
            B(0xE3); U16(3 + newValue.Length + oldValue.Length);
            B((byte)type); B((byte)newValue.Length); Raw(newValue); B((byte)oldValue.Length); Raw(oldValue);
        }

        public void LoginAck(string serverName)
        {
            string prog = "Microsoft SQL Server";
            B(0xAD); U16(1 + 4 + 1 + prog.Length * 2 + 4);
            B(1); B(0x74); B(0x00); B(0x00); B(0x04);
            BVarChar(prog);
            B(10); B(50); B(0x06); B(0x40);
        }

        public void Done(byte token, int status, int curCmd, long rows)
        {
            B(token); U16(status); U16(curCmd); I64(rows);
        }

        public void Error(int number, byte state, byte cls, string message, string server, string proc, int line) =>
            Message(0xAA, number, state, cls, message, server, proc, line);

        public void Info(int number, byte state, byte cls, string message, string server, string proc, int line) =>
            Message(0xAB, number, state, cls, message, server, proc, line);

        void Message(byte token, int number, byte state, byte cls, string message, string server, string proc, int line)
        {
            if (token == 0xAA) HasError = true;
            if (message.Length > 4000) message = message.Substring(0, 4000);
            int len = 4 + 1 + 1 + 2 + message.Length * 2 + 1 + (server ?? "").Length * 2 + 1 + (proc ?? "").Length * 2 + 4;
            B(token); U16(len); I32(number); B(state); B(cls);
            USVarChar(message); BVarChar(server); BVarChar(proc); I32(line);
        }

        public void ReturnStatus(int value) { B(0x79); I32(value); }

        public void ReturnValue(int ordinal, string name, TType type, object value)
        {
            B(0xAC); U16(ordinal); BVarChar(name.StartsWith("@") ? name : "@" + name); B(1);
            I32(0); U16(0);
            TypeInfo(type);
            Value(type, value);
        }

        public void ColMetadata(IList<ResultColumn> columns)
        {
            B(0x81); U16(columns.Count);
            foreach (var c in columns)
            {
                I32(0); U16(0x0001 | 0x0008);
                TypeInfo(c.Type);
                BVarChar(c.Name);
            }
        }

        public void Row(IList<ResultColumn> columns, object[] values)
        {
            B(0xD1);
            for (int i = 0; i < columns.Count; i++) Value(columns[i].Type, values[i]);
        }

        static bool IsMax(TType t) => t.Length < 0 || (t.IsString && t.Length > 4000) || (t.IsBinary && t.Length > 8000) ||
                                      t.Kind == TKind.Text || t.Kind == TKind.NText || t.Kind == TKind.Image || t.Kind == TKind.Xml;

        void TypeInfo(TType t)
        {
            switch (t.Kind)
            {
                case TKind.Bit: B(0x68); B(1); break;
                case TKind.TinyInt: B(0x26); B(1); break;
                case TKind.SmallInt: B(0x26); B(2); break;
                case TKind.Int: B(0x26); B(4); break;
                case TKind.BigInt: B(0x26); B(8); break;
                case TKind.Decimal: B(0x6A); B(17); B(Math.Max((byte)1, Math.Min((byte)38, t.Precision))); B(Math.Min(t.Scale, t.Precision)); break;
                case TKind.Money: B(0x6E); B(8); break;
                case TKind.SmallMoney: B(0x6E); B(4); break;
                case TKind.Float: B(0x6D); B(8); break;
                case TKind.Real: B(0x6D); B(4); break;
                // Date columns go out as an 8-byte DATETIME, where SQL Server sends the DATE type
                // to TDS 7.3 and later clients, so clients read them as datetime.
                case TKind.DateTime: case TKind.Date: B(0x6F); B(8); break;
                case TKind.SmallDateTime: B(0x6F); B(4); break;
                case TKind.Guid: B(0x24); B(16); break;
                case TKind.Binary: case TKind.VarBinary: case TKind.Image:
                    B(0xA5); U16(IsMax(t) ? 0xFFFF : Math.Max(1, t.Length)); break;
                default:
                    // Every other kind, VarChar, Char, Text and Xml among them, is described as
                    // NVARCHAR with the fixed collation; SQL Server sends each type's own token,
                    // so clients here see nvarchar.
                    B(0xE7); U16(IsMax(t) ? 0xFFFF : Math.Max(1, t.Length) * 2); Raw(Collation); break;
            }
        }

        void Value(TType t, object v)
        {
            bool isNull = Values.IsNull(v);
            switch (t.Kind)
            {
                case TKind.Bit:
                    if (isNull) B(0); else { B(1); B((byte)(Convert.ToBoolean(v) ? 1 : 0)); }
                    break;
                case TKind.TinyInt: if (isNull) B(0); else { B(1); B(Convert.ToByte(v)); } break;
                case TKind.SmallInt: if (isNull) B(0); else { B(2); U16(Convert.ToInt16(v)); } break;
                case TKind.Int: if (isNull) B(0); else { B(4); I32(Convert.ToInt32(v)); } break;
                case TKind.BigInt: if (isNull) B(0); else { B(8); I64(Convert.ToInt64(v)); } break;
                case TKind.Decimal:
                {
                    if (isNull) { B(0); break; }
                    byte scale = Math.Min(t.Scale, t.Precision);
                    decimal d = Math.Round(Convert.ToDecimal(v), Math.Min((int)scale, 28), MidpointRounding.AwayFromZero);
                    bool negative = d < 0;
                    decimal scaled = Math.Abs(d);
                    for (int i = 0; i < scale; i++) scaled *= 10;
                    int[] bits = decimal.GetBits(decimal.Truncate(scaled));
                    B(17); B((byte)(negative ? 0 : 1));
                    I32(bits[0]); I32(bits[1]); I32(bits[2]); I32(0);
                    break;
                }
                case TKind.Money: case TKind.SmallMoney:
                {
                    if (isNull) { B(0); break; }
                    long units = (long)Math.Round(Convert.ToDecimal(v) * 10000m);
                    if (t.Kind == TKind.SmallMoney) { B(4); I32((int)units); }
                    else { B(8); I32((int)(units >> 32)); I32((int)units); }
                    break;
                }
                case TKind.Float: if (isNull) B(0); else { B(8); I64(BitConverter.DoubleToInt64Bits(Convert.ToDouble(v))); } break;
                case TKind.Real: if (isNull) B(0); else { B(4); Raw(BitConverter.GetBytes(Convert.ToSingle(v))); } break;
                case TKind.DateTime: case TKind.Date: case TKind.SmallDateTime:
                {
                    if (isNull) { B(0); break; }
                    DateTime dt = v is DateTime x ? x : Values.ToDateTime(v);
                    if (t.Kind == TKind.SmallDateTime)
                    {
                        B(4); U16((int)(dt.Date - Values.BaseDate).TotalDays); U16((int)dt.TimeOfDay.TotalMinutes);
                    }
                    else
                    {
                        B(8); I32((int)Math.Floor((dt.Date - Values.BaseDate).TotalDays));
                        I32((int)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3));
                    }
                    break;
                }
                case TKind.Guid:
                    if (isNull) B(0);
                    else { B(16); Raw((v is Guid g ? g : new Guid(Convert.ToString(v))).ToByteArray()); }
                    break;
                case TKind.Binary: case TKind.VarBinary: case TKind.Image:
                    Bytes(t, isNull ? null : v is byte[] b ? b : Encoding.UTF8.GetBytes(Convert.ToString(v)));
                    break;
                default:
                {
                    string s = isNull ? null : v is string str ? str : Values.ToText(Values.ToStorage(v));
                    if (s != null && t.IsFixedLength && t.Length > 0 && s.Length < t.Length) s = s.PadRight(t.Length);
                    Bytes(t, s == null ? null : Encoding.Unicode.GetBytes(s));
                    break;
                }
            }
        }

        void Bytes(TType t, byte[] data)
        {
            if (IsMax(t))
            {
                if (data == null) { I64(-1); return; }
                I64(data.Length);
                if (data.Length > 0) { I32(data.Length); Raw(data); }
                I32(0);
            }
            else if (data == null) U16(0xFFFF);
            else { U16(data.Length); Raw(data); }
        }
    }

    public sealed class ResultColumn
    {
        public string Name;
        public TType Type;
        public ResultColumn(string name, TType type) { Name = name; Type = type; }
    }
}
