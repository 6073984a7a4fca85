// Stand-in for Microsoft SQL Server: the T-SQL data types, how their values are kept in SQLite and how
// CAST/CONVERT turn one into another.
using System;
using System.Globalization;
using System.Text;

namespace SqlServerStandIn
{
    public enum TKind
    {
        Unknown, Bit, TinyInt, SmallInt, Int, BigInt, Decimal, Money, SmallMoney, Float, Real,
        DateTime, SmallDateTime, Date, Char, VarChar, NChar, NVarChar, Text, NText, Binary, VarBinary, Image, Guid, Xml
    }

    /// <summary>A T-SQL data type. Length -1 stands for max.</summary>
    public sealed class TType
    {
        public readonly TKind Kind;
        public readonly int Length;
        public readonly byte Precision, Scale;

        public TType(TKind kind, int length = 0, byte precision = 0, byte scale = 0)
        {
            Kind = kind; Length = length; Precision = precision; Scale = scale;
        }

        public static readonly TType Int = new TType(TKind.Int), BigInt = new TType(TKind.BigInt), Bit = new TType(TKind.Bit),
            Float = new TType(TKind.Float), DateTime = new TType(TKind.DateTime), NVarChar = new TType(TKind.NVarChar, 4000),
            VarChar = new TType(TKind.VarChar, 8000), NVarCharMax = new TType(TKind.NVarChar, -1), Money = new TType(TKind.Money),
            Guid = new TType(TKind.Guid), VarBinary = new TType(TKind.VarBinary, -1), Decimal = new TType(TKind.Decimal, 0, 38, 0);

        public bool IsString => Kind >= TKind.Char && Kind <= TKind.NText || Kind == TKind.Xml;
        public bool IsUnicode => Kind == TKind.NChar || Kind == TKind.NVarChar || Kind == TKind.NText || Kind == TKind.Xml;
        public bool IsInteger => Kind >= TKind.Bit && Kind <= TKind.BigInt;
        public bool IsNumeric => Kind >= TKind.Bit && Kind <= TKind.Real;
        public bool IsDate => Kind == TKind.DateTime || Kind == TKind.SmallDateTime || Kind == TKind.Date;
        public bool IsBinary => Kind == TKind.Binary || Kind == TKind.VarBinary || Kind == TKind.Image;
        public bool IsFixedLength => Kind == TKind.Char || Kind == TKind.NChar || Kind == TKind.Binary;

        /// <summary>Reads a type name as T-SQL writes it ("nvarchar(50)", "decimal(18, 2)", "int") or as SQLite reports it.</summary>
        public static TType Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            string name = text.Trim().ToLowerInvariant().Replace(" identity", "");
            int a = -1, b = -1;
            int p = name.IndexOf('(');
            if (p >= 0)
            {
                string args = name.Substring(p + 1).TrimEnd(')', ' ');
                name = name.Substring(0, p).Trim();
                string[] parts = args.Split(',');
                a = parts[0].Trim() == "max" ? -1 : ParseInt(parts[0]);
                if (parts.Length > 1) b = ParseInt(parts[1]);
                if (parts[0].Trim() == "max") a = -2;
            }
            if (name.StartsWith("[")) name = name.Trim('[', ']');
            int len = a == -2 ? -1 : a;
            switch (name)
            {
                case "bit": return Bit;
                case "tinyint": return new TType(TKind.TinyInt);
                case "smallint": return new TType(TKind.SmallInt);
                case "int": case "integer": return Int;
                case "bigint": return BigInt;
                case "decimal": case "numeric": case "dec":
                    return new TType(TKind.Decimal, 0, (byte)(a > 0 ? a : 18), (byte)(b > 0 ? b : 0));
                case "money": return Money;
                case "smallmoney": return new TType(TKind.SmallMoney);
                case "float": return a > 0 && a <= 24 ? new TType(TKind.Real) : Float;
                case "real": return new TType(TKind.Real);
                case "double": return Float;
                // datetime2 and datetimeoffset become plain datetime here, kept to milliseconds
                // with no offset. SQL Server keeps them as their own types, with up to
                // 100-nanosecond precision and, for datetimeoffset, the offset.
                case "datetime": case "datetime2": case "datetimeoffset": return DateTime;
                case "smalldatetime": return new TType(TKind.SmallDateTime);
                case "date": return new TType(TKind.Date);
                case "char": case "character": return new TType(TKind.Char, a == -1 ? 1 : len);
                case "varchar": return new TType(TKind.VarChar, a == -1 && p < 0 ? 1 : len);
                case "nchar": return new TType(TKind.NChar, a == -1 ? 1 : len);
                case "nvarchar": return new TType(TKind.NVarChar, a == -1 && p < 0 ? 1 : len);
                case "text": return new TType(TKind.Text, -1);
                case "ntext": return new TType(TKind.NText, -1);
                case "xml": return new TType(TKind.Xml, -1);
                case "sysname": return new TType(TKind.NVarChar, 128);
                case "binary": return new TType(TKind.Binary, a == -1 ? 1 : len);
                case "varbinary": return new TType(TKind.VarBinary, a == -1 && p < 0 ? 1 : len);
                case "image": case "blob": return new TType(TKind.Image, -1);
                case "timestamp": case "rowversion": return new TType(TKind.Binary, 8);
                case "uniqueidentifier": return Guid;
                // sql_variant is read as nvarchar(4000) in this stub. In SQL Server it keeps each
                // value's own base type.
                case "sql_variant": return new TType(TKind.NVarChar, 4000);
                default: return null;
            }
        }

