// TGDSRecordSet: the rows of an InterBase statement. The statement is prepared and run on a
// TGDSCommand, its columns are described into the command's output SQLDA (each given a data
// buffer and a null indicator), and each isc_dsql_fetch fills them; the record set turns the
// client's forms (CHAR, VARCHAR with its length word, scaled integers, dates counted from
// 17 November 1858, blob IDs) into the records of the Devart.Dac base.
namespace Devart.IbDac
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Text;
    using Devart.Dac;
    using Devart.Dac.Units;
    using Devart.IbDac.Units;

    public partial class TGDSRecordSet : TCRRecordSet
    {
        /// <summary>
        /// Runs an InterBase statement and turns its result rows into records of the Devart.Dac
        /// base. ExecCommand prepares the command when needed and executes it. For a statement that
        /// returns rows, DescribeColumns fills the output SQLDA and gives every column unmanaged
        /// buffers, InternalInitFields builds the field list from the same SQLDA, and Fetch steps
        /// the cursor once per row while ReadRow converts the buffers into a record.
        /// FImplicitPrepared records that the preparation was made here, so InternalClose, or
        /// ExecCommand for a statement without rows, undoes it. The column buffers live from
        /// DescribeColumns until close or Destroy.
        /// </summary>
        private bool FImplicitPrepared;
        /// <summary>
        /// Unmanaged memory handed to the SQLDA, stored in pairs per column: the data buffer, then
        /// its two-byte indicator. FreeColumnBuffers releases them all.
        /// </summary>
        private readonly List<IntPtr> FColumnBuffers = new List<IntPtr>();

        public TGDSRecordSet()
        {
        }

        private TGDSCommand Command { get { return (TGDSCommand)FBaseCommand; } }

        protected internal override void CreateCommand()
        {
            SetCommand(new TGDSCommand());
        }

        public void SetTransaction(TCRTransaction Value)
        {
            FBaseCommand.SetTransaction(Value);
        }

        public override void ExecCommand()
        {
            TGDSCommand cmd = Command;
            // A command the caller prepared stays prepared after close; only a preparation made
            // here is marked for undoing.
            if (!cmd.GetPrepared())
            {
                cmd.Prepare();
                FImplicitPrepared = true;
            }
            cmd.Execute(1);
            // Statement types 1 (SELECT) and 12 (SELECT ... FOR UPDATE) return rows through a cursor.
            FCommandType = cmd.FSQLType == 1 || cmd.FSQLType == 12 ? TCommandType.ctCursor : TCommandType.ctStatement;
            // Only cursor statements get column buffers. A statement without rows that was
            // prepared here is unprepared at once, since nothing will fetch from it.
            if (FCommandType == TCommandType.ctCursor)
                DescribeColumns();
            else if (FImplicitPrepared)
                UnprepareImplicit();
        }

        /// <summary>Describes the output columns and gives each its data buffer and indicator.</summary>
        private void DescribeColumns()
        {
            TGDSCommand cmd = Command;
            // Buffers from an earlier description are released first, so executing again does not
            // pile up memory.
            FreeColumnBuffers();
            cmd.CheckSQLDA(cmd.FInXSQLDA == null ? 0 : cmd.FInXSQLDA.Sqln, 1);
            TSQLDA da = cmd.FOutXSQLDA;
            // Sqld is the number of columns the statement has and Sqln the number of slots the
            // SQLDA holds; the first describe reports Sqld even when the slots are too few.
            cmd.Check(cmd.GDS.isc_dsql_describe.Invoke(cmd.FStatusVector, cmd.FStmtHandle, (ushort)cmd.FConnection.FSQLDialect, da.FXSQLDA));
            // When there are more columns than slots, the SQLDA is grown to exactly that count and
            // described again, so every column gets a slot.
            int n = da.Sqld;
            if (n > da.Sqln)
            {
                da.AllocSQLDA(n);
                cmd.Check(cmd.GDS.isc_dsql_describe.Invoke(cmd.FStatusVector, cmd.FStmtHandle, (ushort)cmd.FConnection.FSQLDialect, da.FXSQLDA));
            }
            for (int i = 0; i < n; i++)
            {
                TSQLVARAccessor v = da[i];
                // A column of type 448 carries a two-byte length word before its characters, so
                // its buffer is two bytes longer than sqllen; for sqllen 10 that is 12 bytes.
                int len = v.sqllen + ((v.sqltype & ~1) == 448 ? 2 : 0);
                // At least one byte is allocated, so a zero-length column still gets a distinct
                // non-null buffer.
                IntPtr data = Marshal.AllocHGlobal(Math.Max(len, 1));
                IntPtr ind = Marshal.AllocHGlobal(2);
                // The indicator starts at 0; the client rewrites it on each fetch, and ReadRow
                // reads it through IsNull.
                Marshal.WriteInt16(ind, 0);
                FColumnBuffers.Add(data);
                FColumnBuffers.Add(ind);
                // The client writes each fetched value into these addresses, so they must stay
                // allocated while the cursor is open.
                v.sqldata = data;
                v.sqlind = ind;
            }
        }

        private void FreeColumnBuffers()
        {
            foreach (IntPtr p in FColumnBuffers)
                Marshal.FreeHGlobal(p);
            FColumnBuffers.Clear();
        }

        private void UnprepareImplicit()
        {
            FImplicitPrepared = false;
            Command.Unprepare();
        }

        /// <summary>The data type a column of the client's SQL type takes in the records.</summary>
        internal static ushort DataTypeOf(TSQLVARAccessor v, TGDSConnection Connection, out ushort Size)
        {
            // The lowest bit of sqltype marks a nullable column (InternalInitFields makes a column
            // Required when it is clear), so it is masked off before the type is chosen.
            int type = v.sqltype & ~1;
            bool unicode = Connection != null && Connection.FUseUnicode;
            switch (type)
            {
                case 448:
                case 452:
                    // A character column whose subtype's low byte is 1 is kept as raw bytes: type
                    // 452 gets size sqllen, type 448 sqllen plus its length word, e.g. sqllen 8
                    // gives 8 and 10.
                    if ((byte)v.sqlsubtype == 1)
                    {
                        Size = (ushort)(type == 452 ? v.sqllen : v.sqllen + 2);
                        return type == 452 ? MemData.dtBytes : MemData.dtVarBytes;
                    }
                    if (unicode)
                    {
                        // Unicode strings take two bytes per character, with room for one
                        // character more; sqllen 20 gives 42.
                        Size = (ushort)((v.sqllen + 1) * 2);
                        return MemData.dtWideString;
                    }
                    Size = (ushort)(v.sqllen + 1);
                    return MemData.dtString;
                case 500:
                case 496:
                case 580:
                    // Any nonzero scale makes the integer a fraction. It becomes BCD only for
                    // scales of -4 and above when the connection enables BCD, otherwise a double:
                    // scale -2 with BCD on gives dtBCD, while scale -6 always gives dtFloat.
                    if (v.sqlscale != 0)
                    {
                        Size = 8;
                        if (v.sqlscale >= -4 && Connection != null && Connection.EnableBCD)
                            return MemData.dtBCD;
                        return MemData.dtFloat;
                    }
                    // Without a scale, the type code alone picks the width: 2 bytes, 4 bytes, or
                    // otherwise 8.
                    if (type == 500) { Size = 2; return MemData.dtSmallint; }
                    if (type == 496) { Size = 4; return MemData.dtInteger; }
                    Size = 8;
                    return MemData.dtInt64;
                case 480:
                case 482:
                    Size = 8;
                    return MemData.dtFloat;
                case 510: Size = 8; return MemData.dtDateTime;
                case 570: Size = 8; return MemData.dtDate;
                case 560: Size = 8; return MemData.dtTime;
                case 590: Size = 2; return MemData.dtBoolean;
                case 520:
                    // The record holds a reference to the blob object, so the size is that of a
                    // pointer. Subtype 1 makes the column a memo, a wide one when the connection
                    // uses Unicode.
                    Size = (ushort)IntPtr.Size;
                    return v.sqlsubtype == 1 ? (unicode ? MemData.dtWideMemo : MemData.dtMemo) : MemData.dtBlob;
                default:
                    // Any other type code stops the field setup with the not-supported error.
                    throw new EDAError(0, DAConsts.SDataTypeNotSupported);
            }
        }

        protected internal override void InternalInitFields()
        {
            TSQLDA da = Command.FOutXSQLDA;
            // There is nothing to build when the statement has no described output, as for a
            // statement without rows.
            if (da == null || da.FXSQLDA == IntPtr.Zero)
                return;
            for (int i = 0; i < da.Sqld; i++)
            {
                TSQLVARAccessor v = da[i];
                TIBCFieldDesc f = new TIBCFieldDesc();
                string alias = v.GetAliasName();
                // The alias names the field when there is one; ActualName always keeps the
                // column's own name.
                f.Name = alias != "" ? alias : v.GetSqlName();
                f.ActualName = v.GetSqlName();
                ushort size;
                f.DataType = DataTypeOf(v, Command.FConnection, out size);
                f.Size = size;
                f.Length = v.sqllen;
                // Scales are stored as positive digit counts, so -2 becomes 2.
                f.Scale = (ushort)Math.Abs((int)v.sqlscale);
                // Field numbers are the SQLDA index plus one. ReadRow depends on field i matching
                // SQLDA entry i.
                f.FieldNo = (ushort)(i + 1);
                f.ActualFieldNo = f.FieldNo;
                f.Required = (v.sqltype & 1) == 0;
                // Only type 452, whose values always fill sqllen, is marked Fixed.
                f.Fixed = (v.sqltype & ~1) == 452;
                f.SQLSubType = v.sqlsubtype;
                // The charset is taken from the subtype's low byte, the same byte DataTypeOf tests
                // for raw bytes.
                f.CharsetID = (byte)v.sqlsubtype;
                FFields.Add(f);
            }
        }

        /// <summary>Fetches up to FetchRows rows (all when FetchAll); false when none came.</summary>
        protected internal override bool Fetch(bool FetchBack = false)
        {
            // No rows are returned unless the statement is a cursor that has been executed; a
            // closed or only prepared command returns false without fetching.
            if (FCommandType != TCommandType.ctCursor || Command.GetCursorState() < TCursorState.csExecuted)
                return false;
            bool cancel;
            // A handler may cancel the fetch; then nothing is read and DoAfterFetch is not called.
            DoBeforeFetch(out cancel);
            if (cancel)
                return false;
            int fetched = 0;
            IntPtr rec = IntPtr.Zero;
            // One temporary record buffer serves every row of the batch. It is released in the
            // finally block even when a conversion throws.
            AllocRecBuf(ref rec);
            try
            {
                // A FetchRows value below 1 still fetches one row per call: FetchRows 0 reads a
                // single row, FetchRows 25 up to 25.
                while (FFetchAll || fetched < Math.Max(FFetchRows, 1))
                {
                    if (!Command.ExecuteNext())
                    {
                        // The end of the cursor sets FEOF and stops the batch; rows already read
                        // in this call still count.
                        FEOF = true;
                        break;
                    }
                    InitRecord(rec);
                    ReadRow(rec);
                    PBlockHeader block;
                    // Each row gets its own block of one item, and the record buffer is put into
                    // that newest item.
                    BlockMan.AllocBlock(out block, 1);
                    AddItems(block, 1);
                    BlockMan.PutRecord(FItems[FItems.Count - 1], rec);
                    fetched++;
                }
            }
            finally
            {
                FreeRecBuf(rec);
            }
            DoAfterFetch();
            // With FetchAll the loop ends only at the end of the cursor. False means the cursor
            // was already exhausted.
            return fetched > 0;
        }

        /// <summary>Copies the values of the fetched row from the column buffers into a record.</summary>
        private void ReadRow(IntPtr Rec)
        {
            TSQLDA da = Command.FOutXSQLDA;
            TGDSConnection conn = Command.FConnection;
            // Character data is decoded as UTF-8 when the connection uses Unicode, otherwise with
            // the system's default code page.
            Encoding enc = conn != null && conn.FUseUnicode ? Encoding.UTF8 : Encoding.Default;
            for (int i = 0; i < FFields.Count; i++)
            {
                TFieldDesc f = FFields[i];
                TSQLVARAccessor v = da[i];
                // A set indicator marks the field null and leaves its buffer unread.
                if (v.IsNull)
                {
                    SetNull(f.FieldNo, Rec, true);
                    continue;
                }
                IntPtr p = v.sqldata;
                int type = v.sqltype & ~1;
                object value;
                switch (type)
                {
                    case 452:
                    case 448:
                        {
                            // Type 448's length word is read unsigned and the characters follow
                            // it. Type 452 always takes the full sqllen, so padding stays: 'ab' in
                            // a five-character column reads 'ab   ' and becomes 'ab' when
                            // FTrimFixedChar is set.
                            int len = type == 448 ? (ushort)Marshal.ReadInt16(p) : v.sqllen;
                            byte[] b = new byte[len];
                            Marshal.Copy(type == 448 ? p + 2 : p, b, 0, len);
                            if (f.DataType == MemData.dtBytes || f.DataType == MemData.dtVarBytes)
                                value = b;
                            else
                            {
                                string s = enc.GetString(b);
                                value = type == 452 && FTrimFixedChar ? s.TrimEnd(' ') : s;
                            }
                            break;
                        }
                    case 500: value = Scaled(Marshal.ReadInt16(p), v.sqlscale, f.DataType); break;
                    case 496: value = Scaled(Marshal.ReadInt32(p), v.sqlscale, f.DataType); break;
                    case 580: value = Scaled(Marshal.ReadInt64(p), v.sqlscale, f.DataType); break;
                    // The four bytes are reinterpreted as a single-precision float and widened to
                    // double.
                    case 482: value = (double)BitConverter.ToSingle(BitConverter.GetBytes(Marshal.ReadInt32(p)), 0); break;
                    case 480: value = BitConverter.Int64BitsToDouble(Marshal.ReadInt64(p)); break;
                    // Timestamps, dates and times all go through a client converter into an OLE
                    // automation date.
                    case 510: value = ClientDate(p, IBCClassesUni.SQLTimeStampToDateTime); break;
                    case 570: value = ClientDate(p, IBCClassesUni.SQLDateToDateTime); break;
                    case 560: value = ClientDate(p, IBCClassesUni.SQLTimeToDateTime); break;
                    // A one-byte column is read as a byte, otherwise as two bytes; any nonzero
                    // value is true.
                    case 590: value = v.sqllen == 1 ? Marshal.ReadByte(p) != 0 : Marshal.ReadInt16(p) != 0; break;
                    case 520:
                        {
                            // The record buffer is reused across rows, so a blob object left from
                            // the previous row is freed before the new one is stored.
                            TSharedObject old = GetObject(f.FieldNo, Rec);
                            if (old != null)
                                old.Free();
                            TIBCBlob blob = new TIBCBlob(conn, Command.FTransaction);
                            // The column holds the blob's eight-byte ID. Its contents are read at
                            // once, within the command's transaction.
                            blob.SetID(Marshal.ReadInt64(p));
                            blob.SubType = v.sqlsubtype;
                            blob.ReadBlob();
                            SetObject(f.FieldNo, Rec, blob);
                            SetNull(f.FieldNo, Rec, false);
                            // The blob is stored as an object, so the generic value assignment
                            // below is skipped.
                            continue;
                        }
                    default:
                        throw new EDAError(0, DAConsts.SDataTypeNotSupported);
                }
                PutFieldAsVariant(f.FieldNo, Rec, value);
            }
        }

        private static object Scaled(long Value, short Scale, ushort DataType)
        {
            // Without a scale, the value keeps the width its field was given: short, int or long.
            if (Scale == 0)
                return DataType == MemData.dtSmallint ? (short)Value : DataType == MemData.dtInteger ? (object)(int)Value : Value;
            decimal d = Value;
            // Divides in decimal once per digit of negative scale: 12345 with scale -2 gives
            // 123.45. A double is returned only for dtFloat fields, a decimal otherwise.
            for (int i = Scale; i < 0; i++)
                d /= 10;
            return DataType == MemData.dtFloat ? (double)d : d;
        }

        private static object ClientDate(IntPtr Src, Action<IntPtr, IntPtr> Convert)
        {
            IntPtr d = Marshal.AllocHGlobal(8);
            try
            {
                Convert(Src, d);
                // The converter writes a double into the eight-byte scratch buffer. It is read
                // back by its bits and turned into a DateTime.
                return DateTime.FromOADate(BitConverter.Int64BitsToDouble(Marshal.ReadInt64(d)));
            }
            finally
            {
                Marshal.FreeHGlobal(d);
            }
        }

        protected internal override void InternalClose()
        {
            // The base closes first. Then the statement is either unprepared, if it was prepared
            // here, or has only its cursor closed.
            base.InternalClose();
            if (FImplicitPrepared)
                UnprepareImplicit();
            else if (Command.GetCursorState() > TCursorState.csPrepared)
            {
                // The statement stays prepared; its cursor is closed (DSQL_close) so that it can run again.
                TGDSCommand cmd = Command;
                // When the connection is gone, the client call is skipped, but the state still
                // returns to prepared.
                if (cmd.FConnection != null && cmd.FConnection.GetConnected())
                    cmd.Check(cmd.GDS.isc_dsql_free_statement.Invoke(cmd.FStatusVector, cmd.FStmtHandle, 1));
                cmd.SetCursorState(TCursorState.csPrepared);
            }
            // Buffers are freed last; the next execution's DescribeColumns allocates new ones.
            FreeColumnBuffers();
        }

        public override void Destroy()
        {
            base.Destroy();
            // Buffers are released here as well, so a record set destroyed without a close frees
            // them too.
            FreeColumnBuffers();
        }
    }
}
