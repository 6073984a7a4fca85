/*
 * Wraps one OCI date-time descriptor with an unmanaged two-byte null indicator, and exposes it as
 * text, TDateTime, or separate date, time and zone parts. The descriptor handle is kept in an
 * unmanaged pointer-sized cell (phOCIDateTime) so native calls can be given its address. Reading
 * OCIDateTime or OCIDateTimePtr allocates the descriptor lazily, and FreeDateTime releases it only
 * if this object allocated it. SetDate, SetTime and SetTimeZoneOffset read the current parts and
 * rebuild the whole value through Construct. Text conversion uses a format that SetFormat builds
 * from the process date and time formats when none is set, and the two unmanaged cells are freed
 * only in Destroy.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using Devart.Dac;
using Devart.Dac.Units;
using Devart.Odac.Units;
namespace Devart.Odac
{
	/// <summary>
	/// Null state is held apart from the descriptor, in FIndicator: -1 means null and 0 means a
	/// value. A descriptor can therefore exist while IsNull is true.
	/// </summary>
	[Borland.Delphi.TUnitName("Devart.Odac.OraClassesUni")]
	public class TOraTimeStamp : TSharedObject
	{	
		/// <summary>
		/// Allocates the handle cell (set to zero) and the indicator (set to null) before anything
		/// touches hOCIDateTime. Data types 31 and 109 map to descriptor type 68, 110 maps to 69
		/// and 111 maps to 70. Any other value trips a debug assertion and leaves FDescriptorType
		/// at 0.
		/// </summary>
		public TOraTimeStamp(UInt16 DataType)
			: base()
		{
			phOCIDateTime = Marshal.AllocHGlobal(IntPtr.Size);
			Marshal.WriteIntPtr(phOCIDateTime, IntPtr.Zero);
			FIndicator = Marshal.AllocHGlobal(2);
			Marshal.WriteInt16(FIndicator, unchecked(-1));
			FPrecision = 6;
			// This assignment writes through phOCIDateTime, so it depends on the cell being
			// allocated above.
			hOCIDateTime = IntPtr.Zero;
			
			switch (DataType)
			{
				case 31:
				case 109:
					FDescriptorType = 68;
					break;
				case 110:
					FDescriptorType = 69;
					break;
				case 111:
					FDescriptorType = 70;
					break;
				default:
					System.Diagnostics.Debug.Assert(false);
					break;
			}
		}
		
		/// <summary>
		/// The Disposed_ flag makes repeated calls no-ops. FreeDateTime must run before
		/// phOCIDateTime is freed, because it reads the handle through that cell.
		/// </summary>
		public override void Destroy()
		{
			if (!Disposed_)
			{
				FreeDateTime();
				Marshal.FreeHGlobal(phOCIDateTime);
				Marshal.FreeHGlobal(FIndicator);
				base.Destroy();
				Disposed_ = true;
			}
		}
		
		[Browsable(false)]
		public uint DescriptorType
		{
			get
			{
				 return FDescriptorType; 
			}
			[param: In]
			set
			{
				SetDescriptorType(value);
			}
		}
		
		[Browsable(false)]
		public IntPtr OCIDateTime
		{
			// Reading this allocates a descriptor of the current type if none exists yet.
			get
			{
				 return GetOCIDateTime(); 
			}
			[param: In]
			set
			{
				SetOCIDateTime(value);
			}
		}
		
		[Browsable(false)]
		public IntPtr OCIDateTimePtr
		{
			// Returns the address of the handle cell after making sure it holds a descriptor, so
			// native code can read or replace the handle in place.
			get
			{
				 return GetOCIDateTimePtr(); 
			}
		}
		
		[Browsable(false)]
		public string Format
		{
			get
			{
				 return FFormat; 
			}
			[param: In]
			set
			{
				SetFormat(value);
			}
		}
		
		[Browsable(false)]
		public byte Precision
		{
			get
			{
				 return FPrecision; 
			}
			set
			{
				FPrecision = value;
			}
		}
		
		[Browsable(false)]
		public string TimeZone
		{
			get
			{
				 return GetTimeZone(); 
			}
		}
		
		[Browsable(false)]
		public string AsString
		{
			get
			{
				 return GetAsString(); 
			}
			[param: In]
			set
			{
				SetAsString(value);
			}
		}
		
		[Browsable(false)]
		public TDateTime AsDateTime
		{
			get
			{
				 return GetAsDateTime(); 
			}
			set
			{
				SetAsDateTime(value);
			}
		}
		
		[Browsable(false)]
		public bool IsNull
		{
			get
			{
				return GetIsNull();
			}
			set
			{
				SetIsNull(value);
			}
		}

		/// <summary>
		/// OCI is initialised on first use. The handle goes through a local because a property
		/// cannot be passed by ref. The indicator is left unchanged, so a fresh descriptor still
		/// reads as null.
		/// </summary>
		public void AllocDateTime()
		{
			if (hOCIDateTime == IntPtr.Zero)
			{
				if (!OraCallUni.OCIInited)
					OraClassesUni.OCIInit();
				IntPtr TempVar_0 = hOCIDateTime;
				OraCallUni.Check(OraCallUni.OCIDescriptorAlloc(OraCallUni.hOCIEnv, ref TempVar_0, FDescriptorType, 0, IntPtr.Zero), IntPtr.Zero);
				hOCIDateTime = TempVar_0;
				FNativeHandle = true;
			}
		}

		/// <summary>
		/// A borrowed handle (FNativeHandle false) is only dropped, not freed. In both cases the
		/// value becomes null.
		/// </summary>
		public void FreeDateTime()
		{
			if (hOCIDateTime != IntPtr.Zero)
			{
				if (FNativeHandle)
					OraCallUni.Check(OraCallUni.OCIDescriptorFree(hOCIDateTime, FDescriptorType), IntPtr.Zero);
				hOCIDateTime = IntPtr.Zero;
				Marshal.WriteInt16(FIndicator, unchecked(-1));
				FNativeHandle = false;
			}
		}

		/// <summary>
		/// Releases only the descriptor and keeps the unmanaged cells, so a later read can allocate
		/// again.
		/// </summary>
		public override void Disconnect()
		{
			FreeDateTime();
		}
	
		internal IntPtr phOCIDateTime;
	  
		/// <summary>
		/// The destination type is set first, which frees its descriptor if the type differs, and
		/// the destination is then allocated. Copying an empty Format makes the destination build
		/// its own default. OCI copies the value only when the source is not null, and reading
		/// OCIDateTime allocates the source descriptor if it is missing.
		/// </summary>
		public void AssignTo(TOraTimeStamp Dest)
		{
			Dest.DescriptorType = DescriptorType;
			Dest.AllocDateTime();
			Dest.Format = Format;
			Dest.Precision = Precision;
			Marshal.WriteInt16(Dest.FIndicator, Marshal.ReadInt16(FIndicator));
			if (!IsNull)
				OraCallUni.Check(OraCallUni.OCIDateTimeAssign(OraCallUni.hOCIEnv, OraCallUni.hOCIError, OCIDateTime, Dest.OCIDateTime), IntPtr.Zero);
		}

		/// <summary>
		/// Uses the sign returned by OCIDateTimeCompare. The null indicators are not checked, and
		/// either descriptor is allocated if missing.
		/// </summary>
		public int Compare(TOraTimeStamp Dest)
		{
			int Result = default(int);
			OraCallUni.Check(OraCallUni.OCIDateTimeCompare(OraCallUni.hOCIEnv, OraCallUni.hOCIError, OCIDateTime, Dest.OCIDateTime, ref Result), IntPtr.Zero);
			return Result;
		}

		/// <summary>
		/// Only -1 counts as null; any other indicator value reads as a value.
		/// </summary>
		public bool GetIsNull()
		{
			short I;
			I = Marshal.ReadInt16(FIndicator);
			return I == -1;
		}

		public void SetIsNull(bool Value)
		{
			if (Value)
				Marshal.WriteInt16(FIndicator, unchecked(-1));
			else
				Marshal.WriteInt16(FIndicator, unchecked(0));
		}

		/// <summary>
		/// A null or empty zone passes a zero pointer and zero length. The OCI result is saved and
		/// checked only after the zone buffer is freed, so the buffer is released even when the
		/// call fails. The indicator becomes non-null only after success.
		/// </summary>
		public void Construct(short Year, byte Month, byte Day, byte Hour, byte Min, byte Sec, uint FSec, string TimeZone)
		{
			int Result;
			int Length = default(int);
			IntPtr ZonePtr;
			if (!string.IsNullOrEmpty(TimeZone))
				ZonePtr = OraCallUni.StringToHGlobalOCI(TimeZone, ref Length, OraCallUni.OCIUnicode);
			else
			{
				 ZonePtr = IntPtr.Zero;
				 Length = 0;
			}
			Result = OraCallUni.OCIDateTimeConstruct(OraCallUni.hOCIEnv, OraCallUni.hOCIError, OCIDateTime, Year, Month, Day, Hour, Min, Sec, FSec, ZonePtr, Length);
			OraCallUni.FreeStringOCI(ZonePtr, OraCallUni.OCIUnicode);
			OraCallUni.Check(Result, IntPtr.Zero);
			Marshal.WriteInt16(FIndicator, unchecked(0));
		}

		public void GetDate(ref short Year, ref byte Month, ref byte Day)
		{
			OraCallUni.Check(OraCallUni.OCIDateTimeGetDate(OraCallUni.hOCIEnv, OraCallUni.hOCIError, OCIDateTime, ref Year, ref Month, ref Day), IntPtr.Zero);
		}

		/// <summary>
		/// Keeps the current time. For descriptor types other than 68 it also keeps the zone name,
		/// and an EOraError while reading the zone is swallowed so the value is rebuilt with an
		/// empty zone.
		/// </summary>
		public void SetDate(short Year, byte Month, byte Day)
		{
			byte Hour = default(byte);
			byte Min = default(byte);
			byte Sec = default(byte);
			uint FSec = default(uint);
			GetTime(ref Hour, ref Min, ref Sec, ref FSec);
			string TimeZone = "";
			if (DescriptorType != 68)
				try
				{
					TimeZone = this.TimeZone;
				}
				catch (EOraError)
				{
				}
			Construct(Year, Month, Day, Hour, Min, Sec, FSec, TimeZone);
		}

		public void GetTime(ref byte Hour, ref byte Min, ref byte Sec, ref uint FSec)
		{
			OraCallUni.Check(OraCallUni.OCIDateTimeGetTime(OraCallUni.hOCIEnv, OraCallUni.hOCIError, OCIDateTime, ref Hour, ref Min, ref Sec, ref FSec), IntPtr.Zero);
		}

		/// <summary>
		/// Same as SetDate but for the time part. Here an error while reading the zone name
		/// propagates.
		/// </summary>
		public void SetTime(byte Hour, byte Min, byte Sec, uint FSec)
		{
			short Year = default(short);
			byte Month = default(byte);
			byte Day = default(byte);
			GetDate(ref Year, ref Month, ref Day);
			string TimeZone = "";
			if (DescriptorType != 68)
				TimeZone = this.TimeZone;
			Construct(Year, Month, Day, Hour, Min, Sec, FSec, TimeZone);
		}

		public void GetTimeZoneOffset(ref sbyte Hour, ref sbyte Min)
		{
			OraCallUni.Check(OraCallUni.OCIDateTimeGetTimeZoneOffset(OraCallUni.hOCIEnv, OraCallUni.hOCIError, OCIDateTime, ref Hour, ref Min), IntPtr.Zero);
		}

		/// <summary>
		/// Builds the zone text with explicit signs. For example, 5 and 30 give "+5:+30", and -3
		/// and 0 give "-3:+0". The rebuilt value is then checked with CheckValid.
		/// </summary>
		public void SetTimeZoneOffset(sbyte TZHour, sbyte TZMin)
		{
			short Year = default(short);
			byte Month = default(byte);
			byte Day = default(byte);
			GetDate(ref Year, ref Month, ref Day);
			byte Hour = default(byte);
			byte Min = default(byte);
			byte Sec = default(byte);
			uint FSec = default(uint);
			GetTime(ref Hour, ref Min, ref Sec, ref FSec);
			string TimeZone = "";
			if (TZHour >= 0)
				TimeZone = TimeZone + '+';
			TimeZone = TimeZone + SysUtils.IntToStr(TZHour) + ':';
			if (TZMin >= 0)
				TimeZone = TimeZone + '+';
			TimeZone = TimeZone + SysUtils.IntToStr(TZMin);
			Construct(Year, Month, Day, Hour, Min, Sec, FSec, TimeZone);
			CheckValid();
		}

		/// <summary>
		/// Reads and writes go through the unmanaged cell, so the value seen here is the same one
		/// that OCIDateTimePtr exposes.
		/// </summary>
		internal IntPtr hOCIDateTime
		{
			get
			{
				return GethOCIDateTime();
			}
			set
			{
				SethOCIDateTime(value);
			}
		}

		/// <summary>
		/// A null value gives an empty string. An empty format is first replaced by the derived
		/// default. Length enters as the buffer size in bytes and returns as the text length, and
		/// the buffers are freed in the finally block.
		/// </summary>
		internal string GetAsString()
		{
			string Result;
			uint Length;
			int FormatLength = default(int);
			if (IsNull)
				Result = "";
			else
			{
				if (string.IsNullOrEmpty(FFormat))
					SetFormat("");
				// Room for 255 characters of the client width; for example, a width of 2 gives 510
				// bytes.
				Length = (uint)(255 * OraCallUni.SizeOfCharOCI(OraCallUni.OCIUnicode));
				IntPtr Buffer = Marshal.AllocHGlobal((int)Length);
				IntPtr FormatPtr = OraCallUni.StringToHGlobalOCI(FFormat, ref FormatLength, OraCallUni.OCIUnicode);
				try
				{
					try
					{
						OraCallUni.Check(OraCallUni.OCIDateTimeToText(OraCallUni.hOCIEnv, OraCallUni.hOCIError, OCIDateTime, FormatPtr, (byte)(FormatLength), Precision, IntPtr.Zero, 0, ref Length, Buffer), IntPtr.Zero);
						Result = OraCallUni.PtrToStringOCI(Buffer, (int)Length, OraCallUni.OCIUnicode);
					}
					catch (EOraError Error)
					{
						// OCI error 1877 and conversion errors both produce an empty string; all
						// other errors are rethrown.
						if (Error.ErrorCode == 1877)
							Result = "";
						else
							throw;
					}
					catch (EConvertError)
					{
						Result = "";
					}
				}
				finally
				{
					Marshal.FreeHGlobal(Buffer);
					OraCallUni.FreeStringOCI(FormatPtr, OraCallUni.OCIUnicode);
				}
			}
			return Result;
		}

		/// <summary>
		/// Null or empty text marks the value null and leaves the descriptor alone. Otherwise the
		/// text is parsed into a fresh descriptor, so a failed parse leaves the old value intact.
		/// </summary>
		internal void SetAsString([param: In] string Value)
		{
			int Length = default(int), FormateLength = default(int);
			IntPtr Temp;
			if (string.IsNullOrEmpty(Value))
				Marshal.WriteInt16(FIndicator, unchecked(-1));
			else
			{
				if (string.IsNullOrEmpty(FFormat))
					SetFormat("");
				// The current handle and its ownership are moved to Temp and the cell is cleared,
				// so reading OCIDateTime below allocates a new descriptor to receive the parsed
				// value.
				Temp = hOCIDateTime;
				bool TempOwned = FNativeHandle;
				hOCIDateTime = IntPtr.Zero;
				IntPtr ValuePtr = OraCallUni.StringToHGlobalOCI(Value, ref Length, OraCallUni.OCIUnicode);
				IntPtr FormatPtr = OraCallUni.StringToHGlobalOCI(FFormat, ref FormateLength, OraCallUni.OCIUnicode);
				try
				{
					try
					{
						OraCallUni.Check(OraCallUni.OCIDateTimeFromText(OraCallUni.hOCIEnv, OraCallUni.hOCIError, ValuePtr, Length, FormatPtr, (byte)(FormateLength), IntPtr.Zero, 0, OCIDateTime), IntPtr.Zero);
					}
					catch
					{
						// On failure, the old handle and ownership are swapped back into place and
						// the new descriptor moves into Temp.
						IntPtr Previous = Temp;
						Temp = hOCIDateTime;
						hOCIDateTime = Previous;
						bool PreviousOwned = TempOwned;
						TempOwned = FNativeHandle;
						FNativeHandle = PreviousOwned;
						throw;
					}
					// The value is marked non-null only after a successful parse.
					Marshal.WriteInt16(FIndicator, unchecked(0));
				}
				finally
				{
					OraCallUni.FreeStringOCI(ValuePtr, OraCallUni.OCIUnicode);
					OraCallUni.FreeStringOCI(FormatPtr, OraCallUni.OCIUnicode);
					// Whichever descriptor ends up in Temp is freed if it is owned: the old one on
					// success, or the new one on failure.
					if (Temp != IntPtr.Zero && TempOwned)
						OraCallUni.OCIDescriptorFree(Temp, FDescriptorType);

				}
			}
		}

		/// <summary>
		/// A null value gives 0. FSec comes back in nanoseconds and is divided by 10 six times to
		/// get milliseconds, so 123456789 becomes 123.
		/// </summary>
		internal TDateTime GetAsDateTime()
		{
			TDateTime Result;
			short Year = default(short);
			byte Month = default(byte);
			byte Day = default(byte);
			byte Hour = default(byte);
			byte Min = default(byte);
			byte Sec = default(byte);
			uint FSec = default(uint);
			if (IsNull)
				Result = (TDateTime)0;
			else
			{
				
				GetDate(ref Year, ref Month, ref Day);
				GetTime(ref Hour, ref Min, ref Sec, ref FSec);
				TDateTime Temp = SysUtils.EncodeDate((ushort)Year, Month, Day);
				
				for (int I = 1; I <= 6; I++)
				{
					FSec /= 10;
				}
				TDateTime _Temp = SysUtils.EncodeTime(Hour, Min, Sec, (ushort)FSec);
				// A negative date part has its time subtracted. For example, a date of -1.0 with
				// 06:00 (0.25) gives -1.25.
				if (Temp < (TDateTime)0)
					Result = Temp - _Temp;
				else
					Result = Temp + _Temp;
			}
			return Result;
		}
		
		/// <summary>
		/// Writes through Construct, so the descriptor is allocated if missing and the value
		/// becomes non-null.
		/// </summary>
		internal void SetAsDateTime(TDateTime Value)
		{
			ushort Year = default(ushort);
			ushort Month = default(ushort);
			ushort Day = default(ushort);
			ushort Hour = default(ushort);
			ushort Min = default(ushort);
			ushort Sec = default(ushort);
			ushort MSec = default(ushort);
			SysUtils.DecodeDate(Value, ref Year, ref Month, ref Day);
			SysUtils.DecodeTime(Value, ref Hour, ref Min, ref Sec, ref MSec);
			// The milliseconds from DecodeTime are passed as nanoseconds, and the zone is always
			// passed as empty.
			Construct((short)Year, (byte)Month, (byte)Day, (byte)Hour, (byte)Min, (byte)Sec, (uint)MSec * 1000000, "");
		}

		/// <summary>
		/// Reads the zone name of the current value, allocating the descriptor if needed. A failing
		/// Check propagates, and SetDate relies on catching it as EOraError.
		/// </summary>
		internal string GetTimeZone()
		{
			string Result;
			// Length goes in as the buffer size and comes back as the length of the name. The name
			// is decoded in the client's character width.
			uint Length = 255;
			IntPtr Buffer = Marshal.AllocHGlobal((int)Length);
			try
			{
				OraCallUni.Check(OraCallUni.OCIDateTimeGetTimeZoneName(OraCallUni.hOCIEnv, OraCallUni.hOCIError, OCIDateTime, Buffer, ref Length), IntPtr.Zero);
				Result = OraCallUni.PtrToStringOCI(Buffer, (int)Length, OraCallUni.OCIUnicode);
			}
			finally
			{
				Marshal.FreeHGlobal(Buffer);
			}
			return Result;
		}

		internal IntPtr GethOCIDateTime()
		{
			return Marshal.ReadIntPtr(phOCIDateTime);
		}

		internal void SethOCIDateTime(IntPtr Value)
		{
			Marshal.WriteIntPtr(phOCIDateTime, Value);
		}

		internal IntPtr GetOCIDateTime()
		{
			AllocDateTime();
			return hOCIDateTime;
		}

		/// <summary>
		/// Frees any descriptor this object owns, then adopts the given handle without taking
		/// ownership. A zero handle leaves the indicator as FreeDateTime left it.
		/// </summary>
		internal void SetOCIDateTime([param: In] IntPtr Value)
		{
			FreeDateTime();
			hOCIDateTime = Value;
			if (Value != IntPtr.Zero)
			{
				FNativeHandle = false;
				IsNull = false;
			}
		}

		/// <summary>
		/// An unchanged type is a no-op. A change frees the descriptor and marks the value null, so
		/// the next read allocates a descriptor of the new type.
		/// </summary>
		internal void SetDescriptorType([param: In] uint Value)
		{
			if (FDescriptorType != Value)
			{
				FreeDateTime();
				FDescriptorType = Value;
			}
		}

		internal IntPtr GetOCIDateTimePtr()
		{
			AllocDateTime();
			return phOCIDateTime;
		}

		/// <summary>
		/// Asserts that a handle exists. Any non-zero flag from OCIDateTimeCheck raises
		/// SInvalidTimeStamp.
		/// </summary>
		internal void CheckValid()
		{
			uint Valid = default(uint);
			if (hOCIDateTime == IntPtr.Zero)
				System.Diagnostics.Debug.Assert(false);
			OraCallUni.Check(OraCallUni.OCIDateTimeCheck(OraCallUni.hOCIEnv, OraCallUni.hOCIError, hOCIDateTime, ref Valid), IntPtr.Zero);
			if (Valid != 0)
				throw new Exception(OraConstsUni.SInvalidTimeStamp);
		}

		/// <summary>
		/// A non-empty format is stored as given. An empty one is rebuilt by translating
		/// SysUtils.ShortDateFormat, then a space, then OraClassesUni.TimeFormat into OCI format
		/// text. Positions are 1-based, as in the Delphi strings.
		/// </summary>
		internal void SetFormat([param: In] string AFormat)
		{
			int TryPos;
			string Modifier;
			if (string.IsNullOrEmpty(AFormat))
			{
				FFormat = "";
				int I = 1;
				string CurrentShortDateFormat = SysUtils.ShortDateFormat;
				while (CurrentShortDateFormat != null && I <= CurrentShortDateFormat.Length)
				{
					switch (CurrentShortDateFormat[I - 1])
					{
						// Runs of d map as follows: d to fmDDfm, dd to DD, ddd to DY and dddd to
						// fmDAYfm. A fifth d starts a new run. For example, "dd/mm/yyyy" becomes
						// "DD/MM/YYYY" because other characters are upper-cased one by one.
						case 'D':
						case 'd':
						{
							I++;
							if (I <= CurrentShortDateFormat.Length && (CurrentShortDateFormat[I - 1] == 'd' || CurrentShortDateFormat[I - 1] == 'D'))
							{
								I++;
								if (I <= CurrentShortDateFormat.Length && (CurrentShortDateFormat[I - 1] == 'd' || CurrentShortDateFormat[I - 1] == 'D'))
								{
									I++;
									if (I <= CurrentShortDateFormat.Length && (CurrentShortDateFormat[I - 1] == 'd' || CurrentShortDateFormat[I - 1] == 'D'))
									{
										I++;
										FFormat = FFormat + "fmDAYfm";
									}
									else
										FFormat = FFormat + "DY";
								}
								else
									FFormat = FFormat + "DD";
							}
							else
								FFormat = FFormat + "fmDDfm";
							break;
						}
						// Runs of m in the date part map as follows: m to fmMMfm, mm to MM, mmm to
						// MON and mmmm to MONTH.
						case 'M':
						case 'm':
						{
							I++;
							if (I <= CurrentShortDateFormat.Length && (CurrentShortDateFormat[I - 1] == 'm' || CurrentShortDateFormat[I - 1] == 'M'))
							{
								I++;
								if (I <= CurrentShortDateFormat.Length && (CurrentShortDateFormat[I - 1] == 'm' || CurrentShortDateFormat[I - 1] == 'M'))
								{
									I++;
									if (I <= CurrentShortDateFormat.Length && (CurrentShortDateFormat[I - 1] == 'm' || CurrentShortDateFormat[I - 1] == 'M'))
									{
										I++;
										FFormat = FFormat + "MONTH";
									}
									else
										FFormat = FFormat + "MON";
								}
								else
									FFormat = FFormat + "MM";
							}
							else
								FFormat = FFormat + "fmMMfm";
							break;
						}
						// Each g maps to E separately, so "gg" becomes "EE".
						case 'G':
						case 'g':
						{
							I++;
							FFormat = FFormat + "E";
							break;
						}
						case '"':
						case '\'':
						{
							TryPos = I;
							I++;
							I = Borland.Delphi.Units.System.Pos(CurrentShortDateFormat[TryPos - 1].ToString(), CopyString(CurrentShortDateFormat, I, CurrentShortDateFormat.Length - I + 1));
							if (I != 0)
							{
								I = I + TryPos + 1;
								SetChar(ref CurrentShortDateFormat, TryPos - 1, '"');
								SetChar(ref CurrentShortDateFormat, I - 1 - 1, '"');
								FFormat = FFormat + CopyString(CurrentShortDateFormat, TryPos, I - TryPos);
							}
							else
							{
								I = CurrentShortDateFormat.Length + 1;
								FFormat = FFormat + CopyString(CurrentShortDateFormat, TryPos, I - TryPos) + '"';
							}
							break;
						}
						default:
						{
							FFormat = FFormat + SysUtils.UpperCase(CurrentShortDateFormat[I - 1].ToString());
							I++;
							break;
						}
					}
				}
				FFormat = FFormat + ' ';
				CurrentShortDateFormat = OraClassesUni.TimeFormat;
				I = 1;
				while (CurrentShortDateFormat != null && I <= CurrentShortDateFormat.Length)
				{
					switch (CurrentShortDateFormat[I - 1])
					{
						// Any run of t becomes AM.
						case 'T':
						case 't':
						{
							I++;
							while (I <= CurrentShortDateFormat.Length && (CurrentShortDateFormat[I - 1] == 't' || CurrentShortDateFormat[I - 1] == 'T'))
							{
								I++;
							}
							FFormat = FFormat + "AM";
							break;
						}
						// Uses 12-hour form when TimeFormat contains "AMPM" or a lowercase t, and
						// 24-hour form otherwise. An h becomes fmHH24fm or fmHH12fm, and hh
						// becomes HH24 or HH12.
						case 'H':
						case 'h':
						{
							I++;
							if (SysUtils.AnsiPos("AMPM", OraClassesUni.TimeFormat) == 0 && SysUtils.AnsiPos("t", OraClassesUni.TimeFormat) == 0)
								Modifier = "24";
							else
								Modifier = "12";
							if (I <= CurrentShortDateFormat.Length && (CurrentShortDateFormat[I - 1] == 'h' || CurrentShortDateFormat[I - 1] == 'H'))
							{
								I++;
								FFormat = FFormat + "HH" + Modifier;
							}
							else
								FFormat = FFormat + "fmHH" + Modifier + "fm";
							break;
						}
						// In the time part, m and n both mean minutes: a single letter becomes
						// fmMIfm and a pair becomes MI.
						case 'M':
						case 'N':
						case 'm':
						case 'n':
						{
							I++;
							if (I <= CurrentShortDateFormat.Length && (CurrentShortDateFormat[I - 1] == 'n' || CurrentShortDateFormat[I - 1] == 'N' || CurrentShortDateFormat[I - 1] == 'm' || CurrentShortDateFormat[I - 1] == 'M'))
							{
								I++;
								FFormat = FFormat + "MI";
							}
							else
								FFormat = FFormat + "fmMIfm";
							break;
						}
						// When the time format has no z, fractional seconds follow the seconds
						// after the decimal separator. For example, "hh:nn:ss" becomes
						// "HH24:MI:SS.FF" with a period separator.
						case 'S':
						case 's':
						{
							I++;
							if (SysUtils.AnsiPos("Z", SysUtils.UpperCase(CurrentShortDateFormat)) == 0)
								Modifier = SysUtils.DecimalSeparator + "FF";
							else
								Modifier = "";
							if (I <= CurrentShortDateFormat.Length && (CurrentShortDateFormat[I - 1] == 's' || CurrentShortDateFormat[I - 1] == 'S'))
							{
								I++;
								FFormat = FFormat + "SS" + Modifier;
							}
							else
								FFormat = FFormat + "fmSSfm" + Modifier;
							break;
						}
						// Any run of z becomes FF.
						case 'Z':
						case 'z':
						{
							FFormat = FFormat + "FF";
							I++;
							while (I <= CurrentShortDateFormat.Length && (CurrentShortDateFormat[I - 1] == 'z' || CurrentShortDateFormat[I - 1] == 'Z'))
							{
								I++;
							}
							break;
						}
						case '"':
						case '\'':
						{
							TryPos = I;
							I++;
							I = Borland.Delphi.Units.System.Pos(CurrentShortDateFormat[TryPos - 1].ToString(), CopyString(CurrentShortDateFormat, I, CurrentShortDateFormat.Length - I + 1));
							if (I != 0)
							{
								I = I + TryPos + 1;
								SetChar(ref CurrentShortDateFormat, TryPos - 1, '"');
								SetChar(ref CurrentShortDateFormat, I - 1 - 1, '"');
								FFormat = FFormat + CopyString(CurrentShortDateFormat, TryPos, I - TryPos);
							}
							else
							{
								I = CurrentShortDateFormat.Length + 1;
								FFormat = FFormat + CopyString(CurrentShortDateFormat, TryPos, I - TryPos) + '"';
							}
							break;
						}
						default:
						{
							// Matches "AMPM" in any case as a whole and emits AM. Any other
							// character is upper-cased and copied.
							if (MemUtils.AnsiCompareText("AMPM", CopyString(CurrentShortDateFormat, I, 4)) == 0)
							{
								FFormat = FFormat + "AM";
								I = I + 4;
							}
							else
							{
								FFormat = FFormat + SysUtils.UpperCase(CurrentShortDateFormat[I - 1].ToString());
								I++;
							}
							break;
						}
					}
				}
				// Only descriptor type 69 gets zone hour and minute fields appended.
				if (FDescriptorType == 69)
					FFormat = FFormat + " TZH:TZM";
			}
			else
				FFormat = AFormat;
		}

		/// <summary>
		/// Follows 1-based copy rules. A null string, a start past the end or a non-positive count
		/// gives "", and the count is clamped, so ("abcd", 3, 10) gives "cd".
		/// </summary>
		private static string CopyString(string S, int Index, int Count)
		{
			if (S == null || Index > S.Length || Count <= 0)
				return "";
			if (Index < 1)
				Index = 1;
			if (Count > S.Length - Index + 1)
				Count = S.Length - Index + 1;
			return S.Substring(Index - 1, Count);
		}

		/// <summary>
		/// The index is 0-based. A new string is built because strings cannot be changed in place.
		/// </summary>
		private static void SetChar(ref string S, int Index, char C)
		{
			char[] Chars = S.ToCharArray();
			Chars[Index] = C;
			S = new string(Chars);
		}

		internal uint FDescriptorType;

		internal byte FPrecision;

		internal string FFormat;

		/// <summary>
		/// True only when AllocDateTime created the current descriptor, so FreeDateTime frees only
		/// handles it owns.
		/// </summary>
		internal bool FNativeHandle;

		internal IntPtr FIndicator;
	}
}
