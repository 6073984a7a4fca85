// Stand-in for Microsoft SQL Server: T-SQL's built-in functions, registered in SQLite (t_...) with T-SQL's meaning.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>What the functions reach of the running batch: its variables and user functions.</summary>
    public interface IFunctionHost
    {
        object GetSlot(int slot);
        object SetSlot(int slot, object value);
        object CallFunction(string name, object[] args);
        IList<ColumnDef> Columns(string table);
    }

    public static class Functions
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly Random Random = new Random();

        /// <summary>The batch running now (requests run one at a time).</summary>
        [ThreadStatic] public static IFunctionHost Host;

        /// <summary>An error a function raised while SQLite ran a statement; the statement is undone and the error reported.</summary>
        [ThreadStatic] public static Exception PendingError;

        public static void Register()
        {
            foreach (var t in typeof(Functions).GetNestedTypes(System.Reflection.BindingFlags.NonPublic))
                if (t.GetCustomAttributes(typeof(SqliteFunctionAttribute), false).Length > 0)
                    SqliteFunction.RegisterFunction(t);
        }

        /// <summary>Every function: an error is kept for the statement's end instead of crossing SQLite's frames.</summary>
        abstract class F : SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                if (PendingError != null) return null;
                try
                {
                    for (int i = 0; i < a.Length; i++) if (a[i] is DBNull) a[i] = null;
                    return Run(a) ?? DBNull.Value;
                }
                catch (Exception e)
                {
                    PendingError = e;
                    return DBNull.Value;
                }
            }
            protected abstract object Run(object[] a);
        }

        static string S(object v) => v == null ? null : v is string s ? s : Values.ToText(v);
        static long L(object v) => v is long l ? l : (long)Values.ToDouble(v);
        static int I(object v) => (int)L(v);
        static object Num(double d) => d == Math.Floor(d) && Math.Abs(d) < 9e15 ? (object)(long)d : d;

        [SqliteFunction(Name = "t_len", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Len : F { protected override object Run(object[] a) => a[0] == null ? null : (long)S(a[0]).TrimEnd(' ').Length; }

        [SqliteFunction(Name = "t_datalength", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class DataLength : F
        {
            protected override object Run(object[] a)
            {
                if (a[0] == null) return null;
                if (a[0] is byte[] b) return (long)b.Length;
                // Any integer gives 4 here, so a bigint value reports 4 bytes, where SQL Server
                // reports 8.
                if (a[0] is long) return 4L;
                if (a[0] is double) return 8L;
                string s = S(a[0]);
                return (long)(L(a[1]) == 1 ? s.Length * 2 : Encoding.GetEncoding(936).GetByteCount(s));
            }
        }

        [SqliteFunction(Name = "t_substring", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Substring : F
        {
            protected override object Run(object[] a)
            {
                if (a[0] == null || a[1] == null || a[2] == null) return null;
                string s = S(a[0]);
                long start = L(a[1]), len = L(a[2]);
                if (len < 0) throw new TsqlException(537, "Invalid length parameter passed to the LEFT or SUBSTRING function.");
                long end = start + len;
                if (start < 1) start = 1;
                if (end > s.Length + 1) end = s.Length + 1;
                return end <= start ? "" : s.Substring((int)start - 1, (int)(end - start));
            }
        }

        [SqliteFunction(Name = "t_left", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Left : F
        {
            protected override object Run(object[] a)
            {
                if (a[0] == null || a[1] == null) return null;
                string s = S(a[0]); long n = L(a[1]);
                if (n < 0) throw new TsqlException(537, "Invalid length parameter passed to the left function.");
                return n >= s.Length ? s : s.Substring(0, (int)n);
            }
        }

        [SqliteFunction(Name = "t_right", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Right : F
        {
            protected override object Run(object[] a)
            {
                if (a[0] == null || a[1] == null) return null;
                string s = S(a[0]); long n = L(a[1]);
                if (n < 0) throw new TsqlException(537, "Invalid length parameter passed to the right function.");
                return n >= s.Length ? s : s.Substring(s.Length - (int)n);
            }
        }

        [SqliteFunction(Name = "t_charindex", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class CharIndex : F
        {
            protected override object Run(object[] a)
            {
                if (a[0] == null || a[1] == null) return null;
                string find = S(a[0]), s = S(a[1]);
                int start = a.Length > 2 && a[2] != null ? Math.Max(1, I(a[2])) : 1;
                if (find.Length == 0 || start > s.Length) return 0L;
                return (long)(s.IndexOf(find, start - 1, StringComparison.OrdinalIgnoreCase) + 1);
            }
        }

        [SqliteFunction(Name = "t_patindex", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class PatIndex : F
        {
            protected override object Run(object[] a)
            {
                if (a[0] == null || a[1] == null) return null;
                string pattern = S(a[0]);
                // The pattern's leading and trailing % are stripped and the match is unanchored,
                // so a pattern with no % is found anywhere in the text; SQL Server returns 0 then
                // unless the pattern matches the whole value.
                var re = LikeRegex(pattern.Trim('%'), null, false);
                var m = re.Match(S(a[1]));
                return m.Success ? m.Index + 1 : 0L;
            }
        }

        [SqliteFunction(Name = "t_replace", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Replace : F
        {
            protected override object Run(object[] a)
            {
                if (a[0] == null || a[1] == null || a[2] == null) return null;
                string s = S(a[0]), find = S(a[1]);
                if (find.Length == 0) return s;
                return Regex.Replace(s, Regex.Escape(find), S(a[2]).Replace("$", "$$"), RegexOptions.IgnoreCase);
            }
        }

        [SqliteFunction(Name = "t_upper", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Upper : F { protected override object Run(object[] a) => S(a[0])?.ToUpperInvariant(); }

        [SqliteFunction(Name = "t_lower", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Lower : F { protected override object Run(object[] a) => S(a[0])?.ToLowerInvariant(); }

        [SqliteFunction(Name = "t_replicate", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Replicate : F
        {
            protected override object Run(object[] a)
            {
                if (a[0] == null || a[1] == null) return null;
                long n = L(a[1]);
                if (n < 0) return null;
                return string.Concat(Enumerable.Repeat(S(a[0]), (int)n));
            }
        }

        [SqliteFunction(Name = "t_space", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Space : F { protected override object Run(object[] a) => a[0] == null || L(a[0]) < 0 ? null : new string(' ', I(a[0])); }

        [SqliteFunction(Name = "t_reverse", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Reverse : F { protected override object Run(object[] a) => a[0] == null ? null : new string(S(a[0]).Reverse().ToArray()); }

        [SqliteFunction(Name = "t_stuff", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Stuff : F
        {
            protected override object Run(object[] a)
            {
                if (a[0] == null || a[1] == null || a[2] == null) return null;
                string s = S(a[0]); int start = I(a[1]), len = I(a[2]);
                if (start < 1 || start > s.Length || len < 0) return null;
                len = Math.Min(len, s.Length - start + 1);
                return s.Substring(0, start - 1) + (S(a[3]) ?? "") + s.Substring(start - 1 + len);
            }
        }

        [SqliteFunction(Name = "t_str", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Str : F
        {
            protected override object Run(object[] a)
            {
                if (a[0] == null) return null;
                int len = a.Length > 1 && a[1] != null ? I(a[1]) : 10, dec = a.Length > 2 && a[2] != null ? I(a[2]) : 0;
                string s = Math.Round(Values.ToDouble(a[0]), dec, MidpointRounding.AwayFromZero).ToString("F" + dec, Inv);
                return s.Length > len ? new string('*', len) : s.PadLeft(len);
            }
        }

        /// <summary>
        /// Gives the first character's UTF-16 code, where SQL Server's ASCII on varchar gives the
        /// first byte in the collation's code page, so non-ASCII characters differ.
        /// </summary>
        [SqliteFunction(Name = "t_ascii", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Ascii : F { protected override object Run(object[] a) => string.IsNullOrEmpty(S(a[0])) ? null : (long)S(a[0])[0]; }

        /// <summary>
        /// Any integer becomes a character here, while SQL Server's CHAR returns null outside 0 to
        /// 255.
        /// </summary>
        [SqliteFunction(Name = "t_char", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Char : F { protected override object Run(object[] a) => a[0] == null ? null : ((char)L(a[0])).ToString(); }

        [SqliteFunction(Name = "t_quotename", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class QuoteName : F
        {
            protected override object Run(object[] a)
            {
                if (a[0] == null) return null;
                // Any quote character and any input length are taken here, while SQL Server
                // returns null for a quote character it does not support or an input longer than
                // 128 characters.
                string q = a.Length > 1 && a[1] != null ? S(a[1]) : "[";
                string close = q == "[" ? "]" : q == "(" ? ")" : q == "<" ? ">" : q;
                return q + S(a[0]).Replace(close, close + close) + close;
            }
        }

        [SqliteFunction(Name = "t_round", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Round : F
        {
            protected override object Run(object[] a)
            {
                if (a[0] == null || a[1] == null) return null;
                if (a[0] is long l && L(a[1]) >= 0) return l;
                double d = Values.ToDouble(a[0]);
                int n = I(a[1]);
                bool truncate = a.Length > 2 && a[2] != null && L(a[2]) != 0;
                double f = Math.Pow(10, n);
                double r = truncate ? Math.Truncate(d * f) / f : (n >= 0 ? Math.Round(d, Math.Min(n, 15), MidpointRounding.AwayFromZero) : Math.Round(d * f, MidpointRounding.AwayFromZero) / f);
                return a[0] is long ? Num(r) : r;
            }
        }

        [SqliteFunction(Name = "t_ceiling", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Ceiling : F { protected override object Run(object[] a) => a[0] == null ? null : a[0] is long ? a[0] : Num(Math.Ceiling(Values.ToDouble(a[0]))); }

        [SqliteFunction(Name = "t_floor", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Floor : F { protected override object Run(object[] a) => a[0] == null ? null : a[0] is long ? a[0] : Num(Math.Floor(Values.ToDouble(a[0]))); }

        [SqliteFunction(Name = "t_power", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Power : F
        {
            protected override object Run(object[] a)
            {
                if (a[0] == null || a[1] == null) return null;
                double r = Math.Pow(Values.ToDouble(a[0]), Values.ToDouble(a[1]));
                return a[0] is long ? Num(Math.Truncate(r)) : r;
            }
        }

        /// <summary>
        /// Negative input gives NaN here, where SQL Server raises an invalid floating point
        /// operation error.
        /// </summary>
        [SqliteFunction(Name = "t_sqrt", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Sqrt : F { protected override object Run(object[] a) => a[0] == null ? null : Math.Sqrt(Values.ToDouble(a[0])); }

        [SqliteFunction(Name = "t_square", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Square : F { protected override object Run(object[] a) => a[0] == null ? null : Math.Pow(Values.ToDouble(a[0]), 2); }

        [SqliteFunction(Name = "t_sign", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Sign : F { protected override object Run(object[] a) => a[0] == null ? null : (long)Math.Sign(Values.ToDouble(a[0])); }

        [SqliteFunction(Name = "t_exp", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Exp : F { protected override object Run(object[] a) => a[0] == null ? null : Math.Exp(Values.ToDouble(a[0])); }

        /// <summary>
        /// A second (base) argument is ignored here, unlike SQL Server's LOG, and zero or negative
        /// input gives infinity or NaN instead of SQL Server's invalid floating point operation
        /// error.
        /// </summary>
        [SqliteFunction(Name = "t_log", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Log : F { protected override object Run(object[] a) => a[0] == null ? null : Math.Log(Values.ToDouble(a[0])); }

        [SqliteFunction(Name = "t_log10", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Log10 : F { protected override object Run(object[] a) => a[0] == null ? null : Math.Log10(Values.ToDouble(a[0])); }

        [SqliteFunction(Name = "t_isnumeric", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class IsNumeric : F
        {
            protected override object Run(object[] a)
            {
                if (a[0] == null) return 0L;
                if (a[0] is long || a[0] is double) return 1L;
                string s = S(a[0]).Trim().TrimStart('$');
                return s.Length > 0 && double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, Inv, out _) ? 1L : 0L;
            }
        }

        [SqliteFunction(Name = "t_isdate", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class IsDate : F
        {
            protected override object Run(object[] a)
            {
                if (!(a[0] is string s) || s.Trim().Length == 0) return 0L;
                return Values.TryDate(s, out DateTime t) && t.Year >= 1753 ? 1L : 0L;
            }
        }

        [SqliteFunction(Name = "t_newid", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class NewId : F { protected override object Run(object[] a) => Guid.NewGuid().ToString().ToUpperInvariant(); }

        /// <summary>
        /// The current time comes back as text in Values.DateFormat, not as a datetime value as in
        /// SQL Server; GETUTCDATE below does the same.
        /// </summary>
        [SqliteFunction(Name = "t_getdate", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class GetDate : F { protected override object Run(object[] a) => DateTime.Now.ToString(Values.DateFormat, Inv); }

        [SqliteFunction(Name = "t_getutcdate", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class GetUtcDate : F { protected override object Run(object[] a) => DateTime.UtcNow.ToString(Values.DateFormat, Inv); }

        /// <summary>
        /// A seed starts a fresh generator for this call only, while in SQL Server later unseeded
        /// RAND calls on the connection continue from the seeded sequence; the numbers a given seed
        /// yields also differ from SQL Server's.
        /// </summary>
        [SqliteFunction(Name = "t_rand", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Rand : F { protected override object Run(object[] a) => a.Length > 0 && a[0] != null ? new Random(I(a[0])).NextDouble() : Random.NextDouble(); }

        [SqliteFunction(Name = "t_checksum", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Checksum : F
        {
            protected override object Run(object[] a)
            {
                int h = 0;
                // The result is built from string hashes of each argument's upper-cased text, so
                // its values do not match SQL Server's CHECKSUM for the same input.
                foreach (var v in a) h = h * 31 + (v == null ? 0 : S(v).ToUpperInvariant().GetHashCode());
                return (long)h;
            }
        }

        static string Part(object p)
        {
            switch (S(p).ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return "year";
                case "quarter": case "qq": case "q": return "quarter";
                case "month": case "mm": case "m": return "month";
                case "dayofyear": case "dy": case "y": return "dayofyear";
                case "day": case "dd": case "d": return "day";
                case "week": case "wk": case "ww": return "week";
                case "weekday": case "dw": case "w": return "weekday";
                case "hour": case "hh": return "hour";
                case "minute": case "mi": case "n": return "minute";
                case "second": case "ss": case "s": return "second";
                case "millisecond": case "ms": return "millisecond";
                // Date parts that SQL Server accepts, such as iso_week, microsecond, nanosecond
                // and tzoffset, raise this error here.
                default: throw new TsqlException(155, "'" + S(p) + "' is not a recognized datepart option.");
            }
        }

        static DateTime D(object v) => Values.ToDateTime(v);

        [SqliteFunction(Name = "t_dateadd", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class DateAdd : F
        {
            protected override object Run(object[] a)
            {
                if (a[1] == null || a[2] == null) return null;
                DateTime d = D(a[2]);
                double n = Values.ToDouble(a[1]);
                int i = (int)Math.Truncate(n);
                switch (Part(a[0]))
                {
                    case "year": d = d.AddYears(i); break;
                    case "quarter": d = d.AddMonths(3 * i); break;
                    case "month": d = d.AddMonths(i); break;
                    case "dayofyear": case "day": case "weekday": d = d.AddDays(i); break;
                    case "week": d = d.AddDays(7 * i); break;
                    case "hour": d = d.AddHours(i); break;
                    case "minute": d = d.AddMinutes(i); break;
                    case "second": d = d.AddSeconds(i); break;
                    case "millisecond": d = d.AddMilliseconds(i); break;
                }
                // DATEADD's result is text in Values.DateFormat here, not a datetime value as in
                // SQL Server.
                return d.ToString(Values.DateFormat, Inv);
            }
        }

        static long WeekStart(DateTime d) => (long)Math.Floor((d.Date - new DateTime(1899, 12, 31)).TotalDays / 7);

        [SqliteFunction(Name = "t_datediff", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class DateDiff : F
        {
            protected override object Run(object[] a)
            {
                if (a[1] == null || a[2] == null) return null;
                DateTime x = D(a[1]), y = D(a[2]);
                switch (Part(a[0]))
                {
                    case "year": return (long)(y.Year - x.Year);
                    case "quarter": return (long)((y.Year - x.Year) * 4 + (y.Month - 1) / 3 - (x.Month - 1) / 3);
                    case "month": return (long)((y.Year - x.Year) * 12 + y.Month - x.Month);
                    case "dayofyear": case "day": case "weekday": return (long)(y.Date - x.Date).TotalDays;
                    case "week": return WeekStart(y) - WeekStart(x);
                    case "hour": return (long)Math.Round((Trunc(y, TimeSpan.TicksPerHour) - Trunc(x, TimeSpan.TicksPerHour)).TotalHours);
                    case "minute": return (long)Math.Round((Trunc(y, TimeSpan.TicksPerMinute) - Trunc(x, TimeSpan.TicksPerMinute)).TotalMinutes);
                    case "second": return (long)Math.Round((Trunc(y, TimeSpan.TicksPerSecond) - Trunc(x, TimeSpan.TicksPerSecond)).TotalSeconds);
                    default: return (long)Math.Round((y - x).TotalMilliseconds);
                }
            }
        }

        static DateTime Trunc(DateTime d, long ticks) => new DateTime(d.Ticks - d.Ticks % ticks);

        static long DatePartOf(string part, DateTime d)
        {
            switch (part)
            {
                case "year": return d.Year;
                case "quarter": return (d.Month - 1) / 3 + 1;
                case "month": return d.Month;
                case "dayofyear": return d.DayOfYear;
                case "day": return d.Day;
                case "week": return WeekStart(d) - WeekStart(new DateTime(d.Year, 1, 1)) + 1;
                // Sunday is always day 1 here, and weeks always start on Sunday, as under SQL
                // Server's default US setting; SET DATEFIRST, which moves both in SQL Server, has
                // no effect.
                case "weekday": return (long)d.DayOfWeek + 1;
                case "hour": return d.Hour;
                case "minute": return d.Minute;
                case "second": return d.Second;
                default: return d.Millisecond;
            }
        }

        [SqliteFunction(Name = "t_datepart", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class DatePart : F
        {
            protected override object Run(object[] a) => a[1] == null ? null : DatePartOf(Part(a[0]), D(a[1]));
        }

        [SqliteFunction(Name = "t_datename", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class DateName : F
        {
            protected override object Run(object[] a)
            {
                if (a[1] == null) return null;
                string part = Part(a[0]);
                DateTime d = D(a[1]);
                // Month and weekday names are always English here, whatever SET LANGUAGE would
                // give in SQL Server.
                if (part == "month") return d.ToString("MMMM", Inv);
                if (part == "weekday") return d.DayOfWeek.ToString();
                return DatePartOf(part, d).ToString(Inv);
            }
        }

        [SqliteFunction(Name = "t_convert", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class ConvertValue : F
        {
            protected override object Run(object[] a)
            {
                var to = TType.Parse(S(a[1]));
                int style = a[2] == null ? -1 : I(a[2]);
                var from = a.Length > 3 ? TType.Parse(S(a[3])) : null;
                return Values.Convert(a[0], to, style, from);
            }
        }

        [SqliteFunction(Name = "t_tryconvert", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class TryConvert : F
        {
            protected override object Run(object[] a)
            {
                try { return Values.Convert(a[0], TType.Parse(S(a[1])), a[2] == null ? -1 : I(a[2]), TType.Parse(S(a[3]))); }
                catch (TsqlException) { return null; }
            }
        }

        /// <summary>+ when the types are not known before: text joins text, a number and a text add as numbers.</summary>
        [SqliteFunction(Name = "t_add", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Add : F
        {
            protected override object Run(object[] a)
            {
                object x = a[0], y = a[1];
                if (x == null || y == null) return null;
                var lt = TType.Parse(S(a[2])); var rt = TType.Parse(S(a[3]));
                if (lt != null && lt.IsDate && !(y is string)) return new DateAdd().Invoke(new object[] { "day", y, x });
                if (rt != null && rt.IsDate && !(x is string)) return new DateAdd().Invoke(new object[] { "day", x, y });
                if (x is string xs && y is string ys)
                {
                    if (lt != null && lt.IsNumeric || rt != null && rt.IsNumeric) return Num(Values.ToDouble(xs) + Values.ToDouble(ys));
                    return xs + ys;
                }
                if (x is byte[] xb && y is byte[] yb) return xb.Concat(yb).ToArray();
                if (x is long xl && y is long yl) return xl + yl;
                double r = Values.ToDouble(x) + Values.ToDouble(y);
                return x is double || y is double ? r : Num(r);
            }
        }

        [SqliteFunction(Name = "t_divide", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Divide : F
        {
            protected override object Run(object[] a)
            {
                object x = a[0], y = a[1];
                if (x == null || y == null) return null;
                if (x is string) x = Number.Of(x);
                if (y is string) y = Number.Of(y);
                if (Values.ToDouble(y) == 0) throw new TsqlException(8134, "Divide by zero error encountered.");
                string kind = a.Length > 2 ? S(a[2]) : "";
                if (kind != "f" && x is long xl && y is long yl) return xl / yl;
                return Values.ToDouble(x) / Values.ToDouble(y);
            }
        }

        [SqliteFunction(Name = "t_number", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Number : F
        {
            public static object Of(object v)
            {
                if (!(v is string s)) return v;
                if (Values.IsStoredDate(s)) return Values.ToDouble(s);
                s = s.Trim();
                if (s.Length == 0) return 0L;
                if (long.TryParse(s, NumberStyles.AllowLeadingSign, Inv, out long l)) return l;
                return Values.ToDouble(s);
            }
            protected override object Run(object[] a) => Of(a[0]);
        }

        static readonly ConcurrentDictionary<string, Regex> LikeCache = new ConcurrentDictionary<string, Regex>();

        static Regex LikeRegex(string pattern, string escape, bool anchored)
        {
            string key = (anchored ? "1" : "0") + (escape ?? "") + "\0" + pattern;
            return LikeCache.GetOrAdd(key, _ =>
            {
                var sb = new StringBuilder(anchored ? "^" : "");
                for (int i = 0; i < pattern.Length; i++)
                {
                    char c = pattern[i];
                    if (escape != null && escape.Length > 0 && c == escape[0] && i + 1 < pattern.Length) { sb.Append(Regex.Escape(pattern[++i].ToString())); continue; }
                    if (c == '%') sb.Append(".*");
                    else if (c == '_') sb.Append('.');
                    else if (c == '[')
                    {
                        int end = pattern.IndexOf(']', i + 1);
                        if (end < 0) { sb.Append("\\["); continue; }
                        string set = pattern.Substring(i + 1, end - i - 1);
                        sb.Append('[').Append(set.StartsWith("^") ? "^" + set.Substring(1).Replace("\\", "\\\\") : set.Replace("\\", "\\\\")).Append(']');
                        i = end;
                    }
                    else sb.Append(Regex.Escape(c.ToString()));
                }
                if (anchored) sb.Append(" *$");
                return new Regex(sb.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
            });
        }

        [SqliteFunction(Name = "t_like", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Like : F
        {
            protected override object Run(object[] a)
            {
                if (a[0] == null || a[1] == null) return null;
                return LikeRegex(S(a[1]), a.Length > 2 ? S(a[2]) : null, true).IsMatch(S(a[0])) ? 1L : 0L;
            }
        }

        [SqliteFunction(Name = "t_xmltext", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class XmlText : F
        {
            protected override object Run(object[] a) =>
                a[0] == null ? null : S(a[0]).Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\r", "&#x0D;");
        }

        /// <summary>The text of an XML value (its .value('.', ...)): the tags dropped, the entities read.</summary>
        [SqliteFunction(Name = "t_xmlunescape", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class XmlUnescape : F
        {
            protected override object Run(object[] a) =>
                a[0] == null ? null : Regex.Replace(S(a[0]), "<[^>]*>", "").Replace("&#x0D;", "\r").Replace("&lt;", "<").Replace("&gt;", ">").Replace("&amp;", "&");
        }

        [SqliteFunction(Name = "t_var", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Var : F { protected override object Run(object[] a) => Host.GetSlot(I(a[0])); }

        [SqliteFunction(Name = "t_set", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Set : F { protected override object Run(object[] a) => Host.SetSlot(I(a[0]), a[1]); }

        /// <summary>COL_LENGTH: a column's size in bytes, null when the table has no such column.</summary>
        [SqliteFunction(Name = "t_col_length", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class ColLength : F
        {
            protected override object Run(object[] a)
            {
                if (a[0] == null || a[1] == null) return null;
                string table = S(a[0]);
                // Only the part after the last dot is looked up, so a database or schema prefix in
                // the name is dropped, unlike SQL Server, which resolves the name in that database
                // and schema.
                var col = Host.Columns(table.Substring(table.LastIndexOf('.') + 1).Trim('[', ']'))?.FirstOrDefault(c => string.Equals(c.Name, S(a[1]), StringComparison.OrdinalIgnoreCase));
                if (col == null) return null;
                var t = col.Type;
                if (t == null) return 8L;
                if (t.Length < 0) return -1L;
                switch (t.Kind)
                {
                    case TKind.Bit: case TKind.TinyInt: return 1L;
                    case TKind.SmallInt: return 2L;
                    case TKind.Int: case TKind.Real: case TKind.SmallMoney: case TKind.SmallDateTime: return 4L;
                    case TKind.Decimal: return t.Precision <= 9 ? 5L : t.Precision <= 19 ? 9L : t.Precision <= 28 ? 13L : 17L;
                    case TKind.Guid: return 16L;
                    case TKind.NChar: case TKind.NVarChar: return (long)t.Length * 2;
                    case TKind.Char: case TKind.VarChar: case TKind.Binary: case TKind.VarBinary: return (long)t.Length;
                    default: return 8L;
                }
            }
        }

        [SqliteFunction(Name = "t_objectid", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class ObjectId : F { protected override object Run(object[] a) => a[0] == null ? null : Values.ObjectId(S(a[0])); }

        /// <summary>
        /// The database's collation, Chinese_PRC_CI_AS: Chinese by pinyin, case and width ignored, trailing spaces ignored. It
        /// hands the order on to ICU's Chinese collation (Debian's libicu); without ICU, text compares by code point, case ignored.
        /// </summary>
        [SqliteFunction(Name = "TSQL", FuncType = FunctionType.Collation)]
        sealed class Collation : SqliteFunction
        {
            public override int Compare(string x, string y) => Icu.Compare((x ?? "").TrimEnd(' '), (y ?? "").TrimEnd(' '));
        }

        static class Icu
        {
            const string Lib = "libicui18n.so.72";
            [System.Runtime.InteropServices.DllImport(Lib, EntryPoint = "ucol_open_72")]
            static extern IntPtr Open(string locale, ref int status);
            [System.Runtime.InteropServices.DllImport(Lib, EntryPoint = "ucol_getRules_72")]
            static extern IntPtr GetRules(IntPtr collator, out int length);
            [System.Runtime.InteropServices.DllImport(Lib, EntryPoint = "ucol_openRules_72", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
            static extern IntPtr OpenRules(string rules, int length, int normalization, int strength, IntPtr parseError, ref int status);
            [System.Runtime.InteropServices.DllImport(Lib, EntryPoint = "ucol_setStrength_72")]
            static extern void SetStrength(IntPtr collator, int strength);
            [System.Runtime.InteropServices.DllImport(Lib, EntryPoint = "ucol_setReorderCodes_72")]
            static extern void SetReorderCodes(IntPtr collator, int[] codes, int length, ref int status);
            [System.Runtime.InteropServices.DllImport(Lib, EntryPoint = "ucol_strcoll_72", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
            static extern int StrColl(IntPtr collator, string a, int alength, string b, int blength);

            static readonly object Gate = new object();
            static IntPtr collator;
            static bool tried;

            public static int Compare(string a, string b)
            {
                lock (Gate)
                {
                    if (!tried)
                    {
                        tried = true;
                        try
                        {
                            int status = 0;
                            var c = Open("zh", ref status);
                            // ICU reads 吖 as ya and 嘸 as fu; SQL Server's Chinese order has them first of A and of M.
                            int length;
                            string rules = System.Runtime.InteropServices.Marshal.PtrToStringUni(GetRules(c, out length), length) + "&'\uFDD0A'<吖&'\uFDD0M'<嘸";
                            c = OpenRules(rules, rules.Length, -1, -1, IntPtr.Zero, ref status);
                            if (status <= 0 && c != IntPtr.Zero)
                            {
                                SetStrength(c, 1);
                                SetReorderCodes(c, new[] { 103 }, 1, ref status);   // no reordering: Latin before Chinese, as SQL Server
                                collator = c;
                            }
                        }
                        catch (Exception e) { SqlServerStandIn.Log.Write("ICU not found, text compares by code point: " + e.Message); }
                    }
                    if (collator != IntPtr.Zero) return StrColl(collator, a, a.Length, b, b.Length);
                }
                return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
            }
        }

        [SqliteFunction(Name = "t_udf", Arguments = -1, FuncType = FunctionType.Scalar)]
        sealed class Udf : F { protected override object Run(object[] a) => Host.CallFunction(S(a[0]), a.Skip(1).ToArray()); }
    }
}
