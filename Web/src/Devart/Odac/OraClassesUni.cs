/*
 * Wraps an Oracle NUMBER and an Oracle INTERVAL in managed objects that keep their data in
 * unmanaged memory and convert it through OCI calls reached via OraCallUni. TOraNumber holds a
 * 22-byte number buffer and a 2-byte null indicator, and converts to and from strings, integers,
 * doubles and BCD. Strings are parsed with a format model built from the text itself. TOraInterval
 * keeps its descriptor handle in a pointer-sized unmanaged cell, allocates the descriptor on first
 * access to OCIInterval, and frees it on a type change, disconnect or destroy. Both classes record
 * whether they own their native memory, and both keep null state only in the indicator: -1 means
 * null and 0 means a value.
 */
namespace Devart.Odac
{
    using Borland.Delphi;
    using Borland.Vcl;
    using Borland.Vcl.Units;
    using Devart.Dac;
    using Devart.Dac.Units;
    using Devart.Odac.Units;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TUnitName("Devart.Odac.OraClassesUni")]
    public class TOraNumber : TSharedObject
    {
        /// <summary>
        /// Address of the 22-byte number buffer passed to OCI. It is either allocated by the
        /// constructor or adopted from a caller through OCINumberPtr.
        /// </summary>
        internal IntPtr phOCINumber;
        /// <summary>
        /// Two-byte unmanaged null indicator. It holds -1 for null and 0 for a value, and IsNull
        /// reads and writes nothing else.
        /// </summary>
        internal IntPtr FIndicator;
        /// <summary>
        /// True while phOCINumber was allocated here. SetOCINumberPtr and Destroy free the buffer
        /// only in that case, so an adopted pointer is left to its owner.
        /// </summary>
        internal bool FNativeHandle;

        static TOraNumber()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Devart.Odac.Units.OraClassesUni).TypeHandle);
        }

        internal IntPtr GetOCINumberPtr()
        {
            return this.phOCINumber;
        }

        internal void SetOCINumberPtr(IntPtr @Value)
        {
            // Only a change of address triggers anything, so setting the current pointer again
            // keeps ownership and null state.
            if (Value != this.phOCINumber)
            {
                if (this.FNativeHandle)
                {
                    Marshal.FreeHGlobal(this.phOCINumber);
                }
                // From now on the buffer belongs to the caller, so Destroy will not free it.
                this.FNativeHandle = false;
                this.phOCINumber = Value;
                // The adopted memory is taken to hold a value. The indicator is not read from it.
                this.IsNull = false;
            }
        }

        internal OCINumber GetOCINumber()
        {
            OCINumber number = default(OCINumber);
            // The default struct has a null array, so the 22-byte array must be created before
            // Marshal.Copy fills it.
            number.__Initialize__();
            Marshal.Copy(this.phOCINumber, number.OCINumberPart, 0, 0x16);
            return number;
        }

        internal void SetOCINumber(OCINumber @Value)
        {
            // Only this struct copy's array reference is replaced; the caller's array is not
            // modified by this setter.
            Value.CloneBuffer();
            Marshal.Copy(Value.OCINumberPart, 0, this.phOCINumber, 0x16);
            this.IsNull = false;
        }

        internal string GetAsString()
        {
            string result;
            string str2;
            string str3;
            uint num4;
            IntPtr ptr;
            IntPtr ptr2;
            IntPtr ptr3;
            // num5 and num6 receive the byte lengths of the marshalled format and NLS strings from
            // StringToHGlobalOCI.
            int num5 = 0;
            int num6 = 0;
            result = "";
            if (!this.IsNull)
            {
                // Clients below this version go through a double, so precision beyond a double is
                // lost.
                if (OraCallUni.OCIVersion < 8100)
                {
                    result = SysUtils.FloatToStr(this.GetAsFloat());
                }
                else
                {
                    // The NLS parameter tells OCI to use the current decimal and thousand
                    // separators, so the text matches what SetAsString parses back.
                    str2 = "NLS_NUMERIC_CHARACTERS='%s%s'";
                    object[] parameters = new object[2] { SysUtils.DecimalSeparator, SysUtils.ThousandSeparator };
                    str3 = SysUtils.Format(str2, parameters);
                    // The buffer holds 64 OCI characters. num4 goes in as the buffer size and
                    // comes back from OCINumberToText as the length written.
                    num4 = (uint) (0x40 * OraCallUni.SizeOfCharOCI(OraCallUni.OCIUnicode));
                    ptr = Marshal.AllocHGlobal((int) num4);
                    ptr2 = OraCallUni.StringToHGlobalOCI("TM9", ref num5, OraCallUni.OCIUnicode);
                    ptr3 = OraCallUni.StringToHGlobalOCI(str3, ref num6, OraCallUni.OCIUnicode);
                    try
                    {
                        // The format model and NLS strings are passed with their byte lengths. The
                        // finally block frees all three buffers even when Check throws.
                        OraCallUni.Check(OraCallUni.OCINumberToText.Invoke(OraCallUni.hOCIError, this.OCINumberPtr, ptr2, (uint) num5, ptr3, (uint) num6, ref num4, ptr), IntPtr.Zero);
                        result = OraCallUni.PtrToStringOCI(ptr, (int) num4, OraCallUni.OCIUnicode);
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(ptr);
                        OraCallUni.FreeStringOCI(ptr2, OraCallUni.OCIUnicode);
                        OraCallUni.FreeStringOCI(ptr3, OraCallUni.OCIUnicode);
                    }
                    // OCI can return a bare leading separator. With '.' as separator, ".5" becomes
                    // "0.5" and "-.5" becomes "-0.5".
                    if (((result == null) ? 0 : result.Length) > 0)
                    {
                        if (char.ToUpper(result[0]) == SysUtils.DecimalSeparator[0])
                        {
                            result = "0" + result;
                        }
                        else if ((result[0] == '-') && (char.ToUpper(result[1]) == SysUtils.DecimalSeparator[0]))
                        {
                            result = "-0" + result.Substring(1);
                        }
                    }
                }
            }
            return result;
        }

        internal void SetAsString(string @Value)
        {
            int num;
            string str;
            string str2;
            IntPtr ptr;
            IntPtr ptr2;
            IntPtr ptr3;
            int num2 = 0;
            int num3 = 0;
            int num4 = 0;
            if (string.IsNullOrEmpty(@Value))
            {
                // Empty or null text only marks the value null, and the number bytes are left as
                // they were.
                Marshal.WriteInt16(this.FIndicator, -1);
            }
            else
            {
                // Clears the buffer's first byte before OCI writes the converted number into it.
                MemUtils.FillChar(this.OCINumberPtr, 1, 0);
                // The format model is derived from the input's own layout, so text of any length
                // and grouping can be parsed without a fixed mask.
                str = GetNumberFormat(@Value);
                str2 = "NLS_NUMERIC_CHARACTERS='%s%s'";
                object[] parameters = new object[2] { SysUtils.DecimalSeparator, SysUtils.ThousandSeparator };
                str2 = SysUtils.Format(str2, parameters);
                ptr = OraCallUni.StringToHGlobalOCI(@Value, ref num2, OraCallUni.OCIUnicode);
                ptr2 = OraCallUni.StringToHGlobalOCI(str, ref num3, OraCallUni.OCIUnicode);
                ptr3 = OraCallUni.StringToHGlobalOCI(str2, ref num4, OraCallUni.OCIUnicode);
                // The status is kept in num so the three marshalled strings are freed before Check
                // can throw.
                num = OraCallUni.OCINumberFromText.Invoke(OraCallUni.hOCIError, ptr, (uint) num2, ptr2, (uint) num3, ptr3, (uint) num4, this.OCINumberPtr);
                OraCallUni.FreeStringOCI(ptr, OraCallUni.OCIUnicode);
                OraCallUni.FreeStringOCI(ptr2, OraCallUni.OCIUnicode);
                OraCallUni.FreeStringOCI(ptr3, OraCallUni.OCIUnicode);
                OraCallUni.Check(num, IntPtr.Zero);
                // The indicator is cleared only after a successful conversion, so a failed parse
                // leaves the earlier null state.
                this.IsNull = false;
            }
        }

        /// <summary>
        /// Builds an Oracle format model character by character. With '.' as decimal and ',' as
        /// thousand separator, "-1,234.5" maps to S, 9, G, 9, 9, 9, D, 9, which gives "S9G999D9".
        /// </summary>
        private static string GetNumberFormat(string @Value)
        {
            string result;
            char[] format;
            bool signed;
            bool decimalFound;
            bool digitFound;
            int start;
            if (string.IsNullOrEmpty(@Value))
            {
                return "";
            }
            format = new char[@Value.Length];
            // A leading sign becomes 'S' in position 0, and scanning then starts at index 1.
            signed = (@Value[0] == '+') || (@Value[0] == '-');
            decimalFound = false;
            digitFound = false;
            start = 0;
            if (signed)
            {
                format[0] = 'S';
                start = 1;
            }
            for (int i = start; i < @Value.Length; i++)
            {
                char ch = char.ToUpper(@Value[i]);
                // Only the first decimal separator becomes 'D'. A later one falls through to '9'.
                if ((ch == SysUtils.DecimalSeparator[0]) && !decimalFound)
                {
                    format[i] = 'D';
                    decimalFound = true;
                }
                else if ((ch == SysUtils.ThousandSeparator[0]) && digitFound && !decimalFound)
                {
                    format[i] = 'G';
                }
                else if ((@Value[i] == 'e') || (@Value[i] == 'E'))
                {
                    if (signed)
                    {
                        return "S9D99999999999999999999999999999999999999999EEEE";
                    }
                    return "9D99999999999999999999999999999999999999999EEEE";
                }
                else
                {
                    // Every other character, digits included, maps to '9'.
                    format[i] = '9';
                    digitFound = true;
                }
            }
            result = new string(format);
            // Models of 64 or more characters are cut to 64 when signed and to 63 otherwise.
            if (result.Length >= 64)
            {
                result = result.Substring(0, signed ? 64 : 63);
            }
            return result;
        }

        internal int GetAsInteger()
        {
            int num;
            // Reads the value as a 64-bit integer and casts it to int.
            num = (int) this.GetAsLargeInt();
            return num;
        }

        internal void SetAsInteger(int @Value)
        {
            // Widens to long so there is one integer conversion path.
            this.SetAsLargeInt(@Value);
        }

        internal long GetAsLargeInt()
        {
            long num = 0L;
            // A null number reads as 0 without calling OCI.
            if (this.IsNull)
            {
                num = 0L;
            }
            else
            {
                // 8 matches the size of the long receiving the result. Check raises any OCI error.
                OraCallUni.Check(OraCallUni.OCINumberToInt.Invoke(OraCallUni.hOCIError, this.OCINumberPtr, 8, 2, ref num), IntPtr.Zero);
            }
            return num;
        }

        internal void SetAsLargeInt(long @Value)
        {
            long num = @Value;
            // The value is copied into a local because the OCI call takes it by reference.
            OraCallUni.Check(OraCallUni.OCINumberFromInt.Invoke(OraCallUni.hOCIError, ref num, 8, 2, this.OCINumberPtr), IntPtr.Zero);
            this.IsNull = false;
        }

        internal double GetAsFloat()
        {
            // A null number reads as 0.0 without calling OCI.
            double num = 0.0;
            if (this.IsNull)
            {
                num = 0.0;
            }
            else
            {
                // 8 matches the size of the double receiving the result.
                OraCallUni.Check(OraCallUni.OCINumberToReal.Invoke(OraCallUni.hOCIError, this.OCINumberPtr, 8, ref num), IntPtr.Zero);
            }
            return num;
        }

        internal void SetAsFloat(double @Value)
        {
            double num = @Value;
            OraCallUni.Check(OraCallUni.OCINumberFromReal.Invoke(OraCallUni.hOCIError, ref num, 8, this.OCINumberPtr), IntPtr.Zero);
            this.IsNull = false;
        }

        internal bool GetIsNull()
        {
            // Only -1 counts as null, so any other indicator value reads as a value.
            return Marshal.ReadInt16(this.FIndicator) == -1;
        }

        internal void SetIsNull(bool @Value)
        {
            if (@Value)
            {
                Marshal.WriteInt16(this.FIndicator, -1);
            }
            else
            {
                Marshal.WriteInt16(this.FIndicator, 0);
            }
        }

        internal TBcd GetAsBCD()
        {
            TBcd num;
            byte[] buffer;
            if (this.IsNull)
            {
                // A null number yields the empty BCD from FMTBcd.
                num = FMTBcd.NullBcd();
            }
            else
            {
                // A 34-byte buffer is filled by OCINumberToBCD and then decoded by TBcd.FromBytes.
                buffer = new byte[0x22];
                OraCallUni.OCINumberToBCD(this.OCINumberPtr, ref buffer);
                num = TBcd.FromBytes(buffer);
            }
            return num;
        }

        internal void SetAsBCD(TBcd @Value)
        {
            // The BCD passes through its string form, so parsing follows SetAsString and the
            // current separators.
            this.AsString = FMTBcd.BcdToStr(@Value);
            this.IsNull = false;
        }

        public TOraNumber()
        {
            // Allocates and zeroes the 22-byte number buffer, which this object owns.
            this.phOCINumber = Marshal.AllocHGlobal(0x16);
            MemUtils.FillChar(this.phOCINumber, 0x16, 0);
            // The indicator must exist before IsNull is set, because the setter writes straight
            // into it.
            this.FIndicator = Marshal.AllocHGlobal(2);
            this.IsNull = true;
            this.FNativeHandle = true;
        }

        public override void Destroy()
        {
            // Disposed_ guards against freeing the unmanaged blocks twice on repeated calls.
            if (!this.Disposed_)
            {
                Marshal.FreeHGlobal(this.FIndicator);
                if (this.FNativeHandle)
                {
                    Marshal.FreeHGlobal(this.phOCINumber);
                }
                base.Destroy();
                this.Disposed_ = true;
            }
        }

        public void AssignTo(TOraNumber Dest)
        {
            // The null state is copied first. The bytes are copied only for a non-null source, so
            // a null copy leaves Dest's old bytes behind the -1 indicator.
            Dest.IsNull = this.IsNull;
            if (!this.IsNull)
            {
                OraCallUni.Check(OraCallUni.OCINumberAssign.Invoke(OraCallUni.hOCIError, this.OCINumberPtr, Dest.OCINumberPtr), IntPtr.Zero);
            }
        }

        public int Compare(TOraNumber Dest)
        {
            int num = 0;
            // OCI writes the comparison result into num. The sign of num gives the order of the
            // two numbers, and IsNull is not consulted.
            OraCallUni.Check(OraCallUni.OCINumberCmp.Invoke(OraCallUni.hOCIError, this.OCINumberPtr, Dest.OCINumberPtr, ref num), IntPtr.Zero);
            return num;
        }

        [Browsable(false)]
        public OCINumber OCINumber
        {
            get
            {
                OCINumber number;
                number = this.GetOCINumber();
                // GetOCINumber already returns a fresh array; cloning it again gives the caller a
                // second separate copy.
                number.CloneBuffer();
                return number;
            }
            set
            {
                this.SetOCINumber(value);
            }
        }

        [Browsable(false)]
        public IntPtr OCINumberPtr
        {
            get
            {
                return this.GetOCINumberPtr();
            }
            set
            {
                this.SetOCINumberPtr(value);
            }
        }

        [Browsable(false)]
        public string AsString
        {
            get
            {
                return this.GetAsString();
            }
            set
            {
                this.SetAsString(value);
            }
        }

        [Browsable(false)]
        public int AsInteger
        {
            get
            {
                return this.GetAsInteger();
            }
            set
            {
                this.SetAsInteger(value);
            }
        }

        [Browsable(false)]
        public long AsLargeInt
        {
            get
            {
                return this.GetAsLargeInt();
            }
            set
            {
                this.SetAsLargeInt(value);
            }
        }

        [Browsable(false)]
        public double AsFloat
        {
            get
            {
                return this.GetAsFloat();
            }
            set
            {
                this.SetAsFloat(value);
            }
        }

        [Browsable(false)]
        public bool IsNull
        {
            get
            {
                return this.GetIsNull();
            }
            set
            {
                this.SetIsNull(value);
            }
        }

        [Browsable(false)]
        public TBcd AsBCD
        {
            get
            {
                return this.GetAsBCD();
            }
            set
            {
                this.SetAsBCD(value);
            }
        }
    }

    [TUnitName("Devart.Odac.OraCallUni")]
    [StructLayout(LayoutKind.Auto, CharSet=CharSet.None)]
    public partial struct OCINumber
    {
        // Methods
        static OCINumber()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Devart.Odac.Units.OraCallUni).TypeHandle);
        }

        /// <summary>
        /// Must be called before the struct is used, because a default OCINumber has a null array.
        /// </summary>
        public void __Initialize__()
        {
            this.OCINumberPart = new byte[0x16];
        }

        public void CloneBuffer()
        {
            // Replaces the array with a copy, so later writes stop touching other struct copies
            // that shared the old array.
            this.OCINumberPart = (byte[]) this.OCINumberPart.Clone();
        }

        // Fields
        public byte[] OCINumberPart;
    }

    [TUnitName("Devart.Odac.OraClassesUni")]
    public class TOraInterval : TSharedObject
    {
        /// <summary>
        /// Unmanaged cell holding the descriptor handle. hOCIInterval reads and writes through it,
        /// and OCIIntervalPtr hands out its address.
        /// </summary>
        internal IntPtr phOCIInterval;
        /// <summary>
        /// Descriptor kind set by the constructor from DataType. A change frees the current
        /// descriptor.
        /// </summary>
        internal uint FDescriptorType;
        /// <summary>
        /// True while the descriptor was allocated by AllocInterval. FreeInterval returns it to OCI
        /// only in that case.
        /// </summary>
        internal bool FNativeHandle;
        /// <summary>
        /// Passed to OCIIntervalToText. The default is 6.
        /// </summary>
        internal byte FFracPrecision;
        /// <summary>
        /// Passed to OCIIntervalToText. The default is 2.
        /// </summary>
        internal byte FLeadPrecision;
        internal IntPtr FIndicator;

        static TOraInterval()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Devart.Odac.Units.OraClassesUni).TypeHandle);
        }

        /// <summary>
        /// Throws with the given line number, and is used for invalid states and unsupported data
        /// types.
        /// </summary>
        private static void AssertionFailed(int Line)
        {
            throw new Exception(string.Format("Assertion failure ({0}, line {1})", @"D:\Projects\Delphi\Dac\Oracle\Source\OraClasses.pas", Line));
        }

        /// <summary>
        /// Resets the descriptor to zero by converting a zero NUMBER into it. The Set methods call
        /// this before writing their fields.
        /// </summary>
        internal void Init()
        {
            IntPtr ptr;
            long @value;
            @value = 0L;
            ptr = Marshal.AllocHGlobal(0x16);
            try
            {
                // The 22-byte scratch number is freed in finally, so an OCI error does not leak
                // it.
                OraCallUni.Check(OraCallUni.OCINumberFromInt.Invoke(OraCallUni.hOCIError, ref @value, 8, 0, ptr), IntPtr.Zero);
                OraCallUni.Check(OraCallUni.OCIIntervalFromNumber.Invoke(OraCallUni.hOCIEnv, OraCallUni.hOCIError, this.OCIInterval, ptr), IntPtr.Zero);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        internal void CheckValid()
        {
            // Fails at once if no descriptor exists, because OCIIntervalCheck needs a real handle.
            if (this.hOCIInterval == IntPtr.Zero)
            {
                AssertionFailed(15238);
            }
            uint num = 0;
            OraCallUni.Check(OraCallUni.OCIIntervalCheck.Invoke(OraCallUni.hOCIEnv, OraCallUni.hOCIError, this.hOCIInterval, ref num), IntPtr.Zero);
            // OCI reports problems as a nonzero value in num, and any nonzero value is turned into
            // SInvalidInterval.
            if (num != 0)
            {
                throw new Exception(OraConstsUni.SInvalidInterval);
            }
        }

        internal string GetAsString()
        {
            string result;
            int num;
            IntPtr ptr;
            if (this.IsNull)
            {
                result = "";
            }
            else
            {
                // The buffer holds 255 OCI characters. num goes in as its size and comes back as
                // the length of the text.
                num = 0xff * OraCallUni.SizeOfCharOCI(OraCallUni.OCIUnicode);
                ptr = Marshal.AllocHGlobal(num);
                try
                {
                    // The leading and fractional precisions decide how many digits of each part
                    // appear in the text.
                    OraCallUni.Check(OraCallUni.OCIIntervalToText.Invoke(OraCallUni.hOCIEnv, OraCallUni.hOCIError, this.OCIInterval, this.LeadPrecision, this.FracPrecision, ptr, num, ref num), IntPtr.Zero);
                    result = OraCallUni.PtrToStringOCI(ptr, num, OraCallUni.OCIUnicode);
                }
                finally
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }
            return result;
        }

        internal IntPtr GethOCIInterval()
        {
            // Reads the handle stored in the cell, which stays IntPtr.Zero until a descriptor is
            // allocated or adopted.
            return Marshal.ReadIntPtr(this.phOCIInterval);
        }

        internal void SethOCIInterval(IntPtr @Value)
        {
            Marshal.WriteIntPtr(this.phOCIInterval, @Value);
        }

        internal IntPtr GetOCIInterval()
        {
            IntPtr ptr;
            // Allocating lazily means reading OCIInterval never returns a zero handle while OCI
            // can allocate one.
            this.AllocInterval();
            ptr = this.hOCIInterval;
            return ptr;
        }

        internal IntPtr GetOCIIntervalPtr()
        {
            IntPtr ptr;
            // The descriptor is allocated first, so whoever writes through the cell's address
            // finds a valid handle there.
            this.AllocInterval();
            ptr = this.phOCIInterval;
            return ptr;
        }

        internal void SetAsString(string @Value)
        {
            int num;
            IntPtr ptr;
            int num2 = 0;
            if (string.IsNullOrEmpty(@Value))
            {
                // Empty text only marks the interval null, and the descriptor is left untouched.
                Marshal.WriteInt16(this.FIndicator, -1);
            }
            else
            {
                ptr = OraCallUni.StringToHGlobalOCI(@Value, ref num2, OraCallUni.OCIUnicode);
                // Reading OCIInterval allocates the descriptor if needed. The status is kept so
                // the marshalled text is freed before Check can throw.
                num = OraCallUni.OCIIntervalFromText.Invoke(OraCallUni.hOCIEnv, OraCallUni.hOCIError, ptr, num2, this.OCIInterval);
                OraCallUni.FreeStringOCI(ptr, OraCallUni.OCIUnicode);
                OraCallUni.Check(num, IntPtr.Zero);
                // Parsed text is also checked with OCIIntervalCheck, and the indicator becomes 0
                // only after both checks pass.
                this.CheckValid();
                Marshal.WriteInt16(this.FIndicator, 0);
            }
        }

        internal void SetDescriptorType(uint @Value)
        {
            // A descriptor of the old kind cannot be reused, so it is freed. The next access
            // allocates one of the new kind.
            if (this.FDescriptorType != @Value)
            {
                this.FreeInterval();
                this.FDescriptorType = @Value;
            }
        }

        internal void SetOCIInterval(IntPtr @Value)
        {
            // Any descriptor this object owns is freed before the new handle is stored.
            this.FreeInterval();
            this.hOCIInterval = @Value;
            // A nonzero handle is adopted without ownership and marked as a value. A zero handle
            // leaves the object without a descriptor.
            if (@Value != IntPtr.Zero)
            {
                this.FNativeHandle = false;
                this.IsNull = false;
            }
        }

        internal IntPtr hOCIInterval
        {
            get
            {
                return this.GethOCIInterval();
            }
            set
            {
                this.SethOCIInterval(value);
            }
        }

        public unsafe TOraInterval(ushort DataType)
        {
            // The handle cell must be allocated and zeroed before the hOCIInterval setter runs,
            // because the setter writes into it.
            this.phOCIInterval = Marshal.AllocHGlobal(sizeof(IntPtr));
            Marshal.WriteIntPtr(this.phOCIInterval, IntPtr.Zero);
            this.FIndicator = Marshal.AllocHGlobal(2);
            // A new interval starts null.
            Marshal.WriteInt16(this.FIndicator, -1);
            this.hOCIInterval = IntPtr.Zero;
            this.FLeadPrecision = 2;
            this.FFracPrecision = 6;
            // Only 0x70 and 0x71 are accepted; any other DataType throws through AssertionFailed.
            switch (DataType)
            {
                case 0x70:
                    this.FDescriptorType = 0x3e;
                    break;

                case 0x71:
                    this.FDescriptorType = 0x3f;
                    break;

                default:
                    AssertionFailed(15117);
                    break;
            }
        }

        public override void Destroy()
        {
            if (!this.Disposed_)
            {
                // The descriptor is released before the cell that holds its handle is freed,
                // because FreeInterval reads the handle from that cell.
                this.FreeInterval();
                Marshal.FreeHGlobal(this.FIndicator);
                Marshal.FreeHGlobal(this.phOCIInterval);
                base.Destroy();
                this.Disposed_ = true;
            }
        }

        public void AllocInterval()
        {
            IntPtr ptr;
            if (this.hOCIInterval == IntPtr.Zero)
            {
                // Descriptors need an OCI environment, so OCI is initialized on first use.
                if (!OraCallUni.OCIInited)
                {
                    OraClassesUni.OCIInit();
                }
                ptr = IntPtr.Zero;
                OraCallUni.Check(OraCallUni.OCIDescriptorAlloc.Invoke(OraCallUni.hOCIEnv, ref ptr, this.FDescriptorType, 0, IntPtr.Zero), IntPtr.Zero);
                this.hOCIInterval = ptr;
                // The handle came from OCIDescriptorAlloc, so FreeInterval must return it.
                this.FNativeHandle = true;
            }
        }

        public void FreeInterval()
        {
            // With no descriptor there is nothing to free, and the indicator is left as it is.
            if (this.hOCIInterval != IntPtr.Zero)
            {
                if (this.FNativeHandle)
                {
                    OraCallUni.Check(OraCallUni.OCIDescriptorFree.Invoke(this.hOCIInterval, this.FDescriptorType), IntPtr.Zero);
                }
                // The handle and ownership flag are cleared in both cases, and the value becomes
                // null.
                this.hOCIInterval = IntPtr.Zero;
                this.FNativeHandle = false;
                Marshal.WriteInt16(this.FIndicator, -1);
            }
        }

        public override void Disconnect()
        {
            // Releases the descriptor. Later access allocates a new one, and the value stays null
            // until it is set again.
            this.FreeInterval();
        }

        public void AssignTo(TOraInterval Dest)
        {
            // Setting the type may free Dest's descriptor, so Dest allocates again before
            // receiving the copy.
            Dest.DescriptorType = this.DescriptorType;
            Dest.AllocInterval();
            Dest.LeadPrecision = this.LeadPrecision;
            Dest.FracPrecision = this.FracPrecision;
            // The raw indicator is copied. OCIIntervalAssign then copies the value only when the
            // source is not null.
            Marshal.WriteInt16(Dest.FIndicator, Marshal.ReadInt16(this.FIndicator));
            if (!this.IsNull)
            {
                OraCallUni.Check(OraCallUni.OCIIntervalAssign.Invoke(OraCallUni.hOCIEnv, OraCallUni.hOCIError, this.OCIInterval, Dest.OCIInterval), IntPtr.Zero);
            }
        }

        public int Compare(TOraInterval Dest)
        {
            int num = 0;
            // OCI writes the result into num, and its sign gives the order. Reading OCIInterval
            // allocates either descriptor if it is missing.
            OraCallUni.Check(OraCallUni.OCIIntervalCompare.Invoke(OraCallUni.hOCIEnv, OraCallUni.hOCIError, this.OCIInterval, Dest.OCIInterval, ref num), IntPtr.Zero);
            return num;
        }

        public bool GetIsNull()
        {
            bool flag;
            short num2;
            num2 = Marshal.ReadInt16(this.FIndicator);
            flag = num2 == -1;
            return flag;
        }

        public void SetIsNull(bool @Value)
        {
            if (@Value)
            {
                Marshal.WriteInt16(this.FIndicator, -1);
            }
            else
            {
                Marshal.WriteInt16(this.FIndicator, 0);
            }
        }

        public void GetYearMonth(ref int Year, ref int Month)
        {
            // Reads the parts straight from the descriptor without looking at IsNull.
            OraCallUni.Check(OraCallUni.OCIIntervalGetYearMonth.Invoke(OraCallUni.hOCIEnv, OraCallUni.hOCIError, ref Year, ref Month, this.OCIInterval), IntPtr.Zero);
        }

        public void SetYearMonth(int Year, int Month)
        {
            // The descriptor is reset to zero first, so fields not passed here carry nothing over
            // from the old value.
            this.Init();
            OraCallUni.Check(OraCallUni.OCIIntervalSetYearMonth.Invoke(OraCallUni.hOCIEnv, OraCallUni.hOCIError, Year, Month, this.OCIInterval), IntPtr.Zero);
            // The value is marked present only after OCI accepts the parts.
            Marshal.WriteInt16(this.FIndicator, 0);
        }

        public void GetDaySecond(ref int Day, ref int Hour, ref int Min, ref int Sec, ref int FSec)
        {
            // Reads the day-to-second parts straight from the descriptor without looking at
            // IsNull.
            OraCallUni.Check(OraCallUni.OCIIntervalGetDaySecond.Invoke(OraCallUni.hOCIEnv, OraCallUni.hOCIError, ref Day, ref Hour, ref Min, ref Sec, ref FSec, this.OCIInterval), IntPtr.Zero);
        }

        public void SetDaySecond(int Day, int Hour, int Min, int Sec, int FSec)
        {
            // The descriptor is reset to zero before the five parts are written.
            this.Init();
            OraCallUni.Check(OraCallUni.OCIIntervalSetDaySecond.Invoke(OraCallUni.hOCIEnv, OraCallUni.hOCIError, Day, Hour, Min, Sec, FSec, this.OCIInterval), IntPtr.Zero);
            // The value is marked present only after OCI accepts the parts.
            Marshal.WriteInt16(this.FIndicator, 0);
        }

        [Browsable(false)]
        public uint DescriptorType
        {
            get
            {
                return this.FDescriptorType;
            }
            set
            {
                this.SetDescriptorType(value);
            }
        }

        [Browsable(false)]
        public IntPtr OCIInterval
        {
            get
            {
                return this.GetOCIInterval();
            }
            set
            {
                this.SetOCIInterval(value);
            }
        }

        [Browsable(false)]
        public IntPtr OCIIntervalPtr
        {
            get
            {
                return this.GetOCIIntervalPtr();
            }
        }

        [Browsable(false)]
        public byte LeadPrecision
        {
            get
            {
                return this.FLeadPrecision;
            }
            set
            {
                this.FLeadPrecision = value;
            }
        }

        [Browsable(false)]
        public byte FracPrecision
        {
            get
            {
                return this.FFracPrecision;
            }
            set
            {
                this.FFracPrecision = value;
            }
        }

        [Browsable(false)]
        public string AsString
        {
            get
            {
                return this.GetAsString();
            }
            set
            {
                this.SetAsString(value);
            }
        }

        [Browsable(false)]
        public bool IsNull
        {
            get
            {
                return this.GetIsNull();
            }
            set
            {
                this.SetIsNull(value);
            }
        }
    }
}