        static int ParseInt(string s) => int.TryParse(s.Trim(), out int v) ? v : -1;

        public override string ToString()
        {
            switch (Kind)
            {
                case TKind.Decimal: return "decimal(" + Precision + "," + Scale + ")";
                case TKind.Char: case TKind.VarChar: case TKind.NChar: case TKind.NVarChar: case TKind.Binary: case TKind.VarBinary:
                    return Kind.ToString().ToLowerInvariant() + "(" + (Length < 0 ? "max" : Length.ToString()) + ")";
                case TKind.Guid: return "uniqueidentifier";
                default: return Kind.ToString().ToLowerInvariant();
            }
        }

        /// <summary>The type as SQLite keeps it as a column's declared type ((max) as (-1), which SQLite's grammar takes).</summary>
        public string Declared => ToString().Replace("(max)", "(-1)");

        /// <summary>T-SQL's data type precedence: the higher one wins when two types meet.</summary>
        public int Precedence
        {
            get
            {
                switch (Kind)
                {
                    case TKind.DateTime: return 24; case TKind.SmallDateTime: return 23; case TKind.Date: return 22;
                    case TKind.Float: return 21; case TKind.Real: return 20; case TKind.Decimal: return 19;
                    case TKind.Money: return 18; case TKind.SmallMoney: return 17; case TKind.BigInt: return 16;
                    case TKind.Int: return 15; case TKind.SmallInt: return 14; case TKind.TinyInt: return 13;
                    case TKind.Bit: return 12; case TKind.NText: return 11; case TKind.Text: return 10;
                    case TKind.Image: return 9; case TKind.Guid: return 8; case TKind.NVarChar: return 7;
                    case TKind.NChar: return 6; case TKind.VarChar: return 5; case TKind.Char: return 4;
                    case TKind.VarBinary: return 3; case TKind.Binary: return 2; case TKind.Xml: return 25;
                    default: return 0;
                }
            }
        }

