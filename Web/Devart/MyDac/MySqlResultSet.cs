// The rows of a MySQL result as the direct provider reads them: text rows (length-encoded values),
// binary rows of prepared statements (null bitmap and typed values), and column definition packets,
// which are read as rows of 7 values (protocol 4.1) or 5 values (older protocol).
namespace Devart.MyDac
{
    using System;
    using System.Collections.Generic;

    public partial class TMySqlResultSet
    {
        /// <summary>
        /// Holds and reads the rows of one result from a TMySqlSession's connection. ReceiveRow
        /// takes one packet, stops at the EOF packet or throws on an error packet, and passes the
        /// packet bytes to ParseTextRow or ParseBinaryRow. Neither parser copies values: each
        /// TMySqlBind points at an offset and length inside the packet buffer. ReadRows stores
        /// every row in FRows, and ReadRow and Read hand out stored rows first, then read further
        /// ones from the network. The session reads column definitions through an instance with 7
        /// or 5 values per row, and calls Clear to drain an unread result before its next command.
        /// </summary>
        private TMySqlSession FSession;
        private TMySqlFieldInfo[] FFields;
        private int FFieldCount;
        private TMySqlBinds FResultBind;
        /// <summary>
        /// Rows already read from the network; FRowIndex is the index of the next one ReadRow or
        /// Read hands out.
        /// </summary>
        private List<TMySqlBinds> FRows = new List<TMySqlBinds>();
        private int FRowIndex;
        /// <summary>
        /// Set once the EOF or error packet has been read; from then on ReceiveRow returns null
        /// without touching the network.
        /// </summary>
        private bool FEof;

        public TMySqlResultSet()
        {
            // With no session there is nothing to read, so this result starts at its end.
            FEof = true;
        }

        public TMySqlResultSet(TMySqlSession session)
        {
            FSession = session;
        }

        public TMySqlResultSet(TMySqlSession session, TMySqlFieldInfo[] fields, int fieldCount, TMySqlBinds resultBind)
        {
            FSession = session;
            FFields = fields;
            FFieldCount = fieldCount;
            FResultBind = resultBind;
        }

        public TMySqlSession Session { get { return FSession; } }
        public TMySqlFieldInfo[] Fields { get { return FFields; } }
        public int FieldCount { get { return FFieldCount; } }
        public TMySqlBinds ResultBind { get { return FResultBind; } set { FResultBind = value; } }
        /// <summary>
        /// True only when the network side is finished and every stored row has also been handed
        /// out.
        /// </summary>
        public bool Eof { get { return FEof && FRowIndex >= FRows.Count; } }

        /// <summary>Reads one row packet from the network; null at the end of the rows.</summary>
        private TMySqlBinds ReceiveRow(bool binary)
        {
            // Once the end is reached, no further packet may be read, because the next packet
            // belongs to another reply.
            if (FEof)
                return null;
            TMySqlNet net = FSession.net;
            net.Receive();
            // Checked before the error byte and the row parsers, because an EOF packet ends the
            // rows.
            if (FSession.IsEofPacket())
            {
                FSession.ReadEof();
                FEof = true;
                FSession.status = TMySqlStatus.msReady;
                // The session no longer has rows pending for this result, so FreeQuery will not
                // try to drain it again.
                if (FSession.pendingResult == this)
                    FSession.pendingResult = null;
                return null;
            }
            // An error packet ends the rows too; status is reset before the throw so the session
            // accepts its next command.
            if (net.PeekByte() == 0xFF)
            {
                net.ReadByte();
                FEof = true;
                FSession.status = TMySqlStatus.msReady;
                throw FSession.ReadError();
            }
            return binary ? ParseBinaryRow(net) : ParseTextRow(net);
        }

        private TMySqlBinds ParseTextRow(TMySqlNet net)
        {
            byte[] data = net.ReadRest();
            TMySqlBinds row = new TMySqlBinds(FFieldCount);
            int pos = 0;
            for (int i = 0; i < FFieldCount; i++)
            {
                TMySqlBind b = row[i];
                b.Buffer = data;
                if (FFields != null && i < FFields.Length)
                    b.FieldType = FFields[i]._type;
                // If the packet ends before all columns are decoded, the remaining columns become
                // NULL.
                if (pos >= data.Length)
                {
                    b.IsNull = true;
                    continue;
                }
                // For example, the bytes 03 'a' 'b' 'c' give len 3, Offset 1 and Length 3, and pos
                // moves to 4 for the next column.
                long len = DecodeLength(data, ref pos);
                // A NULL value has an Offset but no Length.
                if (len < 0)
                {
                    b.IsNull = true;
                    b.Offset = pos;
                    continue;
                }
                b.Offset = pos;
                b.Length = (int)len;
                pos += (int)len;
            }
            return row;
        }

