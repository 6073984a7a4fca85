// Stand-in for the Borland RTL of Delphi for .NET: Variants as the providers use them. A Variant is
// a System.Object: null is Unassigned, DBNull.Value is Null, System.Array a variant array (byte[]
// the array of bytes). VariantHelper does Delphi's implicit conversions; the Variants unit gives the
// type codes (the COM VARTYPE numbers) and array routines.
using System;
using System.Globalization;
using Borland.Delphi;

namespace Borland.Vcl
{
    /// <summary>Marks a parameter or field of Delphi type Variant.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class VariantAttribute : Attribute { }

    /// <summary>The value of a Variant read into a typed variable, converted as Delphi converts variants.</summary>
    public struct TVariantValue
    {
        public readonly object Value;
        public TVariantValue(object value) { Value = value; }

        private static object Check(object v, string target)
        {
            if (v is DBNull) throw new EVariantError("Could not convert variant of type (Null) into type (" + target + ")");
            if (v is TVariantValue) return ((TVariantValue)v).Value;
            return v;
        }

        private static IConvertible Number(object v, string target)
        {
            v = Check(v, target);
            if (v == null) return 0;
            if (v is string)
            {
                string s = ((string)v).Trim();
                if (string.Equals(s, "True", StringComparison.OrdinalIgnoreCase)) return -1;
                if (string.Equals(s, "False", StringComparison.OrdinalIgnoreCase)) return 0;
                double d;
                if (double.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out d) || double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
                throw new EVariantError("Could not convert variant of type (String) into type (" + target + ")");
            }
            if (v is bool) return (bool)v ? -1 : 0;
            if (v is AnsiString) return Number(v.ToString(), target);
            IConvertible c = v as IConvertible;
            if (c == null) throw new EVariantError("Could not convert variant of type (" + v.GetType().Name + ") into type (" + target + ")");
            return c;
        }

        private static long Integer(object v, string target)
        {
            IConvertible c = Number(v, target);
            if (c is double || c is float || c is decimal || c is Currency)
                return (long)Math.Round(c.ToDouble(CultureInfo.InvariantCulture));
            return c.ToInt64(CultureInfo.InvariantCulture);
        }

        public static implicit operator bool(TVariantValue v)
        {
            object o = Check(v.Value, "Boolean");
            if (o is bool) return (bool)o;
            return Number(o, "Boolean").ToDouble(CultureInfo.InvariantCulture) != 0;
        }

        public static implicit operator string(TVariantValue v)
        {
            object o = Check(v.Value, "String");
            if (o == null) return string.Empty;
            if (o is bool) return (bool)o ? "True" : "False";
            if (o is IFormattable) return ((IFormattable)o).ToString(null, CultureInfo.CurrentCulture);
            return o.ToString();
        }

        public static implicit operator sbyte(TVariantValue v) { return unchecked((sbyte)Integer(v.Value, "ShortInt")); }
        public static implicit operator byte(TVariantValue v) { return unchecked((byte)Integer(v.Value, "Byte")); }
        public static implicit operator short(TVariantValue v) { return unchecked((short)Integer(v.Value, "SmallInt")); }
        public static implicit operator ushort(TVariantValue v) { return unchecked((ushort)Integer(v.Value, "Word")); }
        public static implicit operator int(TVariantValue v) { return unchecked((int)Integer(v.Value, "Integer")); }
        public static implicit operator uint(TVariantValue v) { return unchecked((uint)Integer(v.Value, "LongWord")); }
        public static implicit operator long(TVariantValue v) { return Integer(v.Value, "Int64"); }
        public static implicit operator ulong(TVariantValue v) { return unchecked((ulong)Integer(v.Value, "UInt64")); }
        public static implicit operator double(TVariantValue v) { return Number(v.Value, "Double").ToDouble(CultureInfo.InvariantCulture); }
        public static implicit operator float(TVariantValue v) { return Number(v.Value, "Single").ToSingle(CultureInfo.InvariantCulture); }
        public static implicit operator decimal(TVariantValue v) { return Number(v.Value, "Decimal").ToDecimal(CultureInfo.InvariantCulture); }
        public static implicit operator Currency(TVariantValue v) { return new Currency(Number(v.Value, "Currency").ToDecimal(CultureInfo.InvariantCulture)); }

