// Devart.Sdac, unit OLEDBAccess (its unit-level routines and settings): how the SQL Server provider
// binds a parameter for OLE DB (type, offsets of status, length and value in the parameter buffer)
// and writes its value there, which of its data types OLE DB gets in a separate fetch block, how an
// OLE DB column type becomes a field type, conversions of DB_NUMERIC values and OLE DB streams, and
// the SQL Server type names its parameter information names.
namespace Devart.Sdac.Units
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Text;
    using Borland.Delphi;
    using Borland.Vcl;
    using Devart.Dac;
    using Devart.Dac.Units;

    public sealed partial class OLEDBAccessUni
    {
        // OLE DB type codes (oledb.h).
        private const ushort DBTYPE_I2 = 2, DBTYPE_I4 = 3, DBTYPE_R4 = 4, DBTYPE_R8 = 5, DBTYPE_CY = 6, DBTYPE_DATE = 7,
            DBTYPE_BSTR = 8, DBTYPE_BOOL = 11, DBTYPE_VARIANT = 12, DBTYPE_IUNKNOWN = 13, DBTYPE_DECIMAL = 14,
            DBTYPE_I1 = 16, DBTYPE_UI1 = 17, DBTYPE_UI2 = 18, DBTYPE_UI4 = 19, DBTYPE_I8 = 20, DBTYPE_UI8 = 21,
            DBTYPE_GUID = 72, DBTYPE_BYTES = 128, DBTYPE_STR = 129, DBTYPE_WSTR = 130, DBTYPE_NUMERIC = 131,
            DBTYPE_DBDATE = 133, DBTYPE_DBTIME = 134, DBTYPE_DBTIMESTAMP = 135, DBTYPE_XML = 141, DBTYPE_BYREF = 0x4000;
        /// <summary>
        /// The three part flags are always combined in FillBindingForParam, so every binding has a
        /// status slot, a length slot and a value slot in the parameter buffer.
        /// </summary>
        private const uint DBPART_VALUE = 1, DBPART_LENGTH = 2, DBPART_STATUS = 4;
        private const uint DBPARAMIO_INPUT = 1, DBPARAMIO_OUTPUT = 2;
        /// <summary>
        /// The unit's own internal type code for XML. IsBlobDataType counts it as a large type, and
        /// IsNeedFetchBlock and IncFetchBlockOffset treat it like the memo types.
        /// </summary>
        private const ushort dtXML = 100;

        /// <summary>True on Windows Vista and later (their OLE DB core handles 19-digit numerics).</summary>
        public static bool IsWindowsVista = Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6;
        /// <summary>Keeps the workarounds for the OLE DB providers of SQL Server 2000 and before.</summary>
        public static bool OldProvidersSupport = true;
        /// <summary>When set, prepared statements don't send their parameters' information.</summary>
        public static bool ParamsInfoOldBehavior;
        /// <summary>Stored procedures are called in the RPC style ({call ...}) when set.</summary>
        public static bool __UseRPCCallStyle = true;
        /// <summary>The cursor types that are server cursors (bit set by TMSCursorType).</summary>
        public static TMSCursorTypes ServerCursorTypes = TMSCursorTypes.ctStatic | TMSCursorTypes.ctKeyset | TMSCursorTypes.ctDynamic;
        /// <summary>The SQL naming rules of SQL Server (brackets, three-part names).</summary>
        public static TOLEDBSQLInfo OLEDBSQLInfo = new TOLEDBSQLInfo();

        // The SQL Server type names SetParameterInfo takes (pwszDataSourceType), as UTF-16 strings
        // in unmanaged memory for the life of the process.
        public static readonly IntPtr dstSmallint = Marshal.StringToHGlobalUni("smallint");
        public static readonly IntPtr dstInt = Marshal.StringToHGlobalUni("int");
        public static readonly IntPtr dstReal = Marshal.StringToHGlobalUni("real");
        public static readonly IntPtr dstFloat = Marshal.StringToHGlobalUni("float");
        public static readonly IntPtr dstMoney = Marshal.StringToHGlobalUni("money");
        public static readonly IntPtr dstDateTime = Marshal.StringToHGlobalUni("datetime");
        public static readonly IntPtr dstNVarChar = Marshal.StringToHGlobalUni("nvarchar");
        public static readonly IntPtr dstNVarCharMax = Marshal.StringToHGlobalUni("nvarchar(max)");
        public static readonly IntPtr dstVarChar = Marshal.StringToHGlobalUni("varchar");
        public static readonly IntPtr dstVarCharMax = Marshal.StringToHGlobalUni("varchar(max)");
        public static readonly IntPtr dstBit = Marshal.StringToHGlobalUni("bit");
        public static readonly IntPtr dstTinyInt = Marshal.StringToHGlobalUni("tinyint");
        public static readonly IntPtr dstBigint = Marshal.StringToHGlobalUni("bigint");
        public static readonly IntPtr dstBinary = Marshal.StringToHGlobalUni("binary");
        public static readonly IntPtr dstVarBinary = Marshal.StringToHGlobalUni("varbinary");
        public static readonly IntPtr dstImage = Marshal.StringToHGlobalUni("image");
        public static readonly IntPtr dstGuid = Marshal.StringToHGlobalUni("uniqueidentifier");
        public static readonly IntPtr dstSql_variant = Marshal.StringToHGlobalUni("sql_variant");
        public static readonly IntPtr dstXML = Marshal.StringToHGlobalUni("xml");

        /// <summary>Asks Source for the interface IID (QueryInterface): Intf is null when it has none.</summary>
        public static void QueryIntf(object Source, RuntimeTypeHandle IID, out object Intf)
        {
            // A null Source gives a null Intf. Otherwise Source itself is handed back when it is
            // an instance of the requested type, so no new object is created.
            Type t = Type.GetTypeFromHandle(IID);
            Intf = Source != null && t.IsInstanceOfType(Source) ? Source : null;
        }

        public static void FreeCoMem(IntPtr P)
        {
            // A zero pointer is skipped, so callers can pass an out pointer that was never filled.
            if (P != IntPtr.Zero)
                Marshal.FreeCoTaskMem(P);
        }

        /// <summary>Adds a line to the message of E (an error of the same class is made with it).</summary>
        public static void AddInfoToErr(ref Exception E, string Info, object[] Args)
        {
            // A null Args is formatted as an empty array. The new message is the old one, a CRLF,
            // and the formatted line.
            string msg = E.Message + "\r\n" + MemUtils._Format(Info, Args ?? new object[0]);
            EDAError dae = E as EDAError;
            if (dae != null)
            {
                EDAError copy;
                try
                {
                    // Builds the same runtime class through a constructor taking the error code
                    // and the message. When that class has no such constructor, Activator throws
                    // MissingMethodException and a plain EDAError is made instead.
                    copy = (EDAError)Activator.CreateInstance(E.GetType(), new object[] { dae.ErrorCode, msg });
                }
                catch (MissingMethodException)
                {
                    copy = new EDAError(dae.ErrorCode, msg);
                }
                // The code and the component are set directly on the copy, so they survive
                // whichever constructor was used.
                copy.FErrorCode = dae.ErrorCode;
                copy.Component = dae.Component;
                EOLEDBError src = E as EOLEDBError, dst = copy as EOLEDBError;
                // OLE DB details are copied only when both errors are EOLEDBError. The plain
                // EDAError fallback therefore loses them.
                if (src != null && dst != null)
                {
                    dst.FOLEDBErrorCode = src.FOLEDBErrorCode;
                    dst.Fiid = src.Fiid;
                    dst.FErrors = src.FErrors;
                }
                // The caller's variable now holds the new object, which is the one to raise.
                E = copy;
            }
            else
                E = new Exception(msg, E);
        }

        /// <summary>Adds a formatted line to an error text being built.</summary>
        public static void AddInfoToErr(ref string Info, string Format, object[] Args)
        {
            string line = MemUtils._Format(Format, Args ?? new object[0]);
            // With no text yet, the line stands alone. For example, "" plus "a" gives "a", while
            // "a" plus "b" gives "a\r\nb".
            Info = string.IsNullOrEmpty(Info) ? line : Info + "\r\n" + line;
        }

        public static int ConvertIsolationLevelToOLEDBIsoLevel(TCRIsolationLevel IsolationLevel)
        {
            switch (IsolationLevel)
            {
                case TCRIsolationLevel.ilReadUncommitted: return OLEDBCUni.ISOLATIONLEVEL_READUNCOMMITTED;
                case TCRIsolationLevel.ilRepeatableRead: return OLEDBCUni.ISOLATIONLEVEL_REPEATABLEREAD;
                case TCRIsolationLevel.ilIsolated: return OLEDBCUni.ISOLATIONLEVEL_SERIALIZABLE;
                // Written as a literal, because OLEDBCUni is not used for this level here.
                case TCRIsolationLevel.ilSnapshot: return 0x1000000; // ISOLATIONLEVEL_SNAPSHOT
                // ilReadCommitted and any unlisted level both end up here.
                default: return OLEDBCUni.ISOLATIONLEVEL_READCOMMITTED;
            }
        }

        /// <summary>A boolean as the VARIANT_BOOL OLE DB properties take.</summary>
        public static object VarAsBooleanType(bool Value)
        {
            // The value is returned as a boxed bool. When it is marshalled as a VARIANT it becomes
            // a VT_BOOL.
            return Value;
        }

        /// <summary>The ANSI code page of the system, as the output encoding property names it.</summary>
        public static string GetCurrentAnsiCodePage()
        {
            // Invariant formatting writes plain ASCII digits with no group separator, whatever the
            // current culture.
            return CultureInfo.CurrentCulture.TextInfo.ANSICodePage.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>A parameter name without SQL Server's leading '@'.</summary>
        public static string GetParamNameWODog(string ParamName)
        {
            // Only one leading '@' is removed: "@Id" gives "Id" and "@@x" gives "@x". A name
            // without '@' is returned as it is, and null becomes "".
            if (!string.IsNullOrEmpty(ParamName) && ParamName[0] == '@')
                return ParamName.Substring(1);
            return ParamName ?? "";
        }

        /// <summary>The direction of a procedure parameter from DBPARAMTYPE (1 input, 2 input-output,
        /// 3 output, 4 return value).</summary>
        public static TParamDirection ConvertOLEDBParamTypeToCR(ushort ParamType)
        {
            switch (ParamType)
            {
                case 1: return TParamDirection.pdInput;
                case 2: return TParamDirection.pdInputOutput;
                case 3: return TParamDirection.pdOutput;
                case 4: return TParamDirection.pdResult;
                // Codes other than 1 to 4 become pdUnknown.
                default: return TParamDirection.pdUnknown;
            }
        }

        /// <summary>The name of a column's base table: catalog.schema.table (each part quoted where
        /// it must be), the catalog left out when it is the connection's database.</summary>
        public static string GenerateTableName(string BaseCatalogName, string BaseSchemaName, string BaseTableName, string DefaultCatalogName)
        {
            // With no table name, the result is empty whatever the other parts are.
            if (string.IsNullOrEmpty(BaseTableName))
                return "";
            StringBuilder sb = new StringBuilder();
            // The catalog is dropped when it matches the default catalog, ignoring case. For
            // example, catalog "Main" with default "main", schema "dbo" and table "Orders" gives
            // dbo.Orders, with each part passed through NormalizeName.
            if (!string.IsNullOrEmpty(BaseCatalogName) && !string.Equals(BaseCatalogName, DefaultCatalogName, StringComparison.OrdinalIgnoreCase))
                sb.Append(OLEDBSQLInfo.NormalizeName(BaseCatalogName)).Append('.');
            if (!string.IsNullOrEmpty(BaseSchemaName))
                sb.Append(OLEDBSQLInfo.NormalizeName(BaseSchemaName)).Append('.');
            else if (sb.Length > 0)
                sb.Append('.');
            sb.Append(OLEDBSQLInfo.NormalizeName(BaseTableName));
            return sb.ToString();
        }

        // ---- field types ----

        /// <summary>The field type of an OLE DB column type; false for a type the provider doesn't
        /// read. Numerics become FMTBCD or BCD as enabled, with SensibleBCDMapping integers when
        /// they have no scale, else floats.</summary>
        public static bool ConvertOLEDBTypeToInternalFormat(ushort OLEDBType, bool IsLong, bool EnableBCD, bool EnableFMTBCD,
            bool SensibleBCDMapping, int Precision, int Scale, bool WideStrings, bool WideMemos, bool IsParam,
            ref ushort InternalType, int DBMSPrimaryVer)
        {
            // The BYREF flag is masked off, so a by-reference type maps like its base type.
            // Unknown types return false and leave InternalType untouched.
            switch (OLEDBType & ~DBTYPE_BYREF)
            {
                case DBTYPE_I1: InternalType = MemData.dtInt8; break;
                case DBTYPE_I2: InternalType = MemData.dtSmallint; break;
                case DBTYPE_I4: InternalType = MemData.dtInteger; break;
                case DBTYPE_I8: case DBTYPE_UI8: InternalType = MemData.dtInt64; break;
                case DBTYPE_UI1: case DBTYPE_UI2: InternalType = MemData.dtWord; break;
                case DBTYPE_UI4: InternalType = MemData.dtLongWord; break;
                case DBTYPE_R4: case DBTYPE_R8: InternalType = MemData.dtFloat; break;
                // Currency becomes BCD only when EnableBCD is set.
                case DBTYPE_CY: InternalType = EnableBCD ? MemData.dtBCD : MemData.dtCurrency; break;
                case DBTYPE_BOOL: InternalType = MemData.dtBoolean; break;
                case DBTYPE_DATE: case DBTYPE_DBTIMESTAMP: InternalType = MemData.dtDateTime; break;
                case DBTYPE_DBDATE: InternalType = MemData.dtDate; break;
                case DBTYPE_DBTIME: InternalType = MemData.dtTime; break;
                case DBTYPE_GUID: InternalType = MemData.dtGuid; break;
                case DBTYPE_VARIANT: InternalType = MemData.dtVariant; break;
                case DBTYPE_XML: InternalType = dtXML; break;
                case DBTYPE_BYTES: InternalType = IsLong ? MemData.dtBlob : MemData.dtVarBytes; break;
                case DBTYPE_STR:
                    // A narrow column type becomes a wide string only for a parameter with
                    // WideStrings set. A result column of this type stays dtString.
                    InternalType = IsLong ? MemData.dtMemo : (WideStrings && IsParam ? MemData.dtWideString : MemData.dtString);
                    break;
                case DBTYPE_WSTR: case DBTYPE_BSTR:
                    if (IsLong)
                        InternalType = WideMemos ? MemData.dtWideMemo : MemData.dtMemo;
                    else
                        InternalType = WideStrings ? MemData.dtWideString : MemData.dtString;
                    break;
                case DBTYPE_NUMERIC: case DBTYPE_DECIMAL:
                    // The integer rows apply only with SensibleBCDMapping, a zero scale and a
                    // positive precision. Precision 5 scale 0 gives dtInteger and precision 12
                    // scale 0 gives dtInt64. Precision 18 scale 2, with FMTBCD off and BCD on,
                    // gives dtBCD. Precision 20 scale 2, or scale 6, falls back to dtFloat.
                    // Precision 0 skips the integer rows.
                    if (SensibleBCDMapping && Scale == 0 && Precision > 0 && Precision <= 9)
                        InternalType = MemData.dtInteger;
                    else if (SensibleBCDMapping && Scale == 0 && Precision > 0 && Precision <= 18)
                        InternalType = MemData.dtInt64;
                    else if (EnableFMTBCD)
                        InternalType = MemData.dtFMTBCD;
                    else if (EnableBCD && Precision <= 18 && Scale <= 4)
                        InternalType = MemData.dtBCD;
                    else
                        InternalType = MemData.dtFloat;
                    break;
                default:
                    return false;
            }
            return true;
        }

        public static bool IsBlobDataType(ushort DataType)
        {
            // XML counts as a large type together with blobs, memos and wide memos.
            return DataType == MemData.dtBlob || DataType == MemData.dtMemo || DataType == MemData.dtWideMemo || DataType == dtXML;
        }

        public static bool IsLargeDataTypeUsed(TFieldDesc Field)
        {
            return IsBlobDataType(Field.DataType);
        }

        public static bool IsLargeDataTypeUsed(TParamDesc Param)
        {
            return IsBlobDataType(Param.GetDataType());
        }

        /// <summary>True for fields read through the record set's fetch block instead of its own
        /// accessor: variants, numerics read as float or currency, and (for SQL Server Compact,
        /// provider version 3) memos, which it gives by value.</summary>
        public static bool IsNeedFetchBlock(TFieldDesc Field, int ProviderPrimaryVer)
        {
            switch (Field.DataType)
            {
                case MemData.dtVariant:
                    return true;
                case MemData.dtFloat:
                case MemData.dtBCD:
                    // Only floats and BCDs whose SubDataType records a numeric column are read
                    // this way. Ordinary floats use the normal accessor.
                    return Field.SubDataType == DBTYPE_NUMERIC;
                case MemData.dtMemo:
                case MemData.dtWideMemo:
                case dtXML:
                    return ProviderPrimaryVer == 3;
                default:
                    return false;
            }
        }

        /// <summary>Moves Offset past a fetch block entry of the data type: a 4-byte status and the value.</summary>
        public static void IncFetchBlockOffset(ref int Offset, ushort DataType)
        {
            // Every entry begins with a 4-byte status. The value size follows: a VARIANT is 24
            // bytes on 64-bit and 16 on 32-bit, a numeric takes the marshalled DB_NUMERIC size,
            // and memos and XML take a fixed 8002 bytes. Other types add only the status. These
            // sizes must match the layout IsNeedFetchBlock selects.
            Offset += 4;
            switch (DataType)
            {
                case MemData.dtVariant: Offset += IntPtr.Size == 8 ? 24 : 16; break;
                case MemData.dtFloat: case MemData.dtBCD: Offset += Marshal.SizeOf(typeof(DB_NUMERIC)); break;
                case MemData.dtMemo: case MemData.dtWideMemo: case dtXML: Offset += 8002; break;
            }
        }

        // ---- numerics ----

        /// <summary>The decimal digits of DB_NUMERIC's 16-byte little-endian integer.</summary>
        private static string NumericDigits(DB_NUMERIC Numeric)
        {
            // Works on a copy, so the caller's val array is never changed by the division. A null
            // val reads as sixteen zero bytes.
            byte[] v = (byte[])(Numeric.val ?? new byte[16]).Clone();
            StringBuilder digits = new StringBuilder();
            bool zero;
            do
            {
                int rem = 0;
                zero = true;
                // Long division by 10, running from the most significant byte (index 15) down to
                // index 0. Each pass leaves the quotient in v and yields the lowest decimal digit
                // as rem.
                for (int i = v.Length - 1; i >= 0; i--)
                {
                    int cur = (rem << 8) | v[i];
                    v[i] = (byte)(cur / 10);
                    rem = cur % 10;
                    if (v[i] != 0)
                        zero = false;
                }
                // Digits come out lowest first, so each one is inserted at the front. For example,
                // val[0] = 123 gives passes with remainders 3, 2 and 1, which makes "123". The
                // do-while makes a zero value yield "0".
                digits.Insert(0, (char)('0' + rem));
            }
            while (!zero);
            return digits.ToString();
        }

        /// <summary>DB_NUMERIC as text with Scale digits after the point ("-12.340").</summary>
        private static string NumericToString(DB_NUMERIC Numeric)
        {
            string digits = NumericDigits(Numeric);
            int scale = Numeric.scale;
            // Pads with zeros so at least one digit stands before the point. Digits "5" with scale
            // 3 become "0005", then "0.005". Digits "12340" with scale 3 give "12.340".
            if (digits.Length <= scale)
                digits = new string('0', scale - digits.Length + 1) + digits;
            string s = scale > 0 ? digits.Substring(0, digits.Length - scale) + "." + digits.Substring(digits.Length - scale) : digits;
            // A sign byte of 0 means negative and any other value positive, matching
            // DecimalToDBNumeric. A zero with sign 0 reads as "-0".
            return (Numeric.sign == 0 ? "-" : "") + s;
        }

        public static TBcd DBNumericToBCD(DB_NUMERIC Numeric)
        {
            // StrToBcd parses with the VCL decimal separator, so the point is swapped for it
            // first. Under a comma locale, "12.340" becomes "12,340".
            return Borland.Vcl.Units.FMTBcd.StrToBcd(NumericToString(Numeric).Replace(".", Borland.Vcl.Units.SysUtils.DecimalSeparator.ToString()));
        }

        public static double DBNumericToDouble(DB_NUMERIC Numeric)
        {
            // Invariant parsing reads the point correctly in any culture. Digits beyond double
            // precision are rounded away.
            return double.Parse(NumericToString(Numeric), CultureInfo.InvariantCulture);
        }

        /// <summary>A decimal as DB_NUMERIC (precision 38, the value's own scale).</summary>
        public static DB_NUMERIC DecimalToDBNumeric(decimal Value)
        {
            DB_NUMERIC n = new DB_NUMERIC();
            n.__Initialize__();
            // decimal.GetBits gives the 96-bit magnitude in bits[0..2], from low to high, and the
            // scale in bits 16 to 23 of bits[3].
            int[] bits = decimal.GetBits(Value);
            n.precision = 38;
            // For example, 12.34m has magnitude 1234 and scale 2, so val[0] = 0xD2, val[1] = 0x04,
            // scale = 2 and sign = 1.
            n.scale = (byte)((bits[3] >> 16) & 0xFF);
            n.sign = (byte)(Value < 0 ? 0 : 1);
            // Only val's low 12 bytes are written. The upper four keep whatever __Initialize__
            // left there.
            for (int i = 0; i < 3; i++)
                BitConverter.GetBytes(bits[i]).CopyTo(n.val, i * 4);
            return n;
        }

        // ---- streams ----

        /// <summary>Reads the ISequentialStream whose pointer is at pValue into Blob (Length bytes,
        /// or to its end when 0) and releases it. An XML stream's byte-order mark is left out.</summary>
        public static void ConvertStreamToBlob(IntPtr pValue, int Length, TBlob Blob, bool IsXML)
        {
            // pValue is the buffer slot holding the stream's IUnknown pointer. A zero pointer
            // means no stream, and nothing is read.
            IntPtr unk = Marshal.ReadIntPtr(pValue);
            if (unk == IntPtr.Zero)
                return;
            ISequentialStream stream = (ISequentialStream)Marshal.GetObjectForIUnknown(unk);
            // One 64 KB buffer is reused for every read, and a 4-byte cell receives the count
            // actually read.
            IntPtr buf = Marshal.AllocHGlobal(65536);
            IntPtr read = Marshal.AllocHGlobal(4);
            try
            {
                uint pos = 0;
                bool first = true;
                while (Length == 0 || pos < Length)
                {
                    // With Length 100000, the reads ask for 65536 bytes and then 34464. With
                    // Length 0, they ask for 65536 each time until the stream stops.
                    int want = Length == 0 ? 65536 : Math.Min(65536, Length - (int)pos);
                    // The count is reset before each read, so a read that writes no count is seen
                    // as 0 bytes and ends the loop.
                    Marshal.WriteInt32(read, 0);
                    int status = stream.Read(buf, want, read);
                    int n = Marshal.ReadInt32(read);
                    if (n > 0)
                    {
                        IntPtr from = buf;
                        // The FF FE mark is checked only in the first chunk of an XML stream, so
                        // the blob receives the UTF-16LE text without it.
                        if (first && IsXML && n >= 2 && Marshal.ReadByte(buf, 0) == 0xFF && Marshal.ReadByte(buf, 1) == 0xFE)
                        {
                            from = IntPtr.Add(buf, 2);
                            n -= 2;
                        }
                        // Appends at the blob's current end, so the chunks join in order.
                        Blob.Write(Blob.Size, (uint)n, from);
                        pos += (uint)n;
                    }
                    first = false;
                    // Bytes from the last read are kept first. Then any nonzero status, such as
                    // S_FALSE at the end of the stream, or an empty read stops the loop.
                    if (status != 0 || n == 0)
                        break;
                }
            }
            finally
            {
                // Runs even when a read throws: both buffers are freed and the runtime wrapper is
                // released.
                Marshal.FreeHGlobal(read);
                Marshal.FreeHGlobal(buf);
                Marshal.ReleaseComObject(stream);
                // Drops the reference the slot held, then zeroes the slot, so a second call on the
                // same slot returns at the zero check.
                Marshal.Release(unk);
                Marshal.WriteIntPtr(pValue, IntPtr.Zero);
            }
        }

        // ---- parameters ----

        /// <summary>True for an output parameter SQL Server 2005 and its native client return as a
        /// stream (varchar(max), nvarchar(max), varbinary(max)).</summary>
        public static bool IsOutputLOB(TParamDesc Param, int DBMSPrimaryVer, int ProviderPrimaryVer)
        {
            TParamDirection dir = Param.GetParamType();
            // Input-only and return parameters never count, even when they are large.
            if (dir != TParamDirection.pdOutput && dir != TParamDirection.pdInputOutput)
                return false;
            // Both the server's and the provider's major versions must be 9 or more.
            if (DBMSPrimaryVer < 9 || ProviderPrimaryVer < 9)
                return false;
            return IsBlobDataType(Param.GetDataType());
        }

        /// <summary>
        /// The size of an OLE DB VARIANT on the running platform.
        /// </summary>
        private static int VariantSize { get { return IntPtr.Size == 8 ? 24 : 16; } }

        /// <summary>The OLE DB type and the value size of a parameter's binding.</summary>
        private static void BindingType(TParamDesc Param, TOLEDBConnection Connection, bool IsWide, bool OutputLOB, out ushort wType, out int Size)
        {
            // The declared size; the string and byte cases widen it to the current value's length
            // when that is longer.
            int size = Param.GetSize();
            switch (Param.GetDataType())
            {
                case MemData.dtString:
                case MemData.dtExtString:
                    // With IsWide, narrow strings are bound exactly like wide ones.
                    if (IsWide)
                        goto case MemData.dtWideString;
                    wType = DBTYPE_STR;
                    // One byte is added for the terminator. Declared size 10 with the value
                    // "abcdefghijkl" gives 13.
                    Size = Math.Max(size, ValueLength(Param)) + 1;
                    break;
                case MemData.dtWideString:
                case MemData.dtExtWideString:
                    wType = DBTYPE_WSTR;
                    // The same rule counted in UTF-16 units: (12 + 1) * 2 = 26 bytes.
                    Size = (Math.Max(size, ValueLength(Param)) + 1) * 2;
                    break;
                case MemData.dtInt8: wType = DBTYPE_UI1; Size = 1; break;
                case MemData.dtSmallint: wType = DBTYPE_I2; Size = 2; break;
                case MemData.dtInteger: wType = DBTYPE_I4; Size = 4; break;
                // Currency is sent as a double, like a float.
                case MemData.dtFloat: case MemData.dtCurrency: wType = DBTYPE_R8; Size = 8; break;
                case MemData.dtDate: case MemData.dtTime: wType = DBTYPE_DATE; Size = 8; break;
                case MemData.dtDateTime: wType = DBTYPE_DBTIMESTAMP; Size = Marshal.SizeOf(typeof(DBTIMESTAMP)); break;
                case MemData.dtWord: wType = DBTYPE_UI2; Size = 2; break;
                case MemData.dtBoolean: wType = DBTYPE_BOOL; Size = 2; break;
                case MemData.dtInt64: wType = DBTYPE_I8; Size = 8; break;
                case MemData.dtLongWord: wType = DBTYPE_UI4; Size = 4; break;
                case MemData.dtBCD: wType = DBTYPE_CY; Size = 8; break;
                case MemData.dtFMTBCD:
                    // The compact provider takes a DB_NUMERIC. The others get the value as text in
                    // a 48-byte slot, which holds 47 characters and a terminator.
                    if (Connection != null && Connection.FProvider == TOLEDBProvider.prCompact)
                    {
                        wType = DBTYPE_NUMERIC;
                        Size = Marshal.SizeOf(typeof(DB_NUMERIC));
                    }
                    else
                    {
                        wType = DBTYPE_STR;
                        Size = 48;
                    }
                    break;
                case MemData.dtGuid: wType = DBTYPE_GUID; Size = 16; break;
                case MemData.dtBytes:
                case MemData.dtVarBytes:
                case MemData.dtExtVarBytes:
                    wType = DBTYPE_BYTES;
                    // At least one byte, even for an empty or null value.
                    Size = Math.Max(Math.Max(size, ValueLength(Param)), 1);
                    break;
                case MemData.dtBlob:
                case MemData.dtMemo:
                case MemData.dtWideMemo:
                case dtXML:
                    // An output large value is bound as an object, so the provider hands back a
                    // stream pointer. Input large values are bound by reference, leaving only a
                    // pointer-sized slot in the buffer.
                    if (OutputLOB)
                        wType = DBTYPE_IUNKNOWN;
                    else if (Param.GetDataType() == MemData.dtBlob)
                        wType = DBTYPE_BYTES | DBTYPE_BYREF;
                    else if (Param.GetDataType() == MemData.dtMemo && !IsWide)
                        wType = DBTYPE_STR | DBTYPE_BYREF;
                    else
                        wType = DBTYPE_WSTR | DBTYPE_BYREF;
                    Size = IntPtr.Size;
                    break;
                default:
                    // Any other type travels as a VARIANT.
                    wType = DBTYPE_VARIANT;
                    Size = VariantSize;
                    break;
            }
        }

        /// <summary>The length in characters or bytes of the parameter's current value.</summary>
        private static int ValueLength(TParamDesc Param)
        {
            // A null parameter counts as 0.
            if (Param.GetNull())
                return 0;
            object v = Param.GetValue();
            byte[] b = v as byte[];
            if (b != null)
                return b.Length;
            // Text length in invariant form: 12345 counts 5 and 1.5 counts 3.
            return v == null ? 0 : Convert.ToString(v, CultureInfo.InvariantCulture).Length;
        }

        /// <summary>Fills the binding of parameter Ordinal (from 1): its type, direction and the
        /// offsets of its status, length and value in the parameter buffer, which grows by them
        /// (BindMemorySize). A command parameter gets its direction; a loader column none.</summary>
        public static void FillBindingForParam(int Ordinal, TParamDesc Param, TOLEDBConnection Connection, ref DBBINDING Binding,
            ref uint BindMemorySize, bool IsCommandParam, bool IsWide)
        {
            // The stream binding is used only when a connection is given and IsOutputLOB holds for
            // the parameter.
            bool outputLOB = Connection != null && IsOutputLOB(Param, Connection.DBMSPrimaryVer, Connection.ProviderPrimaryVer);
            ushort wType;
            int size;
            BindingType(Param, Connection, IsWide, outputLOB, out wType, out size);
            Binding = new DBBINDING();
            Binding.iOrdinal = (uint)Ordinal;
            // The slots sit at the current end of the buffer. For example, an integer starting at
            // 0 has its status at 0, its length at 4 and its value at 8.
            Binding.obStatus = BindMemorySize;
            Binding.obLength = BindMemorySize + 4;
            Binding.obValue = BindMemorySize + 8;
            Binding.dwPart = DBPART_VALUE | DBPART_LENGTH | DBPART_STATUS;
            Binding.dwMemOwner = 0; // DBMEMOWNER_CLIENTOWNED
            // SaveParamValue later cuts string and byte values to fit this maximum length.
            Binding.cbMaxLen = (uint)size;
            Binding.wType = wType;
            // BCD and FMTBCD bindings always carry precision 38 and scale 4.
            if (Param.GetDataType() == MemData.dtFMTBCD || Param.GetDataType() == MemData.dtBCD)
            {
                Binding.bPrecision = 38;
                Binding.bScale = 4;
            }
            if (outputLOB)
            {
                // The stream OLE DB hands back is an ISequentialStream opened for reading.
                IntPtr obj = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DBOBJECT)));
                DBOBJECT o = new DBOBJECT();
                o.dwFlags = 0; // STGM_READ
                o.iid = OLEDBCUni.IID_ISequentialStream;
                Marshal.StructureToPtr(o, obj, false);
                Binding.pObject = obj;
            }
            // A loader column keeps eParamIO at 0 from the fresh DBBINDING. SaveParamValue still
            // writes values for such a binding.
            if (IsCommandParam)
                switch (Param.GetParamType())
                {
                    case TParamDirection.pdOutput:
                    case TParamDirection.pdResult:
                        Binding.eParamIO = DBPARAMIO_OUTPUT;
                        break;
                    case TParamDirection.pdInputOutput:
                    case TParamDirection.pdUnknown:
                        // A parameter of unknown direction is bound both ways.
                        Binding.eParamIO = DBPARAMIO_INPUT | DBPARAMIO_OUTPUT;
                        break;
                    default:
                        Binding.eParamIO = DBPARAMIO_INPUT;
                        break;
                }
            // Each parameter's slots start on an 8-byte boundary.
            BindMemorySize = (uint)((BindMemorySize + 8 + size + 7) & ~7);
        }

        /// <summary>Writes an input parameter's value into the parameter buffer at its binding: the
        /// status (null or OK), the length and the value in the bound OLE DB type. Values passed by
        /// reference are pinned; their handles are added to GCHandles for the caller to free.</summary>
        public static void SaveParamValue(TParamDesc Param, DBBINDING Binding, ref TParamsAccessorData ParamsAccessorData,
            ref IntPtr[] GCHandles, int DBMSPrimaryVer, int ProviderPrimaryVer)
        {
            // The binding's offsets are relative to the start of the execute parameters' data
            // buffer.
            IntPtr data = ParamsAccessorData.ExecuteParams.pData;
            IntPtr status = IntPtr.Add(data, (int)Binding.obStatus);
            IntPtr length = IntPtr.Add(data, (int)Binding.obLength);
            IntPtr value = IntPtr.Add(data, (int)Binding.obValue);
            // Output-only parameters are skipped, so their buffer slots stay as they are. Bindings
            // with eParamIO 0 are still written.
            if ((Binding.eParamIO & DBPARAMIO_INPUT) == 0 && Binding.eParamIO != 0)
                return;
            // A null is written as the null status with length 0; the value slot is not touched.
            if (Param.GetNull())
            {
                Marshal.WriteInt32(status, (int)OLEDBCUni.DBSTATUS_S_ISNULL);
                Marshal.WriteInt32(length, 0);
                return;
            }
            Marshal.WriteInt32(status, (int)OLEDBCUni.DBSTATUS_S_OK);
            object v = Param.GetValue();
            CultureInfo ci = CultureInfo.InvariantCulture;
            int len;
            switch (Binding.wType)
            {
                case DBTYPE_STR:
                {
                    // TBcd uses its own text form. The text is encoded with Encoding.Default, cut
                    // to cbMaxLen - 1 bytes and zero-terminated. With cbMaxLen 11, a 15-byte value
                    // is sent as 10 bytes, and the length excludes the terminator.
                    string s = v is TBcd ? ((TBcd)v).ToString() : Convert.ToString(v, ci);
                    byte[] b = Encoding.Default.GetBytes(s);
                    len = Math.Min(b.Length, (int)Binding.cbMaxLen - 1);
                    Marshal.Copy(b, 0, value, len);
                    Marshal.WriteByte(value, len, 0);
                    break;
                }
                case DBTYPE_WSTR:
                {
                    string s = Convert.ToString(v, ci);
                    // Room is counted in characters after reserving two bytes for the terminator.
                    // With cbMaxLen 26, at most 12 characters are kept, giving len 24 with the
                    // terminator at byte 24.
                    len = Math.Min(s.Length, ((int)Binding.cbMaxLen - 2) / 2) * 2;
                    Marshal.Copy(s.ToCharArray(), 0, value, len / 2);
                    Marshal.WriteInt16(value, len, 0);
                    break;
                }
                case DBTYPE_UI1: Marshal.WriteByte(value, Convert.ToByte(v, ci)); len = 1; break;
                case DBTYPE_I2: Marshal.WriteInt16(value, Convert.ToInt16(v, ci)); len = 2; break;
                case DBTYPE_UI2: Marshal.WriteInt16(value, (short)Convert.ToUInt16(v, ci)); len = 2; break;
                case DBTYPE_I4: Marshal.WriteInt32(value, Convert.ToInt32(v, ci)); len = 4; break;
                case DBTYPE_UI4: Marshal.WriteInt32(value, (int)Convert.ToUInt32(v, ci)); len = 4; break;
                case DBTYPE_I8: Marshal.WriteInt64(value, Convert.ToInt64(v, ci)); len = 8; break;
                case DBTYPE_R8: Marshal.WriteInt64(value, BitConverter.DoubleToInt64Bits(Convert.ToDouble(v, ci))); len = 8; break;
                // True is written as -1, the VARIANT_BOOL value.
                case DBTYPE_BOOL: Marshal.WriteInt16(value, (short)(Convert.ToBoolean(v, ci) ? -1 : 0)); len = 2; break;
                // Currency is a 64-bit integer in units of 1/10000, so 12.3456 is written as
                // 123456. Extra decimals are rounded by decimal.Round's default, which rounds
                // halves to even: 1.00005 gives 10000.
                case DBTYPE_CY: Marshal.WriteInt64(value, decimal.ToInt64(decimal.Round(Convert.ToDecimal(v, ci) * 10000m))); len = 8; break;
                // DATE is the OLE Automation double, written by its bits.
                case DBTYPE_DATE: Marshal.WriteInt64(value, BitConverter.DoubleToInt64Bits(ToOADate(v))); len = 8; break;
                case DBTYPE_DBTIMESTAMP:
                {
                    // FromOADate rounds to whole milliseconds. The fraction field counts
                    // nanoseconds, so 250 ms becomes 250000000.
                    DateTime d = DateTime.FromOADate(ToOADate(v));
                    DBTIMESTAMP ts = new DBTIMESTAMP();
                    ts.year = (short)d.Year;
                    ts.month = (ushort)d.Month;
                    ts.day = (ushort)d.Day;
                    ts.hour = (ushort)d.Hour;
                    ts.minute = (ushort)d.Minute;
                    ts.second = (ushort)d.Second;
                    ts.fraction = (uint)d.Millisecond * 1000000;
                    Marshal.StructureToPtr(ts, value, false);
                    len = Marshal.SizeOf(typeof(DBTIMESTAMP));
                    break;
                }
                case DBTYPE_NUMERIC:
                    // Used for the compact provider's FMTBCD binding, with precision 38 and the
                    // decimal's own scale.
                    Marshal.StructureToPtr(DecimalToDBNumeric(Convert.ToDecimal(v, ci)), value, false);
                    len = Marshal.SizeOf(typeof(DB_NUMERIC));
                    break;
                case DBTYPE_GUID:
                {
                    // Non-Guid values are parsed from their text, and a malformed string throws.
                    Guid g = v is Guid ? (Guid)v : new Guid(Convert.ToString(v, ci));
                    Marshal.StructureToPtr(g, value, false);
                    len = 16;
                    break;
                }
                case DBTYPE_BYTES:
                {
                    // Values that are not byte arrays are sent as ANSI text bytes, cut to cbMaxLen
                    // with no terminator.
                    byte[] b = v as byte[] ?? Encoding.Default.GetBytes(Convert.ToString(v, ci));
                    len = Math.Min(b.Length, (int)Binding.cbMaxLen);
                    Marshal.Copy(b, 0, value, len);
                    break;
                }
                case DBTYPE_BYTES | DBTYPE_BYREF:
                case DBTYPE_STR | DBTYPE_BYREF:
                case DBTYPE_WSTR | DBTYPE_BYREF:
                {
                    byte[] b;
                    // A parameter whose object is a TBlob sends the blob's bytes. Otherwise a byte
                    // array, or the text in UTF-16 for wide bindings and ANSI otherwise.
                    TBlob blob = Param.GetObject() as TBlob;
                    if (blob != null)
                        b = blob.AsBytes;
                    else if (v is byte[])
                        b = (byte[])v;
                    else if ((Binding.wType & ~DBTYPE_BYREF) == DBTYPE_WSTR)
                        b = Encoding.Unicode.GetBytes(Convert.ToString(v, ci));
                    else
                        b = Encoding.Default.GetBytes(Convert.ToString(v, ci));
                    // The array is pinned, and its handle is appended to GCHandles, which grows by
                    // one per by-reference value. The caller frees these handles after execution;
                    // until then the array cannot move.
                    IntPtr handle = MemUtils.AllocGCHandle(b, true);
                    int n = GCHandles == null ? 0 : GCHandles.Length;
                    Array.Resize(ref GCHandles, n + 1);
                    GCHandles[n] = handle;
                    Marshal.WriteIntPtr(value, MemUtils.GetAddrOfPinnedObject(handle));
                    // The full length is sent here, because cbMaxLen only covers the pointer slot.
                    len = b.Length;
                    break;
                }
                case DBTYPE_IUNKNOWN:
                    // An output stream: OLE DB writes the stream's pointer here.
                    Marshal.WriteIntPtr(value, IntPtr.Zero);
                    // The value slot is zeroed so no old pointer remains, and the length is 0.
                    len = 0;
                    break;
                default:
                    // Any other type is written as a VARIANT filling the whole slot.
                    MemUtils.SetOleVariant(value, v);
                    len = VariantSize;
                    break;
            }
            // The length is written last, for every non-null input value.
            Marshal.WriteInt32(length, len);
        }

        private static double ToOADate(object v)
        {
            // TDateTime converts to its double directly and DateTime through ToOADate. Anything
            // else is converted with invariant culture rules, so a string in an unrecognised
            // format throws.
            if (v is TDateTime)
                return (double)(TDateTime)v;
            if (v is DateTime)
                return ((DateTime)v).ToOADate();
            return Convert.ToDateTime(v, CultureInfo.InvariantCulture).ToOADate();
        }
    }
}