        /// <summary>Decodes a length-encoded integer at pos; -1 for NULL (0xFB).</summary>
        public static long DecodeLength(byte[] data, ref int pos)
        {
            // Example: the bytes FC 2C 01 give 0x012C = 300, and pos moves past all three bytes.
            byte b = data[pos++];
            long r;
            switch (b)
            {
                // The NULL marker consumes only its own byte.
                case 0xFB: return -1;
                case 0xFC: r = data[pos] | (data[pos + 1] << 8); pos += 2; return r;
                case 0xFD: r = data[pos] | (data[pos + 1] << 8) | (data[pos + 2] << 16); pos += 3; return r;
                // The 8-byte form is read with BitConverter, so it follows the machine's byte
                // order.
                case 0xFE: r = BitConverter.ToInt64(data, pos); pos += 8; return r;
                default: return b;
            }
        }

        /// <summary>Size in bytes of a binary-protocol value of the given type; -1 when the value
        /// carries its own length.</summary>
        public static int BinarySize(TMySqlFieldType type)
        {
            switch (type)
            {
                case TMySqlFieldType.FIELD_TYPE_TINY: return 1;
                case TMySqlFieldType.FIELD_TYPE_SHORT:
                case TMySqlFieldType.FIELD_TYPE_YEAR: return 2;
                case TMySqlFieldType.FIELD_TYPE_LONG:
                case TMySqlFieldType.FIELD_TYPE_INT24:
                case TMySqlFieldType.FIELD_TYPE_FLOAT: return 4;
                case TMySqlFieldType.FIELD_TYPE_LONGLONG:
                case TMySqlFieldType.FIELD_TYPE_DOUBLE: return 8;
                case TMySqlFieldType.FIELD_TYPE_NULL: return 0;
                // Strings, decimals, blobs and date/time values fall here; ParseBinaryRow reads
                // their length from the data.
                default: return -1;
            }
        }

        private TMySqlBinds ParseBinaryRow(TMySqlNet net)
        {
            byte[] data = net.ReadRest();
            TMySqlBinds row = new TMySqlBinds(FFieldCount);
            row.Binary = true;
            int bitmap = 1;
            // The null bitmap starts after the header byte, and its bits are shifted by 2. With 3
            // fields it has (3+9)/8 = 1 byte, so values start at pos 2; with 10 fields it has 19/8
            // = 2 bytes, so values start at pos 3.
            int pos = bitmap + (FFieldCount + 7 + 2) / 8;
            for (int i = 0; i < FFieldCount; i++)
            {
                TMySqlBind b = row[i];
                b.Buffer = data;
                TMySqlFieldInfo f = FFields[i];
                b.FieldType = f._type;
                // Bit 32 of the column flags sets Unsigned.
                b.Unsigned = (f.Flags & 32) != 0;
                // Column 0 uses bit 2 of bitmap byte 0, and column 6 uses bit 8, that is bit 0 of
                // bitmap byte 1.
                int bit = i + 2;
                if ((data[bitmap + bit / 8] & (1 << (bit & 7))) != 0)
                {
                    b.IsNull = true;
                    b.Offset = pos;
                    continue;
                }
                int size = BinarySize(f._type);
                if (size < 0)
                {
                    // Date and time values carry their length in one plain byte, not a
                    // length-encoded integer.
                    if (f._type == TMySqlFieldType.FIELD_TYPE_DATE || f._type == TMySqlFieldType.FIELD_TYPE_DATETIME
                        || f._type == TMySqlFieldType.FIELD_TYPE_TIMESTAMP || f._type == TMySqlFieldType.FIELD_TYPE_TIME
                        || f._type == TMySqlFieldType.FIELD_TYPE_NEWDATE)
                        size = data[pos++];
                    else
                        size = (int)DecodeLength(data, ref pos);
                }
                b.Offset = pos;
                b.Length = size;
                pos += size;
            }
            return row;
        }

