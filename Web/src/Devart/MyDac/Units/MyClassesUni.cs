/*
 * Maps MySQL column types to the library's internal data type codes, sizes per-field fetch
 * buffers, and renders parameter values as quoted, escaped MySQL literals. ValueToSQL wraps
 * AppendValueToSQL, which picks a format from the internal type code and sends string and binary
 * values through EscapeAndQuoteVar and then EscapeAndQuoteStr. The static constructor sets the
 * flag defaults, registers Finalization and calls __Init, which creates ZeroDate and the shared
 * MySQLInfo instance. GenerateTableName depends on that MySQLInfo, and AppendValueToSQL compares
 * date values against ZeroDate, so both rely on __Init having run.
 */
using Borland.Delphi;
using Borland.Vcl;
using Devart.Dac;
using Devart.Dac.Units;
using System;
using System.Runtime.InteropServices;
using System.Text;
using SysUtils = Borland.Vcl.Units.SysUtils;
using Variants = Borland.Vcl.Units.Variants;
namespace Devart.MyDac.Units
{
    public sealed partial class MyClassesUni
    {
        /// <summary>
        /// Provider-specific property codes are offsets from prMySQLBase; for example prCharset is
        /// 1000 + 9. The sequence has gaps (1002 to 1004, 1008, 1010, 1012, 1013, 1024 and 1026 are
        /// absent), so a code cannot be inferred from its place in this list.
        /// </summary>
        public const ushort prMySQLBase = 1000;
        public const ushort prConnectionTimeout = 1001;
        public const ushort prFieldsAsString = 1005;
        public const ushort prNullForZeroDate = 1006;
        public const ushort prCompress = 1007;
        public const ushort prCharset = 1009;
        public const ushort prProtocol = 1011;
        public const ushort prEnableBoolean = 1014;
        public const ushort prCreateConnection = 1015;
        public const ushort prCommandTimeout = 1016;
        public const ushort prOpenNext = 1017;
        public const ushort prUseUnicode = 1018;
        public const ushort prEmbParams = 1019;
        public const ushort prSSL_Chipher = 1020;
        public const ushort prSSL_CA = 1021;
        public const ushort prSSL_Key = 1022;
        public const ushort prSSL_Cert = 1023;
        public const ushort prIsCanOpenNext = 1025;
        public const ushort prParamPosition = 1027;
        public const ushort prFillParamPosition = 1028;
        public const ushort prUseHandler = 1029;
        public const ushort prEmbedded = 1030;
        public const ushort prDirect = 1031;
        public const ushort prCheckPrecision = 1032;
        public const ushort prOptimizedBigInt = 1033;
        public const ushort prBinaryAsString = 1034;
        public const ushort prCheckBackslashes = 1035;
        public const ushort prNeedBackslashes = 1036;
        public const ushort prLock = 1037;
        public const ushort prDelayed = 1038;
        public const ushort prRowsPerQuery = 1039;
        public const ushort prDuplicateKeys = 1040;
        public const ushort prNullForZeroDelphiDate = 1041;
        public const string SResultParamName = "Result";

