// Devart.Odac: TOCIRecordSet, the rows of an Oracle query: the select list as OCI describes it
// becomes the fields, each column is defined into a buffer of the OCI type its field is read as,
// and each row fetched (OCIStmtFetch) is copied into a record of the record set.
namespace Devart.Odac
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Borland.Delphi;
    using Devart.Dac;
    using Devart.Dac.Units;
    using Devart.Odac.Units;

    public partial class TOCIRecordSet
    {
        /// <summary>
        /// Holds the class reference that dx.aah returns.
        /// </summary>
        internal static TOCIRecordSetClass aah;

        /// <summary>TOCIRecordSet's class reference under the name the loader reads.</summary>
        public static class dx
        {
            public static TOCIRecordSetClass aah
            {
                get
                {
                    // Runs TOCIRecordSetClass's static constructor, if it has not run yet, before
                    // the field is read, so any static set-up it does is finished by then.
                    RuntimeHelpers.RunClassConstructor(typeof(TOCIRecordSetClass).TypeHandle);
                    return TOCIRecordSet.aah;
                }
            }
        }

        /// <summary>
        /// Handle, descriptor and attribute codes passed to OCIAttrGet1, OCIParamGet,
        /// OCIDescriptorAlloc and OCIStmtExecute below.
        /// </summary>
        private const uint OCI_HTYPE_STMT = 4, OCI_DTYPE_PARAM = 53, OCI_DTYPE_LOB = 50, OCI_ATTR_PARAM_COUNT = 18,
            OCI_ATTR_DATA_SIZE = 1, OCI_ATTR_DATA_TYPE = 2, OCI_ATTR_NAME = 4, OCI_ATTR_PRECISION = 5, OCI_ATTR_SCALE = 6,
            OCI_ATTR_IS_NULL = 7, OCI_ATTR_CHARSET_FORM = 32, OCI_DESCRIBE_ONLY = 0x10;
        private const ushort OCI_FETCH_NEXT = 2;
        /// <summary>
        /// Oracle external type codes. The describe step reports each column's type among these,
        /// and DefineColumns picks from them the type OCI converts each column into.
        /// </summary>
        private const ushort SQLT_CHR = 1, SQLT_NUM = 2, SQLT_INT = 3, SQLT_FLT = 4, SQLT_STR = 5, SQLT_LNG = 8,
            SQLT_RID = 11, SQLT_DAT = 12, SQLT_VBI = 15, SQLT_BFLOAT = 21, SQLT_BDOUBLE = 22, SQLT_BIN = 23, SQLT_LBI = 24,
            SQLT_AFC = 96, SQLT_IBFLOAT = 100, SQLT_IBDOUBLE = 101, SQLT_RDD = 104, SQLT_CLOB = 112, SQLT_BLOB = 113,
            SQLT_TIMESTAMP = 187, SQLT_TIMESTAMP_TZ = 188, SQLT_TIMESTAMP_LTZ = 232, SQLT_DATE = 184;
        /// <summary>
        /// The fixed buffer for a LONG or LONG RAW column. Its returned length is read as an
        /// unsigned 16-bit value, and 65535 is the largest that fits.
        /// </summary>
        private const int LongBufferSize = 65535;

        /// <summary>The buffers a column is defined into.</summary>
        private class TDefine
        {
            /// <summary>
            /// The field whose record slot ReadColumn fills from these buffers.
            /// </summary>
            public TFieldDesc Field;
            public ushort Sqlt;
            /// <summary>
            /// Bytes in Buffer; for a LOB the buffer holds only the locator pointer.
            /// </summary>
            public int Size;
            public IntPtr Buffer;
            /// <summary>
            /// A 2-byte indicator OCI sets on each fetch; -1 marks a null column.
            /// </summary>
            public IntPtr Indicator;
            /// <summary>
            /// A 2-byte returned length, read only for LONG and LONG RAW data.
            /// </summary>
            public IntPtr Length;
            public IntPtr hDefine;
            /// <summary>
            /// True for BLOB and CLOB columns, whose Buffer holds a LOB locator that FreeDefines
            /// must free.
            /// </summary>
            public bool IsLob;
        }

        internal TOCIConnection FConnection;
        /// <summary>
        /// One entry per field, in field order. It stays empty until the first Fetch after the
        /// fields are described, and FreeDefines empties it.
        /// </summary>
        private readonly List<TDefine> FDefines = new List<TDefine>();

        public TOCIRecordSet()
        {
        }

        /// <summary>
        /// The command made by CreateCommand, cast back from the base class.
        /// </summary>
        public TOCICommand Command { get { return (TOCICommand)FBaseCommand; } }

        protected internal override void CreateCommand()
        {
            SetCommand(new TOCICommand());
        }

        public override void SetConnection(TCRConnection Value)
        {
            base.SetConnection(Value);
            // Kept typed so the OCI calls below reach the environment, error and service handles
            // without casting.
            FConnection = (TOCIConnection)Value;
        }

        /// <summary>Runs the query; a statement that returns no rows leaves no result to fetch.</summary>
        public override void ExecCommand()
        {
            base.ExecCommand();
            // Copied after base.ExecCommand so the record set reports the type of the command just
            // run.
            FCommandType = Command.CommandType;
        }

        private int AttrInt(IntPtr Handle, uint HType, uint Attr, int Size)
        {
            // An 8-byte cell is zeroed first, so an attribute narrower than Size bytes leaves no
            // stray bytes in the value read.
            IntPtr cell = Marshal.AllocHGlobal(8);
            try
            {
                Marshal.WriteInt64(cell, 0);
                FConnection.Check(OraCallUni.OCIAttrGet1(Handle, HType, cell, IntPtr.Zero, Attr, FConnection.hOCIError));
                switch (Size)
                {
                    // A 1-byte attribute is sign-extended through sbyte, so a byte 0xFF reads as
                    // -1, which keeps a negative scale negative.
                    case 1: return (sbyte)Marshal.ReadByte(cell);
                    case 2: return Marshal.ReadInt16(cell);
                    // Size 4, and any size other than 1 or 2, reads four bytes.
                    default: return Marshal.ReadInt32(cell);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(cell);
            }
        }

        private string AttrString(IntPtr Handle, uint HType, uint Attr)
        {
            // OCI writes a pointer to its own text into cell and the byte length into len. The
            // text is copied out before both cells are freed, and the text buffer itself is not
            // freed here.
            IntPtr cell = Marshal.AllocHGlobal(IntPtr.Size);
            IntPtr len = Marshal.AllocHGlobal(4);
            try
            {
                Marshal.WriteIntPtr(cell, IntPtr.Zero);
                Marshal.WriteInt32(len, 0);
                FConnection.Check(OraCallUni.OCIAttrGet1(Handle, HType, cell, len, Attr, FConnection.hOCIError));
                // The environment's Unicode flag decides how the bytes are decoded.
                return OraCallUni.PtrToStringOCI(Marshal.ReadIntPtr(cell), Marshal.ReadInt32(len), FConnection.FUnicodeEnv);
            }
            finally
            {
                Marshal.FreeHGlobal(cell);
                Marshal.FreeHGlobal(len);
            }
        }

        /// <summary>
        /// The field a column of that OCI type is read as: NUMBER as Integer (scale 0, up to 9
        /// digits), Largeint (up to 18) or Float; DATE and timestamps as DateTime; RAW as
        /// VarBytes; BLOB and LONG RAW as Blob, CLOB and LONG as Memo; the rest as text (wide
        /// text in a Unicode environment or for national columns), Size in characters.
        /// </summary>
        public static void FieldTypeOf(int Sqlt, int Size, int Precision, int Scale, bool Wide, out ushort DataType, out int FieldSize)
        {
            // For example, NUMBER(5,0) gives a 4-byte Integer and NUMBER(12,0) an 8-byte Largeint;
            // NUMBER(12,2), or a NUMBER with precision 0, gives Float.
            switch (Sqlt)
            {
                case SQLT_NUM:
                    if (Scale == 0 && Precision > 0 && Precision <= 9) { DataType = MemData.dtInteger; FieldSize = 4; }
                    else if (Scale == 0 && Precision > 0 && Precision <= 18) { DataType = MemData.dtInt64; FieldSize = 8; }
                    else { DataType = MemData.dtFloat; FieldSize = 8; }
                    return;
                case SQLT_INT:
                    DataType = MemData.dtInt64; FieldSize = 8; return;
                case SQLT_FLT:
                case SQLT_BFLOAT:
                case SQLT_BDOUBLE:
                case SQLT_IBFLOAT:
                case SQLT_IBDOUBLE:
                    DataType = MemData.dtFloat; FieldSize = 8; return;
                case SQLT_DAT:
                case SQLT_DATE:
                case SQLT_TIMESTAMP:
                case SQLT_TIMESTAMP_TZ:
                case SQLT_TIMESTAMP_LTZ:
                    DataType = MemData.dtDateTime; FieldSize = 8; return;
                case SQLT_BIN:
                    // Two extra bytes hold the length prefix that the SQLT_VBI define in
                    // DefineColumns puts before the data.
                    DataType = MemData.dtVarBytes; FieldSize = Size + 2; return;
                case SQLT_BLOB:
                case SQLT_LBI:
                    // Blob and memo fields keep a pointer-sized slot in the record; ReadColumn
                    // puts the data into the blob object got through GetObject.
                    DataType = MemData.dtBlob; FieldSize = IntPtr.Size; return;
                case SQLT_CLOB:
                case SQLT_LNG:
                    DataType = Wide ? MemData.dtWideMemo : MemData.dtMemo; FieldSize = IntPtr.Size; return;
                case SQLT_RID:
                case SQLT_RDD:
                    // Row ids get at least 18 characters and are then sized as text.
                    Size = Math.Max(Size, 18);
                    goto default;
                default:
                    // An unsized column gets 64 characters.
                    if (Size <= 0)
                        Size = 64;
                    DataType = Wide ? MemData.dtWideString : MemData.dtString;
                    // One extra character holds the terminator of the SQLT_STR define, so a column
                    // of size 20 takes 21 bytes, or 42 when wide.
                    FieldSize = Wide ? (Size + 1) * 2 : Size + 1;
                    return;
            }
        }

        /// <summary>Describes the select list of the (executed or described) query into Fields.</summary>
        protected internal override void InternalInitFields()
        {
            // Buffers defined for the previous field list are freed first, and the next Fetch
            // defines them again.
            FreeDefines();
            TOCICommand cmd = Command;
            if (!cmd.GetPrepared())
                cmd.Prepare();
            // A statement not yet run is executed with OCI_DESCRIBE_ONLY, so the select list can
            // be described without producing rows.
            if (cmd.GetCursorState() < TCursorState.csExecuted)
                FConnection.Check(OraCallUni.OCIStmtExecute(FConnection.GetSvcCtx(), cmd.hOCIStmt, FConnection.hOCIError, 1, 0, IntPtr.Zero, IntPtr.Zero, OCI_DESCRIBE_ONLY));
            int count = AttrInt(cmd.hOCIStmt, OCI_HTYPE_STMT, OCI_ATTR_PARAM_COUNT, 4);
            // OCI numbers select-list items from 1. The same number becomes FieldNo, the position
            // DefineColumns passes to OCIDefineByPos.
            for (int i = 1; i <= count; i++)
            {
                IntPtr param = IntPtr.Zero;
                FConnection.Check(OraCallUni.OCIParamGet(cmd.hOCIStmt, OCI_HTYPE_STMT, FConnection.hOCIError, ref param, (uint)i));
                // Two-byte attributes are read sign-extended, so the mask makes them unsigned: a
                // size of 40000 comes back as -25536, and the mask restores 40000.
                int sqlt = AttrInt(param, OCI_DTYPE_PARAM, OCI_ATTR_DATA_TYPE, 2) & 0xFFFF;
                int size = AttrInt(param, OCI_DTYPE_PARAM, OCI_ATTR_DATA_SIZE, 2) & 0xFFFF;
                int precision = AttrInt(param, OCI_DTYPE_PARAM, OCI_ATTR_PRECISION, 2);
                int scale = AttrInt(param, OCI_DTYPE_PARAM, OCI_ATTR_SCALE, 1);
                bool nullable = AttrInt(param, OCI_DTYPE_PARAM, OCI_ATTR_IS_NULL, 1) != 0;
                // A charset form of 2 marks a national column, which is read as wide text even
                // outside a Unicode environment.
                bool national = AttrInt(param, OCI_DTYPE_PARAM, OCI_ATTR_CHARSET_FORM, 1) == 2;
                TCRFieldDesc f = new TCRFieldDesc();
                f.Name = AttrString(param, OCI_DTYPE_PARAM, OCI_ATTR_NAME);
                f.ActualName = f.Name;
                ushort dataType;
                int fieldSize;
                FieldTypeOf(sqlt, size, precision, scale, national || FConnection.FUnicodeEnv, out dataType, out fieldSize);
                f.DataType = dataType;
                // The OCI type is kept in SubDataType so DefineColumns can tell a LOB from a LONG
                // among blob and memo fields.
                f.SubDataType = (ushort)sqlt;
                f.Size = (ushort)fieldSize;
                // Text and binary fields take their length from the data size; the others take the
                // precision, with a negative value raised to 0.
                f.Length = (ushort)(dataType == MemData.dtString || dataType == MemData.dtWideString || dataType == MemData.dtVarBytes ? size : Math.Max(0, precision));
                f.Scale = (ushort)Math.Max(0, scale);
                // Required follows the nullability the describe step reports.
                f.Required = !nullable;
                f.FieldNo = (ushort)i;
                f.ActualFieldNo = (ushort)i;
                FFields.Add(f);
            }
        }

        /// <summary>Defines each column's buffer (OCIDefineByPos), once per open.</summary>
        private void DefineColumns()
        {
            TOCICommand cmd = Command;
            foreach (TFieldDesc f in FFields)
            {
                TDefine d = new TDefine();
                d.Field = f;
                // Each field type is defined as an OCI type that converts straight into its record
                // form. Numbers become native 4- or 8-byte integers or an 8-byte float, and dates
                // become the 7-byte Oracle date that ReadColumn converts.
                switch (f.DataType)
                {
                    case MemData.dtInteger: d.Sqlt = SQLT_INT; d.Size = 4; break;
                    case MemData.dtInt64: d.Sqlt = SQLT_INT; d.Size = 8; break;
                    case MemData.dtFloat: d.Sqlt = SQLT_FLT; d.Size = 8; break;
                    case MemData.dtDateTime: d.Sqlt = SQLT_DAT; d.Size = 7; break;
                    case MemData.dtVarBytes: d.Sqlt = SQLT_VBI; d.Size = f.Size; break;
                    case MemData.dtBlob:
                    case MemData.dtMemo:
                    case MemData.dtWideMemo:
                        // BLOB and CLOB are defined by locator, while LONG RAW and LONG go into a
                        // LongBufferSize buffer.
                        if (f.SubDataType == SQLT_BLOB || f.SubDataType == SQLT_CLOB)
                        {
                            d.IsLob = true;
                            d.Sqlt = f.SubDataType;
                            d.Size = IntPtr.Size;
                        }
                        else
                        {
                            d.Sqlt = f.SubDataType == SQLT_LBI ? SQLT_LBI : SQLT_LNG;
                            d.Size = LongBufferSize;
                        }
                        break;
                    // Text is defined as SQLT_STR into f.Size bytes, the size FieldTypeOf gave
                    // with room for the terminator.
                    default: d.Sqlt = SQLT_STR; d.Size = f.Size; break;
                }
                d.Buffer = Marshal.AllocHGlobal(d.Size);
                MemUtils.FillChar(d.Buffer, d.Size, 0);
                d.Indicator = Marshal.AllocHGlobal(2);
                d.Length = Marshal.AllocHGlobal(2);
                // A LOB buffer holds a newly allocated locator, which OCI fills for each fetched
                // row.
                if (d.IsLob)
                {
                    IntPtr loc = IntPtr.Zero;
                    FConnection.Check(OraCallUni.OCIDescriptorAlloc(FConnection.OCIEnv, ref loc, OCI_DTYPE_LOB, 0, IntPtr.Zero));
                    Marshal.WriteIntPtr(d.Buffer, loc);
                }
                // The entry is added before the define call, so FreeDefines still frees its memory
                // and locator if that call fails.
                FDefines.Add(d);
                IntPtr hDefine = IntPtr.Zero;
                FConnection.Check(OraCallUni.OCIDefineByPos(cmd.hOCIStmt, ref hDefine, FConnection.hOCIError, f.FieldNo, d.Buffer, d.Size, d.Sqlt,
                    d.Indicator, d.Length, IntPtr.Zero, OraCallUni.OCI_DEFAULT));
                d.hDefine = hDefine;
            }
        }

        private void FreeDefines()
        {
            foreach (TDefine d in FDefines)
            {
                if (d.IsLob && Marshal.ReadIntPtr(d.Buffer) != IntPtr.Zero)
                    OraCallUni.OCIDescriptorFree(Marshal.ReadIntPtr(d.Buffer), OCI_DTYPE_LOB);
                Marshal.FreeHGlobal(d.Buffer);
                Marshal.FreeHGlobal(d.Indicator);
                Marshal.FreeHGlobal(d.Length);
            }
            FDefines.Clear();
        }

        /// <summary>Fetches the next row into a new record; false at the end of the rows.</summary>
        protected internal override bool Fetch(bool FetchBack = false)
        {
            bool cancel;
            // A handler can cancel the fetch, which then returns false as if the rows had ended.
            DoBeforeFetch(out cancel);
            if (cancel)
                return false;
            // Columns are defined on the first fetch, after InternalInitFields has built the
            // fields; a query with no fields defines nothing.
            if (FDefines.Count == 0 && FFields.Count > 0)
                DefineColumns();
            // One row per call goes into the define buffers, and each call overwrites them.
            int status = OraCallUni.OCIStmtFetch(Command.hOCIStmt, FConnection.hOCIError, 1, OCI_FETCH_NEXT, OraCallUni.OCI_DEFAULT);
            if (status == OraCallUni.OCI_NO_DATA)
            {
                // OCI_NO_DATA means the rows have ended; marking the cursor fetched keeps
                // InternalClose from cancelling it.
                Command.SetCursorState(TCursorState.csFetched);
                return false;
            }
            // Success with info still reads the row; any other status goes to Check.
            if (status != OraCallUni.OCI_SUCCESS && status != OraCallUni.OCI_SUCCESS_WITH_INFO)
                FConnection.Check(status);
            PBlockHeader block;
            // Each row gets its own one-item block. The block is initialized before the columns
            // are copied in and added to the record set only after all of them are read.
            BlockMan.AllocBlock(out block, 1);
            IntPtr rec = TBlockManager.RecordOf(BlockMan.GetItem(block, 0));
            InitRecord(rec);
            foreach (TDefine d in FDefines)
                ReadColumn(d, rec);
            AddItems(block, 1);
            DoAfterFetch();
            return true;
        }

        /// <summary>Copies a fetched column into the record in the field's form.</summary>
        private void ReadColumn(TDefine d, IntPtr Rec)
        {
            TFieldDesc f = d.Field;
            if (Marshal.ReadInt16(d.Indicator) == -1)
            {
                SetNull(f.FieldNo, Rec, true);
                return;
            }
            // f.Offset is the field's slot in the record.
            IntPtr dest = Rec + f.Offset;
            switch (f.DataType)
            {
                case MemData.dtDateTime:
                    // The 7-byte date is converted and stored as the 8 raw bytes of a double.
                    Marshal.WriteInt64(dest, BitConverter.DoubleToInt64Bits(OraClassesUni.OraDateToDateTime(d.Buffer).Value));
                    break;
                case MemData.dtBlob:
                case MemData.dtMemo:
                case MemData.dtWideMemo:
                    // The record's blob object receives the data, and its IsUnicode setting is
                    // passed to the LOB so both treat text alike.
                    TBlob blob = GetObject(f.FieldNo, Rec) as TBlob;
                    if (d.IsLob)
                    {
                        // A temporary LOB wraps the locator the fetch filled and reads the whole
                        // value. It is released in finally, after its bytes are copied.
                        TOraLob lob = new TOraLob(FConnection.GetSvcCtx());
                        try
                        {
                            lob.SetConnection(FConnection);
                            lob.OCILobLocator = Marshal.ReadIntPtr(d.Buffer);
                            lob.FNativeHandle = false;
                            lob.IsUnicode = blob.IsUnicode;
                            PPieceHeader none = (PPieceHeader)IntPtr.Zero;
                            lob.ReadLob(ref none);
                            blob.AsBytes = lob.AsBytes;
                        }
                        finally
                        {
                            lob.Release();
                        }
                    }
                    else
                    {
                        // The returned length is read unsigned, so up to 65535 bytes are copied.
                        int len = (ushort)Marshal.ReadInt16(d.Length);
                        byte[] data = new byte[len];
                        Marshal.Copy(d.Buffer, data, 0, len);
                        blob.AsBytes = data;
                    }
                    break;
                default:
                    // For these types DefineColumns set d.Size equal to f.Size, so the whole
                    // fetched value is copied.
                    MemUtils.CopyBuffer(d.Buffer, dest, Math.Min(d.Size, f.Size));
                    break;
            }
            // Reached for every non-null column, blobs included.
            SetNull(f.FieldNo, Rec, false);
        }

        protected internal override void InternalClose()
        {
            // Buffers and locators are freed first and are defined again on the next open.
            FreeDefines();
            // A cursor that still holds rows is fetched with zero rows, which cancels it in OCI.
            if (Command.GetCursorState() == TCursorState.csExecuted)
                OraCallUni.OCIStmtFetch(Command.hOCIStmt, FConnection.hOCIError, 0, OCI_FETCH_NEXT, OraCallUni.OCI_DEFAULT);
            // The statement is left prepared so it can be executed again.
            Command.SetCursorState(TCursorState.csPrepared);
            base.InternalClose();
        }

        public override void Destroy()
        {
            // Define buffers are native memory, so they are freed here as well as on close.
            FreeDefines();
            base.Destroy();
        }
    }
}

