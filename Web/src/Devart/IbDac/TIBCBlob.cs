/*
 * Connects a server blob to the cached in-memory blob of the base class. The blob ID, handle,
 * status vector and database and transaction handles live in unmanaged cells, and every native GDS
 * call receives pointers to them. AllocBlob opens an existing blob for reading, or creates a new
 * one, and loads its length and segment info. It first rebuilds the parameter buffer if a subtype,
 * charset or storage setting changed. Reads use the base cache unless caching is off. Property
 * setters record changes in flags that the next AllocBlob or info load consumes.
 */
using Devart.Dac.Units;
using Devart.IbDac.Units;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Devart.IbDac {

[Borland.Delphi.TUnitName("Devart.IbDac.IBCClassesUni")]
public partial class TIBCBlob: Devart.Dac.TCompressedBlob
{
  /// <summary>
  /// Tags and the stream storage value written into the parameter buffer by CreateBPB. Each tag is
  /// followed by a length byte of 1 and one value byte.
  /// </summary>
  const byte isc_bpb_type = 1;
  const byte isc_bpb_target_type = 2;
  const byte isc_bpb_storage = 3;
  const byte isc_bpb_source_interp = 4;
  const byte isc_bpb_target_interp = 5;
  const byte isc_bpb_storage_stream = 1;

  /// <summary>
  /// Uses raw database and transaction handles with no connection objects. GetGDS then falls back
  /// to the shared GDS list.
  /// </summary>
  public TIBCBlob(System.IntPtr DbHandle, System.IntPtr TrHandle) : base(false)
  {
    Init(DbHandle, TrHandle);
  }
  
  /// <summary>
  /// If either object is null, both stored handles start as zero until SetConnection and
  /// SetTransaction supply them.
  /// </summary>
  public TIBCBlob(TGDSConnection Connection, TGDSTransaction Transaction) : base(false)
  {
    FConnection = Connection;
    FTransaction = Transaction;
    if ((FConnection != null) && (FTransaction != null))
    {
      Init(FConnection.GetDatabaseHandle(), FTransaction.GetTransactionHandle());
    }
    else
    {
      Init(System.IntPtr.Zero, System.IntPtr.Zero);
    }
  }
  
  /// <summary>
  /// Disposed_ makes a second call do nothing. FreeBlob runs first because closing the native blob
  /// still needs FStatusVector and FHandle, which are freed right after it.
  /// </summary>
  public override void Destroy()
  {
    if (!Disposed_)
    {
      FreeBlob();
      System.Runtime.InteropServices.Marshal.FreeHGlobal(this.FID);
      System.Runtime.InteropServices.Marshal.FreeHGlobal(this.FHandle);
      System.Runtime.InteropServices.Marshal.FreeHGlobal(this.FStatusVector);
      System.Runtime.InteropServices.Marshal.FreeHGlobal(this.FDbHandle);
      System.Runtime.InteropServices.Marshal.FreeHGlobal(this.FTrHandle);
      base.Destroy();
      Disposed_ = true;
    }
  }
  
  /// <summary>
  /// Does nothing to the handle if one is already open, so repeated calls reuse it. Read=true opens
  /// the blob named by FID and raises on a zero ID. Read=false zeroes FID and passes it to the
  /// create call. Either way the handle is marked native, so CloseBlob will close it.
  /// </summary>
  public void AllocBlob([System.Runtime.InteropServices.DefaultParameterValue(true)] bool Read)
  {
    if (System.Runtime.InteropServices.Marshal.ReadIntPtr(this.FHandle) == System.IntPtr.Zero)
    {
      CheckDatabase();
      CheckTransaction();
      // The parameter buffer is rebuilt only when a setter changed a setting since the last build.
      if (FParamsChanged)
      {
        CreateBPB();
        FParamsChanged = false;
      }
      if (Read)
      {
        if (System.Runtime.InteropServices.Marshal.ReadInt64(this.FID) != 0)
        {
          Check(GDS.isc_open_blob2.Invoke(this.FStatusVector, this.FDbHandle, this.FTrHandle, this.FHandle, this.FID, (short)FBPBLength, FBPB));
        }
        else
        {
          IBCErrorUni.RaiseError(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(IBCConstsUni), "Devart.IbDac.IBCConstsUni:SCantReadEmptyBlobID"));
        }
      }
      else
      {
        System.Runtime.InteropServices.Marshal.WriteInt64(this.FID, 0);
        Check(GDS.isc_create_blob2.Invoke(this.FStatusVector, this.FDbHandle, this.FTrHandle, this.FHandle, this.FID, (short)FBPBLength, FBPB));
      }
      FNativeHandle = true;
    }
    // Info is loaded even when the handle was already open, as long as it has not been read since
    // the last close.
    if (Read && !FInfoReaded)
    {
      GetBlobInfo();
    }
  }

  /// <summary>
  /// A handle given from outside through SetHandle is not native, so it is only forgotten, never
  /// closed on the server. Clearing FInfoReaded makes the next CheckInfo reopen the blob and query
  /// it again.
  /// </summary>
  public void CloseBlob()
  {
    if (System.Runtime.InteropServices.Marshal.ReadIntPtr(this.FHandle) != System.IntPtr.Zero)
    {
      if (FNativeHandle)
      {
        Check(GDS.isc_close_blob.Invoke(this.FStatusVector, this.FHandle));
      }
      System.Runtime.InteropServices.Marshal.WriteIntPtr(this.FHandle, System.IntPtr.Zero);
      FInfoReaded = false;
      FNativeHandle = false;
    }
  }
  
  /// <summary>
  /// Afterwards IsInit is false, so LengthBlob reports 0 and reading needs a new ID.
  /// </summary>
  public override void FreeBlob()
  {
    CloseBlob();
    System.Runtime.InteropServices.Marshal.WriteInt64(this.FID, 0);
  }
  
  public override void Disconnect()
  {
    FreeBlob();
  }
  
  public bool IsInit()
  {
    return !(System.Runtime.InteropServices.Marshal.ReadInt64(this.FID) == 0);
  }
  
  /// <summary>
  /// A zero ID or a zero length clears FNeedReadBlob, since there is nothing left to fetch.
  /// Otherwise CheckInfo may open the blob just to learn its length, which is then cast to int.
  /// </summary>
  public int LengthBlob()
  {
    int Result;
    CheckDatabase();
    CheckTransaction();
    if (IsInit())
    {
      CheckInfo();
      Result = (int)(FBlobLength);
      if (Result == 0)
      {
        FNeedReadBlob = false;
      }
    }
    else
    {
      Result = 0;
      FNeedReadBlob = false;
    }
    return Result;
  }
  
  /// <summary>
  /// With the cache on, the base class serves the bytes. With it off and a nonzero ID, a segmented
  /// blob is loaded whole by ReadBlob, the cache is switched on, and the call repeats down the
  /// cached path. A stream blob instead seeks to Position and copies up to Count bytes straight
  /// into Dest, returning how many arrived. A zero ID returns 0.
  /// </summary>
  public override uint Read(uint Position, uint Count, System.IntPtr Dest)
  {
    uint Result = 0;
    int m;
    uint i;
    ushort l;
    if (!Cached)
    {
      CheckAlloc();
      CheckDatabase();
      CheckTransaction();

      if (IsInit())
      {
        if (!FStreamed)
        {
          ReadBlob();
          Cached = true;
          Result = Read(Position, Count, Dest);
        }
        else
        {
          // Two bytes hold the 16-bit segment length and four bytes hold the 32-bit position
          // reported by the seek.
          System.IntPtr SegLength = System.Runtime.InteropServices.Marshal.AllocHGlobal(2);
          System.IntPtr SegPos = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
          try
          {
            
            Check(GDS.isc_seek_blob.Invoke(FStatusVector, FHandle, 0, (int)(Position), SegPos));
            // The seek reports where it landed. Any position other than the one requested raises
            // rather than reading from the wrong offset.
            if (System.Runtime.InteropServices.Marshal.ReadInt32(SegPos) != ((int)(Position)))
            {
              IBCErrorUni.RaiseError(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(IBCConstsUni), "Devart.IbDac.IBCConstsUni:SCantSetReadPosition"));
            }
            i = 0;
            // This loop is bounded by the bytes actually returned, not by the bytes requested. If
            // the blob ends before Count, the end status from isc_get_segment ends the loop and
            // the bytes read so far are returned.
            while (Count - i > 0)
            {
              // Each call asks for at most PieceSize bytes. Example: Count 40000 with PieceSize
              // 16384 requests 16384, then 16384, then 7232.
              if (Count - i > PieceSize)
              {
                l = (ushort)(PieceSize);
              }
              else
              {
                l = (ushort)(Count - i);
              }
              m = GDS.isc_get_segment.Invoke(FStatusVector, FHandle, SegLength, l, Dest + (int)(i));
              // i advances by the length actually returned, which can be less than the length
              // requested.
              i = i + (ushort)(System.Runtime.InteropServices.Marshal.ReadInt16(SegLength));
              // Error code 335544366 from isc_get_segment is tolerated because the loop continues
              // with the length reported in SegLength. Any other nonzero status is raised through
              // Check, and a status that Check does not raise ends the loop.
              if ((m != 0) && (System.Runtime.InteropServices.Marshal.ReadInt32(FStatusVector, 4) != 335544366))
              {
                Check(m);
                break;
              }
            }
            Result = i;
          }
          finally
          {
            System.Runtime.InteropServices.Marshal.FreeHGlobal(SegLength);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(SegPos);
          }
        }
      }
    }
    else
    {
      Result = base.Read(Position, Count, Dest);
    }
    return Result;
  }
  
  /// <summary>
  /// Writes go to the in-memory copy, so caching is switched on first. Through SetCached, this
  /// loads the server blob into memory before the write is applied.
  /// </summary>
  public override void Write(uint Position, uint Count, System.IntPtr Source)
  {
    Cached = true;
    base.Write(Position, Count, Source);
  }
  
  public override void Clear()
  {
    // Cleared content no longer needs the server data, so pending loading is dropped.
    FNeedReadBlob = false;
    base.Clear();
  }
  
  public override void Truncate(uint NewSize)
  {
    // Truncating to zero discards everything, so nothing needs loading. Any other size loads the
    // server content first through CheckValue, so the kept prefix is real data.
    if (NewSize == 0)
      FNeedReadBlob = false;
    else
      CheckValue();
    base.Truncate(NewSize);
  }

  static TIBCBlob()
  {
    // Forces the static constructor of IBCClassesUni to run before this class is used.
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(IBCClassesUni).TypeHandle);
  }

  public TIBCBlob([System.Runtime.InteropServices.DefaultParameterValue(false)] bool IsUnicode) : base(IsUnicode)
  {
  }

  /// <summary>
  /// Eight-byte unmanaged cell holding the blob ID. Zero means no blob is assigned.
  /// </summary>
  internal System.IntPtr FID;

  /// <summary>
  /// Pointer-sized unmanaged cell through which native calls read and write the blob handle. Zero
  /// means no open blob.
  /// </summary>
  internal System.IntPtr FHandle;

  /// <summary>
  /// 80-byte unmanaged status vector. Check and Read take error details from it.
  /// </summary>
  internal System.IntPtr FStatusVector;

  internal System.IntPtr FDbHandle;

  internal System.IntPtr FTrHandle;

  internal TGDSConnection FConnection;

  internal TGDSTransaction FTransaction;

  /// <summary>
  /// True once GetBlobInfo has filled length, segment count, maximum segment size and the streamed
  /// flag. It is reset on close and when Streamed changes.
  /// </summary>
  internal bool FInfoReaded;

  internal uint FBlobLength;

  internal uint FNumSegments;

  internal ushort FMaxSegmentSize;

  /// <summary>
  /// True only for a handle opened or created by AllocBlob, which limits CloseBlob to closing those
  /// handles.
  /// </summary>
  internal bool FNativeHandle;

  internal bool FCached;

  /// <summary>
  /// Parameter buffer sent to open and create. Only its first FBPBLength bytes are passed, and a
  /// length of 0 sends no parameters.
  /// </summary>
  internal byte[] FBPB;

  internal int FBPBLength;

  internal bool FParamsChanged;

  internal bool FStreamed;

  internal bool FSubTypeChanged;

  internal bool FConversionSubTypeChanged;

  /// <summary>
  /// Only written into the buffer once FSubTypeChanged is set by the setter.
  /// </summary>
  internal int FSubType;

  /// <summary>
  /// -1 means unset and is left out of the buffer. Init sets this default, and the conversion
  /// charset uses the same rule.
  /// </summary>
  internal int FCharsetID;

  internal int FConversionSubType;

  internal int FConversionCharsetID;

  /// <summary>
  /// While true, GetSize asks the server for the length and CheckValue loads the content. It is
  /// cleared whenever the content is known to be empty or discarded.
  /// </summary>
  protected internal System.Boolean FNeedReadBlob;
  
  /// <summary>
  /// Grows FBPB to the next multiple of 128 above NeededSize and writes the new size back to
  /// BPBSize. Example: NeededSize 200 with BPBSize 128 gives 200/128+1 = 2, shifted left by 7 =
  /// 256. Smaller needs leave the buffer untouched.
  /// </summary>
  static void SetBufferSize([In] TIBCBlob Self, int NeededSize, ref int BPBSize) {
    if (BPBSize < NeededSize) {
      BPBSize = NeededSize / 128 + 1;
      BPBSize = BPBSize << 7;
      System.Array.Resize(ref Self.FBPB, BPBSize);
    }
  }

  /// <summary>
  /// Reads a 1, 2 or 4 byte integer at OffSet. Any other size reads 8 bytes and truncates the
  /// result to int.
  /// </summary>
  static int ReadIBInt(System.IntPtr Info, int OffSet, int Size) {
    int Result;
    switch (Size) {
      case 1 : Result = System.Runtime.InteropServices.Marshal.ReadByte(Info, OffSet);
               break;
      case 2 : Result = System.Runtime.InteropServices.Marshal.ReadInt16(Info, OffSet);
               break;
      case 4 : Result = System.Runtime.InteropServices.Marshal.ReadInt32(Info, OffSet);
               break;
      default: Result = (int)System.Runtime.InteropServices.Marshal.ReadInt64(Info, OffSet);
               break;
    }
    return Result;
  }

  internal long GetID() {
    return System.Runtime.InteropServices.Marshal.ReadInt64(this.FID);
  }
  
  internal System.IntPtr GetHandle() {
    return System.Runtime.InteropServices.Marshal.ReadIntPtr(this.FHandle);
  }
  
  internal System.IntPtr GetDbHandle() {
    return System.Runtime.InteropServices.Marshal.ReadIntPtr(this.FDbHandle);
  }
  
  internal System.IntPtr GetTrHandle() {
    return System.Runtime.InteropServices.Marshal.ReadIntPtr(this.FTrHandle);
  }
  
  /// <summary>
  /// A new ID first closes any open blob, so the handle never refers to a blob other than FID.
  /// Setting the same value does nothing.
  /// </summary>
  internal void SetID(long Value) {
    if (System.Runtime.InteropServices.Marshal.ReadInt64(FID) != Value) {
      FreeBlob();
      System.Runtime.InteropServices.Marshal.WriteInt64(this.FID, Value);
    }
  }

  /// <summary>
  /// A nonzero outside handle is stored as non-native, so CloseBlob forgets it without closing it.
  /// </summary>
  internal void SetHandle(System.IntPtr Value) {

    if (System.Runtime.InteropServices.Marshal.ReadIntPtr(this.FHandle) != Value) {
      FreeBlob();
      System.Runtime.InteropServices.Marshal.WriteIntPtr(this.FHandle, Value);
      if (System.Runtime.InteropServices.Marshal.ReadIntPtr(this.FHandle) != System.IntPtr.Zero) {
        FNativeHandle = false;
      }
    }
  }

  internal void SetDbHandle(System.IntPtr Value) {
    System.Runtime.InteropServices.Marshal.WriteIntPtr(this.FDbHandle, Value);
  }

  internal void SetTrHandle(System.IntPtr Value) {
    System.Runtime.InteropServices.Marshal.WriteIntPtr(this.FTrHandle, Value);
  }

  /// <summary>
  /// A null value clears the object but keeps the previously stored database handle. The same holds
  /// for SetTransaction.
  /// </summary>
  internal void SetConnection(TGDSConnection Value) {

    if (Value != null) {
      SetDbHandle(Value.GetDatabaseHandle());
    }
    FConnection = Value;
  }

  internal void SetTransaction(TGDSTransaction Value) {
    
    if (Value != null) {
      SetTrHandle(Value.GetTransactionHandle());
    }
    FTransaction = Value;
  }

  internal void SetSubType(int Value) {
    
    FSubTypeChanged = true;
    FParamsChanged = true;
    FSubType = Value;
  }

  internal void SetCharsetID(int Value) {
    FParamsChanged = true;
    FCharsetID = Value;
  }

  internal void SetConversionSubType(int Value) {

    FConversionSubTypeChanged = true;
    FParamsChanged = true;
    FConversionSubType = Value;
  }

  internal void SetConversionCharsetID(int Value) {

    FParamsChanged = true;
    FConversionCharsetID = Value;
  }

  /// <summary>
  /// Turning streaming off is refused while a handle is open. Any change forces the parameter
  /// buffer to be rebuilt and the info to be reread on the next open.
  /// </summary>
  internal void SetStreamed(bool Value) {
    
    if (FStreamed != Value) {
      if (!Value)
        if (GetHandle() != System.IntPtr.Zero) {
          IBCErrorUni.RaiseError(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(IBCConstsUni), "Devart.IbDac.IBCConstsUni:SCannotChangeStreamed"));
        }
      FStreamed = Value;
      FParamsChanged = true;
      FInfoReaded = false;
    }
  }

  /// <summary>
  /// Disabling the cache is refused once the base class holds data. Enabling it loads the whole
  /// blob through ReadBlob before FCached becomes true.
  /// </summary>
  internal void SetCached([System.Runtime.InteropServices.In] bool Value) {
    
    if (FCached != Value) {
      if (!Value) {
        if (FirstPiece() != System.IntPtr.Zero) {
          IBCErrorUni.RaiseError(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(IBCConstsUni), "Devart.IbDac.IBCConstsUni:SCannotDisableBlobCache"));
        }
      }
      else {
        ReadBlob();
      }
      FCached = Value;
    }
  }

  // <summary>Gets TGDS instance. If Connection is assigned, returns Connection.GDS. Otherwise calls GetGDS of TGDSList class.</summary>
  internal TGDS GetGDS() {
    TGDS Result;
    
    if (FConnection != null)
      Result = FConnection.FGDS;
    else
      Result = IBCCallUni.GDSList.GetGDS("");
    return Result;
  }

  /// <summary>
  /// Each unmanaged cell allocated here is freed in Destroy. FParamsChanged starts true, so the
  /// first AllocBlob builds the parameter buffer. The cache starts on and PieceSize starts at
  /// 16384.
  /// </summary>
  protected internal void Init(System.IntPtr DbHandle, System.IntPtr TrHandle) {

    FID = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(System.Int64));
    System.Runtime.InteropServices.Marshal.WriteInt64(this.FID, 0);
    FHandle = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.IntPtr.Size);
    System.Runtime.InteropServices.Marshal.WriteIntPtr(this.FHandle, System.IntPtr.Zero);
    FStatusVector = System.Runtime.InteropServices.Marshal.AllocHGlobal(80);
    FDbHandle = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.IntPtr.Size);
    FTrHandle = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.IntPtr.Size);
    System.Runtime.InteropServices.Marshal.WriteIntPtr(this.FDbHandle, DbHandle);
    System.Runtime.InteropServices.Marshal.WriteIntPtr(this.FTrHandle, TrHandle);
    PieceSize = 16384;
    FCharsetID = -1;
    FConversionCharsetID = -1;
    FCached = true;
    FParamsChanged = true;
  }
  
  protected internal System.IntPtr GetIDPtr() {
    return FID;
  }
  
  /// <summary>
  /// Only a positive status raises. Zero or a negative status returns quietly. On error, the SQL
  /// code and message are taken from the status vector and thrown as EIBCError.
  /// </summary>
  protected internal void Check(int Status) {
    
    int SQLCode;
    System.String Message = null;
    System.String ErrorName = null;
    int Code = 0;
    
    if (Status > 0) {
      SQLCode = GDS.isc_sqlcode.Invoke(FStatusVector);
      GDS.GetIBError(SQLCode, false, ref Code, ref FStatusVector, ref ErrorName, ref Message);
      throw new EIBCError(SQLCode, Code, ErrorName, Message);
    }
  }
  
  /// <summary>
  /// Requests info items 4 to 7 into a 32-byte buffer. Each reply entry is a code byte, a 2-byte
  /// length, then the value, so i jumps 3+Len. Example: code 6 with Len 4 at i=0 has its value at
  /// offsets 3 to 6, and the next entry starts at 7. A byte of 1 stops parsing. The server's answer
  /// overwrites FStreamed.
  /// </summary>
  protected internal void GetBlobInfo() {
    int i, Len;
    byte Code;
    int ItemBufferSize = 32;
    System.IntPtr Items, Results;

    Results = System.Runtime.InteropServices.Marshal.AllocHGlobal(ItemBufferSize);
    Items = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
    try
    {
      System.Runtime.InteropServices.Marshal.WriteByte(Items, 0, 4);
      System.Runtime.InteropServices.Marshal.WriteByte(Items, 1, 5);
      System.Runtime.InteropServices.Marshal.WriteByte(Items, 2, 6);
      System.Runtime.InteropServices.Marshal.WriteByte(Items, 3, 7);
      Check(GDS.isc_blob_info.Invoke(this.FStatusVector, this.FHandle, 4, Items, (short)(ItemBufferSize), Results));
      i = 0;
      while (i < ItemBufferSize) {
        if (System.Runtime.InteropServices.Marshal.ReadByte(Results, i) == 1) {
          break;
        }
        Code = System.Runtime.InteropServices.Marshal.ReadByte(Results, i);
        Len = System.Runtime.InteropServices.Marshal.ReadInt16(Results, i + 1);
        switch (Code) {
          case 4: FNumSegments = (uint)ReadIBInt(Results, i + 3, Len);
                  break;
          case 5: FMaxSegmentSize = (ushort)ReadIBInt(Results, i + 3, Len);
                  break;
          case 6: FBlobLength = (uint)ReadIBInt(Results, i + 3, Len);
                  break;
          case 7: FStreamed = ReadIBInt(Results, i + 3, Len) == 1;
                  break;
          }
        i = i + 3 + Len;
      } // while
    }
    finally
    {
      System.Runtime.InteropServices.Marshal.FreeHGlobal( Results);
      System.Runtime.InteropServices.Marshal.FreeHGlobal( Items);
    }
    
    FInfoReaded = true;
  }
  
  protected override void CheckValue() {
    if (FNeedReadBlob)
      ReadBlob();
  }
  
  /// <summary>
  /// While a load is pending, the size comes from the server without reading the content.
  /// </summary>
  protected override uint GetSize() {
    uint Result;
    if (FNeedReadBlob)
      Result = (uint)LengthBlob();
    else
      Result = base.GetSize();
    return Result;
  }
  
  protected internal void CheckAlloc() {
    if (System.Runtime.InteropServices.Marshal.ReadIntPtr(this.FHandle) ==
      System.IntPtr.Zero) {
      IBCErrorUni.RaiseError(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(IBCConstsUni), "Devart.IbDac.IBCConstsUni:SBlobNotAllocatted"));
    }
  }
  
  protected internal void CheckDatabase() {
    if (FDbHandle == System.IntPtr.Zero) {
      IBCErrorUni.RaiseError(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(DAConsts), "Devart.Dac.DAConsts:SConnectionNotDefined"));
    }
  }
  
  /// <summary>
  /// Starts from an empty 128-byte buffer. If any setting applies, byte 0 is 1 and each setting
  /// adds a tag, a length of 1 and a byte value. Example: only subtype changed and charset 3 gives
  /// 1, then 1,1,subtype, then 4,1,3, so FBPBLength is 7.
  /// </summary>
  protected internal void CreateBPB() {
    int BPBSize;

    BPBSize = 128;
    System.Array.Resize(ref FBPB, BPBSize);
    FBPBLength = 0;

    if (FSubTypeChanged || (FCharsetID >= 0) || FConversionSubTypeChanged || (FConversionCharsetID >= 0) || FStreamed) {
      FBPBLength = 1;
      FBPB[0] = 1;
      try {
        SetBufferSize(this, FBPBLength + 19, ref BPBSize);
        if (FSubTypeChanged) {
          FBPB[FBPBLength] = isc_bpb_type;
          FBPB[FBPBLength + 1] = 1;
          FBPB[FBPBLength + 2] = (byte)FSubType;
          FBPBLength = FBPBLength + 3;
        }
        if (FConversionSubTypeChanged) {
          FBPB[FBPBLength] = isc_bpb_target_type;
          FBPB[FBPBLength + 1] = 1;
          FBPB[FBPBLength + 2] = (byte)FConversionSubType;
          FBPBLength = FBPBLength + 3;
        }
        if (FCharsetID >= 0) {
          FBPB[FBPBLength] = isc_bpb_source_interp;
          FBPB[FBPBLength + 1] = 1;
          FBPB[FBPBLength + 2] = (byte)FCharsetID;
          FBPBLength = FBPBLength + 3;
        }
        if (FConversionCharsetID >= 0) {
          FBPB[FBPBLength] = isc_bpb_target_interp;
          FBPB[FBPBLength + 1] = 1;
          FBPB[FBPBLength + 2] = (byte)FConversionCharsetID;
          FBPBLength = FBPBLength + 3;
        }
        if (FStreamed) {
          FBPB[FBPBLength] = isc_bpb_storage;
          FBPB[FBPBLength + 1] = 1;
          FBPB[FBPBLength + 2] = isc_bpb_storage_stream;
          FBPBLength = FBPBLength + 3;
        }
      }
      catch (System.Exception) {
        System.Array.Resize(ref FBPB, 0);
        FBPBLength = 0;
        throw;
      }
    }
  }
  
  protected internal void CheckTransaction() {
    if (FTrHandle == System.IntPtr.Zero)
      IBCErrorUni.RaiseError(Borland.Delphi.Units.System.__n1ed976cf218efd4876055e6d(typeof(DAConsts), "Devart.Dac.DAConsts:STransactionNotAssigned"));
  }

  /// <summary>
  /// Returns 2 bytes per character for a Unicode blob and 1 otherwise.
  /// </summary>
  protected internal byte CharSize() {
    byte Result;
    Result = 1;
    if (FIsUnicode) {
      Result = 2;
    }
    return Result;
  }
  
  /// <summary>
  /// Loads info by opening the blob for reading, which raises if the ID is zero.
  /// </summary>
  protected internal void CheckInfo() {
    if (!FInfoReaded) {
      AllocBlob(true);
    }
  }

  [Browsable(false)]
  public long ID {
    get { return GetID(); }
    set { SetID(value); }
  }

  [Browsable(false)]
  public System.IntPtr Handle {
    get { return GetHandle(); }
    set { SetHandle(value); }
  }

  [Browsable(false)]
  public System.IntPtr DbHandle {
    get { return GetDbHandle(); }
    set { SetDbHandle(value); }
  }

  [Browsable(false)]
  public System.IntPtr TrHandle {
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
  public TGDS GDS {
    get { return GetGDS(); }
  }

  [Browsable(false)]
  public int SubType {
    get { return FSubType; }
    set { SetSubType(value); }
  }

  [Browsable(false)]
  public int CharsetID {
    get { return FCharsetID; }
    set { SetCharsetID(value); }
  }

  [Browsable(false)]
  public int ConversionSubType {
    get { return FConversionSubType; }
    set { SetConversionSubType(value); }
  }

  [Browsable(false)]
  public int ConversionCharsetID {
    get { return FConversionCharsetID; }
    set { SetConversionCharsetID(value); }
  }

  [Browsable(false)]
  public uint NumSegments {
    get { return FNumSegments; }
  }

  [Browsable(false)]
  public ushort MaxSegmentSize {
    get { return FMaxSegmentSize; }
  }

  [Browsable(false)]
  public bool Streamed {
    get { return FStreamed; }
    set { SetStreamed(value); }
  }

  [Browsable(false)]
  public bool Cached {
    get { return FCached; }
    [param: System.Runtime.InteropServices.In]
    set { SetCached(value); }
  }
}

}