        /// <summary>
        /// Sets the flag defaults before registering Finalization and calling __Init, so ZeroDate
        /// and MySQLInfo exist as soon as any static member of the class is first used.
        /// </summary>
        static MyClassesUni()
        {
            __Strings65535ToMemo = true;
            __UseNewBooleanParamType = false;
            CurrentProjectOutputDir = "";
            _Finalization.Add(Finalization);
            MyClassesUni.__Init();
        }
        /// <summary>
        /// Sentinel for the MySQL zero date, set in __Init to 1 January of year 100;
        /// AppendValueToSQL writes any date, time or datetime value equal to it as '0000-00-00
        /// 00:00:00'.
        /// </summary>
        public static TDateTime ZeroDate;
        public static bool __Strings65535ToMemo;
        /// <summary>
        /// When true and the server major version is 5 or more, AppendValueToSQL writes booleans as
        /// b'1' and b'0' instead of 1 and 0; false by default.
        /// </summary>
        public static bool __UseNewBooleanParamType;
        /// <summary>
        /// Shared helper that GenerateTableName uses for identifier quoting; created by __Init and
        /// freed by Finalization.
        /// </summary>
        public static TMySQLInfo MySQLInfo;
        public static string CurrentProjectOutputDir;
        /// <summary>
        /// Declares one private static field per type of the unit, each named after the type it
        /// holds.
        /// </summary>
        private static class UnitTypes
        {
            private static TReadParamsProc TReadParamsProc;
            private static int[] TParamPositions;
            private static EMyError EMyError;
            private static TMyProtocol TMyProtocol;
            private static TCRIOHandler TMyIOHandler;
            private static TGetMySQLConnection TGetMySQLConnection;
            private static TReturnMySQLConnection TReturnMySQLConnection;
            private static TExecuteProc TExecuteProc;
            private static TParamInfo TParamInfo;
            private static TParamInfo[] TParamInfos;
            private static TMySQLConnection TMySQLConnection;
            private static TMySQLCommand TMySQLCommand;
            private static TMySQLFieldDesc TMySQLFieldDesc;
            private static TMyTableInfo TMyTableInfo;
            private static TMySQLInfo TMySQLInfo;
            private static TMyOpenNextState TMyOpenNextState;
            private static TMySQLFetchState TMySQLFetchState;
            private static TMySQLRecordset TMySQLRecordset;
            private static TMySQLTransaction TMySQLTransaction;
            private static TMySQLMetaData TMySQLMetaData;
            private static _TMyDuplicateKeys _TMyDuplicateKeys;
            private static TMySQLLoader TMySQLLoader;
        }

        /// <summary>
        /// Wraps the first Len characters of p in single quotes and escapes them. Without
        /// backslashes a quote is doubled, so it's becomes 'it''s'. With backslashes, NUL, LF, CR,
        /// backslash, both quote kinds and the 0x1A character get backslash sequences, so it's
        /// becomes 'it\'s'. A Len of 0 yields just ''. Len must not exceed p's length, because
        /// characters are read by index.
        /// </summary>
        internal static string EscapeAndQuoteStr([In] string p, int Len, [In] bool NeedBackslashes)
        {
            int i;
            int Stop;
            // Each input character becomes at most two output characters, and the two enclosing
            // quotes are added, so a capacity of Len * 2 + 2 avoids regrowth.
            StringBuilder Result_ = new StringBuilder((Len << 1) + 2);
            {
                try
                {
                    Result_.Append('\'');
                    Stop = Len;
                    {
                        // Runs i from 1 to Len with one-based indexing, hence p[i - 1]. Stop is
                        // raised by one so the exit test i == Stop fires just after the last
                        // character, and the Stop >= i guard skips the body when Len is 0 or less.
                        i = 1; if (Stop >= i) { Stop++; do
                        {
                            if (!NeedBackslashes)
                            {
                                if (p[i - 1] == '\'')
                                    Result_.Append("''");
                                else
                                    Result_.Append(p[i - 1]);
                            }
                            else switch (p[i - 1])
                                {
                                    case '\0': Result_.Append("\\0"); break;
                                    case '\n': Result_.Append("\\n"); break;
                                    case '\r': Result_.Append("\\r"); break;
                                    case '\\': Result_.Append("\\\\"); break;
                                    case '\'': Result_.Append("\\\'"); break;
                                    case '\"': Result_.Append("\\\""); break;
                                    case '\x1A': Result_.Append("\\Z"); break;
                                    default: Result_.Append(p[i - 1]); break;
                                }
                        i++;
                        } while (!(i == Stop)); }
                    }
                    Result_.Append('\'');
                    return Result_.ToString();
                }
                finally { TObjectHelper.Free(Result_); }
            }
        }

