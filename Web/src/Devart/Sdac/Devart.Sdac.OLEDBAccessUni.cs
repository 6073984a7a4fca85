/*
 * Bulk-loads rows into a SQL Server table through the OLE DB fast-load interface. SetProp stores
 * the options, and Prepare then opens an IRowsetFastLoad rowset on the named table, passing those
 * options as SQL Server rowset properties. Prepare also binds every loader column to one shared
 * row buffer through a row accessor. Each LoadRow inserts that buffer as one row and counts it.
 * Finish commits the outstanding inserts, releases the accessor and buffer, and clears the
 * interfaces. Prepare must therefore run before LoadRow or DoLoad, and Finish ends the cycle.
 * TOLEDBLoaderColumn carries the per-column wide flag that Prepare passes on to the binding code.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

using Borland.Vcl;
using Borland.Vcl.Units;
using Borland.Delphi.Units;
using Devart.Sdac.Units;
using Devart.Dac.Units;
using Devart.Dac;
using Borland.Delphi;
using System.ComponentModel;

#pragma warning disable 1591
namespace Devart.Sdac 
{
  /// <include file='Doc/Uni/Devart.Sdac.TOLEDBLoader.xml' path='doc/class[@name="TOLEDBLoader"]/*'/>
  [TUnitName("Devart.Sdac.OLEDBAccessUni")]
  public partial class TOLEDBLoader : TCRLoader 
  {
    /// <summary>
    /// Property ids inside DBPROPSET_SQLSERVERROWSET that Prepare sets on the fast-load rowset.
    /// </summary>
    private const uint SSPROP_FASTLOADOPTIONS = 9;
    private const uint SSPROP_FASTLOADKEEPNULLS = 10;
    private const uint SSPROP_FASTLOADKEEPIDENTITY = 11;
    /// <summary>
    /// Accessor flag for a row-data accessor; CreateAccessor in Prepare uses it.
    /// </summary>
    private const uint DBACCESSOR_ROWDATA = 2;

    internal TOLEDBConnection FConnection;
    internal IOpenRowset FIOpenRowset;
    internal IRowsetFastLoad FIRowsetFastLoad;
    /// <summary>
    /// Holds the shared row buffer (ExecuteParams.pData), its accessor handle and the per-column
    /// bindings. Prepare fills it, LoadRow reads it and Finish releases it.
    /// </summary>
    internal TParamsAccessorData FParamsAccessorData;
    internal TParamDescs FParamDescs;
    internal TObjectList FBlobList;
    internal bool FKeepIdentity;
    internal bool FKeepNulls;
    /// <summary>
    /// A value of 0 or below leaves this option out of the bulk-copy option string.
    /// </summary>
    internal int FRowsPerBatch;
    internal int FKilobytesPerBatch;
    internal bool FLockTable;
    internal bool FCheckConstraints;

    protected internal override void SetConnection(TCRConnection Value)
    {
      base.SetConnection(Value);
      // The "as" cast leaves FConnection null when the connection is not an OLE DB one.
      FConnection = Value as TOLEDBConnection;
    }

    protected internal override void FillColumn(TCRLoaderColumn Column, TFieldDesc FieldDesc)
    {
      base.FillColumn(Column, FieldDesc);

      TOLEDBLoaderColumn OLEDBColumn = Column as TOLEDBLoaderColumn;
      // The flag is set when bit 0x8000 of the field's SubDataType is set. Prepare later hands it
      // to FillBindingForParam.
      OLEDBColumn.FIsWide = (FieldDesc.SubDataType & ((uint)0x00008000)) != 0;
    }

    #region IMTSLoader
    protected internal void LoadRow()
    {
      // Inserts whatever values currently sit in the shared buffer, using the accessor built in
      // Prepare. FConnection.Check handles the returned HRESULT before the loaded-row count grows.
      FConnection.Check(FIRowsetFastLoad.InsertRow(FParamsAccessorData.ExecuteParams.HACCESSOR, FParamsAccessorData.ExecuteParams.pData), null); 
      FLoadedRows++;
    }

    public TOLEDBLoader()
    {
      // Tells the base loader to keep read-only field descriptions when it builds the column list.
      FSkipReadOnlyFieldDescs = false;
    }

    public override void Destroy()
    {
      if (!this.Disposed_)
      {
        base.Destroy();
        this.Disposed_ = true;
      }
    }

    public override bool SetProp(int Prop, [In] [Variant] Object Value)
    {
      bool Result = true;

      // Each known property is converted with Convert, so a value Convert cannot turn into the
      // target type throws. An unknown id fails a debug assertion and returns false without
      // changing anything.
      switch (Prop)
      {
        case (int)TOLEDBLoaderProp.KeepIdentity: 
          FKeepIdentity = Convert.ToBoolean(Value);
          break;
        case (int)TOLEDBLoaderProp.KeepNulls: 
          FKeepNulls = Convert.ToBoolean(Value);
          break;
        case (int)TOLEDBLoaderProp.RowsPerBatch: 
          FRowsPerBatch = Convert.ToInt32(Value);
          break;
        case (int)TOLEDBLoaderProp.KilobytesPerBatch: 
          FKilobytesPerBatch = Convert.ToInt32(Value);
          break;
        case (int)TOLEDBLoaderProp.LockTable: 
          FLockTable = Convert.ToBoolean(Value);
          break;
        case (int)TOLEDBLoaderProp.CheckConstraints:
          FCheckConstraints = Convert.ToBoolean(Value);
          break;
        default:
          System.Diagnostics.Debug.Assert(false, SysUtils.IntToStr(Prop));
          Result = false;
          break;
      }

      return Result;
    }

    public override bool GetProp(int Prop, [Variant] ref Object Value)
    {
      bool Result = true;

      // Mirrors SetProp: an unknown id asserts in debug builds, leaves Value as it was and returns
      // false.
      switch (Prop)
      {
        case (int)TOLEDBLoaderProp.KeepIdentity: 
          Value = FKeepIdentity;
          break;
        case (int)TOLEDBLoaderProp.KeepNulls: 
          Value = FKeepNulls;
          break;
        case (int)TOLEDBLoaderProp.RowsPerBatch:	
          Value = FRowsPerBatch;
          break;
        case (int)TOLEDBLoaderProp.KilobytesPerBatch:	
          Value = FKilobytesPerBatch;
          break;
        case (int)TOLEDBLoaderProp.LockTable:	
          Value = FLockTable;
          break;
        case (int)TOLEDBLoaderProp.CheckConstraints:	
          Value = FCheckConstraints;
          break;
        default:
          System.Diagnostics.Debug.Assert(false, SysUtils.IntToStr(Prop));
          Result = false;
          break;
      }

      return Result;
    }

    /// <summary>
    /// Prepare the target table for loading from a data source.
    /// </summary>

    public override void Prepare()
    {
      int i;

      base.Prepare();
          
      Object ProviderObj = null;
      FConnection.GetProp((int)TOLEDBConnectionProp.Provider, ref ProviderObj);
      // Fast load is not available through the Compact provider, so the check stops before any
      // session is created.
      if ((TOLEDBProvider)ProviderObj == TOLEDBProvider.prCompact)
        throw new Exception("TMSLoader does not support SQL Server Compact Edition");

      Object SessionObj;
      // Opens a new session that exposes IOpenRowset, with no aggregating outer object.
      FConnection.Check(FConnection.GetIDBCreateSession().CreateSession(null, Devart.Sdac.Units.OLEDBCUni.IID_IOpenRowset, out SessionObj), null);
      FIOpenRowset = SessionObj as IOpenRowset;

      IntPtr HDBID_Data = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DBID)));
      TDBIDAccessor TableIDAccessor = new TDBIDAccessor(HDBID_Data);
      TOLEDBPropertiesSet LoaderPropSet = new TOLEDBPropertiesSet(FConnection, Devart.Sdac.Units.OLEDBCUni.DBPROPSET_SQLSERVERROWSET);
      try
      {
        TableIDAccessor.eKind = (uint)DBKIND.DBKIND_NAME;
        // Holds the table name as UTF-16 plus a two-byte terminator. For example, "Orders" has 6
        // characters and needs 6*2+2 = 14 bytes.
        TableIDAccessor.pwszName = Marshal.AllocHGlobal((this.TableName.Length << 1) + 2);
        IntPtr HTableName = Marshal.StringToHGlobalUni(this.TableName);
        try
        {
          MemUtils.CopyBuffer(HTableName, TableIDAccessor.pwszName, (uint)(this.TableName.Length << 1) + 2);
        }
        finally
        {
          Marshal.FreeHGlobal(HTableName);
        }

        LoaderPropSet.AddPropBool(SSPROP_FASTLOADKEEPIDENTITY, FKeepIdentity);
        LoaderPropSet.AddPropBool(SSPROP_FASTLOADKEEPNULLS, FKeepNulls);

        // SetItem joins the options with commas. For example, RowsPerBatch 1000 with LockTable set
        // gives "ROWS_PER_BATCH = 1000, TABLOCK". When no option applies, the string stays empty
        // and no property is sent.
        string BulkCopyOptions = "";
        if (FRowsPerBatch > 0)
          SetItem(ref BulkCopyOptions, "ROWS_PER_BATCH = " + SysUtils.IntToStr(FRowsPerBatch));
        if (FKilobytesPerBatch > 0)
          SetItem(ref BulkCopyOptions, "KILOBYTES_PER_BATCH = " + SysUtils.IntToStr(FKilobytesPerBatch));
        if (FLockTable)
          SetItem(ref BulkCopyOptions, "TABLOCK");
        if (FCheckConstraints)
          SetItem(ref BulkCopyOptions, "CHECK_CONSTRAINTS");
        if (String.CompareOrdinal(BulkCopyOptions, "") != 0)
          LoaderPropSet.AddPropStr(SSPROP_FASTLOADOPTIONS, BulkCopyOptions);

        Object RowsetObj = SessionObj;
        // Opens the table named by the DBID, with no index, asking for IRowsetFastLoad and passing
        // one property set.
        FConnection.Check(
          FIOpenRowset.OpenRowset(
            null, HDBID_Data, IntPtr.Zero, 
            OLEDBCUni.IID_IRowsetFastLoad, 1, LoaderPropSet.InitPropSet, 
            ref RowsetObj), null);

        FIRowsetFastLoad = RowsetObj as IRowsetFastLoad;
      }
      finally 
      {
        // Runs whether or not OpenRowset succeeded. It frees the property set, the name buffer and
        // the DBID memory, which are only needed during the call.
        LoaderPropSet.Free();
        Marshal.FreeHGlobal(TableIDAccessor.pwszName);
        Marshal.FreeHGlobal(HDBID_Data);
        TableIDAccessor.Free();
      }
      #region reading the Column Info and preparing to set it up for Bulk Copy
      // Receives one status value per binding from CreateAccessor. It is freed in the outer
      // finally.
      IntPtr Ptr = Marshal.AllocHGlobal(Columns.Count * sizeof(int));
      // A default GCHandle reports IsAllocated false, so the finally below frees the pin only if
      // the pin was made.
      GCHandle PinnedHandle = new GCHandle();
      try
      {
        try
        {
          // Set DBParamStruct() for Binding
          FParamsAccessorData.ExecuteParams.HACCESSOR = 0;
          FParamsAccessorData.ExecuteParams.pData = IntPtr.Zero;
          FParamsAccessorData.ExecuteParams.cParamSets = 1;
          DBBINDING[] Bindings = FParamsAccessorData.rgBindings;
          // Sizes the binding array to one entry per column. The local copy exists because
          // Array.Resize needs a variable passed by ref; the result is stored back afterwards.
          Array.Resize(ref Bindings, Columns.Count);
          FParamsAccessorData.rgBindings = Bindings;
          for (i = 0; i <= Columns.Count - 1; i++)
          {
            // Clearing pObject first lets the catch block free only pointers set during this call.
            FParamsAccessorData.rgBindings[i].pObject = IntPtr.Zero;
          }
          uint BufSize = 0;
          FBlobList = new TObjectList();
          FParamDescs = new TParamDescs();
          // FillBindingForParam adds each column's space to BufSize, so after the loop BufSize
          // covers the whole row buffer. Every description starts as null. The finally adds the
          // description to FParamDescs even if filling it throws, keeping the list in column
          // order.
          for (i = 0; i <= Columns.Count - 1; i++) 
          {
            TOLEDBParamDesc ParamDesc = new TOLEDBParamDesc();
            try
            {
              ParamDesc.SetName(Columns[i].Name);
              ParamDesc.SetDataType(Columns[i].DataType);
              ParamDesc.SetParamType(TParamDirection.pdInput);

              OLEDBAccessUni.FillBindingForParam(i + 1, ParamDesc, FConnection,
                ref FParamsAccessorData.rgBindings[i], ref BufSize, false, (Columns[i] as TOLEDBLoaderColumn).FIsWide);
              FParamsAccessorData.rgBindings[i].eParamIO = 0;
              ParamDesc.SetSize((int)FParamsAccessorData.rgBindings[i].cbMaxLen);
              ParamDesc.SetNull(true);
            }
            finally
            {
              FParamDescs.Add(ParamDesc);
            }
          }

          // Allocates the row buffer and zeroes it before any values are written into it.
          FParamsAccessorData.ExecuteParams.pData = Marshal.AllocHGlobal((int)BufSize);
          MemUtils.FillChar(FParamsAccessorData.ExecuteParams.pData, (int)BufSize, 0);
          Object AccessorObj;
          OLEDBAccessUni.QueryIntf(FIRowsetFastLoad, typeof(IAccessor).TypeHandle, out AccessorObj);
          FParamsAccessorData.Accessor = AccessorObj as IAccessor;
          // Pins the binding array so the address handed to CreateAccessor stays valid while the
          // array is in use.
          PinnedHandle = GCHandle.Alloc(FParamsAccessorData.rgBindings, GCHandleType.Pinned);
          IntPtr HBindings = Marshal.UnsafeAddrOfPinnedArrayElement(FParamsAccessorData.rgBindings, 0);
          IntPtr[] DestBufArray = null;

          for (i = 0; i <= Columns.Count - 1; i++) 
          {
            // Each binding is marked as input only while SaveParamValue writes the column's
            // initial value into the buffer. It is reset afterwards, because the accessor is
            // created as a row accessor rather than a parameter accessor.
            FParamsAccessorData.rgBindings[i].eParamIO = 1;// DBPARAMIO_INPUT
            OLEDBAccessUni.SaveParamValue(FParamDescs[i], FParamsAccessorData.rgBindings[i], 
              ref FParamsAccessorData, ref DestBufArray, FConnection.DBMSPrimaryVer, FConnection.ProviderPrimaryVer);
            FParamsAccessorData.rgBindings[i].eParamIO = 0;// DBPARAMIO_NOTPARAM
          }
          FConnection.Check(FParamsAccessorData.Accessor.CreateAccessor(DBACCESSOR_ROWDATA, (uint)Columns.Count,
            HBindings, BufSize, 
            ref FParamsAccessorData.ExecuteParams.HACCESSOR, Ptr), null);
        }
        catch
        {
          // On any failure this releases the row buffer and every per-binding object, empties the
          // bindings and rethrows. This leaves nothing for Finish to free except what was set
          // before the bindings were built.
          if (FParamsAccessorData.ExecuteParams.pData != IntPtr.Zero)
            Marshal.FreeHGlobal(FParamsAccessorData.ExecuteParams.pData);
          FParamsAccessorData.ExecuteParams.pData = IntPtr.Zero;
          if (FParamsAccessorData.rgBindings != null && FParamsAccessorData.rgBindings.Length != 0)
          {
            for (i = 0; i <= Columns.Count - 1; i++)
            {
              if (FParamsAccessorData.rgBindings[i].pObject != IntPtr.Zero)
                Marshal.FreeHGlobal(FParamsAccessorData.rgBindings[i].pObject);
            }
            FParamsAccessorData.rgBindings = new DBBINDING[0];
          }
          throw;
        }
      }
      finally
      {
        Marshal.FreeHGlobal(Ptr);
        if (PinnedHandle.IsAllocated)
          PinnedHandle.Free();
      }
      #endregion
    }

    /// <summary>
    /// Load a current data row into the target table.
    /// </summary>

    public override void DoLoad()
    {
      // A row is inserted only while the loaded count has not passed FLastRow. Each insert raises
      // that count by one.
      if (FLastRow >= FLoadedRows)
        LoadRow();
    }

    /// <summary>
    /// Close the loader and finish the data loading process.
    /// </summary>

    public override void Finish()
    {
      // The base class finishes first; the fast-load cleanup follows in the try.
      base.Finish();
      try
      {
        if (FIRowsetFastLoad != null)
          FConnection.Check(FIRowsetFastLoad.Commit(true), null); // Commit all outstanding inserts.
        FBlobList.Free();
        FParamDescs.Free();
        // The accessor is released only when a row buffer exists, which Prepare guarantees once it
        // has created the accessor.
        if (FParamsAccessorData.ExecuteParams.pData != IntPtr.Zero)
          FConnection.Check(FParamsAccessorData.Accessor.ReleaseAccessor(FParamsAccessorData.ExecuteParams.HACCESSOR, IntPtr.Zero), null);
      }
      finally
      {
        // Runs even if the commit or the release throws. It clears the handle and interfaces and
        // frees the buffer, so Prepare can run again.
        FParamsAccessorData.ExecuteParams.HACCESSOR = 0;
        FParamsAccessorData.Accessor = null;
        if (FParamsAccessorData.ExecuteParams.pData != IntPtr.Zero)
          Marshal.FreeHGlobal(FParamsAccessorData.ExecuteParams.pData);
        FParamsAccessorData.ExecuteParams.pData = IntPtr.Zero;
        FIOpenRowset = null;
        FIRowsetFastLoad = null;
        Reset();
      }
    }
    #endregion
    
    /// <summary>
    /// Adds a separator only between items. For example, "" plus "TABLOCK" gives "TABLOCK", and
    /// then adding "CHECK_CONSTRAINTS" gives "TABLOCK, CHECK_CONSTRAINTS".
    /// </summary>
    private static void SetItem(ref string OptionStr, [In] string Value)
    {
      if (String.CompareOrdinal(OptionStr, "") != 0)
        OptionStr += ", ";
      OptionStr += Value;
    }
  }

  /// <include file='Doc/Uni/Devart.Sdac.TOLEDBLoaderColumn.xml' path='doc/class[@name="TOLEDBLoaderColumn"]/*'/>
  [TUnitName("Devart.Sdac.OLEDBAccessUni")]
  public partial class TOLEDBLoaderColumn : TCRLoaderColumn
  {
    /// <summary>
    /// Set from the field description in FillColumn and read by Prepare when it binds the column.
    /// </summary>
    internal bool FIsWide;
    
    /// <include file="Doc/Uni/Devart.Sdac.TOLEDBLoaderColumn.xml" path="doc/property[@name='IsWide']/*"/>
    [Browsable(false)]
    public bool IsWide
    {
      get
      {
        return FIsWide;
      }
      set
      {
        FIsWide = value;
      }
    }
  }    
}
