// Stand-in for the Borland RTL of Delphi for .NET (namespace Borland.Delphi): the unit, alias and
// set attributes the compiler put on the providers' classes, the Delphi value types (AnsiString,
// AnsiChar, LongBool, TDateTime, Currency) and the class-reference (metaclass) base.
// Written from the callers in Web/src/Devart and Borland; only the members they use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace Borland.Delphi
{
    /// <summary>Names the Delphi unit a class was declared in.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class TUnitNameAttribute : Attribute
    {
        public readonly string UnitName;
        public TUnitNameAttribute(string unitName) { UnitName = unitName; }
    }

    /// <summary>Marks a member whose declared Delphi type was an alias of the given type.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class TAliasTypeAttribute : Attribute
    {
        public readonly Type AliasType;
        public TAliasTypeAttribute(Type aliasType) { AliasType = aliasType; }
    }

    /// <summary>Marks an integer that holds a Delphi set of the given enumeration.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class TSetElementTypeAttribute : Attribute
    {
        public readonly Type ElementType;
        public TSetElementTypeAttribute(Type elementType) { ElementType = elementType; }
    }

    /// <summary>Marks a delegate as a Delphi method pointer ("procedure of object") of the given kind.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class TMethodAttribute : Attribute
    {
        public readonly uint Kind;
        public TMethodAttribute(uint kind) { Kind = kind; }
        public TMethodAttribute(int kind) { Kind = (uint)kind; }
    }

    /// <summary>A value outside the range of its type or field.</summary>
    public class ERangeError : Exception { public ERangeError(string msg) : base(msg) { } }

    /// <summary>A unit's finalization section, registered to run when the process ends.</summary>
    public delegate void _FinalizeHandler();

    /// <summary>Delphi's 32-bit boolean (zero is false, any other value true), as native code sees it.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LongBool : IEquatable<LongBool>
    {
        private int value;
        public LongBool(int value) { this.value = value; }
        public LongBool(bool value) { this.value = value ? -1 : 0; }
        public static implicit operator bool(LongBool b) { return b.value != 0; }
        public static implicit operator LongBool(bool b) { return new LongBool(b); }
        public static explicit operator int(LongBool b) { return b.value; }
        public static explicit operator uint(LongBool b) { return (uint)b.value; }
        public static explicit operator LongBool(int v) { return new LongBool(v); }
        public static explicit operator LongBool(uint v) { return new LongBool((int)v); }
        public static bool operator ==(LongBool a, LongBool b) { return (a.value != 0) == (b.value != 0); }
        public static bool operator !=(LongBool a, LongBool b) { return !(a == b); }
        public static bool operator true(LongBool b) { return b.value != 0; }
        public static bool operator false(LongBool b) { return b.value == 0; }
        public static LongBool operator !(LongBool b) { return new LongBool(b.value == 0); }
        public bool Equals(LongBool other) { return this == other; }
        public override bool Equals(object obj) { return obj is LongBool && this == (LongBool)obj; }
        public override int GetHashCode() { return value != 0 ? 1 : 0; }
        public override string ToString() { return (value != 0).ToString(); }
    }

    /// <summary>A single-byte (ANSI) character.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct AnsiChar : IEquatable<AnsiChar>
    {
        public byte Value;
        public AnsiChar(byte value) { Value = value; }
        public static implicit operator byte(AnsiChar c) { return c.Value; }
        public static implicit operator char(AnsiChar c) { return (char)c.Value; }
        public static explicit operator int(AnsiChar c) { return c.Value; }
        public static implicit operator AnsiChar(byte b) { return new AnsiChar(b); }
        public static explicit operator AnsiChar(char c) { return new AnsiChar((byte)c); }
        public static explicit operator AnsiChar(int c) { return new AnsiChar((byte)c); }
        public static bool operator ==(AnsiChar a, AnsiChar b) { return a.Value == b.Value; }
        public static bool operator !=(AnsiChar a, AnsiChar b) { return a.Value != b.Value; }
        public bool Equals(AnsiChar other) { return Value == other.Value; }
        public override bool Equals(object obj) { return obj is AnsiChar && ((AnsiChar)obj).Value == Value; }
        public override int GetHashCode() { return Value; }
        public override string ToString() { return ((char)Value).ToString(); }
    }

    /// <summary>A string of single-byte characters held as bytes in the system's ANSI code page.</summary>
    public struct AnsiString : IEquatable<AnsiString>
    {
        internal static Encoding Ansi { get { return Encoding.Default; } }

        public byte[] Data;

        public AnsiString(string s) { Data = s == null ? null : Ansi.GetBytes(s); }
        public AnsiString(byte[] data) { Data = data; }

        public int Length { get { return Data == null ? 0 : Data.Length; } }

        /// <summary>The text with a terminating null character, as a native API takes a PChar.</summary>
        public string ToPChar { get { return ToString() + "\0"; } }

        public static implicit operator AnsiString(string s) { return new AnsiString(s); }
        public static implicit operator string(AnsiString s) { return s.ToString(); }
        public static implicit operator AnsiString(byte[] b) { return new AnsiString(b); }
        public static implicit operator byte[](AnsiString s) { return s.Data; }
        public static AnsiString operator +(AnsiString a, AnsiString b)
        {
            byte[] r = new byte[a.Length + b.Length];
            if (a.Length > 0) Buffer.BlockCopy(a.Data, 0, r, 0, a.Length);
            if (b.Length > 0) Buffer.BlockCopy(b.Data, 0, r, a.Length, b.Length);
            return new AnsiString(r);
        }
        public static bool operator ==(AnsiString a, AnsiString b) { return a.Equals(b); }
        public static bool operator !=(AnsiString a, AnsiString b) { return !a.Equals(b); }

        public bool Equals(AnsiString other)
        {
            if (Length != other.Length) return false;
            for (int i = 0; i < Length; i++)
                if (Data[i] != other.Data[i]) return false;
            return true;
        }
        public override bool Equals(object obj) { return obj is AnsiString && Equals((AnsiString)obj); }
        public override int GetHashCode() { return ToString().GetHashCode(); }
        public override string ToString() { return Data == null ? string.Empty : Ansi.GetString(Data); }
    }

    /// <summary>Delphi's date and time: days since 1899-12-30, the fraction being the time of day.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TDateTime : IComparable, IComparable<TDateTime>, IEquatable<TDateTime>, IConvertible
    {
        internal static readonly DateTime Epoch = new DateTime(1899, 12, 30);
        private double value;

        public TDateTime(double value) { this.value = value; }
        public TDateTime(DateTime value) { this.value = value.ToOADate(); }
        public TDateTime(int year, int month, int day) { value = new DateTime(year, month, day).ToOADate(); }

        public double Value { get { return value; } }
        public DateTime ToDateTime() { return DateTime.FromOADate(value); }

        public static implicit operator double(TDateTime d) { return d.value; }
        public static implicit operator TDateTime(double d) { return new TDateTime(d); }
        public static implicit operator DateTime(TDateTime d) { return DateTime.FromOADate(d.value); }
        public static implicit operator TDateTime(DateTime d) { return new TDateTime(d.ToOADate()); }
        public static TDateTime operator +(TDateTime a, TDateTime b) { return new TDateTime(a.value + b.value); }
        public static TDateTime operator -(TDateTime a, TDateTime b) { return new TDateTime(a.value - b.value); }
        public static bool operator ==(TDateTime a, TDateTime b) { return a.value == b.value; }
        public static bool operator !=(TDateTime a, TDateTime b) { return a.value != b.value; }
        public static bool operator <(TDateTime a, TDateTime b) { return a.value < b.value; }
        public static bool operator >(TDateTime a, TDateTime b) { return a.value > b.value; }
        public static bool operator <=(TDateTime a, TDateTime b) { return a.value <= b.value; }
        public static bool operator >=(TDateTime a, TDateTime b) { return a.value >= b.value; }

        public int CompareTo(object obj) { return obj is TDateTime ? CompareTo((TDateTime)obj) : value.CompareTo(Convert.ToDouble(obj)); }
        public int CompareTo(TDateTime other) { return value.CompareTo(other.value); }
        public bool Equals(TDateTime other) { return value == other.value; }
        public override bool Equals(object obj) { return obj is TDateTime && ((TDateTime)obj).value == value; }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return ToDateTime().ToString(CultureInfo.CurrentCulture); }

        TypeCode IConvertible.GetTypeCode() { return TypeCode.DateTime; }
        bool IConvertible.ToBoolean(IFormatProvider p) { return value != 0; }
        byte IConvertible.ToByte(IFormatProvider p) { return Convert.ToByte(value); }
        char IConvertible.ToChar(IFormatProvider p) { throw new InvalidCastException(); }
        DateTime IConvertible.ToDateTime(IFormatProvider p) { return ToDateTime(); }
        decimal IConvertible.ToDecimal(IFormatProvider p) { return (decimal)value; }
        double IConvertible.ToDouble(IFormatProvider p) { return value; }
        short IConvertible.ToInt16(IFormatProvider p) { return Convert.ToInt16(value); }
        int IConvertible.ToInt32(IFormatProvider p) { return Convert.ToInt32(value); }
        long IConvertible.ToInt64(IFormatProvider p) { return Convert.ToInt64(value); }
        sbyte IConvertible.ToSByte(IFormatProvider p) { return Convert.ToSByte(value); }
        float IConvertible.ToSingle(IFormatProvider p) { return (float)value; }
        string IConvertible.ToString(IFormatProvider p) { return ToDateTime().ToString(p); }
        object IConvertible.ToType(Type t, IFormatProvider p)
        {
            if (t == typeof(TDateTime)) return this;
            if (t == typeof(DateTime)) return ToDateTime();
            return Convert.ChangeType(value, t, p);
        }
        ushort IConvertible.ToUInt16(IFormatProvider p) { return Convert.ToUInt16(value); }
        uint IConvertible.ToUInt32(IFormatProvider p) { return Convert.ToUInt32(value); }
        ulong IConvertible.ToUInt64(IFormatProvider p) { return Convert.ToUInt64(value); }
    }

    /// <summary>Delphi's fixed-point money type: a 64-bit integer scaled by 10000.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Currency : IComparable, IComparable<Currency>, IEquatable<Currency>, IConvertible
    {
        private long scaled;

        public Currency(decimal value) { scaled = (long)decimal.Round(value * 10000m); }
        public Currency(double value) { scaled = (long)Math.Round(value * 10000.0); }

        public static Currency FromScaled(long v) { Currency c; c.scaled = v; return c; }
        public decimal ToDecimal() { return scaled / 10000m; }
        public double ToDouble() { return scaled / 10000.0; }

        public static implicit operator Currency(int v) { return FromScaled(v * 10000L); }
        public static implicit operator Currency(long v) { return FromScaled(v * 10000L); }
        public static explicit operator Currency(double v) { return new Currency(v); }
        public static explicit operator Currency(decimal v) { return new Currency(v); }
        public static implicit operator decimal(Currency c) { return c.ToDecimal(); }
        public static implicit operator double(Currency c) { return c.ToDouble(); }
        public static explicit operator long(Currency c) { return (long)Math.Round(c.ToDecimal()); }
        public static explicit operator int(Currency c) { return (int)Math.Round(c.ToDecimal()); }
        public static Currency operator +(Currency a, Currency b) { return FromScaled(a.scaled + b.scaled); }
        public static Currency operator -(Currency a, Currency b) { return FromScaled(a.scaled - b.scaled); }
        public static Currency operator -(Currency a) { return FromScaled(-a.scaled); }
        public static Currency operator *(Currency a, Currency b) { return new Currency(a.ToDecimal() * b.ToDecimal()); }
        public static Currency operator /(Currency a, Currency b) { return new Currency(a.ToDecimal() / b.ToDecimal()); }
        public static bool operator ==(Currency a, Currency b) { return a.scaled == b.scaled; }
        public static bool operator !=(Currency a, Currency b) { return a.scaled != b.scaled; }
        public static bool operator <(Currency a, Currency b) { return a.scaled < b.scaled; }
        public static bool operator >(Currency a, Currency b) { return a.scaled > b.scaled; }
        public static bool operator <=(Currency a, Currency b) { return a.scaled <= b.scaled; }
        public static bool operator >=(Currency a, Currency b) { return a.scaled >= b.scaled; }

        public int CompareTo(object obj) { return obj is Currency ? CompareTo((Currency)obj) : ToDecimal().CompareTo(Convert.ToDecimal(obj)); }
        public int CompareTo(Currency other) { return scaled.CompareTo(other.scaled); }
        public bool Equals(Currency other) { return scaled == other.scaled; }
        public override bool Equals(object obj) { return obj is Currency && ((Currency)obj).scaled == scaled; }
        public override int GetHashCode() { return scaled.GetHashCode(); }
        public override string ToString() { return ToDecimal().ToString(CultureInfo.CurrentCulture); }
        public string ToString(IFormatProvider p) { return ToDecimal().ToString(p); }

        TypeCode IConvertible.GetTypeCode() { return TypeCode.Decimal; }
        bool IConvertible.ToBoolean(IFormatProvider p) { return scaled != 0; }
        byte IConvertible.ToByte(IFormatProvider p) { return Convert.ToByte(ToDecimal()); }
        char IConvertible.ToChar(IFormatProvider p) { throw new InvalidCastException(); }
        DateTime IConvertible.ToDateTime(IFormatProvider p) { throw new InvalidCastException(); }
        decimal IConvertible.ToDecimal(IFormatProvider p) { return ToDecimal(); }
        double IConvertible.ToDouble(IFormatProvider p) { return ToDouble(); }
        short IConvertible.ToInt16(IFormatProvider p) { return Convert.ToInt16(ToDecimal()); }
        int IConvertible.ToInt32(IFormatProvider p) { return Convert.ToInt32(ToDecimal()); }
        long IConvertible.ToInt64(IFormatProvider p) { return Convert.ToInt64(ToDecimal()); }
        sbyte IConvertible.ToSByte(IFormatProvider p) { return Convert.ToSByte(ToDecimal()); }
        float IConvertible.ToSingle(IFormatProvider p) { return (float)ToDouble(); }
        object IConvertible.ToType(Type t, IFormatProvider p) { return t == typeof(Currency) ? this : Convert.ChangeType(ToDecimal(), t, p); }
        ushort IConvertible.ToUInt16(IFormatProvider p) { return Convert.ToUInt16(ToDecimal()); }
        uint IConvertible.ToUInt32(IFormatProvider p) { return Convert.ToUInt32(ToDecimal()); }
        ulong IConvertible.ToUInt64(IFormatProvider p) { return Convert.ToUInt64(ToDecimal()); }
    }
}

namespace Borland.Delphi
{
    /// <summary>Marks an integer limited to a subrange of its type.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class TSubrangeAttribute : Attribute
    {
        public TSubrangeAttribute() { }
    }

    /// <summary>Marks an unsigned integer limited to low..high, the ordinals of the given enumeration.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public class TUInt32SubrangeAttribute : Attribute
    {
        public readonly uint Low, High;
        public readonly Type BaseType;
        public TUInt32SubrangeAttribute(uint low, uint high, Type baseType) { Low = low; High = high; BaseType = baseType; }
    }
}