        /// <summary>
        /// Turns a variant into a quoted literal by one of three routes. Variant type 12 is read as
        /// a TBlob's AsString, a byte array (8209) is decoded with Encoding.Default, and anything
        /// else uses ToString. Escaping always happens before the optional UTF-8 step, so with
        /// UseUnicode the already quoted and escaped text is UTF-8 encoded and those bytes are read
        /// back through Encoding.Default.
        /// </summary>
        internal static string EscapeAndQuoteVar([In][Variant] object Data, [In] bool UseUnicode, [In] bool NeedBackslashes)
        {
            {
                string Result;

                string asStr;

                if (Variants.VarType(Data) == 12)
                {
                    // A null AsString is passed with length 0, which gives the empty literal ''.
                    asStr = (Data as TBlob).AsString;
                    if (UseUnicode)
                        Result = Encoding.Default.GetString(Borland.Delphi.Units.System.UTF8Encode(EscapeAndQuoteStr(asStr, (asStr == null) ? (0) : (asStr.Length), NeedBackslashes)).Data);
                    else
                        Result = EscapeAndQuoteStr(asStr, (asStr == null) ? (0) : (asStr.Length), NeedBackslashes);
                }
                else
                {
                    // Bytes are decoded before escaping, so special bytes are escaped as the
                    // characters Encoding.Default maps them to.
                    if (Variants.VarType(Data) == 8209) // varArray + varByte
                    {
                        byte[] Bytes;

                        Bytes = (byte[])Data;
                        asStr = Encoding.Default.GetString(Bytes);
                        Result = EscapeAndQuoteStr(asStr, (asStr == null) ? (0) : (asStr.Length), NeedBackslashes);
                        if (UseUnicode)
                            Result = Encoding.Default.GetString(Borland.Delphi.Units.System.UTF8Encode(Result).Data);
                    }
                    else
                    {
                        asStr = Data.ToString();
                        Result = EscapeAndQuoteStr(asStr, (asStr == null) ? (0) : (asStr.Length), NeedBackslashes);
                        if (UseUnicode)
                            Result = Encoding.Default.GetString(Borland.Delphi.Units.System.UTF8Encode(Result).Data);
                    }
                }
                return Result;
            }
        }

        /// <summary>
        /// True for TinyBlob through Blob in TMySqlFieldType's declared order, and for Geometry.
        /// FieldDesc must be a TMySQLFieldDesc, because FMySQLType is read through a cast.
        /// </summary>
        public static bool IsLargeDataTypeUsed([In] TFieldDesc FieldDesc)
        {
            {
                bool IsLargeDataTypeUsed = default(bool);

                IsLargeDataTypeUsed = (FieldDesc as TMySQLFieldDesc).FMySQLType >= TMySqlFieldType.mcTinyBlob &&
                    (FieldDesc as TMySQLFieldDesc).FMySQLType <= TMySqlFieldType.mcBlob ||
                    (FieldDesc as TMySQLFieldDesc).FMySQLType == TMySqlFieldType.mcGeometry;
                return IsLargeDataTypeUsed;
            }
        }

        /// <summary>
        /// The parameter overload checks the internal type code instead: 13 (ntBlob), 14 (ntMemo)
        /// and 30 (ntWideMemo) count as large.
        /// </summary>
        public static bool IsLargeDataTypeUsed([In] TParamDesc ParamDesc)
        {
            {
                bool IsLargeDataTypeUsed = default(bool);

                IsLargeDataTypeUsed = (ParamDesc.GetDataType() == 13) || (ParamDesc.GetDataType() == 14) ||
                    (ParamDesc.GetDataType() == 30);
                return IsLargeDataTypeUsed;
            }
        }

