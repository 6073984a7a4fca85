/*
 * Holds one database array value behind several unmanaged blocks: a status vector, cells that
 * store the database and transaction handles, an 8-byte array ID and an array descriptor read and
 * written through FDescAccessor. Item data moves between the server and the flat FArrayBuffer
 * through isc_array_get_slice and isc_array_put_slice, and between that buffer and variant arrays
 * through BufToVarArray and VarArrayToBuf, one item at a time at row-major offsets. When Cached is
 * true the buffer stays allocated and edits only set Modified until WriteArray runs; otherwise
 * each read or write allocates the buffer, calls the server and frees it. Slice and single-item
 * operations narrow the descriptor's dimensions and bounds for the call, then copy the full shape
 * back from FArrayLowBounds and FArrayHighBounds or from a saved copy of the descriptor. Init
 * allocates all of these blocks, so nothing here works on an object built by the parameterless
 * constructor until Init has run.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Devart.IbDac
{
  public partial class TCustomIBCArray : Devart.Dac.TDBObject
  {
    /// <summary>
    /// 80-byte block allocated in Init; every server call here gets it, and Check reads the error
    /// code and messages from it when a call reports a failure.
    /// </summary>
    internal IntPtr FStatusVector;
    /// <summary>
    /// Points to a pointer-sized cell that holds the database handle, not the handle itself; the
    /// server calls receive the cell's address, and GetDbHandle and SetDbHandle read and write
    /// through it. FTrHandle works the same way for the transaction.
    /// </summary>
    internal IntPtr FDbHandle;
    internal IntPtr FTrHandle;
    internal TGDSConnection FConnection;
    internal TGDSTransaction FTransaction;
    /// <summary>
    /// 8-byte cell holding the array ID. Zero together with a Zero FArrayBuffer is what GetIsNull
    /// reports as null.
    /// </summary>
    internal IntPtr FArrayID;
    /// <summary>
    /// Descriptor block read and written by FDescAccessor. It is freed here only while FNativeDesc
    /// is true; a block adopted through SetArrayDesc is not freed by this object.
    /// </summary>
    internal IntPtr FArrayDesc;
    internal string FTableName;
    internal string FColumnName;
    /// <summary>
    /// Flat item buffer whose size is GetCachedSize at allocation time; IntPtr.Zero means no item
    /// data is held.
    /// </summary>
    internal IntPtr FArrayBuffer;
    internal bool FCached;
    internal bool FNativeDesc;
    /// <summary>
    /// True from Init until the first PutArray that Check lets through.
    /// </summary>
    internal bool FFirstWrite;
    /// <summary>
    /// FArrayDimensions and the two bound arrays keep the full array's shape while the descriptor
    /// may be narrowed to a slice; RestoreArrayBounds copies them back into the descriptor, and
    /// GetSliceOffset and CheckArrayIndices read them.
    /// </summary>
    internal int FArrayDimensions;
    internal int[] FArrayHighBounds;
    internal int[] FArrayLowBounds;
    internal bool FModified;
    /// <summary>
    /// Category code chosen by GetInternalItemType from the descriptor's data type; the typed
    /// GetItemAs and SetItemAs methods act only when it matches their category.
    /// </summary>
    protected internal UInt16 FInternalItemType;
    protected internal TDescAccessor FDescAccessor;
    /// <summary>
    /// Frees any existing buffer first, so the new size always follows the descriptor's current
    /// bounds, and zeroes every byte. Example: one dimension with bounds 1..10 and item size 4
    /// gives 40 zeroed bytes. Items that were not yet written therefore read back as zero bytes.
    /// </summary>
    internal void AllocBuffer()
    {
      FreeBuffer();
      int Size = GetCachedSize();
      FArrayBuffer = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(Size);
      Devart.Dac.Units.MemUtils.FillChar(FArrayBuffer, Size, 0);
    }

    /// <summary>
    /// Does nothing when no buffer is held, and resets the pointer after freeing, so calling it
    /// twice frees the block only once.
    /// </summary>
    internal void FreeBuffer()
    {
      if (FArrayBuffer != System.IntPtr.Zero)
      {
        global::System.Runtime.InteropServices.Marshal.FreeHGlobal(FArrayBuffer);
        FArrayBuffer = System.IntPtr.Zero;
      }
    }

    /// <summary>
    /// Sends Size bytes that start Offset bytes into the buffer, using the descriptor as it is at
    /// that moment, so callers that write a slice must narrow the descriptor first. The length goes
    /// to the server in a separate 4-byte unmanaged cell, which the finally block frees. Without a
    /// buffer the method does nothing.
    /// </summary>
    internal void PutArray(int Offset, int Size)
    {
      if (FArrayBuffer != System.IntPtr.Zero)
      {
        IntPtr IArrayLength = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
        try
        {
          // In cached mode every put after the first one writes zero into the ID cell before the
          // call, so the server call receives an ID of zero instead of the one held so far.
          if ((!(FFirstWrite)) && (FCached))
            SetArrayID(0);
          global::System.Runtime.InteropServices.Marshal.WriteInt32(IArrayLength, Size);
          this.Check(GDS.isc_array_put_slice(FStatusVector, FDbHandle, FTrHandle, FArrayID, FArrayDesc, FArrayBuffer + Offset, IArrayLength));
          // Check throws before these assignments when the server reports an error, so Modified
          // and FFirstWrite keep their values after a failed put.
          FModified = false;
          FFirstWrite = false;
        }
        finally
        {
          global::System.Runtime.InteropServices.Marshal.FreeHGlobal(IArrayLength);
        }
      }
    }

    /// <summary>
    /// Bounds is a flat list of pairs (low0, high0, low1, high1, ...). The method builds a variant
    /// array with those bounds and fills it in row-major order from the buffer, starting at
    /// GetSliceOffset and stepping one item size each time. Example: for a cached one-dimensional
    /// array with low bound 1 and item size 4, bounds (2, 4) start at byte 4 and read three items
    /// at bytes 4, 8 and 12.
    /// </summary>
    [return: Borland.Vcl.Variant()]
    internal object BufToVarArray(params int[] Bounds)
    {
      Bounds = (int[])Bounds.Clone();
      CheckBounds(Bounds);
      object Result;
      int[] Indices;
      Result = Borland.Vcl.Units.Variants.VarArrayCreate(Bounds, GetItemVarType());
      int I;
      int J;
      int J1;
      int Item;
      // The variant indices start at the result's low bounds, and IncResultIndices moves the last
      // dimension fastest, which matches the order of items in the buffer.
      Indices = new int[FDescAccessor.Dimensions];
      for (I = 0, J = FDescAccessor.Dimensions - 1; I <= J; I++)
        Indices[I] = Borland.Vcl.Units.Variants.VarArrayLowBound(Result, I + 1);
      Item = GetSliceOffset(Bounds);
      for (I = 0, J1 = GetItemCount(Bounds) - 1; I <= J1; ++I)
      {
        Borland.Vcl.Units.Variants.VarArrayPut(ref Result, BufItemToVariant(Item), Indices);
        IncResultIndices(Result, Indices);
        Item += GetItemSize();
      }
      return Result;
    }

    /// <summary>
    /// Writes one variant at byte Offset in the on-buffer form of the descriptor's data type.
    /// Several type codes write only when the variant already has the matching variant type; any
    /// other variant is skipped without an error, and the slot keeps its old bytes. A data type not
    /// listed here throws.
    /// </summary>
    internal void VariantToBufItem([In()] [Borland.Vcl.Variant()] object Value, int Offset)
    {
      int L;
      IntPtr P;
      switch ((FDescAccessor.DataType))
      {
        case 7:
          if (Borland.Vcl.Units.Variants.VarIsType(Value, 2))
            global::System.Runtime.InteropServices.Marshal.WriteInt16(FArrayBuffer, Offset, Convert.ToInt16(Value));
          break;
        case 8:
          if (Borland.Vcl.Units.Variants.VarIsType(Value, 3))
            global::System.Runtime.InteropServices.Marshal.WriteInt32(FArrayBuffer, Offset, Convert.ToInt32(Value));
          break;
        case 10:
          // The Single value is stored as its raw 32-bit pattern, reinterpreted as an Int32 so
          // that WriteInt32 can place it.
          if (Borland.Vcl.Units.Variants.VarIsType(Value, 4))
            global::System.Runtime.InteropServices.Marshal.WriteInt32(FArrayBuffer, Offset, BitConverter.ToInt32(BitConverter.GetBytes(Convert.ToSingle(Value)), 0));
          break;
        case 12:
          Devart.IbDac.Units.IBCClassesUni.DateTimeToSQLDate((Borland.Delphi.TDateTime)Convert.ToDateTime(Value), FArrayBuffer + Offset);
          break;
        case 13:
          Devart.IbDac.Units.IBCClassesUni.DateTimeToSQLTime((Borland.Delphi.TDateTime)Convert.ToDateTime(Value), FArrayBuffer + Offset);
          break;
        case 37:
        case 38:
        case 40:
        case 41:
        case 14:
        case 15:
          // A null or empty string leaves the slot unchanged.
          if (!string.IsNullOrEmpty(Convert.ToString(Value)))
          {
            // The length is clamped to the descriptor's Length. Example: with Length 5, the value
            // "abcdefg" gives L = 5, so five bytes are copied.
            L = Convert.ToString(Value).Length;
            if (L > FDescAccessor.Length)
              L = FDescAccessor.Length;
            if (L > 0)
            {
              // The string is converted to ANSI, and L, a character count, is used as the number
              // of bytes to copy.
              P = global::System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(Convert.ToString(Value));
              try
              {
                // The whole slot is zeroed first, so a shorter string leaves none of the previous
                // value's bytes behind.
                Devart.Dac.Units.MemUtils.FillChar(FArrayBuffer + Offset, FDescAccessor.Length, 0);
                Devart.Dac.Units.MemUtils.CopyBuffer(P, FArrayBuffer + Offset, ((uint)(L)));
              }
              finally
              {
                global::System.Runtime.InteropServices.Marshal.FreeHGlobal(P);
              }
              // Writes a terminating zero at position L when that position is still inside the
              // item slot.
              if (L < GetItemSize())
                global::System.Runtime.InteropServices.Marshal.WriteByte(FArrayBuffer + Offset, L, 0);
            }
          }
          break;
        case 16:
          // With a non-zero scale the value is stored as the bit pattern of a double; with scale
          // zero it is stored as a plain Int64.
          if (FDescAccessor.Scale != 0)
            global::System.Runtime.InteropServices.Marshal.WriteInt64(FArrayBuffer, Offset, BitConverter.DoubleToInt64Bits(Convert.ToDouble(Value)));
          else
            global::System.Runtime.InteropServices.Marshal.WriteInt64(FArrayBuffer, Offset, Convert.ToInt64(Value));
          break;
        case 17:
          // True is stored as -1 and false as 0, in two bytes.
          if (Borland.Vcl.Units.Variants.VarIsType(Value, 11))
            global::System.Runtime.InteropServices.Marshal.WriteInt16(FArrayBuffer, Offset, (System.Int16)(Convert.ToBoolean(Value) ? -1 : 0));
          break;
        case 27:
          if (Borland.Vcl.Units.Variants.VarIsType(Value, 5))
            global::System.Runtime.InteropServices.Marshal.WriteInt64(FArrayBuffer, Offset, BitConverter.DoubleToInt64Bits(Convert.ToDouble(Value)));
          break;
        case 35:
          Devart.IbDac.Units.IBCClassesUni.DateTimeToSQLTimeStamp((Borland.Delphi.TDateTime)Convert.ToDateTime(Value), FArrayBuffer + Offset);
          break;
        default:
          throw new Exception(Devart.Dac.Units.DAConsts.SDataTypeNotSupported);
      }
    }

    /// <summary>
    /// The item count is the product of each dimension's extent. Example: bounds 0..2 and 1..4 give
    /// 3 * 4 = 12 items. The indices start at the variant's low bounds, and each item is placed at
    /// GetItemOffset of those same indices, which is measured from the descriptor's low bounds, so
    /// variant positions map directly onto descriptor positions.
    /// </summary>
    internal void VarArrayToBuf([In()] [Borland.Vcl.Variant()] object Values)
    {
      int[] Indices;
      int I;
      int J;
      int J1;
      int Dimensions;
      object Item;
      int ItemCount;
      Dimensions = Borland.Vcl.Units.Variants.VarArrayDimCount(Values);
      Indices = new int[Dimensions];
      ItemCount = 1;
      for (I = 0, J = Dimensions - 1; I <= J; I++)
      {
        ItemCount *= Borland.Vcl.Units.Variants.VarArrayHighBound(Values, I + 1) - Borland.Vcl.Units.Variants.VarArrayLowBound(Values, I + 1) + 1;
        Indices[I] = Borland.Vcl.Units.Variants.VarArrayLowBound(Values, I + 1);
      }
      // A buffer is allocated only when none is held, so in cached mode an existing buffer is
      // overwritten item by item and keeps its other contents.
      if (FArrayBuffer == System.IntPtr.Zero)
        AllocBuffer();
      for (I = 0, J1 = ItemCount - 1; I <= J1; ++I)
      {
        Item = Borland.Vcl.Units.Variants.VarArrayGet(Values, Indices);
        VariantToBufItem(Item, GetItemOffset(Indices));
        IncValuesIndices(Values, Indices);
      }
    }

    /// <summary>
    /// A positive status reads the SQL code and the error details from the status vector and throws
    /// EIBCError; zero or a negative status returns without doing anything.
    /// </summary>
    internal void Check(int Status)
    {
      int E;
      string IBErrorMessage = null;
      string SQLMessage = null;
      int IBErrorCode = 0;
      if (Status > 0)
      {
        E = GDS.isc_sqlcode(FStatusVector);
        GDS.GetIBError(E, false, ref IBErrorCode, ref FStatusVector, ref SQLMessage, ref IBErrorMessage);
        throw new EIBCError(E, IBErrorCode, SQLMessage, IBErrorMessage);
      }
    }

    /// <summary>
    /// Checks Bounds pair by pair against the descriptor: each low value must be at least the
    /// descriptor's low bound and each high value at most its high bound. The number of pairs is
    /// Length / 2, so a trailing odd entry is ignored. Example: four entries give pairs 0 and 1.
    /// </summary>
    internal void CheckBounds(params int[] Bounds)
    {
      Bounds = (int[])Bounds.Clone();
      int I;
      int J;
      for (I = 0, J = ((((Bounds) != null) ? Bounds.Length : 0) - 1 + 1) / 2 - 1; I <= J; I++)
      {
        if (Bounds[(I * 2)] < FDescAccessor.get_LowBound(I))
          throw new Exception(Borland.Vcl.Units.SysUtils.Format(Devart.IbDac.Units.IBCConstsUni.SArrayLowBoundError, new object[]{Bounds[(I * 2)]}));
        if (Bounds[(I * 2 + 1)] > FDescAccessor[I])
          throw new Exception(Borland.Vcl.Units.SysUtils.Format(Devart.IbDac.Units.IBCConstsUni.SArrayHighBoundError, new object[]{Bounds[(I * 2 + 1)]}));
      }
    }

    /// <summary>
    /// The number of indices must equal the descriptor's current Dimensions, and each index must
    /// lie within the descriptor's bounds, which may be narrowed to a slice at the time of the
    /// call.
    /// </summary>
    internal void CheckCachedIndices(params int[] Indices)
    {
      Indices = (int[])Indices.Clone();
      if ((((Indices) != null) ? Indices.Length : 0) != FDescAccessor.Dimensions)
        throw new Exception(Devart.IbDac.Units.IBCConstsUni.SArrayDimensionError);
      int I;
      int J;
      for (I = 0, J = (((Indices) != null) ? Indices.Length : 0) - 1; I <= J; I++)
      {
        if ((Indices[I] > FDescAccessor[I]) || (Indices[I] < FDescAccessor.get_LowBound(I)))
          throw new Exception(Borland.Vcl.Units.SysUtils.Format(Devart.IbDac.Units.IBCConstsUni.SArrayIndexError, new object[]{Indices[I]}));
      }
    }

    /// <summary>
    /// Same checks as CheckCachedIndices, but against the full shape kept in FArrayDimensions,
    /// FArrayLowBounds and FArrayHighBounds.
    /// </summary>
    internal void CheckArrayIndices(params int[] Indices)
    {
      Indices = (int[])Indices.Clone();
      if ((((Indices) != null) ? Indices.Length : 0) != FArrayDimensions)
        throw new Exception(Devart.IbDac.Units.IBCConstsUni.SArrayDimensionError);
      int I;
      int J;
      for (I = 0, J = (((Indices) != null) ? Indices.Length : 0) - 1; I <= J; I++)
      {
        if ((Indices[I] > FArrayHighBounds[I]) || (Indices[I] < FArrayLowBounds[I]))
          throw new Exception(Borland.Vcl.Units.SysUtils.Format(Devart.IbDac.Units.IBCConstsUni.SArrayIndexError, new object[]{Indices[I]}));
      }
    }

    /// <summary>
    /// The connection's GDS is used when a connection is set; otherwise the result comes from the
    /// shared GDSList lookup.
    /// </summary>
    internal TGDS GetGDS()
    {
      TGDS Result;
      if (FConnection != null)
        Result = FConnection.GDS;
      else
        Result = Devart.IbDac.Units.IBCCallUni.GDSList.GetGDS("");
      return Result;
    }

    /// <summary>
    /// The ID lives in unmanaged memory so that its address can be passed to the server calls; this
    /// method and SetArrayID read and write the 8-byte cell.
    /// </summary>
    internal long GetArrayID()
    {
      return global::System.Runtime.InteropServices.Marshal.ReadInt64(FArrayID);
    }

    internal void SetArrayID([In()] long Value)
    {
      global::System.Runtime.InteropServices.Marshal.WriteInt64(FArrayID, Value);
    }

    internal System.IntPtr GetDbHandle()
    {
      return global::System.Runtime.InteropServices.Marshal.ReadIntPtr(FDbHandle);
    }

    /// <summary>
    /// The ID is reset to zero only when the handle actually changes; assigning the handle the cell
    /// already holds keeps the current ID. SetTrHandle follows the same rule.
    /// </summary>
    internal void SetDbHandle(System.IntPtr Value)
    {
      if (GetDbHandle() != Value)
      {
        SetArrayID(0);
        global::System.Runtime.InteropServices.Marshal.WriteIntPtr(FDbHandle, Value);
      }
    }

    internal System.IntPtr GetTrHandle()
    {
      return global::System.Runtime.InteropServices.Marshal.ReadIntPtr(FTrHandle);
    }

    internal void SetTrHandle(System.IntPtr Value)
    {
      if (GetTrHandle() != Value)
      {
        SetArrayID(0);
        global::System.Runtime.InteropServices.Marshal.WriteIntPtr(FTrHandle, Value);
      }
    }

    /// <summary>
    /// A null value only clears FConnection and leaves the stored database handle as it was; a
    /// non-null one also copies its database handle into the cell, which can reset the ID.
    /// </summary>
    internal void SetConnection(TGDSConnection Value)
    {
      if (Value != null)
        SetDbHandle(Value.GetDatabaseHandle());
      FConnection = Value;
    }

    internal void SetTransaction(TGDSTransaction Value)
    {
      if (Value != null)
        SetTrHandle(Value.GetTransactionHandle());
      FTransaction = Value;
    }

    internal TIBCArrayType GetArrayType()
    {
      return this.ObjectType as TIBCArrayType;
    }

    /// <summary>
    /// A non-null type also replaces the descriptor with the type's ArrayDesc through SetArrayDesc,
    /// which frees the descriptor this object owns and adopts the type's block without taking
    /// ownership of it.
    /// </summary>
    internal void SetArrayType(TIBCArrayType Value)
    {
      base.SetObjectType(Value);
      if (Value != null)
        SetArrayDesc(Value.ArrayDesc);
    }

    internal void SetColumnName([In()] string Value)
    {
      FColumnName = Value;
      FDescAccessor.ColumnName = FColumnName;
    }

    internal void SetTableName([In()] string Value)
    {
      FTableName = Value;
      FDescAccessor.RelationName = FTableName;
    }

    /// <summary>
    /// Accepts 0 to 16 dimensions. Array.Resize keeps the bounds of the dimensions that remain, and
    /// dimensions that are added start with bounds of zero. The descriptor's Dimensions is updated
    /// to the same count.
    /// </summary>
    internal void SetArrayDimensions(int Value)
    {
      if ((Value < 0) || (Value > 16))
        throw new Exception(Devart.IbDac.Units.IBCConstsUni.SInvalidDimension);
      FArrayDimensions = Value;
      Array.Resize(ref FArrayHighBounds, FArrayDimensions);
      Array.Resize(ref FArrayLowBounds, FArrayDimensions);
      FDescAccessor.Dimensions = ((short)(FArrayDimensions));
    }

    /// <summary>
    /// Dimension is zero-based. The first check throws if the bound arrays were resized apart from
    /// FArrayDimensions. The three accessors that follow use the same checks.
    /// </summary>
    internal int GetArrayHighBound(int Dimension)
    {
      int Result;
      if (FArrayDimensions != ((((FArrayHighBounds) != null) ? FArrayHighBounds.Length : 0)))
        throw new Exception(Devart.IbDac.Units.IBCConstsUni.SInvalidDimension);
      if ((Dimension < 0) || (Dimension >= FArrayDimensions))
        throw new Exception(Devart.IbDac.Units.IBCConstsUni.SInvalidDimension);
      Result = FArrayHighBounds[Dimension];
      return Result;
    }

    internal void SetArrayHighBound(int Dimension, int Value)
    {
      if (FArrayDimensions != ((((FArrayHighBounds) != null) ? FArrayHighBounds.Length : 0)))
        throw new Exception(Devart.IbDac.Units.IBCConstsUni.SInvalidDimension);
      if ((Dimension < 0) || (Dimension >= FArrayDimensions))
        throw new Exception(Devart.IbDac.Units.IBCConstsUni.SInvalidDimension);
      FArrayHighBounds[Dimension] = Value;
      // The setter also writes the value into the descriptor, truncated to a short.
      FDescAccessor[Dimension] = ((short)(Value));
    }

    internal int GetArrayLowBound(int Dimension)
    {
      int Result;
      if (FArrayDimensions != ((((FArrayLowBounds) != null) ? FArrayLowBounds.Length : 0)))
        throw new Exception(Devart.IbDac.Units.IBCConstsUni.SInvalidDimension);
      if ((Dimension < 0) || (Dimension >= FArrayDimensions))
        throw new Exception(Devart.IbDac.Units.IBCConstsUni.SInvalidDimension);
      Result = FArrayLowBounds[Dimension];
      return Result;
    }

    internal void SetArrayLowBound(int Dimension, int Value)
    {
      if (FArrayDimensions != ((((FArrayLowBounds) != null) ? FArrayLowBounds.Length : 0)))
        throw new Exception(Devart.IbDac.Units.IBCConstsUni.SInvalidDimension);
      if ((Dimension < 0) || (Dimension >= FArrayDimensions))
        throw new Exception(Devart.IbDac.Units.IBCConstsUni.SInvalidDimension);
      FArrayLowBounds[Dimension] = Value;
      FDescAccessor.set_LowBound(Dimension, ((short)(Value)));
    }

    /// <summary>
    /// These cached getters read the descriptor, so while a slice is narrowed they report the slice
    /// rather than the full shape.
    /// </summary>
    internal int GetCachedDimensions()
    {
      return FDescAccessor.Dimensions;
    }

    internal int GetCachedHighBound(int Dimension)
    {
      return FDescAccessor[Dimension];
    }

    internal int GetCachedLowBound(int Dimension)
    {
      return FDescAccessor.get_LowBound(Dimension);
    }

    internal int GetItemScale()
    {
      return FDescAccessor.Scale;
    }

    internal void SetItemScale(int Value)
    {
      FDescAccessor.Scale = ((sbyte)(Value));
    }

    /// <summary>
    /// The item size is the descriptor's Length, plus 2 for data type codes 37 and 38. Example:
    /// Length 10 with code 37 gives 12.
    /// </summary>
    internal int GetItemSize()
    {
      int Result;
      Result = FDescAccessor.Length;
      switch ((FDescAccessor.DataType))
      {
        case 37:
        case 38:
          Result += 2;
          break;
      }
      return Result;
    }

    internal void SetItemSize(int Value)
    {
      FDescAccessor.Length = ((short)(Value));
    }

    /// <summary>
    /// Returns the byte offset of one item in row-major order. CalcItemOffset starts at the last
    /// index with a multiplier of 1. An empty index list gives 0. Example: bounds 1..3 and 1..4,
    /// indices (2, 3) and item size 4: (3 - 1) * 1 + (2 - 1) * 4 = 6 items, which is 24 bytes.
    /// </summary>
    internal int GetItemOffset(params int[] Indices)
    {
      Indices = (int[])Indices.Clone();
      int Result;
      if ((((Indices) != null) ? Indices.Length : 0) > 0)
        Result = CalcItemOffset(this, Indices, (((Indices) != null) ? Indices.Length : 0) - 1, 1);
      else
        Result = 0;
      Result *= GetItemSize();
      return Result;
    }

    /// <summary>
    /// Uses the same row-major arithmetic as GetItemOffset on the low value of each pair, but
    /// measured against the full shape rather than the descriptor. Example: with full bounds 1..3
    /// and 1..4, Bounds (2, 2, 3, 4) and item size 4 give (3 - 1) * 1 + (2 - 1) * 4 = 6 items, or
    /// 24 bytes.
    /// </summary>
    internal int GetSliceOffset(params int[] Bounds)
    {
      Bounds = (int[])Bounds.Clone();
      int I;
      int Result;
      int D;
      Result = 0;
      I = ((((Bounds) != null) ? Bounds.Length : 0) - 1 + 1) / 2 - 1;
      D = 1;
      for (; I >= 0; --I)
      {
        Result += (Bounds[(I * 2)] - FArrayLowBounds[I]) * D;
        D *= FArrayHighBounds[I] - FArrayLowBounds[I] + 1;
      }
      Result *= GetItemSize();
      return Result;
    }

    /// <summary>
    /// The product of (high - low + 1) over the pairs. Example: (2, 4, 1, 2) gives 3 * 2 = 6. An
    /// empty list gives 1.
    /// </summary>
    internal int GetItemCount(params int[] Bounds)
    {
      Bounds = (int[])Bounds.Clone();
      int I;
      int J;
      int Result;
      Result = 1;
      for (I = 0, J = ((((Bounds) != null) ? Bounds.Length : 0) - 1 + 1) / 2 - 1; I <= J; I++)
        Result *= Bounds[(I * 2 + 1)] - Bounds[(I * 2)] + 1;
      return Result;
    }

    /// <summary>
    /// Maps the descriptor's data type code to the variant type code used to build result arrays;
    /// any code not listed gets the default code.
    /// </summary>
    internal int GetItemVarType()
    {
      int Result;
      switch ((FDescAccessor.DataType))
      {
        case 17:
          Result = 11;
          break;
        case 7:
          Result = 2;
          break;
        case 8:
          Result = 3;
          break;
        case 10:
          Result = 4;
          break;
        case 11:
        case 16:
        case 27:
          Result = 5;
          break;
        case 12:
        case 13:
        case 35:
          Result = 7;
          break;
        default:
          Result = 12;
          break;
      }
      return Result;
    }

    /// <summary>
    /// Reads the whole array unless cached mode already holds a buffer. The result's bounds come
    /// from the descriptor, and in uncached mode the buffer is freed before the method returns.
    /// </summary>
    [return: Borland.Vcl.Variant()]
    internal object GetItems()
    {
      if ((!(FCached)) || (FArrayBuffer == System.IntPtr.Zero))
        ReadArray();
      int I;
      int J;
      object Result;
      int[] FixedBounds;
      FixedBounds = new int[FDescAccessor.Dimensions * 2];
      for (I = 0, J = FDescAccessor.Dimensions - 1; I <= J; I++)
      {
        FixedBounds[(I * 2)] = FDescAccessor.get_LowBound(I);
        FixedBounds[(I * 2 + 1)] = FDescAccessor[I];
      }
      Result = BufToVarArray(FixedBounds);
      if (!(FCached))
        FreeBuffer();
      return Result;
    }

    /// <summary>
    /// Empty or null values clear the array. Otherwise the variant must have the descriptor's
    /// number of dimensions and, in each dimension, the same number of items; any other variant
    /// throws.
    /// </summary>
    internal void SetItems([In()] [Borland.Vcl.Variant()] object Values)
    {
      if ((Borland.Vcl.Units.Variants.VarIsEmpty(Values)) || (Borland.Vcl.Units.Variants.VarIsNull(Values)))
        ClearArray();
      else if (Borland.Vcl.Units.Variants.VarIsArray(Values))
      {
        // Uncached mode starts from a new zeroed buffer on every call, while cached mode keeps and
        // overwrites its existing buffer.
        if ((!(FCached)) || (FArrayBuffer == System.IntPtr.Zero))
          AllocBuffer();
        if (FDescAccessor.Dimensions != Borland.Vcl.Units.Variants.VarArrayDimCount(Values))
          throw new Exception(Devart.IbDac.Units.IBCConstsUni.SArrayDimensionError);
        int I;
        int J;
        for (I = 0, J = FDescAccessor.Dimensions - 1; I <= J; I++)
        {
          if ((FDescAccessor[I] - FDescAccessor.get_LowBound(I) + 1) != (Borland.Vcl.Units.Variants.VarArrayHighBound(Values, I + 1) - Borland.Vcl.Units.Variants.VarArrayLowBound(Values, I + 1) + 1))
            throw new Exception(Devart.IbDac.Units.IBCConstsUni.SInvalidDimension);
        }
        VarArrayToBuf(Values);
        // Uncached mode sends the data to the server at once and frees the buffer. Cached mode
        // only sets Modified, and the data reaches the server when WriteArray is called.
        if (!(FCached))
        {
          WriteArray();
          FreeBuffer();
        }
        else
          FModified = true;
      }
      else
        throw new Exception(Devart.IbDac.Units.IBCConstsUni.SVarIsNotArray);
    }

    /// <summary>
    /// Null means the ID is zero and no buffer is held, so a cached array that was filled but not
    /// yet written is not null.
    /// </summary>
    internal bool GetIsNull()
    {
      bool Result;
      Result = ((GetArrayID()) == 0) && (FArrayBuffer == System.IntPtr.Zero);
      return Result;
    }

    /// <summary>
    /// Writes zero into the ID cell and frees the buffer, which makes GetIsNull return true.
    /// </summary>
    internal void SetIsNull([In()] bool Value)
    {
      SetArrayID(0);
      FreeBuffer();
    }

    /// <summary>
    /// Uses the full shape: the indexer returns the low bound and get_ArrayHighBound the high bound
    /// of each dimension. Example: bounds 1..10 with item size 4 give 40 bytes.
    /// </summary>
    internal int GetArraySize()
    {
      int Result;
      int I;
      int J;
      int Size;
      Result = 1;
      for (I = 0, J = FArrayDimensions - 1; I <= J; I++)
      {
        Size = get_ArrayHighBound(I) - this[I] + 1;
        Result *= Size;
      }
      Result *= GetItemSize();
      return Result;
    }

    /// <summary>
    /// The byte size of the slice given as pairs. Example: (2, 4) with item size 4 gives 12 bytes.
    /// </summary>
    internal int GetSliceSize(params int[] Bounds)
    {
      Bounds = (int[])Bounds.Clone();
      int I;
      int J;
      int Size;
      int Result;
      Result = 1;
      for (I = 0, J = ((((Bounds) != null) ? Bounds.Length : 0) - 1 + 1) / 2 - 1; I <= J; I++)
      {
        Size = Bounds[I * 2 + 1] - Bounds[I * 2] + 1;
        Result *= Size;
      }
      Result *= GetItemSize();
      return Result;
    }

    /// <summary>
    /// Sized from the descriptor's current bounds, so it matches what AllocBuffer allocates and
    /// what ReadArray and WriteArray transfer, including while a slice is narrowed.
    /// </summary>
    internal int GetCachedSize()
    {
      int Result;
      int I;
      int J;
      int Size;
      Result = 1;
      for (I = 0, J = FDescAccessor.Dimensions - 1; I <= J; I++)
      {
        Size = FDescAccessor[I] - FDescAccessor.get_LowBound(I) + 1;
        Result *= Size;
      }
      Result *= GetItemSize();
      return Result;
    }

    /// <summary>
    /// Turning caching off while a buffer is held throws. When a stored ID exists, the bounds are
    /// read again from the server and the whole array is read before the flag changes.
    /// </summary>
    internal void SetCached(bool Value)
    {
      if (FCached != Value)
      {
        if ((FArrayBuffer != System.IntPtr.Zero) && (!Value))
          throw new Exception(Devart.IbDac.Units.IBCConstsUni.SCannotDisableArrayCache);
        if ((GetArrayID()) != 0)
        {
          GetArrayInfo();
          ReadArray();
        }
        FCached = Value;
      }
    }

    /// <summary>
    /// Collects each integer written between '[' and ']' in the attribute name, in the order they
    /// appear. Example: "A[2][3]" gives {2, 3}. A later '[' replaces an earlier one that was not
    /// closed. A name with no brackets returns null, and text between the brackets that is not an
    /// integer makes StrToInt throw.
    /// </summary>
    internal int[] GetArrayIndices(string Name)
    {
      int I;
      int J;
      int OB;
      int[] Result = null;
      OB = 0;
      J = ((Name != null) ? Name.Length : 0);
      for (I = 1; I <= J; I++)
      {
        if (Name[I - 1] == '[')
          OB = I;
        if ((Name[I - 1] == ']') && (OB > 0))
        {
          Array.Resize(ref Result, ((Result != null) ? Result.Length : 0) + 1);
          Result[Result.Length - 1] = Borland.Vcl.Units.SysUtils.StrToInt(Name.Substring(OB, I - OB - 1));
          OB = 0;
        }
      }
      return Result;
    }

    /// <summary>
    /// Copies one item, chosen by the indices in Name, into a newly allocated block that the caller
    /// owns (NativeBuffer is false). When the array is null and the item category lies outside
    /// 15..17 the method returns without allocating anything. On an exception the block is freed
    /// and the exception is rethrown.
    /// </summary>
    protected override void GetAttributeValue([In()] string Name, ref System.IntPtr AttrBuf, ref bool IsBlank, ref bool NativeBuffer)
    {
      Devart.Dac.TObjectType ObjectType;
      int I;
      int I1;
      int Offset;
      int[] AttrIndices;
      IntPtr Src;
      AttrIndices = null;
      IsBlank = IsNull;
      if ((IsBlank) && ((FInternalItemType < 15) || (FInternalItemType >= 18)))
        return;
      if ((!(FCached)) || (FArrayBuffer == System.IntPtr.Zero))
        ReadArray();
      AttrIndices = GetArrayIndices(Name);
      ObjectType = this.ObjectType;
      // Goes down one level, through attribute 0's object type, for each index after the first;
      // the type reached decides how many bytes are allocated for AttrBuf.
      for (I = 1, I1 = (((AttrIndices) != null) ? AttrIndices.Length : 0) - 1; I <= I1; ++I)
      {
        ObjectType = ObjectType.get_Attributes(0).ObjectType;
        if (ObjectType == null)
          throw new Exception("Assertion failure");
      }
      AttrBuf = Marshal.AllocHGlobal(ObjectType.get_Attributes(0).Size);
      NativeBuffer = false;
      try
      {
        Offset = GetItemOffset(AttrIndices);
        Src = FArrayBuffer + Offset;
        // Copies exactly Length bytes. For the string-like data types, a terminating zero is then
        // written at position Length, which relies on the attribute size being at least Length +
        // 1.
        Devart.Dac.Units.MemUtils.CopyBuffer(Src, AttrBuf, ((uint)(FDescAccessor.Length)));
        switch (FDescAccessor.DataType)
        {
          case 14:
          case 15:
          case 37:
          case 38:
          case 40:
          case 41:
            Marshal.WriteByte(AttrBuf, FDescAccessor.Length, 0);
            break;
        }
      }
      catch
      {
        Marshal.FreeHGlobal(AttrBuf);
        throw;
      }
    }

    /// <summary>
    /// Copies Length bytes from Source into the slot of the item named by Name's indices and sets
    /// Modified; no server call is made. Without a buffer, a zeroed one is allocated first.
    /// </summary>
    protected override void SetAttributeValue([In()] string Name, System.IntPtr Source)
    {
      int Offset;
      Offset = GetItemOffset(GetArrayIndices(Name));
      if (FArrayBuffer == System.IntPtr.Zero)
        AllocBuffer();
      IntPtr Dest;
      Dest = FArrayBuffer + Offset;
      Devart.Dac.Units.MemUtils.CopyBuffer(Source, Dest, ((uint)(FDescAccessor.Length)));
      FModified = true;
    }

    protected override bool GetAttrIsNull([In()] string Name)
    {
      return GetIsNull();
    }

    /// <summary>
    /// Frees the descriptor this object owns before adopting Desc. Once the owned block has been
    /// released FNativeDesc is false, so Destroy does not free the adopted block.
    /// </summary>
    protected internal void SetArrayDesc(System.IntPtr Desc)
    {
      if ((FArrayDesc != System.IntPtr.Zero) && (FNativeDesc))
      {
        global::System.Runtime.InteropServices.Marshal.FreeHGlobal(FArrayDesc);
        FArrayDesc = System.IntPtr.Zero;
        FNativeDesc = false;
      }
      FArrayDesc = Desc;
      FDescAccessor.SetDesc(FArrayDesc);
      if (FArrayDesc != System.IntPtr.Zero)
      {
        // The scale is made non-negative, and the full shape is copied from the descriptor;
        // assigning ArrayDimensions resizes the bound arrays before they are filled.
        FDescAccessor.Scale = ((sbyte)Math.Abs((int)FDescAccessor.Scale));
        ArrayDimensions = FDescAccessor.Dimensions;
        int I;
        int J;
        for (I = 0, J = FArrayDimensions - 1; I <= J; I++)
        {
          FArrayHighBounds[I] = FDescAccessor.GetHighBound(I);
          FArrayLowBounds[I] = FDescAccessor.GetLowBound(I);
        }
        FInternalItemType = GetInternalItemType();
      }
    }

    /// <summary>
    /// The descriptor layout is chosen by GDS version: version 7 or later gets adGDS7. Both handle
    /// cells are filled from the arguments, the ID cell starts at zero, and no item buffer exists
    /// yet.
    /// </summary>
    protected internal void Init(System.IntPtr DbHandle, System.IntPtr TrHandle)
    {
      TARRAYDESCType AType;
      if ((GDS.Version) >= (((Borland.Delphi.Currency)7)))
        AType = TARRAYDESCType.adGDS7;
      else
        AType = TARRAYDESCType.adGDS;
      FStatusVector = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(80);
      FDbHandle = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(System.IntPtr.Size);
      global::System.Runtime.InteropServices.Marshal.WriteIntPtr(FDbHandle, DbHandle);
      FTrHandle = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(System.IntPtr.Size);
      global::System.Runtime.InteropServices.Marshal.WriteIntPtr(FTrHandle, TrHandle);
      FArrayDesc = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(Devart.IbDac.Units.IBCArrayUni.ARRAYDESC_LENGTH(AType));
      FDescAccessor = new TDescAccessor(AType, FArrayDesc);
      FDescAccessor.Clear();
      FArrayID = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(8);
      global::System.Runtime.InteropServices.Marshal.WriteInt64(FArrayID, 0);
      FArrayBuffer = System.IntPtr.Zero;
      FCached = false;
      FInternalItemType = 0;
      FNativeDesc = true;
      FModified = false;
      FFirstWrite = true;
    }

    /// <summary>
    /// Maps the descriptor's data type codes to the categories that the typed accessors and
    /// SetAsString test; 0 covers any code not listed.
    /// </summary>
    protected internal UInt16 GetInternalItemType()
    {
      UInt16 Result;
      switch ((FDescAccessor.DataType))
      {
        case 10:
        case 11:
        case 16:
        case 27:
          Result = 5;
          break;
        case 8:
          Result = 4;
          break;
        case 7:
          Result = 3;
          break;
        case 17:
          Result = 10;
          break;
        case 12:
          Result = 6;
          break;
        case 13:
          Result = 7;
          break;
        case 35:
          Result = 8;
          break;
        case 14:
        case 15:
        case 37:
        case 38:
        case 40:
        case 41:
          Result = 1;
          break;
        default:
          Result = 0;
          break;
      }
      return Result;
    }

    /// <summary>
    /// Returns the address of the ID cell itself, so whoever holds it can read or write the ID
    /// directly.
    /// </summary>
    protected internal IntPtr GetArrayIDPtr()
    {
      return FArrayID;
    }

    public TCustomIBCArray()
    {
    }

    public TCustomIBCArray(System.IntPtr DbHandle, System.IntPtr TrHandle)
    {
      Init(DbHandle, TrHandle);
    }

    /// <summary>
    /// The names are checked before Init, so an invalid name throws before any unmanaged block is
    /// allocated.
    /// </summary>
    public TCustomIBCArray(System.IntPtr DbHandle, System.IntPtr TrHandle, string TableName, string ColumnName)
    {
      if (string.IsNullOrEmpty(TableName))
        throw new Exception(Devart.IbDac.Units.IBCConstsUni.SInvalidTable);
      if (string.IsNullOrEmpty(ColumnName))
        throw new Exception(Devart.IbDac.Units.IBCConstsUni.SInvalidColumn);
      FTableName = TableName;
      FColumnName = ColumnName;
      Init(DbHandle, TrHandle);
    }

    /// <summary>
    /// The connection and transaction are stored before the names are checked. When either of them
    /// is null, Init runs with zero handles.
    /// </summary>
    public TCustomIBCArray(TGDSConnection Connection, TGDSTransaction Transaction, string TableName, string ColumnName)
    {
      FConnection = Connection;
      FTransaction = Transaction;
      if (string.IsNullOrEmpty(TableName))
        throw new Exception(Devart.IbDac.Units.IBCConstsUni.SInvalidTable);
      if (string.IsNullOrEmpty(ColumnName))
        throw new Exception(Devart.IbDac.Units.IBCConstsUni.SInvalidColumn);
      FTableName = TableName;
      FColumnName = ColumnName;
      if ((FConnection != null) && (FTransaction != null))
        Init(FConnection.GetDatabaseHandle(), FTransaction.GetTransactionHandle());
      else
        Init(System.IntPtr.Zero, System.IntPtr.Zero);
    }

    /// <summary>
    /// Frees each unmanaged block once, guarded by Disposed_. The descriptor is freed only when
    /// this object owns it, and the object type is freed along with it.
    /// </summary>
    public override void Destroy()
    {
      if (!(Disposed_))
      {
        FreeBuffer();
        global::System.Runtime.InteropServices.Marshal.FreeHGlobal(FArrayID);
        FDescAccessor.Free();
        if ((FArrayDesc != System.IntPtr.Zero) && (FNativeDesc))
          global::System.Runtime.InteropServices.Marshal.FreeHGlobal(FArrayDesc);
        global::System.Runtime.InteropServices.Marshal.FreeHGlobal(FStatusVector);
        global::System.Runtime.InteropServices.Marshal.FreeHGlobal(FDbHandle);
        global::System.Runtime.InteropServices.Marshal.FreeHGlobal(FTrHandle);
        this.ObjectType.Free();
        base.Destroy();
        Disposed_ = true;
      }
    }

    /// <summary>
    /// Drops the descriptor, freeing it if owned, and writes zero into the ID cell; the item buffer
    /// is kept.
    /// </summary>
    public override void Disconnect()
    {
      SetArrayDesc(global::System.IntPtr.Zero);
      ArrayID = 0;
    }

    /// <summary>
    /// Clears the descriptor, then asks the server to fill it for FTableName and FColumnName,
    /// passed as ANSI strings that the finally block frees. After Check succeeds, the full shape
    /// and the item category are taken from the new descriptor.
    /// </summary>
    public void GetArrayInfo()
    {
      FDescAccessor.Clear();
      IntPtr ACallerVar1;
      IntPtr ACallerVar2;
      ACallerVar1 = global::System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(FTableName);
      ACallerVar2 = global::System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(FColumnName);
      try
      {
        this.Check(GDS.isc_array_lookup_bounds(FStatusVector, FDbHandle, FTrHandle, ACallerVar1, ACallerVar2, FArrayDesc));
        FDescAccessor.Scale = ((sbyte)Math.Abs((int)FDescAccessor.Scale));
        ArrayDimensions = FDescAccessor.Dimensions;
        int I;
        int J;
        for (I = 0, J = FArrayDimensions - 1; I <= J; I++)
        {
          FArrayHighBounds[I] = FDescAccessor.GetHighBound(I);
          FArrayLowBounds[I] = FDescAccessor.GetLowBound(I);
        }
        FInternalItemType = GetInternalItemType();
      }
      finally
      {
        global::System.Runtime.InteropServices.Marshal.FreeHGlobal(ACallerVar1);
        global::System.Runtime.InteropServices.Marshal.FreeHGlobal(ACallerVar2);
      }
    }

    /// <summary>
    /// Sends a zeroed buffer, sized for the descriptor, with the ID reset to zero; the descriptor's
    /// DescVersion is set to 2 first. Uncached mode frees the buffer afterwards.
    /// </summary>
    public void CreateTemporaryArray()
    {
      AllocBuffer();
      SetArrayID(0);
      FDescAccessor.DescVersion = 2;
      WriteArray();
      if (!(FCached))
        FreeBuffer();
    }

    /// <summary>
    /// Reallocates and zeroes the buffer on every call, so unsaved edits in a cached buffer are
    /// lost, and then reads GetCachedSize bytes for the descriptor's current bounds.
    /// </summary>
    public void ReadArray()
    {
      AllocBuffer();
      IntPtr IArrayLength = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
      try
      {
        global::System.Runtime.InteropServices.Marshal.WriteInt32(IArrayLength, GetCachedSize());
        this.Check(GDS.isc_array_get_slice(FStatusVector, FDbHandle, FTrHandle, FArrayID, FArrayDesc, FArrayBuffer, IArrayLength));
      }
      finally
      {
        global::System.Runtime.InteropServices.Marshal.FreeHGlobal(IArrayLength);
      }
    }

    /// <summary>
    /// After the bounds are checked, the descriptor is narrowed to them and stays narrowed, so the
    /// buffer holds only the slice, with its first item at offset 0. GetItemsSlice and GetItemValue
    /// restore the full bounds in uncached mode. Each bound is truncated to a short.
    /// </summary>
    public void ReadArraySlice(params int[] Bounds)
    {
      Bounds = (int[])Bounds.Clone();
      CheckBounds(Bounds);
      FDescAccessor.Dimensions = ((short)(((((Bounds) != null) ? Bounds.Length : 0) - 1 + 1) / 2));
      int I;
      int J;
      for (I = 0, J = FDescAccessor.Dimensions - 1; I <= J; I++)
      {
        FDescAccessor.set_LowBound(I, ((short)Bounds[(I * 2)]));
        FDescAccessor[I] = ((short)Bounds[(I * 2 + 1)]);
      }
      ReadArray();
    }

    /// <summary>
    /// Turns each index into a pair of equal bounds. Example: indices (2, 3) become bounds (2, 2,
    /// 3, 3), a slice of one item.
    /// </summary>
    public void ReadArrayItem(params int[] Indices)
    {
      Indices = (int[])Indices.Clone();
      int I;
      int J;
      int[] FixedIndices;
      FixedIndices = new int[(((Indices) != null) ? Indices.Length : 0) * 2];
      for (I = 0, J = (((Indices) != null) ? Indices.Length : 0) - 1; I <= J; I++)
      {
        FixedIndices[(I * 2)] = Indices[I];
        FixedIndices[(I * 2 + 1)] = Indices[I];
      }
      ReadArraySlice(FixedIndices);
    }

    /// <summary>
    /// Sends the whole buffer, sized from the descriptor's current bounds.
    /// </summary>
    public void WriteArray()
    {
      PutArray(0, GetCachedSize());
    }

    public void WriteArraySlice(params int[] Bounds)
    {
      Bounds = (int[])Bounds.Clone();
      int Offset;
      int Size;
      int I;
      int J;
      TARRAYDESCType AType;
      IntPtr IFullDesc;
      // Does nothing when caching is off and no buffer is held, because there is no buffer to
      // take a slice from.
      if ((FCached) || (FArrayBuffer != System.IntPtr.Zero))
      {
        CheckBounds(Bounds);
        if ((GDS.Version) >= (((Borland.Delphi.Currency)7)))
          AType = TARRAYDESCType.adGDS7;
        else
          AType = TARRAYDESCType.adGDS;
        IFullDesc = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(Devart.IbDac.Units.IBCArrayUni.ARRAYDESC_LENGTH(AType));
        try
        {
          // A copy of the full descriptor is saved here and copied back in the inner finally
          // block, so the narrowing below is undone even when the put fails.
          Devart.Dac.Units.MemUtils.CopyBuffer(FArrayDesc, IFullDesc, ((uint)(Devart.IbDac.Units.IBCArrayUni.ARRAYDESC_LENGTH(AType))));
          try
          {
            FDescAccessor.Dimensions = ((short)(((((Bounds) != null) ? Bounds.Length : 0) - 1 + 1) / 2));
            for (I = 0, J = FDescAccessor.Dimensions - 1; I <= J; I++)
            {
              FDescAccessor.set_LowBound(I, ((short)Bounds[(I * 2)]));
              FDescAccessor[I] = ((short)Bounds[(I * 2 + 1)]);
            }
            // The offset is measured against the full shape, so in a full buffer the slice's first
            // item is read from its real position. Example: full bounds 1..10, Bounds (3, 5), item
            // size 4: offset 8 and size 12.
            Offset = GetSliceOffset(Bounds);
            Size = GetSliceSize(Bounds);
            PutArray(Offset, Size);
          }
          finally
          {
            Devart.Dac.Units.MemUtils.CopyBuffer(IFullDesc, FArrayDesc, ((uint)(Devart.IbDac.Units.IBCArrayUni.ARRAYDESC_LENGTH(AType))));
          }
        }
        finally
        {
          global::System.Runtime.InteropServices.Marshal.FreeHGlobal(IFullDesc);
        }
      }
    }

    /// <summary>
    /// Uncached mode sends a new zeroed buffer and frees it. Cached mode zeroes its existing buffer
    /// in place, makes no server call and leaves Modified unchanged.
    /// </summary>
    public void ClearArray()
    {
      if (!(Cached))
        AllocBuffer();
      else
        Devart.Dac.Units.MemUtils.FillChar(FArrayBuffer, GetCachedSize(), 0);
      if (!(Cached))
      {
        WriteArray();
        FreeBuffer();
      }
    }

    /// <summary>
    /// The size comparison runs before the descriptor is replaced, so a buffer sized for the old
    /// shape is freed when the shapes differ. The ID is copied after the handles because changing a
    /// handle resets the ID. The descriptor block is shared with Source without ownership, and when
    /// Source holds a buffer, GetCachedSize bytes of it are copied.
    /// </summary>
    public void Assign(TCustomIBCArray Source)
    {
      FCached = Source.FCached;
      if (GetCachedSize() != Source.GetCachedSize())
        FreeBuffer();
      DbHandle = Source.DbHandle;
      TrHandle = Source.TrHandle;
      FTableName = Source.FTableName;
      FColumnName = Source.FColumnName;
      ArrayID = Source.ArrayID;
      SetArrayDesc(Source.FArrayDesc);
      if (Source.FArrayBuffer != System.IntPtr.Zero)
      {
        if (FArrayBuffer == System.IntPtr.Zero)
          AllocBuffer();
        Devart.Dac.Units.MemUtils.CopyBuffer(Source.FArrayBuffer, FArrayBuffer, ((uint)(GetCachedSize())));
      }
    }

    /// <summary>
    /// Set by cached edits and cleared by a successful put.
    /// </summary>
    [Browsable(false)]
    public bool Modified
    {
      get
      {
        return FModified;
      }
    }

    /// <summary>
    /// See GetGDS; Init and the slice writers read its Version to choose the descriptor layout.
    /// </summary>
    [Browsable(false)]
    public TGDS GDS
    {
      get
      {
        return GetGDS();
      }
    }

    /// <summary>
    /// Reads and writes go through the handle cell; setting a different handle resets the ID.
    /// </summary>
    [Browsable(false)]
    public System.IntPtr DbHandle
    {
      get
      {
        return GetDbHandle();
      }
      set
      {
        SetDbHandle(value);
      }
    }

    [Browsable(false)]
    public System.IntPtr TrHandle
    {
      get
      {
        return GetTrHandle();
      }
      set
      {
        SetTrHandle(value);
      }
    }

    /// <summary>
    /// Setting a non-null connection also copies its database handle, which resets the ID when the
    /// handle differs.
    /// </summary>
    [Browsable(false)]
    public TGDSConnection Connection
    {
      get
      {
        return FConnection;
      }
      set
      {
        SetConnection(value);
      }
    }

    [Browsable(false)]
    public TGDSTransaction Transaction
    {
      get
      {
        return FTransaction;
      }
      set
      {
        SetTransaction(value);
      }
    }

    /// <summary>
    /// Setting a non-null type replaces the descriptor with the type's descriptor.
    /// </summary>
    [Browsable(false)]
    public TIBCArrayType ArrayType
    {
      get
      {
        return GetArrayType();
      }
      set
      {
        SetArrayType(value);
      }
    }

    [Browsable(false)]
    public string TableName
    {
      get
      {
        return FTableName;
      }
      set
      {
        SetTableName(value);
      }
    }

    [Browsable(false)]
    public string ColumnName
    {
      get
      {
        return FColumnName;
      }
      set
      {
        SetColumnName(value);
      }
    }

    /// <summary>
    /// Reads and writes the 8-byte unmanaged ID cell directly.
    /// </summary>
    [Browsable(false)]
    public long ArrayID
    {
      get
      {
        return GetArrayID();
      }
      set
      {
        SetArrayID(value);
      }
    }

    /// <summary>
    /// The setter checks the 0..16 range, resizes both bound arrays and updates the descriptor.
    /// </summary>
    [Browsable(false)]
    public int ArrayDimensions
    {
      get
      {
        return FArrayDimensions;
      }
      set
      {
        SetArrayDimensions(value);
      }
    }

    /// <summary>
    /// Indexed property named ArrayLowBound: the low bound of a zero-based dimension in the full
    /// shape, also written into the descriptor by the setter.
    /// </summary>
    [IndexerName("ArrayLowBound")]
    [Browsable(false)]
    public int this[int Dimension]
    {
      get
      {
        return GetArrayLowBound(Dimension);
      }
      set
      {
        SetArrayLowBound(Dimension, value);
      }
    }

    /// <summary>
    /// The high-bound counterpart of the indexer, exposed as a pair of accessor methods.
    /// </summary>
    [SpecialName]
    public int get_ArrayHighBound(int Dimension)
    {
      return GetArrayHighBound(Dimension);
    }

    [SpecialName]
    public void set_ArrayHighBound(int Dimension, int Value)
    {
      SetArrayHighBound(Dimension, Value);
    }

    [Browsable(false)]
    public int ArraySize
    {
      get
      {
        return GetArraySize();
      }
    }

    /// <summary>
    /// The setter throws when caching is turned off while a buffer is held.
    /// </summary>
    [Browsable(false)]
    public bool Cached
    {
      get
      {
        return FCached;
      }
      set
      {
        SetCached(value);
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
    /// Taken from the descriptor, so it can differ from ArrayDimensions while a slice is narrowed.
    /// </summary>
    [Browsable(false)]
    public int CachedDimensions
    {
      get
      {
        return GetCachedDimensions();
      }
    }

    [SpecialName]
    public int get_CachedLowBound(int Dimension)
    {
      return GetCachedLowBound(Dimension);
    }

    [SpecialName]
    public int get_CachedHighBound(int Dimension)
    {
      return GetCachedHighBound(Dimension);
    }

    [Browsable(false)]
    public int CachedSize
    {
      get
      {
        return GetCachedSize();
      }
    }

    /// <summary>
    /// The getter adds 2 for data type codes 37 and 38 but the setter stores the raw Length, so
    /// setting 10 for code 37 reads back 12.
    /// </summary>
    [Browsable(false)]
    public int ItemSize
    {
      get
      {
        return GetItemSize();
      }
      set
      {
        SetItemSize(value);
      }
    }

    [Browsable(false)]
    public int ItemScale
    {
      get
      {
        return GetItemScale();
      }
      set
      {
        SetItemScale(value);
      }
    }

    /// <summary>
    /// Reading runs GetItems and writing runs SetItems, so in uncached mode each access goes to the
    /// server.
    /// </summary>
    [Browsable(false)]
    [Borland.Vcl.Variant()]
    public object Items
    {
      [return: Borland.Vcl.Variant()]
      get
      {
        return GetItems();
      }
      [param: In()]
      [param: Borland.Vcl.Variant()]
      set
      {
        SetItems(value);
      }
    }

    /// <summary>
    /// Without a cached buffer, the slice is read into a buffer that holds only the slice. With a
    /// cached buffer, the slice is taken from the full buffer at its real offset. Uncached mode
    /// then restores the full bounds and frees the buffer.
    /// </summary>
    [return: Borland.Vcl.Variant()]
    public object GetItemsSlice(params int[] Bounds)
    {
      Bounds = (int[])Bounds.Clone();
      if ((!(FCached)) || (FArrayBuffer == System.IntPtr.Zero))
        ReadArraySlice(Bounds);
      object Result = BufToVarArray(Bounds);
      if (!(FCached))
      {
        RestoreArrayBounds();
        FreeBuffer();
      }
      return Result;
    }

    public void SetItemsSlice([In()] [Borland.Vcl.Variant()] object Values)
    {
      int I;
      int J;
      int[] FixedBounds;
      if ((Borland.Vcl.Units.Variants.VarIsEmpty(Values)) || (Borland.Vcl.Units.Variants.VarIsNull(Values)))
        ClearArray();
      else if (Borland.Vcl.Units.Variants.VarIsArray(Values))
      {
        // Uncached slice writes go through WriteArraySlice, using the buffer allocated here.
        if (!(FCached))
          AllocBuffer();
        // The bounds come from the variant itself, so its indices are array positions. Example: a
        // one-dimensional variant with bounds 3..5 writes items 3 to 5.
        FixedBounds = new int[Borland.Vcl.Units.Variants.VarArrayDimCount(Values) * 2];
        for (I = 0, J = ((((FixedBounds) != null) ? FixedBounds.Length : 0) - 1 + 1) / 2 - 1; I <= J; I++)
        {
          FixedBounds[(I * 2)] = Borland.Vcl.Units.Variants.VarArrayLowBound(Values, I + 1);
          FixedBounds[(I * 2 + 1)] = Borland.Vcl.Units.Variants.VarArrayHighBound(Values, I + 1);
        }
        CheckBounds(FixedBounds);
        VarArrayToBuf(Values);
        // Uncached mode sends only the slice and frees the buffer; cached mode only sets Modified.
        if (!(FCached))
        {
          WriteArraySlice(FixedBounds);
          FreeBuffer();
        }
        else
          FModified = true;
      }
      else
        throw new Exception(Devart.IbDac.Units.IBCConstsUni.SVarIsNotArray);
    }

    /// <summary>
    /// Uncached mode checks the indices against the full shape and reads just that item, which then
    /// sits at offset 0. Cached mode checks them against the descriptor, reads the whole array if
    /// no buffer is held, and finds the item's offset in the buffer.
    /// </summary>
    [return: Borland.Vcl.Variant()]
    public object GetItemValue(params int[] Indices)
    {
      Indices = (int[])Indices.Clone();
      int Item;
      if (!(FCached))
      {
        CheckArrayIndices(Indices);
        ReadArrayItem(Indices);
        Item = 0;
      }
      else
      {
        CheckCachedIndices(Indices);
        if (FArrayBuffer == System.IntPtr.Zero)
          ReadArray();
        Item = GetItemOffset(Indices);
      }
      object Result = BufItemToVariant(Item);
      // The slice read narrowed the descriptor, so uncached mode copies the full bounds back
      // before freeing the buffer.
      if (!(FCached))
      {
        RestoreArrayBounds();
        FreeBuffer();
      }
      return Result;
    }

    /// <summary>
    /// Copies the full shape back into the descriptor, undoing the narrowing done by
    /// ReadArraySlice.
    /// </summary>
    private void RestoreArrayBounds()
    {
      FDescAccessor.Dimensions = ((short)(FArrayDimensions));
      int I;
      int J;
      for (I = 0, J = FArrayDimensions - 1; I <= J; I++)
      {
        FDescAccessor.set_LowBound(I, ((short)FArrayLowBounds[I]));
        FDescAccessor[I] = ((short)FArrayHighBounds[I]);
      }
    }

    /// <summary>
    /// Uncached mode sends a single item to the server; cached mode writes it into the buffer and
    /// sets Modified. In cached mode IFullDesc stays Zero, so the finally block has nothing to
    /// restore and the preset AType is never used.
    /// </summary>
    public void SetItemValue(int[] Indices, [Borland.Vcl.Variant()] object Value)
    {
      Indices = (int[])Indices.Clone();
      int I;
      int J;
      TARRAYDESCType AType;
      int Item;
      IntPtr IFullDesc = global::System.IntPtr.Zero;
      AType = TARRAYDESCType.adGDS7;
      if (!(FCached))
      {
        if ((GDS.Version) >= (((Borland.Delphi.Currency)7)))
          AType = TARRAYDESCType.adGDS7;
        else
          AType = TARRAYDESCType.adGDS;
        // In uncached mode the descriptor is narrowed to one item, so a one-item buffer can be put
        // at offset 0. The saved copy is written back after the put, whether or not it succeeds.
        IFullDesc = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(Devart.IbDac.Units.IBCArrayUni.ARRAYDESC_LENGTH(AType));
        Devart.Dac.Units.MemUtils.CopyBuffer(FArrayDesc, IFullDesc, ((uint)(Devart.IbDac.Units.IBCArrayUni.ARRAYDESC_LENGTH(AType))));
        FDescAccessor.Dimensions = ((short)(((Indices) != null) ? Indices.Length : 0));
        for (I = 0, J = FDescAccessor.Dimensions - 1; I <= J; I++)
        {
          FDescAccessor.set_LowBound(I, ((short)Indices[I]));
          FDescAccessor[I] = ((short)Indices[I]);
        }
        AllocBuffer();
        Item = 0;
      }
      else
      {
        if (FArrayBuffer == System.IntPtr.Zero)
          AllocBuffer();
        Item = GetItemOffset(Indices);
      }
      try
      {
        VariantToBufItem(Value, Item);
        if (!(FCached))
        {
          PutArray(0, GetItemSize());
        }
      }
      finally
      {
        if (IFullDesc != (System.IntPtr.Zero))
        {
          Devart.Dac.Units.MemUtils.CopyBuffer(IFullDesc, FArrayDesc, ((uint)(Devart.IbDac.Units.IBCArrayUni.ARRAYDESC_LENGTH(AType))));
          global::System.Runtime.InteropServices.Marshal.FreeHGlobal(IFullDesc);
        }
      }
      if (!(FCached))
        FreeBuffer();
      else
        FModified = true;
    }

    /// <summary>
    /// Each typed getter returns an empty string, zero or a zero date when the item category does
    /// not match, and each typed setter does nothing in that case.
    /// </summary>
    public string GetItemAsString(params int[] Indices)
    {
      Indices = (int[])Indices.Clone();
      string Result;
      if ((FInternalItemType) == (1))
        Result = Convert.ToString(GetItemValue(Indices));
      else
        Result = "";
      return Result;
    }

    public void SetItemAsString(int[] Indices, string Value)
    {
      Indices = (int[])Indices.Clone();
      if ((FInternalItemType) == (1))
        SetItemValue(Indices, Value);
    }

    /// <summary>
    /// Category 25 reads the value directly, and category 1 is read through GetItemAsString.
    /// </summary>
    public string GetItemAsWideString(params int[] Indices)
    {
      Indices = (int[])Indices.Clone();
      string Result;
      if ((FInternalItemType) == (25))
        Result = Convert.ToString(GetItemValue(Indices));
      else if ((FInternalItemType) == (1))
        Result = GetItemAsString(Indices);
      else
        Result = "";
      return Result;
    }

    public void SetItemAsWideString(int[] Indices, string Value)
    {
      Indices = (int[])Indices.Clone();
      if (((FInternalItemType) == (1)) || ((FInternalItemType) == (25)))
        SetItemValue(Indices, Value);
    }

    public int GetItemAsInteger(params int[] Indices)
    {
      Indices = (int[])Indices.Clone();
      int Result;
      if ((FInternalItemType) == (4))
        Result = Convert.ToInt32(GetItemValue(Indices));
      else
        Result = 0;
      return Result;
    }

    public void SetItemAsInteger(int[] Indices, int Value)
    {
      Indices = (int[])Indices.Clone();
      if ((FInternalItemType) == (4))
        SetItemValue(Indices, Value);
    }

    /// <summary>
    /// The value is converted to Int32 first and then cast to Int16.
    /// </summary>
    public Int16 GetItemAsSmallInt(params int[] Indices)
    {
      Indices = (int[])Indices.Clone();
      Int16 Result;
      if ((FInternalItemType) == (3))
        Result = ((System.Int16)Convert.ToInt32(GetItemValue(Indices)));
      else
        Result = 0;
      return Result;
    }

    public void SetItemAsSmallInt(int[] Indices, Int16 Value)
    {
      Indices = (int[])Indices.Clone();
      if ((FInternalItemType) == (3))
        SetItemValue(Indices, Value);
    }

    public double GetItemAsFloat(params int[] Indices)
    {
      Indices = (int[])Indices.Clone();
      double Result;
      if ((FInternalItemType) == (5))
        Result = Convert.ToDouble(GetItemValue(Indices));
      else
        Result = 0;
      return Result;
    }

    public void SetItemAsFloat(int[] Indices, double Value)
    {
      Indices = (int[])Indices.Clone();
      if ((FInternalItemType) == (5))
        SetItemValue(Indices, Value);
    }

    /// <summary>
    /// Categories 6, 7 and 8 come from the data type codes 12, 13 and 35 in GetInternalItemType.
    /// </summary>
    public Borland.Delphi.TDateTime GetItemAsDateTime(params int[] Indices)
    {
      Indices = (int[])Indices.Clone();
      Borland.Delphi.TDateTime Result;
      switch ((FInternalItemType))
      {
        case 6:
        case 7:
        case 8:
          Result = ((Borland.Delphi.TDateTime)Convert.ToDateTime(GetItemValue(Indices)));
          break;
        default:
          Result = (Borland.Delphi.TDateTime)0;
          break;
      }
      return Result;
    }

    public void SetItemAsDateTime(int[] Indices, Borland.Delphi.TDateTime Value)
    {
      Indices = (int[])Indices.Clone();
      switch ((FInternalItemType))
      {
        case 6:
        case 7:
        case 8:
          SetItemValue(Indices, Value);
          break;
      }
    }

    /// <summary>
    /// Writing parses the text and stores its values item by item through SetAsString.
    /// </summary>
    [Browsable(false)]
    public string AsString
    {
      get
      {
        return GetAsString();
      }
      set
      {
        SetAsString(value);
      }
    }

    /// <summary>
    /// Fills items in row-major order, starting at the descriptor's low bounds, from the tokens
    /// returned by the lexer. A token of kind -105 is converted according to the item category, a
    /// token of kind -106 is accepted for string and boolean categories, and a category that does
    /// not fit either kind throws "Invalid value". After each value, IncCachedIndices moves to the
    /// next position and wraps back to the low bounds after the last one, so extra values overwrite
    /// from the start. In uncached mode each value is a separate server write.
    /// </summary>
    internal void SetAsString(string Value)
    {
      int[] Indices;
      int K;
      int K1;
      TIBCParser Lexer;
      string Cond;
      int LastCond;
      LastCond = 0;
      Indices = new int[FDescAccessor.Dimensions];
      for (K = 0, K1 = (((Indices) != null) ? Indices.Length : 0) - 1; K <= K1; ++K)
        Indices[K] = FDescAccessor.get_LowBound(K);
      Lexer = new TIBCParser(Value);
      try
      {
        Lexer.OmitBlank = true;
        Lexer.OmitComment = true;
        Lexer.ToBegin();
        // The first token is read before the loop; the loop stops when GetNext returns 0, and
        // tokens of any other kind are passed over without storing anything.
        K = Lexer.GetNext(out Cond);
        do
        {
          if ((LastCond == -106) || (LastCond == -105))
          {
            if (K == -102)
            {
              if ((Cond != ";") && (Cond != ")"))
                throw new Exception("");
            }
            else
              throw new Exception("");
          }
          else if (K == -105)
          {
            switch ((FInternalItemType))
            {
              case 3:
              case 4:
                SetItemValue(Indices, Borland.Vcl.Units.SysUtils.StrToInt(Cond));
                break;
              case 6:
              case 7:
              case 8:
                SetItemValue(Indices, Borland.Vcl.Units.SysUtils.StrToDateTime(Cond));
                break;
              case 5:
                SetItemValue(Indices, Borland.Vcl.Units.SysUtils.StrToFloat(Cond));
                break;
              case 10:
                SetItemValue(Indices, Borland.Vcl.Units.SysUtils.StrToBool(Cond, false));
                break;
              default:
                throw new Exception("Invalid value");
            }

            IncCachedIndices(Indices, this);
          }
          else if (K == -106)
          {
            switch ((FInternalItemType))
            {
              case 1:
                SetItemValue(Indices, Cond);
                break;
              case 10:
                SetItemValue(Indices, Borland.Vcl.Units.SysUtils.StrToBool(Cond, false));
                break;
              default:
                throw new Exception("Invalid value");
            }

            IncCachedIndices(Indices, this);
          }
          K = Lexer.GetNext(out Cond);
        }
        while (K != 0);
      }
      finally
      {
        Lexer.Free();
      }
    }

    /// <summary>
    /// Recursive row-major offset in items: each level adds (index - low bound) * SubCount, then
    /// multiplies SubCount by its own extent before moving to the dimension to its left. Example:
    /// bounds 1..3 and 1..4 with indices (2, 3) give 2 + 1 * 4 = 6.
    /// </summary>
    static private int CalcItemOffset([In()] TCustomIBCArray Self, int[] Indices, int Index, int SubCount)
    {
      int Result;
      Result = (Indices[Index] - Self.FDescAccessor.get_LowBound(Index)) * SubCount;
      if (Index != 0)
      {
        SubCount *= Self.FDescAccessor[Index] - Self.FDescAccessor.get_LowBound(Index) + 1;
        Result += CalcItemOffset(Self, Indices, Index - 1, SubCount);
      }
      return Result;
    }

    /// <summary>
    /// Moves the indices to the next position like an odometer: the last dimension counts up, and a
    /// dimension at its high bound goes back to its low bound and carries into the one to its left.
    /// After the last item, all indices return to the low bounds.
    /// </summary>
    static private void IncResultIndices(object Result, int[] Indices)
    {
      int I = Borland.Vcl.Units.Variants.VarArrayDimCount(Result) - 1;
      if (I >= 0)
      {
        do
        {
          if (Indices[I] == Borland.Vcl.Units.Variants.VarArrayHighBound(Result, I + 1))
            Indices[I] = Borland.Vcl.Units.Variants.VarArrayLowBound(Result, I + 1);
          else
          {
            Indices[I]++;
            break;
          }
          I--;
        }
        while (I != -1);
      }
    }

    /// <summary>
    /// Same odometer step as IncResultIndices, over the bounds of the source variant.
    /// </summary>
    static private void IncValuesIndices(object Values, int[] Indices)
    {
      int I = Borland.Vcl.Units.Variants.VarArrayDimCount(Values) - 1;
      if (I >= 0)
      {
        do
        {
          if (Indices[I] == Borland.Vcl.Units.Variants.VarArrayHighBound(Values, I + 1))
            Indices[I] = Borland.Vcl.Units.Variants.VarArrayLowBound(Values, I + 1);
          else
          {
            Indices[I]++;
            break;
          }
          I--;
        }
        while (I != -1);
      }
    }

    /// <summary>
    /// Odometer step that also writes bracket text: ")" for each dimension that wraps, ", " when
    /// the dimension to its left still has room, a "(" for each closed level unless this is the
    /// last item, and "; " between items of the last dimension. Example: for bounds 1..2 in two
    /// dimensions, with the caller writing "((" and the items a to d, the text becomes "((a; b),
    /// (c; d))".
    /// </summary>
    static private void IncStringIndices(object Values, int[] Indices, ref string Result, int ItemCount, int CurrentItem)
    {
      int Count;
      int K;
      int I;
      Count = 0;
      for (I = Borland.Vcl.Units.Variants.VarArrayDimCount(Values) - 1; I >= 0; I--)
      {
        if (Indices[I] == Borland.Vcl.Units.Variants.VarArrayHighBound(Values, I + 1))
        {
          Indices[I] = Borland.Vcl.Units.Variants.VarArrayLowBound(Values, I + 1);
          Result = Result + ")";
          Count++;
          if ((I > 0) && (Indices[I - 1] < Borland.Vcl.Units.Variants.VarArrayHighBound(Values, I)))
          {
            Result = Result + ", ";
            if (CurrentItem < (ItemCount - 1))
            {
              for (K = Count - 1; K >= 0; --K)
                Result = Result + "(";
              Count = 0;
            }
          }
        }
        else
        {
          Indices[I]++;
          if (I != (Borland.Vcl.Units.Variants.VarArrayDimCount(Values) - 1))
            break;
          Result = Result + "; ";
          break;
        }
      }
    }

    /// <summary>
    /// Odometer step over the descriptor's current bounds, used by SetAsString to move to the next
    /// item after each value.
    /// </summary>
    static private void IncCachedIndices(int[] Indices, [In()] TCustomIBCArray Self)
    {
      int I;
      for (I = Self.FDescAccessor.Dimensions - 1; I >= 0; I--)
      {
        if (Indices[I] == Self.FDescAccessor[I])
          Indices[I] = Self.FDescAccessor.get_LowBound(I);
        else
        {
          Indices[I]++;
          break;
        }
      }
    }
  }
}