        /// <summary>An array of bytes as it is, a string as its ANSI bytes.</summary>
        public static implicit operator byte[](TVariantValue v)
        {
            object o = Check(v.Value, "Array of Byte");
            if (o == null || o is byte[]) return (byte[])o;
            if (o is AnsiString) return ((AnsiString)o).Data;
            if (o is string) return AnsiString.Ansi.GetBytes((string)o);
            throw new EVariantError("Could not convert variant of type (" + o.GetType().Name + ") into type (Array of Byte)");
        }

        public static implicit operator TDateTime(TVariantValue v) { return Borland.Vcl.Units.Variants.VarToDateTime(v.Value); }
        public static implicit operator DateTime(TVariantValue v) { return Borland.Vcl.Units.Variants.VarToDateTime(v.Value).ToDateTime(); }

        public override string ToString() { return (string)this; }
    }

    /// <summary>Delphi's implicit conversions to and from Variant, and indexing of variant arrays.</summary>
    public static class VariantHelper
    {
        public static TVariantValue op_Implicit(object v) { return new TVariantValue(v); }
        public static object op_Implicit(bool v) { return v; }
        public static object op_Implicit(sbyte v) { return v; }
        public static object op_Implicit(byte v) { return v; }
        public static object op_Implicit(short v) { return v; }
        public static object op_Implicit(ushort v) { return v; }
        public static object op_Implicit(int v) { return v; }
        public static object op_Implicit(uint v) { return v; }
        public static object op_Implicit(long v) { return v; }
        public static object op_Implicit(ulong v) { return v; }
        public static object op_Implicit(float v) { return v; }
        public static object op_Implicit(double v) { return v; }
        public static object op_Implicit(decimal v) { return v; }
        public static object op_Implicit(Currency v) { return v; }
        public static object op_Implicit(TDateTime v) { return v; }
        public static object op_Implicit(string v) { return v ?? string.Empty; }
        public static object op_Implicit(AnsiString v) { return v; }

        public static object get_Items(object array, int[] indices) { return ((Array)array).GetValue(indices); }

        public static void set_Items(object array, int[] indices, object value)
        {
            Array a = (Array)array;
            Type et = a.GetType().GetElementType();
            a.SetValue(et == typeof(object) || value == null || et.IsInstanceOfType(value) ? value : Convert.ChangeType(new TVariantValue(value).Value, et, CultureInfo.InvariantCulture), indices);
        }
    }

    public class EVariantError : Exception { public EVariantError(string msg) : base(msg) { } }
}

namespace Borland.Vcl.Units
{
    public sealed class Variants
    {
        public const int varEmpty = 0x0000, varNull = 0x0001, varSmallint = 0x0002, varInteger = 0x0003,
            varSingle = 0x0004, varDouble = 0x0005, varCurrency = 0x0006, varDate = 0x0007, varOleStr = 0x0008,
            varDispatch = 0x0009, varError = 0x000A, varBoolean = 0x000B, varVariant = 0x000C, varUnknown = 0x000D,
            varDecimal = 0x000E, varShortInt = 0x0010, varByte = 0x0011, varWord = 0x0012, varLongWord = 0x0013,
            varInt64 = 0x0014, varUInt64 = 0x0015, varObject = 0x0049, varString = 0x0100, varArray = 0x2000,
            varTypeMask = 0x0FFF;

        public static object Null() { return DBNull.Value; }
        public static object Unassigned() { return null; }

        private static int CodeOf(Type t)
        {
            if (t == typeof(short)) return varSmallint;
            if (t == typeof(int)) return varInteger;
            if (t == typeof(float)) return varSingle;
            if (t == typeof(double)) return varDouble;
            if (t == typeof(Currency)) return varCurrency;
            if (t == typeof(TDateTime) || t == typeof(DateTime)) return varDate;
            if (t == typeof(string)) return varOleStr;
            if (t == typeof(bool)) return varBoolean;
            if (t == typeof(object)) return varVariant;
            if (t == typeof(decimal)) return varDecimal;
            if (t == typeof(sbyte)) return varShortInt;
            if (t == typeof(byte)) return varByte;
            if (t == typeof(ushort)) return varWord;
            if (t == typeof(uint)) return varLongWord;
            if (t == typeof(long)) return varInt64;
            if (t == typeof(ulong)) return varUInt64;
            if (t == typeof(AnsiString)) return varString;
            if (t == typeof(DBNull)) return varNull;
            return varObject;
        }

