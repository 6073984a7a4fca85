// Stand-in for the Borland RTL of Delphi for .NET: the FMTBcd and SqlTimSt units. TBcd is the
// packed decimal record (Precision digits, two per Fraction byte, high nibble first;
// SignSpecialPlaces: bit 7 the sign, bits 0..5 the digits after the point); TSQLTimeStamp the
// date-time record. Written from the providers' calls.
using System;
using System.Globalization;
using System.Text;
using Borland.Delphi;

namespace Borland.Vcl
{
    public struct TBcd : IConvertible
    {
        public const int FractionSize = 32;

        public byte Precision;
        public byte SignSpecialPlaces;
        private byte[] fraction;

        /// <summary>Gives the record its own, zeroed digit array.</summary>
        public void __Initialize__() { fraction = new byte[FractionSize]; }

        /// <summary>Gives the record its own copy of the digit array after it was copied from another.</summary>
        public void __nc8d204cec111633a37a5c28c() { fraction = fraction == null ? new byte[FractionSize] : (byte[])fraction.Clone(); }

        public byte get_Fraction(int Index) { return fraction == null ? (byte)0 : fraction[Index]; }

        public bool IsNegative { get { return (SignSpecialPlaces & 0x80) != 0; } }
        public int Scale { get { return SignSpecialPlaces & 0x3F; } }

        /// <summary>The record as 34 bytes: precision, sign and places, then the 32 fraction bytes.</summary>
        public static byte[] ToBytes(TBcd Bcd)
        {
            byte[] b = new byte[2 + FractionSize];
            b[0] = Bcd.Precision;
            b[1] = Bcd.SignSpecialPlaces;
            if (Bcd.fraction != null) Buffer.BlockCopy(Bcd.fraction, 0, b, 2, FractionSize);
            return b;
        }

        public static TBcd FromBytes(byte[] Bytes)
        {
            TBcd r = new TBcd();
            r.Precision = Bytes[0];
            r.SignSpecialPlaces = Bytes[1];
            r.fraction = new byte[FractionSize];
            Buffer.BlockCopy(Bytes, 2, r.fraction, 0, Math.Min(FractionSize, Bytes.Length - 2));
            return r;
        }

        internal int Digit(int i)
        {
            byte b = get_Fraction(i >> 1);
            return (i & 1) == 0 ? b >> 4 : b & 0x0F;
        }

        internal static TBcd FromDigits(string digits, int scale, bool negative)
        {
            TBcd r = new TBcd();
            if (digits.Length > 2 * FractionSize) throw new EBcdOverflowException(Borland.Vcl.Units.DBConsts.SBcdOverflow);
            r.fraction = new byte[FractionSize];
            for (int i = 0; i < digits.Length; i++)
            {
                int d = digits[i] - '0';
                r.fraction[i >> 1] |= (byte)((i & 1) == 0 ? d << 4 : d);
            }
            r.Precision = (byte)digits.Length;
            r.SignSpecialPlaces = (byte)((negative ? 0x80 : 0) | (scale & 0x3F));
            return r;
        }

        /// <summary>Digits before and after the point, e.g. "-12.340".</summary>
        public override string ToString() { return ToString(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator); }

        internal string ToString(string separator)
        {
            int scale = Scale, prec = Precision;
            StringBuilder intPart = new StringBuilder(), fracPart = new StringBuilder();
            for (int i = 0; i < prec; i++)
                (i < prec - scale ? intPart : fracPart).Append((char)('0' + Digit(i)));
            string ip = intPart.ToString().TrimStart('0');
            string fp = fracPart.ToString().TrimEnd('0');
            if (ip.Length == 0) ip = "0";
            bool zero = ip == "0" && fp.Length == 0;
            return (IsNegative && !zero ? "-" : "") + ip + (fp.Length > 0 ? separator + fp : "");
        }

        public decimal ToDecimal() { return decimal.Parse(ToString(), NumberStyles.Number, CultureInfo.InvariantCulture); }

        TypeCode IConvertible.GetTypeCode() { return TypeCode.Decimal; }
        bool IConvertible.ToBoolean(IFormatProvider p) { return ToDecimal() != 0; }
        byte IConvertible.ToByte(IFormatProvider p) { return Convert.ToByte(ToDecimal()); }
        char IConvertible.ToChar(IFormatProvider p) { throw new InvalidCastException(); }
        DateTime IConvertible.ToDateTime(IFormatProvider p) { throw new InvalidCastException(); }
        decimal IConvertible.ToDecimal(IFormatProvider p) { return ToDecimal(); }
        double IConvertible.ToDouble(IFormatProvider p) { return double.Parse(ToString(), CultureInfo.InvariantCulture); }
        short IConvertible.ToInt16(IFormatProvider p) { return Convert.ToInt16(ToDecimal()); }
        int IConvertible.ToInt32(IFormatProvider p) { return Convert.ToInt32(ToDecimal()); }
        long IConvertible.ToInt64(IFormatProvider p) { return Convert.ToInt64(ToDecimal()); }
        sbyte IConvertible.ToSByte(IFormatProvider p) { return Convert.ToSByte(ToDecimal()); }
        float IConvertible.ToSingle(IFormatProvider p) { return float.Parse(ToString(), CultureInfo.InvariantCulture); }
        string IConvertible.ToString(IFormatProvider p) { return ToString(NumberFormatInfo.GetInstance(p).NumberDecimalSeparator); }
        object IConvertible.ToType(Type t, IFormatProvider p) { return t == typeof(TBcd) ? this : Convert.ChangeType(ToDecimal(), t, p); }
        ushort IConvertible.ToUInt16(IFormatProvider p) { return Convert.ToUInt16(ToDecimal()); }
        uint IConvertible.ToUInt32(IFormatProvider p) { return Convert.ToUInt32(ToDecimal()); }
        ulong IConvertible.ToUInt64(IFormatProvider p) { return Convert.ToUInt64(ToDecimal()); }
    }

