/*
 * Holds one Oracle bind parameter's value in unmanaged memory: either a single value or an array
 * of FLength items, which native calls read through ValuePtr, IndicatorPtr and the actual-length
 * cell. AllocBuffer sizes one slot per item from FDataType and FSize, and FreeBuffer undoes it.
 * Changing type, size or length through the setters frees the buffer, so the next access
 * reallocates it. Typed SetItemAs methods pick a data type, allocate, write the slot and clear the
 * item's indicator; GetItemAs methods return zero or empty when the indicator is negative or the
 * type differs. Number, timestamp and interval values live in shared objects held in FData, and
 * SyncIndicator copies their state into the bound buffer and indicators.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using Devart.Dac;
using Devart.Dac.Units;
using Devart.Odac.Units;
using System;
using System.Runtime.InteropServices;

namespace Devart.Odac
{

[TUnitName("Devart.Odac.OraClassesUni")]
public partial class TOraParamDesc : TParamDesc
{
    /// <summary>
    /// Start of the native value buffer, FValueSize bytes per item for FLength items; zero when the
    /// type needs no buffer or none is allocated.
    /// </summary>
    internal IntPtr FValue;
    /// <summary>
    /// Bytes per item slot, set by AllocBuffer from the data type and FSize; zero for types whose
    /// value lives only in an object in FData.
    /// </summary>
    internal int FValueSize;
    /// <summary>
    /// Native four-byte cell allocated in the constructor and freed in Destroy; FreeBuffer leaves
    /// it alone, so it survives type and length changes.
    /// </summary>
    internal IntPtr FActualLengthPtr;
    /// <summary>
    /// Two-byte indicator owned by the descriptor for the single-value case; FIndicator falls back
    /// to it whenever the buffer is freed.
    /// </summary>
    internal IntPtr FDefIndicator;
    /// <summary>
    /// Current indicator storage: FDefIndicator, an allocated array of FLength two-byte entries, or
    /// the indicator of the object held in FData after SetObject. A negative entry means null.
    /// </summary>
    internal IntPtr FIndicator;
    internal bool FTable;
    /// <summary>
    /// Item count, 1 for a single value; values above 1 switch the buffer, the indicators and FData
    /// to array form.
    /// </summary>
    internal int FLength;
    /// <summary>
    /// Cleared together with FBindBufferSize by ClearBindData each time the buffer is freed.
    /// </summary>
    internal IntPtr FHandle;
    internal int FBindBufferSize;
    internal int FBlobPiece;
    internal bool FQuotedName;
    /// <summary>
    /// Length of the text last written by the string setters; for arrays it keeps the longest item,
    /// and SetItemNull resets it to zero.
    /// </summary>
    internal int FLen;
    /// <summary>
    /// True only when FIndicator points at an array this descriptor allocated, so FreeBuffer knows
    /// to release it.
    /// </summary>
    internal bool FTableIndicator;
    internal bool FHasDefault;
    /// <summary>
    /// Set once AllocBuffer or SetObject has prepared storage; AllocBuffer returns at once while it
    /// is true.
    /// </summary>
    internal bool FBufferAllocated;
    internal bool FIsResult;
    /// <summary>
    /// Read by SetDataType for the connection's FUnicodeEnv flag; it may be null, and then no type
    /// mapping happens.
    /// </summary>
    internal TOCICommand FOwner;
    /// <summary>
    /// Reads the native cell directly, so it reflects whatever native code last wrote there.
    /// </summary>
    internal int GetActualLength()
    {
      int Result;

      Result = Marshal.ReadInt32(FActualLengthPtr);
      return Result;
    }

    internal void SetActualLength(int Value)
    {
      Marshal.WriteInt32(FActualLengthPtr, Value);
    }

    internal int ActualLength
    {
      get
      {
        int Result;

        Result = GetActualLength();
        return Result;
      }
      set
      {
        SetActualLength(value);
      }
    }


    /// <summary>
    /// Prepares storage for the current type and length only once. The typed setters and
    /// SetItemNull call it every time and rely on the FBufferAllocated check to keep existing
    /// values intact.
    /// </summary>
    protected internal unsafe void AllocBuffer()
    {
      TSharedObject Obj;
      int i;
      if (!FBufferAllocated && (FDataType != 0))
      {
        switch (FDataType)
        {
          // One byte per character plus a terminator, e.g. FSize 10 gives 11 bytes per item; a
          // size below 1 still gets 2 bytes.
          case 1: 
          case 107:
            if (FSize >= 1)
              FValueSize = FSize + 1;
            else
              FValueSize = 2;
            break;
          // Two bytes per character plus a two-byte terminator, e.g. FSize 10 gives (10 + 1) × 2 =
          // 22 bytes; a size below 1 gets 4.
          case 25: 
          case 117:
            if (FSize >= 1)
              FValueSize = (FSize + 1) << 1;
            else
              FValueSize = 4;
            break;
          case 4:
            FValueSize = 4;
            break;
          case 5:
            FValueSize = sizeof(double);
            break;
          // Seven bytes per item, the layout that OraDateToDateTime and DateTimeToOraDate read and
          // write.
          case 8:
            FValueSize = 7;
            break;
          case 10:
            FValueSize = 4;
            break;
          // These types keep no slot in the value buffer, and allocation below is skipped while
          // FValueSize stays 0.
          case 32: 
            FValueSize = 0;
            break;
          case 13:
          case 14:
          case 30:
          case 102:
          case 103:
          case 104:
          case 105:
            FValueSize = 0;
            break;
          case 15:
          case 17:
          case 18:
          case 116:
            FValueSize = 0;
            break;
          case 16:
            FValueSize = 0;
            break;
          case 106:
            FValueSize = 0;
            break;
          // Arrays of these types store one pointer-sized slot per item, which SyncIndicator fills
          // with each item object's native handle; a single value uses the object's own storage.
          case 31:
          case 109:
          case 110:
          case 111:
          case 112:
          case 113:
            if (FLength > 1)
              FValueSize = sizeof(IntPtr);
            else
              FValueSize = 0;
            break;
          // A two-byte length prefix followed by up to FSize bytes, matching how GetItemAsVariant
          // reads the slot.
          case 21:
          case 22:
            FValueSize = FSize + 2;
            break;
          // Arrays of these number types get a 22-byte slot per item, into which SyncIndicator
          // copies each TOraNumber's native value.
          case 11:
          case 27:
          case 28:
          case 115:
            if (FLength > 1)
              FValueSize = 22;
            else
              FValueSize = 0;
            break;

          default:
            Borland.Delphi.Units.System.__na9e2653a6652c9751c5e0669(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(DAConsts), "Devart.Dac.DAConsts:SUnknownDataType"), "D:\\Projects\\Delphi\\Dac\\Oracle\\Source\\OraClasses.pas", 4436);
            break;
        }
        
        // The whole buffer is FValueSize times FLength bytes, zero-filled; for example wide text
        // with FSize 10 and FLength 5 needs 22 × 5 = 110 bytes.
        if (FValueSize > 0)
        {
          FValue = Marshal.AllocHGlobal(FValueSize * FLength);
          MemUtils.FillChar(FValue, FValueSize * FLength, 0);
        }

        
        // Array parameters of object-backed types hold their item objects in a variant array
        // indexed 1 to FLength.
        if (FLength > 1)
          switch (FDataType)
          {
            case 11:
            case 27:
            case 28:
            case 31:
            case 109:
            case 110:
            case 111:
            case 112:
            case 113:
            case 115:
            {
              FData = Variants.VarArrayCreate(new int[] {1, FLength}, 12);
            }
            break;
          }
        // Filling with 255 makes every two-byte indicator -1, so all items start null; FLength 3
        // allocates 6 bytes. A single value reuses FDefIndicator instead.
        if (FLength > 1)
        {
          FIndicator = Marshal.AllocHGlobal(2 * FLength);
          MemUtils.FillChar(FIndicator, 2 * FLength, 255);
          FTableIndicator = true;
        }
        else
          Marshal.WriteInt16(FDefIndicator, -1);
        // Set before the item objects are created so that the SetItemAsObject calls below, which
        // call AllocBuffer, return without reallocating.
        FBufferAllocated = true;
        // Types 11, 27, 28 and 31 get a fresh TOraTimeStamp (type 31) or TOraNumber for each item,
        // or one for a single value, so the numeric and timestamp accessors find an object to work
        // on.
        switch (FDataType)
        {
          case 11:
          case 27:
          case 28:
          case 31:
          {
            if (FLength > 1)
            {
              for (i = 1; i <= FLength; i++)
              {
                if (FDataType == 31)
                  Obj = new TOraTimeStamp(FDataType);
                else
                  Obj = new TOraNumber();
                SetItemAsObject(i, Obj);
              }
            }
            else
            {
              if (FDataType == 31)
                Obj = new TOraTimeStamp(FDataType);
              else
                Obj = new TOraNumber();
              // SetObject takes its own reference with AddRef, so releasing here drops only the
              // reference taken at creation.
              try
              {
                SetObject(Obj);
              }
              finally
              {
                Obj.Release();
              }
            }
          }
          break;
        }
      }
    }

    /// <summary>
    /// Returns the descriptor to the unallocated state. SetDataType, SetSize, SetLength, SetObject
    /// and Destroy call it, and the next AllocBuffer starts over.
    /// </summary>
    protected internal void FreeBuffer()
    {
      switch (DataType)
      {
        // Arrays of these types own the item objects that AllocBuffer created.
        case 11:
        case 27:
        case 28:
        case 31:
        {
          if (FLength > 1)
            FreeItemObjects(this);
        }
        break;
      }
      // When FValueSize is 0 there is no native buffer. Arrays of types 109 to 113 and 115 also
      // hold item objects, which must be freed here as well.
      if (FValueSize > 0 && FValue != IntPtr.Zero)
      {
        Marshal.FreeHGlobal(FValue);
        FValue = IntPtr.Zero;
      }
      if (FLength > 1 && (FDataType >= 109)
        && (
            (FDataType < 114)
            || (FDataType == 115)
            ))
        FreeItemObjects(this);
      // The allocated indicator array is released only when this descriptor owns it.
      if (FTableIndicator)
      {
        Marshal.FreeHGlobal(FIndicator);
        FTableIndicator = false;
      }
      // Pointing back at FDefIndicator keeps item 1's indicator valid. It also detaches FIndicator
      // from any object indicator SetObject installed, before that object is freed below.
      FIndicator = FDefIndicator;
      // Frees the single object held in FData and leaves FData unassigned.
      if (GetObject() != null)
      {
        ((TSharedObject)GetObject()).Free();
        FData = Variants.Unassigned();
      }
      ClearBindData();
      // Cleared last so the next AllocBuffer rebuilds every piece for the current type, size and
      // length.
      FBufferAllocated = false;
    }
    
    /// <summary>
    /// Items are numbered from 1, so valid indexes run 1 to FLength; 0 or FLength + 1 raise
    /// ERangeError.
    /// </summary>
    protected internal void CheckRange(int Index)
    {
      if (!((1 <= Index) && (Index <= FLength)))
        throw new Borland.Delphi.ERangeError(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(OraConstsUni), "Devart.Odac.OraConstsUni:SInvalidIndex"));
    }
    
    /// <summary>
    /// Re-exposes the base property with protected internal access; get and set pass straight
    /// through, as do the DataType, SubDataType, ParamType and Size properties below.
    /// </summary>
    protected internal new string Name
    {
      get
      {
        string Result;

        Result = base.Name;
        return Result;
      }
      set
      {
        base.Name = value;
      }
    }

    protected internal new ushort DataType
    {
      get
      {
        ushort Result;

        Result = base.DataType;
        return Result;
      }
      set
      {
        base.DataType = value;
      }
    }

    protected internal new ushort SubDataType
    {
      get
      {
        ushort Result;

        Result = base.SubDataType;
        return Result;
      }
      set
      {
        base.SubDataType = value;
      }
    }

    protected internal new TParamDirection ParamType
    {
      get
      {
        TParamDirection Result;

        Result = base.ParamType;
        return Result;
      }
      set
      {
        base.ParamType = value;
      }
    }

    protected internal new int Size
    {
      get
      {
        int Result;

        Result = base.Size;
        return Result;
      }
      set
      {
        base.Size = value;
      }
    }

    
    /// <summary>
    /// Forgets the handle and size recorded for the current binding, so a new buffer starts with no
    /// binding data.
    /// </summary>
    protected internal void ClearBindData()
    {
      FHandle = IntPtr.Zero;
      FBindBufferSize = 0;
    }

    /// <summary>
    /// Starts as a single null value: the actual-length cell holds 0, the default indicator holds
    /// -1, and FIndicator points at it.
    /// </summary>
    public TOraParamDesc()
    {
      FActualLengthPtr = Marshal.AllocHGlobal(4);
      Marshal.WriteInt32(FActualLengthPtr, 0);
      
      FDefIndicator = Marshal.AllocHGlobal(2);
      Marshal.WriteInt16(FDefIndicator, -1);
      FIndicator = FDefIndicator;
      
      FLength = 1;
    }

    /// <summary>
    /// The Disposed_ check makes a second call do nothing. FreeBuffer runs first because it works
    /// with the indicators and buffers; only then are the two cells from the constructor released.
    /// </summary>
    public override void Destroy()
    {
      if (!Disposed_)
      {
        FreeBuffer();
        
        Marshal.FreeHGlobal(FDefIndicator);
        Marshal.FreeHGlobal(FActualLengthPtr);
        base.Destroy();
        Disposed_ = true;
      }
    }

    /// <summary>
    /// Any real change frees the buffer, since slot size and item objects depend on the type. With
    /// a Unicode environment on the owner's connection, types 1, 107 and 14 are stored as 25, 117
    /// and 30; asking for 1 leaves FDataType at 25, and the wide-string paths then apply.
    /// </summary>
    public override void SetDataType(ushort Value)
    {
      if (Value != FDataType)
      {
        FreeBuffer();
        if (((Value == 1) || (Value == 14) || (Value == 107))
          && (FOwner != null) && (FOwner.FConnection != null) && FOwner.FConnection.FUnicodeEnv)
          switch (Value)
          {
            case 1:
              FDataType = 25;
              break;
            case 107:
              FDataType = 117;
              break;
            case 14:
              FDataType = 30;
              break;
          }
        else
          FDataType = Value;
      }
    }

    /// <summary>
    /// Only the types whose slot size AllocBuffer derives from FSize need a new buffer; for the
    /// others the size is just recorded.
    /// </summary>
    public override void SetSize(int Value)
    {
      if (Value != FSize)
      {
          switch (FDataType)
          {
            case 1:
            case 21:
            case 22:
            case 25:
            case 107:
            case 117:
                FreeBuffer();
            break;
          }
        FSize = Value;
      }
    }
  
    
    public void SetTable(bool Value)
    {
      FTable = Value;
    }
    
    /// <summary>
    /// Switching between single and array form changes the indicator storage and the layout of
    /// FData, so the buffer is freed first.
    /// </summary>
    public void SetLength(int Value)
    {
      if (Value != FLength)
      {
        FreeBuffer();
        FLength = Value;
      }
    }

    public void SetHasDefault(bool Value)
    {
      FHasDefault = Value;
    }

    public void SetIsResult(bool Value)
    {
      FIsResult = Value;
    }
    
    
    public bool GetTable()
    {
      bool Result;

      Result = FTable;
      return Result;
    }

    public int GetLength()
    {
      int Result;

      Result = FLength;
      return Result;
    }

    public bool GetHasDefault()
    {
      bool Result;

      Result = FHasDefault;
      return Result;
    }

    public bool GetIsResult()
    {
      bool Result;

      Result = FIsResult;
      return Result;
    }

    /// <summary>
    /// Type 32 reports 0 without a range check or memory access. Otherwise entry Index sits at byte
    /// offset (Index - 1) × 2, e.g. item 3 at offset 4.
    /// </summary>
    public short GetIndicator(int Index)
    {
      short Result;

      if (FDataType == 32)
        Result = 0;
      else
      {
        CheckRange(Index);
        Result = Marshal.ReadInt16(FIndicator, ((Index - 1) << 1));
      }
      return Result;
    }

    /// <summary>
    /// Writes through FIndicator, which may be an item object's own indicator after SetObject.
    /// </summary>
    public void SetIndicator(int Index, short Value)
    {
      CheckRange(Index);
      Marshal.WriteInt16(FIndicator, ((Index - 1) << 1), Value);
    }
    
    /// <summary>
    /// Native address of the value buffer; zero until AllocBuffer has sized a buffer for this type.
    /// </summary>
    public IntPtr ValuePtr()
    {
      IntPtr Result;

      Result = this.FValue;
      return Result;
    }

    public int GetValueSize()
    {
      int Result;

      Result = this.FValueSize;
      return Result;
    }

    public IntPtr IndicatorPtr()
    {
      IntPtr Result;

      Result = this.FIndicator;
      return Result;
    }
    
    /// <summary>
    /// Copies the state of the objects held in FData into the value buffer and the indicators.
    /// </summary>
    public void SyncIndicator()
    {
      int i;
      short Ind;
      
      // For arrays, each item's native value goes into its slot at (i - 1) × FValueSize and its
      // indicator into entry i; a missing item is marked null.
      if (FLength > 1)
        switch (FDataType)
        {
          case 11:
          case 27:
          case 28:
          case 31:
          case 109:
          case 110:
          case 111:
          case 112:
          case 113:
          case 115:
          {
            TOraTimeStamp SP;
            TOraInterval SI;
            TOraNumber SN;

            for (i = 1; i <= FLength; i++)
              switch (FDataType)
              {
                case 11:
                case 27:
                case 28:
                case 115:
                  {
                    SN = GetItemAsObject(i) as TOraNumber;
                    if (SN != null)
                    {
                      // The 22-byte number is copied into slot i. For 11, 27 and 28 the object is
                      // then pointed at that slot, so later changes through the object land in the
                      // bound buffer; 115 keeps its own storage.
                      MemUtils.CopyBuffer(SN.OCINumberPtr, (FValue + ((i - 1) * FValueSize)), (uint)FValueSize);
                      if (FDataType != 115)
                        SN.OCINumberPtr = (FValue + ((i - 1) * FValueSize));
                      SetIndicator(i, Marshal.ReadInt16(SN.FIndicator));
                    }
                    else
                      SetIndicator(i, -1);
                  }
                  break;
                case 31:
                case 109:
                case 110:
                case 111:
                  {
                    SP = GetItemAsObject(i) as TOraTimeStamp;
                    if (SP != null)
                    {
                      // Only the native handle is stored in the pointer-sized slot. Type 31
                      // objects are then pointed at the slot; types 109 to 111 are not.
                      Marshal.WriteIntPtr(FValue, (i - 1) * FValueSize, SP.OCIDateTime);
                      if (FDataType == 31)
                        SP.OCIDateTime = FValue + ((i - 1) * FValueSize);
                      SetIndicator(i, Marshal.ReadInt16(SP.FIndicator));
                    }
                    else
                      SetIndicator(i, -1);
                  }
                  break;
                case 112:
                case 113:
                  {
                    SI = GetItemAsObject(i) as TOraInterval;
                    if (SI != null)
                    {
                      Marshal.WriteIntPtr(FValue, (i - 1) * FValueSize, SI.OCIInterval);
                      SetIndicator(i, Marshal.ReadInt16(SI.FIndicator));
                    }
                    else
                      SetIndicator(i, -1);
                  }
                  break;
              }
          }
          break;
        }
      else
        switch (FDataType)
        {
          case 11:
          case 13:
          case 14:
          case 15:
          case 16:
          case 17:
          case 18:
          case 27:
          case 28:
          case 30:
          case 31:
          case 32:
          case 102:
          case 103:
          case 104:
          case 105:
          case 109:
          case 110:
          case 111:
          case 112:
          case 113:
          case 115:
          case 116:
            // A variant array here means item objects are held, so the indicator is left alone.
            if (Variants.VarIsArray(FData))
              return;
            if (FData == null)
              Ind = -1;
            else
              switch (FDataType)
              {

                // Blob types count as null when the blob has size 0.
                case 13:
                case 14:
                case 30:
                case 102:
                case 103:

                  if ((FData as TBlob).Size == 0)
                    Ind = -1;
                  else
                    Ind = 0;
                  break;

                // The file types derive the indicator from the file object's FileDir and FileName.
                case 104:
                case 105:

                  if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747((FData as TOraFile).FileDir, "") == 0 && Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747((FData as TOraFile).FileName, "") == 0)
                    Ind = -1;
                  else
                    Ind = 0;
                  break;
                
                case 15:
                case 16:
                case 17:
                case 18:
                case 116:

                  // Object types are null when no instance handle is set.
                  if ((FData as TOraObject).Instance == IntPtr.Zero)
                    Ind = -1;
                  else
                    Ind = 0;
                  break;

                case 32:

                  Ind = 0;
                  break;

                // Number, timestamp and interval types return here, because SetObject already
                // pointed FIndicator at the object's own indicator.
                default:
                  return;
              }
              
              SetIndicator(1, Ind);
              break;
            default:
              // Buffer-backed types are forced null only when no value buffer exists; otherwise
              // the indicator keeps what the last setter wrote.
              if (FValue == IntPtr.Zero)
                SetIndicator(1, -1);
              break;
        }
    }

    /// <summary>
    /// Returns 0 for a null item or when the type is not 8; otherwise it converts the 7-byte slot
    /// of item Index. GetItemNull also range-checks Index.
    /// </summary>
    public TDateTime GetItemAsDateTime(int Index)
    {
      TDateTime Result;

      if (!(GetItemNull(Index)) && (FDataType == 8))
      {
        IntPtr p = (FValue + ((Index - 1) * FValueSize));
        Result = OraClassesUni.OraDateToDateTime(p);
      }
      else
        Result = (TDateTime)(0);
      return Result;
    }

    /// <summary>
    /// FDataType is assigned directly rather than through SetDataType, so no buffer is freed here
    /// and no Unicode mapping applies. Clearing the null flag last makes the new value visible to
    /// the getters.
    /// </summary>
    public void SetItemAsDateTime(int Index, TDateTime Value)
    {
      CheckRange(Index);
      FDataType = 8;
      AllocBuffer();
      IntPtr p = (FValue + ((Index - 1) * FValueSize));
      OraClassesUni.DateTimeToOraDate(Value, p);
      SetItemNull(Index, false);
    }

    /// <summary>
    /// The eight bytes of the slot are read as raw bits and reinterpreted as a double, mirroring
    /// SetItemAsFloat.
    /// </summary>
    public double GetItemAsFloat(int Index)
    {
      double Result;

      if (!(GetItemNull(Index)) && (FDataType == 5))
        Result = BitConverter.Int64BitsToDouble((Marshal.ReadInt64(FValue, ((Index - 1) * FValueSize))));
      else
        Result = 0.0;
      return Result;
    }

    public void SetItemAsFloat(int Index, double Value)
    {
      CheckRange(Index);
      FDataType = 5;
      AllocBuffer();
      Marshal.WriteInt64(FValue, ((Index - 1) * FValueSize), BitConverter.DoubleToInt64Bits(Value));
      SetItemNull(Index, false);
    }

    public int GetItemAsInteger(int Index)
    {
      int Result;

      if (!(GetItemNull(Index)) && (FDataType == 4))
        Result = Marshal.ReadInt32(FValue, ((Index - 1) * FValueSize));
      else
        Result = 0;
      return Result;
    }

    public void SetItemAsInteger(int Index, int Value)
    {
      CheckRange(Index);
      FDataType = 4;
      AllocBuffer();
      Marshal.WriteInt32(FValue, ((Index - 1) * FValueSize), Value);
      SetItemNull(Index, false);
    }

    /// <summary>
    /// Type 27 values live in TOraNumber objects, one per item for arrays or the single object in
    /// FData; the number is read through its text form and parsed with StrToCurr.
    /// </summary>
    public Currency GetItemAsCurrency(int Index)
    {
      Currency Result;

      if (!(GetItemNull(Index)) && (FDataType == 27))
      {
        if (GetLength() > 1)
          Result = SysUtils.StrToCurr(((GetItemAsObject(Index)) as TOraNumber).AsString);
        else
          Result = SysUtils.StrToCurr(((GetAsNumber())).AsString);
      }
      else
        Result = (Currency)0;
      return Result;
    }

    /// <summary>
    /// Writes through the TOraNumber that AllocBuffer created for type 27, passing the value as
    /// CurrToStr text. Unlike the buffer-backed setters, no SetItemNull call follows.
    /// </summary>
    public void SetItemAsCurrency(int Index, Currency Value)
    {
      TOraNumber SN;
      
      CheckRange(Index);
      FDataType = 27;
      AllocBuffer();
      if (GetLength() > 1)
        SN = ((GetItemAsObject(Index)) as TOraNumber);
      else
        SN = ((GetAsNumber()));
      if (SN == null)
        Borland.Delphi.Units.System.__na9e2653a6652c9751c5e0669("Assertion failure", "D:\\Projects\\Delphi\\Dac\\Oracle\\Source\\OraClasses.pas", 4894);
      SN.AsString = SysUtils.CurrToStr(Value);
    }

    /// <summary>
    /// Reads the 64-bit value from the item's TOraNumber, or from the single number object when
    /// there is one item.
    /// </summary>
    public long GetItemAsLargeInt(int Index)
    {
      long Result;

      if (!(GetItemNull(Index)) && (FDataType == 11))
      {
        if (GetLength() > 1)
          Result = ((GetItemAsObject(Index)) as TOraNumber).AsLargeInt;
        else
          Result = ((GetAsNumber())).AsLargeInt;
      }
      else
        Result = 0L;
      return Result;
    }

    /// <summary>
    /// Stores the value in the TOraNumber AllocBuffer created for type 11, per item for arrays.
    /// </summary>
    public void SetItemAsLargeInt(int Index, long Value)
    {
      TOraNumber SN;

      CheckRange(Index);
      FDataType = 11;
      AllocBuffer();
      if (GetLength() > 1)
        SN = ((GetItemAsObject(Index)) as TOraNumber);
      else
        SN = ((GetAsNumber()));
      if (SN == null)
        Borland.Delphi.Units.System.__na9e2653a6652c9751c5e0669("Assertion failure", "D:\\Projects\\Delphi\\Dac\\Oracle\\Source\\OraClasses.pas", 4924);
      SN.AsLargeInt = Value;
    }

    /// <summary>
    /// Same pattern as the other number setters, using type 28 and the object's AsBCD property.
    /// </summary>
    public void SetItemAsBcd(int Index, [In] TBcd Value)
    {
      TOraNumber SN;

      CheckRange(Index);
      FDataType = 28;
      AllocBuffer();
      if (GetLength() > 1)
        SN = ((GetItemAsObject(Index)) as TOraNumber);
      else
        SN = ((GetAsNumber()));
      if (SN == null)
        Borland.Delphi.Units.System.__na9e2653a6652c9751c5e0669("Assertion failure", "D:\\Projects\\Delphi\\Dac\\Oracle\\Source\\OraClasses.pas", 4954);
      SN.AsBCD = Value;
    }

    /// <summary>
    /// A null item or another type sets Value to NullSQLTimeStamp; otherwise it is converted from
    /// the item's TOraTimeStamp.
    /// </summary>
    public void GetItemAsSQLTimeStamp(int Index, ref TSQLTimeStamp Value)
    {
      TOraTimeStamp SP;

      if (!(GetItemNull(Index)) && (FDataType == 31))
      {
        if (GetLength() > 1)
          SP = ((GetItemAsObject(Index)) as TOraTimeStamp);
        else
          SP = ((GetAsTimeStamp()));
        OraClassesUni.OraTimeStampToSQLTimeStamp(SP, ref Value);
      }
      else
        Value = SqlTimSt.NullSQLTimeStamp();
    }

    /// <summary>
    /// Converts into the TOraTimeStamp that AllocBuffer created for type 31.
    /// </summary>
    public void SetItemAsSQLTimeStamp(int Index, [In] TSQLTimeStamp Value)
    {
      TOraTimeStamp SP;

      CheckRange(Index);
      FDataType = 31;
      AllocBuffer();
      if (GetLength() > 1)
        SP = ((GetItemAsObject(Index)) as TOraTimeStamp);
      else
        SP = ((GetAsTimeStamp()));
      if (SP == null)
        Borland.Delphi.Units.System.__na9e2653a6652c9751c5e0669("Assertion failure", "D:\\Projects\\Delphi\\Dac\\Oracle\\Source\\OraClasses.pas", 4986);
      OraClassesUni.SQLTimeStampToOraTimeStamp(SP, Value);
    }

    /// <summary>
    /// A null item gives a null Data. Types 25 and 117 go through GetItemAsWideString and are
    /// converted; other types give null Data.
    /// </summary>
    public AnsiString GetItemAsAnsiString(int Index)
    {
      AnsiString Result;

      int i;
      IntPtr p;
      
      if (GetItemNull(Index))
        Result.Data = null;
      else
        switch (FDataType)
        {
          case 1:
          case 107:
              p = (FValue + ((Index - 1) * FValueSize));
              // With FConvertEOL, AddCRString expands the i characters into a scratch buffer of 2
              // × i bytes, and its returned count decides how much is converted. The scratch
              // buffer is freed even if conversion fails.
              if (FConvertEOL)
              {
                i = (int)(MemUtils.StrLen(p));
                IntPtr Dest = Marshal.AllocHGlobal(i << 1);
                try
                {
                  i = MemData.AddCRString(p, Dest, i);
                  Result.Data = Borland.Delphi.Units.System.__nb13b4484d67b9c3774c37499((Marshal.PtrToStringAnsi(Dest, i)));
                }
                finally
                {
                  Marshal.FreeHGlobal(Dest);
                }
              }
              else
                Result.Data = Borland.Delphi.Units.System.__nb13b4484d67b9c3774c37499((Marshal.PtrToStringAnsi(p)));
            break;
            case 25:
          case 117:
              Result.Data = Borland.Delphi.Units.System.__nb13b4484d67b9c3774c37499((GetItemAsWideString(Index)));
            break;
          default:
            Result.Data = null;
            break;
        }
      return Result;
    }

    /// <summary>
    /// Keeps type 107 and otherwise selects 1, then copies the text into slot Index; the else
    /// branch marks the item null instead of writing text.
    /// </summary>
    public void SetItemAsAnsiString(int Index, [In] AnsiString Value)
    {
      CheckRange(Index);
      if (FDataType != 107)
        FDataType = 1;
      AllocBuffer();
      int i;
      IntPtr p = (FValue + ((Index - 1) * FValueSize));
      if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(Borland.Delphi.Units.System.__n295aa26e710f203661a48328((Value.Data)), "") != 0)
      {
        IntPtr SourcePtr;
        
        // At most FValueSize - 1 bytes are copied so the terminator fits; with FSize 10 the slot
        // is 11 bytes, and a 15-character value keeps its first 10.
        i = Value.Data?.Length ?? 0;
        if (i > FValueSize - 1)
          i = FValueSize - 1;
        SourcePtr = Marshal.StringToHGlobalAnsi(Borland.Delphi.Units.System.__n295aa26e710f203661a48328((Value.Data)));
        try
        {
          // With FConvertEOL, RemoveCRString writes into the slot, and its result replaces i as
          // the stored length.
          if (FConvertEOL)
            i = MemData.RemoveCRString(SourcePtr, p, i, Value.Data?.Length ?? 0);
          else
            MemUtils.CopyBuffer(SourcePtr, p, (uint)i);
        }
        finally
        {
          MemUtils.FreeString(SourcePtr);
        }
        // A single value always records its length; arrays keep the longest item written so far.
        if ((FLength == 1) || (i > FLen))
          FLen = i;
        // The terminator goes right after the copied bytes.
        Marshal.WriteByte(p, i, 0);
        SetItemNull(Index, false);
      }
      else
        SetItemNull(Index, true);
    }

    /// <summary>
    /// Types 1 and 107 reuse GetItemAsAnsiString, types 25 and 117 read the UTF-16 slot, and other
    /// types give an empty string.
    /// </summary>
    public string GetItemAsWideString(int Index)
    {
      string Result;

      int i;
      
      switch (FDataType)
      {
        case 1:
        case 107:
          Result = Borland.Delphi.Units.System.__n295aa26e710f203661a48328((GetItemAsAnsiString(Index).Data));
          break;
        case 25:
        case 117:
          IntPtr p = (FValue + ((Index - 1) * FValueSize));
          // The scratch buffer is 4 × i bytes, room for two characters per source character at two
          // bytes each.
          if (FConvertEOL)
          {
            i = (int)(MemUtils.StrLenW(p));
            IntPtr Dest = Marshal.AllocHGlobal(i << 2);
            try
            {
              i = MemData.AddCRUnicode(p, Dest, i);
              Result = Marshal.PtrToStringUni(Dest, i);
            }
            finally
            {
              Marshal.FreeHGlobal(Dest);
            }
          }
          else
            Result = Marshal.PtrToStringUni(p);
          break;
        default:
          Result = "";
          break;
      }
      return Result;
    }

    /// <summary>
    /// Keeps type 117 and otherwise selects 25, then copies UTF-16 text into slot Index; the else
    /// branch marks the item null.
    /// </summary>
    public void SetItemAsWideString(int Index, [In] string Value)
    {
      uint i;

      CheckRange(Index);
      if (FDataType != 117)
        FDataType = 25;
      AllocBuffer();
      IntPtr p = (FValue + ((Index - 1) * FValueSize));
      if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747((Value), "") != 0)
      {
        i = (uint)(Value?.Length ?? 0);
        // Keeps room for the two-byte terminator: with a 22-byte slot at most (22 - 2) / 2 = 10
        // characters are copied.
        if (i << 1 > FValueSize - 2)
          i = (uint)((FValueSize - 2) / 2);
        IntPtr SourcePtr = Marshal.StringToHGlobalUni(Value);
        try
        {
          if (FConvertEOL)
            i = (uint)MemData.RemoveCRUnicode(SourcePtr, p, (int)i, Value?.Length ?? 0);
          else
            MemUtils.CopyBuffer(SourcePtr, p, i << 1);
        }
        finally
        {
          MemUtils.FreeString(SourcePtr);
        }
        if ((FLength == 1) || ((int)i > FLen))
          FLen = (int)i;
        // Two zero bytes end the text at byte offset i × 2.
        Marshal.WriteInt16(p, (int)i << 1, 0);
        SetItemNull(Index, false);
      }
      else
        SetItemNull(Index, true);
    }

    /// <summary>
    /// Stored as a four-byte integer; any nonzero value reads as true.
    /// </summary>
    public bool GetItemAsBoolean(int Index)
    {
      bool Result;

      if (!(GetItemNull(Index)) && (FDataType == 10))
        Result = (Marshal.ReadInt32(FValue, ((Index - 1) * FValueSize)) != 0);
      else
        Result = false;
      return Result;
    }

    public void SetItemAsBoolean(int Index, bool Value)
    {
      CheckRange(Index);
      FDataType = 10;
      AllocBuffer();
      Marshal.WriteInt32(FValue, ((Index - 1) * FValueSize), Value ? 1 : 0);
      SetItemNull(Index, false);
    }

    /// <summary>
    /// AllocBuffer runs first so that FData is the variant array it created for array parameters;
    /// the item is stored at Index with no range check.
    /// </summary>
    public void SetItemAsObject(int Index, TSharedObject Value)
    {
      AllocBuffer();

      VariantHelper.set_Items(FData, new int[] {Index}, Value);
    }

    /// <summary>
    /// Expects FData to be a variant array and an occupied entry to be a TSharedObject; an empty
    /// entry returns null.
    /// </summary>
    public TSharedObject GetItemAsObject(int Index)
    {
      TSharedObject Result;

      if (!(Variants.VarIsArray(FData)))
        Borland.Delphi.Units.System.__na9e2653a6652c9751c5e0669("Assertion failure", "D:\\Projects\\Delphi\\Dac\\Oracle\\Source\\OraClasses.pas", 5175);
      object Item = VariantHelper.get_Items(FData, new int[] {Index});
      if (
          (Item != null) &&
          !(Item is TSharedObject)
          )
        Borland.Delphi.Units.System.__na9e2653a6652c9751c5e0669("Assertion failure", "D:\\Projects\\Delphi\\Dac\\Oracle\\Source\\OraClasses.pas", 5178);
      Result = Item as TSharedObject;
      return Result;
    }

    /// <summary>
    /// Dispatches on FDataType to the typed getters. A null item of type 1 yields an empty-string
    /// variant and any other null item yields Null; types without a branch also give Null.
    /// </summary>
    [return: Variant]
    public object GetItemAsVariant(int Index)
    {
      object Result = default;

      int i;
      int j;
      TBcd Bcd = default;
      TSQLTimeStamp SQLTimeStamp = default;

      Bcd.__Initialize__();

      CheckRange(Index);
      if (GetItemNull(Index))
        if (FDataType == 1)
          Result = VariantHelper.op_Implicit("");
        else
          Result = Variants.Null();
      else
        switch (FDataType)
        {
          case 0:
            Result = Variants.Unassigned();
            break;
          case 1:
          case 107:
            Result = VariantHelper.op_Implicit((GetItemAsAnsiString(Index)));
            break;
          case 4:
            Result = VariantHelper.op_Implicit((GetItemAsInteger(Index)));
            break;
          case 5:
            Result = VariantHelper.op_Implicit((GetItemAsFloat(Index)));
            break;
          case 8:
            Result = VariantHelper.op_Implicit((GetItemAsDateTime(Index)));
            break;
          case 10:
            Result = VariantHelper.op_Implicit((GetItemAsBoolean(Index)));
            break;
          case 11:
            Result = VariantHelper.op_Implicit((GetItemAsLargeInt(Index)));
            break;
          case 13:
          case 14:
          case 30:
            if ((FData as TBlob).IsUnicode)
              Result = VariantHelper.op_Implicit((FData as TBlob).AsWideString);
            else
              Result = VariantHelper.op_Implicit((FData as TBlob).AsString);
            break;
          // The first two bytes of the slot hold the byte count as an unsigned 16-bit value, and
          // the data follows at offset 2; a prefix of 3 yields a zero-based array of the bytes at
          // offsets 2, 3 and 4.
          case 21:
          case 22:
            i = (ushort)Marshal.ReadInt16((FValue + ((Index - 1) * FValueSize)));
            Result = Variants.VarArrayCreate(new int[] {0, i - 1}, 17);
            for (j = 0; j <= i - 1; j++)
              VariantHelper.set_Items(Result, new int[] {j}, VariantHelper.op_Implicit((Marshal.ReadByte((FValue + ((Index - 1) * FValueSize)), 2 + j))));
            break;
          case 25:
          case 117:
            Result = VariantHelper.op_Implicit((GetItemAsWideString(Index)));
            break;
          case 27:
            Result = VariantHelper.op_Implicit((GetItemAsCurrency(Index)));
            break;
          case 28:
            GetItemAsBcd(Index, ref Bcd);
            FMTBcd.VarFMTBcdCreate(ref Result, Bcd);
            break;
          case 31:
            GetItemAsSQLTimeStamp(Index, ref SQLTimeStamp);
            SqlTimSt.VarSQLTimeStampCreate(ref Result, SQLTimeStamp);
            break;
          default:
            Result = Variants.Null();
            break;
        }

      return Result;
    }

    /// <summary>
    /// Arrays come back as a variant array indexed 1 to FLength with one GetItemAsVariant result
    /// per item; a single value is item 1.
    /// </summary>
    [return: Variant]
    public override object GetValue()
    {
      object Result;

      int i;

      if (FLength > 1)
      {
        Result = Variants.VarArrayCreate(new int[] {1, FLength}, 12);
        for (i = 1; i <= FLength; i++)
          VariantHelper.set_Items(Result, new int[] {i}, GetItemAsVariant(i));
      }
      else
        Result = GetItemAsVariant(1);
      return Result;
    }

    /// <summary>
    /// For types 21 and 22, a variant of type code 8209 or a string is one value rather than an
    /// array of items, so it goes to item 1. Other arrays first resize through SetLength to the
    /// array's high bound, which frees the buffer when the count changes, and are then set item by
    /// item from low to high bound.
    /// </summary>
    public override void SetValue([In] [Variant]object Value)
    {
      int i;

      if ((FDataType >= 21) && (FDataType < 23) && ((Variants.VarType(Value) == 8209) || (Variants.VarIsStr(Value))))
        SetItemAsVariant(1, Value);
      else
      if (Variants.VarIsArray(Value))
      {
        SetLength(Variants.VarArrayHighBound(Value, 1));
        for (i = Variants.VarArrayLowBound(Value, 1); i <= Variants.VarArrayHighBound(Value, 1); i++)
          SetItemAsVariant(i, VariantHelper.get_Items(Value, new int[] {i}));
      }
      else
        SetItemAsVariant(1, Value);
    }

    /// <summary>
    /// This and the following accessors return FData cast to the requested class, or null when
    /// FData holds something else.
    /// </summary>
    public TBlob GetAsBlobRef()
    {
      TBlob Result;

      Result = FData as TBlob;
      return Result;
    }

    public TOraCursor GetAsCursor()
    {
      TOraCursor Result;

      Result = FData as TOraCursor;
      return Result;
    }
    
    public TOraLob GetAsOraBlob()
    {
      TOraLob Result;

      Result = FData as TOraLob;
      return Result;
    }
    
    public TOraFile GetAsBFile()
    {
      TOraFile Result;

      Result = FData as TOraFile;
      return Result;
    }

    public TOraTimeStamp GetAsTimeStamp()
    {
      TOraTimeStamp Result;

      Result = FData as TOraTimeStamp;
      return Result;
    }

    public TOraInterval GetAsInterval()
    {
      TOraInterval Result;

      Result = FData as TOraInterval;
      return Result;
    }

    public TOraNumber GetAsNumber()
    {
      TOraNumber Result;

      Result = FData as TOraNumber;
      return Result;
    }
    
    /// <summary>
    /// Null when FData holds a variant array or a plain value rather than a TSharedObject.
    /// </summary>
    public override object GetObject()
    {
      TSharedObject Result;
      
      if (FData is TSharedObject)
        Result = FData as TSharedObject;
      else
        Result = null;
      return Result;
    }

    /// <summary>
    /// Setting the object already held does nothing. Otherwise the old buffer and object are freed,
    /// the new object gets a reference, and for number, timestamp and interval types FIndicator is
    /// pointed at the object's own indicator, so both share null state. FBufferAllocated is set
    /// even for a null value, so AllocBuffer will not replace what is held.
    /// </summary>
    public override void SetObject(object AValue)
    {
      TSharedObject Value = (TSharedObject)AValue;
      if (!object.Equals(Value, GetObject()))
      {
        FreeBuffer();
        FData = Value;
        if (Value != null)
        {
          Value.AddRef();
          switch (FDataType)
          {
            case 11:
            case 27:
            case 28:
            case 115:
              FIndicator = ((Value as TOraNumber).FIndicator);
              break;
            case 31:
            case 109:
            case 110:
            case 111:
              FIndicator = ((Value as TOraTimeStamp).FIndicator);
              break;
            case 112:
            case 113:
              FIndicator = ((Value as TOraInterval).FIndicator);
              break;
          }
        }
        FBufferAllocated = true;
      }
    }

    /// <summary>
    /// The null state of a single value is item 1's indicator.
    /// </summary>
    public override bool GetNull()
    {
      bool Result;

      Result = GetItemNull(1);
      return Result;
    }

    public override void SetNull([In] bool Value)
    {
      SetItemNull(1, Value);
    }

    public bool GetItemNull(int Index)
    {
      bool Result;

      Result = (GetIndicator(Index) < 0);
      return Result;
    }

    /// <summary>
    /// Allocates first so that both the indicator and the slot exist. Setting null writes -1,
    /// resets FLen and clears the slot or object so no stale value remains; clearing null only
    /// writes 0 to the indicator.
    /// </summary>
    public void SetItemNull(int Index, bool Value)
    {
      IntPtr Dest;
      AllocBuffer();
      if (Value)
      {
        SetIndicator(Index, -1);
        FLen = 0;
        
        // Text types get a zero terminator in their first bytes, integer and float slots are
        // zeroed, date slots are zero-filled, the length prefix of 21 and 22 becomes 0, and blobs
        // and objects are cleared through their own objects.
        switch (FDataType)
        {
          case 1:
          case 107:
            Marshal.WriteByte(FValue, ((Index - 1) * FValueSize), 0);
            break;
          case 117:
            Marshal.WriteInt16(FValue, ((Index - 1) * FValueSize), 0);
            break;
          case 4:
            Marshal.WriteInt32(FValue, ((Index - 1) * FValueSize), 0);
            break;
          case 5:
            Marshal.WriteInt64(FValue, ((Index - 1) * FValueSize), 0L);
            break;
          case 8:
          {
            Dest = (FValue + ((Index - 1) * FValueSize));
            MemUtils.FillChar(Dest, FValueSize, 0);
          }
          break;
          case 25:
            Marshal.WriteInt16(FValue, ((Index - 1) * FValueSize), 0);
            break;
          case 13:
          case 14:
          case 30:
          case 102:
          case 103:
          {
            (FData as TBlob).Clear();
          }
          break;
          case 21:
          case 22:
          {
            Marshal.WriteInt16(FValue, ((Index - 1) * FValueSize), 0);
          }
          break;
          case 15:
          case 16:
          case 17:
          case 18:
          case 116:
          {
            (FData as TOraObject).IsNull = true;
          }
          break;
        }
      }
      else
        SetIndicator(Index, 0);
    }
    /// <summary>
    /// Runs the OraClassesUni type initializer, so its static initialization is complete before any
    /// member of this class executes.
    /// </summary>
    static TOraParamDesc()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(OraClassesUni).TypeHandle);
    }
    /// <summary>
    /// Frees every TSharedObject in the variant array from index 1 to its high bound, skipping
    /// empty entries, then sets FData to Unassigned so the freed objects are no longer reachable
    /// through it.
    /// </summary>
    private static void FreeItemObjects([In] TOraParamDesc Self)
    {
      TSharedObject Obj;
      int i;
      for (i = 1; i <= Variants.VarArrayHighBound(Self.FData, 1); i++)
        if ((Obj = VariantHelper.get_Items(Self.FData, new int[] {i}) as TSharedObject) != null)
        {
          if (Obj == null)
            Borland.Delphi.Units.System.__na9e2653a6652c9751c5e0669("Assertion failure", "D:\\Projects\\Delphi\\Dac\\Oracle\\Source\\OraClasses.pas", 4504);
          Obj.Free();
        }
      Self.FData = Variants.Unassigned();
    }
}
}
