// TIBCParamDesc: a parameter of an InterBase command. The client library reads and writes a
// parameter through pointers, so the value lives in an unmanaged buffer (FValue) in the form the
// command binds it (text zero-terminated, numbers, TDateTime as a double, currency as a 64-bit
// integer of 1/10000, FMTBCD as the 34 bytes of a TBcd), with a null indicator beside it. A second
// buffer (FInternalValue) holds the client's own form where it differs (dates, UTF-8 text, blob
// and array IDs); InternalValuePtr is FValue while there is none.
namespace Devart.IbDac
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;
    using Borland.Vcl;
    using Devart.Dac;
    using Devart.Dac.Units;

    public partial class TIBCParamDesc : TParamDesc
    {
        /// <summary>
        /// Hides the base field. It holds the unmanaged buffer of FValueSize bytes, or IntPtr.Zero
        /// before AllocBuffer runs and always for object types.
        /// </summary>
        protected internal new IntPtr FValue;
        protected internal int FValueSize;
        /// <summary>
        /// AllocBuffer allocates this only for dates, times and FMTBCD. While it is zero,
        /// InternalValuePtr falls back to FValue.
        /// </summary>
        protected internal IntPtr FInternalValue;
        protected internal int FInternalSize;
        /// <summary>
        /// Two bytes, allocated for the whole life of the object and freed in Destroy; -1 marks
        /// null.
        /// </summary>
        private IntPtr FIndicator;
        /// <summary>
        /// Holds the blob, array or other object of an object type, kept outside the buffer.
        /// </summary>
        private object FObject;
        public int Scale;
        public int Precision;

        public TIBCParamDesc()
        {
            // Starting at -1 makes a new parameter read as null to the client until SyncIndicator
            // writes 0.
            FIndicator = Marshal.AllocHGlobal(2);
            Marshal.WriteInt16(FIndicator, -1);
        }

        /// <summary>
        /// Type 102 takes the dtString path, and type 103 the dtWideString path, in every switch of
        /// this class.
        /// </summary>
        private bool IsText { get { ushort t = GetDataType(); return t == MemData.dtString || t == 102; } }
        private bool IsWideText { get { ushort t = GetDataType(); return t == MemData.dtWideString || t == 103; } }

        /// <summary>The bytes the value buffer takes for the data type and size (0: the value is an object).</summary>
        private int BufferSize()
        {
            // Examples for size 10: dtString takes 13 bytes, dtWideString 24 bytes (12 UTF-16
            // units), and dtVarBytes 12 (a 2-byte length followed by the data). Every type not
            // listed, such as Int64, currency, BCD, float and dates, takes 8 bytes.
            switch (GetDataType())
            {
                case MemData.dtString: case 102: return GetSize() + 3;
                case MemData.dtWideString: case 103: return (GetSize() + 2) * 2;
                case MemData.dtBytes: return GetSize();
                case MemData.dtVarBytes: return GetSize() + 2;
                case MemData.dtSmallint: case MemData.dtWord: case MemData.dtBoolean: return 2;
                case MemData.dtInteger: return 4;
                case MemData.dtFMTBCD: return 34;
                // IsObjectType tests for this 0. Values of these types live in FObject and get no
                // buffer.
                case MemData.dtBlob: case MemData.dtMemo: case MemData.dtWideMemo: case MemData.dtArray: return 0;
                default: return 8;
            }
        }

        /// <summary>Allocates the value buffer for the data type and size, and for dates and
        /// FMTBCD the buffer of the client's form.</summary>
        public void AllocBuffer()
        {
            // Freeing first means a change of type or size never keeps the old buffer; the new one
            // is zero-filled.
            FreeBuffer();
            FValueSize = BufferSize();
            if (FValueSize > 0)
            {
                FValue = Marshal.AllocHGlobal(FValueSize);
                MemUtils.FillChar(FValue, FValueSize, 0);
            }
            switch (GetDataType())
            {
                // These types get an 8-byte second buffer, so InternalValuePtr points the client
                // at it instead of FValue.
                case MemData.dtDate: case MemData.dtTime: case MemData.dtDateTime: case MemData.dtFMTBCD:
                    FInternalSize = 8;
                    FInternalValue = Marshal.AllocHGlobal(FInternalSize);
                    MemUtils.FillChar(FInternalValue, FInternalSize, 0);
                    break;
            }
        }

        private void FreeBuffer()
        {
            // The internal buffer is freed only when it is its own allocation. It is never freed
            // when it is the same pointer as FValue, which is freed next, and it is left alone for
            // object types.
            if (FInternalValue != IntPtr.Zero && FInternalValue != FValue && !IsObjectType)
                Marshal.FreeHGlobal(FInternalValue);
            FInternalValue = IntPtr.Zero;
            FInternalSize = 0;
            if (FValue != IntPtr.Zero)
                Marshal.FreeHGlobal(FValue);
            FValue = IntPtr.Zero;
            FValueSize = 0;
        }

        private bool IsObjectType { get { return BufferSize() == 0; } }

        public override void SetDataType(ushort Value)
        {
            // Changing the type reallocates only a buffer that already exists; otherwise SetValue
            // allocates one on first use.
            if (Value != GetDataType())
            {
                base.SetDataType(Value);
                if (FValue != IntPtr.Zero)
                    AllocBuffer();
            }
        }

        public override void SetSize(int Value)
        {
            if (Value != GetSize())
            {
                // Same rule as SetDataType. A new size after a value was set reallocates the
                // buffer and so clears the buffered value.
                base.SetSize(Value);
                if (FValue != IntPtr.Zero)
                    AllocBuffer();
            }
        }

        /// <summary>
        /// These pointers change whenever AllocBuffer runs. They must be read again after any
        /// SetDataType, SetSize or SetValue that reallocates.
        /// </summary>
        public IntPtr ValuePtr() { return FValue; }
        public IntPtr InternalValuePtr() { return FInternalValue != IntPtr.Zero ? FInternalValue : FValue; }
        public IntPtr IndicatorPtr() { return FIndicator; }

        /// <summary>Writes the null state into the indicator the client library reads.</summary>
        public void SyncIndicator()
        {
            // SetValue does not touch the indicator. This must therefore run after the value or
            // null state changes and before the command reads the indicator.
            Marshal.WriteInt16(FIndicator, (short)(base.GetNull() ? -1 : 0));
        }

        public Borland.Delphi.TDateTime GetAsDateTime()
        {
            // Reads the 8 buffer bytes as a double. This matches only the date and time types,
            // whose buffer SetValue writes as a double.
            return BitConverter.Int64BitsToDouble(Marshal.ReadInt64(FValue));
        }

        public override bool GetNull()
        {
            // For directions from pdOutput on, an indicator the command left at -1 means null,
            // whatever the base state says. The FValue check keeps a parameter without a buffer on
            // the base state.
            if (GetParamType() >= TParamDirection.pdOutput && FIndicator != IntPtr.Zero && Marshal.ReadInt16(FIndicator) == -1 && FValue != IntPtr.Zero)
                return true;
            return base.GetNull();
        }

        public override void SetValue(object Value)
        {
            // The base stores the value first; object types then stop here with the value kept in
            // FObject.
            base.SetValue(Value);
            if (IsObjectType)
            {
                FObject = Value;
                return;
            }
            bool isNull = Value == null || Value is DBNull;
            int need = BufferSize();
            // Text longer than the declared size grows it through base.SetSize, which does not
            // reallocate; the check below does. Example: size 5 and "abcdefgh" give size 8, so
            // BufferSize is 11 instead of 8 and AllocBuffer runs.
            if (!isNull && (IsText || IsWideText) && Convert.ToString(Value).Length > GetSize())
                base.SetSize(Convert.ToString(Value).Length);
            if (FValue == IntPtr.Zero || BufferSize() != FValueSize)
                AllocBuffer();
            // Clearing the whole buffer removes the previous value and leaves text
            // zero-terminated. A null value stops here with the buffer all zero.
            MemUtils.FillChar(FValue, FValueSize, 0);
            if (isNull)
                return;
            switch (GetDataType())
            {
                case MemData.dtString: case 102:
                    {
                        byte[] b = Encoding.Default.GetBytes(Convert.ToString(Value));
                        // At most FValueSize - 1 bytes are copied, so at least one terminating
                        // zero byte remains; longer encodings are cut.
                        Marshal.Copy(b, 0, FValue, Math.Min(b.Length, FValueSize - 1));
                        break;
                    }
                case MemData.dtWideString: case 103:
                    {
                        byte[] b = Encoding.Unicode.GetBytes(Convert.ToString(Value));
                        // Two bytes are kept free for the UTF-16 terminator.
                        Marshal.Copy(b, 0, FValue, Math.Min(b.Length, FValueSize - 2));
                        break;
                    }
                case MemData.dtBytes:
                    {
                        byte[] b = (byte[])Value;
                        // Longer arrays are cut to the buffer size; shorter ones leave a zero
                        // tail.
                        Marshal.Copy(b, 0, FValue, Math.Min(b.Length, FValueSize));
                        break;
                    }
                case MemData.dtVarBytes:
                    {
                        byte[] b = (byte[])Value;
                        int n = Math.Min(b.Length, FValueSize - 2);
                        // The length prefix comes first. With size 10 the buffer is 12 bytes, so a
                        // 15-byte array stores the length 10 and its first 10 bytes.
                        Marshal.WriteInt16(FValue, (short)n);
                        Marshal.Copy(b, 0, FValue + 2, n);
                        break;
                    }
                case MemData.dtSmallint: case MemData.dtWord: Marshal.WriteInt16(FValue, Convert.ToInt16(Value)); break;
                case MemData.dtBoolean: Marshal.WriteInt16(FValue, (short)(Convert.ToBoolean(Value) ? 1 : 0)); break;
                case MemData.dtInteger: Marshal.WriteInt32(FValue, Convert.ToInt32(Value)); break;
                case MemData.dtInt64: Marshal.WriteInt64(FValue, Convert.ToInt64(Value)); break;
                case MemData.dtCurrency: case MemData.dtBCD:
                    // Stored as a count of 1/10000, so 12.345 gives 123450. Math.Round on a
                    // decimal rounds halves to even, so 1.00005 gives 10000.
                    Marshal.WriteInt64(FValue, (long)Math.Round(Convert.ToDecimal(Value) * 10000m));
                    break;
                case MemData.dtFMTBCD:
                    {
                        // Values that are not a TBcd go through an invariant-culture decimal
                        // string, so the separator is a dot in every locale.
                        TBcd bcd = Value is TBcd ? (TBcd)Value : Borland.Vcl.Units.FMTBcd.StrToBcd(Convert.ToDecimal(Value).ToString(System.Globalization.CultureInfo.InvariantCulture));
                        Marshal.Copy(TBcd.ToBytes(bcd), 0, FValue, 34);
                        break;
                    }
                case MemData.dtDate: case MemData.dtTime: case MemData.dtDateTime:
                    {
                        // A TDateTime keeps its own double. Other values become an OLE Automation
                        // date, which counts days from the same base as TDateTime.
                        double d = Value is Borland.Delphi.TDateTime ? ((Borland.Delphi.TDateTime)Value).Value : Convert.ToDateTime(Value).ToOADate();
                        Marshal.WriteInt64(FValue, BitConverter.DoubleToInt64Bits(d));
                        break;
                    }
                default: Marshal.WriteInt64(FValue, BitConverter.DoubleToInt64Bits(Convert.ToDouble(Value))); break;
            }
        }

        /// <summary>The value in the buffer (an output value as the command left it).</summary>
        public override object GetValue()
        {
            if (IsObjectType)
                return FObject ?? base.GetValue();
            if (GetNull() || FValue == IntPtr.Zero)
                return null;
            // For dtString output, the buffer is read as a 2-byte length and then that many bytes
            // after it. Input values and type 102 are read as zero-terminated text from the start.
            // Wide output text likewise starts 2 bytes in.
            bool output = GetParamType() >= TParamDirection.pdOutput;
            switch (GetDataType())
            {
                case MemData.dtString: case 102:
                    return output && GetDataType() == MemData.dtString
                        ? Marshal.PtrToStringAnsi(FValue + 2, Marshal.ReadInt16(FValue))
                        : Marshal.PtrToStringAnsi(FValue);
                case MemData.dtWideString: case 103:
                    return Marshal.PtrToStringUni(output && GetDataType() == MemData.dtWideString ? FValue + 2 : FValue);
                case MemData.dtBytes:
                    {
                        // The whole buffer is returned, zero padding included.
                        byte[] b = new byte[FValueSize];
                        Marshal.Copy(FValue, b, 0, b.Length);
                        return b;
                    }
                case MemData.dtVarBytes:
                    {
                        byte[] b = new byte[Marshal.ReadInt16(FValue)];
                        Marshal.Copy(FValue + 2, b, 0, b.Length);
                        return b;
                    }
                case MemData.dtSmallint: return Marshal.ReadInt16(FValue);
                // Read as a signed 16-bit value and then cast, so 0xFFFF comes back as 65535.
                case MemData.dtWord: return (ushort)Marshal.ReadInt16(FValue);
                case MemData.dtBoolean: return Marshal.ReadInt16(FValue) != 0;
                case MemData.dtInteger: return Marshal.ReadInt32(FValue);
                case MemData.dtInt64: return Marshal.ReadInt64(FValue);
                // Undoes SetValue's scaling: 123450 gives 12.345.
                case MemData.dtCurrency: case MemData.dtBCD: return Marshal.ReadInt64(FValue) / 10000m;
                case MemData.dtFMTBCD:
                    {
                        byte[] b = new byte[34];
                        Marshal.Copy(FValue, b, 0, 34);
                        return TBcd.FromBytes(b);
                    }
                case MemData.dtDate: case MemData.dtTime: case MemData.dtDateTime:
                    return new Borland.Delphi.TDateTime(GetAsDateTime().Value);
                default: return BitConverter.Int64BitsToDouble(Marshal.ReadInt64(FValue));
            }
        }

        /// <summary>The blob or array a parameter of those types holds, created on first use.</summary>
        public override object GetObject()
        {
            // An object is created on first use only for the blob and memo types, with the wide
            // flag set for dtWideMemo. For dtArray it stays null until SetObject stores one.
            if (FObject == null)
            {
                ushort t = GetDataType();
                if (t == MemData.dtBlob || t == MemData.dtMemo || t == MemData.dtWideMemo)
                    FObject = new TIBCBlob(t == MemData.dtWideMemo);
            }
            return FObject;
        }

        public override void SetObject(object Value)
        {
            // Kept here for GetValue and GetObject, and also passed to the base.
            FObject = Value;
            base.SetObject(Value);
        }

        public override void Destroy()
        {
            // For object types the internal pointer is cleared rather than freed before FreeBuffer
            // releases FValue.
            if (IsObjectType)
                FInternalValue = IntPtr.Zero;
            FreeBuffer();
            if (FIndicator != IntPtr.Zero)
                Marshal.FreeHGlobal(FIndicator);
            FIndicator = IntPtr.Zero;
            // The unmanaged memory is released before the base is torn down. The pointers are
            // zeroed, so a repeated call frees none of them again.
            base.Destroy();
        }
    }
}