        private static Type TypeOf(int code)
        {
            switch (code & varTypeMask)
            {
                case varSmallint: return typeof(short);
                case varInteger: return typeof(int);
                case varSingle: return typeof(float);
                case varDouble: return typeof(double);
                case varCurrency: return typeof(Currency);
                case varDate: return typeof(TDateTime);
                case varOleStr: return typeof(string);
                case varBoolean: return typeof(bool);
                case varDecimal: return typeof(decimal);
                case varShortInt: return typeof(sbyte);
                case varByte: return typeof(byte);
                case varWord: return typeof(ushort);
                case varLongWord: return typeof(uint);
                case varInt64: return typeof(long);
                case varUInt64: return typeof(ulong);
                case varString: return typeof(AnsiString);
                default: return typeof(object);
            }
        }

        public static ushort VarType(object v)
        {
            if (v == null) return varEmpty;
            if (v is TVariantValue) return VarType(((TVariantValue)v).Value);
            Array a = v as Array;
            if (a != null) return (ushort)(varArray | CodeOf(a.GetType().GetElementType()));
            return (ushort)CodeOf(v.GetType());
        }

        public static bool VarIsType(object v, int varType) { return VarType(v) == varType; }
        public static bool VarIsNull(object v) { return v is DBNull; }
        public static bool VarIsEmpty(object v) { return v == null; }
        public static bool VarIsArray(object v) { return v is Array; }
        public static bool VarIsStr(object v) { return v is string || v is AnsiString || v is char; }

        public static string VarToStr(object v) { return v is DBNull ? string.Empty : (string)new TVariantValue(v); }

        public static TDateTime VarToDateTime(object v)
        {
            if (v is TVariantValue) v = ((TVariantValue)v).Value;
            if (v is TDateTime) return (TDateTime)v;
            if (v is DateTime) return new TDateTime((DateTime)v);
            if (v is TSQLTimeStamp) return ((TSQLTimeStamp)v).ToDateTime();
            if (v is string) return SysUtils.StrToDateTime((string)v);
            if (v is DBNull) throw new EVariantError("Could not convert variant of type (Null) into type (Date)");
            if (v == null) return new TDateTime(0);
            return new TDateTime(Convert.ToDouble(v, CultureInfo.InvariantCulture));
        }

        public static object VarFromDateTime(TDateTime d) { return d; }

        /// <summary>An array of the given element type; bounds holds a low and high bound per dimension.</summary>
        public static Array VarArrayCreate(int[] bounds, int varType)
        {
            // Delphi rejects a bounds array with an odd number of entries, but this stub halves
            // the length and drops a trailing unpaired bound, so {0, 9, 5} gives one dimension of
            // ten elements.
            int dims = bounds.Length / 2;
            int[] lengths = new int[dims], lows = new int[dims];
            for (int i = 0; i < dims; i++)
            {
                lows[i] = bounds[2 * i];
                lengths[i] = bounds[2 * i + 1] - bounds[2 * i] + 1;
            }
            Type et = TypeOf(varType);
            if (dims == 1 && lows[0] == 0) return Array.CreateInstance(et, lengths[0]);
            return Array.CreateInstance(et, lengths, lows);
        }

        public static object[] VarArrayOf(object[] values) { return (object[])values.Clone(); }

        public static int VarArrayDimCount(object v) { Array a = v as Array; return a == null ? 0 : a.Rank; }
        /// <summary>
        /// On a value that is not an array, the cast here throws InvalidCastException, unlike
        /// Delphi, which raises a variant error; VarArrayHighBound behaves the same way.
        /// </summary>
        public static int VarArrayLowBound(object v, int dim) { return ((Array)v).GetLowerBound(dim - 1); }
        public static int VarArrayHighBound(object v, int dim) { return ((Array)v).GetUpperBound(dim - 1); }

        public static object VarArrayGet(object a, int[] indices) { return VariantHelper.get_Items(a, indices); }
        public static void VarArrayPut(ref object a, object value, int[] indices) { VariantHelper.set_Items(a, indices, value); }
    }
}
