// The parameter values of a prepared statement's execute packet, in the binary protocol's encoding
// of the type that MySqlApiUni.ConvertInternalTypeMySQLFormat gives each parameter.
namespace Devart.MyDac
{
    using System;
    using System.Globalization;
    using System.Text;
    using Devart.Dac;
    using Devart.MyDac.Units;

    public partial class TMySqlStmt
    {
        /// <summary>Locals of Execute shared with wp.</summary>
        internal struct ct
        {
            /// <summary>
            /// Encodes one parameter value of a prepared statement's execute packet into the shared
            /// TMySqlNet buffer. wp picks the wire type from the parameter's data type through
            /// MySqlApiUni.ConvertInternalTypeMySQLFormat, converts the value with the invariant
            /// culture, and writes integers and floats at fixed sizes and date/time values as
            /// length-prefixed structures. Everything else is written as bytes through
            /// WriteFieldBytes. ct carries Execute's Unicode choice and its network object into wp.
            /// </summary>
            public bool Unicode;
            public TMySqlNet net;
        }

        /// <summary>Writes one non-null parameter value.</summary>
        internal static void wp(ref ct locals, TParamDesc Param)
        {
            TMySqlNet net = locals.net;
            object v = Param.GetValue();
            switch (MySqlApiUni.ConvertInternalTypeMySQLFormat(Param.GetDataType()))
            {
                case TMySqlFieldType.FIELD_TYPE_TINY:
                    // A bool becomes 1 or 0; other values keep only their low byte, so 300 (0x12C)
                    // is sent as 44.
                    net.WriteByte(v is bool ? (byte)((bool)v ? 1 : 0) : unchecked((byte)Convert.ToInt64(v, CultureInfo.InvariantCulture)));
                    break;
                case TMySqlFieldType.FIELD_TYPE_SHORT:
                    // Convert.ToInt16 and the wider conversions below throw OverflowException when
                    // the value is out of range, rather than truncating.
                    net.WriteInt16(Convert.ToInt16(v, CultureInfo.InvariantCulture));
                    break;
                case TMySqlFieldType.FIELD_TYPE_LONG:
                    net.WriteInt32(Convert.ToInt32(v, CultureInfo.InvariantCulture));
                    break;
                case TMySqlFieldType.FIELD_TYPE_LONGLONG:
                    net.WriteInt64(Convert.ToInt64(v, CultureInfo.InvariantCulture));
                    break;
                case TMySqlFieldType.FIELD_TYPE_FLOAT:
                    // BitConverter gives the bytes in the machine's byte order.
                    net.WriteBytes(BitConverter.GetBytes(Convert.ToSingle(v, CultureInfo.InvariantCulture)));
                    break;
                case TMySqlFieldType.FIELD_TYPE_DOUBLE:
                    net.WriteBytes(BitConverter.GetBytes(Convert.ToDouble(v, CultureInfo.InvariantCulture)));
                    break;
                case TMySqlFieldType.FIELD_TYPE_DATE:
                case TMySqlFieldType.FIELD_TYPE_DATETIME:
                case TMySqlFieldType.FIELD_TYPE_TIMESTAMP:
                    {
                        DateTime d = ToDateTime(v);
                        // 11 bytes follow: a 2-byte year, five single bytes for month through
                        // second, and 4 bytes of microseconds.
                        net.WriteByte(11);
                        net.WriteInt16(d.Year);
                        net.WriteByte((byte)d.Month);
                        net.WriteByte((byte)d.Day);
                        net.WriteByte((byte)d.Hour);
                        net.WriteByte((byte)d.Minute);
                        net.WriteByte((byte)d.Second);
                        // Milliseconds become microseconds: 12:34:56.789 sends 789000.
                        net.WriteInt32(d.Millisecond * 1000);
                    }
                    break;
                case TMySqlFieldType.FIELD_TYPE_TIME:
                    {
                        // Only the time of day is kept, so the date part of the value is dropped.
                        TimeSpan t = ToDateTime(v).TimeOfDay;
                        net.WriteByte(12);
                        // The sign byte and the 4-byte day count are always zero, so negative or
                        // multi-day intervals cannot be sent here.
                        net.WriteByte(0);
                        net.WriteInt32(0);
                        net.WriteByte((byte)t.Hours);
                        net.WriteByte((byte)t.Minutes);
                        net.WriteByte((byte)t.Seconds);
                        net.WriteInt32(t.Milliseconds * 1000);
                    }
                    break;
                default:
                    {
                        byte[] data = v as byte[];
                        if (data == null)
                        {
                            string s = Convert.ToString(v, CultureInfo.InvariantCulture);
                            // Text goes as UTF-8 when Unicode is set, otherwise in
                            // Encoding.Default, the platform's default encoding.
                            data = locals.Unicode ? Encoding.UTF8.GetBytes(s) : Encoding.Default.GetBytes(s);
                        }
                        net.WriteFieldBytes(data);
                    }
                    break;
            }
        }

        private static DateTime ToDateTime(object v)
        {
            if (v is DateTime)
                return (DateTime)v;
            // A double is read as an OLE Automation date: 1.5 gives 31 December 1899 at 12:00.
            if (v is double)
                return DateTime.FromOADate((double)v);
            return Convert.ToDateTime(v, CultureInfo.InvariantCulture);
        }
    }
}