    public class EBcdException : Exception { public EBcdException(string msg) : base(msg) { } }
    public class EBcdOverflowException : EBcdException { public EBcdOverflowException(string msg) : base(msg) { } }

    /// <summary>A date and time with fractions (SQL TIMESTAMP); Fractions are milliseconds.</summary>
    public struct TSQLTimeStamp
    {
        public short Year;
        public ushort Month;
        public ushort Day;
        public ushort Hour;
        public ushort Minute;
        public ushort Second;
        public uint Fractions;

        public TDateTime ToDateTime()
        {
            if (Year == 0 && Month == 0 && Day == 0) return new TDateTime(0);
            TDateTime r;
            if (!Borland.Vcl.Units.DateUtils.TryEncodeDateTime((ushort)Year, Month, Day, Hour, Minute, Second, (ushort)Math.Min(Fractions, 999u), out r))
                throw new EConvertError("Invalid SQL timestamp");
            return r;
        }

        public override string ToString() { return Borland.Vcl.Units.SysUtils.DateTimeToStr(ToDateTime()); }
    }
}

namespace Borland.Vcl.Units
{
    public sealed class FMTBcd
    {
        public static TBcd NullBcd() { return TBcd.FromDigits(string.Empty, 0, false); }

        /// <summary>Reads an optionally signed decimal number with the local or an invariant point.</summary>
        public static TBcd StrToBcd(string s)
        {
            string t = SysUtils.Trim(s);
            bool neg = false;
            if (t.StartsWith("-") || t.StartsWith("+")) { neg = t[0] == '-'; t = t.Substring(1); }
            string sep = t.Contains(SysUtils.DecimalSeparator) ? SysUtils.DecimalSeparator : ".";
            int p = t.IndexOf(sep, StringComparison.Ordinal);
            string ip = p < 0 ? t : t.Substring(0, p);
            string fp = p < 0 ? string.Empty : t.Substring(p + sep.Length);
            if (ip.Length + fp.Length == 0) throw new EBcdException("'" + s + "' is not a valid BCD value");
            foreach (char c in ip + fp)
                if (c < '0' || c > '9') throw new EBcdException("'" + s + "' is not a valid BCD value");
            ip = ip.TrimStart('0');
            if (ip.Length + fp.Length == 0) ip = "0";
            return TBcd.FromDigits(ip + fp, fp.Length, neg);
        }

        public static string BcdToStr(TBcd Bcd) { return Bcd.ToString(SysUtils.DecimalSeparator); }

        public static int BcdScale(TBcd Bcd) { return Bcd.Scale; }

        /// <summary>
        /// Fits a BCD to Precision digits with Places after the point, rounding half away from zero;
        /// false when the integer part does not fit.
        /// </summary>
        public static bool NormalizeBcd(TBcd InBcd, ref TBcd OutBcd, ushort Precision, ushort Places)
        {
            int scale = InBcd.Scale;
            StringBuilder ip = new StringBuilder(), fp = new StringBuilder();
            for (int i = 0; i < InBcd.Precision; i++)
                (i < InBcd.Precision - scale ? ip : fp).Append((char)('0' + InBcd.Digit(i)));
            string intDigits = ip.ToString().TrimStart('0');
            string frac = fp.ToString();
            bool roundUp = frac.Length > Places && frac[Places] >= '5';
            frac = frac.Length > Places ? frac.Substring(0, Places) : frac.PadRight(Places, '0');
            char[] all = (intDigits + frac).ToCharArray();
            if (roundUp)
            {
                int k = all.Length - 1;
                while (k >= 0 && all[k] == '9') all[k--] = '0';
                if (k >= 0) all[k]++;
                else { all = ("1" + new string(all)).ToCharArray(); }
            }
            string digits = new string(all);
            int intLen = digits.Length - Places;
            if (intLen > Precision - Places) return false;
            digits = digits.PadLeft(Precision, '0');
            OutBcd = TBcd.FromDigits(digits, Places, InBcd.IsNegative && digits.Trim('0').Length > 0);
            return true;
        }

        public static object VarFMTBcdCreate(TBcd Bcd) { return Bcd; }

        public static void VarFMTBcdCreate(ref object ADest, TBcd Bcd) { ADest = Bcd; }
    }

    public sealed class SqlTimSt
    {
        public static TSQLTimeStamp NullSQLTimeStamp() { return new TSQLTimeStamp(); }

        public static void VarSQLTimeStampCreate(ref object ADest, TSQLTimeStamp Value) { ADest = Value; }
    }
}
