// Devart.Odac: the values of an Oracle parameter given as variants (TOraParamDesc: SetValue and
// GetValue go through these per item).
namespace Devart.Odac
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;
    using Borland.Delphi;
    using Borland.Vcl;
    using Borland.Vcl.Units;
    using Devart.Dac;

    public partial class TOraParamDesc
    {
        /// <summary>A number item as a TBcd (the null BCD when the item is null or not a number).</summary>
        public void GetItemAsBcd(int Index, ref TBcd Value)
        {
            // Only type 28, the type DataTypeOfValue gives a TBcd, is read; a null item or any
            // other type yields FMTBcd.NullBcd() instead of a conversion.
            if (!GetItemNull(Index) && FDataType == 28)
            {
                // With several items (GetLength() above 1) the number comes from the item's own
                // object; a single-valued parameter takes it from GetAsNumber() instead.
                TOraNumber SN = GetLength() > 1 ? GetItemAsObject(Index) as TOraNumber : GetAsNumber();
                Value = SN.AsBCD;
            }
            else
                Value = FMTBcd.NullBcd();
        }

        /// <summary>The data type a value is taken as when the parameter has none yet.</summary>
        private static ushort DataTypeOfValue(object Value)
        {
            // Used only while FDataType is still 0; any type not listed below falls through to 1,
            // the same type a string gets.
            if (Value is string || Value is char) return 1;
            if (Value is int || Value is short || Value is byte || Value is sbyte || Value is ushort) return 4;
            // Types whose values can exceed Int32 go to 11 and are stored through Convert.ToInt64.
            // For example, a uint of 3000000000 is above Int32.MaxValue, so Convert.ToInt32 under
            // type 4 would overflow.
            if (Value is long || Value is uint || Value is ulong) return 11;
            if (Value is double || Value is float) return 5;
            if (Value is decimal || Value is Currency) return 27;
            if (Value is TBcd) return 28;
            // DateTime and TDateTime share type 8, while TSQLTimeStamp alone gets 31.
            if (Value is DateTime || Value is TDateTime) return 8;
            if (Value is TSQLTimeStamp) return 31;
            if (Value is bool) return 10;
            if (Value is byte[]) return 22;
            return 1;
        }

        /// <summary>
        /// Stores a variant in item Index as the parameter's data type (taken from the value when
        /// the parameter has none): null, Unassigned and DBNull make the item null; an object (a
        /// LOB, cursor, timestamp, ...) becomes the parameter's object.
        /// </summary>
        public void SetItemAsVariant(int Index, object Value)
        {
            // Index is checked before anything is stored, on the object and null paths too.
            CheckRange(Index);
            // A shared object replaces the parameter's object whatever Index is given, and no data
            // type is set or checked.
            if (Value is TSharedObject)
            {
                SetObject(Value);
                return;
            }
            if (Value == null || Value is DBNull || Variants.VarIsNull(Value) || Variants.VarIsEmpty(Value))
            {
                // A null with no type yet leaves the parameter typed as 1. A later non-null value
                // is then converted as text rather than typed from that value.
                if (FDataType == 0)
                    SetDataType(1);
                // The buffer is allocated first so the item has a null flag to set.
                AllocBuffer();
                SetItemNull(Index, true);
                return;
            }
            if (FDataType == 0)
                SetDataType(DataTypeOfValue(Value));
            switch (FDataType)
            {
                case 1:
                case 107:
                case 25:
                case 117:
                    // A parameter not sized for the text yet grows to it (a single value), so the
                    // text is not cut to the buffer.
                    string text = Convert.ToString(Value);
                    // Types 1 and 107 are stored as ANSI text, so their length is the byte count
                    // in Encoding.Default; 25 and 117 take the char count of the string.
                    int len = FDataType == 1 || FDataType == 107 ? Encoding.Default.GetByteCount(text) : text.Length;
                    // Only a single-valued parameter (FLength at most 1) grows, and only when the
                    // text is longer than FSize; for example, FSize 10 and a 25-byte text make
                    // FSize 25.
                    if (FLength <= 1 && len > FSize)
                    {
                        // The buffer was allocated for the old FSize, so it is released before
                        // FSize changes.
                        FreeBuffer();
                        FSize = len;
                    }
                    if (FDataType == 1 || FDataType == 107)
                        SetItemAsAnsiString(Index, new AnsiString(text));
                    else
                        SetItemAsWideString(Index, text);
                    break;
                case 4:
                    SetItemAsInteger(Index, Convert.ToInt32(Value));
                    break;
                case 5:
                    SetItemAsFloat(Index, Convert.ToDouble(Value));
                    break;
                case 8:
                    SetItemAsDateTime(Index, Value is TDateTime ? (TDateTime)Value : new TDateTime(Convert.ToDateTime(Value)));
                    break;
                case 10:
                    SetItemAsBoolean(Index, Convert.ToBoolean(Value));
                    break;
                case 11:
                    SetItemAsLargeInt(Index, Convert.ToInt64(Value));
                    break;
                case 27:
                    SetItemAsCurrency(Index, Value is Currency ? (Currency)Value : new Currency(Convert.ToDecimal(Value)));
                    break;
                case 28:
                    // A non-BCD value goes through decimal text. The invariant '.' is swapped for
                    // SysUtils.DecimalSeparator so StrToBcd reads it under the local setting; for
                    // example, 12.5m becomes "12,5" where the separator is a comma.
                    SetItemAsBcd(Index, Value is TBcd ? (TBcd)Value : FMTBcd.StrToBcd(Convert.ToDecimal(Value).ToString(System.Globalization.CultureInfo.InvariantCulture).Replace(".", SysUtils.DecimalSeparator)));
                    break;
                case 31:
                    if (Value is TSQLTimeStamp)
                        SetItemAsSQLTimeStamp(Index, (TSQLTimeStamp)Value);
                    else
                    {
                        // A plain date or TDateTime is split into timestamp parts, and
                        // milliseconds go into Fractions unchanged, so 10:15:30.250 gives
                        // Fractions 250.
                        DateTime d = Value is TDateTime ? ((TDateTime)Value).ToDateTime() : Convert.ToDateTime(Value);
                        TSQLTimeStamp ts = new TSQLTimeStamp();
                        ts.Year = (short)d.Year; ts.Month = (ushort)d.Month; ts.Day = (ushort)d.Day;
                        ts.Hour = (ushort)d.Hour; ts.Minute = (ushort)d.Minute; ts.Second = (ushort)d.Second;
                        ts.Fractions = (uint)d.Millisecond;
                        SetItemAsSQLTimeStamp(Index, ts);
                    }
                    break;
                case 13:
                case 14:
                case 30:
                    AllocBuffer();
                    // An existing blob object is reused and overwritten; only when none is set is
                    // a new one made, with the flag true for type 30.
                    TBlob blob = FData as TBlob;
                    if (blob == null)
                    {
                        blob = new TBlob(FDataType == 30);
                        SetObject(blob);
                        // Release follows SetObject, so the reference taken at creation is dropped
                        // once the parameter holds the blob.
                        blob.Release();
                    }
                    // Bytes are stored as they are; any other value is stored as its string form.
                    if (Value is byte[])
                        blob.AsBytes = (byte[])Value;
                    else
                        blob.AsString = Convert.ToString(Value);
                    SetItemNull(Index, false);
                    break;
                case 21:
                case 22:
                    // Non-byte values become the bytes of their text in Encoding.Default.
                    byte[] bytes = Value is byte[] ? (byte[])Value : Encoding.Default.GetBytes(Convert.ToString(Value));
                    // Unlike the text case, this grows the item size for arrays too. The buffer is
                    // freed first so AllocBuffer below allocates it at the new FSize.
                    if (bytes.Length > FSize)
                    {
                        FreeBuffer();
                        FSize = bytes.Length;
                    }
                    AllocBuffer();
                    // Items are 1-based and FValueSize apart, so with FValueSize 12 item 3 starts
                    // 24 bytes in. Each item is a 2-byte length followed by the bytes; a 5-byte
                    // array writes 5, then the data at offset 2.
                    IntPtr p = FValue + (Index - 1) * FValueSize;
                    Marshal.WriteInt16(p, (short)(ushort)bytes.Length);
                    Marshal.Copy(bytes, 0, p + 2, bytes.Length);
                    SetItemNull(Index, false);
                    break;
                default:
                    // Reached for a type with no case above, including one set on the parameter
                    // beforehand.
                    throw new EConvertError("Cannot convert the value to parameter type " + FDataType);
            }
        }
    }
}
