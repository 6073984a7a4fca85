// Stand-in for the Borland RTL of Delphi for .NET: the Math, DateUtils and TypInfo units
// (Borland.Vcl.Units) as far as the providers call them.
using System;
using Borland.Delphi;

namespace Borland.Vcl.Units
{
    public sealed class Math
    {
        /// <summary>base raised to an integer power, by repeated squaring.</summary>
        public static double IntPower(double Base, int Exponent)
        {
            double result = 1.0, b = Base;
            long e = Exponent < 0 ? -(long)Exponent : Exponent;
            while (e > 0)
            {
                if ((e & 1) != 0) result *= b;
                b *= b;
                e >>= 1;
            }
            return Exponent < 0 ? 1.0 / result : result;
        }
    }

    public sealed class DateUtils
    {
        public static bool TryEncodeDateTime(ushort year, ushort month, ushort day, ushort hour, ushort minute, ushort second, ushort msec, out TDateTime result)
        {
            TDateTime date, time;
            result = default(TDateTime);
            if (!SysUtils.TryEncodeDate(year, month, day, out date) || !SysUtils.TryEncodeTime(hour, minute, second, msec, out time)) return false;
            result = new TDateTime(date.Value >= 0 ? date.Value + time.Value : date.Value - time.Value);
            return true;
        }

        public static TDateTime EncodeDateTime(ushort year, ushort month, ushort day, ushort hour, ushort minute, ushort second, ushort msec)
        {
            TDateTime r;
            if (!TryEncodeDateTime(year, month, day, hour, minute, second, msec, out r))
                throw new EConvertError("Invalid argument to date encode");
            return r;
        }
    }

    public sealed class TypInfo
    {
        /// <summary>The name of an enumeration's value.</summary>
        public static string GetEnumName(Type enumType, int value)
        {
            string name = Enum.GetName(enumType, Enum.ToObject(enumType, value));
            return name ?? value.ToString();
        }
    }
}
