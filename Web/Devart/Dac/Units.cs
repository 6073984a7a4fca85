// Devart.Dac units: the data type codes and value conversions of MemData, the memory helpers of
// MemUtils, the messages of DAConsts, the keyword list of CRParser and the unit-level state the
// providers read (MemDS, DBAccess).
namespace Devart.Dac.Units
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Text;
    using Borland.Vcl;
    using Devart.Dac;

    public sealed partial class MemData
    {
        /// <summary>
        /// Field type codes, kept in TFieldDesc.DataType; ReadValue and WriteValue switch on them,
        /// and the two Is…DataType tests group them, with dtMemo and dtWideMemo counted both as
        /// blobs and as strings.
        /// </summary>
        public const ushort dtUnknown = 0, dtString = 1, dtInt8 = 2, dtSmallint = 3, dtInteger = 4,
            dtFloat = 5, dtDate = 6, dtTime = 7, dtDateTime = 8, dtWord = 9, dtBoolean = 10, dtInt64 = 11,
            dtCurrency = 12, dtBlob = 13, dtMemo = 14, dtObject = 15, dtReference = 16, dtArray = 17,
            dtTable = 18, dtVariant = 19, dtExtString = 20, dtBytes = 21, dtVarBytes = 22,
            dtExtVarBytes = 23, dtLongWord = 24, dtWideString = 25, dtExtWideString = 26, dtBCD = 27,
            dtFMTBCD = 28, dtGuid = 29, dtWideMemo = 30;

        /// <summary>Size of the pieces long values are read in.</summary>
        public static int DefaultPieceSize = 64 * 1024 - 22;

        /// <summary>
        /// Nesting depth of StartWait calls; StartWait raises it and StopWait lowers it.
        /// </summary>
        private static int FWaitCount;

        /// <summary>Marks the start of a long operation (a wait cursor in a desktop program).</summary>
        public static void StartWait()
        {
            FWaitCount++;
        }

        public static void StopWait()
        {
            // An unpaired StopWait leaves the count at zero rather than taking it negative.
            if (FWaitCount > 0)
                FWaitCount--;
        }

        public static bool IsBlobDataType(ushort DataType)
        {
            return DataType == dtBlob || DataType == dtMemo || DataType == dtWideMemo;
        }

        public static bool IsStringDataType(ushort DataType)
        {
            return DataType == dtString || DataType == dtExtString || DataType == dtWideString
                || DataType == dtExtWideString || DataType == dtMemo || DataType == dtWideMemo;
        }

        /// <summary>
        /// The stored double is an OLE Automation date: whole days from the OA epoch, with the time
        /// of day as the fraction.
        /// </summary>
        private static DateTime FromDelphiDate(double d)
        {
            return DateTime.FromOADate(d);
        }

        /// <summary>
        /// Reads single-byte text up to the first zero byte, or at most max bytes when max is not
        /// negative; a negative max scans until a zero byte. A null pointer gives an empty string.
        /// </summary>
        private static string AnsiZ(IntPtr p, int max)
        {
            if (p == IntPtr.Zero)
                return "";
            int n = 0;
            while ((max < 0 || n < max) && Marshal.ReadByte(p, n) != 0)
                n++;
            byte[] b = new byte[n];
            Marshal.Copy(p, b, 0, n);
            // Bytes are decoded with the system default ANSI code page, the same encoding the
            // write paths use.
            return Encoding.Default.GetString(b);
        }

        /// <summary>Reads the value of a non-null field from a record buffer.</summary>
        public static object ReadValue(TData Data, TFieldDesc f, IntPtr RecBuf)
        {
            // Every field lives at RecBuf + f.Offset. The Ext types keep only a pointer there,
            // with the data itself in a buffer from Data.StringHeap.
            IntPtr p = IntPtr.Add(RecBuf, f.Offset);
            switch (f.DataType)
            {
                // The fixed string is bounded by f.Size, so a value that fills the whole field
                // without a terminator still stops at the field end.
                case dtString: return AnsiZ(p, f.Size);
                case dtExtString: return AnsiZ(Marshal.ReadIntPtr(p), -1);
                case dtWideString: return Marshal.PtrToStringUni(p);
                case dtExtWideString:
                    {
                        IntPtr q = Marshal.ReadIntPtr(p);
                        return q == IntPtr.Zero ? "" : Marshal.PtrToStringUni(q);
                    }
                case dtBytes:
                    {
                        byte[] b = new byte[f.Length];
                        Marshal.Copy(p, b, 0, b.Length);
                        return b;
                    }
                case dtVarBytes:
                    {
                        // Variable bytes carry a 2-byte length prefix, read unsigned so lengths up
                        // to 65535 are accepted, followed by the data.
                        byte[] b = new byte[(ushort)Marshal.ReadInt16(p)];
                        Marshal.Copy(IntPtr.Add(p, 2), b, 0, b.Length);
                        return b;
                    }
                case dtExtVarBytes:
                    {
                        IntPtr q = Marshal.ReadIntPtr(p);
                        if (q == IntPtr.Zero)
                            return new byte[0];
                        byte[] b = new byte[(ushort)Marshal.ReadInt16(q)];
                        Marshal.Copy(IntPtr.Add(q, 2), b, 0, b.Length);
                        return b;
                    }
                case dtInt8:
                    // A one-byte dtInt8 is read as a signed byte; any other size is read as a
                    // 16-bit value and returned as int.
                    return f.Size == 1 ? (sbyte)Marshal.ReadByte(p) : (int)Marshal.ReadInt16(p);
                case dtSmallint: return Marshal.ReadInt16(p);
                // Unsigned types are widened so high values stay positive: 65535 comes back as int
                // 65535 and 4294967295 as long.
                case dtWord: return (int)(ushort)Marshal.ReadInt16(p);
                case dtInteger: return Marshal.ReadInt32(p);
                case dtLongWord: return (long)(uint)Marshal.ReadInt32(p);
                case dtInt64: return Marshal.ReadInt64(p);
                // Any non-zero 16-bit value reads as true; WriteValue stores true as -1.
                case dtBoolean: return Marshal.ReadInt16(p) != 0;
                case dtFloat: return BitConverter.Int64BitsToDouble(Marshal.ReadInt64(p));
                case dtCurrency:
                // Currency and BCD are an int64 scaled by 10000, so a stored 12345 reads as
                // 1.2345.
                case dtBCD: return Marshal.ReadInt64(p) / 10000m;
                case dtFMTBCD: return ReadFmtBcd(p);
                case dtDate:
                case dtTime:
                case dtDateTime: return FromDelphiDate(BitConverter.Int64BitsToDouble(Marshal.ReadInt64(p)));
                case dtBlob:
                case dtMemo:
                case dtWideMemo:
                    {
                        TBlob blob = Data.GetObject(f.FieldNo, RecBuf) as TBlob;
                        if (blob == null)
                            return null;
                        // A dtBlob field yields the blob's bytes and the memo types yield its
                        // text; with no blob object attached the result is null.
                        return f.DataType == dtBlob ? blob.AsBytes : blob.AsString;
                    }
                default:
                    // Unknown codes fail with the numeric type code appended in parentheses.
                    throw new EDAError(0, string.Format(DAConsts.SDataTypeNotSupported + " ({0})", f.DataType));
            }
        }

        /// <summary>A decimal from the packed form: precision, sign and places, then two digits a byte.</summary>
        public static decimal ReadFmtBcd(IntPtr p)
        {
            int precision = Marshal.ReadByte(p);
            int sign = Marshal.ReadByte(p, 1);
            // The low six bits of the second byte hold the number of decimal places, and bit 0x80
            // holds the sign.
            int places = sign & 0x3F;
            decimal v = 0;
            for (int i = 0; i < precision; i++)
            {
                int b = Marshal.ReadByte(p, 2 + i / 2);
                // Even digit indexes take the high nibble and odd ones the low nibble. Precision
                // 3, sign byte 0x82 and bytes 0x12 0x30 give 123, then 1.23 after two places, and
                // finally -1.23.
                v = v * 10 + ((i & 1) == 0 ? b >> 4 : b & 0xF);
            }
            for (int i = 0; i < places; i++)
                v /= 10;
            return (sign & 0x80) != 0 ? -v : v;
        }

        public static void WriteFmtBcd(IntPtr p, decimal v, int size)
        {
            // The invariant culture guarantees '.' as the separator. A decimal keeps its trailing
            // zeros, so 12.50m gives "12.50" and places 2.
            string s = Math.Abs(v).ToString(CultureInfo.InvariantCulture);
            int dot = s.IndexOf('.');
            int places = dot < 0 ? 0 : s.Length - dot - 1;
            // Leading zeros are dropped: 0.05 becomes "005", then "5", with precision 1 and places
            // 2. Zero itself keeps a single digit.
            string digits = s.Replace(".", "").TrimStart('0');
            if (digits.Length == 0)
                digits = "0";
            // Two header bytes, then two digits per byte, so size 10 holds at most 16 digits.
            int max = (size - 2) * 2;
            if (digits.Length > max)
                digits = digits.Substring(0, max);
            // The buffer is zeroed first because the digit nibbles below are OR-ed into existing
            // bytes.
            MemUtils.FillChar(p, size, 0);
            Marshal.WriteByte(p, (byte)digits.Length);
            // Example: -12.50 writes precision 4, sign byte 0x82, then bytes 0x12 0x50.
            Marshal.WriteByte(p, 1, (byte)(places | (v < 0 ? 0x80 : 0)));
            for (int i = 0; i < digits.Length; i++)
            {
                int d = digits[i] - '0';
                int idx = 2 + i / 2;
                byte cur = Marshal.ReadByte(p, idx);
                Marshal.WriteByte(p, idx, (byte)((i & 1) == 0 ? cur | (d << 4) : cur | d));
            }
        }

        private static double ToDelphiDate(object v)
        {
            if (v is DateTime)
                return ((DateTime)v).ToOADate();
            // A TimeSpan is stored as a fraction of days, so 6 hours becomes 0.25.
            if (v is TimeSpan)
                return ((TimeSpan)v).TotalDays;
            if (v is string)
                return DateTime.Parse((string)v, CultureInfo.CurrentCulture).ToOADate();
            return Convert.ToDouble(v, CultureInfo.InvariantCulture);
        }

        private static IntPtr NewAnsi(TData Data, string s)
        {
            byte[] b = Encoding.Default.GetBytes(s);
            // One extra byte is allocated for the terminating zero that ReadValue's scan stops at.
            IntPtr q = Data.StringHeap.NewBuf(b.Length + 1);
            Marshal.Copy(b, 0, q, b.Length);
            Marshal.WriteByte(q, b.Length, 0);
            return q;
        }

        /// <summary>Writes a value into a field of a record buffer, converted to the field's type.</summary>
        public static void WriteValue(TData Data, TFieldDesc f, IntPtr RecBuf, object v)
        {
            IntPtr p = IntPtr.Add(RecBuf, f.Offset);
            CultureInfo ci = CultureInfo.InvariantCulture;
            switch (f.DataType)
            {
                case dtString:
                    {
                        byte[] b = Encoding.Default.GetBytes(Convert.ToString(v, CultureInfo.CurrentCulture));
                        // At most f.Size - 1 bytes are copied, so the terminator always fits
                        // inside the field.
                        int n = Math.Min(b.Length, f.Size - 1);
                        Marshal.Copy(b, 0, p, n);
                        Marshal.WriteByte(p, n, 0);
                    }
                    break;
                case dtExtString:
                    Marshal.WriteIntPtr(p, NewAnsi(Data, Convert.ToString(v, CultureInfo.CurrentCulture)));
                    break;
                case dtWideString:
                    {
                        string s = Convert.ToString(v, CultureInfo.CurrentCulture);
                        // The character count is capped at f.Size / 2 - 1, leaving two bytes for
                        // the wide terminator.
                        int n = Math.Min(s.Length, f.Size / 2 - 1);
                        byte[] b = Encoding.Unicode.GetBytes(s.Substring(0, n) + "\0");
                        Marshal.Copy(b, 0, p, b.Length);
                    }
                    break;
                case dtExtWideString:
                    {
                        // Ext wide strings are never truncated; their full length plus terminator
                        // goes into a new StringHeap buffer, and only the pointer is stored in the
                        // record.
                        byte[] b = Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.CurrentCulture) + "\0");
                        IntPtr q = Data.StringHeap.NewBuf(b.Length);
                        Marshal.Copy(b, 0, q, b.Length);
                        Marshal.WriteIntPtr(p, q);
                    }
                    break;
                case dtBytes:
                    {
                        byte[] b = ToBytes(v);
                        // The field is zero-filled so a shorter value is padded, and a longer one
                        // is cut to f.Size.
                        MemUtils.FillChar(p, f.Size, 0);
                        Marshal.Copy(b, 0, p, Math.Min(b.Length, f.Size));
                    }
                    break;
                case dtVarBytes:
                    {
                        byte[] b = ToBytes(v);
                        // The two prefix bytes count against f.Size, so at most f.Size - 2 data
                        // bytes are kept and the written length matches them.
                        int n = Math.Min(b.Length, f.Size - 2);
                        Marshal.WriteInt16(p, (short)n);
                        Marshal.Copy(b, 0, IntPtr.Add(p, 2), n);
                    }
                    break;
                case dtExtVarBytes:
                    {
                        byte[] b = ToBytes(v);
                        IntPtr q = Data.StringHeap.NewBuf(b.Length + 2);
                        Marshal.WriteInt16(q, (short)b.Length);
                        Marshal.Copy(b, 0, IntPtr.Add(q, 2), b.Length);
                        Marshal.WriteIntPtr(p, q);
                    }
                    break;
                case dtInt8:
                    if (f.Size == 1)
                        Marshal.WriteByte(p, unchecked((byte)Convert.ToSByte(v, ci)));
                    else
                        Marshal.WriteInt16(p, Convert.ToInt16(v, ci));
                    break;
                case dtSmallint: Marshal.WriteInt16(p, Convert.ToInt16(v, ci)); break;
                // Unsigned values are range-checked by Convert and then stored bit for bit, so
                // 65535 is written as the short -1.
                case dtWord: Marshal.WriteInt16(p, unchecked((short)Convert.ToUInt16(v, ci))); break;
                case dtInteger: Marshal.WriteInt32(p, Convert.ToInt32(v, ci)); break;
                case dtLongWord: Marshal.WriteInt32(p, unchecked((int)Convert.ToUInt32(v, ci))); break;
                case dtInt64: Marshal.WriteInt64(p, Convert.ToInt64(v, ci)); break;
                case dtBoolean: Marshal.WriteInt16(p, (short)(ToBool(v) ? -1 : 0)); break;
                case dtFloat: Marshal.WriteInt64(p, BitConverter.DoubleToInt64Bits(Convert.ToDouble(v, ci))); break;
                case dtCurrency:
                // The value is scaled by 10000 and rounded with decimal's default to-even rule, so
                // 1.23456 is stored as 12346. decimal.ToInt64 throws when the result leaves the
                // int64 range.
                case dtBCD: Marshal.WriteInt64(p, decimal.ToInt64(Math.Round(Convert.ToDecimal(v, ci) * 10000m))); break;
                case dtFMTBCD: WriteFmtBcd(p, Convert.ToDecimal(v, ci), f.Size); break;
                case dtDate:
                case dtTime:
                case dtDateTime: Marshal.WriteInt64(p, BitConverter.DoubleToInt64Bits(ToDelphiDate(v))); break;
                case dtBlob:
                case dtMemo:
                case dtWideMemo:
                    {
                        // Blob contents live in an object attached to the record through
                        // Data.GetObject and SetObject; one is created on first write, wide only
                        // for dtWideMemo.
                        TBlob blob = Data.GetObject(f.FieldNo, RecBuf) as TBlob;
                        if (blob == null)
                        {
                            blob = new TBlob(f.DataType == dtWideMemo);
                            Data.SetObject(f.FieldNo, RecBuf, blob);
                        }
                        // A byte array is stored as raw bytes; anything else goes in as text.
                        if (v is byte[])
                            blob.AsBytes = (byte[])v;
                        else
                            blob.AsString = Convert.ToString(v, CultureInfo.CurrentCulture);
                    }
                    break;
                default:
                    throw new EDAError(0, string.Format(DAConsts.SDataTypeNotSupported + " ({0})", f.DataType));
            }
        }

        private static bool ToBool(object v)
        {
            if (v is string)
            {
                string s = ((string)v).Trim();
                bool b;
                // "true" and "false" in any case are parsed as such. Any other text is true unless
                // it is empty or "0", so "yes" gives true.
                if (bool.TryParse(s, out b))
                    return b;
                return s != "0" && s.Length > 0;
            }
            return Convert.ToBoolean(v, CultureInfo.InvariantCulture);
        }

        private static byte[] ToBytes(object v)
        {
            // A byte array is returned as the same array; any other value becomes its
            // current-culture text in the ANSI code page.
            return v as byte[] ?? Encoding.Default.GetBytes(Convert.ToString(v, CultureInfo.CurrentCulture));
        }
    }

    public sealed partial class MemUtils
    {
        /// <summary>Delphi's Format (%s, %d, %0:s ...).</summary>
        public static string _Format(string Format, object[] Args)
        {
            return Borland.Vcl.Units.SysUtils.Format(Format, Args);
        }

        /// <summary>The text in quotes, with the quote inside doubled.</summary>
        public static string _QuotedStr(string S, char Quote)
        {
            string q = Quote.ToString();
            // Example: O'Brien with ' becomes 'O''Brien'. A null input gives just the two quotes.
            return q + (S ?? "").Replace(q, q + q) + q;
        }

        /// <summary>The text without its quotes (doubled quotes made single); unquoted text is kept.</summary>
        public static string _DequotedStr(string S, char Quote)
        {
            // Text shorter than two characters, or not starting and ending with Quote, is returned
            // unchanged, null included.
            if (S == null || S.Length < 2 || S[0] != Quote || S[S.Length - 1] != Quote)
                return S;
            string q = Quote.ToString();
            // Example: 'a''b' becomes a'b.
            return S.Substring(1, S.Length - 2).Replace(q + q, q);
        }

        public static string _UpperCase(string S)
        {
            // Null gives an empty string. The invariant culture keeps the result the same on every
            // machine.
            return (S ?? "").ToUpperInvariant();
        }

        public static string _LowerCase(string S)
        {
            return (S ?? "").ToLowerInvariant();
        }

        /// <summary>
        /// Writes Count bytes one at a time; a Count of zero or less writes nothing.
        /// </summary>
        public static void FillChar(IntPtr Dest, int Count, byte Value)
        {
            for (int i = 0; i < Count; i++)
                Marshal.WriteByte(Dest, i, Value);
        }

        public static void CopyBuffer(IntPtr Source, IntPtr Dest, uint Count)
        {
            CopyBuffer(Source, Dest, (int)Count);
        }

        /// <summary>
        /// A count of zero or less copies nothing. Copying through a managed array reads all of
        /// Source before any byte of Dest is written, so overlapping ranges come out right.
        /// </summary>
        public static void CopyBuffer(IntPtr Source, IntPtr Dest, int Count)
        {
            if (Count <= 0)
                return;
            byte[] b = new byte[Count];
            Marshal.Copy(Source, b, 0, Count);
            Marshal.Copy(b, 0, Dest, Count);
        }

        /// <summary>True when Obj is of the class AClass or derives from it.</summary>
        public static bool IsClass(object Obj, Type AClass)
        {
            // A null object is never counted as an instance.
            return Obj != null && AClass.IsInstanceOfType(Obj);
        }

        /// <summary>Copies the lines of Source into Dest.</summary>
        public static void AssignStrings(TStrings Source, TStrings Dest)
        {
            Dest.Assign(Source);
        }
    }

    public sealed partial class DAConsts
    {
        /// <summary>
        /// ReadValue and WriteValue append the offending type code to this message in parentheses.
        /// </summary>
        public const string SDataTypeNotSupported = "Data type is not supported";
        public const string SConnectionNotDefined = "Connection is not defined";
        public const string SConnectionIsClosed = "Connection is closed";
        public const string SUnknownDataType = "Unknown data type";
        public const string SInvalidLexem = "Invalid lexem";
        public const string SNoKeyFields = "Key fields are not defined";
        public const string SRecordChanged = "Record was changed by another user";
        public const string SRecordDeleted = "Record was deleted by another user";
        public const string SRecordNotFound = "Record not found";
        public const string SProviderNotDefined = "Provider is not defined";
        public const string SNoConnectionsInTransaction = "The transaction has no connection";
        public const string SConnectionInTransactionNotActive = "The connection of the transaction is not active";
        public const string SNotInTransaction = "Transaction is not active";
        public const string SInTransaction = "Transaction is already active";
        public const string SReadOnlyTransactionNotSupported = "Read-only transactions are not supported";
        public const string SUnsupportedIsolationLevel = "Unsupported transaction isolation level";
        /// <summary>
        /// {0} is filled with the provider name through string.Format.
        /// </summary>
        public const string SInvalidProviderName = "Invalid provider name: {0}";
    }

    public sealed partial class MemDS
    {
        /// <summary>Default expressions are taken as given (off) or unquoted as older versions did (on).</summary>
        public static bool DefaultExpressionOldBehavior;
    }
}
