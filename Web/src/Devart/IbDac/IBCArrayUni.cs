/*
 * Reads and writes the fields of an unmanaged array descriptor, and builds a typed description of
 * an array column from it. TDescAccessor wraps a raw descriptor pointer and picks byte offsets by
 * layout, adGDS or adGDS7. TIBCArrayType allocates that descriptor, a status vector and two handle
 * slots in Init. Describe then fills the descriptor through isc_array_lookup_bounds and turns each
 * array dimension into a nested TIBCArrayType attribute, whose innermost level carries the scalar
 * element type. Destroy releases the unmanaged blocks.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Devart.Dac;
using Devart.Dac.Units;

namespace Devart.IbDac {

public partial class TDescAccessor {
  /// <summary>
  /// Unmanaged descriptor memory; the accessor neither allocates nor frees it, and every getter and
  /// setter reads or writes through it directly.
  /// </summary>
  public IntPtr FDesc;
  /// <summary>
  /// Selects the field layout; every offset used below differs between the two layouts.
  /// </summary>
  public TARRAYDESCType FArrayDescType;

  /// <summary>
  /// The adGDS layout has no version field, so it reports 1; adGDS7 keeps an Int16 version at
  /// offset 0.
  /// </summary>
  public short GetDescVersion() {
    short result;
    if (FArrayDescType == TARRAYDESCType.adGDS)
      result = 1;
    else
      result = Marshal.ReadInt16(FDesc, 0);
    return result;
  }

  /// <summary>
  /// Ignored for adGDS, which has nowhere to store a version.
  /// </summary>
  public void SetDescVersion(short Value) {
    if (FArrayDescType == TARRAYDESCType.adGDS7)
      Marshal.WriteInt16(FDesc, 0, Value);
  }

  /// <summary>
  /// Reads a zero-terminated ANSI string starting at offset 4 (adGDS) or 8 (adGDS7).
  /// </summary>
  public String GetColumnName() {
    int fieldOffset;
    if (FArrayDescType == TARRAYDESCType.adGDS)
      fieldOffset = 4;
    else
      fieldOffset = 8;

    return Marshal.PtrToStringAnsi((IntPtr)((long)FDesc + fieldOffset));
  }

  /// <summary>
  /// An empty or null value leaves the descriptor untouched. Otherwise at most 32 (adGDS) or 68
  /// (adGDS7) characters are copied and a zero byte is written right after them; for example "ID"
  /// under adGDS7 fills bytes 8 and 9 and puts the terminator at 10.
  /// </summary>
  public void SetColumnName(String Value) {
    int maxLength, fieldOffset;

    if (Value != "") {
      if (FArrayDescType == TARRAYDESCType.adGDS) {
        maxLength = 32;
        fieldOffset = 4;
      }
      else {
        maxLength = 68;
        fieldOffset = 8;
      }

      int length = Value != null ? Value.Length : 0;
      if (length > maxLength)
        length = maxLength;
      if (length > 0) {
        // The ANSI copy is a temporary unmanaged buffer, released in finally even if the copy
        // fails.
        var str = Marshal.StringToHGlobalAnsi(Value);
        try {
          MemUtils.CopyBuffer(str, (IntPtr)((long)FDesc + fieldOffset), (UInt32)(length));
        } finally {
          Marshal.FreeHGlobal(str);
        }
        Marshal.WriteByte(FDesc, fieldOffset + length, 0);
      }
    }
  }

  /// <summary>
  /// Same scheme as the column name, starting at offset 36 (adGDS) or 76 (adGDS7).
  /// </summary>
  public String GetRelationName() {
    int fieldOffset;

    if (FArrayDescType == TARRAYDESCType.adGDS)
      fieldOffset = 36;
    else
      fieldOffset = 76;

    return Marshal.PtrToStringAnsi((IntPtr)((long)FDesc + fieldOffset));
  }
  
  /// <summary>
  /// Mirrors SetColumnName with the relation-name offsets and the same 32 or 68 character limit;
  /// empty or null input writes nothing.
  /// </summary>
  public void SetRelationName(String value) {
    int maxLength, fieldOffset;

    if (value != "") {
      if (FArrayDescType == TARRAYDESCType.adGDS) {   
        maxLength = 32;
        fieldOffset = 36;
      }
      else {
        maxLength = 68;
        fieldOffset = 76;
      }

      int length = value != null ? value.Length : 0;
      if (length > maxLength)
        length = maxLength;
      if (length > 0) {
        var str = Marshal.StringToHGlobalAnsi(value);
        try {
          MemUtils.CopyBuffer(str, (IntPtr)((long)FDesc + fieldOffset), (UInt32)(length));
        } finally {
          Marshal.FreeHGlobal(str);
        }
        Marshal.WriteByte(FDesc, fieldOffset + length, 0);
      }
    }
  }
  
  /// <summary>
  /// Int16 element length at offset 2 (adGDS) or 6 (adGDS7).
  /// </summary>
  public Int16 GetLength() {
    int fieldOffset;
    if (FArrayDescType == TARRAYDESCType.adGDS)
      fieldOffset = 2;
    else
      fieldOffset = 6;

    return Marshal.ReadInt16(FDesc, fieldOffset);
  }
  
  public void SetLength(Int16 Value) {
    int fieldOffset;
    if (FArrayDescType == TARRAYDESCType.adGDS)
      fieldOffset = 2;
    else
      fieldOffset = 6;

    Marshal.WriteInt16(FDesc, fieldOffset, Value);
  }

  /// <summary>
  /// Number of dimensions, stored as Int16 at offset 68 (adGDS) or 144 (adGDS7).
  /// </summary>
  public Int16 GetDimensions() {
    int fieldOffset;
    if (FArrayDescType == TARRAYDESCType.adGDS)
      fieldOffset = 68;
    else
      fieldOffset = 144;

    return Marshal.ReadInt16(FDesc, fieldOffset);
  }

  public void SetDimensions(Int16 Value) {
    int fieldOffset;
    if (FArrayDescType == TARRAYDESCType.adGDS)
      fieldOffset = 68;
    else
      fieldOffset = 144;

    Marshal.WriteInt16(FDesc, fieldOffset, Value);
  }

  /// <summary>
  /// Bounds form a table of 4-byte entries starting at offset 72 or 148, one per zero-based
  /// dimension. Each entry holds the low bound in its first two bytes and the high bound in the
  /// next two. For Dimension 1 under adGDS7 the high bound is read at 148 + 4 + 2 = 154.
  /// </summary>
  public Int16 GetHighBound(int Dimension) {
    int fieldOffset;
    if (FArrayDescType == TARRAYDESCType.adGDS)
      fieldOffset = 72 + (Dimension << 2) + 2;
    else
      fieldOffset = 148 + (Dimension << 2) + 2;

    return Marshal.ReadInt16(FDesc, fieldOffset);
  }
  
  public void SetHighBound(int Dimension, Int16 Value) {
    int fieldOffset;
    if (FArrayDescType == TARRAYDESCType.adGDS)
      fieldOffset = 72 + (Dimension << 2) + 2;
    else
      fieldOffset = 148 + (Dimension << 2) + 2;

    Marshal.WriteInt16(FDesc, fieldOffset, Value);
  }
  
  /// <summary>
  /// Low bound of a dimension is the first two bytes of its 4-byte entry, e.g. offset 152 for
  /// Dimension 1 under adGDS7.
  /// </summary>
  public Int16 GetLowBound(int Dimension) {
    int fieldOffset;
    if (FArrayDescType == TARRAYDESCType.adGDS)
      fieldOffset = 72 + (Dimension << 2);
    else
      fieldOffset = 148 + (Dimension << 2);

    return Marshal.ReadInt16(FDesc, fieldOffset);
  }

  public void SetLowBound(int Dimension, Int16 Value) {
    int fieldOffset;
    if (FArrayDescType == TARRAYDESCType.adGDS)
      fieldOffset = 72 + (Dimension << 2);
    else
      fieldOffset = 148 + (Dimension << 2);

    Marshal.WriteInt16(FDesc, fieldOffset, Value);
  }
  
  /// <summary>
  /// Element type code as a single byte at offset 0 or 2; addArrayFields maps it to an attribute
  /// type.
  /// </summary>
  public Byte GetDataType() {
    int fieldOffset;
    if (FArrayDescType == TARRAYDESCType.adGDS)
      fieldOffset = 0;
    else
      fieldOffset = 2;

    return Marshal.ReadByte(FDesc, fieldOffset);
  }

  public void SetDataType(Byte Value) {
    int fieldOffset;
    if (FArrayDescType == TARRAYDESCType.adGDS)
      fieldOffset = 0;
    else
      fieldOffset = 2;

    Marshal.WriteByte(FDesc, fieldOffset, Value);
  }

  /// <summary>
  /// Scale is stored as a byte and reinterpreted as signed, so 0xFE reads back as -2.
  /// </summary>
  public SByte GetScale() {
    int fieldOffset;
    if (FArrayDescType == TARRAYDESCType.adGDS)
      fieldOffset = 1;
    else
      fieldOffset = 4;

    return (SByte)Marshal.ReadByte(FDesc, fieldOffset);
  }

  public void SetScale(SByte Value) {
    int fieldOffset;
    if (FArrayDescType == TARRAYDESCType.adGDS)
      fieldOffset = 1;
    else
      fieldOffset = 4;

    Marshal.WriteByte(FDesc, fieldOffset, (Byte)Value);
  }

  /// <summary>
  /// Repoints the accessor without changing its layout; the caller keeps ownership of both blocks.
  /// </summary>
  protected internal void SetDesc(IntPtr Desc) {
    FDesc = Desc;
  }

  public TDescAccessor(TARRAYDESCType ArrayDescType, IntPtr Desc) : base() {
    FDesc = Desc;
    FArrayDescType = ArrayDescType;
  }

  /// <summary>
  /// Zeroes the whole descriptor, taking its size for the current layout from ARRAYDESC_LENGTH.
  /// </summary>
  public void Clear() {
    MemUtils.FillChar(FDesc, Units.IBCArrayUni.ARRAYDESC_LENGTH(FArrayDescType), 0);
  }

  #region Properties

  [Browsable(false)]
  public Int16 DescVersion {
    get { return GetDescVersion(); }
    set { SetDescVersion(value); }
  }

  [Browsable(false)]
  public String ColumnName {
    get { return GetColumnName(); }
    set { SetColumnName(value); }
  }
  
  [Browsable(false)]
  public String RelationName {
    get { return GetRelationName(); }
    set { SetRelationName(value); }
  }

  [Browsable(false)]
  public Int16 Length {
    get { return GetLength(); }
    set { SetLength(value); }
  }

  [Browsable(false)]
  public Int16 Dimensions {
    get { return GetDimensions(); }
    set { SetDimensions(value); }
  }

  /// <summary>
  /// The indexer exposes high bounds under the name HighBound; low bounds have no indexer and are
  /// reached through get_LowBound and set_LowBound.
  /// </summary>
  [IndexerName("HighBound")]
  [Browsable(false)]
  public Int16 this[int Dimension] {
    get {
      return GetHighBound(Dimension);
    }
    set {
      SetHighBound(Dimension, value);
    }
  }
  
  public Int16 get_LowBound(int Dimension) {
    return GetLowBound(Dimension);
  }

  public void set_LowBound(int Dimension, Int16 Value) {
    SetLowBound(Dimension, Value);
  }

  [Browsable(false)]
  public Byte DataType {
    get { return GetDataType(); }
    set { SetDataType(value); }
  }

  [Browsable(false)]
  public SByte Scale {
    get { return GetScale(); }
    set { SetScale(value); }
  }

  #endregion Properties

  public void Free()
  {
    TObjectHelper.Free(this);
  }
  
  /// <summary>
  /// Runs the IBCArrayUni unit's static initialization before any member, such as Clear through
  /// ARRAYDESC_LENGTH, depends on it.
  /// </summary>
  static TDescAccessor()
  {
    RuntimeHelpers.RunClassConstructor(typeof(Units.IBCArrayUni).TypeHandle);
  }
}

public partial class TIBCArrayType : TObjectType {
  /// <summary>
  /// FDbHandle and FTrHandle point to unmanaged slots holding the actual handles, so the slot
  /// addresses themselves can be passed to isc_array_lookup_bounds.
  /// </summary>
  internal IntPtr FDbHandle;
  internal IntPtr FTrHandle;
  internal TGDSConnection FConnection;
  internal TGDSTransaction FTransaction;
  internal String FTableName;
  internal String FColumnName;
  /// <summary>
  /// 80-byte unmanaged status vector filled by native calls and read by Check.
  /// </summary>
  internal IntPtr FStatusVector;
  internal IntPtr FArrayDesc;
  internal TDescAccessor FDescAccessor;
  /// <summary>
  /// Low bound of the dimension this instance stands for; set from the descriptor in Describe or by
  /// the parent level in addArrayFields.
  /// </summary>
  internal Int32 FLowBound;
  internal TARRAYDESCType FADType;

  /// <summary>
  /// Uses the connection's GDS when one is set, otherwise the entry GDSList returns for an empty
  /// name.
  /// </summary>
  internal TGDS GetGDS() {
    if (FConnection != null)
      return FConnection.GDS;
    else
      return Units.IBCCallUni.GDSList.GetGDS("");
  }

  internal IntPtr GetDbHandle() {
    return Marshal.ReadIntPtr(FDbHandle);
  }

  /// <summary>
  /// Writes into the slot only when the handle actually differs.
  /// </summary>
  internal void SetDbHandle(IntPtr Value) {
    if (GetDbHandle() != Value)
      Marshal.WriteIntPtr(FDbHandle, Value);
  }

  internal IntPtr GetTrHandle() {
    return Marshal.ReadIntPtr(FTrHandle);
  }

  internal void SetTrHandle(IntPtr Value) {
    if (GetTrHandle() != Value)
      Marshal.WriteIntPtr(FTrHandle, Value);
  }

  /// <summary>
  /// The handle slot is updated before the reference is stored; assigning null clears the reference
  /// but keeps the last handle in the slot.
  /// </summary>
  internal void SetConnection(TGDSConnection Value) {
    if (Value != null)
      SetDbHandle(Value.GetDatabaseHandle());
    FConnection = Value;
  }

  internal void SetTransaction(TGDSTransaction Value) {
    if (Value != null)
      SetTrHandle(Value.GetTransactionHandle());
    FTransaction = Value;
  }

  /// <summary>
  /// A positive status from a native call raises EIBCError built from the SQL code and messages
  /// read out of the status vector; zero or negative returns silently.
  /// </summary>
  internal void Check(int Status) {
    int sqlCode;
    string errorMsg = null, sqlErrorMsg = null;
    int errorNumber = 0;

    if (Status > 0) {
      sqlCode = GDS.isc_sqlcode(FStatusVector);
      GDS.GetIBError(sqlCode, false, ref errorNumber, ref FStatusVector, ref errorMsg, ref sqlErrorMsg);
      throw new EIBCError(sqlCode, errorNumber, errorMsg, sqlErrorMsg);
    }
  }

  internal void SetLowBound([In]Int32 Value) {
    FLowBound = Value;
  }

  /// <summary>
  /// A client version of 7 or higher selects adGDS7. Allocates the status vector, both handle slots
  /// and a zeroed descriptor, which must exist before Describe or any handle property is used. With
  /// NeedDescribe false the descriptor stays zeroed until something fills it, as addArrayFields
  /// does by copying.
  /// </summary>
  protected internal unsafe void Init(IntPtr DbHandle, IntPtr TrHandle, String TableName, String ColumnName, Boolean NeedDescribe = true) {
    if (GDS.Version >= (Currency)7)
      FADType = TARRAYDESCType.adGDS7;
    else
      FADType = TARRAYDESCType.adGDS;

    FStatusVector = Marshal.AllocHGlobal(80);

    FDbHandle = Marshal.AllocHGlobal(sizeof(IntPtr));
    Marshal.WriteIntPtr(FDbHandle, DbHandle);

    FTrHandle = Marshal.AllocHGlobal(sizeof(IntPtr));
    Marshal.WriteIntPtr(FTrHandle, TrHandle);

    FArrayDesc = Marshal.AllocHGlobal(Units.IBCArrayUni.ARRAYDESC_LENGTH(FADType));
    FDescAccessor = new TDescAccessor(FADType, FArrayDesc);
    FDescAccessor.Clear();
    
    FTableName = TableName;
    FColumnName = ColumnName;

    if (NeedDescribe)
      Describe(TableName, ColumnName);
  }

  public TIBCArrayType(IntPtr DbHandle, IntPtr TrHandle, String TableName, String ColumnName, Boolean NeedDescribe = true) : base() {
    Init(DbHandle, TrHandle, TableName, ColumnName, NeedDescribe);
  }

  /// <summary>
  /// Unless both a connection and a transaction are given, the handle slots start as zero.
  /// </summary>
  public TIBCArrayType(TGDSConnection Connection, TGDSTransaction Transaction, String TableName, String ColumnName, Boolean NeedDescribe = true) : base() {
    FConnection = Connection;
    FTransaction = Transaction;

    if ((FConnection != null) && (FTransaction != null))
      Init(FConnection.GetDatabaseHandle(), FTransaction.GetTransactionHandle(), TableName, ColumnName, NeedDescribe);
    else
      Init(IntPtr.Zero, IntPtr.Zero, TableName, ColumnName, NeedDescribe);
  }

  /// <summary>
  /// Allocates nothing; Init has to run before the handles or descriptor are used.
  /// </summary>
  public TIBCArrayType() : base() {
  }

  /// <summary>
  /// Guarded by Disposed_, so a second call does nothing; frees the accessor before the memory it
  /// points to.
  /// </summary>
  public override void Destroy() {
    if (!Disposed_) {
      FDescAccessor.Free();
      Marshal.FreeHGlobal(FArrayDesc);
      Marshal.FreeHGlobal(FTrHandle);
      Marshal.FreeHGlobal(FDbHandle);
      Marshal.FreeHGlobal(FStatusVector);

      base.Destroy();
      Disposed_ = true;
    }
  }
  
  protected struct TDescribeNames
  {
    public String TableName;
    public String ColumnName;
  }

  /// <summary>
  /// Adds one attribute to ArrayType for the given 1-based dimension level and recurses until the
  /// last level. Self is the top-level type, supplying handles, names, element length and bounds.
  /// Example for bounds [1:3, 0:4]: Describe sets FSize 3 and LowBound 1, level 1 adds an attribute
  /// holding a child with LowBound 0 and FSize 5, and level 2 adds the element attribute to that
  /// child.
  /// </summary>
  private static unsafe void addArrayFields([In]ref TDescribeNames names, [In]TIBCArrayType Self, TIBCArrayType ArrayType, int Dimension) {
    TAttribute Attr = new TAttribute();
    ArrayType.FAttributes.Add(Attr);

    Attr.Owner = Self;
    // Attribute numbers are 1-based, taken from the count after the add.
    Attr.AttributeNo = (UInt16)(ArrayType.FAttributes.Count);
    // Only the magnitude of the signed descriptor scale is kept.
    Attr.Scale = (UInt16)Math.Abs((int)ArrayType.FDescAccessor.Scale);
    Attr.Length = (UInt16)Self.FDescAccessor.Length;

    // At the last level the attribute describes one element: the descriptor type code is mapped to
    // an attribute type and size, with several codes sharing one mapping.
    if (Dimension == ArrayType.FDescAccessor.Dimensions) {
      switch(ArrayType.FDescAccessor.DataType) {
        case 10:
        case 11:
        case 16:
        case 27:
        {
          Attr.DataType = 5;
          Attr.Size = sizeof(double);
        }
        break;
        case 8: {
          Attr.DataType = 4;
          Attr.Size = sizeof(Int32);
        }
        break;
        case 7: {
          Attr.DataType = 3;
          Attr.Size = sizeof(Int16);
        }   
        break;
        case 17: {
          Attr.DataType = 10;
          Attr.Size = sizeof(Int16);
        }
        break;
        case 12: {
          Attr.DataType = 6;
          Attr.Size = (UInt16)sizeof(TDateTime);
        }
        break;
        case 13: {
          Attr.DataType = 7;
          Attr.Size = (UInt16)sizeof(TDateTime);
        }
        break;
        case 35: 
        {
          Attr.DataType = 8;
          Attr.Size = (UInt16)sizeof(TDateTime);
        }
        break;
        case 14:
        case 15:
        case 37:
        case 38:
        case 40:
        case 41: {
          // These codes take the element length plus one byte as their size.
          Attr.DataType = 1;
          Attr.Size = (UInt16)(Attr.Length + 1);
        }
        break;
        default: {
          // Unlisted codes get type 0 and keep the default size.
          Attr.DataType = 0;
        }
        break;
      }
    } else {
      // Earlier levels become nested array attributes holding a pointer-sized reference to a child
      // created without describing.
      Attr.DataType = 17;
      Attr.Size = (UInt16)sizeof(IntPtr);

      if ((Self.FConnection != null) && (Self.FTransaction != null))
        Attr.ObjectType = new TIBCArrayType(Self.FConnection, Self.FTransaction, Self.FTableName, Self.FColumnName, false);
      else
        Attr.ObjectType = new TIBCArrayType(Self.DbHandle, Self.TrHandle, Self.FTableName, Self.FColumnName, false);
      
      (Attr.ObjectType as TIBCArrayType).FName = names.TableName + "." + names.ColumnName;

      // The child receives the full descriptor, so its element type and remaining bounds match the
      // parent.
      MemUtils.CopyBuffer(ArrayType.FArrayDesc, (Attr.ObjectType as TIBCArrayType).FArrayDesc, (UInt32)Units.IBCArrayUni.ARRAYDESC_LENGTH(Self.FADType));
      
      (Attr.ObjectType as TIBCArrayType).LowBound = Self.FDescAccessor.get_LowBound(Dimension);
      (Attr.ObjectType as TIBCArrayType).FSize = Self.FDescAccessor[Dimension] - Self.FDescAccessor.get_LowBound(Dimension) + 1;

      (Attr.ObjectType as TIBCArrayType).FDataType = 17;

      // Each call adds exactly one attribute; recursion ends once Dimension reaches Dimensions.
      addArrayFields(ref names, Self, Attr.ObjectType as TIBCArrayType, Dimension + 1);
    }
  }

  #region Methods

  /// <summary>
  /// Clears earlier attributes, looks the bounds up in the database for the table and column, and
  /// rebuilds the attribute tree, so repeated calls replace rather than add.
  /// </summary>
  public void Describe(String TableName, String ColumnName) {
    var names = new TDescribeNames();
    
    names.ColumnName = ColumnName;
    names.TableName = TableName;

    ClearAttributes();

    IntPtr TableNamePtr = Marshal.StringToHGlobalAnsi(names.TableName);
    IntPtr ColumnNamePtr = Marshal.StringToHGlobalAnsi(names.ColumnName);
    try {
      // Check throws on failure, and finally still frees both ANSI name copies.
      Check(GDS.isc_array_lookup_bounds(FStatusVector, FDbHandle, FTrHandle, TableNamePtr, ColumnNamePtr, FArrayDesc));
    } finally {
      Marshal.FreeHGlobal(TableNamePtr);
      Marshal.FreeHGlobal(ColumnNamePtr);
    }
      
    FName = names.TableName + "." + names.ColumnName;
            
    // The outermost dimension sets this instance's size and low bound, e.g. bounds 1..10 give
    // FSize 10 and LowBound 1; inner dimensions become nested attributes. Zero dimensions leave
    // size 0 and no attributes.
    if (FDescAccessor.Dimensions > 0) {
      FSize = FDescAccessor[0] - FDescAccessor.get_LowBound(0) + 1;
      FLowBound = FDescAccessor.get_LowBound(0);       
      FDataType = 17;      
      addArrayFields(ref names, this, this, 1);
    } else
      FSize = 0;
  }


  #endregion Methods

  #region Properties
  
  [Browsable(false)]
  public TGDS GDS { 
    get { return GetGDS(); }
  }

  [Browsable(false)]
  public IntPtr DbHandle {
    get { return GetDbHandle(); }
    set { SetDbHandle(value); }
  }

  [Browsable(false)]
  public IntPtr TrHandle {
    get { return GetTrHandle(); }
    set { SetTrHandle(value); }
  }

  [Browsable(false)]
  public TGDSConnection Connection {
    get { return FConnection; }
    set { SetConnection(value); }
  }

  [Browsable(false)]
  public TGDSTransaction Transaction {
    get { return FTransaction; }
    set { SetTransaction(value); }
  }

  [Browsable(false)]
  public IntPtr ArrayDesc {
    get { return FArrayDesc; }
  }
  
  [Browsable(false)]
  public Int32 LowBound {
    get { return FLowBound; }
    set { SetLowBound(value); }
  }

  #endregion Properties
  
  /// <summary>
  /// Forces the IBCArrayUni unit's static setup to run before this type is used.
  /// </summary>
  static TIBCArrayType()
  {
    RuntimeHelpers.RunClassConstructor(typeof(Units.IBCArrayUni).TypeHandle);
  }
}
}