        /// <summary>
        /// Lists the internal type codes for which fetch-block space is reserved; every other code
        /// returns false.
        /// </summary>
        internal static bool IsNeedFetchBlock([In] ushort DataType)
        {
            {
                bool IsNeedFetchBlock = default(bool);

                switch (DataType)
                {
                    case 6: // ntDate
                    case 7: // ntTime
                    case 8: // ntDateTime
                    case 13: // ntBlob
                    case 14: // ntMemo
                    case 20:
                    case 22: // ntByteString
                    case 23:
                    case 25: // ntWideString
                    case 26:
                    case 27: // ntBCD
                    case 28: // ntFMTBCD
                    case 30: // ntWideMemo
                        IsNeedFetchBlock = true;
                        break;
                    default:
                        IsNeedFetchBlock = false; break;
                }
                return IsNeedFetchBlock;
            }
        }

        /// <summary>
        /// Advances FetchBlockOffset past the space one field takes in the fetch block: a 4-byte
        /// prefix plus room that depends on the internal type. Any type code not listed asserts.
        /// The method is marked unsafe only because it takes sizeof(MYSQL_TIME).
        /// </summary>
        internal unsafe static void IncFetchBlockOffset(ref int FetchBlockOffset, TFieldDesc FieldDesc)
        {
            {
                int OldOffset;

                OldOffset = FetchBlockOffset;
                switch (FieldDesc.DataType) // Field type
                {
                    case 20:
                    case 23:
                    case 22: // ntByteString
                        // Byte strings take their Length plus 2 bytes, so Length 10 moves the
                        // offset by 4 + 10 + 2 = 16.
                        FetchBlockOffset = FetchBlockOffset + 4 + FieldDesc.Length + 2;
                        break;
                    case 25: // ntWideString
                    case 26:
                        // Wide strings reserve three bytes per character plus 3, so Length 10
                        // moves the offset by 4 + 30 + 3 = 37.
                        FetchBlockOffset = FetchBlockOffset + 4 + FieldDesc.Length * 3 + 3;
                        break;
                    case 13: // ntBlob
                    case 14: // ntMemo
                    case 30: // ntWideMemo
                        // Blob-like fields get a fixed piece rather than their full size: 255
                        // bytes for TinyBlob and MemData.DefaultPieceSize for the other listed
                        // types. A MySQL type missing here leaves the offset unchanged, and the
                        // check after the switch then asserts.
                        switch ((FieldDesc as TMySQLFieldDesc).MySQLType)
                        {
                            case TMySqlFieldType.mcTinyBlob:
                                FetchBlockOffset = FetchBlockOffset + 4 + 255;
                                break;
                            case TMySqlFieldType.mcMediumBlob:
                            case TMySqlFieldType.mcLongBlob:
                            case TMySqlFieldType.mcBlob:
                            case TMySqlFieldType.mcVarString:
                            case TMySqlFieldType.mcString:
                            case TMySqlFieldType.mcGeometry:
                                FetchBlockOffset = FetchBlockOffset + 4 + MemData.DefaultPieceSize;
                                break;
                        }
                        break;
                    case 6: // ntDate
                    case 7: // ntTime
                    case 8: // ntDateTime
                        FetchBlockOffset = FetchBlockOffset + 4 + sizeof(MYSQL_TIME);
                        break;
                    case 5: // ntFloat
                    case 27: // ntBCD
                    case 28: // ntFMTBCD
                        // Numeric text needs Length + Scale + 5 bytes, so Length 10 and Scale 2
                        // give 4 + 10 + 2 + 5 = 21.
                        FetchBlockOffset = FetchBlockOffset + 4 + FieldDesc.Length + FieldDesc.Scale + 5;
                        break;
                    default:
                        Borland.Delphi.Units.System.AssertError("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 1127); break;
                }
                // Every handled type adds more than the 4-byte prefix, so a growth of 4 or less
                // means no case applied. The assertion message carries the field number and the
                // type code.
                if ((FetchBlockOffset - OldOffset) <= 4)
                    Borland.Delphi.Units.System.AssertError(SysUtils.IntToStr(FieldDesc.FieldNo) + " " + SysUtils.IntToStr(FieldDesc.DataType), "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 1130);
            }
        }

        /// <summary>
        /// Prefixes the table with its catalog only when the catalog is non-empty and differs from
        /// DefaultCatalogName by ordinal, case-sensitive comparison; a null default counts as
        /// empty. With catalog shop and default main the result is
        /// QuoteIfNeed(shop).QuoteIfNeed(table), and with catalog main it is just the quoted table.
        /// </summary>
        public static string GenerateTableName([In] string CatalogName, [In] string TableName, [In] string DefaultCatalogName)
        {
            {
                string GenerateTableName = default(string);

                if ((!string.IsNullOrEmpty(CatalogName)) && (string.CompareOrdinal(CatalogName, DefaultCatalogName ?? "") != 0))
                    GenerateTableName = MemUtils._Format("%s.%s", new object[] { MySQLInfo.QuoteIfNeed(CatalogName), MySQLInfo.QuoteIfNeed(TableName) });
                else
                    GenerateTableName = MemUtils._Format("%s", new object[] { MySQLInfo.QuoteIfNeed(TableName) });
                return GenerateTableName;
            }
        }

        /// <summary>
        /// Maps a MySQL column type and its flags to an internal type code in InternalType, and
        /// reports through Fixed whether the value is fixed-length; only char sets Fixed. An
        /// unlisted MySQL type returns false and asserts, leaving InternalType as it was passed in.
        /// The Unicode flag is applied last, so any mapping that ends in ntString or ntMemo becomes
        /// ntWideString or ntWideMemo.
        /// </summary>
        public static bool ConvertMySQLTypeToInternalFormat([In] TMySqlFieldType MySQLType, [In] int FieldLengthInBytes, [In] int Decimals,
            [In] bool IsBinary, [In] bool IsUnsigned, [In] bool EnableBoolean, [In] bool OptimizedBigInt, [In] bool BinaryAsString,
            [In] bool Unicode, [In] bool EnableBCD, [In] bool EnableFMTBCD, [In] bool CheckPrecision, [In] int CharsetNr,
            ref ushort InternalType, ref bool Fixed)
        {
            bool ConvertMySQLTypeToInternalFormat = default(bool);

            Fixed = false;
            ConvertMySQLTypeToInternalFormat = true;
            switch (MySQLType)
            {
                case TMySqlFieldType.mcDecimal: // decimal
                case TMySqlFieldType.mcNewDecimal: // numeric, decimal, fixed
                    // With CheckPrecision, precision is derived from the byte length: one is taken
                    // off, and one more if there are decimals. Length 12 with 2 decimals gives 10,
                    // which fits ntBCD (at most 14 digits and 4 decimals) when EnableBCD is on.
                    // Longer values go to ntFMTBCD if that is enabled, otherwise to ntFloat.
                    // Without CheckPrecision, FMTBCD is preferred over BCD.
                    if (CheckPrecision)
                    {
                        int nPrecision;

                        nPrecision = FieldLengthInBytes - 1;
                        if (Decimals > 0)
                            nPrecision--;
                        if (EnableBCD && (nPrecision <= 14) && (Decimals <= 4))
                            // Can be represented as BCD
                            InternalType = 27; // ntBCD
                        else
                        if (EnableFMTBCD) // and another cases
                            InternalType = 28; // ntFMTBCD
                        else
                            InternalType = 5; // ntFloat
                    }
                    else
                    if (EnableFMTBCD)
                        InternalType = 28; // ntFMTBCD
                    else
                    if (EnableBCD)
                        InternalType = 27; // ntBCD
                    else
                        InternalType = 5; // ntFloat
                    break;
                case TMySqlFieldType.mcTiny: // tinyint
                    // Only a tinyint of length 1 becomes ntBoolean, and only with EnableBoolean;
                    // otherwise the sign flag decides between ntWord and ntShort.
                    if ((FieldLengthInBytes == 1) & EnableBoolean)
                        InternalType = 10; // ntBoolean
                    else
                    if (IsUnsigned)
                        InternalType = 9; // ntWord
                    else
                        InternalType = 2; // ntShort
                    break;
                case TMySqlFieldType.mcBit: // bit
                    // With OptimizedBigInt, a length of 11 or less is stored as ntInt; longer or
                    // unoptimised values use ntLargeint. The bigint case below follows the same
                    // rule.
                    if ((FieldLengthInBytes <= 11) & OptimizedBigInt)
                        InternalType = 4; // ntInt
                    else
                        InternalType = 11; // ntLargeint
                    break;
                case TMySqlFieldType.mcShort: // smallint
                    if (IsUnsigned)
                        InternalType = 9; // ntWord
                    else
                        InternalType = 3; // ntSmall
                    break;
                case TMySqlFieldType.mcLong: // int
                    if (IsUnsigned)
                        InternalType = 24; // ntLongWord
                    else
                        InternalType = 4; // ntInt
                    break;
                case TMySqlFieldType.mcLongLong: // bigint
                    if ((FieldLengthInBytes <= 11) & OptimizedBigInt)
                        InternalType = 4; // ntInt
                    else
                        InternalType = 11; // ntLargeint
                    break;
                case TMySqlFieldType.mcInt24: // mediumint
                    InternalType = 4; // ntInt
                    break;
                case TMySqlFieldType.mcFloat: // float
                    InternalType = 5; // ntFloat
                    break;
                case TMySqlFieldType.mcDouble: // double
                    InternalType = 5; // ntFloat
                    break;
                case TMySqlFieldType.mcVarChar:
                case TMySqlFieldType.mcVarString: // varchar
                    // Only binary columns with charset number 63 become byte strings, and
                    // BinaryAsString turns even those back into ntString.
                    if (IsBinary && (CharsetNr == 63) && !BinaryAsString)
                        InternalType = 22; // ntByteString
                    else
                        InternalType = 1; // ntString
                    break;
                case TMySqlFieldType.mcString: // char
                    if (IsBinary && (CharsetNr == 63) && !BinaryAsString)
                        InternalType = 21; // ntFixedByteString
                    else
                        InternalType = 1; // ntString
                    // char is the only type that reports a fixed-length value.
                    Fixed = true;
                    break;
                case TMySqlFieldType.mcTimeStamp: // timestamp
                    InternalType = 8; // ntDateTime
                    break;
                case TMySqlFieldType.mcDate: // date
                case TMySqlFieldType.mcNewDate:
                    InternalType = 6; // ntDate
                    break;
                case TMySqlFieldType.mcTime: // time
                    InternalType = 7; // ntTime
                    break;
                case TMySqlFieldType.mcDateTime: // datetime
                    InternalType = 8; // ntDateTime
                    break;
                case TMySqlFieldType.mcYear: // year
                    InternalType = 9; // ntWord
                    break;
                case TMySqlFieldType.mcNull: // NULL
                    InternalType = 1; // ntString
                    break;
                case TMySqlFieldType.mcEnum: // enum
                    InternalType = 1; // ntString
                    break;
                case TMySqlFieldType.mcSet: // set
                    InternalType = 1; // ntString
                    break;
                case TMySqlFieldType.mcTinyBlob:
                case TMySqlFieldType.mcMediumBlob:
                case TMySqlFieldType.mcLongBlob:
                case TMySqlFieldType.mcBlob: // blob
                case TMySqlFieldType.mcGeometry:
                    // Blob types, geometry included, split by the binary flag: binary gives ntBlob
                    // and text gives ntMemo, which becomes ntWideMemo once the Unicode step runs.
                    if (IsBinary)
                        InternalType = 13; // ntBlob
                    else
                        InternalType = 14; // ntMemo
                    break;
                default:
                    ConvertMySQLTypeToInternalFormat = false; break;
            }
            if (ConvertMySQLTypeToInternalFormat & Unicode)
                switch (InternalType)
                {
                    case 1: // ntString
                        InternalType = 25; // ntWideString
                        break;
                    case 14: // ntMemo
                        InternalType = 30; // ntWideMemo
                        break;
                }
            if (!ConvertMySQLTypeToInternalFormat)
                Borland.Delphi.Units.System.AssertError("Unknown MySQL datatype (" + SysUtils.IntToStr((int)MySQLType) + ")", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 1300);
            return ConvertMySQLTypeToInternalFormat;
        }

        /// <summary>
        /// Truncating division, so Remainder keeps the dividend's sign. The time formatting below
        /// passes only non-negative values; for example, 5400 divided by 3600 gives 1 with
        /// remainder 1800.
        /// </summary>
        internal static void DivMod(int Dividend, int Divisor, out int Result, out int Remainder)
        {
            Result = Dividend / Divisor;
            Remainder = Dividend - Result * Divisor;
        }

        /// <summary>
        /// Appends Value to SQL as a MySQL literal chosen by DataType, the internal type code. The
        /// NULL and zero-date checks come before the type switch, and an IsNull of true writes NULL
        /// without reading Value. String-like codes honour UseUnicode, while binary codes (0, 13,
        /// 21, 22, 23) never do. Integer codes are written with ToString and without quotes.
        /// </summary>
        public static void AppendValueToSQL(StringBuilder SQL, [In] ushort DataType, [In][Variant] object Value,
            [In] bool IsNull, [In] bool UseUnicode, [In] bool NeedBackslashes, [In] int ServerPrimaryVer)
        {
            if (IsNull)
                SQL.Append("NULL");
            else
            if (((DataType >= 6) && (DataType < 9)) && ((TDateTime)Value == ZeroDate))
                SQL.Append("'0000-00-00 00:00:00'");
            else switch (DataType)// Field type
                {
                    case 0:
                    case 13: // ntBlob
                    case 21: // ntFixedByteString
                    case 22: // ntByteString
                    case 23:
                        SQL.Append(EscapeAndQuoteVar(Value, false, NeedBackslashes));
                        break;
                    case 1: // ntString
                    case 14: // ntMemo
                    case 20:
                    case 25: // ntWideString
                    case 26:
                    case 30: // ntWideMemo
                        SQL.Append(EscapeAndQuoteVar(Value, UseUnicode, NeedBackslashes));
                        break;
                    case 2: // ntShort
                    case 3: // ntSmall
                    case 4: // ntInt
                        SQL.Append(Value.ToString());
                        break;
                    case 5: // ntFloat
                    case 12:
                        // Float values pass through ChangeDecimalSeparator, and its byte result is
                        // read back with Encoding.Default and written unquoted.
                        SQL.Append(Encoding.Default.GetString(ChangeDecimalSeparator(Value).Data));
                        break;
                    case 6: // ntDate
                        SQL.Append('\'');
                        SQL.Append(SysUtils.FormatDateTime("YYYY-MM-DD", (TDateTime)Value));
                        SQL.Append('\'');
                        break;
                    case 7: // ntTime
                        int Hour, Minute, Second;

                        // Time is a day fraction converted to whole seconds with rounding. Hours
                        // are not wrapped at 24, so 1.5 days prints '36:00:00'. A value of -0.0625
                        // days gives -5400 seconds, a leading '-', then 1 hour, 30 minutes and 0
                        // seconds, which is '-1:30:00'.
                        Second = (int)checked((long)Math.Round((double)(TDateTime)Value * 86400d));
                        if (Second >= 0)
                            SQL.Append('\'');
                        else
                        {
                            SQL.Append("'-");
                            Second = -Second;
                        }
                        DivMod(Second, 3600, out Hour, out Second);
                        DivMod(Second, 60, out Minute, out Second);
                        SQL.Append(SysUtils.IntToStr(Hour));
                        // Minutes and seconds are padded to two digits by writing ':0' before
                        // values under 10; the hour is never padded.
                        if (Minute >= 10)
                            SQL.Append(':');
                        else
                            SQL.Append(":0");
                        SQL.Append(SysUtils.IntToStr(Minute));
                        if (Second >= 10)
                            SQL.Append(':');
                        else
                            SQL.Append(":0");
                        SQL.Append(SysUtils.IntToStr(Second));
                        SQL.Append('\'');
                        break;
                    case 8: // ntDateTime
                        SQL.Append('\'');
                        // NN is the minutes specifier of FormatDateTime.
                        SQL.Append(SysUtils.FormatDateTime("YYYY-MM-DD HH:NN:SS", (TDateTime)Value));
                        SQL.Append('\'');
                        break;
                    case 9: // ntWord
                    case 24: // ntLongWord
                        SQL.Append(Value.ToString());
                        break;
                    case 10: // ntBoolean
                        // The bit-literal form needs both a server major version of 5 or more and
                        // __UseNewBooleanParamType.
                        if ((ServerPrimaryVer >= 5) && __UseNewBooleanParamType)
                            if ((bool)Value)
                                SQL.Append(@"b'1'");
                            else
                                SQL.Append(@"b'0'");
                        else
                        if ((bool)Value)
                            SQL.Append('1');
                        else
                            SQL.Append('0');
                        break;
                    case 11: // ntLargeint
                    case 15:
                    case 16:
                    case 17:
                    case 18:
                    case 19:
                        SQL.Append(Value.ToString());
                        break;
                    case 27: // ntBCD
                        // BCD values go through CurrToStr before the separator change and are
                        // written unquoted.
                        SQL.Append(Encoding.Default.GetString(ChangeDecimalSeparator(SysUtils.CurrToStr((Currency)Value)).Data));
                        break;
                    case 28: // ntFMTBCD
                        string FmtBcdStr;
                        FmtBcdStr = Value.ToString();
                        FmtBcdStr = Encoding.Default.GetString(ChangeDecimalSeparator(FmtBcdStr).Data);
                        // Restores a missing leading zero, so '-.5' becomes '-0.5' and '.25'
                        // becomes '0.25'; other strings are written unchanged.
                        if ((FmtBcdStr[ 0] == '-') && (FmtBcdStr[ 1] == '.'))
                        {
                            SQL.Append("-0.");
                            SQL.Append(FmtBcdStr, 2, FmtBcdStr.Length - 2);
                        }
                        else
                        if (FmtBcdStr[ 0] == '.')
                        {
                            SQL.Append('0');
                            SQL.Append(FmtBcdStr);
                        }
                        else
                            SQL.Append(FmtBcdStr);
                        break;
                    case 29:
                    default:
                        SQL.Append(Value.ToString());
                        break;
                }
        }

        /// <summary>
        /// Renders one value as a MySQL literal in an AnsiString. It always passes NeedBackslashes
        /// as false, so quotes are doubled rather than backslash-escaped, and the text is turned
        /// into bytes with Encoding.Default. An ntString value O'Neil gives 'O''Neil'.
        /// </summary>
        public static AnsiString ValueToSQL([In] ushort DataType, [In][Variant] object Value, [In] bool IsNull, [In] bool UseUnicode,
            [In] int ServerPrimaryVer)
        {
            {
                AnsiString Result = default(AnsiString);

                StringBuilder SQL;

                SQL = new StringBuilder();
                try
                {
                    AppendValueToSQL(SQL, DataType, Value, IsNull, UseUnicode, false, ServerPrimaryVer);
                    Result.Data = Encoding.Default.GetBytes(SQL.ToString());
                }
                finally { TObjectHelper.Free(SQL); }
                return Result;
            }
        }

        /// <summary>
        /// Frees the shared MySQLInfo; the static constructor registers this method with
        /// _Finalization.
        /// </summary>
        public static void Finalization()
        {
            MySQLInfo.Free();
        }

        /// <summary>
        /// Creates the ZeroDate sentinel and the MySQLInfo instance that the rest of the class
        /// relies on; the static constructor calls it after registering Finalization.
        /// </summary>
        public static void __Init()
        {
            ZeroDate = SysUtils.EncodeDate(100, 1, 1);
            MySQLInfo = new TMySQLInfo();
        }
    }
}