        public static TType Higher(TType a, TType b)
        {
            if (a == null) return b;
            if (b == null) return a;
            if (a.IsString && b.IsString)
            {
                var kind = a.IsUnicode || b.IsUnicode ? TKind.NVarChar : TKind.VarChar;
                int len = a.Length < 0 || b.Length < 0 ? -1 : Math.Max(a.Length, b.Length);
                return new TType(kind, len);
            }
            return a.Precedence >= b.Precedence ? a : b;
        }
    }

    /// <summary>An error as SQL Server reports it: number, severity, state and text.</summary>
    public class TsqlException : Exception
    {
        public readonly int Number;
        public readonly byte Class, State;
        public string Procedure;
        public int Line;

        public TsqlException(int number, string message, byte cls = 16, byte state = 1) : base(message)
        {
            Number = number; Class = cls; State = state;
        }
    }

    /// <summary>
    /// Values: in SQLite a value is a long, a double, a string or a byte[] (or null); a T-SQL datetime is
    /// kept as text "yyyy-MM-dd HH:mm:ss.fff", a bit as 0/1, a uniqueidentifier as upper-case text.
    /// </summary>
    public static class Values
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        public static readonly DateTime BaseDate = new DateTime(1900, 1, 1);

        /// <summary>A client's value (.NET type) as SQLite keeps it.</summary>
        public static object ToStorage(object v)
        {
            switch (v)
            {
                case null: return null;
                case DBNull _: return null;
                case string s: return s;
                case bool b: return b ? 1L : 0L;
                case byte _: case short _: case int _: case long _: case sbyte _: case ushort _: case uint _:
                    return System.Convert.ToInt64(v);
                case decimal d: return d == Math.Floor(d) && Math.Abs(d) < long.MaxValue ? (object)(long)d : (double)d;
                case double f: return f;
                case float f: return (double)f;
                case DateTime t: return t.ToString(DateFormat, Inv);
                case DateTimeOffset o: return o.DateTime.ToString(DateFormat, Inv);
                case TimeSpan ts: return BaseDate.Add(ts).ToString(DateFormat, Inv);
                case Guid g: return g.ToString().ToUpperInvariant();
                case byte[] bytes: return bytes;
                case char c: return c.ToString();
                default: return System.Convert.ToString(v, Inv);
            }
        }

        public static bool IsNull(object v) => v == null || v is DBNull;

        /// <summary>The id OBJECT_ID and the catalogue views give an object: the same for a name whatever its case.</summary>
        public static long ObjectId(string name) => Math.Abs((long)name.ToLowerInvariant().GetHashCode()) % 2000000000 + 1;

        /// <summary>CAST/CONVERT of a stored value to a T-SQL type; the source type tells how to read it when known.</summary>
        public static object Convert(object v, TType to, int style = -1, TType from = null)
        {
            if (IsNull(v) || to == null) return IsNull(v) ? null : v;
            v = ToStorage(v);
            switch (to.Kind)
            {
                case TKind.Bit:
                    if (v is string bs)
                    {
                        bs = bs.Trim();
                        if (bs.Equals("true", StringComparison.OrdinalIgnoreCase)) return 1L;
                        if (bs.Equals("false", StringComparison.OrdinalIgnoreCase)) return 0L;
                    }
                    return ToDouble(v, to, from) != 0 ? 1L : 0L;
                case TKind.TinyInt: case TKind.SmallInt: case TKind.Int: case TKind.BigInt:
                {
                    if (v is long l) return CheckRange(l, to);
                    if (v is double d) return CheckRange((long)Math.Truncate(d), to);
                    if (v is string s && (from == null || !from.IsDate))
                    {
                        s = s.Trim();
                        if (s.Length == 0) return 0L;
                        if (long.TryParse(s, NumberStyles.AllowLeadingSign, Inv, out long r)) return CheckRange(r, to);
                        throw ConversionFailed(s, from, to);
                    }
                    return CheckRange((long)Math.Truncate(ToDouble(v, to, from)), to);
                }
                case TKind.Decimal: case TKind.Money: case TKind.SmallMoney:
                {
                    // Decimal, money and smallmoney go through a double, so digits beyond a
                    // double's precision are lost. SQL Server keeps decimal exact up to 38 digits.
                    // Money and smallmoney are not range-checked here, while SQL Server raises an
                    // overflow error.
                    double d = ToDouble(v, to, from);
                    int scale = to.Kind == TKind.Decimal ? to.Scale : 4;
                    d = Math.Round(d, scale, MidpointRounding.AwayFromZero);
                    if (to.Kind == TKind.Decimal && Math.Abs(d) >= Math.Pow(10, to.Precision - to.Scale))
                        throw new TsqlException(8115, "Arithmetic overflow error converting " + (from?.ToString() ?? "numeric") + " to data type numeric.");
                    return d == Math.Floor(d) && Math.Abs(d) < 9e15 ? (object)(long)d : d;
                }
                case TKind.Float: case TKind.Real:
                    return ToDouble(v, to, from);
                case TKind.DateTime: case TKind.SmallDateTime: case TKind.Date:
                {
                    DateTime t = ToDateTime(v, style, from);
                    if (to.Kind == TKind.Date) t = t.Date;
                    if (to.Kind == TKind.SmallDateTime) t = new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, 0).AddMinutes(t.Second >= 30 ? 1 : 0);
                    // The milliseconds are kept as given, unlike SQL Server's datetime, which
                    // rounds to steps of 1/300 second. A date is kept with a 00:00:00.000 time
                    // part.
                    return t.ToString(DateFormat, Inv);
                }
                case TKind.Char: case TKind.VarChar: case TKind.NChar: case TKind.NVarChar: case TKind.Text: case TKind.NText: case TKind.Xml:
                {
                    string s = ToText(v, style, from);
                    // A char or nchar target is not padded to its length here, unlike SQL Server,
                    // which pads with spaces. A number too long for a char or varchar target is
                    // cut to the length, where SQL Server gives "*".
                    if (to.Length > 0 && s.Length > to.Length) s = s.Substring(0, to.Length);
                    return s;
                }
                case TKind.Binary: case TKind.VarBinary: case TKind.Image:
                    if (v is byte[]) return v;
                    // Non-Unicode text always uses code page 936 here, while SQL Server uses the
                    // collation's code page. A long becomes 4 big-endian bytes even for a bigint
                    // source, where SQL Server gives 8. binary(n) results are neither padded nor
                    // cut to n bytes, unlike SQL Server, which does both.
                    if (v is string str) return (from != null && from.IsUnicode ? Encoding.Unicode : Encoding.GetEncoding(936)).GetBytes(str);
                    if (v is long ln) { var bytes = BitConverter.GetBytes((int)ln); Array.Reverse(bytes); return bytes; }
                    return v;
                case TKind.Guid:
                {
                    if (v is byte[] gb && gb.Length == 16) return new Guid(gb).ToString().ToUpperInvariant();
                    string s = System.Convert.ToString(v, Inv).Trim();
                    if (System.Guid.TryParse(s, out Guid g)) return g.ToString().ToUpperInvariant();
                    throw new TsqlException(8169, "Conversion failed when converting from a character string to uniqueidentifier.");
                }
            }
            return v;
        }

        static object CheckRange(long l, TType to)
        {
            long min, max;
            switch (to.Kind)
            {
                case TKind.TinyInt: min = 0; max = 255; break;
                case TKind.SmallInt: min = short.MinValue; max = short.MaxValue; break;
                case TKind.Int: min = int.MinValue; max = int.MaxValue; break;
                default: return l;
            }
            if (l < min || l > max)
                throw new TsqlException(8115, "Arithmetic overflow error converting expression to data type " + to + ".");
            return l;
        }

        static TsqlException ConversionFailed(string s, TType from, TType to) =>
            new TsqlException(245, "Conversion failed when converting the " + (from != null && from.IsUnicode ? "nvarchar" : "varchar") +
                " value '" + s + "' to data type " + to + ".");

        public static double ToDouble(object v, TType to = null, TType from = null)
        {
            switch (v)
            {
                case long l: return l;
                case double d: return d;
                case byte[] b: return b.Length == 0 ? 0 : BitConverter.ToInt32(Pad(b), 0);
                case string s:
                    if (from != null && from.IsDate || IsStoredDate(s) && (to == null || !to.IsNumeric || to.Kind == TKind.Float))
                    {
                        if (TryDate(s, out DateTime t)) return (t - BaseDate).TotalDays;
                    }
                    s = s.Trim();
                    if (s.Length == 0)
                    {
                        if (to != null && to.Kind == TKind.Decimal) throw new TsqlException(8114, "Error converting data type varchar to numeric.");
                        return 0;
                    }
                    if (s.StartsWith("$") || s.StartsWith("¥")) s = s.Substring(1);
                    if (double.TryParse(s, NumberStyles.Float, Inv, out double r)) return r;
                    if (to != null && to.Kind == TKind.Decimal) throw new TsqlException(8114, "Error converting data type varchar to numeric.");
                    throw ConversionFailed(s, from, to ?? TType.Float);
                default: return System.Convert.ToDouble(v, Inv);
            }
        }

        static byte[] Pad(byte[] b)
        {
            var r = new byte[4];
            for (int i = 0; i < Math.Min(4, b.Length); i++) r[i] = b[b.Length - 1 - i];
            return r;
        }

        /// <summary>Whether a text is a datetime as the stand-in keeps them.</summary>
        public static bool IsStoredDate(string s) =>
            s.Length == 23 && s[4] == '-' && s[7] == '-' && s[10] == ' ' && s[13] == ':' && s[16] == ':' && s[19] == '.';

        static readonly string[] DateFormats =
        {
            DateFormat, "yyyy-MM-dd HH:mm:ss.ff", "yyyy-MM-dd HH:mm:ss.f", "yyyy-M-d H:m:s.fff", "yyyy-M-d H:m:s", "yyyy-M-d H:m", "yyyy-M-d",
            "yyyy-M-dTH:m:s", "yyyy-M-dTH:m:s.fff", "yyyy-M-dTH:m:s.FFFFFFF", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy/M/d H:m:s", "yyyy/M/d H:m", "yyyy/M/d",
            "yyyy.M.d", "yyyyMMdd", "yyyyMMdd H:m:s", "yyyyMMdd H:m", "M/d/yyyy H:m:s", "M/d/yyyy h:m:s tt", "M/d/yyyy H:m", "M/d/yyyy",
            "MMM d yyyy h:mmtt", "MMM d yyyy", "d MMM yyyy", "MMM d, yyyy", "yyyy年M月d日", "yyyy年M月d日 H:m:s", "yyyy年M月", "yyyy-M",
            "H:m:s", "H:m", "yyyy-M-d H:m:s.ff", "yyyy-M-d H:m:s.f", "yyyy/M/d H:m:s.fff", "yyyy/M/d h:m:s tt", "yyyy-M-d h:m:s tt",
        };

        public static bool TryDate(string s, out DateTime t)
        {
            s = s.Trim();
            if (s.Length == 0) { t = BaseDate; return true; }
            string n = System.Text.RegularExpressions.Regex.Replace(s, "\\s+", " ");
            // The format list and culture are fixed. SQL Server's reading of ambiguous dates such
            // as 1/2/2000 follows SET DATEFORMAT and SET LANGUAGE, which this stub ignores.
            if (DateTime.TryParseExact(n, DateFormats, Inv, DateTimeStyles.AllowWhiteSpaces, out t))
            {
                if (n.IndexOf(':') > 0 && n.IndexOf('-') < 0 && n.IndexOf('/') < 0 && n.Length <= 8 && !n.Contains(" "))
                    t = BaseDate.Add(t.TimeOfDay);
                return true;
            }
            if (DateTime.TryParse(n, Inv, DateTimeStyles.AllowWhiteSpaces, out t)) return true;
            if (DateTime.TryParse(n, CultureInfo.GetCultureInfo("zh-CN"), DateTimeStyles.AllowWhiteSpaces, out t)) return true;
            return false;
        }

        public static DateTime ToDateTime(object v, int style = -1, TType from = null)
        {
            switch (v)
            {
                case long l: return BaseDate.AddDays(l);
                case double d: return BaseDate.AddDays(d);
                case string s:
                    if (style == 103 || style == 3 || style == 104 || style == 105)
                    {
                        if (DateTime.TryParseExact(s.Trim(), new[] { "d/M/yyyy", "d.M.yyyy", "d-M-yyyy", "d/M/yy", "d/M/yyyy H:m:s" }, Inv, DateTimeStyles.None, out DateTime e))
                            return e;
                    }
                    if (TryDate(s, out DateTime t))
                    {
                        // The 1753 floor also applies to a date target here, though SQL Server's
                        // date type accepts years from 1. Values given as numbers never reach this
                        // check.
                        if (t < new DateTime(1753, 1, 1))
                            throw new TsqlException(242, "The conversion of a varchar data type to a datetime data type resulted in an out-of-range value.");
                        return t;
                    }
                    throw new TsqlException(241, "Conversion failed when converting date and/or time from character string.");
                case DateTime dt: return dt;
                default: throw new TsqlException(529, "Explicit conversion from data type " + v.GetType().Name + " to datetime is not allowed.");
            }
        }

        static readonly string[] Months = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };

        /// <summary>A value as text, as CAST/CONVERT to (n)varchar writes it.</summary>
        public static string ToText(object v, int style = -1, TType from = null)
        {
            switch (v)
            {
                case null: return null;
                case string s:
                    if (from != null && from.IsDate || from == null && style >= 0 && IsStoredDate(s))
                    {
                        if (!TryDate(s, out DateTime t)) return s;
                        return DateText(t, style < 0 ? 0 : style, from != null && from.Kind == TKind.Date);
                    }
                    if (from != null && from.IsFixedLength && from.Length > 0 && s.Length < from.Length) return s.PadRight(from.Length);
                    return s;
                case long l:
                    if (from != null && (from.Kind == TKind.Money || from.Kind == TKind.SmallMoney)) return l.ToString(Inv) + ".00";
                    if (from != null && from.Kind == TKind.Decimal && from.Scale > 0) return l.ToString(Inv) + "." + new string('0', from.Scale);
                    return l.ToString(Inv);
                case double d:
                    if (from != null && (from.Kind == TKind.Money || from.Kind == TKind.SmallMoney)) return d.ToString("0.00", Inv);
                    if (from != null && from.Kind == TKind.Decimal) return d.ToString("0." + new string('0', from.Scale), Inv).TrimEnd('.');
                    if (from == null || from.Kind == TKind.Float || from.Kind == TKind.Real)
                    {
                        if (Math.Abs(d) >= 1e6 || d != 0 && Math.Abs(d) < 1e-4) return d.ToString("0.#####e+000", Inv);
                        return d.ToString("G6", Inv);
                    }
                    return d.ToString(Inv);
                case byte[] b:
                    return Encoding.GetEncoding(936).GetString(b);
                default:
                    return System.Convert.ToString(v, Inv);
            }
        }

        public static string DateText(DateTime t, int style, bool dateOnly = false)
        {
            string mon = Months[t.Month - 1];
            string ampm = (t.Hour % 12 == 0 ? 12 : t.Hour % 12).ToString().PadLeft(2) + ":" + t.ToString("mm", Inv) + (t.Hour < 12 ? "AM" : "PM");
            switch (style)
            {
                case 0: case 100: return dateOnly ? t.ToString("yyyy-MM-dd", Inv) : mon + " " + t.Day.ToString().PadLeft(2) + " " + t.Year + " " + ampm;
                case 1: return t.ToString("MM/dd/yy", Inv);
                case 101: return t.ToString("MM/dd/yyyy", Inv);
                case 2: return t.ToString("yy.MM.dd", Inv);
                case 102: return t.ToString("yyyy.MM.dd", Inv);
                case 3: return t.ToString("dd/MM/yy", Inv);
                case 103: return t.ToString("dd/MM/yyyy", Inv);
                case 4: return t.ToString("dd.MM.yy", Inv);
                case 104: return t.ToString("dd.MM.yyyy", Inv);
                case 5: return t.ToString("dd-MM-yy", Inv);
                case 105: return t.ToString("dd-MM-yyyy", Inv);
                case 6: return t.ToString("dd ", Inv) + mon + t.ToString(" yy", Inv);
                case 106: return t.ToString("dd ", Inv) + mon + t.ToString(" yyyy", Inv);
                case 7: return mon + t.ToString(" dd, yy", Inv);
                case 107: return mon + t.ToString(" dd, yyyy", Inv);
                case 8: case 108: case 24: return t.ToString("HH:mm:ss", Inv);
                case 9: case 109: return mon + " " + t.Day.ToString().PadLeft(2) + " " + t.Year + " " + (t.Hour % 12 == 0 ? 12 : t.Hour % 12).ToString().PadLeft(2) + t.ToString(":mm:ss:fff", Inv) + (t.Hour < 12 ? "AM" : "PM");
                case 10: return t.ToString("MM-dd-yy", Inv);
                case 110: return t.ToString("MM-dd-yyyy", Inv);
                case 11: return t.ToString("yy/MM/dd", Inv);
                case 111: return t.ToString("yyyy/MM/dd", Inv);
                case 12: return t.ToString("yyMMdd", Inv);
                case 112: return t.ToString("yyyyMMdd", Inv);
                case 13: case 113: return t.ToString("dd ", Inv) + mon + t.ToString(" yyyy HH:mm:ss:fff", Inv);
                case 14: case 114: return t.ToString("HH:mm:ss:fff", Inv);
                case 20: case 120: return t.ToString("yyyy-MM-dd HH:mm:ss", Inv);
                case 21: case 121: case 25: return t.ToString(DateFormat, Inv);
                case 23: return t.ToString("yyyy-MM-dd", Inv);
                case 126: case 127: return t.ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv);
                // An unknown style falls back to yyyy-MM-dd HH:mm:ss here. SQL Server raises an
                // error for a style it does not support.
                default: return t.ToString("yyyy-MM-dd HH:mm:ss", Inv);
            }
        }

        /// <summary>The type of a stored value when nothing else tells it.</summary>
        public static TType TypeOf(object v)
        {
            switch (v)
            {
                case long l: return l > int.MaxValue || l < int.MinValue ? TType.BigInt : TType.Int;
                case int _: case short _: case byte _: return TType.Int;
                case double _: case float _: return TType.Float;
                case decimal _: return new TType(TKind.Decimal, 0, 38, 10);
                case bool _: return TType.Bit;
                case DateTime _: return TType.DateTime;
                case Guid _: return TType.Guid;
                case byte[] _: return TType.VarBinary;
                case string s: return IsStoredDate(s) ? TType.DateTime : s.Length > 4000 ? TType.NVarCharMax : TType.NVarChar;
                default: return null;
            }
        }

        /// <summary>Whether a stored value fits what a type's client expects (used to pick a result column's type).</summary>
        public static bool Fits(object v, TType t)
        {
            if (IsNull(v)) return true;
            switch (t.Kind)
            {
                case TKind.Bit: case TKind.TinyInt: case TKind.SmallInt: case TKind.Int: case TKind.BigInt:
                    if (v is long || v is int || v is short || v is byte || v is bool) return true;
                    if (v is double d) return d == Math.Floor(d);
                    if (v is decimal m) return m == Math.Floor(m);
                    return v is string s && long.TryParse(s.Trim(), out _);
                case TKind.Decimal: case TKind.Money: case TKind.SmallMoney: case TKind.Float: case TKind.Real:
                    return v is long || v is double || v is decimal || v is int || v is bool || v is float || v is short || v is byte ||
                           v is string s2 && double.TryParse(s2.Trim(), NumberStyles.Float, Inv, out _);
                case TKind.DateTime: case TKind.SmallDateTime: case TKind.Date:
                    return v is DateTime || v is string s3 && s3.Trim().Length > 0 && TryDate(s3, out _);
                case TKind.Guid:
                    return v is Guid || v is string s4 && System.Guid.TryParse(s4, out _) || v is byte[] b && b.Length == 16;
                case TKind.Binary: case TKind.VarBinary: case TKind.Image:
                    return v is byte[];
                default: return true;
            }
        }
    }
}
