/*
 * Exposes an Oracle nested-table collection (TOraNestTable) as an in-memory record set. Opening
 * builds field descriptors from the collection's item type. Each appended record becomes an
 * element added to the collection through OCI, and the element's zero-based position is stored in
 * a 4-byte slot at the end of every record buffer. LastIndex tracks the last element position and
 * doubles as the record count. Object and reference fields hold GC handles to shared wrapper
 * objects, which are created, copied, retained and released alongside the record buffers.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Runtime.InteropServices;

using Borland.Delphi;
using Borland.Delphi.Runtime;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Interfaces;
using Devart.Dac;
using Devart.Dac.Units;
using Devart.Odac;
using Devart.Odac.Units;

namespace Devart.Odac
{
  /// <summary>
  /// The table is reference-counted: this class holds one reference from SetTable until Destroy or
  /// until another table replaces it.
  /// </summary>
  [TUnitName(@"Devart.Odac.OraObjectsUni")]
  public class TTableData : TMemData
  {
    internal TOraNestTable FTable;
    internal ushort FIndexOfs;
    internal bool FIncludeObjectField;
    /// <summary>
    /// Zero-based position of the last appended element; it is -1 after open, so the record count
    /// is zero then.
    /// </summary>
    protected internal int LastIndex;
    internal void SetTable(TOraNestTable Value)
    {
      // Does nothing when the same table is assigned again; otherwise releasing it first could
      // drop its last reference before the AddRef.
      if (!object.Equals((object)(Value), (object)(FTable)))
      {
        if (FTable != null)
        {
          FTable.Release();
        }
        FTable = Value;
        if (FTable != null)
        {
          FTable.AddRef();
        }
      }
    }
    protected internal void Check(int Status)
    {
      FTable.Check(Status);
    }
    protected internal override void InternalPrepare()
    {
    }
    /// <summary>
    /// Clears EOF and resets LastIndex so that an open starts from an empty view of the collection.
    /// </summary>
    protected internal override void InternalOpen([DefaultParameterValue(false)] bool DisableInitFields)
    {
      base.InternalOpen(DisableInitFields);
      FEOF = false;
      LastIndex = (int)(-1);
      if (!DisableInitFields)
      {
        InitFields();
      }
    }
    /// <summary>
    /// A reference collection gets one synthetic parent field from the first attribute of the
    /// collection type, pointer-sized and hidden unless IncludeObjectField is set. Other item types
    /// expand the collection's own object type with no parent field.
    /// </summary>
    protected internal override unsafe void InternalInitFields()
    {
      if (FTable != null)
      {
        TFieldDesc FieldDesc = default(TFieldDesc);
        TObjectType ObjType = default(TObjectType);
        if (FTable.ItemType == TDAInternalDataType.daOraRef)
        {
          ObjType = FTable.ObjectType.get_Attributes(0).ObjectType;
          FieldDesc = new TFieldDesc();
          FieldDesc.Name = FTable.ObjectType.get_Attributes(0).Name;
          FieldDesc.DataType = ObjType.DataType;
          FieldDesc.Size = (ushort)((sizeof(IntPtr)));
          FieldDesc.ObjectType = ObjType;
          FieldDesc.HiddenObject = (!FIncludeObjectField);
          FieldDesc.FieldNo = (ushort)(1);
          FFields.Add(FieldDesc);
        }
        else
        {
          ObjType = FTable.ObjectType;
          FieldDesc = (TFieldDesc)(null);
        }
        InitObjectFields(ObjType, FieldDesc);
        // Fixes the byte size of the first field per scalar item type. String sizes add one for a
        // terminator; for example, a wide string of Length 10 gets (10+1)*sizeof(char) = 22 bytes.
        switch (FTable.ItemType)
        {
        case TDAInternalDataType.daInternalDate:
          Fields.get_Items(0).Size = (ushort)((sizeof(TDateTime)));
          break;
        case TDAInternalDataType.daFloat:
          Fields.get_Items(0).Size = (ushort)(8);
          break;
        case TDAInternalDataType.daInteger:
          Fields.get_Items(0).Size = (ushort)(4);
          break;
        case TDAInternalDataType.daNumber:
          Fields.get_Items(0).Size = (ushort)(8);
          break;
        case TDAInternalDataType.daString:
          Fields.get_Items(0).Size = (ushort)(Fields.get_Items(0).Length + 1);
          break;
        case TDAInternalDataType.daWideString:
          Fields.get_Items(0).Size = (ushort)(((Fields.get_Items(0).Length + 1)) * (sizeof(char)));
          break;
        }
      }
    }
    protected internal override ushort GetIndicatorSize()
    {
      ushort Result = default(ushort);
      // Reserves the extra 4 bytes that InitFields locates at RecordSize - 4 for the element
      // index.
      Result = (ushort)(base.GetIndicatorSize() + 4);
      return Result;
    }
    /// <summary>
    /// Appends a null element of the item type, except for references, whose wrapper object is read
    /// from the GC handle in the record's first pointer.
    /// </summary>
    protected internal override void InternalAppend(IntPtr RecBuf)
    {
      TOraObject Obj = default(TOraObject);
      TOraNestTable Table = default(TOraNestTable);
      int ObjectNum = default(int);
      IntPtr FObj = IntPtr.Zero;
      IntPtr FInd = OraObjectsUni.NullIndStruct;
      switch (FTable.ItemType)
      {
      case TDAInternalDataType.daInternalDate:
        FObj = OraObjectsUni.NullOCIDate;
        break;
      case TDAInternalDataType.daFloat:
      case TDAInternalDataType.daInteger:
      case TDAInternalDataType.daNumber:
        FObj = OraObjectsUni.NullOCINumber;
        break;
      case TDAInternalDataType.daString:
      case TDAInternalDataType.daWideString:
        FObj = OraObjectsUni.NullOCIString;
        break;
      case TDAInternalDataType.daOraRef:
        Obj = (TOraObject)(MemUtils.GetGCHandleTarget(Marshal.ReadIntPtr(RecBuf)));
        FObj = Obj.Instance;
        FInd = Obj.Indicator;
        break;
      default:
        FObj = IntPtr.Zero;
        Borland.Delphi.Units.System.Assert(Borland.Delphi.Units.System.ResString(typeof(DAConsts), "Devart.Dac.DAConsts:SUnknownDataType"), @"D:\Projects\Delphi\Dac\Oracle\Source\OraObjects.pas", 5140);
        break;
      }
      // After the append, the collection size becomes the new element's one-based position; for
      // example, size 3 gives LastIndex 2.
      Check((int)(OraCallUni.OCICollAppend.Invoke(FTable.FOCIEnv, OraCallUni.hOCIError, FObj, FInd, FTable.Instance)));
      Check((int)(OraCallUni.OCICollSize.Invoke(FTable.FOCIEnv, OraCallUni.hOCIError, FTable.Instance, ref LastIndex)));
      LastIndex = (int)((LastIndex - 1));
      // Fetches the element just stored in the collection and passes its instance and indicator to
      // the wrapper. The wrapper is then cached in the table's FObjects at the same index, which
      // grows the list to LastIndex + 1, and AddRef accounts for that cached reference.
      if (FTable.ItemType == TDAInternalDataType.daOraRef)
      {
        ObjectNum = (int)(1);
        OraCallUni.OCICollGetElem.Invoke(FTable.FOCIEnv, OraCallUni.hOCIError, FTable.Instance, LastIndex, ref ObjectNum, ref FObj, ref FInd);
        Obj.ResetInstance(FObj, FInd);
        Table = FTable;
        if (Table.FObjects == null)
        {
          Table.FObjects = new TList();
        }
        Table.FObjects.Count = (int)(LastIndex + 1);
        Table.FObjects.set_Items(LastIndex, Obj);
        Obj.AddRef();
      }
      // Records the element position in the trailing index slot so that the record stays tied to
      // its collection element.
      Marshal.WriteInt32(((IntPtr)(((IntPtr)(RecBuf)).ToInt32() + FIndexOfs)), LastIndex);
    }
    protected internal override void InternalUpdate(IntPtr RecBuf)
    {
    }
    protected internal override int GetRecordCount()
    {
      int Result = default(int);
      Result = (int)((LastIndex + 1));
      return Result;
    }
    public TTableData()
    {
    }
    /// <summary>
    /// The Disposed_ flag makes repeated calls harmless, and the table reference is released only
    /// once.
    /// </summary>
    public override void Destroy()
    {
      if (!Disposed_)
      {
        base.Destroy();
        if (FTable != null)
        {
          FTable.Release();
        }
        Disposed_ = true;
      }
    }
    /// <summary>
    /// Rebuilds the data and fields from scratch, so any change to Table or IncludeObjectField
    /// takes effect here.
    /// </summary>
    public override void Reopen()
    {
      FreeData();
      InitData();
      InternalOpen(false);
    }
    public override void InitFields()
    {
      base.InitFields();
      // Must run after base.InitFields because RecordSize is only final then; for example,
      // RecordSize 40 puts the index slot at offset 36.
      FIndexOfs = (ushort)((RecordSize - 4));
    }
    /// <summary>
    /// At BOF, fetches when nothing is buffered yet and then moves to the first item. Otherwise it
    /// steps forward, and when the list runs out it fetches and resumes from PrevItem.Next, where
    /// the new items are linked. A failed fetch sets EOF.
    /// </summary>
    public override void GetNextRecord(IntPtr RecBuf)
    {
      bool Fetched = default(bool);
      PItemHeader PrevItem = default(PItemHeader);
      if (!(Eof))
      {
        if (Bof)
        {
          if ((IntPtr)(FirstItem) == IntPtr.Zero)
          {
            if (Fetched = Fetch(false))
            {
              FBOF = false;
            }
            else
            {
              FEOF = true;
            }
          }
          else
          {
            FBOF = false;
          }
          CurrentItem = FirstItem;
          if ((IntPtr)(CurrentItem) == IntPtr.Zero)
          {
            FEOF = true;
          }
          else
          {
            GetRecord(RecBuf);
          }
        }
        else
        {
          PrevItem = CurrentItem;
          CurrentItem = CurrentItem.Next;
          if ((IntPtr)(CurrentItem) == IntPtr.Zero)
          {
            if (Fetched = Fetch(false))
            {
              CurrentItem = PrevItem.Next;
              GetRecord(RecBuf);
            }
            else
            {
              FEOF = true;
            }
          }
          else
          {
            GetRecord(RecBuf);
          }
        }
      }
    }
    /// <summary>
    /// Calls the base CreateComplexFields rather than this class's override. It then points each
    /// top-level object or reference field at the collection element at LastIndex, taking a
    /// reference that FreeComplexFields later releases.
    /// </summary>
    public void FetchComplexFields(IntPtr RecBuf, bool WithBlob)
    {
      TOraObject T = default(TOraObject);
      base.CreateComplexFields(RecBuf, WithBlob);
      int LastField = (int)((FieldCount - 1));
      for (int i = 0; i <= LastField; i++)
      {
        if (!(Fields.get_Items(i).HasParent()))
        {
          switch (Fields.get_Items(i).DataType)
          {
          case (ushort)(TDAFieldType.ftObject):
            T = FTable.get_ItemAsObject(LastIndex);
            T.AddRef();
            Marshal.WriteIntPtr(((IntPtr)(((IntPtr)(RecBuf)).ToInt32() + Fields.get_Items(i).Offset)), T.GCHandle);
            break;
          case (ushort)(TDAFieldType.ftRef):
            T = FTable.get_ItemAsRef(LastIndex);
            T.AddRef();
            Marshal.WriteIntPtr(((IntPtr)(((IntPtr)(RecBuf)).ToInt32() + Fields.get_Items(i).Offset)), T.GCHandle);
            break;
          }
        }
      }
    }
    /// <summary>
    /// Creates a fresh wrapper for each top-level object, XML or reference field, skipping blob
    /// types unless WithBlob is set. Each wrapper shares the table's error handle, and objects are
    /// also allocated on the table's service context. The record then stores the wrapper's GC
    /// handle.
    /// </summary>
    public override void CreateComplexFields(IntPtr RecBuf, bool WithBlob)
    {
      TOraObject T = default(TOraObject);
      TOraRef R = default(TOraRef);
      IntPtr Obj = IntPtr.Zero;
      base.CreateComplexFields(RecBuf, WithBlob);
      int LastField = (int)((FieldCount - 1));
      for (int i = 0; i <= LastField; i++)
      {
        if (!(Fields.get_Items(i).HasParent()))
        {
          if (!IsBlobFieldType(Fields.get_Items(i).DataType) || WithBlob)
          {
            Obj = ((IntPtr)(((IntPtr)(RecBuf)).ToInt32() + Fields.get_Items(i).Offset));
            switch (Fields.get_Items(i).DataType)
            {
            case (ushort)(TDAFieldType.ftObject):
              T = new TOraObject(((TOraType)(Fields.get_Items(i).ObjectType)));
              T.OCIError = FTable.OCIError;
              T.AllocObject(FTable.OCISvcCtx);
              Marshal.WriteIntPtr(Obj, T.GCHandle);
              break;
            case (ushort)(TDAFieldType.ftOraXML):
              T = new TOraXML(((TOraType)(Fields.get_Items(i).ObjectType)));
              T.OCIError = FTable.OCIError;
              T.AllocObject(FTable.OCISvcCtx);
              Marshal.WriteIntPtr(Obj, T.GCHandle);
              break;
            case (ushort)(TDAFieldType.ftRef):
              R = new TOraRef(((TOraType)(Fields.get_Items(i).ObjectType)));
              R.OCIError = FTable.OCIError;
              Marshal.WriteIntPtr(Obj, R.GCHandle);
              break;
            }
          }
        }
      }
    }
    /// <summary>
    /// Releases the object and reference wrappers before the base class frees the rest of the
    /// buffer.
    /// </summary>
    public override void FreeComplexFields(IntPtr RecBuf, bool WithBlob)
    {
      int LastField = (int)((FieldCount - 1));
      for (int i = 0; i <= LastField; i++)
      {
        if (!(Fields.get_Items(i).HasParent()))
        {
          if (!IsBlobFieldType(Fields.get_Items(i).DataType) || WithBlob)
          {
            switch (Fields.get_Items(i).DataType)
            {
            case (ushort)(TDAFieldType.ftObject):
            case (ushort)(TDAFieldType.ftRef):
              ((TSharedObject)(MemUtils.GetGCHandleTarget(Marshal.ReadIntPtr(((IntPtr)(((IntPtr)(RecBuf)).ToInt32() + Fields.get_Items(i).Offset)))))).Release();
              break;
            }
          }
        }
      }
      base.FreeComplexFields(RecBuf, WithBlob);
    }
    /// <summary>
    /// Both buffers must already hold wrappers from CreateComplexFields, because the destination
    /// wrapper is assigned from the source in place rather than replaced.
    /// </summary>
    public override void CopyComplexFields(IntPtr Source, IntPtr Dest, bool WithBlob)
    {
      TOraObject ObjSrc = default(TOraObject);
      TOraObject ObjDest = default(TOraObject);
      IntPtr SrcObj = default(IntPtr);
      IntPtr DestObj = default(IntPtr);
      base.CopyComplexFields(Source, Dest, WithBlob);
      int LastField = (int)((FieldCount - 1));
      for (int i = 0; i <= LastField; i++)
      {
        if (!(Fields.get_Items(i).HasParent()))
        {
          if (!IsBlobFieldType(Fields.get_Items(i).DataType) || WithBlob)
          {
            SrcObj = Marshal.ReadIntPtr(((IntPtr)(((IntPtr)(Source)).ToInt32() + Fields.get_Items(i).Offset)));
            DestObj = Marshal.ReadIntPtr(((IntPtr)(((IntPtr)(Dest)).ToInt32() + Fields.get_Items(i).Offset)));
            switch (Fields.get_Items(i).DataType)
            {
            case (ushort)(TDAFieldType.ftObject):
            case (ushort)(TDAFieldType.ftRef):
              ObjSrc = (TOraObject)(MemUtils.GetGCHandleTarget(SrcObj));
              ObjDest = (TOraObject)(MemUtils.GetGCHandleTarget(DestObj));
              ObjDest.Assign((Object)(ObjSrc));
              break;
            }
          }
        }
      }
    }
    [Browsable(false)]
    public TOraNestTable Table
    {
      get
      {
        TOraNestTable Result = default(TOraNestTable);
        Result = FTable;
        return Result;
      }
      set
      {
        SetTable(value);
      }
    }
    /// <summary>
    /// Read only by InternalInitFields, so setting it affects only the next field initialisation.
    /// </summary>
    [Browsable(false)]
    public bool IncludeObjectField
    {
      get
      {
        bool Result = default(bool);
        Result = FIncludeObjectField;
        return Result;
      }
      set
      {
        FIncludeObjectField = value;
      }
    }
  }
}
