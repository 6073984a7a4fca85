/*
 * Wraps a native Oracle object or collection instance and its null-indicator structure so that
 * callers can read and write attributes by name as .NET values. Each typed getter and setter
 * resolves a path such as "ADDR.CITY" or "[2].X" through GetAttribute (reads) or SetAttribute and
 * OCI set calls (writes), then converts between OCINumber, OCIDate, OCIString, binary float and
 * .NET types. Nested objects, references, collections, LOBs, timestamps and intervals are wrapped
 * in child objects that are cached in FObjects by attribute number and tied back to this parent
 * through FOwner. Instance and indicator pointers live in two unmanaged cells, which lets OCI
 * calls write into them directly. The usual order is: set the type and service context, allocate
 * (or let CheckAlloc auto-create), access attributes, then FreeObject or Destroy.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Borland.Delphi;
using Borland.Vcl;
using Devart.Dac;
using Devart.Odac.Units;
using SysUtils = Borland.Vcl.Units.SysUtils;
using MemUtils = Devart.Dac.Units.MemUtils;
using DAConsts = Devart.Dac.Units.DAConsts;
using DelphiSystem = Borland.Delphi.Units.System;

namespace Devart.Odac
{

  //------------------------------------------------------------------------;
  //  TOraObject
  //------------------------------------------------------------------------;
  [TUnitName("Devart.Odac.OraObjectsUni")]
  public class TOraObject: TDBObject
  {
    /// <summary>
    /// Data type codes compared with TAttribute.DataType and SubDataType. Several methods test
    /// ranges of them, such as dtObject through dtTable (15 to 18) for object-like attributes and
    /// dtBlob through dtCFile (102 to 105) for LOB and file attributes, so those groups must stay
    /// contiguous.
    /// </summary>
    private const int dtString = 1;
    private const int dtInteger = 4;
    private const int dtFloat = 5;
    private const int dtDateTime = 8;
    private const int dtLargeint = 11;
    private const int dtObject = 15;
    private const int dtReference = 16;
    private const int dtArray = 17;
    private const int dtTable = 18;
    private const int dtWideString = 25;
    private const int dtBlob = 102;
    private const int dtMemo = 103;
    private const int dtFile = 104;
    private const int dtCFile = 105;
    private const int dtTimeStamp = 109;
    private const int dtTimeStampTZ = 110;
    private const int dtTimeStampLTZ = 111;
    private const int dtIntervalYM = 112;
    private const int dtIntervalDS = 113;
    private const int dtBFloat = 118;
    private const int dtBDouble = 119;
    private const int dtWideMemo = 123;

    /// <summary>
    /// Status, type code, duration, pin, lock, free and sign arguments passed to the OraCallUni
    /// wrappers; OCI_SUCCESS is the only status that Check lets through without calling OraError.
    /// </summary>
    private const int OCI_SUCCESS = 0;
    private const int OCI_TYPECODE_OPAQUE = 58;
    private const int OCI_TYPECODE_NAMEDCOLLECTION = 122;
    private const int OCI_DURATION_SESSION = 10;
    private const int OCI_PIN_ANY = 3;
    private const int OCI_LOCK_NONE = 1;
    private const int OCI_OBJECTFREE_FORCE = 1;
    private const int OCI_NUMBER_SIGNED = 2;

    /// <summary>
    /// Type descriptor whose attribute list, offsets and type code drive every attribute lookup; it
    /// is replaced only through SetObjectType, which frees the current instance first.
    /// </summary>
    internal TOraType FObjectType;
    /// <summary>
    /// Service context; it is changed through SetOCISvcCtx so that FOCIEnv and FUnicodeEnv stay in
    /// step with it.
    /// </summary>
    internal IntPtr FSvcCtx;
    internal IntPtr FOCIEnv;
    /// <summary>
    /// Set from the environment handle; it is passed to OraError and to the attribute-name
    /// conversion in SetAttribute, and WriteLobs does nothing while it is true.
    /// </summary>
    internal bool FUnicodeEnv;
    /// <summary>
    /// True only after AllocNewObject created the instance here (or a caller sets NativeInstance);
    /// FreeObject calls OCIObjectFree only in that case.
    /// </summary>
    internal bool FNativeInstance;
    /// <summary>
    /// Child wrappers for complex attributes, stored at slot AttributeNo - 1; FreeObjects frees
    /// them, and ResetInstance and WriteLobs map each slot back to an attribute.
    /// </summary>
    internal TList FObjects;
    internal bool FAutoCreate;
    /// <summary>
    /// Set by GetChildObject on the child wrappers it creates; a non-null owner makes AllocObject
    /// take storage from the parent through ChildAlloc instead of creating a standalone instance.
    /// </summary>
    internal TOraObject FOwner;
    internal IntPtr FOCIError;
    /// <summary>
    /// Unmanaged cells of pointer size that hold the instance and indicator pointers; the FInstance
    /// and FIndicator properties go through them, and OCIObjectPin and OCIObjectGetInd write into
    /// them directly.
    /// </summary>
    protected internal IntPtr FInstancePtr;
    protected internal IntPtr FIndicatorPtr;
    /// <summary>
    /// Set by CacheObject; CheckNotCached then rejects pin, lock, flush and mark calls, and
    /// FreeObject skips OCIObjectFree.
    /// </summary>
    protected internal bool FCached;

    /// <summary>
    /// Besides storing the context, this reads the environment handle from it and records whether
    /// that environment is Unicode, which later decides how strings and attribute names are
    /// encoded.
    /// </summary>
    internal void SetOCISvcCtx(IntPtr Value)
    {
      // The OCI calls below need an error handle, so the shared OraCallUni one is used if none is
      // set yet.
      if (FOCIError == IntPtr.Zero)
        FOCIError = OraCallUni.hOCIError;
      int FOCIEnvOrdinal = 0;
      // Returning early on the same context also keeps FUnicodeEnv from being reset.
      if (System.Object.Equals(Value,FSvcCtx)) return;
      FSvcCtx = Value;
      FUnicodeEnv = false;
      // A zero context clears the Unicode flag and leaves FOCIEnv as it was.
      if (FSvcCtx == IntPtr.Zero) return;
      Check(OraCallUni.OCIAttrGetPtr(FSvcCtx, 3, ref FOCIEnv, 5, FOCIError));
      FUnicodeEnv = OraCallUni.IsUnicodeEnv(FOCIEnv, FOCIError);
    }

    /// <summary>
    /// The instance and its child wrappers belong to the old type's layout, so they are freed
    /// before the type changes; a non-null type also brings its own service context.
    /// </summary>
    internal void SetObjectType(TOraType Value)
    {
      if (System.Object.Equals(Value,FObjectType)) return;
      FreeObject(true);
      base.SetObjectType(Value);
      FObjectType = Value;
      if (Value != null)
        OCISvcCtx = Value.FSvcCtx;
    }

    /// <summary>
    /// Backs the public Instance setter. The current object and its children are freed before the
    /// new pointer is stored, whereas the Indicator setter only writes its cell.
    /// </summary>
    internal void SetInstance(IntPtr Value)
    {
      if (Value == FInstance) return;
      FreeObject(true);
      FInstance = Value;
    }

    /// <summary>
    /// These accessors dereference the unmanaged cells, so they are only valid between the
    /// constructor, which allocates FInstancePtr and FIndicatorPtr, and Destroy, which frees them.
    /// </summary>
    internal IntPtr GetFInstance()
    {
      return Marshal.ReadIntPtr(FInstancePtr);
    }

    internal void SetFInstance(IntPtr Value)
    {
      Marshal.WriteIntPtr(FInstancePtr, Value);
    }

    internal IntPtr GetFIndicator()
    {
      return Marshal.ReadIntPtr(FIndicatorPtr);
    }

    internal void SetFIndicator(IntPtr Value)
    {
      Marshal.WriteIntPtr(FIndicatorPtr, Value);
    }

    /// <summary>
    /// Only dtDateTime attributes are accepted. The OCIDate struct is copied out of the attribute
    /// storage that GetAttribute finds, without allocating missing parts of the path.
    /// </summary>
    internal OCIDate GetAsOCIDate(string Name)
    {
      OCIDate Result;
      TAttribute Attr;
      IntPtr Value = IntPtr.Zero;
      short Ind = 0;
      IntPtr Indicator = IntPtr.Zero;
      
      Attr = ObjectType.AttributeByName(Name);
      switch (Attr.DataType)
      {
        case dtDateTime:
        {
          GetAttribute(Name, ref Value, ref Ind, ref Indicator);
          Result = (OCIDate)Marshal.PtrToStructure(Value, typeof(OCIDate));
          break;
        }
        default:
        {
          throw new EConvertError("Cannot convert type to OCIDate");
        }
      }
      return Result;
    }

    internal void SetAsOCIDate(string Name, OCIDate Value)
    {
      TAttribute Attr;
      IntPtr IntPtr0 = IntPtr.Zero;
      short Ind = 0;
      IntPtr Indicator = IntPtr.Zero;
      
      Attr = ObjectType.AttributeByName(Name);
      switch (Attr.DataType)
      {
        case dtDateTime:
        {
          // Setters pass AutoAlloc and MakeNotNull, so missing collection elements and child
          // objects on the path are created and each indicator along the way is cleared before the
          // bytes are written. The assertion fails if no storage was reached.
          GetAttribute(Name, ref IntPtr0, ref Ind, ref Indicator, true, true);
          AssertTrue(IntPtr0 != IntPtr.Zero, "Assertion failure");
          Marshal.StructureToPtr(Value, IntPtr0, false);
          break;
        }
        default:
        {
          throw new EConvertError("Cannot convert type to OCIDate");
        }
      }
    }

    /// <summary>
    /// Integer, float and large-integer attributes share the 22-byte OCINumber layout, which is
    /// copied byte for byte into OCINumberPart.
    /// </summary>
    internal OCINumber GetAsOCINumber(string Name)
    {
      OCINumber Result = default(OCINumber); Result.__Initialize__();
      TAttribute Attr;
      IntPtr Value = IntPtr.Zero;
      short Ind = 0;
      IntPtr Indicator = IntPtr.Zero;
      
      Attr = ObjectType.AttributeByName(Name);
      switch (Attr.DataType)
      {
        case dtInteger:
        case dtFloat:
        case dtLargeint:
        {
          GetAttribute(Name, ref Value, ref Ind, ref Indicator);
          Marshal.Copy(Value, Result.OCINumberPart, 0, 22);
          break;
        }
        default:
        {
          throw new EConvertError("Cannot convert type to OCINumber");
        }
      }
      return Result;
    }

    internal void SetAsOCINumber(string Name, [In] OCINumber Value)
    {
      TAttribute Attr;
      IntPtr IntPtr0 = IntPtr.Zero;
      short Ind = 0;
      IntPtr Indicator = IntPtr.Zero;
      
      Attr = ObjectType.AttributeByName(Name);
      switch (Attr.DataType)
      {
        case dtInteger:
        case dtFloat:
        case dtLargeint:
        {
          GetAttribute(Name, ref IntPtr0, ref Ind, ref Indicator, true, true);
          AssertTrue(IntPtr0 != IntPtr.Zero, "Assertion failure");
          Marshal.Copy(Value.OCINumberPart, 0, IntPtr0, 22);
          break;
        }
        default:
        {
          throw new EConvertError("Cannot convert type to OCINumber");
        }
      }
    }

    /// <summary>
    /// The attribute slot holds a pointer to an OCIString; the pointer read from it refers to the
    /// string owned by the object instance.
    /// </summary>
    internal IntPtr GetAsOCIString(string Name)
    {
      IntPtr Result;
      TAttribute Attr;
      IntPtr Value = IntPtr.Zero;
      short Ind = 0;
      IntPtr Indicator = IntPtr.Zero;
      
      Attr = ObjectType.AttributeByName(Name);
      switch (Attr.DataType)
      {
        case dtString:
        case dtWideString:
        {
          GetAttribute(Name, ref Value, ref Ind, ref Indicator);
          Result = Marshal.ReadIntPtr(Value);
          break;
        }
        default:
        {
          throw new EConvertError("Cannot convert type to OCIString");
        }
      }
      return Result;
    }

    internal void SetAsOCIString(string Name, IntPtr Value)
    {
      TAttribute Attr;
      IntPtr AttrValue = IntPtr.Zero;
      short Ind = 0;
      IntPtr Indicator = IntPtr.Zero;
      
      Attr = ObjectType.AttributeByName(Name);
      switch (Attr.DataType)
      {
        case dtString:
        case dtWideString:
        {
          GetAttribute(Name, ref AttrValue, ref Ind, ref Indicator, true, true);
          // OCIStringAssign copies the contents of the given OCIString into the attribute's own
          // string, so the caller keeps ownership of Value.
          Check(OraCallUni.OCIStringAssign(FOCIEnv, FOCIError, Value, AttrValue));
          break;
        }
        default:
        {
          throw new EConvertError("Cannot convert type to OCIString");
        }
      }
    }

    /// <summary>
    /// A null attribute yields TDateTime 0. Otherwise the whole-day part and the time-of-day
    /// fraction are encoded separately and combined.
    /// </summary>
    internal TDateTime GetAsDateTime(string Name)
    {
      TDateTime Result;
      OCIDate ValueStruct;
      TDateTime DatePart, TimePart;
      
      if (!this[Name])
      {
        ValueStruct = this.get_AttrAsOCIDate(Name);
        DatePart = SysUtils.EncodeDate((ushort)ValueStruct.OCIDateYYYY, ValueStruct.OCIDateMM,
          ValueStruct.OCIDateDD);
        TimePart = SysUtils.EncodeTime(ValueStruct.OCIDateTime.OCITimeHH,
          ValueStruct.OCIDateTime.OCITimeMI, ValueStruct.OCIDateTime.OCITimeSS, 0);
        // For dates before the TDateTime origin the day number is negative, and the time must move
        // it further from zero. For example, a date part of -1.0 with 06:00 (0.25) gives -1.25,
        // not -0.75.
        if (DatePart < (TDateTime)0)
          DatePart = DatePart - TimePart;
        else
          DatePart = DatePart + TimePart;
        Result = DatePart;
      }
      else
        Result = (TDateTime)0;
      return Result;
    }

    /// <summary>
    /// Only year through second are copied into the OCIDate, so milliseconds in Value are not kept.
    /// The write goes through set_AttrAsOCIDate, which allocates the path and clears the
    /// indicators.
    /// </summary>
    internal void SetAsDateTime(string Name, TDateTime Value)
    {
      ushort YearA = 0, MonthA = 0, DayA = 0, HourA = 0, MinA = 0, SecA = 0, MSecA = 0;
      OCIDate ValueStruct = default(OCIDate);
      
      SysUtils.DecodeDate(Value, ref YearA, ref MonthA, ref DayA);
      SysUtils.DecodeTime(Value, ref HourA, ref MinA, ref SecA, ref MSecA);
      ValueStruct.OCIDateYYYY = (short)YearA;
      ValueStruct.OCIDateMM = (byte)MonthA;
      ValueStruct.OCIDateDD = (byte)DayA;
      ValueStruct.OCIDateTime.OCITimeHH = (byte)HourA;
      ValueStruct.OCIDateTime.OCITimeMI = (byte)MinA;
      ValueStruct.OCIDateTime.OCITimeSS = (byte)SecA;
      this.set_AttrAsOCIDate(Name, ValueStruct);
    }

    /// <summary>
    /// Null attributes read as 0.0. The storage format depends on SubDataType: dtBFloat is a 4-byte
    /// float, dtBDouble an 8-byte double, and anything else an OCINumber converted by
    /// OCINumberToReal into an 8-byte double.
    /// </summary>
    internal double GetAsFloat(string Name)
    {
      double Result = 0;
      IntPtr Value = IntPtr.Zero;
      short Ind = 0;
      IntPtr Indicator = IntPtr.Zero;
      TAttribute Attr;
      byte[] bytes = default(byte[]);
      
      if (!this[Name])
      {
        Attr = ObjectType.AttributeByName(Name);
        switch (Attr.DataType)
        {
          case dtInteger:
          case dtFloat:
          case dtLargeint:
          {
            GetAttribute(Name, ref Value, ref Ind, ref Indicator);
            switch (Attr.SubDataType)
            {
              case dtBFloat:
              {
                // The array made from a float zero is 4 bytes long; it is filled from native
                // memory and decoded in host byte order.
                bytes = BitConverter.GetBytes((float)0);
                Marshal.Copy(Value, bytes, 0, 4);
                Result = BitConverter.ToSingle(bytes, 0);
                break;
              }
              case dtBDouble:
              {
                Result = BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Value));
                break;
              }
              default:
              {
                Check(OraCallUni.OCINumberToReal(FOCIError, Value, 8, ref Result));
                break;
              }
            }
            break;
          }
          default:
          {
            throw new EConvertError("Cannot convert type to OCINumber");
          }
        }
      }
      else
        Result = 0.0;
      return Result;
    }

    /// <summary>
    /// SubDataType selects the same three storage formats as GetAsFloat. A dtBFloat attribute only
    /// accepts values that stay finite as float.
    /// </summary>
    internal void SetAsFloat(string Name, double Value)
    {
      TAttribute Attr;
      IntPtr Value1 = IntPtr.Zero;
      short Ind = 0;
      IntPtr Indicator = IntPtr.Zero;
      byte[] floatBytes;
      
      Attr = ObjectType.AttributeByName(Name);
      switch (Attr.DataType)
      {
        case dtInteger:
        case dtFloat:
        case dtLargeint:
        {
          GetAttribute(Name, ref Value1, ref Ind, ref Indicator, true, true);
          AssertTrue(Value1 != IntPtr.Zero, "Assertion failure");
          switch (Attr.SubDataType)
          {
            case dtBFloat:
            {
              // ToSingleChecked raises OverflowException when narrowing gives infinity or NaN. For
              // example, 1e39 is above the float range and becomes infinity.
              floatBytes = BitConverter.GetBytes(ToSingleChecked(Value));
              Marshal.Copy(floatBytes, 0, Value1, 4);
              break;
            }
            case dtBDouble:
            {
              Marshal.WriteInt64(Value1, BitConverter.DoubleToInt64Bits(Value));
              break;
            }
            default:
            {
              Check(OraCallUni.OCINumberFromReal(FOCIError, ref Value, 8, Value1));
              break;
            }
          }
          break;
        }
        default:
        {
          throw new EConvertError("Cannot convert type to OCINumber");
        }
      }
    }

    /// <summary>
    /// Null attributes read as 0. Binary float and double values are cast through long, which
    /// truncates toward zero (2.7 gives 2); OCINumber values are converted as 4-byte signed
    /// integers.
    /// </summary>
    internal int GetAsInteger(string Name)
    {
      int Result;
      IntPtr Value = IntPtr.Zero;
      short Ind = 0;
      IntPtr Indicator = IntPtr.Zero;
      long Temp = 0;
      byte[] bytes = default(byte[]);
      TAttribute Attr;
      
      if (!this[Name])
      {
        Attr = ObjectType.AttributeByName(Name);
        switch (Attr.DataType)
        {
          case dtInteger:
          case dtFloat:
          case dtLargeint:
          {
            GetAttribute(Name, ref Value, ref Ind, ref Indicator);
            switch (Attr.SubDataType)
            {
              case dtBFloat:
              {
                bytes = BitConverter.GetBytes((float)0);
                Marshal.Copy(Value, bytes, 0, 4);
                Result = (int)(long)BitConverter.ToSingle(bytes, 0);
                break;
              }
              case dtBDouble:
              {
                Result = (int)(long)BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Value));
                break;
              }
              default:
              {
                Check(OraCallUni.OCINumberToInt(FOCIError, Value, 4, OCI_NUMBER_SIGNED, ref Temp));
                Result = (int)Temp;
                break;
              }
            }
            break;
          }
          default:
          {
            throw new EConvertError("Cannot convert type to OCINumber");
          }
        }
      }
      else
        Result = 0;
      return Result;
    }

    internal void SetAsInteger(string Name, int Value)
    {
      TAttribute Attr;
      IntPtr Value1 = IntPtr.Zero;
      short Ind = 0;
      IntPtr Indicator = IntPtr.Zero;
      float floatValue;
      long longValue;
      byte[] floatBytes;
      
      Attr = ObjectType.AttributeByName(Name);
      switch (Attr.DataType)
      {
        case dtInteger:
        case dtFloat:
        case dtLargeint:
        {
          GetAttribute(Name, ref Value1, ref Ind, ref Indicator, true, true);
          AssertTrue(Value1 != IntPtr.Zero, "Assertion failure");
          switch (Attr.SubDataType)
          {
            case dtBFloat:
            {
              floatValue = ToSingleChecked(Value);
              floatBytes = BitConverter.GetBytes(floatValue);
              Marshal.Copy(floatBytes, 0, Value1, 4);
              break;
            }
            case dtBDouble:
            {
              Marshal.WriteInt64(Value1, BitConverter.DoubleToInt64Bits(Value));
              break;
            }
            default:
            {
              // The wrapper takes its value by reference as a long, so the int is first widened
              // into a local, with size 4 for the int range.
              longValue = Value;
              Check(OraCallUni.OCINumberFromInt(FOCIError, ref longValue, 4, OCI_NUMBER_SIGNED, Value1));
              break;
            }
          }
          break;
        }
        default:
        {
          throw new EConvertError("Cannot convert type to OCINumber");
        }
      }
    }

    /// <summary>
    /// Same as GetAsInteger except that OCINumber values are converted as 8-byte signed integers
    /// and binary values are truncated into a long.
    /// </summary>
    internal long GetAsLargeInt(string Name)
    {
      long Result;
      IntPtr Value = IntPtr.Zero;
      short Ind = 0;
      IntPtr Indicator = IntPtr.Zero;
      long Temp = 0;
      byte[] bytes = default(byte[]);
      TAttribute Attr;
      
      if (!this[Name])
      {
        Attr = ObjectType.AttributeByName(Name);
        switch (Attr.DataType)
        {
          case dtInteger:
          case dtFloat:
          case dtLargeint:
          {
            GetAttribute(Name, ref Value, ref Ind, ref Indicator);
            switch (Attr.SubDataType)
            {
              case dtBFloat:
              {
                bytes = BitConverter.GetBytes((float)0);
                Marshal.Copy(Value, bytes, 0, 4);
                Result = (long)BitConverter.ToSingle(bytes, 0);
                break;
              }
              case dtBDouble:
              {
                Result = (long)BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Value));
                break;
              }
              default:
              {
                Check(OraCallUni.OCINumberToInt(FOCIError, Value, 8, OCI_NUMBER_SIGNED, ref Temp));
                Result = Temp;
                break;
              }
            }
            break;
          }
          default:
          {
            throw new EConvertError("Cannot convert type to OCINumber");
          }
        }
      }
      else
        Result = 0;
      return Result;
    }

    /// <summary>
    /// For dtBFloat the long goes through double to float, which keeps 24 significant bits. For
    /// example, 16777217 is stored as 16777216.
    /// </summary>
    internal void SetAsLargeInt(string Name, long Value)
    {
      TAttribute Attr;
      IntPtr Value1 = IntPtr.Zero;
      short Ind = 0;
      IntPtr Indicator = IntPtr.Zero;
      float floatValue;
      byte[] floatBytes;
      
      Attr = ObjectType.AttributeByName(Name);
      switch (Attr.DataType)
      {
        case dtInteger:
        case dtFloat:
        case dtLargeint:
        {
          GetAttribute(Name, ref Value1, ref Ind, ref Indicator, true, true);
          AssertTrue(Value1 != IntPtr.Zero, "Assertion failure");
          switch (Attr.SubDataType)
          {
            case dtBFloat:
            {
              floatValue = ToSingleChecked((double)Value);
              floatBytes = BitConverter.GetBytes(floatValue);
              Marshal.Copy(floatBytes, 0, Value1, 4);
              break;
            }
            case dtBDouble:
            {
              Marshal.WriteInt64(Value1, BitConverter.DoubleToInt64Bits((double)Value));
              break;
            }
            default:
            {
              Check(OraCallUni.OCINumberFromInt(FOCIError, ref Value, 8, OCI_NUMBER_SIGNED, Value1));
              break;
            }
          }
          break;
        }
        default:
        {
          throw new EConvertError("Cannot convert type to OCINumber");
        }
      }
    }

    /// <summary>
    /// Both string forms delegate to the wide-string accessors, which choose ANSI or UTF-16
    /// handling from the attribute's data type.
    /// </summary>
    internal string GetAsString(string Name)
    {
      return this.get_AttrAsWideString(Name);
    }

    internal void SetAsString(string Name, [In] string Value)
    {
      this.set_AttrAsWideString(Name, Value);
    }

    /// <summary>
    /// A null attribute gives null Data. dtString text is read as ANSI and dtWideString text as
    /// UTF-16, then both are re-encoded with the system default code page; any other type also
    /// leaves Data null.
    /// </summary>
    internal AnsiString GetAsAnsiString(string Name)
    {
      AnsiString Result = default(AnsiString);
      IntPtr Value;
      TAttribute Attr;
      
      if (!this[Name])
      {
        Value = this.get_AttrAsOCIString(Name);
        Attr = ObjectType.AttributeByName(Name);
        switch (Attr.DataType)
        {
          case dtString:
          {
            Result.Data = StringToAnsiBytes(Marshal.PtrToStringAnsi(
              OraCallUni.OCIStringPtr(FOCIEnv, Value)));
            break;
          }
          case dtWideString:
          {
            Result.Data = StringToAnsiBytes(Marshal.PtrToStringUni(
              OraCallUni.OCIStringPtr(FOCIEnv, Value)));
            break;
          }
          default:
          {
            break;
          }
        }
      }
      else
        Result.Data = null;
      return Result;
    }

    /// <summary>
    /// dtString attributes get the bytes as ANSI text; dtWideString attributes get them decoded
    /// with the default code page and passed to set_AttrAsWideString; other types raise
    /// EConvertError.
    /// </summary>
    internal void SetAsAnsiString(string Name, [In] AnsiString Value)
    {
      TAttribute Attr;
      int Status;
      IntPtr Buf = IntPtr.Zero;
      short Ind = 0;
      IntPtr Attribute = IntPtr.Zero;
      IntPtr TempStr;

      Attr = ObjectType.AttributeByName(Name);
      switch (Attr.DataType)
      {
        case dtString:
        {
          GetAttribute(Name, ref Attribute, ref Ind, ref Buf, true, true);
          AssertTrue(Attribute != IntPtr.Zero, "Assertion failure");
          TempStr = Marshal.StringToHGlobalAnsi(AnsiBytesToString(Value.Data));
          // The string is resized to the byte count plus one (5 bytes resize to 6) before the text
          // is assigned. The status is held back so the unmanaged copy from StringToHGlobalAnsi is
          // freed before Check can raise.
          Status = OraCallUni.OCIStringResize(FOCIEnv, FOCIError, (uint)((Value.Data != null? Value.Data.Length : 0) + 1), Attribute);
          if (Status == OCI_SUCCESS)
            Status = OraCallUni.OCIStringAssignText(FOCIEnv, FOCIError, TempStr, (uint)(Value.Data != null? Value.Data.Length : 0), Attribute);
          MemUtils.FreeString(TempStr);
          Check(Status);
          break;
        }
        case dtWideString:
        {
          this.set_AttrAsWideString(Name, AnsiBytesToString(Value.Data));
          break;
        }
        default:
        {
          throw new EConvertError("Cannot convert type to OCIString");
        }
      }
    }

    /// <summary>
    /// A null attribute gives an empty string here, unlike the null Data of GetAsAnsiString; a type
    /// other than the two string types gives null.
    /// </summary>
    internal string GetAsWideString(string Name)
    {
      string Result = null;
      IntPtr Value;
      TAttribute Attr;
      
      if (!this[Name])
      {
        Value = this.get_AttrAsOCIString(Name);
        Attr = ObjectType.AttributeByName(Name);
        switch (Attr.DataType)
        {
          case dtString:
          {
            Result = Marshal.PtrToStringAnsi(OraCallUni.OCIStringPtr(FOCIEnv, Value));
            break;
          }
          case dtWideString:
          {
            Result = Marshal.PtrToStringUni(OraCallUni.OCIStringPtr(FOCIEnv, Value));
            break;
          }
          default:
          {
            break;
          }
        }
      }
      else
        Result = "";
      return Result;
    }

    /// <summary>
    /// dtString attributes are routed through the ANSI setter using the default code page;
    /// dtWideString attributes receive UTF-16 text directly.
    /// </summary>
    internal void SetAsWideString(string Name, [In] string Value)
    {
      TAttribute Attr;
      int Status;
      IntPtr Alloc = IntPtr.Zero;
      short Ind = 0;
      IntPtr Buf = IntPtr.Zero;
      IntPtr TempStr;
      AnsiString AnsiValue;
      
      Attr = ObjectType.AttributeByName(Name);
      switch (Attr.DataType)
      {
        case dtString:
        {
          AnsiValue = default(AnsiString);
          AnsiValue.Data = StringToAnsiBytes(Value);
          this.set_AttrAsAnsiString(Name, AnsiValue);
          break;
        }
        case dtWideString:
        {
          GetAttribute(Name, ref Alloc, ref Ind, ref Buf, true, true);
          AssertTrue(Alloc != IntPtr.Zero, "Assertion failure");
          TempStr = Marshal.StringToHGlobalUni(Value);
          // OCIStringAssignText is given a length in bytes, two per UTF-16 character, so "abc" is
          // passed as 6.
          Status = OraCallUni.OCIStringAssignText(FOCIEnv, FOCIError, TempStr, (uint)((Value != null? Value.Length : 0) << 1), Alloc);
          MemUtils.FreeString(TempStr);
          Check(Status);
          break;
        }
        default:
        {
          throw new EConvertError("Cannot convert type to OCIString");
        }
      }
    }

    /// <summary>
    /// Dotted names are resolved one level at a time: "A.B.C" becomes
    /// GetAsObject("A").GetComplexAttribute("B.C"), and so on until a plain name is reached.
    /// CheckAlloc runs before that name is looked up through GetChildObject so that the parent
    /// storage exists.
    /// </summary>
    internal TSharedObject GetComplexAttribute([In] string Name)
    {
      TSharedObject Result;
      int ind;

      ind = DelphiSystem.Pos(".", Name);
      if (ind > 0)
      {
        Result = GetAsObject(CopyString(Name, 1, ind - 1)).GetComplexAttribute(CopyString(Name, ind + 1, Name != null? Name.Length : 0));
      }
      else
      {
        CheckAlloc();
        Result = GetChildObject(ObjectType.AttributeByName(Name));
      }

      return Result;
    }

    /// <summary>
    /// The typed wrapper getters below all resolve through GetComplexAttribute and differ only in
    /// the class they accept; a wrapper of another class, or a null result for a plain attribute,
    /// raises EConvertError.
    /// </summary>
    internal TOraObject GetAsObject(string Name)
    {
      TOraObject Result;
      TSharedObject Obj;
      Obj = this.GetComplexAttribute(Name);
      if (Obj is TOraObject)
        Result = Obj as TOraObject;
      else
        throw new EConvertError("Cannot convert type to Object");
      return Result;
    }

    internal TOraArray GetAsArray(string Name)
    {
      TOraArray Result;
      TSharedObject Obj;
      Obj = this.GetComplexAttribute(Name);
      if (Obj is TOraArray)
        Result = Obj as TOraArray;
      else
        throw new EConvertError("Cannot convert type to Array");
      return Result;
    }

    internal TOraLob GetAsLob(String Name)
    {
      TOraLob Result;
      TSharedObject Obj;
      Obj = this.GetComplexAttribute(Name);
      if (Obj is TOraLob)
        Result = Obj as TOraLob;
      else
        throw new EConvertError("Cannot convert type to Lob");
      return Result;
    }

    internal TOraTimeStamp GetAsOraTimeStamp(string Name)
    {
      TOraTimeStamp Result;
      TSharedObject Obj;
      Obj = this.GetComplexAttribute(Name);
      if (Obj is TOraTimeStamp)
        Result = Obj as TOraTimeStamp;
      else
        throw new EConvertError("Cannot convert type to TimeStamp");
      return Result;
    }

    internal TOraInterval GetAsOraInterval(string Name)
    {
      TOraInterval Result;
      TSharedObject Obj;
      Obj = this.GetComplexAttribute(Name);
      if (Obj is TOraInterval)
        Result = Obj as TOraInterval;
      else
        throw new EConvertError("Cannot convert type to Interval");
      return Result;
    }

    /// <summary>
    /// Raises InvalidOperationException when the condition is false; it is an ordinary method, so
    /// these checks run in every build.
    /// </summary>
    private static void AssertTrue(bool Condition, string Message)
    {
      if (!Condition)
        throw new InvalidOperationException(Message);
    }

    /// <summary>
    /// Narrows a double to float and raises OverflowException for infinite or NaN results, which
    /// also covers a NaN input.
    /// </summary>
    private static float ToSingleChecked(double Value)
    {
      float Result = (float)Value;
      if (float.IsInfinity(Result) || float.IsNaN(Result))
        throw new OverflowException();
      return Result;
    }

    /// <summary>
    /// These helpers keep null as null and otherwise use the system default code page, which is how
    /// all AnsiString data in this class is encoded.
    /// </summary>
    private static byte[] StringToAnsiBytes(string Value)
    {
      if (Value == null)
        return null;
      return Encoding.Default.GetBytes(Value);
    }

    private static string AnsiBytesToString(byte[] Value)
    {
      if (Value == null)
        return null;
      return Encoding.Default.GetString(Value);
    }

    /// <summary>
    /// Works like a 1-based substring with clamping. For example, CopyString("ABC", 2, 5) clips
    /// Count to 2 and returns "BC"; an Index past the end or a Count of zero or less returns an
    /// empty string.
    /// </summary>
    private static string CopyString(string S, int Index, int Count)
    {
      int Len = S != null? S.Length : 0;
      if (Index < 1)
        Index = 1;
      if ((Index > Len) || (Count <= 0))
        return "";
      if (Count > Len - Index + 1)
        Count = Len - Index + 1;
      return S.Substring(Index - 1, Count);
    }

    /// <summary>
    /// Any status other than OCI_SUCCESS goes to OraCallUni.OraError together with the Unicode flag
    /// and the error handle.
    /// </summary>
    protected internal void Check(int Status)
    {
      if (Status != OCI_SUCCESS)
        OraCallUni.OraError(Status, FUnicodeEnv, FOCIError);
    }

    /// <summary>
    /// These guards raise through OraErrorUni when no type or no service context is set;
    /// AllocObject runs both before creating anything.
    /// </summary>
    protected internal virtual void CheckType()
    {
      if (FObjectType == null)
        OraErrorUni.RaiseError(OraConstsUni.SNoObjectType);
    }

    protected internal void CheckSession()
    {
      if (FSvcCtx == IntPtr.Zero)
        OraErrorUni.RaiseError(OraConstsUni.SNoOCISvcCtx);
    }

    /// <summary>
    /// If either pointer is missing and AutoCreate is on, AllocObject is tried first. The exception
    /// is raised only when the instance is still missing; a present instance with no indicator
    /// passes.
    /// </summary>
    protected internal void CheckAlloc(bool RaiseException = true)
    {
      if ((FInstance == IntPtr.Zero) || (FIndicator == IntPtr.Zero))
      {
        if (FAutoCreate)
          AllocObject();
        if (RaiseException && (FInstance == IntPtr.Zero))
          OraErrorUni.RaiseError(OraConstsUni.SObjectNotAllocated);
      }
    }

    protected internal void CheckNotCached()
    {
      if (FCached)
        OraErrorUni.RaiseError(OraConstsUni.SObjectIsCached);
    }

    /// <summary>
    /// Object types are created with their own type code and collection types as named collections,
    /// both for the session duration. The new pointer goes into the FInstance cell and
    /// FNativeInstance marks it for OCIObjectFree; the indicator is fetched by AllocObject, not
    /// here.
    /// </summary>
    protected internal void AllocNewObject()
    {
      ushort TypeCode;
      IntPtr NewInstance;

      if (FObjectType.DataType == dtObject)
        TypeCode = (ushort)FObjectType.FTypeCode;
      else
        TypeCode = OCI_TYPECODE_NAMEDCOLLECTION;
      NewInstance = IntPtr.Zero;
      Check(OraCallUni.OCIObjectNew(FOCIEnv, FOCIError, FSvcCtx, TypeCode, FObjectType.hType, IntPtr.Zero, OCI_DURATION_SESSION, 1, ref NewInstance));
      this.FInstance = NewInstance;
      FNativeInstance = true;
    }

    /// <summary>
    /// Frees each child wrapper from the front of the list, then the list itself, so later
    /// GetChildObject calls build fresh wrappers.
    /// </summary>
    protected internal void FreeObjects()
    {
      if (FObjects != null)
      {
        while (FObjects.Count > 0)
        {
          (FObjects.get_Items(0) as TSharedObject).Free();
          FObjects.Delete(0);
        }
        FObjects.Free();
        FObjects = null;
      }
    }

    /// <summary>
    /// Produces a field-buffer copy of one attribute. A buffer of Attr.Size bytes is allocated and
    /// returned in AttrBuf with NativeBuffer false; if any conversion throws, the buffer is freed
    /// and the exception rethrown.
    /// </summary>
    protected override void GetAttributeValue([In] string Name, ref IntPtr AttrBuf, ref bool IsBlank, ref bool NativeBuffer)
    {
      TAttribute Attr;
      int Len;
      IntPtr Value;
      IntPtr TempBuf;

      IsBlank = this[Name];
      Attr = ObjectType.AttributeByName(Name);
      // Null scalar attributes return with no buffer, but object, collection and LOB attributes
      // still get one because their wrapper handle is written even when the value is null.
      if (IsBlank && !(((Attr.DataType >= dtObject) && (Attr.DataType <= dtTable)) || ((Attr.DataType >= dtBlob) && (Attr.DataType <= dtCFile)) || (Attr.DataType == dtWideMemo)))
        return;

      AttrBuf = Marshal.AllocHGlobal(Attr.Size);
      NativeBuffer = false;
      try
      {
        switch (Attr.DataType)
        {
          case dtString:
          {
            Value = this.get_AttrAsOCIString(Name);
            Len = (int)OraCallUni.OCIStringSize(FOCIEnv, Value);
            TempBuf = OraCallUni.OCIStringPtr(FOCIEnv, Value);
            if (TempBuf != IntPtr.Zero)
            {
              // The copy is cut to Attr.Length bytes and followed by a zero terminator; when the
              // OCIString has no text pointer, only the terminator is written.
              if (Len > Attr.Length)
                Len = Attr.Length;
              MemUtils.CopyBuffer(TempBuf, AttrBuf, (uint)Len);
              Marshal.WriteByte(AttrBuf, Len, 0);
            }
            else
              Marshal.WriteByte(AttrBuf, 0);
            break;
          }
          case dtWideString:
          {
            Value = this.get_AttrAsOCIString(Name);
            Len = (int)OraCallUni.OCIStringSize(FOCIEnv, Value);
            TempBuf = OraCallUni.OCIStringPtr(FOCIEnv, Value);
            if (TempBuf != IntPtr.Zero)
            {
              // Wide text is capped at Attr.Length characters, or twice that in bytes; a length of
              // 10 allows 20 bytes and then a 2-byte terminator.
              if (Len > Attr.Length << 1)
                Len = Attr.Length << 1;
              MemUtils.CopyBuffer(TempBuf, AttrBuf, (uint)Len);
              Marshal.WriteInt16(AttrBuf, Len, 0);
            }
            else
              Marshal.WriteInt16(AttrBuf, 0);
            break;
          }
          case dtInteger:
          {
            Marshal.WriteInt32(AttrBuf, this.get_AttrAsInteger(Name));
            break;
          }
          case dtLargeint:
          {
            Marshal.WriteInt64(AttrBuf, this.get_AttrAsLargeInt(Name));
            break;
          }
          case dtFloat:
          {
            Marshal.WriteInt64(AttrBuf, BitConverter.DoubleToInt64Bits(this.get_AttrAsFloat(Name)));
            break;
          }
          case dtDateTime:
          {
            Marshal.WriteInt64(AttrBuf, BitConverter.DoubleToInt64Bits((double)this.get_AttrAsDateTime(Name)));
            break;
          }
          case dtObject:
          case dtReference:
          case dtArray:
          case dtTable:
          {
            // Complex attributes are passed as the GCHandle of their cached wrapper rather than as
            // data, so the wrapper must stay alive while the buffer is in use.
            Marshal.WriteIntPtr(AttrBuf, (IntPtr)this.get_AttrAsObject(Name).GCHandle);
            break;
          }
          case dtBlob:
          case dtMemo:
          case dtFile:
          case dtCFile:
          case dtWideMemo:
          {
            Marshal.WriteIntPtr(AttrBuf, (IntPtr)this.get_AttrAsLob(Name).GCHandle);
            break;
          }
          case dtTimeStamp:
          case dtTimeStampTZ:
          case dtTimeStampLTZ:
          {
            Marshal.WriteIntPtr(AttrBuf, (IntPtr)GetAsOraTimeStamp(Name).GCHandle);
            break;
          }
          case dtIntervalYM:
          case dtIntervalDS:
          {
            Marshal.WriteIntPtr(AttrBuf, (IntPtr)GetAsOraInterval(Name).GCHandle);
            break;
          }
          default:
          {
            AssertTrue(false, DAConsts.SUnknownDataType);
            break;
          }
        }
      }
      catch
      {
        Marshal.FreeHGlobal(AttrBuf);
        throw;
      }
    }

    /// <summary>
    /// Writes one attribute from a field buffer; a zero Source means null, and other values are
    /// decoded in the same layouts that GetAttributeValue writes.
    /// </summary>
    protected override void SetAttributeValue([In] string Name, IntPtr Source)
    {
      TAttribute Attr;
      TOraFile FileObj;
      AnsiString AnsiValue;
      
      Attr = ObjectType.AttributeByName(Name);
      if (Source == IntPtr.Zero)
      {
        switch (Attr.DataType)
        {
          case dtBlob:
          case dtMemo:
          case dtWideMemo:
          {
            // A LOB counts as null only if its wrapper holds no data, and a file only if both
            // directory and file name are empty, so content written through the wrapper survives a
            // null field buffer.
            this[Name] = (this.get_AttrAsLob(Name) as TBlob).Size == 0;
            break;
          }
          case dtFile:
          case dtCFile:
          {
            FileObj = this.get_AttrAsLob(Name) as TOraFile;
            this[Name] = string.IsNullOrEmpty(FileObj.FileDir) && string.IsNullOrEmpty(FileObj.FileName);
            break;
          }
          default:
          {
            this[Name] = true;
            break;
          }
        }
      }
      else
      {
        switch (Attr.DataType)
        {
          case dtString:
          {
            AnsiValue = default(AnsiString);
            AnsiValue.Data = StringToAnsiBytes(Marshal.PtrToStringAnsi(Source));
            this.set_AttrAsAnsiString(Name, AnsiValue);
            break;
          }
          case dtWideString:
          {
            this.set_AttrAsWideString(Name, Marshal.PtrToStringUni(Source));
            break;
          }
          case dtInteger:
          {
            this.set_AttrAsInteger(Name, Marshal.ReadInt32(Source));
            break;
          }
          case dtLargeint:
          {
            this.set_AttrAsLargeInt(Name, Marshal.ReadInt64(Source));
            break;
          }
          case dtFloat:
          {
            this.set_AttrAsFloat(Name, BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Source)));
            break;
          }
          case dtDateTime:
          {
            // The 8 bytes are read as a double count of milliseconds and turned into a TDateTime
            // through MSecsToTimeStamp and TimeStampToDateTime.
            this.set_AttrAsDateTime(Name, MemUtils.TimeStampToDateTime(SysUtils.MSecsToTimeStamp((long)BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Source)))));
            break;
          }
          case dtBlob:
          case dtMemo:
          case dtWideMemo:
          {
            // LOB contents travel through the wrapper object, so a non-null source needs no write
            // here.
            break;
          }
          case dtFile:
          case dtCFile:
          {
            this[Name] = (this.get_AttrAsLob(Name) as TBlob).Size == 0;
            break;
          }
          default:
          {
            OraErrorUni.RaiseError(DAConsts.SUnknownDataType);
            break;
          }
        }
      }
    }

    /// <summary>
    /// Any non-zero indicator counts as null. GetAttribute is called without AutoAlloc, so a
    /// collection element that does not exist also reports null, because its indicator comes back
    /// as -1.
    /// </summary>
    protected override bool GetAttrIsNull([In] string Name)
    {
      bool Result;
      IntPtr Value = IntPtr.Zero;
      short Ind = 0;
      IntPtr Indicator = IntPtr.Zero;
      
      GetAttribute(Name, ref Value, ref Ind, ref Indicator);
      Result = Ind != 0;
      return Result;
    }

    /// <summary>
    /// Setting null writes -1 into the attribute's indicator if the path reaches one. Clearing null
    /// uses AutoAlloc and MakeNotNull, which creates the path and zeroes each indicator on it.
    /// </summary>
    protected internal void SetAttrIsNull([In] string Name, bool Value)
    {
      IntPtr Value1 = default(IntPtr);
      short Ind = 0;
      IntPtr Indicator = IntPtr.Zero;
      
      if (Value)
      {
        GetAttribute(Name, ref Value1, ref Ind, ref Indicator);
        if (Indicator != IntPtr.Zero)
          Marshal.WriteInt16(Indicator, -1);
      }
      else
        GetAttribute(Name, ref Value1, ref Ind, ref Indicator, true, true);
    }

    /// <summary>
    /// Walks a path of dotted names and [n] indexes from this instance, returning the value address
    /// and indicator address of the last step together with its indicator value. AutoAlloc extends
    /// collections and creates child objects; MakeNotNull clears each indicator passed.
    /// </summary>
    protected internal void GetAttribute(string Name, ref IntPtr Value, ref short Ind, ref IntPtr Indicator, bool AutoAlloc = false, bool MakeNotNull = false)
    {
      TAttribute Attr;
      string Part;
      int DotPos, PosBracket, PosBracketEnd, Index, Size = 0, Exists = 0;
      IntPtr NullElem;
      IntPtr ObjInstance;
      TOraType CurrType;
      bool MakePath;
      bool WriteChildPath;
      TOraObject Child;
      IntPtr TempValue;
      
      // The path is upper-cased before lookup, so attribute names match whatever their case; the
      // walk starts at this instance, its indicator and its type.
      CheckAlloc();
      Name = MemUtils._UpperCase(Name);
      Value = FInstance;
      Indicator = FIndicator;
      CurrType = ObjectType;
      // With MakeNotNull the top-level indicator is cleared and the path is treated as present;
      // otherwise it is present only if this object is not null.
      if (MakeNotNull)
      {
        Marshal.WriteInt16(FIndicator, 0);
        MakePath = true;
      }
      else
        MakePath = !IsNull;
      do
      {
        Name = SysUtils.TrimLeft(Name);
        DotPos = DelphiSystem.Pos(".", Name);
        PosBracket = DelphiSystem.Pos("[", Name);
        // A segment that starts with '[' is a collection index: the digits between the brackets
        // are parsed with StrToInt, and an unclosed bracket raises "Invalid attribute name".
        if (PosBracket == 1)
        {
          PosBracketEnd = DelphiSystem.Pos("]", Name);
          if (PosBracketEnd > 0)
            Index = SysUtils.StrToInt(CopyString(Name, 2, PosBracketEnd - 2));
          else
          {
            OraErrorUni.RaiseError("Invalid attribute name");
            Index = -1;
          }
          // One '.' after ']' is skipped. For "[2].X", PosBracketEnd moves from 3 to 4, Index is
          // 2, and the rest of the name becomes "X".
          if ((PosBracketEnd + 1 <= (Name != null? Name.Length : 0)) && (Name[PosBracketEnd + 1 - 1] == '.'))
            PosBracketEnd = PosBracketEnd + 1;
          Part = "ELEMENT";
          Name = CopyString(Name, PosBracketEnd + 1, Name != null? Name.Length : 0);
          // A collection type describes its element through its first attribute, which gives the
          // element data type and object type.
          Attr = CurrType.get_Attributes(0);
          if (Attr == null)
            OraErrorUni.RaiseError("Invalid attribute name");
          if (AutoAlloc)
          {
            Check(OraCallUni.OCICollSize(FOCIEnv, FOCIError, Value, ref Size));
            // Missing elements are appended as null placeholders from Size up to Index inclusive.
            // For example, Size 1 and Index 3 appends three elements, giving a size of 4.
            if (Index >= Size)
            {
              for (int _Index = Size, _Max = Index; _Max - _Index >= 0; _Index++)
              {
                switch (Attr.DataType)
                {
                  case dtInteger:
                  case dtFloat:
                  case dtLargeint:
                  {
                    NullElem = OraObjectsUni.NullOCINumber;
                    break;
                  }
                  case dtWideString:
                  case dtString:
                  {
                    NullElem = OraObjectsUni.NullOCIString;
                    break;
                  }
                  case dtDateTime:
                  {
                    NullElem = OraObjectsUni.NullOCIDate;
                    break;
                  }
                  case dtObject:
                  {
                    NullElem = Marshal.AllocHGlobal((Attr.ObjectType as TOraType).DataSize);
                    break;
                  }
                  default:
                  {
                    NullElem = IntPtr.Zero;
                    AssertTrue(false, DAConsts.SUnknownDataType);
                    break;
                  }
                }
                Check(OraCallUni.OCICollAppend(FOCIEnv, FOCIError, NullElem, OraObjectsUni.NullIndStruct, Value));
                // Object placeholders are allocated per append at the element type's DataSize and
                // freed after it, while number, string and date placeholders are shared values
                // from OraObjectsUni.
                if (Attr.DataType == dtObject)
                  Marshal.FreeHGlobal(NullElem);
              }
            }
          }
          // A missing element ends the walk with Ind -1 and zero value and indicator pointers,
          // which callers read as null or as no storage.
          Check(OraCallUni.OCICollGetElem(FOCIEnv, FOCIError, Value, Index, ref Exists, ref Value, ref Indicator));
          if (Exists == 1)
          {
            if (MakeNotNull)
            {
              Ind = 0;
              Marshal.WriteInt16(Indicator, Ind);
            }
            else
              Ind = Marshal.ReadInt16(Indicator);
          }
          else
          {
            Ind = -1;
            Value = IntPtr.Zero;
            Indicator = IntPtr.Zero;
            break;
          }
          // The element type becomes the current type only when more of the path follows.
          if (!string.IsNullOrEmpty(Name))
            CurrType = Attr.ObjectType as TOraType;
        }
        else
        {
          // A dot before any bracket splits off one attribute name; otherwise the name is cut just
          // before the bracket, or taken whole when neither occurs.
          if ((DotPos > 0) && ((DotPos < PosBracket) || (PosBracket == 0)))
          {
            Part = CopyString(Name, 1, DotPos - 1);
            Name = CopyString(Name, DotPos + 1, Name != null? Name.Length : 0);
          }
          else
          {
            if (PosBracket > 0)
            {
              Part = CopyString(Name, 1, PosBracket - 1);
              Name = CopyString(Name, PosBracket, Name != null? Name.Length : 0);
            }
            else
            {
              Part = Name;
              Name = "";
            }
          }
          Attr = CurrType.FindAttribute(Part);
          if (Attr == null)
            OraErrorUni.RaiseError("Invalid attribute name");
          // Attribute offsets apply to both the value memory and the indicator structure, moving
          // both addresses to the named attribute.
          Value = (IntPtr)((int)Value + Attr.Offset);
          Indicator = (IntPtr)((int)Indicator + Attr.IndicatorOffset);
          // While the path is present, the attribute's own indicator decides whether the levels
          // below it are too. Once an absent level is passed without MakeNotNull, each later Ind
          // is -1.
          if (MakePath)
          {
            Ind = Marshal.ReadInt16(Indicator);
            WriteChildPath = Ind != 0;
            if (MakeNotNull && WriteChildPath)
            {
              Ind = 0;
              Marshal.WriteInt16(Indicator, Ind);
              MakePath = true;
            }
            else
              MakePath = !WriteChildPath;
          }
          else
          {
            Ind = -1;
            WriteChildPath = false;
          }
          if (Attr.ObjectType != null)
          {
            CurrType = Attr.ObjectType as TOraType;
            // Final object types are embedded inline, so Value already points at them; collections
            // and non-final types are stored as a pointer to a separate instance, which is read
            // here.
            if (((CurrType.DataType >= dtArray) && (CurrType.DataType <= dtTable)) || !CurrType.FFinal)
            {
              if (Value != IntPtr.Zero)
              {
                ObjInstance = Marshal.ReadIntPtr(Value);
                if (CurrType.DataType == dtObject)
                {
                  Child = null;
                  // A child object on a null path is created only with AutoAlloc: its wrapper is
                  // fetched or made, a native instance is allocated if it has none, and the
                  // pointer is stored into the parent's slot. Without AutoAlloc the child counts
                  // as absent.
                  if (WriteChildPath)
                  {
                    if (AutoAlloc)
                    {
                      Child = this.GetChildObject(Attr) as TOraObject;
                      if (Child.FInstance == IntPtr.Zero)
                        Child.AllocNewObject();
                      ObjInstance = Child.FInstance;
                      Marshal.WriteIntPtr(Value, ObjInstance);
                    }
                    else
                      ObjInstance = IntPtr.Zero;
                  }
                  if (ObjInstance != IntPtr.Zero)
                  {
                    // The child's indicator structure is fetched from OCI into the child wrapper's
                    // own cell when one exists, so the wrapper sees it too; otherwise a temporary
                    // cell is used and copied back into Indicator.
                    if (Child != null)
                      TempValue = Child.FIndicatorPtr;
                    else
                      TempValue = MemUtils.OrdinalToPtr(ref Indicator);
                    try
                    {
                      Check(OraCallUni.OCIObjectGetInd(FOCIEnv, FOCIError, ObjInstance, TempValue));
                    }
                    finally
                    {
                      if (Child != null)
                        Indicator = Marshal.ReadIntPtr(TempValue);
                      else
                        MemUtils.PtrToOrdinal(TempValue, ref Indicator);
                    }
                    if (MakeNotNull)
                      Marshal.WriteInt16(Indicator, 0);
                  }
                  else
                    Indicator = IntPtr.Zero;
                }
                Value = ObjInstance;
              }
            }
            // A zero value means no deeper storage exists, so the walk stops and the caller gets
            // the zero address.
            if (Value == IntPtr.Zero)
              break;
          }
        }
      }
      while ((DotPos != 0) || ((PosBracket != 0) && !string.IsNullOrEmpty(Name)));
    }

    /// <summary>
    /// Writes Value with indicator Ind at a named path. Runs of dotted names go to OCIObjectSetAttr
    /// as one name list, and [n] steps go through the collection calls, extending the collection as
    /// needed; Ind 0 also clears the indicator of the structure that was reached last.
    /// </summary>
    protected internal void SetAttribute(string Name, IntPtr Value, short Ind)
    {
      TAttribute[] AttrList = new TAttribute[31];
      string[] NameList = new string[31];
      TOraType[] TypeList = new TOraType[30];
      int NameCount;
      int DotPos, PosBracket, SaveBracket, Index, Len = 0, Exists = 0;
      IntPtr OCIAttrNames;
      IntPtr OCILengths;
      IntPtr TDO;
      IntPtr ObjValue;
      IntPtr OCIValue = IntPtr.Zero;
      IntPtr OCIInd;
      IntPtr ElemInd = IntPtr.Zero;
      IntPtr ElemValue = IntPtr.Zero;
      short NullStatus = 0;
      TObjectType CurrType;
      TAttribute Attr;
      int I, IndPos;
      bool MakePath;
      
      CheckAlloc();
      Name = MemUtils._UpperCase(Name);
      ObjValue = FInstance;
      OCIInd = FIndicator;
      TDO = ObjectType.TDO;
      CurrType = ObjectType;
      // Holds one 4-byte length per attribute name (31 of them), written at offset J << 2 next to
      // the name pointers.
      OCILengths = Marshal.AllocHGlobal(124);
      try
      {
        do
        {
          Name = SysUtils.TrimLeft(Name);
          PosBracket = DelphiSystem.Pos("[", Name);
          if (PosBracket == 1)
          {
            SaveBracket = DelphiSystem.Pos("]", Name);
            if (SaveBracket > 0)
              Index = SysUtils.StrToInt(CopyString(Name, 2, SaveBracket - 2));
            else
            {
              OraErrorUni.RaiseError("Invalid attribute name");
              Index = -1;
            }
            if ((SaveBracket + 1 <= (Name != null? Name.Length : 0)) && (Name[SaveBracket + 1 - 1] == '.'))
              SaveBracket = SaveBracket + 1;
            Name = CopyString(Name, SaveBracket + 1, Name != null? Name.Length : 0);
            Attr = (CurrType as TOraType).get_Attributes(0);
            if (Attr == null)
              OraErrorUni.RaiseError("Invalid attribute name");
            Check(OraCallUni.OCICollSize(FOCIEnv, FOCIError, ObjValue, ref Len));
            // Collections are extended with null placeholders up to Index inclusive, in the same
            // way as in GetAttribute.
            if (Index >= Len)
            {
              for (int _I = Len, _Max = Index; _Max - _I >= 0; _I++)
              {
                switch (Attr.DataType)
                {
                  case dtInteger:
                  case dtFloat:
                  case dtLargeint:
                  {
                    ElemValue = OraObjectsUni.NullOCINumber;
                    break;
                  }
                  case dtWideString:
                  case dtString:
                  {
                    ElemValue = OraObjectsUni.NullOCIString;
                    break;
                  }
                  case dtDateTime:
                  {
                    ElemValue = OraObjectsUni.NullOCIDate;
                    break;
                  }
                  case dtObject:
                  {
                    ElemValue = Marshal.AllocHGlobal((Attr.ObjectType as TOraType).DataSize);
                    break;
                  }
                  default:
                  {
                    ElemValue = IntPtr.Zero;
                    AssertTrue(false, DAConsts.SUnknownDataType);
                    break;
                  }
                }
                Check(OraCallUni.OCICollAppend(FOCIEnv, FOCIError, ElemValue, OraObjectsUni.NullIndStruct, ObjValue));
                if (Attr.DataType == dtObject)
                  Marshal.FreeHGlobal(ElemValue);
              }
            }
            // When the index ends the path, the element itself is assigned. With no Value given,
            // the element's current content pointer is read and written back with the new
            // indicator.
            if (string.IsNullOrEmpty(Name))
            {
              if (Value == IntPtr.Zero)
              {
                Check(OraCallUni.OCICollGetElem(FOCIEnv, FOCIError, ObjValue, Index, ref Exists, ref Value, ref ElemInd));
                Value = Marshal.ReadIntPtr(Value);
              }
              ElemInd = Marshal.AllocHGlobal(2);
              Marshal.WriteInt16(ElemInd, Ind);
              try
              {
                Check(OraCallUni.OCICollAssignElem(FOCIEnv, FOCIError, Index, Value, ElemInd, ObjValue));
              }
              finally
              {
                Marshal.FreeHGlobal(ElemInd);
              }
            }
            else
            {
              // Otherwise the walk moves into the element: its address and indicator become the
              // current object and indicator, and the element type and its TDO are used for the
              // rest of the path.
              if (Ind == 0)
                Marshal.WriteInt16(OCIInd, 0);
              Check(OraCallUni.OCICollGetElem(FOCIEnv, FOCIError, ObjValue, Index, ref Exists, ref ObjValue, ref OCIInd));
              CurrType = (CurrType as TOraType).get_Attributes(0).ObjectType;
              TDO = (CurrType as TOraType).TDO;
            }
          }
          else
          {
            // Collects attribute names up to the next bracket into NameList, with each attribute
            // in AttrList and, at the same index, the type reached after it in TypeList.
            I = 0;
            do
            {
              DotPos = DelphiSystem.Pos(".", Name);
              if ((DotPos > 0) && ((DotPos < PosBracket) || (PosBracket == 0)))
              {
                NameList[I] = CopyString(Name, 1, DotPos - 1);
                Name = CopyString(Name, DotPos + 1, Name != null? Name.Length : 0);
              }
              else
              {
                if (PosBracket > 0)
                {
                  NameList[I] = CopyString(Name, 1, PosBracket - 1);
                  Name = CopyString(Name, PosBracket, Name != null? Name.Length : 0);
                }
                else
                  NameList[I] = Name;
              }
              Attr = (CurrType as TOraType).FindAttribute(NameList[I]);
              AttrList[I] = Attr;
              if (Attr == null)
                OraErrorUni.RaiseError("Invalid attribute name");
              if (!string.IsNullOrEmpty(Name))
                CurrType = Attr.ObjectType;
              TypeList[I + 1 - 1] = CurrType as TOraType;
              I = I + 1;
            }
            while ((DotPos != 0) && ((DotPos <= PosBracket) || (PosBracket == 0)));
            NameCount = I;
            // Each name is converted to an OCI string in the environment's encoding; the finally
            // block below frees every one of them and the pointer array.
            OCIAttrNames = Marshal.AllocHGlobal(31 * IntPtr.Size);
            for (int J = 0, _Max = NameCount - 1; J <= _Max; J++)
            {
              Marshal.WriteIntPtr(OCIAttrNames, J * IntPtr.Size, OraCallUni.StringToHGlobalOCI(NameList[J], ref Len, FUnicodeEnv));
              Marshal.WriteInt32(OCILengths, J << 2, Len);
            }
            try
            {
              // If the path continues into a collection, OCIObjectSetAttr is first called on the
              // names with a zero value, then OCIObjectGetAttr reads back the collection's address
              // and TDO so the next bracket step can index it.
              if (PosBracket > 0)
              {
                Check(OraCallUni.OCIObjectSetAttr(FOCIEnv, FOCIError, ObjValue, OCIInd, TDO, OCIAttrNames, OCILengths, (uint)NameCount, IntPtr.Zero, 0, 0, IntPtr.Zero, IntPtr.Zero));
                {
                  IntPtr TempValue;
                  IntPtr TempTDO;
                  
                  TempValue = MemUtils.OrdinalToPtr(ref ObjValue);
                  TempTDO = MemUtils.OrdinalToPtr(ref TDO);
                  try
                  {
                    Check(OraCallUni.OCIObjectGetAttr(FOCIEnv, FOCIError, ObjValue, OCIInd, TDO, OCIAttrNames, OCILengths, (uint)NameCount, IntPtr.Zero, 0, IntPtr.Zero, IntPtr.Zero, TempValue, TempTDO));
                  }
                  finally
                  {
                    MemUtils.PtrToOrdinal(TempValue, ref ObjValue);
                    MemUtils.PtrToOrdinal(TempTDO, ref TDO);
                  }
                }
                ObjValue = Marshal.ReadIntPtr(ObjValue);
              }
              else
              {
                IndPos = 0;
                // When a non-null value goes more than one level deep, each non-final intermediate
                // object is set, read back and used as the new base. For names A, B, C with A
                // non-final, the base moves to A's instance and the final call sets "B", "C" with
                // a count of 2.
                if ((NameCount > 1) && (Ind == 0))
                {
                  for (int J = 1, _Max = NameCount - 1; J <= _Max; J++)
                  {
                    MakePath = !TypeList[J - 1].FFinal && (Marshal.ReadInt16((IntPtr)((int)OCIInd + AttrList[J - 1].IndicatorOffset)) == -1);
                    Check(OraCallUni.OCIObjectSetAttr(FOCIEnv, FOCIError, ObjValue, OCIInd, TDO, (IntPtr)((int)OCIAttrNames + IndPos * IntPtr.Size), (IntPtr)((int)OCILengths + (IndPos << 2)), (uint)(J - IndPos), IntPtr.Zero, 0, 0, IntPtr.Zero, IntPtr.Zero));
                    if (!(TypeList[J - 1].FFinal))
                    {
                      IntPtr TempValue3;
                      IntPtr TempValue2;
                      IntPtr TempValue;
                      
                      TempValue = MemUtils.OrdinalToPtr(ref OCIValue);
                      TempValue2 = MemUtils.OrdinalToPtr(ref NullStatus);
                      TempValue3 = MemUtils.OrdinalToPtr(ref ElemValue);
                      try
                      {
                        Check(OraCallUni.OCIObjectGetAttr(FOCIEnv, FOCIError, ObjValue, OCIInd, TDO, (IntPtr)((int)OCIAttrNames + IndPos * IntPtr.Size), (IntPtr)((int)OCILengths + (IndPos << 2)), (uint)(J - IndPos), IntPtr.Zero, 0, TempValue2, TempValue, TempValue3, IntPtr.Zero));
                      }
                      finally
                      {
                        MemUtils.PtrToOrdinal(TempValue3, ref ElemValue);
                        MemUtils.PtrToOrdinal(TempValue2, ref NullStatus);
                        MemUtils.PtrToOrdinal(TempValue, ref OCIValue);
                      }
                      // A null or newly reached child gets its whole indicator structure filled
                      // with 0xFF bytes, which makes each 16-bit indicator -1, and then only its
                      // leading indicator is cleared to 0.
                      if ((NullStatus == -1) || MakePath)
                      {
                        MemUtils.FillChar(OCIValue, TypeList[J - 1].IndicatorSize, 255);
                        Marshal.WriteInt16(OCIValue, 0);
                      }
                      ObjValue = ElemValue;
                      OCIInd = OCIValue;
                      TDO = TypeList[J - 1].TDO;
                      IndPos = J;
                    }
                  }
                }
                // Sets the value and indicator through the names that remain after the last base
                // change, starting at IndPos.
                Check(OraCallUni.OCIObjectSetAttr(FOCIEnv, FOCIError, ObjValue, OCIInd, TDO, (IntPtr)((int)OCIAttrNames + IndPos * IntPtr.Size), (IntPtr)((int)OCILengths + (IndPos << 2)), (uint)(NameCount - IndPos), IntPtr.Zero, 0, Ind, IntPtr.Zero, Value));
              }
            }
            finally
            {
              for (int J = 0, _Max = NameCount - 1; J <= _Max; J++)
                OraCallUni.FreeStringOCI(Marshal.ReadIntPtr((IntPtr)((int)OCIAttrNames + J * IntPtr.Size)), FUnicodeEnv);
              Marshal.FreeHGlobal(OCIAttrNames);
            }
          }
        }
        while ((PosBracket != 0) && !string.IsNullOrEmpty(Name));
      }
      finally
      {
        Marshal.FreeHGlobal(OCILengths);
      }
      // A non-null write also marks as present the structure that was reached last.
      if (Ind == 0)
        Marshal.WriteInt16(OCIInd, 0);
    }

    /// <summary>
    /// Opaque types have no indicator structure, so only the instance pointer is checked. For other
    /// types, owned children and existing instances are allocated first, and a missing indicator
    /// counts as null.
    /// </summary>
    protected internal virtual bool GetIsNull()
    {
      bool Result;
      
      if ((ObjectType != null) && (ObjectType.FTypeCode == OCI_TYPECODE_OPAQUE))
      {
        Result = (FInstance == IntPtr.Zero);
      }
      else
      {
        if ((FOwner != null) || (FInstance != IntPtr.Zero))
          CheckAlloc();
        if (FIndicator != IntPtr.Zero)
        {
          short Ind = Marshal.ReadInt16(FIndicator);
          Result = Ind != 0;
        }
        else
          Result = true;
      }
      return Result;
    }

    /// <summary>
    /// CheckAlloc runs first, so this creates the instance when AutoCreate is on; -1 marks the
    /// object null and 0 marks it present.
    /// </summary>
    protected internal virtual void SetIsNull(bool Value)
    {
      CheckAlloc();
      if (Value)
        Marshal.WriteInt16(FIndicator, -1);
      else
        Marshal.WriteInt16(FIndicator, 0);
    }

    /// <summary>
    /// Virtual, so that subclasses can expose a different indicator cell through IndicatorPtr.
    /// </summary>
    protected internal virtual IntPtr GetIndicatorPtr()
    {
      return FIndicatorPtr;
    }

    /// <summary>
    /// Returns the cached wrapper for a complex attribute, or builds and caches one at slot
    /// AttributeNo - 1. Object-like wrappers get this object as owner and the same service context;
    /// scalar attributes return null.
    /// </summary>
    protected internal TSharedObject GetChildObject(TAttribute Attr)
    {
      TSharedObject Result;
      
      IntPtr Value = IntPtr.Zero;
      short Ind = 0;
      IntPtr Indicator = IntPtr.Zero;
      int I;
      
      I = Attr.AttributeNo;
      switch (Attr.DataType)
      {
        case dtObject:
        case dtReference:
        case dtArray:
        case dtTable:
        {
          if ((FObjects != null) && (I <= FObjects.Count))
            Result = FObjects.get_Items(I - 1) as TSharedObject;
          else
            Result = null;
          if (Result != null)
            return Result;
          if (FObjects == null)
            FObjects = new TList();
          switch (Attr.DataType)
          {
            case dtObject:
            {
              Result = new TOraObject(Attr.ObjectType as TOraType);
              break;
            }
            case dtReference:
            {
              // A reference wrapper takes the OCIRef pointer from the attribute slot, or zero when
              // the slot is unreachable, and pins the referenced object at once when the ref is
              // not null.
              Result = new TOraRef(Attr.ObjectType as TOraType);
              GetAttribute(Attr.Name, ref Value, ref Ind, ref Indicator);
              if (Value == IntPtr.Zero)
                (Result as TOraRef).OCIRef = IntPtr.Zero;
              else
                (Result as TOraRef).OCIRef = Marshal.ReadIntPtr(Value);
              if (!((Result as TOraRef).IsNull))
                (Result as TOraRef).Pin();
              break;
            }
            case dtArray:
            {
              Result = new TOraArray(Attr.ObjectType as TOraType);
              break;
            }
            case dtTable:
            {
              Result = new TOraNestTable(Attr.ObjectType as TOraType);
              break;
            }
            default:
            {
              throw new EConvertError("Cannot convert type to Object");
            }
          }
          (Result as TOraObject).FOwner = this;
          (Result as TOraObject).OCISvcCtx = FSvcCtx;
          if (I > FObjects.Count)
            FObjects.Count = I + 1;
          FObjects.set_Items(I - 1, Result);
          break;
        }
        case dtBlob:
        case dtMemo:
        case dtWideMemo:
        {
          if ((FObjects != null) && (I <= FObjects.Count))
            Result = FObjects.get_Items(I - 1) as TSharedObject;
          else
            Result = null;
          if (Result != null)
            return Result;
          if (FObjects == null)
            FObjects = new TList();
          Result = new TOraLob(FSvcCtx);
          // The locator pointer is read from the attribute slot; LOB contents are read into the
          // wrapper only when the indicator says the attribute is present.
          if (Attr.DataType == dtWideMemo)
            ((Result as TOraLob) as TBlob).IsUnicode = true;
          GetAttribute(Attr.Name, ref Value, ref Ind, ref Indicator);
          (Result as TOraLob).OCILobLocator = Marshal.ReadIntPtr(Value);
          if (Ind == 0)
            (Result as TOraLob).ReadLob();
          if (I > FObjects.Count)
            FObjects.Count = I + 1;
          FObjects.set_Items(I - 1, Result);
          break;
        }
        case dtFile:
        case dtCFile:
        {
          if ((FObjects != null) && (I <= FObjects.Count))
            Result = FObjects.get_Items(I - 1) as TSharedObject;
          else
            Result = null;
          if (Result != null)
            return Result;
          if (FObjects == null)
            FObjects = new TList();
          Result = new TOraFile(FSvcCtx);
          GetAttribute(Attr.Name, ref Value, ref Ind, ref Indicator);
          (Result as TOraFile).OCILobLocator = Marshal.ReadIntPtr(Value);
          // A present file is opened just long enough to read its contents into the wrapper, then
          // closed.
          if (Ind == 0)
          {
            (Result as TOraFile).Open();
            (Result as TOraFile).ReadLob();
            (Result as TOraFile).Close();
          }
          if (I > FObjects.Count)
            FObjects.Count = I + 1;
          FObjects.set_Items(I - 1, Result);
          break;
        }
        case dtTimeStamp:
        case dtTimeStampTZ:
        case dtTimeStampLTZ:
        {
          if ((FObjects != null) && (I <= FObjects.Count))
            Result = FObjects.get_Items(I - 1) as TSharedObject;
          else
            Result = null;
          if (Result != null)
            return Result;
          if (FObjects == null)
            FObjects = new TList();
          // Timestamp and interval wrappers hold the descriptor pointer from the slot and copy its
          // null state from the indicator.
          Result = new TOraTimeStamp(Attr.DataType);
          GetAttribute(Attr.Name, ref Value, ref Ind, ref Indicator);
          (Result as TOraTimeStamp).OCIDateTime = Marshal.ReadIntPtr(Value);
          (Result as TOraTimeStamp).IsNull = Ind != 0;
          if (I > FObjects.Count)
            FObjects.Count = I + 1;
          FObjects.set_Items(I - 1, Result);
          break;
        }
        case dtIntervalYM:
        case dtIntervalDS:
        {
          if ((FObjects != null) && (I <= FObjects.Count))
            Result = FObjects.get_Items(I - 1) as TSharedObject;
          else
            Result = null;
          if (Result != null)
            return Result;
          if (FObjects == null)
            FObjects = new TList();
          Result = new TOraInterval(Attr.DataType);
          GetAttribute(Attr.Name, ref Value, ref Ind, ref Indicator);
          (Result as TOraInterval).OCIInterval = Marshal.ReadIntPtr(Value);
          (Result as TOraInterval).IsNull = Ind != 0;
          if (I > FObjects.Count)
            FObjects.Count = I + 1;
          FObjects.set_Items(I - 1, Result);
          break;
        }
        default:
        {
          Result = null;
          break;
        }
      }
      return Result;
    }

    /// <summary>
    /// Called by a child's AllocObject: the child is found in FObjects, and its instance and
    /// indicator addresses come from the attribute at the same position, taken with AutoAlloc. The
    /// Instance setter frees the child's previous object before storing the new pointer.
    /// </summary>
    protected internal virtual void ChildAlloc(TOraObject Child)
    {
      IntPtr Value = IntPtr.Zero;
      IntPtr Indicator = IntPtr.Zero;
      short Ind = 0;

      for (int _I = 0, _Max = FObjects.Count - 1; _Max - _I >= 0; _I++)
      {
        if (object.Equals(Child, FObjects.get_Items(_I)))
        {
          GetAttribute(ObjectType.get_Attributes(_I).Name, ref Value, ref Ind, ref Indicator, true);
          Child.Instance = Value;
          Child.Indicator = Indicator;
        }
      }
    }

    /// <summary>
    /// Ensures an instance exists, then asks OCI for its object reference; the result is written
    /// through a temporary cell from MemUtils and copied back in the finally block.
    /// </summary>
    protected internal virtual IntPtr GetOCIRef()
    {
      IntPtr Result = IntPtr.Zero;
      CheckAlloc();
      IntPtr RefFInstance_2 = MemUtils.OrdinalToPtr(ref Result);
      try
      {
        Check(OraCallUni.OCIObjectGetObjectRef(FOCIEnv, FOCIError, FInstance, RefFInstance_2));
      }
      finally
      {
        MemUtils.PtrToOrdinal(RefFInstance_2, ref Result);
      }
      return Result;
    }

    /// <summary>
    /// These properties give the instance and indicator pointers as plain values; unlike the public
    /// Instance setter, setting them frees nothing.
    /// </summary>
    protected internal IntPtr FInstance
    {
      get {
        return this.GetFInstance(); }
      set {
        this.SetFInstance(value); }
    }

    protected internal IntPtr FIndicator
    {
      get {
        return this.GetFIndicator(); }
      set {
        this.SetFIndicator(value); }
    }

    /// <summary>
    /// The cells are allocated and zeroed before SetObjectType runs, because SetObjectType calls
    /// FreeObject, which reads and clears them. AutoCreate defaults to on.
    /// </summary>
    public TOraObject(TOraType ObjectType = null)
    {
      FOCIError = OraCallUni.hOCIError;
      FInstancePtr = Marshal.AllocHGlobal(IntPtr.Size);
      Marshal.WriteIntPtr(FInstancePtr, IntPtr.Zero);
      FIndicatorPtr = Marshal.AllocHGlobal(IntPtr.Size);
      Marshal.WriteIntPtr(FIndicatorPtr, IntPtr.Zero);
      SetObjectType(ObjectType);
      FAutoCreate = true;
    }

    /// <summary>
    /// Disposed_ guards against a second call freeing the cells again. The type is released, the
    /// instance and child wrappers are freed, and then the cells are freed.
    /// </summary>
    public override void Destroy()
    {
      if (!Disposed_)
      {
        if (FObjectType != null)
          (FObjectType as TSharedObject).Release();
        FreeObject();
        FreeObjects();
        Marshal.FreeHGlobal(FInstancePtr);
        Marshal.FreeHGlobal(FIndicatorPtr);
        base.Destroy();
        Disposed_ = true;
      }
    }

    /// <summary>
    /// A standalone object creates a native instance if it has none, fetches the indicator
    /// structure when missing, and marks a newly created object type null. An owned child takes its
    /// storage from the parent instead.
    /// </summary>
    public virtual void AllocObject()
    {
      CheckType();
      CheckSession();
      if (FOwner == null)
      {
        bool NewAlloc;
        if (FInstance == IntPtr.Zero)
        {
          AllocNewObject();
          NewAlloc = true;
        }
        else
          NewAlloc = false;
        if ((FIndicator == IntPtr.Zero) && (FInstance != IntPtr.Zero))
          Check(OraCallUni.OCIObjectGetInd(FOCIEnv, FOCIError, FInstance, FIndicatorPtr));
        // New object instances start out null; collection instances are left as OCI creates them.
        if ((FObjectType.DataType == dtObject) && NewAlloc)
          Marshal.WriteInt16(FIndicator, -1);
      }
      else
        FOwner.ChildAlloc(this);
    }

    /// <summary>
    /// These overloads set the service context first, so the environment and Unicode flag are
    /// updated before allocation.
    /// </summary>
    public void AllocObject(IntPtr SvcCtx)
    {
      this.OCISvcCtx = SvcCtx;
      this.AllocObject();
    }

    /// <summary>
    /// A non-empty type name builds a new TOraType on the current context, and Release is called on
    /// it once it has been set; Destroy releases the type again when this object goes away.
    /// </summary>
    public virtual void AllocObject(string TypeName)
    {
      CheckSession();
      if (!string.IsNullOrEmpty(TypeName))
      {
        SetObjectType(new TOraType(FSvcCtx, TypeName));
        (ObjectType as TSharedObject).Release();
      }
      AllocObject();
    }

    public virtual void AllocObject(IntPtr SvcCtx, string TypeName)
    {
      this.OCISvcCtx = SvcCtx;
      this.AllocObject(TypeName);
    }

    /// <summary>
    /// OCIObjectFree runs only for instances created here that are not cached and whose type is
    /// still valid; in every case the instance and indicator cells are cleared. FreeChild also
    /// frees the child wrappers.
    /// </summary>
    public virtual void FreeObject(bool FreeChild = true)
    {
      if (FNativeInstance && FInstance != IntPtr.Zero)
      {
        if (!FCached && FObjectType.Valid)
          OraCallUni.OCIObjectFree(FOCIEnv, FOCIError, FInstance, OCI_OBJECTFREE_FORCE);
        FInstance = IntPtr.Zero;
        FIndicator = IntPtr.Zero;
        FNativeInstance = false;
      }
      else
      {
        FInstance = IntPtr.Zero;
        FIndicator = IntPtr.Zero;
      }
      if (FreeChild)
        FreeObjects();
    }

    /// <summary>
    /// Clearing the type goes through SetObjectType, which frees the instance and child wrappers.
    /// </summary>
    public override void Disconnect()
    {
      ObjectType = null;
    }

    /// <summary>
    ///  Binds TOraObject instance to OCISvcCtx and allocates the internal memory structure to hold the instance of the object.
    /// </summary>
    /// <param name="SvcCtx">Session service context handle in which to allocate the instance.</param>
    /// <param name="TypeName">The name of the type in the database or a standard Oracle data type, such as CHAR or NUMBER.</param>
    public void CreateObject(IntPtr SvcCtx, string TypeName)
    {
      AllocObject(SvcCtx, TypeName);
    }

    /// <summary>
    ///  Marks instance as cached.
    /// </summary>
    public void CacheObject()
    {
      // From here on, CheckNotCached rejects the server-cache calls below, and FreeObject no
      // longer calls OCIObjectFree for this instance.
      FCached = true;
    }

    /// <summary>
    ///  Pins the object loading it into the memory and choosing appropriate method of retrieving it.
    /// </summary>
    public virtual void Pin()
    {
      CheckAlloc();
      CheckNotCached();
      // OCIObjectPin writes the pinned instance pointer straight into FInstancePtr; the indicator
      // structure is fetched afterwards only if none is held yet.
      Check(OraCallUni.OCIObjectPin(FOCIEnv, FOCIError, GetOCIRef(), IntPtr.Zero, OCI_PIN_ANY,
        OCI_DURATION_SESSION, OCI_LOCK_NONE, FInstancePtr));
      if (FIndicator == IntPtr.Zero)
        Check(OraCallUni.OCIObjectGetInd(FOCIEnv, FOCIError, FInstance, FIndicatorPtr));
    }

    /// <summary>
    ///  Unpins an object, which is already pinned by the <b>Pin</b> method.
    /// </summary>
    public virtual void Unpin()
    {
      // Each server-cache call below first makes sure an instance exists, creating one when
      // AutoCreate is on, and refuses cached objects.
      CheckAlloc();
      CheckNotCached();
      Check(OraCallUni.OCIObjectUnpin(FOCIEnv, FOCIError, FInstance));
    }

    /// <summary>
    ///  Locks the object on the server.
    /// </summary>
    public void Lock()
    {
      CheckAlloc();
      CheckNotCached();
      Check(OraCallUni.OCIObjectLock(FOCIEnv, FOCIError, FInstance));
    }

    /// <summary>
    ///  Flushes the local modifications of the object, pinned in the memory, to the persistent storage.
    /// </summary>
    public void Flush()
    {
      CheckAlloc();
      CheckNotCached();
      Check(OraCallUni.OCIObjectFlush(FOCIEnv, FOCIError, FInstance));
    }

    /// <summary>
    ///  Refreshes the object in the memory with its actual state from the persistent storage.
    /// </summary>
    public void Refresh()
    {
      CheckAlloc();
      CheckNotCached();
      Check(OraCallUni.OCIObjectRefresh(FOCIEnv, FOCIError, FInstance));
    }

    /// <summary>
    ///  Marks the object for removal.
    /// </summary>
    public void MarkDelete()
    {
      CheckAlloc();
      CheckNotCached();
      Check(OraCallUni.OCIObjectMarkDelete(FOCIEnv, FOCIError, FInstance));
    }

    /// <summary>
    ///  Marks a persistent object, already in the workspace, as updated.
    /// </summary>
    public void MarkUpdate()
    {
      CheckAlloc();
      CheckNotCached();
      Check(OraCallUni.OCIObjectMarkUpdate(FOCIEnv, FOCIError, FInstance));
    }

    /// <summary>
    ///  Unmarks the marked for deletion or updated persistent object, already in the workspace.
    /// </summary>
    public void Unmark()
    {
      CheckAlloc();
      CheckNotCached();
      Check(OraCallUni.OCIObjectUnmark(FOCIEnv, FOCIError, FInstance));
    }

    /// <summary>
    /// Runs only when the OCI version is at least 8100, the environment is not Unicode and child
    /// wrappers exist. Nested objects recurse, and each LOB wrapper becomes a temporary BLOB or
    /// CLOB, has its data written, and has its locator stored back as a non-null attribute.
    /// </summary>
    public void WriteLobs()
    {
      if ((OraCallUni.OCIVersion >= 8100) && !FUnicodeEnv && (FObjects != null))
      {
        object LobObj;
        TAttribute Attr;
        
        for (int I = 0, _Max = FObjects.Count - 1; _Max - I >= 0; I++)
        {
          LobObj = FObjects.get_Items(I);
          if (LobObj != null)
          {
            if (((FObjectType.DataType >= dtArray) && (FObjectType.DataType <= dtTable)))
              Attr = FObjectType.get_Attributes(0);
            else
              Attr = FObjectType.get_Attributes(I);
            switch (Attr.DataType)
            {
              case dtObject:
              {
                (LobObj as TOraObject).WriteLobs();
                break;
              }
              case dtBlob:
              case dtMemo:
              case dtWideMemo:
              {
                if (Attr.DataType == dtBlob)
                  (LobObj as TOraLob).CreateTemporary(TLobType.ltBlob);
                else
                  (LobObj as TOraLob).CreateTemporary(TLobType.ltClob);
                (LobObj as TOraLob).WriteLob();
                this.SetAttribute(Attr.Name, (LobObj as TOraLob).OCILobLocator, 0);
                break;
              }
              default:
              {
                break;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Rebinds to other instance memory without rebuilding children: FreeObject(false) keeps the
    /// wrappers, which are then pointed at the matching attributes of the new instance. Nothing
    /// happens when the instance pointer is unchanged.
    /// </summary>
    public void ResetInstance(IntPtr NewInstance, IntPtr NewIndicator)
    {
      IntPtr Value = IntPtr.Zero;
      short Ind = 0;
      IntPtr Indicator = IntPtr.Zero;
      TAttribute Attr;
      
      if (NewInstance != Instance)
      {
        // Frees the current instance only if it was created here and is not cached, and leaves the
        // child wrappers in place so they can be repointed.
        FreeObject(false);
        FInstance = NewInstance;
        FIndicator = NewIndicator;
        if (FObjects != null)
        {
          for (int I = 0, _Max = FObjects.Count - 1; _Max - I >= 0; I++)
          {
            if (FObjects.get_Items(I) != null)
            {
              if ((FObjectType.DataType >= dtArray) && (FObjectType.DataType <= dtTable))
                Attr = FObjectType.get_Attributes(0);
              else
                Attr = FObjectType.get_Attributes(I);
              GetAttribute(Attr.Name, ref Value, ref Ind, ref Indicator);
              // Nested objects are rebound recursively with their new address and indicator, and
              // LOB wrappers get the new locator address; other wrappers are left as they are.
              switch (Attr.DataType)
              {
                case dtObject:
                {
                  (FObjects.get_Items(I) as TOraObject).ResetInstance(Value, Indicator);
                  break;
                }
                case dtBlob:
                case dtMemo:
                case dtWideMemo:
                {
                  (FObjects.get_Items(I) as TOraLob).OCILobLocator = Value;
                  break;
                }
                default:
                {
                  break;
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    ///  Determines whether an instance of the object exists.
    /// </summary>
    /// <returns> True if the instance exists; otherwise False. </returns>
    ///  <remarks>
    ///  <para>
    ///  It uses the <b>OCIObjectExists</b> to check the object instance.
    ///  </para>
    ///  </remarks>
    public bool Exists()
    {
      CheckAlloc();
      CheckNotCached();
      bool Result;
      int TempInt = 0;
      // OCI reports the answer as an integer, and only 1 counts as true.
      Check(OraCallUni.OCIObjectExists(FOCIEnv, FOCIError, FInstance, ref TempInt));
      Result = TempInt == 1;
      return Result;
    }

    /// <summary>
    ///  Determines whether the instance of the object in the object cache is locked.
    /// </summary>
    /// <returns> True if the instance is locked; otherwise False. </returns>
    public bool IsLocked()
    {
      CheckAlloc();
      CheckNotCached();
      bool Result;
      int TempInt = 0;
      Check(OraCallUni.OCIObjectIsLocked(FOCIEnv, FOCIError, FInstance, ref TempInt));
      Result = TempInt == 1;
      return Result;
    }

    /// <summary>
    ///  true if the object is dirty, false otherwise.
    /// </summary>
    public bool IsDirty()
    {
      // Unlike the calls around it, this does not check FCached, so it also works on cached
      // objects.
      CheckAlloc();
      bool Result;
      int TempInt = 0;
      Check(OraCallUni.OCIObjectIsDirty(FOCIEnv, FOCIError, FInstance, ref TempInt));
      Result = TempInt == 1;
      return Result;
    }

    /// <summary>
    ///  Assigns the instance and indicator of the Source object instance to the Destination instance.
    /// </summary>
    /// <param name="Source">Source object instance.</param>
    public virtual void Assign(TOraObject Source)
    {
      // Copies Source into this instance with OCIObjectCopy, creating this instance first if
      // needed; a source with no instance leaves this object unchanged.
      CheckSession();
      CheckAlloc();
      if (Source.Instance != IntPtr.Zero)
      {
        Check(OraCallUni.OCIObjectCopy(FOCIEnv, FOCIError, FSvcCtx, Source.Instance, Source.Indicator, FInstance, FIndicator, FObjectType.hType, OCI_DURATION_SESSION, 0));
        // For OCI version 9000 and later, OraObjectAssign then copies the elements of nested
        // tables reachable from the object.
        if (OraCallUni.OCIVersion >= 9000)
          OraObjectAssign(Source.Instance, FInstance, ObjectType);
      }
    }

    /// <summary>
    /// Walks the type's attributes to reach nested tables: final embedded objects are found at
    /// Source or Dest plus the offset, while non-final objects and tables are reached through the
    /// pointer stored there. Zero addresses stop the walk.
    /// </summary>
    public void OraObjectAssign(IntPtr Source, IntPtr Dest, TOraType OType)
    {
      TAttribute Attr;
      
      if ((Source != IntPtr.Zero) && (Dest != IntPtr.Zero))
      {
        for (int I = 0, _Max = OType.AttributeCount - 1; _Max - I >= 0; I++)
        {
          Attr = OType.get_Attributes(I);
          if (Attr.ObjectType != null)
          {
            switch (Attr.DataType)
            {
              case dtObject:
              {
                if ((Attr.ObjectType as TOraType).FFinal)
                  OraObjectAssign((IntPtr)((int)Source + Attr.Offset), (IntPtr)((int)Dest + Attr.Offset), Attr.ObjectType as TOraType);
                else
                  OraObjectAssign(Marshal.ReadIntPtr((IntPtr)((int)Source + Attr.Offset)), Marshal.ReadIntPtr((IntPtr)((int)Dest + Attr.Offset)), Attr.ObjectType as TOraType);
                break;
              }
              case dtTable:
              {
                NestTableAssign(Marshal.ReadIntPtr((IntPtr)((int)Source + Attr.Offset)), Marshal.ReadIntPtr((IntPtr)((int)Dest + Attr.Offset)), Attr.ObjectType as TOraType);
                break;
              }
              default:
              {
                break;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Applies only to collections whose elements are objects or collections. Each source element
    /// is assigned to the same index in Dest, and the object attributes inside it are then walked
    /// with OraObjectAssign; the loop stops at the first missing source element.
    /// </summary>
    public void NestTableAssign(IntPtr Source, IntPtr Dest, TOraType OType)
    {
      TAttribute Attr;
      int I, J, Exists, DestExists;
      int CollCounter = 0;
      IntPtr SourceElem = IntPtr.Zero;
      IntPtr DestElem = IntPtr.Zero;
      IntPtr ElemInd = IntPtr.Zero;
      ushort ElemType;
      
      if ((Source != IntPtr.Zero) && (Dest != IntPtr.Zero))
      {
        ElemType = OType.get_Attributes(0).DataType;
        if ((ElemType == dtObject) || ((ElemType >= dtArray) && (ElemType <= dtTable)))
        {
          Exists = 1;
          Check(OraCallUni.OCITableSize(FOCIEnv, OraCallUni.hOCIError, Source, ref CollCounter));
          for (I = 1; I <= CollCounter; I++)
          {
            Check(OraCallUni.OCICollGetElem(FOCIEnv, OraCallUni.hOCIError, Source, I - 1, ref Exists, ref SourceElem, ref ElemInd));
            if (Exists != 1)
              break;
            Check(OraCallUni.OCICollAssignElem(FOCIEnv, OraCallUni.hOCIError, I - 1, SourceElem, ElemInd, Dest));
            DestExists = 1;
            Check(OraCallUni.OCICollGetElem(FOCIEnv, OraCallUni.hOCIError, Dest, I - 1, ref DestExists, ref DestElem, ref ElemInd));
            for (J = 0; J <= OType.AttributeCount - 1; J++)
            {
              Attr = OType.get_Attributes(J);
              if (Attr.DataType == dtObject)
                OraObjectAssign((IntPtr)((int)SourceElem + Attr.Offset), (IntPtr)((int)DestElem + Attr.Offset), Attr.ObjectType as TOraType);
            }
          }
        }
      }
    }

    /// <summary>
    /// Named indexer AttrIsNull: reading returns GetAttrIsNull, and writing false creates the path
    /// and clears its indicators.
    /// </summary>
    [IndexerName("AttrIsNull")]
    [Browsable(false)]
    public bool this[[In] string Name]
    {
      get {
        bool Result = this.GetAttrIsNull(Name);
        return Result; }
      set {
        this.SetAttrIsNull(Name, value); }
    }

    /// <summary>
    /// These SpecialName get_ and set_ methods expose the typed attribute accessors as indexed
    /// properties; each forwards to the matching GetAs or SetAs method.
    /// </summary>
    [SpecialName]
    public OCIDate get_AttrAsOCIDate(string Name)
    {
      return this.GetAsOCIDate(Name);
    }

    [SpecialName]
    public void set_AttrAsOCIDate(string Name, OCIDate Value)
    {
      this.SetAsOCIDate(Name, Value);
    }

    [SpecialName]
    public OCINumber get_AttrAsOCINumber(string Name)
    {
      OCINumber Result = default(OCINumber); Result.__Initialize__();
      Result = this.GetAsOCINumber(Name);
      Result.Clone();
      return Result;
    }

    [SpecialName]
    public void set_AttrAsOCINumber(string Name, [In] OCINumber Value)
    {
      this.SetAsOCINumber(Name, Value);
    }

    [SpecialName]
    public IntPtr get_AttrAsOCIString(string Name)
    {
      return this.GetAsOCIString(Name);
    }

    [SpecialName]
    public void set_AttrAsOCIString(string Name, IntPtr Value)
    {
      this.SetAsOCIString(Name, Value);
    }

    [SpecialName]
    public TDateTime get_AttrAsDateTime(string Name)
    {
      return this.GetAsDateTime(Name);
    }

    [SpecialName]
    public void set_AttrAsDateTime(string Name, TDateTime Value)
    {
      this.SetAsDateTime(Name, Value);
    }

    [SpecialName]
    public double get_AttrAsFloat(string Name)
    {
      return this.GetAsFloat(Name);
    }

    [SpecialName]
    public void set_AttrAsFloat(string Name, double Value)
    {
      this.SetAsFloat(Name, Value);
    }

    [SpecialName]
    public int get_AttrAsInteger(string Name)
    {
      return this.GetAsInteger(Name);
    }

    [SpecialName]
    public void set_AttrAsInteger(string Name, int Value)
    {
      this.SetAsInteger(Name, Value);
    }

    [SpecialName]
    public long get_AttrAsLargeInt(string Name)
    {
      return this.GetAsLargeInt(Name);
    }

    [SpecialName]
    public void set_AttrAsLargeInt(string Name, long Value)
    {
      this.SetAsLargeInt(Name, Value);
    }

    [SpecialName]
    public string get_AttrAsString(string Name)
    {
      return this.GetAsString(Name);
    }

    [SpecialName]
    public void set_AttrAsString(string Name, [In] string Value)
    {
      this.SetAsString(Name, Value);
    }

    [SpecialName]
    public AnsiString get_AttrAsAnsiString(string Name)
    {
      return this.GetAsAnsiString(Name);
    }

    [SpecialName]
    public void set_AttrAsAnsiString(string Name, [In] AnsiString Value)
    {
      this.SetAsAnsiString(Name, Value);
    }

    [SpecialName]
    public string get_AttrAsWideString(string Name)
    {
      return this.GetAsWideString(Name);
    }

    [SpecialName]
    public void set_AttrAsWideString(string Name, [In] string Value)
    {
      this.SetAsWideString(Name, Value);
    }

    [SpecialName]
    public TOraObject get_AttrAsObject(string Name)
    {
      return this.GetAsObject(Name);
    }

    [SpecialName]
    public TOraArray get_AttrAsArray(string Name)
    {
      return this.GetAsArray(Name);
    }

    [SpecialName]
    public TOraLob get_AttrAsLob(string Name)
    {
      return this.GetAsLob(Name);
    }

    [SpecialName]
    public TOraTimeStamp get_AttrAsTimeStamp(string Name)
    {
      return this.GetAsOraTimeStamp(Name);
    }

    [SpecialName]
    public TOraInterval get_AttrAsInterval(string Name)
    {
      return this.GetAsOraInterval(Name);
    }

    /// <summary>
    /// Setting the type frees the current instance and child wrappers and adopts the type's service
    /// context.
    /// </summary>
    [Browsable(false)]
    public TOraType ObjectType
    {
      get {
        return FObjectType; }
      set {
        this.SetObjectType(value); }
    }

    [Browsable(false)]
    public IntPtr OCISvcCtx
    {
      get {
        return FSvcCtx; }
      set {
        // Setting the context also refreshes the environment handle and the Unicode flag.
        this.SetOCISvcCtx(value); }
    }

    [Browsable(false)]
    public IntPtr OCIError
    {
      get {
        return FOCIError; }
      set {
        FOCIError = value; }
    }

    [Browsable(false)]
    public IntPtr Instance
    {
      get {
        return this.GetFInstance(); }
      set {
        // Setting Instance frees the existing object and its children first, while setting
        // Indicator only writes its cell.
        this.SetInstance(value); }
    }

    [Browsable(false)]
    public IntPtr Indicator
    {
      get {
        return this.GetFIndicator(); }
      set {
        this.SetFIndicator(value); }
    }

    [Browsable(false)]
    public IntPtr InstancePtr
    {
      get {
        return FInstancePtr; }
    }

    [Browsable(false)]
    public IntPtr IndicatorPtr
    {
      get {
        return this.GetIndicatorPtr(); }
    }

    [Browsable(false)]
    public bool IsNull
    {
      // Both directions can allocate an instance through CheckAlloc when AutoCreate is on.
      get {
        return this.GetIsNull(); }
      set {
        this.SetIsNull(value); }
    }

    [Browsable(false)]
    public bool AutoCreate
    {
      // When on, CheckAlloc creates a missing instance instead of raising SObjectNotAllocated.
      get {
        return FAutoCreate; }
      set {
        FAutoCreate = value; }
    }

    [Browsable(false)]
    public bool NativeInstance
    {
      // Setting this to true makes FreeObject call OCIObjectFree on the instance, which must be
      // appropriate for memory that this object did not create.
      get {
        return FNativeInstance; }
      set {
        FNativeInstance = value; }
    }
  }

}