        /// <summary>Reads every remaining row into the result (binary rows when binary).</summary>
        public void ReadRows(bool binary)
        {
            TMySqlBinds row;
            // Reads until ReceiveRow returns null at the EOF packet; an error packet throws out of
            // the loop.
            while ((row = ReceiveRow(binary)) != null)
                FRows.Add(row);
        }

        /// <summary>Turns the rows read from column definition packets into column descriptions.</summary>
        public TMySqlFieldInfo[] ReadFieldsInfo(int count)
        {
            TMySqlFieldInfo[] r = new TMySqlFieldInfo[count];
            // If fewer definition rows arrived than count, the trailing entries of r stay null.
            for (int i = 0; i < count && i < FRows.Count; i++)
            {
                TMySqlBinds row = FRows[i];
                TMySqlFieldInfo f = new TMySqlFieldInfo();
                // Seven values per row is the 4.1 layout: six length-encoded strings, then one
                // fixed block.
                if (FFieldCount == 7)
                {
                    f.Catalog = row[0].ToArray();
                    f.Schema = row[1].ToArray();
                    f.Table = row[2].ToArray();
                    f.OrgTable = row[3].ToArray();
                    f.Name = row[4].ToArray();
                    f.OrgName = row[5].ToArray();
                    // The fixed block holds the charset (2 bytes), the length (4), the type (1),
                    // the flags (2) and the decimals (1), read from the block's offset in the
                    // packet buffer.
                    byte[] d = row[6].Buffer;
                    int p = row[6].Offset;
                    f.CharsetNr = d[p] | (d[p + 1] << 8);
                    f.LengthInBytes = BitConverter.ToUInt32(d, p + 2);
                    f._type = (TMySqlFieldType)d[p + 6];
                    f.Flags = (uint)(d[p + 7] | (d[p + 8] << 8));
                    f.Decimals = d[p + 9];
                }
                else
                {
                    f.Table = row[0].ToArray();
                    f.OrgTable = f.Table;
                    f.Name = row[1].ToArray();
                    f.OrgName = f.Name;
                    byte[] d = row[2].Buffer;
                    int p = row[2].Offset;
                    // The older layout gives a 3-byte length, a 1-byte type, and flags with an
                    // optional second byte for decimals; the table and name also serve as the
                    // original table and name.
                    f.LengthInBytes = (uint)(d[p] | (d[p + 1] << 8) | (d[p + 2] << 16));
                    f._type = (TMySqlFieldType)row[3].Buffer[row[3].Offset];
                    d = row[4].Buffer;
                    p = row[4].Offset;
                    f.Flags = d[p];
                    f.Decimals = row[4].Length > 1 ? d[p + 1] : 0u;
                }
                r[i] = f;
            }
            return r;
        }

        /// <summary>The next text row: from the rows read already, else from the network.</summary>
        public TMySqlBinds ReadRow()
        {
            // Rows stored by ReadRows are served first; only then is the network read, as text
            // rows.
            if (FRowIndex < FRows.Count)
                return FRows[FRowIndex++];
            return ReceiveRow(false);
        }

        /// <summary>The next binary row of a prepared statement; false when none is left.</summary>
        public bool Read(ref TMySqlBinds bind)
        {
            // Same order as ReadRow, but rows from the network are parsed as binary rows.
            TMySqlBinds row = FRowIndex < FRows.Count ? FRows[FRowIndex++] : ReceiveRow(true);
            bind = row;
            // ResultBind is replaced only when one was already set, and it then always refers to
            // the latest row.
            if (row != null && FResultBind != null)
                FResultBind = row;
            return row != null;
        }

        /// <summary>Drops the rows read and skips the rows still on the wire.</summary>
        public void Clear()
        {
            // Rows are drained only while the end is not reached and a connection remains;
            // otherwise they are just marked done.
            if (!FEof && FSession != null && FSession.net.Connected)
            {
                while (ReceiveRow(false) != null)
                {
                }
            }
            // Set even when nothing was drained, so that later reads return null instead of
            // reading the wire.
            FEof = true;
            FRows.Clear();
            FRowIndex = 0;
        }

        public void Dispose()
        {
            FRows.Clear();
        }
    }
}
