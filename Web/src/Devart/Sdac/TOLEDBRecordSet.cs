/*
 * Implements a record set over OLE DB rowsets. It prepares and executes a TOLEDBCommand, sets
 * rowset properties for the chosen cursor type, takes IRowset and related interfaces from the
 * command's result object, builds field descriptors from column info or a columns rowset, and
 * reads or writes rows through accessor blocks, a shared fetch block and a per-field status area
 * after the record data. The command owns the raw result in FIUnknown until
 * QueryRecordSetInterfaces takes it over, and close, unprepare and disconnect drop interfaces in a
 * fixed order. A foreign rowset installed through SetIRowset skips command execution and is
 * read-only.
 */
namespace Devart.Sdac
{
  using System;
  using System.ComponentModel;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using Borland.Delphi;
  using Devart.Dac;
  
  [Borland.Delphi.TUnitName("Devart.Sdac.OLEDBAccessUni")]
  public partial class TOLEDBRecordSet : TCRRecordSet
  {
    /// <summary>
    /// Each of these six fields backs the Get method of the same name below. Until a connection has
    /// been seen they keep their defaults: 0, an empty Guid, the enum's zero value, false and null.
    /// </summary>
    internal int FProviderPrimaryVer;
    internal int FDBMSPrimaryVer;
    internal System.Guid FProviderId;
    internal TOLEDBProvider FProvider;
    internal bool FDisconnectedMode;
    internal string FDatabase;
    
    /// <summary>
    /// FDisableMultipleResults stops SetCommandProp from requesting multiple results; FNativeRowset
    /// is true while rows come from executing the record set's own command and false after
    /// SetIRowset installs an outside rowset.
    /// </summary>
    protected internal bool FDisableMultipleResults;
    protected internal bool FNativeRowset;
    /// <summary>
    /// Reads through to the connection when both command and connection exist and stores the value;
    /// otherwise the value cached by an earlier call is returned, or 0 if there never was one.
    /// </summary>
    internal int GetProviderPrimaryVer()
    {
      int Result = 0;
      if (FCommand != null)
      {
        if (FCommand.FConnection != null)
          FProviderPrimaryVer = FCommand.FConnection.ProviderPrimaryVer;
      }
      Result = FProviderPrimaryVer;
      return Result;
    }
    
    internal int GetDBMSPrimaryVer()
    {
      int Result = 0;
      if (FCommand != null)
      {
        if (FCommand.FConnection != null)
          FDBMSPrimaryVer = FCommand.FConnection.DBMSPrimaryVer;
      }
      Result = FDBMSPrimaryVer;
      return Result;
    }
    
    internal System.Guid GetProviderId()
    {
      System.Guid Result = new System.Guid();
      if (FCommand != null)
      {
        if (FCommand.FConnection != null)
          FProviderId = FCommand.FConnection.FProviderId;
      }
      Result = FProviderId;
      return Result;
    }
    
    /// <summary>
    /// The provider cached here drives the Compact checks in SetCommandProp,
    /// STDCursorImplementation, AddFieldToMetaInfo, ConvertRowData and
    /// FillFieldDescsByColumnsRowset; reading it through Provider refreshes the cache on every
    /// access while a connection exists.
    /// </summary>
    internal TOLEDBProvider GetProvider()
    {
      TOLEDBProvider Result = TOLEDBProvider.prAuto;
      if (FCommand != null)
      {
        if (FCommand.FConnection != null)
          FProvider = FCommand.FConnection.FProvider;
      }
      Result = FProvider;
      return Result;
    }
    
    /// <summary>
    /// SetCommandProp refuses disconnected mode for server cursors and STDCursorImplementation
    /// refuses it for unidirectional base tables; both read the value through this getter.
    /// </summary>
    internal bool GetDisconnectedMode()
    {
      bool Result = false;
      if (FCommand != null)
      {
        if (FCommand.FConnection != null)
          FDisconnectedMode = FCommand.FConnection.DisconnectedMode;
      }
      Result = FDisconnectedMode;
      return Result;
    }
    
    /// <summary>
    /// Unlike the empty string Result starts with, the returned value is null when no connection
    /// was ever seen, because FDatabase itself starts null and is returned as it stands.
    /// </summary>
    internal string GetDatabase()
    {
      string Result = "";
      if (FCommand != null)
      {
        if (FCommand.FConnection != null)
          FDatabase = FCommand.FConnection.FDatabase;
      }
      Result = FDatabase;
      return Result;
    }
    
    /// <summary>
    /// Defaults: multiple results are cleared on close, no re-read after update, field descriptors
    /// come from column info rather than a columns rowset, no unique-record keys, wide strings on
    /// and cursor updates on. SetProp changes each of them by property id.
    /// </summary>
    protected internal bool FLockClearMultipleResults = false;
    protected internal bool FroAfterUpdate = false;
    protected internal bool FRequestSQLObjects = false;
    protected internal bool FUniqueRecords = false;
    protected internal bool FWideStrings = true;
    protected internal bool FCursorUpdate = true;
    /// <summary>
    /// With a connected command, the command decides; the local FWideMemos, set through SetProp
    /// 1055, is used only when the command or its connection is missing.
    /// </summary>
    internal bool GetWideMemos()
    {
      bool Result = false;
      if (FCommand != null)
      {
        if (FCommand.FConnection != null)
          Result = FCommand.GetWideMemos();
        else
          Result = FWideMemos;
      }
      else
        Result = FWideMemos;
      return Result;
    }
    
    /// <summary>
    /// CanFetchBack and SetIndexFieldNames call this method, while several other methods repeat
    /// only the bit test inline, without the unidirectional base-table case, so the two tests can
    /// give different answers for ctBaseTable.
    /// </summary>
    internal bool ServerCursorUsed()
    {
      bool Result = false;
      // A cursor type counts as a server cursor when its bit is set in ServerCursorTypes (only
      // ordinals below 8 are tested, so the shift stays inside the byte mask); a base-table cursor
      // also counts when it is unidirectional.
      Result = ((((byte)FCursorType < 8) && (((byte)Devart.Sdac.Units.OLEDBAccessUni.ServerCursorTypes & (1 << (byte)FCursorType)) != 0)) || ((FCursorType == TMSCursorType.ctBaseTable) && FUniDirectional));
      return Result;
    }
    
    protected internal void ClearHRowIfNeed()
    {
      System.IntPtr TempMH = System.IntPtr.Zero;
      System.IntPtr PRow = System.IntPtr.Zero;

      // A default result set never holds a provider row handle here, so there is nothing to
      // release for it.
      if (FHRowAccessible && (FCursorType != TMSCursorType.ctDefaultResultSet))
      {
        if (FIRowset == null)
          System.Diagnostics.Debug.Assert(false, "TOLEDBRecordSet.ClearHRowIfNeed - FIRowset must be setted");
        // ReleaseRows takes a pointer to an array of row handles, so the single handle is pinned
        // for the duration of the call.
        TempMH = Devart.Dac.Units.MemUtils.AllocGCHandle(FHRow, true);
        try {
          PRow = Devart.Dac.Units.MemUtils.GetAddrOfPinnedObject(TempMH);
          // If Check raises, the pinned handle is still freed by the finally block, but FHRow and
          // FHRowAccessible keep their old values because the reset below is skipped.
          Check(FIRowset.ReleaseRows(1, PRow, System.IntPtr.Zero, System.IntPtr.Zero, System.IntPtr.Zero));
        }
        finally {Devart.Dac.Units.MemUtils.FreeGCHandle(TempMH);}
        // After release the handle value is reset and marked inaccessible so later updates insert
        // a new row instead of writing through a released handle.
        FHRow = 0x7FFFFFFF;
        FHRowAccessible = false;
      }
    }
    
    // Check OLE DB error status and raise exception if needed
    protected internal virtual void Check(int Status, TAnalyzeMethod AnalyzeMethod = null, 
      System.IntPtr Arg = default(System.IntPtr))
    {
      // Native rowsets route errors through the connection, which can analyse field statuses;
      // foreign rowsets only treat zero and 0x40EDA as success and raise for anything else.
      if (FNativeRowset)
        FCommand.FConnection.Check(Status, base.Component, AnalyzeMethod, Arg, null);
      else
      {
        // On this path AnalyzeMethod and Arg are ignored, and any non-zero status other than
        // 0x40EDA raises EOLEDBError with the code printed in hex; a status of -1, for example, is
        // shown as FFFFFFFFh.
        if (((Status != 0) && (Status != 0x40EDA)))
          throw new EOLEDBError(Status, System.String.Format("OLE DB error occured. Code {0:X}h", Status));
      }
    }

    /// <summary>
    /// FieldNo is one-based, so field 1 reads descriptor 0 and status slot 0.
    /// </summary>
    protected internal void CheckBCDOverflow([In]int FieldNo, System.IntPtr RecBuf)
    {
      // Only data type 27 is checked; a field status of 6 reported for it is turned into a BCD
      // overflow error before the value is read.
      if ((Fields.get_Items(FieldNo - 1).DataType == 27) && (GetStatus((ushort)(FieldNo - 1), RecBuf) == 6))
      {
        throw new System.Exception(Borland.Vcl.Units.DBConsts.SBcdOverflow);
      }
    }

    /// <summary>
    /// Builds a per-field message from the status buffer that follows the record data; statuses 0,
    /// 3, 8 and 13 are not reported, every other status adds one line.
    /// </summary>
    protected internal string AnalyzeFieldsStatus(int Status, System.IntPtr Arg = default(System.IntPtr))
    {
      string Result = String.Empty;
      // An empty string comes back for statuses 0 and 0x40EDA. Arg must point at a buffer laid out
      // like this record set's records, because GetStatus reads each field's status at DataSize
      // plus four times its index.
      switch (Status)
      {
        case 0:
        case 0x40EDA:
          break;
        default:
        {
          string s, Info;
          System.IntPtr StatusBuf = Arg;
          Info = "";
          // Only data fields are walked; i is the zero-based index into FFields and is what the
          // message prints, so the third field appears as Field[2] whatever its FieldNo is.
          for (int i = 0, _maxi_ = FFields.Count - 1; i <= _maxi_; i++)
          {
            if (FFields.get_Items(i).FieldDescKind == TFieldDescKind.fdkData)
            {
              s = FFields.get_Items(i).Name;
              // Unnamed fields are listed by index alone; named fields are prefixed with a colon.
              if (System.String.IsNullOrEmpty(s))
                s = Borland.Vcl.Units.SysUtils.IntToStr(i);
              else
                s = ":" + s;
              uint Status1 = GetStatus((ushort)i, StatusBuf);
              switch (Status1)
              {
                case 0:
                case 3:
                case 8:
                case 13:
                  break;
                case 1:
                  Devart.Sdac.Units.OLEDBAccessUni.AddInfoToErr(ref Info, "Field[%d] %s - %s (Status = %Xh).", new object[]{i, s, "bad accessor", Status1});
                  break;
                case 2:
                  Devart.Sdac.Units.OLEDBAccessUni.AddInfoToErr(ref Info, "Field[%d] %s - %s (Status = %Xh).", new object[]{i, s, "invalid Value", Status1});
                  break;
                case 4:
                  Devart.Sdac.Units.OLEDBAccessUni.AddInfoToErr(ref Info, "Field[%d] %s - %s (Status = %Xh).", new object[]{i, s, "data truncated", Status1});
                  break;
                case 5:
                  Devart.Sdac.Units.OLEDBAccessUni.AddInfoToErr(ref Info, "Field[%d] %s - %s (Status = %Xh).", new object[]{i, s, "sign mismatch", Status1});
                  break;
                case 6:
                  Devart.Sdac.Units.OLEDBAccessUni.AddInfoToErr(ref Info, "Field[%d] %s - %s (Status = %Xh).", new object[]{i, s, "data overflow", Status1});
                  break;
                case 7:
                  Devart.Sdac.Units.OLEDBAccessUni.AddInfoToErr(ref Info, "Field[%d] %s - %s (Status = %Xh).", new object[]{i, s, "the provider could not allocate memory in which to return data or a storage object was already open on the rowset. ", Status1});
                  break;
                case 9:
                  Devart.Sdac.Units.OLEDBAccessUni.AddInfoToErr(ref Info, "Field[%d] %s - %s (Status = %Xh).", new object[]{i, s, "user did not have permission to write to the column", Status1});
                  break;
                case 10:
                  Devart.Sdac.Units.OLEDBAccessUni.AddInfoToErr(ref Info, "Field[%d] %s - %s (Status = %Xh).", new object[]{i, s, "the data value violates the integrity constraints for the column", Status1});
                  break;
                case 11:
                  Devart.Sdac.Units.OLEDBAccessUni.AddInfoToErr(ref Info, "Field[%d] %s - %s (Status = %Xh).", new object[]{i, s, "the data value violates the schema's constraint for the column", Status1});
                  break;
                case 12:
                  Devart.Sdac.Units.OLEDBAccessUni.AddInfoToErr(ref Info, "Field[%d] %s - %s (Status = %Xh).", new object[]{i, s, "bad status", Status1});
                  break;
                default:
                  Devart.Sdac.Units.OLEDBAccessUni.AddInfoToErr(ref Info, "Field[%d] %s - %s (Status = %Xh).", new object[]{i, s, "unknown status", Status1});
                  break;
              }
            }
          }
          Result = Info;
          break;
        }
      }
      return Result;
    }
    
    /// <summary>
    /// Every QueryCommandInterfaces call in this class is paired with ReleaseCommandInterfaces in a
    /// finally block or an error path, and Open checks FCommand.FQueryIntCnt to undo a pair that a
    /// failure left open.
    /// </summary>
    protected internal void QueryCommandInterfaces([In]bool QueryPrepare)
    {
      FCommand.QueryInterfaces(QueryPrepare);
    }
    
    protected internal void ReleaseCommandInterfaces()
    {
      FCommand.ReleaseInterfaces();
    }
    
    protected internal void QueryRecordSetInterfaces()
    {
      // Any failure while querying interfaces drops all rowset interfaces that were obtained so
      // far; the error is then rethrown.
      try {
        // For a foreign rowset nothing is queried: FIRowset was already set by SetIRowset, and
        // FIRowsetLocate and FIRowsetUpdate stay as they are.
        if (FNativeRowset)
        {
          if (FIRowset != null)
            System.Diagnostics.Debug.Assert(false, "Duplicate call to TOLEDBRecordSet.QueryRecordSetInterfaces");
          if (FCommand.FIUnknown == null)
            System.Diagnostics.Debug.Assert(false, "FCommand.FIUnknown must be setted");
          object obj__ = FCommand.FIUnknown;
          System.Object tempAux0;
          Devart.Sdac.Units.OLEDBAccessUni.QueryIntf(obj__, typeof(IRowset).TypeHandle, out tempAux0);
          FIRowset = tempAux0 as IRowset;
          // Static and keyset cursors are positioned by bookmark, which needs IRowsetLocate.
          if ((FCursorType == TMSCursorType.ctStatic) || (FCursorType == TMSCursorType.ctKeyset))
          {
            System.Object tempAux1;
            Devart.Sdac.Units.OLEDBAccessUni.QueryIntf(FIRowset, typeof(IRowsetLocate).TypeHandle, out tempAux1);
            FIRowsetLocate = tempAux1 as IRowsetLocate;
            if (FIRowsetLocate == null)
              System.Diagnostics.Debug.Assert(false);
          }
          // IRowsetUpdate is requested only for keyset and dynamic cursors that are writable and
          // allowed to update through the cursor; when it is null, edits fall back to the base
          // class.
          if (((FCursorType == TMSCursorType.ctKeyset) || (FCursorType == TMSCursorType.ctDynamic)) && (FReadOnly != true) && (FCursorUpdate == true))
          {
            System.Object tempAux2;
            Devart.Sdac.Units.OLEDBAccessUni.QueryIntf(FIRowset, typeof(IRowsetUpdate).TypeHandle, out tempAux2);
            FIRowsetUpdate = tempAux2 as IRowsetUpdate;
          }
          // The rowset now owns the result; clearing the command's reference keeps the same object
          // from being used twice.
          FCommand.FIUnknown = null;
        }
      }
      catch {
        ReleaseRecordSetInterfaces();
        throw;
      }
    }
    
    protected internal void ReleaseRecordSetInterfaces()
    {
      // Only the references are set to null here; no ReleaseComObject call is made for these
      // interfaces.
      FIRowsetUpdate = null;
      FIRowset = null;
      FIRowsetLocate = null;
      // Parameters are requested only for native rowsets; afterwards the record set is marked
      // native again so a foreign rowset set through SetIRowset does not survive a release.
      if (FNativeRowset)
        RequestParamsIfPossible();
      FNativeRowset = true;
    }
    
    protected internal void ReleaseAllInterfaces([In]bool ReleaseMultipleResults)
    {
      // Release order matters: the fetch block first, then the command's result object, then the
      // rowset interfaces.
      FreeFetchBlock();
      FCommand.FIUnknown = null;
      ReleaseRecordSetInterfaces();
    }

    protected internal override void CreateCommand()
    {
      TOLEDBCommand Cmd = new TOLEDBCommand();
      // The command must return the raw result object so the record set can query rowset
      // interfaces from it.
      Cmd.FRequestIUnknown = true;
      SetCommand(Cmd);
    }

    /// <summary>
    /// FCommand keeps a typed copy of the command; if Value is not a TOLEDBCommand, FCommand
    /// becomes null while the base class still holds Value.
    /// </summary>
    protected internal override void SetCommand(TCRCommand Value)
    {
      base.SetCommand(Value);
      FCommand = Value as TOLEDBCommand;
    }

    /// <summary>
    /// Stored procedures report that fields must be initialised; the method is virtual, so derived
    /// record sets can answer differently.
    /// </summary>
    protected virtual bool NeedInitFields()
    {
      return FCommand.FIsSProc;
    }

    protected internal override void InternalPrepare()
    {
      IColumnsInfo cInf = null;
      uint Count = 0;
      System.IntPtr DBColumnInfo = System.IntPtr.Zero;

      // Command interfaces are held only while properties are set and the command prepared, then
      // released at once.
      QueryCommandInterfaces(true);
      try {
        SetCommandProp();
        base.InternalPrepare();
      }
      finally {ReleaseCommandInterfaces();}
      try {
        // Whether the prepared command returns columns decides if it is treated as a cursor or a
        // plain statement; RPC calls skip this check.
        if (FNativeRowset && !FCommand.FRPCCall)
        {
          System.Object tempAux4;
          Devart.Sdac.Units.OLEDBAccessUni.QueryIntf(FCommand.FICommandPrepare, typeof(IColumnsInfo).TypeHandle, out tempAux4);
          cInf = tempAux4 as IColumnsInfo;
          if (cInf == null)
            System.Diagnostics.Debug.Assert(false);
          System.IntPtr StrBuf = System.IntPtr.Zero;
          try {
            // GetColumnInfo allocates DBColumnInfo and StrBuf with COM memory; the finally frees
            // both even when Check throws, and Count starts at 0 so a failed call classifies
            // nothing.
            Check(cInf.GetColumnInfo(ref Count, out DBColumnInfo, out StrBuf));
            // Any column at all makes it a cursor, even if no rows come back.
            if (Count > 0)
              CommandType = TCommandType.ctCursor;
            else
              CommandType = TCommandType.ctStatement;
          }
          finally {Devart.Sdac.Units.OLEDBAccessUni.FreeCoMem(DBColumnInfo);Devart.Sdac.Units.OLEDBAccessUni.FreeCoMem(StrBuf);}
        }
      }
      catch {
        // A failed prepare undoes itself so the record set is not left half prepared.
        InternalUnPrepare();
        throw;
      }
    }
    
    protected internal override void InternalUnPrepare()
    {
      try {
        base.InternalUnPrepare();
      }
      finally {
        if (FNativeRowset)
        {
          // When clearing of multiple results is locked, pending results are kept so another
          // record set can take the next one.
          if (FLockClearMultipleResults != true)
          {
            FCommand.ClearIMultipleResults();
            FCommand.FIUnknownNext = null;
          }
          FCommand.FIUnknown = null;
          ReleaseRecordSetInterfaces();
        }
        // The command kind is reset for native and foreign rowsets alike, so the next prepare or
        // open classifies the command again.
        CommandType = TCommandType.ctUnknown;
      }
    }

    protected internal override void InternalOpen(bool DisableInitFields = false)
    {
      // Fetch-direction state is reset so GetRows computes offsets as for a first fetch: with
      // FLastFetchOK true, FLastFetchBack false and no bookmark fetch, a forward fetch on a
      // dynamic cursor uses RowsOffset 0.
      FLastFetchBack = false;
      FLastFetchOK = true;
      FLastFetchEnd = false;
      FHRowAccessible = false;
      // Dynamic and base-table cursors cannot report a row count up front, so -1 marks it as
      // unknown.
      if ((FCursorType == TMSCursorType.ctDynamic) || (FCursorType == TMSCursorType.ctBaseTable))
        FRecordCount = -1;
      FProcessDynBofEof = false;
      try {
        // Base-table cursors open the table directly through IOpenRowset instead of executing SQL.
        if (FCursorType == TMSCursorType.ctBaseTable)
          STDCursorImplementation(this);
        if (FNativeRowset)
          QueryCommandInterfaces(false);
        base.InternalOpen(DisableInitFields);
      }
      catch {
        if (FNativeRowset)
          ReleaseCommandInterfaces();
        // A failed open leaves the cursor inactive rather than fetched so the next open starts
        // from scratch.
        if (FCommand.GetCursorState() == TCursorState.csFetched)
          FCommand.SetCursorState(TCursorState.csInactive);
        throw;
      }
    }

    protected internal override void InternalClose()
    {
      // A background fetch must be stopped before the row handle and fetch block it uses are
      // freed.
      if (FCommand.FNonBlocking && (FFetchExecutor != null))
        BreakFetch();
      // The row handle is released while FIRowset is still held, because ClearHRowIfNeed calls
      // ReleaseRows on it; dropping the interfaces first would leave it nothing to call.
      ClearHRowIfNeed();
      FreeFetchBlock();
      if (FNativeRowset)
      {
        if (FLockClearMultipleResults != true)
        {
          FCommand.ClearIMultipleResults();
          FCommand.FIUnknownNext = null;
        }
        FCommand.FIUnknown = null;
        // RequestParamsIfPossible does nothing while any rowset interface is still held; for a
        // native rowset, ReleaseRecordSetInterfaces at the next step asks again once they are
        // gone.
        RequestParamsIfPossible();
      }
      if (FIRowset != null)
        ReleaseRecordSetInterfaces();
      FreeData();
      if (FAfterExecFetch != null)
        FAfterExecFetch(true);
      if (FNativeRowset)
        ReleaseCommandInterfaces();
      FCommand.FCursorState = TCursorState.csInactive;
      // Unprepared commands and stored procedures must be classified again on the next open.
      if ((!Prepared) || FCommand.FIsSProc)
        CommandType = TCommandType.ctUnknown;
      FCommand.FNextResultRequested = false;
      FLastFetchEnd = false;
      FBulkExecuting = false;
      FIUnknownIsAssigned = false;
      // The base close runs last, after every OLE DB interface, the fetch block and the record
      // data are gone and the cursor state is inactive.
      base.InternalClose();
    }

    protected internal override void InternalInitFields()
    {
      base.InternalInitFields();
      // A foreign rowset always holds rows, so it is a cursor without executing anything.
      if (!FNativeRowset)
        CommandType = TCommandType.ctCursor;
      // When the command kind is unknown, the command is run once only to read its columns; the
      // result is released right after and the cursor set back to inactive.
      if (CommandType == TCommandType.ctUnknown)
      {
        QueryCommandInterfaces(false);
        try {
          SetCommandProp();
          FCommand.Execute(1);
        }
        finally {ReleaseCommandInterfaces();FCommand.SetCursorState(TCursorState.csInactive);}
        // The result object left by Execute(1) is read with ByInfo equal to !FRequestSQLObjects,
        // so a columns rowset is used only when extra metadata is requested.
        PopulateRecordSetFieldDescs(this, FCommand.FIUnknown, !FRequestSQLObjects);
        // Both COM objects from the trial execution are released explicitly rather than only
        // dropped, so nothing from that run is kept alive once the fields exist.
        if (FCommand.FIMultipleResults != null)
          Marshal.ReleaseComObject(FCommand.FIMultipleResults);
        if (FCommand.FIUnknown != null)
          Marshal.ReleaseComObject(FCommand.FIUnknown);
        FCommand.FIUnknown = null;
        FCommand.ClearIMultipleResults();
        RequestParamsIfPossible();
      }
      else
      {
        if (!FNativeRowset)
          PopulateRecordSetFieldDescs(this, FIRowset, true);
        else
        {
          // When the command is not a prepared non-RPC one, the result object from an earlier
          // execution is read instead; neither fill method adds fields when that object is null.
          if (FIRowset != null)
            System.Diagnostics.Debug.Assert(false);
          // A prepared, non-RPC command gives column info without running the query.
          if ((Prepared) && (!FCommand.FRPCCall))
            PopulateRecordSetFieldDescs(this, FCommand.FICommandPrepare, !FRequestSQLObjects);
          else
            PopulateRecordSetFieldDescs(this, FCommand.FIUnknown, !FRequestSQLObjects);
        }
      }
    }
    
    /// <summary>
    /// The size matches the status area GetStatus and SetStatus address after DataSize.
    /// </summary>
    protected internal override ushort GetIndicatorSize()
    {
      // Each field has a 4-byte status after the data: 10 fields take 40 bytes.
      return (ushort)(base.FieldCount * 4);
    }
    
    /// <summary>
    /// Fetching backwards is offered exactly when ServerCursorUsed is true, which includes
    /// unidirectional base tables.
    /// </summary>
    protected virtual bool CanFetchBack()
    {
      return ServerCursorUsed();
    }
    
    protected override void InternalAppend(System.IntPtr RecBuf)
    {
      if (FIRowsetUpdate != null)
      {
        // Any handle left from the previous row is released first, so SetRowData sees
        // FHRowAccessible false and calls InsertRow for the first posted block instead of writing
        // into that earlier row.
        ClearHRowIfNeed();
        InternalAppendOrUpdate(RecBuf, true);
      }
      else
        base.InternalAppend(RecBuf);
      // A keyset cursor keeps a known count, so an insert adds one; other cursor types track the
      // count elsewhere.
      if (FCursorType == TMSCursorType.ctKeyset)
        FRecordCount++;
    }

    protected override void InternalDelete()
    {
      int Status = 0;
      System.IntPtr RowPtr = System.IntPtr.Zero;
      System.IntPtr TempMH = System.IntPtr.Zero;

      if (FIRowsetUpdate == null)
        base.InternalDelete();
      else
      {
        if (FIRowsetUpdate == null)
          System.Diagnostics.Debug.Assert(false, "FCommand.FIRowsetUpdate must be setted");
        if (!FHRowAccessible)
          System.Diagnostics.Debug.Assert(false, "FHRow must be accessible");
        // DeleteRows takes an array of handles, so the single handle is pinned while the call
        // runs.
        TempMH = Devart.Dac.Units.MemUtils.AllocGCHandle(FHRow, true);
        try {
          RowPtr = Devart.Dac.Units.MemUtils.GetAddrOfPinnedObject(TempMH);
          // IRowsetUpdate is cast to IRowsetChange to reach DeleteRows; the status is checked only
          // after the pinned handle has been freed, so a failure does not leak the pin.
          Status = ((IRowsetChange)(object)FIRowsetUpdate).DeleteRows(0, 1, RowPtr, System.IntPtr.Zero);
        }
        finally {Devart.Dac.Units.MemUtils.FreeGCHandle(TempMH);}
        Check(Status);
        // The deletion is pending until committed through IRowsetUpdate.
        RowsetUpdateCommit();
      }
    }

    protected override void InternalUpdate(System.IntPtr RecBuf)
    {
      if (FIRowsetUpdate == null)
        base.InternalUpdate(RecBuf);
      else
      {
        if (!FHRowAccessible)
          System.Diagnostics.Debug.Assert(false, "FHRow must be accessible");
        // IsAppend false makes SetRowData post every accessor block, null columns included, into
        // the current FHRow through SetData.
        InternalAppendOrUpdate(RecBuf, false);
      }
    }

    /// <summary>
    /// Writes a record through IRowsetUpdate. The work is done on a copy of the record buffer,
    /// because SetRowData replaces blob values in it with stream pointers and the caller's buffer
    /// must keep its blob handles.
    /// </summary>
    protected internal void InternalAppendOrUpdate(System.IntPtr RecBuf, [In]bool IsAppend)
    {
      int i;
      TOLEDBStream Stream = null;
      System.IntPtr RollbackRecBuf = System.IntPtr.Zero;
      TPostData PostData = new TPostData();
      
      PostData.IsAppend = IsAppend;
      if (FIRowsetUpdate == null)
        System.Diagnostics.Debug.Assert(false, "FCommand.FIRowsetUpdate must be setted");
      PostData.StreamList = null;
      // RollbackRecBuf is a scratch copy of RecordSize bytes; it is freed in the finally, so
      // stream pointers that SetRowData writes into it never reach the caller's RecBuf.
      RollbackRecBuf = Marshal.AllocHGlobal(base.RecordSize);
      try {
        PostData.StreamList = new Borland.Vcl.TList();
        Devart.Dac.Units.MemUtils.CopyBuffer(RecBuf, RollbackRecBuf, (uint)base.RecordSize);
        // SetRowData commits or rolls back the pending change itself; this method only manages the
        // copy of the buffer and the streams created for blobs.
        SetRowData(ref PostData, this, FHRow, RollbackRecBuf);
      }
      finally {
        Marshal.FreeHGlobal(RollbackRecBuf);
        // Streams are freed last to first; for the SQLNCLI and SQLNCLI10 providers their link to
        // the list is cut so freeing does not change the list while it is walked.
        for (i = PostData.StreamList.Count - 1; i >= 0; i--)
        {
          // Each TOLEDBStream here was created by CreateBlobStream with this list, one per changed
          // blob that was posted.
          Stream = PostData.StreamList.get_Items(i) as TOLEDBStream;
          Stream.Free();
          if ((System.String.Compare(Borland.Vcl.Units.SysUtils.GUIDToString(ProviderID), Borland.Vcl.Units.SysUtils.GUIDToString(Devart.Sdac.Units.OLEDBCUni.CLSID_SQLNCLI)) == 0) || (System.String.Compare(Borland.Vcl.Units.SysUtils.GUIDToString(ProviderID), Borland.Vcl.Units.SysUtils.GUIDToString(Devart.Sdac.Units.OLEDBCUni.CLSID_SQLNCLI10)) == 0))
            Stream.FStreamList = null;
        }
        // With other providers, every stream is expected to have left the list by now.
        if ((PostData.StreamList.Count != 0) && ((System.String.Compare(Borland.Vcl.Units.SysUtils.GUIDToString(ProviderID), Borland.Vcl.Units.SysUtils.GUIDToString(Devart.Sdac.Units.OLEDBCUni.CLSID_SQLNCLI)) != 0) && (System.String.Compare(Borland.Vcl.Units.SysUtils.GUIDToString(ProviderID), Borland.Vcl.Units.SysUtils.GUIDToString(Devart.Sdac.Units.OLEDBCUni.CLSID_SQLNCLI10)) != 0)))
          System.Diagnostics.Debug.Assert(false, "StreamList.Count = " + Borland.Vcl.Units.SysUtils.IntToStr(PostData.StreamList.Count));
        PostData.StreamList.Free();
      }
    }
    
    protected internal void SetCommandProp()
    {
      TOLEDBPropertiesSet Props;

      if (!FNativeRowset)
        System.Diagnostics.Debug.Assert(false, "FNativeRowset must be True");
      if (FCommand.FIMultipleResults != null)
        System.Diagnostics.Debug.Assert(false, "FCommand.FIMultipleResults must be nil");
      // Provider goes through GetProvider, which refreshes the cached provider from the connection
      // before the Compact test.
      bool IsMSSQLCE = (Provider == TOLEDBProvider.prCompact);
      // Server cursors fetch one row at a time, never fetch all, and cannot return multiple
      // results; disconnected mode is refused because the cursor lives on the server.
      if (((byte)FCursorType < 8) && (((byte)Devart.Sdac.Units.OLEDBAccessUni.ServerCursorTypes & (1 << (byte)FCursorType)) != 0))
      {
        if (DisconnectedMode)
          Borland.Vcl.Units.Db.DatabaseError("DisconnectedMode not allowed for server cursors", null);
        FFetchRows = 1;
        FFetchAll = false;
        // Every server cursor gets multiple results off; otherwise they are requested unless the
        // provider is Compact or SetProp 1066 disabled them, so a default result set on another
        // provider with default settings requests them.
        FCommand.FRequestMultipleResults = false;
      }
      else
        FCommand.FRequestMultipleResults = !((IsMSSQLCE) || (FDisableMultipleResults != false));
      // All values are collected into one rowset property set and applied in a single
      // SetProperties call at the end; Props is freed even when a value is rejected.
      Props = new TOLEDBPropertiesSet(FCommand.FConnection, Devart.Sdac.Units.OLEDBCUni.DBPROPSET_ROWSET);
      try {
        // Property 231 is set to 2 for every cursor type, before the per-type values.
        Props.AddPropInt(231, 2);
        // A cursor type not listed below, such as ctBaseTable, gets only property 231; base tables
        // are opened by STDCursorImplementation instead.
        switch (FCursorType)
        {
          // Default result set: only rowset properties that keep it a plain forward-only result
          // are set, and Compact skips the ones it does not know.
          case TMSCursorType.ctDefaultResultSet:
          if (!(IsMSSQLCE))
          {
            // With notifications on, the subscription is delayed whenever extra key info is
            // needed, that is for unique records or writable sets.
            if (FCommand.FNotification != false)
              FCommand.FDelayedSubsciption = ((FUniqueRecords != false) || (FReadOnly != true));
            // Property 238 follows the same rule SetProp uses for FRequestSQLObjects: true when
            // records must be unique or the set is writable.
            Props.AddPropBool(238, ((FUniqueRecords != false) || (FReadOnly != true)), false);
          }
          // Property 123 carries FRequestSQLObjects for every provider, Compact included.
          Props.AddPropBool(123, FRequestSQLObjects, false);
          if (!(IsMSSQLCE))
          {
            // Property 217 repeats the multiple-results decision made above, so the command
            // property and FCommand.FRequestMultipleResults agree.
            Props.AddPropBool(217, FCommand.FRequestMultipleResults, false);
            Props.AddPropBool(108, false, false);
          }
          Props.AddPropBool(89, false, false);
          Props.AddPropBool(87, false, false);
          Props.AddPropBool(88, false, false);
          Props.AddPropBool(90, false, false);
          Props.AddPropBool(127, false, false);
          Props.AddPropBool(134, false, false);
          break;
        
          case TMSCursorType.ctStatic:
          Props.AddPropBool(108, true, false);
          Props.AddPropBool(127, false, false);
          Props.AddPropBool(134, false, false);
          Props.AddPropBool(89, false, false);
          Props.AddPropBool(87, false, false);
          Props.AddPropBool(88, false, false);
          Props.AddPropBool(90, false, false);
          Props.AddPropBool(102, false, false);
          Props.AddPropBool(132, false, false);
          Props.AddPropBool(188, false, false);
          Props.AddPropBool(239, false, false);
          Props.AddPropBool(238, false, false);
          // In the static case the only value driven by a user setting is 18, the inverse of
          // FUniDirectional; every other property is fixed.
          Props.AddPropBool(18, !FUniDirectional, false);
          Props.AddPropBool(130, true, false);
          Props.AddPropBool(14, true, false);
          break;
        
          case TMSCursorType.ctKeyset:
          Props.AddPropBool(108, true, false);
          Props.AddPropBool(87, false, false);
          Props.AddPropBool(88, true, false);
          Props.AddPropBool(89, true, false);
          Props.AddPropBool(90, true, false);
          Props.AddPropBool(238, false, false);
          Props.AddPropBool(47, true, false);
          Props.AddPropBool(18, !FUniDirectional, false);
          Props.AddPropBool(130, true, false);
          Props.AddPropBool(14, true, false);
          Props.AddPropBool(102, true, false);
          // The last argument marks this property as required only for provider version 7; it asks
          // for cursor updates only when the set is writable and cursor updates are on.
          Props.AddPropBool(134, (!((FReadOnly != false) || (!FCursorUpdate))), (ProviderPrimaryVer == 7));
          Props.AddPropBool(188, true, false);
          Props.AddPropBool(35, true, false);
          Props.AddPropBool(2, true, false);
          break;
        
          case TMSCursorType.ctDynamic:
          // Compared with keyset, dynamic sets 87 to true, sets 47, 130, 14 and 188 to false, and
          // adds 133, 19, 67 and 239 as false.
          Props.AddPropBool(108, true, false);
          Props.AddPropBool(87, true, false);
          Props.AddPropBool(88, true, false);
          Props.AddPropBool(89, true, false);
          Props.AddPropBool(90, true, false);
          Props.AddPropBool(238, false, false);
          Props.AddPropBool(47, false, false);
          Props.AddPropBool(18, !FUniDirectional, false);
          // Dynamic cursors do not use bookmarks, unlike keyset and static.
          Props.AddPropBool(130, false, false);
          Props.AddPropBool(14, false, false);
          Props.AddPropBool(102, true, false);
          Props.AddPropBool(134, (!((FReadOnly != false) || (!FCursorUpdate))), (ProviderPrimaryVer == 7));
          Props.AddPropBool(188, false, false);
          Props.AddPropBool(133, false, false);
          Props.AddPropBool(19, false, false);
          Props.AddPropBool(67, false, false);
          Props.AddPropBool(239, false, false);
          Props.AddPropBool(35, true, false);
          Props.AddPropBool(2, true, false);
          break;
        }
        // The properties reach the provider only here, through the command's ICommandProperties,
        // so QueryCommandInterfaces must already have run, as every caller in this class ensures.
        Props.SetProperties(FCommand.FICommandProperties);
      }
      finally {Props.Free();}
    }
    
    protected internal void RequestParamsIfPossible()
    {
      // Output parameters can be read only after all rowset interfaces are gone; if there is no
      // pending result, a fetching cursor is then marked fetched.
      if ((FIRowsetLocate == null) &&
          (FIRowsetUpdate == null) &&
          (FIRowset == null))
      {
        // Whether parameters can actually be read is left to the command; this method only makes
        // sure the record set no longer holds any rowset interface.
        FCommand.RequestParamsIfPossible();
        if ((FCommand.FIUnknown == null) &&
            ((FCommand.GetCursorState() == TCursorState.csFetching) ||
            (FCommand.GetCursorState() == TCursorState.csFetchingAll)))
        {
          FCommand.SetCursorState(TCursorState.csFetched);
          // Unprepared commands have no further use for their interfaces.
          if (!Prepared)
            ReleaseCommandInterfaces();
        }
      }
    }

    /// <summary>
    /// GetSchemaRowset saves FSchema and FRestrictions so that Reopen can fetch the same schema
    /// rowset again.
    /// </summary>
    protected internal System.Guid FSchema;
    
    protected internal object[] FRestrictions;

    /// <summary>
    /// FFetching is true only while the loop in DoFetchAll runs and is cleared in its finally.
    /// </summary>
    protected internal bool FFetching;
    
    /// <summary>
    /// These properties read through the Get methods above, so each access also refreshes the
    /// cached value from the connection when one exists.
    /// </summary>
    protected internal int ProviderPrimaryVer
    {
      get { return GetProviderPrimaryVer(); }
    }
    
    protected internal int DBMSPrimaryVer
    {
      get { return GetDBMSPrimaryVer(); }
    }
    
    protected internal System.Guid ProviderID
    {
      get { return GetProviderId(); }
    }
    
    protected internal TOLEDBProvider Provider
    {
      get { return GetProvider(); }
    }
    
    protected internal bool DisconnectedMode
    {
      get { return GetDisconnectedMode(); }
    }
    
    protected internal string Database
    {
      get { return GetDatabase(); }
    }
    
    protected internal bool FWideMemos;
    protected internal bool FFetchFromBookmark;
    protected internal bool FProcessDynBofEof;
    /// <summary>
    /// FBookmarkValue and FBookmarkSize describe the bookmark GetRows passes to GetRowsAt: normally
    /// 4 bytes holding a row order, and 1 byte during SetToBegin and SetToEnd.
    /// </summary>
    protected internal int FBookmarkValue;
    protected internal int FBookmarkSize;
    /// <summary>
    /// FBookmarkOffset is -2 while a columns-rowset fill has found no bookmark column yet, and -1
    /// once a column with number 0 was found.
    /// </summary>
    protected internal int FBookmarkOffset;
    /// <summary>
    /// FFetchBlock is shared by all fields that need a fetch block; each entry is a 4-byte status
    /// followed by the data, and ReadFetchBlockData checks that offsets stay within
    /// FFetchBlockSize.
    /// </summary>
    protected internal System.IntPtr FFetchBlock;
    protected internal int FFetchBlockSize;
    protected internal bool FLastFetchOK;
    protected internal bool FLastFetchEnd;
    protected internal bool FLastFetchBack;
    /// <summary>
    /// FHRow is the provider handle of the current row and is valid only while FHRowAccessible is
    /// true; SetRowData sets it through InsertRow and ClearHRowIfNeed releases it.
    /// </summary>
    protected internal uint FHRow;
    protected internal bool FHRowAccessible;
    protected internal bool FBeforeFetch;
    protected internal bool FAfterFetch;
    protected internal bool FPopulatingKeyInfo;
    protected internal string FBaseTableName;
    /// <summary>
    /// FFetchExecutor exists only while a non-blocking FetchAll runs and is cleared in
    /// DoFetchTerminate.
    /// </summary>
    protected internal TOLEDBThreadWrapper FFetchExecutor;
    protected internal TOLEDBCommand FCommand;
    protected internal TFetchAccessorData FFetchAccessorData;
    protected internal IRowset FIRowset;
    protected internal IRowsetLocate FIRowsetLocate;
    protected internal IRowsetUpdate FIRowsetUpdate;
    protected internal bool FBulkExecuting;
    /// <summary>
    /// AssignToNextResult sets FIUnknownIsAssigned on the destination and InternalClose clears it;
    /// while it is set, ExecCommand takes the handed-over result without executing.
    /// </summary>
    protected internal bool FIUnknownIsAssigned;
    protected internal TMSCursorType FCursorType;
    protected internal bool FReadOnly;
    /// <summary>
    /// FCursorTypeChanged holds at most one handler; ExecuteInterface calls it when the provider
    /// reports a different cursor type or read-only state.
    /// </summary>
    protected internal TCursorTypeChangedProc FCursorTypeChanged = null;
    
    /// <summary>
    /// FIsColumnsRowset marks a foreign rowset that is itself a columns rowset;
    /// PopulateRecordSetFieldDescs builds its fields once per connection and copies them
    /// afterwards.
    /// </summary>
    protected internal bool FIsColumnsRowset;
    
    /// <summary>
    /// Defaults: native rowset, default result set and 25 rows per fetch.
    /// </summary>
    public TOLEDBRecordSet()
    {
      FNativeRowset = true;
      FCursorType = TMSCursorType.ctDefaultResultSet;
      // SetCommandProp lowers this to 1 for server cursors and STDCursorImplementation does the
      // same for base tables.
      FFetchRows = 25;
      FDisableMultipleResults = false;
    }

    /// <summary>
    /// Disposed_ makes a second call do nothing; for a native rowset the interfaces are expected to
    /// have been released by Close before this runs.
    /// </summary>
    public override void Destroy()
    {
      if (!Disposed_)
      {
        if (FNativeRowset)
        {
          if (FIRowset != null)
            System.Diagnostics.Debug.Assert(false, "TOLEDBRecordSet.Destroy - interfaces not released");
        }
        base.Destroy();
        Disposed_ = true;
      }
    }

    [return: Borland.Delphi.TAliasType(typeof(Devart.Dac.TFieldDesc.__n3c20c78f75408d867b1131de))]
    public virtual Devart.Dac.TFieldDesc.__n3c20c78f75408d867b1131de GetFieldDescType()
    {
      return TOLEDBFieldDesc.aej;
    }

    public override void ExplicitInitFields()
    {
      // States up to prepared are restored after field initialisation, because reading fields may
      // execute the command.
      bool ChangeCursorState = (((int)(base.GetCommand().GetCursorState())) <= ((int)(TCursorState.csPrepared)));
      try {
        base.ExplicitInitFields();
      }
      finally {
        if (ChangeCursorState)
        {
          // The restore happens in the finally, so it also runs when field initialisation throws;
          // a cursor that was csPrepared also ends up csInactive.
          base.GetCommand().SetCursorState(TCursorState.csInactive);
          base.CommandType = TCommandType.ctUnknown;
        }
      }
    }
    
    public override void ExecCommand()
    {
      // A foreign rowset is never executed; its command kind is set in InternalInitFields instead.
      if (FNativeRowset)
      {
        // A result handed over by AssignToNextResult is used as it is, with no execution.
        if (FIUnknownIsAssigned)
          CommandType = TCommandType.ctCursor;
        else
        {
          // Interfaces are held only for this execution; the finally releases them and, unless the
          // command turned out to be a cursor, forces the cursor state to inactive so a plain
          // statement leaves nothing to fetch.
          QueryCommandInterfaces(false);
          try {
            // Properties are set only before a fresh execution; prepared commands already have
            // them, and pending multiple results must not be disturbed.
            if ((Prepared == false) && (FCommand.FIMultipleResults == null) && (FNativeRowset))
              SetCommandProp();
            base.ExecCommand();
            // A warning from execution may mean the provider changed the cursor type, so the
            // actual properties are read back.
            if ((FCommand.FIUnknown != null) && FCommand.FLastExecWarning)
              ExecuteInterface(this);
            // Bulk execution is never a cursor, even when a result object came back.
            if (((FCommand.FIUnknown != null) || (FIRowset != null)) && !FBulkExecuting)
              CommandType = TCommandType.ctCursor;
            else
              CommandType = TCommandType.ctStatement;
          }
          finally {ReleaseCommandInterfaces();if (CommandType != TCommandType.ctCursor)FCommand.SetCursorState(TCursorState.csInactive);}
        }
      }
    }
    
    public override void Open()
    {
      try {
        base.Open();
      }
      catch {
        // Interfaces still held by a failed open are released before rethrowing.
        if (FCommand.FQueryIntCnt > 0)
          FCommand.ReleaseInterfaces();
        throw;
      }
    }
    
    public override void Reopen()
    {
      // A schema rowset cannot be re-executed, so it is fetched again with the saved schema and
      // restrictions.
      if (!FNativeRowset)
      {
        Close();
        // SetIRowset closes and unprepares again and marks the new rowset read-only, so a
        // read-only setting changed in between does not survive Reopen.
        SetIRowset(FCommand.FConnection.GetSchemaRowset(FSchema, FRestrictions), false);
      }
      base.Reopen();
    }
    
    /// <summary>
    /// The schema and restrictions are saved before the request, so Reopen can repeat it later; the
    /// rowset is only returned, not installed.
    /// </summary>
    public IRowset GetSchemaRowset([In]System.Guid Schema, object[] rgRestrictions)
    {
      FSchema = Schema;
      FRestrictions = rgRestrictions;
      if (FCommand.FConnection == null)
        System.Diagnostics.Debug.Assert(false);
      return FCommand.FConnection.GetSchemaRowset(FSchema, FRestrictions);
    }
    
    public override void Disconnect()
    {
      if (FCommand == null)
        System.Diagnostics.Debug.Assert(false);
      // The command's result object is dropped first, so ReleaseAllInterfaces finds nothing
      // pending on the command.
      FCommand.FIUnknown = null;
      // The getters copy connection values into local fields so the record set keeps answering
      // after the connection is gone.
      GetProviderPrimaryVer();
      GetDBMSPrimaryVer();
      GetProviderId();
      GetProvider();
      GetDisconnectedMode();
      GetDatabase();
      ReleaseAllInterfaces(true);
      base.Disconnect();
    }
    
    public override void FetchAll()
    {
      // Fetching all is skipped only when it is already running or done and the cursor is not
      // dynamic or base-table; those two can always fetch again.
      if (!((((int)(FCommand.GetCursorState())) >= ((int)(TCursorState.csFetchingAll))) && ((FCursorType < TMSCursorType.ctDynamic) || (FCursorType > TMSCursorType.ctBaseTable))))
      {
        // The state is set before the fetch starts, so another FetchAll meanwhile returns at once
        // unless the cursor is dynamic or base-table.
        FCommand.SetCursorState(TCursorState.csFetchingAll);
        // Non-blocking mode hands the loop to a background thread; otherwise DoFetchAll runs on
        // the caller's thread and FetchAll returns only when it ends.
        if (FCommand.FNonBlocking)
        {
          // The thread wrapper runs DoFetchAll and frees itself when it ends; its exception,
          // terminate and send events come back to DoFetchException, DoFetchTerminate and
          // DoFetchSendEvent.
          FFetchExecutor = new TOLEDBThreadWrapper(TExecuteThread.aeh, true);
          ((TExecuteThread)(object)FFetchExecutor.FThread).FRunMethod = new TRunMethod(DoFetchAll);
          FFetchExecutor.set_OnException(new TCRThreadExceptionEvent(DoFetchException));
          FFetchExecutor.set_OnTerminate(new TCRThreadTerminateEvent(DoFetchTerminate));
          FFetchExecutor.set_OnSendEvent(new TCRThreadEvent(DoFetchSendEvent));
          FFetchExecutor.FreeOnTerminate = true;
          // A background fetch shares the string heap with the calling thread.
          StringHeap.ThreadSafety = true;
        }
        else
          DoFetchAll();
      }
    }
    
    /// <summary>
    /// Fetch(false) is called until it returns false; FFetching is cleared in the finally even when
    /// a fetch throws.
    /// </summary>
    public virtual void DoFetchAll()
    {
      FFetching = true;
      try {
        while (Fetch(false))
        {
          if (FFetchExecutor != null)
          {
            // In a background fetch the loop stops early when a break was requested.
            if (FWaitForFetchBreak)
              break;
          }
        }
      }
      finally {FFetching = false;}
    }
    
    /// <summary>
    /// The thread's exception, which may be null, goes to EndFetchAll before the executor reference
    /// is dropped; the wrapper frees itself because FreeOnTerminate was set.
    /// </summary>
    public void DoFetchTerminate(object Sender)
    {
      EndFetchAll(FFetchExecutor.FException);
      FFetchExecutor = null;
    }
    
    /// <summary>
    /// Only EOLEDBError is routed to the connection's error handler, which may change Fail; any
    /// other exception leaves Fail as the thread passed it.
    /// </summary>
    public void DoFetchException(object Sender, Exception E, ref bool Fail)
    {
      if (E is EOLEDBError)
        FCommand.FConnection.DoError(E, ref Fail);
    }
    
    /// <summary>
    /// Event code 1 is the only one acted on; it runs DoAfterFetch.
    /// </summary>
    public void DoFetchSendEvent(object Sender, object Event)
    {
      if (((int)Event) == 1)
        DoAfterFetch();
    }

    public virtual void EndFetchAll(Exception E)
    {
      if (FCommand.FNonBlocking)
        StringHeap.ThreadSafety = true;
    }

    /// <summary>
    /// The background thread is terminated only when it is not suspended; a suspended thread is not
    /// touched here.
    /// </summary>
    public override void BreakFetch()
    {
      base.BreakFetch();
      if (FCommand.FNonBlocking && (FFetchExecutor != null) && (!FFetchExecutor.Thread.Suspended))
        FFetchExecutor.Terminate();
    }

    /// <summary>
    /// Disconnecting is refused while the command still holds a current result, a next result or a
    /// multiple-results object, or while a rowset is open.
    /// </summary>
    public override bool CanDisconnect()
    {
      return base.CanDisconnect() && (FCommand.FIUnknown == null) && (FIRowset == null) && (FCommand.FIUnknownNext == null) && (FCommand.FIMultipleResults == null);
    }
    
    public override bool GetNull(ushort FieldNo, System.IntPtr RecBuf)
    {
      // Status 3 means null; a null blob is checked again by the base class before it is reported.
      bool Result = GetStatus((ushort)(FieldNo - 1), RecBuf) == 3;
      if (Result == true)
        Result = base.GetNullByBlob(FieldNo, RecBuf);
      return Result;
    }
    
    /// <summary>
    /// Null writes status 3 and not-null writes 0, two of the statuses AnalyzeFieldsStatus never
    /// reports.
    /// </summary>
    public override void SetNull(ushort FieldNo, System.IntPtr RecBuf, bool Value)
    {
      if (Value == true)
        SetStatus((ushort)(FieldNo - 1), RecBuf, 3);
      else
        SetStatus((ushort)(FieldNo - 1), RecBuf, 0);
    }
    
    public uint GetStatus(ushort FieldNo, System.IntPtr RecBuf)
    {
      // Statuses sit after the data area, 4 bytes each: field 2 is read at DataSize + 8.
      return (uint)(Marshal.ReadInt32(RecBuf, DataSize + (FieldNo << 2)));
    }
    
    /// <summary>
    /// SetStatus writes the slot GetStatus reads; FieldNo here is zero-based, unlike GetNull and
    /// SetNull, which subtract one before calling these.
    /// </summary>
    public void SetStatus(ushort FieldNo, System.IntPtr RecBuf, uint Value)
    {
      Marshal.WriteInt32(RecBuf, DataSize + (FieldNo << 2), (int)(Value));
    }
    
    public override void GetFieldData(TFieldDesc Field, System.IntPtr FieldBuf, System.IntPtr Dest)
    {
      switch (Field.DataType)
      {
        case 1:
        case 14:
        case 25:
        case 30:
        case 100:
        {
          // A length of 0 marks a long string held by pointer, so only the pointer is copied, not
          // the text.
          if (Field.Length == 0)
            Devart.Dac.Units.MemUtils.CopyBuffer(FieldBuf, Dest, (uint)System.IntPtr.Size);
          else
            base.GetFieldData(Field, FieldBuf, Dest);
          break;
        }
        // Type 13 always holds a pointer-sized value in the record, so only that value is copied,
        // whatever Length says.
        case 13:
        {
          Devart.Dac.Units.MemUtils.CopyBuffer(FieldBuf, Dest, (uint)System.IntPtr.Size);
          break;
        }
        default:
        {
          base.GetFieldData(Field, FieldBuf, Dest);
          break;
        }
      }
    }

    /// <summary>
    /// Both getters check for BCD overflow before handing over to the base class, so the exception
    /// comes before any data reaches Dest or Value.
    /// </summary>
    public virtual void GetField(ushort FieldNo, IntPtr RecBuf, IntPtr Dest, ref bool IsBlank)
    {
      CheckBCDOverflow(FieldNo, RecBuf);
      base.GetField(FieldNo, RecBuf, Dest, out IsBlank);
    }

    public override void GetFieldAsVariant(ushort FieldNo, IntPtr RecBuf, ref Object Value)
    {
      CheckBCDOverflow(FieldNo, RecBuf);
      base.GetFieldAsVariant(FieldNo, RecBuf, ref Value);
    }

    /// <summary>
    /// Mirrors GetFieldData in the other direction: pointer-held values are copied as IntPtr.Size
    /// bytes from Source into the record, everything else goes to the base class.
    /// </summary>
    public override void PutFieldData(TFieldDesc Field, IntPtr FieldBuf, IntPtr Source)
    {
      switch (Field.DataType)
      {
        case 1:
        case 14:
        case 25:
        case 30:
        case 100:
        {
          if (Field.Length == 0)
            Devart.Dac.Units.MemUtils.CopyBuffer(Source, FieldBuf, (uint)System.IntPtr.Size);
          else
            base.PutFieldData(Field, FieldBuf, Source);
          break;
        }
        case 13:
        {
          Devart.Dac.Units.MemUtils.CopyBuffer(Source, FieldBuf, (uint)System.IntPtr.Size);
          break;
        }
        default:
        {
          base.PutFieldData(Field, FieldBuf, Source);
          break;
        }
      }
    }
    
    public override void UpdateRecord(System.IntPtr RecBuf)
    {
      base.UpdateRecord(RecBuf);
      // Server cursors may re-read the current row after an update when the option is on.
      if ((((byte)FCursorType < 8) && (((byte)Devart.Sdac.Units.OLEDBAccessUni.ServerCursorTypes & (1 << (byte)FCursorType)) != 0)) && FroAfterUpdate)
        FetchToBookmarkValue(false);
    }
    
    public override void DeleteRecord()
    {
      // Deletion goes through the base class unless an updatable server rowset exists or a server
      // cursor has cursor updates off.
      if ((FIRowsetUpdate == null) && (!(((byte)FCursorType < 8) && (((byte)Devart.Sdac.Units.OLEDBAccessUni.ServerCursorTypes & (1 << (byte)FCursorType)) != 0)) || FCursorUpdate))
      {
        base.DeleteRecord();
      }
      else
      {
        InternalDelete();
        // RemoveRecord drops the local copy only after the provider delete succeeded, because
        // InternalDelete throws first on a failed status.
        base.RemoveRecord();
        // After deletion, dynamic and base-table counts become unknown, and the position is
        // refetched forward or, if nothing is left ahead, backward.
        if ((FCursorType == TMSCursorType.ctDynamic) || (FCursorType == TMSCursorType.ctBaseTable))
          FRecordCount = -1;
        Fetch(false);
        CurrentItem = FirstItem;
        if ((System.IntPtr)CurrentItem == System.IntPtr.Zero)
        {
          Fetch(true);
          CurrentItem = FirstItem;
        }
      }
    }
    
    public override void SetIndexFieldNames(string Value)
    {
      // Server cursors fetch rows on demand, so local sorting cannot see all of them.
      if (ServerCursorUsed())
        Borland.Vcl.Units.Db.DatabaseError("Local sorting is not compatible with server cursor types", null);
      base.SetIndexFieldNames(Value);
    }

    /// <summary>
    /// Always false; nothing about the connection or provider is consulted.
    /// </summary>
    public override bool IsCaseSensitive()
    {
      return false;
    }

    public override void CreateComplexField(IntPtr RecBuf, int FieldIndex, bool WithBlob)
    {
      TFieldDesc FieldDesc = Fields.get_Items(FieldIndex);
      TSharedObject obj;
      switch (FieldDesc.DataType)
      {
        case 13:
        case 14:
        case 30:
        case 100:
        { 
          // Without WithBlob nothing is created for these four types, and the base class is not
          // called for them either.
          if (WithBlob)
          {
            // Blob types get a blob object that keeps a copy of its value for rollback.
            obj = new Devart.Dac.TBlob(false);
            ((Devart.Dac.TBlob)obj).EnableRollback();
            base.SetObject((ushort)(FieldIndex + 1), RecBuf, obj);
          }
          break;
        }
        default:
        {
          base.CreateComplexField(RecBuf, FieldIndex, WithBlob);
          break;
        }
      }
    }

    public override void CreateComplexFields(IntPtr RecBuf, bool WithBlob)
    {
      TFieldDesc FieldDesc;
      base.CreateComplexFields(RecBuf, WithBlob);
      if (WithBlob)
      {
        for (int i = 0, _maxi_ = base.FieldCount - 1; i <= _maxi_; i++)
        {
          FieldDesc = base.Fields.get_Items(i);
          // Wide long text (types 14 and 30 with the 0x8000 subtype flag) and type 100 store
          // Unicode blobs.
          if (FieldDesc.FieldDescKind != TFieldDescKind.fdkCalculated && ((FieldDesc.DataType == 14 || FieldDesc.DataType == 30) && ((FieldDesc.SubDataType & 0x8000) != 0)) || FieldDesc.DataType == 100)
          {
            // The slot is read as a GC handle; the TBlob for this field must already exist, since
            // Blob is used without a null check.
            TBlob Blob = Devart.Dac.Units.MemUtils.GetGCHandleTarget(Marshal.ReadIntPtr(RecBuf, FieldDesc.Offset)) as TBlob;
            Blob.IsUnicode = true;
          }
        }
      }
    }

    public override void FreeComplexFields(IntPtr RecBuf, bool WithBlob)
    {
      bool DestroyObj;
      TFieldDesc FieldDesc;
      base.FreeComplexFields(RecBuf, WithBlob);
      for (int i = 0, _maxi_ = base.FieldCount - 1; i <= _maxi_; i++)
      {
        FieldDesc = base.Fields.get_Items(i);
        if (FieldDesc.FieldDescKind != TFieldDescKind.fdkCalculated)
        {
          // Only type 100 gets this extra handling after the base call; other types are left
          // entirely to the base class.
          if (FieldDesc.DataType == 100)
          {
            if (WithBlob)
            {
              System.IntPtr p = Marshal.ReadIntPtr(RecBuf, FieldDesc.Offset);
              TSharedObject obj = Devart.Dac.Units.MemUtils.GetGCHandleTarget(p) as TSharedObject;
              // The slot is cleared only when this was the last reference, so a shared object is
              // not left pointing at a freed handle.
              DestroyObj = (obj != null && obj.RefCount == 1);
              obj.Free();
              if (DestroyObj)
                Marshal.WriteIntPtr(RecBuf, FieldDesc.Offset, System.IntPtr.Zero);
            }
          }
        }
      }
    }

    public override void SetToBegin()
    {
      switch (FCursorType)
      {
        case TMSCursorType.ctDynamic:
        {
          // A dynamic cursor has no bookmarks, so it is rewound by fetching backward until nothing
          // is left.
          while (Fetch(true)) {}
          break;
        }
        case TMSCursorType.ctKeyset:
        case TMSCursorType.ctStatic:
        {
          try {
            FFetchFromBookmark = true;
            // A 1-byte bookmark of value 1 stands for the first row and value 2 for the last; the
            // normal 4-byte size is restored afterwards.
            FBookmarkSize = 1;
            FBookmarkValue = 1;
            Fetch(false);
          }
          finally {FFetchFromBookmark = false;FBookmarkSize = 4;}
          break;
        }
      }
      // ctDefaultResultSet and ctBaseTable fetch nothing here and go straight to the base
      // positioning.
      base.SetToBegin();
    }
    
    /// <summary>
    /// Static and keyset, tested as an enum range, jump to the last row with the 1-byte bookmark
    /// value 2; every other type fetches all rows to reach the end.
    /// </summary>
    public override void SetToEnd()
    {
      if ((FCursorType >= TMSCursorType.ctStatic) && (FCursorType <= TMSCursorType.ctKeyset))
      {
        try {
          FFetchFromBookmark = true;
          FBookmarkSize = 1;
          FBookmarkValue = 2;
          Fetch(false);
        }
        finally {FFetchFromBookmark = false;FBookmarkSize = 4;}
      }
      else
        FetchAll();
      base.SetToEnd();
    }
    
    /// <summary>
    /// Bookmark.Order becomes the 4-byte bookmark passed to GetRowsAt, and the base class then
    /// positions on the local record.
    /// </summary>
    public override void SetToBookmark(Devart.Dac.PRecBookmark Bookmark)
    {
      if ((FCursorType >= TMSCursorType.ctStatic) && (FCursorType <= TMSCursorType.ctKeyset))
      {
        FBookmarkValue = Bookmark.Order;
        FetchToBookmarkValue(false);
      }
      base.SetToBookmark(Bookmark);
    }
    
    /// <summary>
    /// FFetchFromBookmark is set for exactly one Fetch; GetRows also clears it, and the finally
    /// keeps it off after an exception.
    /// </summary>
    public bool FetchToBookmarkValue(bool FetchBack = false)
    {
      bool Result;
      // Only server cursors can fetch from a bookmark.
      if (!(((byte)FCursorType < 8) && (((byte)Devart.Sdac.Units.OLEDBAccessUni.ServerCursorTypes & (1 << (byte)FCursorType)) != 0)))
        System.Diagnostics.Debug.Assert(false);
      try {
        FFetchFromBookmark = true;
        Result = Fetch(FetchBack);
      }
      finally {FFetchFromBookmark = false;}
      return Result;
    }
    
    public override int CompareBookmarks(Devart.Dac.PRecBookmark Bookmark1, Devart.Dac.PRecBookmark Bookmark2)
    {
      int Result;
      if ((FCursorType >= TMSCursorType.ctStatic) && (FCursorType <= TMSCursorType.ctKeyset))
      {
        // The table gives results for null bookmarks; 2 means both exist and their row orders
        // decide.
        Result = TBookmarkRetCodes.RetCodes[((System.IntPtr)Bookmark1 == System.IntPtr.Zero?1:0), ((System.IntPtr)Bookmark2 == System.IntPtr.Zero?1:0)];
        if (Result == 2)
        {
          // For example, orders 5 and 7 give -1, 7 and 5 give 1, and 5 and 5 give 0.
          if (Bookmark1.Order >= Bookmark2.Order)
          {
            if (Bookmark1.Order == Bookmark2.Order)
              Result = 0;
            else
              Result = 1;
          }
          else
            Result = -1;
        }
      }
      else
        Result = base.CompareBookmarks(Bookmark1, Bookmark2);
      return Result;
    }
    
    public override bool RowsReturn()
    {
      bool Result;
      if (CommandType != TCommandType.ctUnknown)
        Result = base.RowsReturn();
      else
      {
        // Before classification, rows exist when either a result object or a rowset is held.
        Result = ((FCommand.FIUnknown != null) || (FIRowset != null));
      }
      return Result;
    }
    
    public IRowset GetIRowset()
    {
      return FIRowset;
    }
    
    public ICommandText GetICommandText()
    {
      return FCommand.FICommandText;
    }
    
    public void SetIRowset(IRowset Rowset, [In]bool IsColumnsRowset)
    {
      // A foreign rowset is always read-only with flat buffers, and counts as executed since it
      // already holds rows.
      Close();
      // Close and UnPrepare run while FNativeRowset still describes the old rowset, because
      // InternalUnPrepare releases native interfaces only when that flag is true.
      UnPrepare();
      FIRowset = Rowset;
      FNativeRowset = false;
      FReadOnly = true;
      FCommand.FCursorState = TCursorState.csExecuted;
      FFlatBuffers = true;
      CommandType = TCommandType.ctUnknown;
      FIsColumnsRowset = IsColumnsRowset;
    }
    
    public void AssignToNextResult(TOLEDBRecordSet Dest)
    {
      // Results without rows are skipped until one with rows turns up or none remain.
      while ((FCommand.FIMultipleResults != null) && (FCommand.FIUnknown == null))
        FCommand.GetNextResult(out FCommand.FIUnknown, out FCommand.FRowsAffected, null);
      // The loop above ends when a result object arrives or FIMultipleResults is null; with no
      // result left the call fails here and Dest is not touched.
      if (FCommand.FIUnknown == null)
        Borland.Vcl.Units.Db.DatabaseError("Query does not return next result set", null);
      if (Dest == null)
        System.Diagnostics.Debug.Assert(false);
      // The destination takes over the result; the source drops its reference so one result is not
      // owned by two record sets.
      Dest.FCommand.FIUnknown = FCommand.FIUnknown;
      Dest.FCommand.FRowsAffected = FCommand.FRowsAffected;
      Dest.FIUnknownIsAssigned = true;
      FCommand.FIUnknown = null;
    }
    
    /// <summary>
    /// Ids handled here read local fields, or ask the command for 1037 and 45; all others go to the
    /// base class. The result is true unless the base class rejects the id.
    /// </summary>
    public override bool GetProp(int Prop, ref Object Value)
    {
      bool Result = true;
      switch (Prop)
      {
        case 23:
        {
          Value = FRecordCount;
          break;
        }
        case 1008:
        {
          Value = FUniqueRecords;
          break;
        }
        case 1009:
        {
          Value = FCursorType;
          break;
        }
        case 44:
        {
          Value = FReadOnly;
          break;
        }
        case 1012:
        {
          Value = FCursorUpdate;
          break;
        }
        case 1013:
        {
          Value = FLockClearMultipleResults;
          break;
        }
        case 1037:
        {
          FCommand.GetProp(1037, ref Value);
          break;
        }
        case 1066:
        {
          Value = FDisableMultipleResults;
          break;
        }
        case 45:
        {
          FCommand.GetProp(45, ref Value);
          break;
        }
        default:
        {
          Result = base.GetProp(Prop, ref Value);
          break;
        }
      }
      return Result;
    }
    
    public override bool SetProp(int Prop, [In]object Value)
    {
      bool Result = true;
      switch (Prop)
      {
        case 44:
        {
          FReadOnly = System.Convert.ToBoolean(Value);
          // Extra column metadata is needed whenever the set is writable or records must be
          // unique.
          FRequestSQLObjects = ((FUniqueRecords != false) || (FReadOnly != true));
          break;
        }
        case 45:
        {
          FCommand.SetProp(45, Value);
          break;
        }
        case 1008:
        {
          FUniqueRecords = System.Convert.ToBoolean(Value);
          FRequestSQLObjects = ((FUniqueRecords != false) || (FReadOnly != true));
          break;
        }
        case 1009:
        {
          // Setting a server cursor type turns FFetchAll off at once; switching back to another
          // type later does not turn it on again.
          FCursorType = (TMSCursorType)Value;
          // Server cursors cannot fetch all rows at once.
          if ((((byte)FCursorType) < 8) && (((byte)Devart.Sdac.Units.OLEDBAccessUni.ServerCursorTypes & (1 << ((byte)FCursorType))) != 0))
            FFetchAll = false;
          break;
        }
        case 1010:
        {
          FRequestSQLObjects = System.Convert.ToBoolean(Value);
          break;
        }
        case 1012:
        {
          FCursorUpdate = System.Convert.ToBoolean(Value);
          break;
        }
        case 1013:
        {
          FLockClearMultipleResults = System.Convert.ToBoolean(Value);
          break;
        }
        case 1021:
        {
          FroAfterUpdate = System.Convert.ToBoolean(Value);
          break;
        }
        case 1022:
        {
          FWideStrings = System.Convert.ToBoolean(Value);
          break;
        }
        // Ids 1034 to 1037 and 45 are kept by the command, not by the record set.
        case 1034:
        {
          FCommand.SetProp(1034, Value);
          break;
        }
        case 1035:
        {
          FCommand.SetProp(1035, Value);
          break;
        }
        case 1036:
        {
          FCommand.SetProp(1036, Value);
          break;
        }
        case 1037:
        {
          FCommand.SetProp(1037, Value);
          break;
        }
        case 1055:
        {
          FWideMemos = System.Convert.ToBoolean(Value);
          break;
        }
        case 1066:
        {
          FDisableMultipleResults = System.Convert.ToBoolean(Value);
          break;
        }
        case 1067:
        {
          FBaseTableName = System.Convert.ToString(Value);
          break;
        }
        case 1068:
        {
          FBulkExecuting = System.Convert.ToBoolean(Value);
          break;
        }
        case 1015:
        {
          if (FCommand == null)
            System.Diagnostics.Debug.Assert(false);
          FCommand.FCommandTimeout = System.Convert.ToInt32(Value);
          break;
        }
        default:
        {
          Result = base.SetProp(Prop, Value);
          break;
        }
      }
      return Result;
    }
    
    [System.ComponentModel.Browsable(false)]
    public bool NativeRowset { get { return FNativeRowset; } }
    
    [System.ComponentModel.Browsable(false)]
    public event TCursorTypeChangedProc CursorTypeChanged { 
      [MethodImpl(MethodImplOptions.Synchronized)]add { set_CursorTypeChanged(value); } 
      [MethodImpl(MethodImplOptions.Synchronized)]remove { 
        // The event keeps one handler; removing clears it only if it is the current one.
        if (get_CursorTypeChanged() == value) 
          set_CursorTypeChanged(null); 
      }
    }
    
    /// <summary>
    /// Both accessors lock on the instance, so adding, removing and reading the handler never
    /// interleave.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TCursorTypeChangedProc get_CursorTypeChanged() { return FCursorTypeChanged; }
    
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_CursorTypeChanged (TCursorTypeChangedProc Value) { FCursorTypeChanged=Value; }

    [System.ComponentModel.Browsable(false)]
    public TOLEDBThreadWrapper FetchExecutor { get { return FFetchExecutor; } }

    public override void SortItems()
    {
      if (FFetchExecutor != null)
      {
        // A running background fetch is allowed to finish before sorting, so all rows are sorted;
        // it is resumed afterwards.
        if (FCommand.GetCursorState() == TCursorState.csFetchingAll)
        {
          FFetchExecutor.Resume();
          FFetchExecutor.WaitFor();
        }
      }
      base.SortItems();
      if (FFetchExecutor != null)
        FFetchExecutor.Resume();
    }

    /// <summary>
    /// Posts every accessor block of a row: the first block inserts the row and later blocks write
    /// into that same row handle. On failure the pending changes are rolled back; on success they
    /// are committed once.
    /// </summary>
    private static void SetRowData(ref TPostData PostData, TOLEDBRecordSet Self, uint Row, System.IntPtr pRec)
    {
      int Status;
      bool NeedToPost;
      TSetDataInfo Info = new TSetDataInfo();
      Info.pRec = pRec;
      // InitSetData prepares the rest of Info; FetchBlockOffset starts at 0 because fetch-block
      // entries are laid out from the start of FFetchBlock in field order.
      InitSetData(ref Info, Self);
      Info.FetchBlockOffset = 0;
      try {
        TAccessorBlock[] Blocks = Self.FFetchAccessorData.AccessorBlocks;
        int BlockCount = (Blocks != null ? Blocks.Length : 0);
        for (int i = 0; i < BlockCount; i++)
        {
          int[] FieldNums = Self.FFetchAccessorData.AccessorBlocks[i].FieldNums;
          if ((FieldNums != null ? FieldNums.Length : 0) != 1)
            System.Diagnostics.Debug.Assert(false);
          // On insert, null columns are skipped so server defaults apply; blob blocks are always
          // posted.
          if (!PostData.IsAppend || !Self.GetNull((ushort)(Self.FFetchAccessorData.AccessorBlocks[i].FieldNums[0] + 1), Info.pRec) || (Self.FFetchAccessorData.AccessorBlocks[i].BlockType == TAccessorBlockType.abBLOB))
          {
            switch (Self.FFetchAccessorData.AccessorBlocks[i].BlockType)
            {
              case TAccessorBlockType.abOrdinary:
              case TAccessorBlockType.abBLOB:
              {
                PrepareBlobField(Self, ref Info, ref PostData, Self.FFetchAccessorData.AccessorBlocks[i], out NeedToPost);
                if (NeedToPost)
                {
                  // For an insert with three posted blocks, block 0 calls InsertRow and stores the
                  // new handle in FHRow, then blocks 1 and 2 call SetData on that same handle.
                  if (Self.FHRowAccessible)
                    Status = Self.FIRowsetUpdate.SetData(Self.FHRow, Self.FFetchAccessorData.AccessorBlocks[i].hAcc, Info.pRec);
                  else
                    Status = Self.FIRowsetUpdate.InsertRow(0, Self.FFetchAccessorData.AccessorBlocks[i].hAcc, Info.pRec, out Self.FHRow);
                  // Check gets AnalyzeFieldsStatus and the record buffer, so a failure message can
                  // list the per-field statuses found in Info.pRec.
                  Self.Check(Status, new TAnalyzeMethod(Self.AnalyzeFieldsStatus), Info.pRec);
                  Self.FHRowAccessible = true;
                }
                break;
              }
              case TAccessorBlockType.abFetchBlock:
              {
                // Statuses are copied into the fetch block before the call and back afterwards, so
                // per-field errors from the provider reach the record buffer.
                CopyFetchBlockStatuses(ref Info, Self, true);
                // FillFetchBlock writes the values after the statuses copied in above; both step
                // through the block with the same per-type offsets from IncFetchBlockOffset.
                FillFetchBlock(ref Info, Self, Self.FFetchAccessorData.AccessorBlocks[i]);
                if (Self.FHRowAccessible)
                  Status = Self.FIRowsetUpdate.SetData(Self.FHRow, Self.FFetchAccessorData.AccessorBlocks[i].hAcc, Self.FFetchBlock);
                else
                  Status = Self.FIRowsetUpdate.InsertRow(0, Self.FFetchAccessorData.AccessorBlocks[i].hAcc, Self.FFetchBlock, out Self.FHRow);
                CopyFetchBlockStatuses(ref Info, Self, false);
                Self.Check(Status, new TAnalyzeMethod(Self.AnalyzeFieldsStatus), Info.pRec);
                Self.FHRowAccessible = true;
                break;
              }
            }
          }
        }
      }
      catch {
        if (Self.FHRowAccessible)
          Self.RowsetUpdateRollback();
        throw;
      }
      // Nothing is committed when no block was posted, for example an insert where every column is
      // null and no blob changed.
      if (Self.FHRowAccessible)
        Self.RowsetUpdateCommit();
    }

    /// <summary>
    /// Blocks without a blob always post. A blob block posts only if its value is not null and
    /// CreateBlobStream finds it changed; a null blob keeps NeedToPost true so its null status is
    /// sent.
    /// </summary>
    private static void PrepareBlobField(TOLEDBRecordSet Self, ref TSetDataInfo Info, ref TPostData PostData, TAccessorBlock AccessorBlock, out bool NeedToPost)
    {
      NeedToPost = true;
      if (AccessorBlock.BlobFieldNum != -1)
      {
        TFieldDesc Field = Self.Fields.get_Items(AccessorBlock.BlobFieldNum);
        System.IntPtr pValue = (System.IntPtr)((int)Info.pRec + Field.Offset);
        if (!Self.GetNull((ushort)(AccessorBlock.BlobFieldNum + 1), Info.pRec))
          CreateBlobStream(ref Info, ref PostData, ref NeedToPost, Field, pValue);
      }
    }

    private static void CreateBlobStream(ref TSetDataInfo Info, ref TPostData PostData, ref bool NeedToPost, TFieldDesc BlobField, System.IntPtr pValue)
    {
      Devart.Dac.TBlob Blob = Devart.Dac.Units.MemUtils.GetGCHandleTarget(Marshal.ReadIntPtr(pValue)) as Devart.Dac.TBlob;
      // Only blobs that were changed are sent; unchanged ones are not posted again.
      NeedToPost = Blob.CanRollback();
      if (NeedToPost)
      {
        // The stream registers in PostData.StreamList, which InternalAppendOrUpdate walks
        // afterwards to free every stream.
        TOLEDBStream Stream = new TOLEDBStream(Blob, PostData.StreamList);
        System.IntPtr pUnk = Marshal.GetIUnknownForObject(Stream);
        // The extra reference is handed to the provider, which releases the stream when it is done
        // with it.
        Marshal.AddRef(pUnk);
        Marshal.WriteIntPtr(pValue, pUnk);
        // The stream length goes right after the pointer in the field slot.
        Marshal.WriteInt32(Info.pRec, BlobField.Offset + System.IntPtr.Size, (int)Stream.Size);
      }
    }

    private static void FillFetchBlock(ref TSetDataInfo Info, TOLEDBRecordSet Self, TAccessorBlock AccessorBlock)
    {
      if (AccessorBlock.BlobFieldNum != -1)
        System.Diagnostics.Debug.Assert(false);
      int ProviderPrimaryVer = Self.ProviderPrimaryVer;
      int Count = (AccessorBlock.FieldNums != null ? AccessorBlock.FieldNums.Length : 0);
      for (int i = 0; i < Count; i++)
      {
        int FieldNum = AccessorBlock.FieldNums[i];
        TFieldDesc Field = Self.Fields.get_Items(FieldNum);
        // Fields that need no fetch block are skipped without moving the offset, matching how
        // CopyFetchBlockStatuses and ReadFetchBlockData step through the block.
        if (Devart.Sdac.Units.OLEDBAccessUni.IsNeedFetchBlock(Field, ProviderPrimaryVer))
        {
          System.IntPtr pValue = (System.IntPtr)((int)Info.pRec + Field.Offset);
          TSharedObject obj;
          System.IntPtr pData;
          switch (Field.DataType)
          {
            case 19:
            {
              obj = Devart.Dac.Units.MemUtils.GetGCHandleTarget(Marshal.ReadIntPtr(pValue)) as TSharedObject;
              // Each fetch-block entry starts with a 4-byte status; the data follows it.
              pData = (System.IntPtr)((int)Self.FFetchBlock + Info.FetchBlockOffset + 4);
              Marshal.WriteInt16(pData, 0);
              Devart.Dac.Units.MemUtils.SetOleVariant(pData, (obj as Devart.Dac.TVariantObject).Value);
              break;
            }
            case 14:
            case 30:
            case 100:
            {
              obj = Devart.Dac.Units.MemUtils.GetGCHandleTarget(Marshal.ReadIntPtr(pValue)) as TSharedObject;
              pData = (System.IntPtr)((int)Self.FFetchBlock + Info.FetchBlockOffset + 4);
              int ReadSize = 0;
              if (!Self.GetNull((ushort)(FieldNum + 1), Info.pRec))
              {
                int BlobSize = (int)(obj as Devart.Dac.TBlob).Size;
                // At most 8000 bytes of a blob go through the fetch block, followed by a
                // terminating zero (two zeros for Unicode).
                if (BlobSize > 8000)
                  BlobSize = 8000;
                if (BlobSize > 0)
                  ReadSize = (int)(obj as Devart.Dac.TBlob).Read(0, (uint)BlobSize, pData);
              }
              // The terminator is written even for a null or empty blob, so the provider always
              // gets a terminated value: an empty ANSI blob becomes one zero byte, a Unicode one
              // two.
              Marshal.WriteByte(pData, ReadSize, 0);
              if ((obj as Devart.Dac.TBlob).IsUnicode)
                Marshal.WriteByte(pData, ReadSize + 1, 0);
              break;
            }
            default:
              System.Diagnostics.Debug.Assert(false);
              break;
          }
          Devart.Sdac.Units.OLEDBAccessUni.IncFetchBlockOffset(ref Info.FetchBlockOffset, Field.DataType);
        }
      }
    }

    /// <summary>
    /// Copies one 4-byte status per data field that needs a fetch block, between the record's
    /// status area and the start of that field's fetch-block entry; ToFBlock true copies record to
    /// block, false copies back.
    /// </summary>
    private static void CopyFetchBlockStatuses(ref TSetDataInfo Info, TOLEDBRecordSet Self, bool ToFBlock)
    {
      uint Status;
      int Offset = 0;
      for (int i = 0, _maxi_ = Self.Fields.Count - 1; i <= _maxi_; i++)
      {
        if ((Self.Fields.get_Items(i).FieldDescKind == TFieldDescKind.fdkData) && Devart.Sdac.Units.OLEDBAccessUni.IsNeedFetchBlock(Self.Fields.get_Items(i), Self.ProviderPrimaryVer))
        {
          if (ToFBlock)
          {
            Status = Self.GetStatus((ushort)i, Info.pRec);
            Marshal.WriteInt32(Self.FFetchBlock, Offset, (int)Status);
          }
          else
          {
            Status = (uint)Marshal.ReadInt32(Self.FFetchBlock, Offset);
            Self.SetStatus((ushort)i, Info.pRec, Status);
          }
          Devart.Sdac.Units.OLEDBAccessUni.IncFetchBlockOffset(ref Offset, Self.Fields.get_Items(i).DataType);
        }
      }
    }

    /// <summary>
    /// Opens the table named in FBaseTableName through a new session's IOpenRowset, with rowset
    /// properties set here instead of by SetCommandProp, and installs the result through
    /// SetIRowset, so a base table is handled as a foreign rowset afterwards.
    /// </summary>
    static void STDCursorImplementation([In]TOLEDBRecordSet Self)
    {
      // Disconnected mode is refused here only for unidirectional base tables.
      if (Self.DisconnectedMode && Self.FUniDirectional)
        Borland.Vcl.Units.Db.DatabaseError("DisconnectedMode not allowed for server cursors", null);
      TOLEDBPropertiesSet Props;
      TDBIDAccessor DBID;
      bool ro;
      int Status;
      System.Object tempAux0;
      Self.FCommand.FConnection.Check(Self.FCommand.FConnection.GetIDBCreateSession().CreateSession(null, Devart.Sdac.Units.OLEDBCUni.IID_IOpenRowset, out tempAux0), null, null, System.IntPtr.Zero, null);
      IOpenRowset OpenRowset = tempAux0 as IOpenRowset;
      // The DBID structure and its name buffer live in unmanaged memory; both are freed in the
      // finally together with the properties.
      System.IntPtr PDBID = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DBID)));
      DBID = new TDBIDAccessor(PDBID);
      Props = new TOLEDBPropertiesSet(Self.FCommand.FConnection, Devart.Sdac.Units.OLEDBCUni.DBPROPSET_ROWSET);
      try {
        // eKind 2 is the same kind FillFieldDescsByColumnsInfo reads a column name from, so the
        // table is identified by pwszName alone.
        DBID.eKind = 2;
        // The name buffer holds UTF-16 plus a terminator: 10 characters take 22 bytes.
        int NameLength = (Self.FBaseTableName != null ? Self.FBaseTableName.Length : 0);
        DBID.pwszName = Marshal.AllocHGlobal(NameLength * 2 + 2);
        // The name passes through Encoding.Default before the UTF-16 copy, so characters that
        // encoding cannot hold are replaced.
        System.IntPtr TempName = Marshal.StringToHGlobalUni(System.Text.Encoding.Default.GetString(System.Text.Encoding.Default.GetBytes(Self.FBaseTableName), 0, NameLength));
        try {
          // The copy takes NameLength * 2 + 2 bytes: the characters plus the terminator
          // StringToHGlobalUni added.
          Devart.Dac.Units.MemUtils.CopyBuffer(TempName, DBID.pwszName, (uint)(NameLength * 2 + 2));
        }
        finally {Marshal.FreeHGlobal(TempName);}
        Props.AddPropBool(14, true, false);
        Props.AddPropBool(90, true, false);
        Props.AddPropBool(89, true, false);
        Props.AddPropBool(88, true, false);
        Props.AddPropBool(87, true, false);
        Props.AddPropBool(18, true, false);
        Props.AddPropBool(99, true, false);
        Props.AddPropBool(19, false, false);
        Props.AddPropBool(21, false, false);
        // Compact additionally gets integer property 71 set to 1.
        if (Self.Provider == TOLEDBProvider.prCompact)
          Props.AddPropInt(71, 1);
        Props.AddPropBool(134, (!((Self.FReadOnly != false) || (!Self.FCursorUpdate))), (Self.ProviderPrimaryVer == 7));
        Props.AddPropBool(123, Self.FRequestSQLObjects, false);
        System.Object tempAux1 = tempAux0;
        // tempAux1 goes in holding the session object and comes back holding the opened rowset,
        // which is then copied to tempAux0.
        Status = OpenRowset.OpenRowset(null, PDBID, System.IntPtr.Zero, Devart.Sdac.Units.OLEDBCUni.IID_IRowset, 1, Props.InitPropSet, ref tempAux1);
        tempAux0 = tempAux1;
        Self.FCommand.FConnection.Check(Status, null, null, System.IntPtr.Zero, null);
        // SetIRowset forces read-only, so the caller's setting is saved and restored.
        ro = Self.FReadOnly;
        Self.SetIRowset(tempAux0 as IRowset, false);
        Self.FReadOnly = ro;
        // Base tables fetch one row at a time and start with no pending fetch break.
        Self.FWaitForFetchBreak = false;
        Self.FFetchRows = 1;
        // Updates on base tables are available only in unidirectional mode.
        if (((Self.FReadOnly != true) && (Self.FCursorUpdate)) && (Self.FUniDirectional))
        {
          System.Object tempAux2;
          Devart.Sdac.Units.OLEDBAccessUni.QueryIntf(Self.FIRowset, typeof(IRowsetUpdate).TypeHandle, out tempAux2);
          Self.FIRowsetUpdate = tempAux2 as IRowsetUpdate;
        }
      }
      finally {Props.Free();Marshal.FreeHGlobal(DBID.pwszName);Marshal.FreeHGlobal(PDBID);DBID.Free();}
    }

    static void ExecuteInterface([In]TOLEDBRecordSet Self)
    {
      TProviderCursorState CurState;
      bool ChCursorType;
      
      CurState = new TProviderCursorState();
      CurState.ActualCursorType = Self.FCursorType;
      CurState.ActualSCReadOnly = Self.FReadOnly;
      // The actual values start as the requested ones, so anything GetIntPropsFromCommandProps
      // does not overwrite compares equal below.
      GetIntPropsFromCommandProps(ref CurState, Self);
      // When the provider changed the cursor type or read-only state, the record set adopts it and
      // notifies its owner; a failing notification drops the result.
      ChCursorType = (((byte)Self.FCursorType < 8) && (((byte)Devart.Sdac.Units.OLEDBAccessUni.ServerCursorTypes & (1 << (byte)Self.FCursorType)) != 0) && (Self.FCursorUpdate == true)) && (Self.FReadOnly != CurState.ActualSCReadOnly);
      if ((Self.FCursorType != CurState.ActualCursorType) || ChCursorType)
      {
        Self.FCursorType = CurState.ActualCursorType;
        if (ChCursorType)
          Self.FReadOnly = CurState.ActualSCReadOnly;
        if (Self.FCursorTypeChanged == null)
          System.Diagnostics.Debug.Assert(false);
        try {
          // The handler must be assigned; if it throws, the current result and any multiple
          // results are dropped before the exception is rethrown.
          Self.FCursorTypeChanged();
        }
        catch {
          Self.FCommand.FIUnknown = null;
          Self.FCommand.ClearIMultipleResults();
          throw;
        }
      }
    }

    /// <summary>
    /// Turns one column's OLE DB description into a field descriptor:
    /// ConvertOLEDBTypeToInternalFormat picks the internal type, then name, flags, size, length,
    /// scale and sub-type are set per type. The result is false when the type cannot be converted
    /// or the size switch does not know it, and callers then raise an error or discard the
    /// descriptor.
    /// </summary>
    static unsafe bool AddFieldToMetaInfo([In]TOLEDBRecordSet Self, [In]string FieldName, [In]string ActualFieldName, [In]int FieldNo, [In]ushort OLEDBType, [In]uint dwFlags, [In]bool IsAutoIncrement, [In]int Precision, [In]int Scale, [In]uint ColumnSize, [In]bool LongStrings, TOLEDBFieldDesc Field)
    {
      ushort FieldDataType = 0;
      TFieldMetaInfo s = new TFieldMetaInfo();
      s.Field = Field;
      s.IsAutoIncrement = IsAutoIncrement;
      s.dwFlags = dwFlags;
      TFieldDesc FieldDesc = Field;
      FieldDesc.SubDataType = 0;
      // Bit 128 of dwFlags, the same bit that later selects pointer storage for strings and bytes,
      // also goes into the type conversion.
      bool Result = Devart.Sdac.Units.OLEDBAccessUni.ConvertOLEDBTypeToInternalFormat(
          OLEDBType, GetFlagState(ref s, 128), Self.FCommand.CalcEnableBCD(), Self.FCommand.CalcEnableFMTBCD(), Self.FCommand.FSensibleBCDMapping, Precision, Scale, Self.FWideStrings, Self.GetWideMemos(), false, ref FieldDataType, Self.DBMSPrimaryVer);
      if (Result)
      {
        // Old providers on pre-Vista systems get 19-digit numeric columns as type 11.
        if ((Self.FNativeRowset) && (Self.ProviderPrimaryVer < 8) && 
          (!Devart.Sdac.Units.OLEDBAccessUni.IsWindowsVista) && (Devart.Sdac.Units.OLEDBAccessUni.OldProvidersSupport) && 
          (Self.Provider != TOLEDBProvider.prCompact) && (OLEDBType == 131) && (Precision == 19))
        {
          FieldDataType = 11;
        }
        FieldDesc.DataType = FieldDataType;
        // Only native rowsets get unique names; columns of a foreign rowset keep whatever name the
        // provider gave, empty included.
        if (Self.FNativeRowset)
          FieldDesc.Name = GetUniqueFieldName(Self, FieldName);
        else
          FieldDesc.Name = FieldName;
        // ActualName falls back to the field name, so it is never empty for a named column.
        if (!System.String.IsNullOrEmpty(ActualFieldName))
          FieldDesc.ActualName = ActualFieldName;
        else
          FieldDesc.ActualName = FieldDesc.Name;
        FieldDesc.FieldNo = (ushort)FieldNo;
        // Flags are set before the size switch because the bytes case reads FieldDesc.Fixed.
        SetFieldFlags(Self, ref s);
        switch (FieldDataType)
        {
          case 10:
          {
            FieldDesc.Size = 2;
            break;
          }
          case 2:
          {
            FieldDesc.Size = 1;
            // DBMSPrimaryVer 3 gives some types a sub-type (2, 1 or 24) that ConvertRowData and
            // GetAccessorBlockIndex test later.
            if (Self.DBMSPrimaryVer == 3)
              FieldDesc.SubDataType = 2;
            break;
          }
          case 9:
          {
            if ((Self.DBMSPrimaryVer == 3) && (OLEDBType == 17))
              FieldDesc.SubDataType = 2;
            FieldDesc.Size = 2;
            break;
          }
          case 3:
          {
            FieldDesc.Size = 2;
            break;
          }
          case 4:
          case 24:
          {
            FieldDesc.Size = 4;
            break;
          }
          case 11:
          {
            FieldDesc.Size = 8;
            break;
          }
          case 5:
          case 27:
          case 28:
          {
            switch (FieldDataType)
            {
              case 5:
              {
                FieldDesc.Size = 8;
                FieldDesc.Scale = (ushort)Scale;
                FieldDesc.Length = (ushort)Precision;
                // A type-5 field normally takes its length from the precision; OLE DB types 4 and
                // 5 force 7 and 15 instead.
                if (OLEDBType == 4)
                {
                  FieldDesc.Length = 7;
                  if (Self.DBMSPrimaryVer == 3)
                    FieldDesc.SubDataType = 1;
                }
                else if (OLEDBType == 5)
                  FieldDesc.Length = 15;
                break;
              }
              case 27:
              {
                FieldDesc.Size = (ushort)sizeof(Borland.Delphi.Currency);
                FieldDesc.Scale = (ushort)Scale;
                FieldDesc.Length = (ushort)Precision;
                break;
              }
              case 28:
              {
                // Sizes below precision 34 take 37 bytes; otherwise precision + 2. Length is
                // capped at 32 and scale at length.
                if (Precision < 34)
                  FieldDesc.Size = 37;
                else
                  FieldDesc.Size = (ushort)(Precision + 1 + 1);
                // For example, precision 38 gives size 40, length 32 and a scale of at most 32;
                // precision 18 gives size 37 and length 18.
                FieldDesc.Scale = (ushort)Scale;
                FieldDesc.Length = (ushort)Precision;
                if (FieldDesc.Length > 32)
                  FieldDesc.Length = 32;
                if (FieldDesc.Scale > FieldDesc.Length)
                  FieldDesc.Scale = FieldDesc.Length;
                break;
              }
            }
            if ((OLEDBType == 131) && (Self.DBMSPrimaryVer == 3))
              FieldDesc.SubDataType = 24;
            break;
          }
          case 12:
          {
            FieldDesc.Size = 8;
            FieldDesc.Scale = (ushort)Scale;
            FieldDesc.Length = (ushort)Precision;
            break;
          }
          case 8:
          {
            if (Self.DBMSPrimaryVer != 3)
              FieldDesc.Size = (ushort)sizeof(Borland.Delphi.TDateTime);
            else
              FieldDesc.Size = (ushort)sizeof(DBTIMESTAMP);
            break;
          }
          case 6:
          case 7:
          {
            FieldDesc.Size = (ushort)sizeof(Borland.Delphi.TDateTime);
            break; 
          }
          case 29:
          {
            // Type 29 keeps 38 characters plus a terminator; ConvertRowData copies at most 38
            // characters into it.
            FieldDesc.Length = 38;
            FieldDesc.Size = (ushort)(FieldDesc.Length + 1);
            break;
          }
          case 1:
          case 14:
          case 25:
          case 30:
          case 100:
          {
            FieldDesc.Length = 0;
            // Long columns are held by pointer; writable sets add 4 bytes for the stream length.
            if (GetFlagState(ref s, 128))
            {
              FieldDesc.SubDataType = 22;
              FieldDesc.Size = (ushort)System.IntPtr.Size;
              if (Self.FReadOnly == false)
                FieldDesc.Size = (ushort)(FieldDesc.Size + 4);
            }      
            else if (!LongStrings && ColumnSize > 255)
            {
              // Without LongStrings, columns wider than 255 are turned into the matching long type
              // and held by pointer too: type 25 becomes 30, the others become 14.
              if (FieldDataType == 25)
                FieldDesc.DataType = 30;
              else
                FieldDesc.DataType = 14;
              FieldDesc.Size = (ushort)System.IntPtr.Size;
              if (Self.FReadOnly == false)
                FieldDesc.Size = (ushort)(FieldDesc.Size + 4);
            }
            else
            {
              // Fixed-size strings take ColumnSize plus a terminator, doubled for type 25:
              // ColumnSize 20 gives 21 bytes, or 42 for type 25.
              FieldDesc.Length = (ushort)ColumnSize;
              if (FieldDataType == 25)
                FieldDesc.Size = (ushort)((ColumnSize + 1) << 1);
              else
                FieldDesc.Size = (ushort)(ColumnSize + 1); 
              // Large strings in a default result set go to the string heap by pointer instead of
              // a flat copy.
              if (!Self.FFlatBuffers && (FieldDesc.Size >= 32) && (Self.FCursorType == TMSCursorType.ctDefaultResultSet))
              {
                FieldDesc.Size = (ushort)System.IntPtr.Size;
                if (FieldDataType == 1)
                  FieldDesc.DataType = 20;
                else
                  FieldDesc.DataType = 26;
              }
            }
            // OLE DB types 130 and 141 set the 0x8000 sub-type bit that GetColumnString,
            // ReadBlockData, ReadFetchBlockData and CreateComplexFields test for Unicode.
            if (OLEDBType == 130 || OLEDBType == 141)
              FieldDesc.SubDataType = (ushort)(FieldDesc.SubDataType | 0x8000);
            break;
          }
          case 13:
          case 21:
          case 22:
          {
            if (GetFlagState(ref s, 128))
            {
              FieldDesc.Size = (ushort)System.IntPtr.Size;
              if (Self.FReadOnly == false)
                FieldDesc.Size = (ushort)(FieldDesc.Size + 4);
            }
            else
            {
              FieldDesc.Length = (ushort)ColumnSize;
              // Fixed-width bytes add 4 bytes unless the set is read-only: ColumnSize 16 gives 16
              // or 20.
              if (FieldDesc.Fixed)
              {
                if (Self.FReadOnly)
                  FieldDesc.Size = FieldDesc.Length;
                else
                  FieldDesc.Size = (ushort)(FieldDesc.Length + 4);
              }
              else if (Self.FFlatBuffers || (ColumnSize < 32) ||
                (Self.FCursorType != TMSCursorType.ctDefaultResultSet))
              {
                // Short variable bytes become type 22; with ColumnSize 10 the slot is 2 + 10 + 4 =
                // 16 bytes, and ConvertRowData later moves the length to the front.
                FieldDesc.DataType = 22;
                // Varbytes keep a 2-byte length, the data and a 4-byte slot after it.
                FieldDesc.Size = (ushort)(2 + FieldDesc.Length + 4);
              }
              else
              {
                FieldDesc.Length = (ushort)ColumnSize;
                FieldDesc.DataType = 23;
                // Long variable bytes in a default result set become type 23, a pointer plus 4
                // bytes; ReadFetchBlockData fills the pointer with a string-heap buffer.
                FieldDesc.Size = (ushort)(System.IntPtr.Size + 4);
              }
              if (OLEDBType == 132)
                FieldDesc.SubDataType = 23;
            }
            break;
          }
          case 19:
          {
            FieldDesc.Size = (ushort)System.IntPtr.Size;
            break;
          }
          default:
            // A type the size switch does not know makes the method return false even though the
            // conversion succeeded.
            Result = false;
            break;
        }
      }
      return Result;
    }
    
    static bool GetFlagState([In]ref TFieldMetaInfo s, [In]uint Flag)
    {
      return (s.dwFlags & Flag) != 0;
    }

    /// <summary>
    /// Required is the inverse of bit 32 and ReadOnly the inverse of bits 4 or 8; Fixed, IsKey and
    /// FIsTimestamp copy bits 16, 0x8000 and 512.
    /// </summary>
    private static void SetFieldFlags(TOLEDBRecordSet Self, ref TFieldMetaInfo s)
    {
      TFieldDesc FieldDesc = s.Field;
      FieldDesc.Fixed = GetFlagState(ref s, 16);
      FieldDesc.IsKey = GetFlagState(ref s, 0x8000);
      FieldDesc.Required = !GetFlagState(ref s, 32);
      s.Field.FIsTimestamp = GetFlagState(ref s, 512);
      FieldDesc.ReadOnly = !(GetFlagState(ref s, 4) || GetFlagState(ref s, 8));
      if (Self.FNativeRowset)
      {
        // Outside server cursors, only timestamp and autoincrement columns stay read-only.
        if (!(((byte)Self.FCursorType < 8) && (((byte)Devart.Sdac.Units.OLEDBAccessUni.ServerCursorTypes & (1 << (byte)Self.FCursorType)) != 0)) && FieldDesc.ReadOnly)
          FieldDesc.ReadOnly = s.Field.FIsTimestamp || s.IsAutoIncrement;
      }
      s.Field.IsAutoIncrement = s.IsAutoIncrement;
    }

    private static string GetUniqueFieldName(TOLEDBRecordSet Self, string FieldName)
    {
      string Result;
      // FindField sees fields already added, so with COLUMN1 taken, the next unnamed column
      // becomes COLUMN2.
      if (System.String.IsNullOrEmpty(FieldName))
      {
        int i = 1;
        // Unnamed columns get COLUMN1, COLUMN2 and so on, skipping names already used.
        do
        {
          Result = "COLUMN" + Borland.Vcl.Units.SysUtils.IntToStr(i);
          i++;
        }
        while (Self.FindField(Result) != null);
      }
      else
        Result = FieldName;
      return Result;
    }

    /// <summary>
    /// ByInfo chooses IColumnsInfo, which gives basic column data; false reads a columns rowset,
    /// which adds base table, compute-mode, XML and UDT details. A foreign columns rowset takes the
    /// cached path below.
    /// </summary>
    private static void PopulateRecordSetFieldDescs(TOLEDBRecordSet Self, object IUnk, bool ByInfo)
    {
      TFieldDescsSource Source = new TFieldDescsSource();
      Source.IUnk = IUnk;
      if (ByInfo)
      {
        if (Self.FNativeRowset || !Self.FIsColumnsRowset)
          FillFieldDescsByColumnsInfo(ref Source, Self);
        else
        {
          TOLEDBConnection Connection = Self.FCommand.FConnection;
          // A columns rowset has a fixed shape, so its field list is built once per connection and
          // copied afterwards.
          if (Connection.FColumnsRowsetFieldDescs != null)
            TOLEDBConnection.AssignFieldDescs(Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc(Connection) as TOLEDBConnection.hk, Connection.FColumnsRowsetFieldDescs, Self.FFields);
          else
          {
            FillFieldDescsByColumnsInfo(ref Source, Self);
            Connection.FColumnsRowsetFieldDescs = new Devart.Dac.TFieldDescs();
            try {
              try {
                TOLEDBConnection.AssignFieldDescs(Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc(Connection) as TOLEDBConnection.hk, Self.FFields, Connection.FColumnsRowsetFieldDescs);
              }
              catch {
                // On a failed copy the half-built cache is freed and the field set to null, so the
                // next call builds it again.
                object Descs = Connection.FColumnsRowsetFieldDescs;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref Descs);
                Connection.FColumnsRowsetFieldDescs = Descs as Devart.Dac.TFieldDescs;
                throw;
              }
            }
            finally {
              // In a library the cached copy is freed at once rather than kept.
              if (Borland.Delphi.Units.System.IsLibrary())
              {
                object Descs = Connection.FColumnsRowsetFieldDescs;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref Descs);
                Connection.FColumnsRowsetFieldDescs = Descs as Devart.Dac.TFieldDescs;
              }
            }
          }
        }
      }
      else
        FillFieldDescsByColumnsRowset(ref Source, Self);
    }

    /// <summary>
    /// Adds one descriptor per column reported by IColumnsInfo; a null IUnk adds nothing, and the
    /// COM arrays are freed in the finally.
    /// </summary>
    private static void FillFieldDescsByColumnsInfo(ref TFieldDescsSource Source, TOLEDBRecordSet Self)
    {
      uint Count = 0;
      if (Source.IUnk != null)
      {
        System.IntPtr ColumnInfo;
        System.IntPtr StrBuf;
        System.Object tempAux0;
        Devart.Sdac.Units.OLEDBAccessUni.QueryIntf(Source.IUnk, typeof(IColumnsInfo).TypeHandle, out tempAux0);
        IColumnsInfo ColumnsInfo = tempAux0 as IColumnsInfo;
        if (ColumnsInfo == null)
          System.Diagnostics.Debug.Assert(false);
        StrBuf = System.IntPtr.Zero;
        Self.Check(ColumnsInfo.GetColumnInfo(ref Count, out ColumnInfo, out StrBuf));
        if (Self.FNativeRowset)
        {
          if ((Self.ProviderPrimaryVer >= 8) || Devart.Sdac.Units.OLEDBAccessUni.IsWindowsVista || !Devart.Sdac.Units.OLEDBAccessUni.OldProvidersSupport)
          {
            // Unique records add the hidden key columns to the count.
            if (Self.FUniqueRecords)
              Count += GetRowsetProp(Self);
          }
        }
        if (Count > 0)
        {
          try {
            TOLEDBFieldDesc BookmarkField = null;
            System.IntPtr pColumnInfo = ColumnInfo;
            for (uint i = 0; i < Count; i++)
            {
              if (pColumnInfo == System.IntPtr.Zero)
                System.Diagnostics.Debug.Assert(false);
              DBCOLUMNINFO Info = (DBCOLUMNINFO)Marshal.PtrToStructure(pColumnInfo, typeof(DBCOLUMNINFO));
              TOLEDBFieldDesc Field = new TOLEDBFieldDesc();
              try {
                string ActualName;
                // With eKind 2 the actual column name is read from uName; otherwise the display
                // name is reused.
                if (Info.columnid.eKind == 2)
                  ActualName = Marshal.PtrToStringUni(Info.columnid.uName);
                else
                  ActualName = Info.pwszName;
                // When AddFieldToMetaInfo returns false, a native rowset raises an error naming
                // the column and its OLE DB type, while a foreign one frees the descriptor and
                // skips the column.
                if (AddFieldToMetaInfo(Self, Info.pwszName, ActualName, (int)Info.iOrdinal, Info.wType, Info.dwFlags, false, Info.bPrecision, Info.bScale, Info.ulColumnSize, Self.FLongStrings, Field))
                {
                  // For base-table cursors every column is attached to one table entry named
                  // FBaseTableName, created on first use.
                  if (Self.FCursorType == TMSCursorType.ctBaseTable)
                  {
                    if (System.String.IsNullOrEmpty(Self.FBaseTableName))
                      System.Diagnostics.Debug.Assert(false);
                    TCRTableInfo TableInfo = Self.TablesInfo.FindByName(Self.FBaseTableName);
                    Self.TablesInfo.BeginUpdate();
                    try {
                      if (TableInfo == null)
                      {
                        TableInfo = Self.TablesInfo.Add();
                        TableInfo.TableName = Self.FBaseTableName;
                        TableInfo.TableAlias = "";
                      }
                    }
                    finally {Self.TablesInfo.EndUpdate();}
                    Field.TableInfo = TableInfo;
                  }
                  // Ordinal 0 is the bookmark column; it is kept hidden and added last.
                  if (Field.FieldNo > 0)
                    Self.FFields.Add(Field);
                  else
                  {
                    Field.Hidden = true;
                    BookmarkField = Field;
                    Self.FBookmarkOffset = -1;
                  }
                }
                else if (Self.FNativeRowset)
                  Borland.Vcl.Units.Db.DatabaseErrorFmt("Unknown field type \"%s\" (OLE DB code = %Xh)", new object[]{Info.pwszName, Info.wType}, null);
                else
                  Field.Free();
              }
              catch {
                // On error the current descriptor and a pending bookmark descriptor are freed,
                // since neither has been added to FFields yet.
                Field.Free();
                BookmarkField.Free();
                throw;
              }
              // Moves to the next DBCOLUMNINFO in the provider's array.
              pColumnInfo = (System.IntPtr)((int)pColumnInfo + Marshal.SizeOf(typeof(DBCOLUMNINFO)));
            }
            // The bookmark column is added after all others, so it is always the last field.
            if (BookmarkField != null)
              Self.FFields.Add(BookmarkField);
          }
          finally {Devart.Sdac.Units.OLEDBAccessUni.FreeCoMem(ColumnInfo);Devart.Sdac.Units.OLEDBAccessUni.FreeCoMem(StrBuf);}
        }
      }
    }

    /// <summary>
    /// Returns rowset property 258 as read from the command's ICommandProperties; Props is freed
    /// before the value is converted.
    /// </summary>
    static uint GetRowsetProp([In]TOLEDBRecordSet Self)
    {
      TOLEDBPropertiesGet Props;
      object[] PropsVariant = null;

      Props = new TOLEDBPropertiesGet(Self.FCommand.FConnection, Devart.Sdac.Units.OLEDBCUni.DBPROPSET_ROWSET);
      try {
        Props.AddPropId(258);
        Props.GetProperties(Self.FCommand.FICommandProperties, ref PropsVariant);
      }
      finally {Props.Free();}
      return System.Convert.ToUInt32(PropsVariant[0]);
    }

    /// <summary>
    /// Builds descriptors from the columns rowset of IUnk. The rowset is opened through a helper
    /// record set cached on the connection, each row is read into one record buffer, and values are
    /// found by column indexes also cached there. Base table names go to TablesInfo, Compact keys
    /// come from an extra query, and the SQL text is parsed for tables at the end.
    /// </summary>
    private static void FillFieldDescsByColumnsRowset(ref TFieldDescsSource Source, TOLEDBRecordSet Self)
    {
      TColumnsRowsetInfo Info = new TColumnsRowsetInfo();
      object ColumnValue = null;
      if (Source.IUnk != null)
      {
        if (!Self.FRequestSQLObjects || !Self.FNativeRowset)
          System.Diagnostics.Debug.Assert(false);
        System.Object tempAux0;
        Devart.Sdac.Units.OLEDBAccessUni.QueryIntf(Source.IUnk, typeof(IColumnsRowset).TypeHandle, out tempAux0);
        IColumnsRowset ColumnsRowset = tempAux0 as IColumnsRowset;
        System.Object tempAux1;
        // GetColumnsRowset returns a new rowset that this method owns; it is released in the outer
        // finally.
        Self.Check(ColumnsRowset.GetColumnsRowset(null, 0, System.IntPtr.Zero, Devart.Sdac.Units.OLEDBCUni.IID_IRowset, 0, System.IntPtr.Zero, out tempAux1));
        IRowset Rowset = tempAux1 as IRowset;
        if (Rowset == null)
          System.Diagnostics.Debug.Assert(false);
        try {
          // -2 means no bookmark column was seen yet; static and keyset cursors must find one.
          Self.FBookmarkOffset = -2;
          TOLEDBFieldDesc BookmarkField = null;
          GetColumnsMetaInfo(ref Info, Self);
          // The helper reads the columns rowset as a foreign rowset, which makes it read-only with
          // flat buffers.
          Info.ColumnsMetaInfo.SetIRowset(Rowset, true);
          Info.ColumnsMetaInfo.Open();
          Info.RecBuf = System.IntPtr.Zero;
          try {
            // Index lookup happens after Open because the indexes come from the helper's fields;
            // they are looked up only while FFldCatalogNameIdx is still -1.
            InitColumnsMetaInfoIndexes(Self, ref Info);
            Info.ColumnsMetaInfo.AllocRecBuf(ref Info.RecBuf);
            TOLEDBConnection Connection = Self.FCommand.FConnection;
            while (true)
            {
              Info.ColumnsMetaInfo.GetNextRecord(Info.RecBuf);
              if (Info.ColumnsMetaInfo.Eof)
                break;
              int ColumnNumber = GetColumnNumber(ref Info, Connection.FFldColumnNumberIdx);
              if (ColumnNumber < 0)
                System.Diagnostics.Debug.Assert(false);
              TOLEDBFieldDesc Field = new TOLEDBFieldDesc();
              TFieldDesc FieldDesc = Field;
              try {
                string FieldName = GetColumnString(ref Info, Connection.FFldFieldNameIdx);
                string ColumnName;
                // Optional columns have index -1 when the provider's columns rowset lacks them;
                // they are then skipped or read as empty.
                if (Connection.FFldColumnNameIdx != -1)
                  ColumnName = GetColumnString(ref Info, Connection.FFldColumnNameIdx);
                else
                  ColumnName = "";
                bool IsAutoIncrement = false;
                if (Connection.FFldIsAutoIncIdx != -1)
                  IsAutoIncrement = GetColumnWord(ref Info, Connection.FFldIsAutoIncIdx) != 0;
                if (AddFieldToMetaInfo(Self, FieldName, ColumnName, ColumnNumber, GetColumnWord(ref Info, Connection.FFldTypeIdx), GetColumnDWord(ref Info, Connection.FFldFlagsIdx), IsAutoIncrement, GetColumnWord(ref Info, Connection.FFldPrecisionIdx), GetColumnShort(ref Info, Connection.FFldScaleIdx), GetColumnDWord(ref Info, Connection.FFldColumnSizeIdx), Self.FLongStrings, Field))
                {
                  if (Connection.FFldCatalogNameIdx != -1)
                    Field.FBaseCatalogName = GetColumnString(ref Info, Connection.FFldCatalogNameIdx);
                  if (Connection.FFldSchemaNameIdx != -1)
                    Field.FBaseSchemaName = GetColumnString(ref Info, Connection.FFldSchemaNameIdx);
                  Field.FBaseTableName = GetColumnString(ref Info, Connection.FFldTableNameIdx);
                  if (Connection.FFldXMLSchemaCollCatalogNameIdx != -1)
                    Field.FXMLSchemaCollectionCatalogName = GetColumnString(ref Info, Connection.FFldXMLSchemaCollCatalogNameIdx);
                  if (Connection.FFldXMLSchemaCollSchemaNameIdx != -1)
                    Field.FXMLSchemaCollectionSchemaName = GetColumnString(ref Info, Connection.FFldXMLSchemaCollSchemaNameIdx);
                  if (Connection.FFldXMLSchemaCollNameIdx != -1)
                    Field.FXMLSchemaCollectionName = GetColumnString(ref Info, Connection.FFldXMLSchemaCollNameIdx);
                  Field.FXMLTyped = !(System.String.IsNullOrEmpty(Field.XMLSchemaCollectionCatalogName) && System.String.IsNullOrEmpty(Field.XMLSchemaCollectionSchemaName) && System.String.IsNullOrEmpty(Field.FXMLSchemaCollectionName));
                  if (Connection.FFldUDTSchemanameIdx != -1)
                    Field.FUDTSchemaname = GetColumnString(ref Info, Connection.FFldUDTSchemanameIdx);
                  if (Connection.FFldUDTNameIdx != -1)
                    Field.FUDTName = GetColumnString(ref Info, Connection.FFldUDTNameIdx);
                  if (Connection.FFldUDTCatalognameIdx != -1)
                    Field.FUDTCatalogname = GetColumnString(ref Info, Connection.FFldUDTCatalognameIdx);
                  if (Connection.FFldAssemblyTypenameIdx != -1)
                    Field.FAssemblyTypename = GetColumnString(ref Info, Connection.FFldAssemblyTypenameIdx);
                  // Columns with no base column name are expressions and cannot be written.
                  FieldDesc.ReadOnly = FieldDesc.ReadOnly || System.String.IsNullOrEmpty(ColumnName);
                  if (Connection.FFldComputeModeIdx != -1)
                  {
                    bool ComputedReadOnly = true;
                    if (!FieldDesc.ReadOnly)
                    {
                      uint ComputeMode = GetColumnDWord(ref Info, Connection.FFldComputeModeIdx);
                      // Compute modes 0 and 3 are the only writable ones.
                      if ((ComputeMode == 0) || (ComputeMode == 3))
                        ComputedReadOnly = false;
                    }
                    FieldDesc.ReadOnly = ComputedReadOnly;
                  }
                  if (!Self.FUniqueRecords || (((byte)Self.FCursorType < 8) && (((byte)Devart.Sdac.Units.OLEDBAccessUni.ServerCursorTypes & (1 << (byte)Self.FCursorType)) != 0)))
                  {
                    // On the other path a column is hidden whenever its GUID column is not null.
                    if ((Self.ProviderPrimaryVer >= 8) || Devart.Sdac.Units.OLEDBAccessUni.IsWindowsVista || !Devart.Sdac.Units.OLEDBAccessUni.OldProvidersSupport)
                    {
                      string ColumnGuid = Devart.Dac.Units.MemUtils._LowerCase(GetColumnString(ref Info, Connection.FFldGuidIdx));
                      // A column is hidden unless its GUID is empty or matches the form built from
                      // its number: column 5 gives {00000005-0000-0000-0000-000000000000}.
                      FieldDesc.Hidden = !(System.String.IsNullOrEmpty(ColumnGuid) || (ColumnGuid == "{" + Devart.Dac.Units.MemUtils._LowerCase(Borland.Vcl.Units.SysUtils.IntToHex(ColumnNumber, 8)) + "-0000-0000-0000-000000000000" + "}"));
                    }
                    else
                      FieldDesc.Hidden = !Info.ColumnsMetaInfo.GetNull((ushort)(Connection.FFldGuidIdx + 1), Info.RecBuf);
                  }
                  // GenerateTableName builds the name from catalog, schema and table together with
                  // the normalised database name; an empty result leaves the field without table
                  // info.
                  string TableName = Devart.Sdac.Units.OLEDBAccessUni.GenerateTableName(Field.BaseCatalogName, Field.BaseSchemaName, Field.BaseTableName, Self.FCommand.SQLInfo.NormalizeName(Self.Database, false, true));
                  if (!System.String.IsNullOrEmpty(TableName))
                  {
                    TCRTableInfo TableInfo = Self.TablesInfo.FindByName(TableName);
                    Self.TablesInfo.BeginUpdate();
                    try {
                      if (TableInfo == null)
                      {
                        TableInfo = Self.TablesInfo.Add();
                        TableInfo.TableName = TableName;
                        TableInfo.TableAlias = "";
                      }
                    }
                    finally {Self.TablesInfo.EndUpdate();}
                    Field.TableInfo = TableInfo;
                  }
                  else
                    Field.TableInfo = null;
                  // Column number 0 is the bookmark column and is handled as in
                  // FillFieldDescsByColumnsInfo.
                  if (ColumnNumber > 0)
                    Self.FFields.Add(Field);
                  else
                  {
                    FieldDesc.Hidden = true;
                    BookmarkField = Field;
                    Self.FBookmarkOffset = -1;
                  }
                }
                else if (Self.FNativeRowset)
                  Borland.Vcl.Units.Db.DatabaseErrorFmt("Unknown field type \"%s\" (OLE DB code = %Xh)", new object[]{FieldName, GetColumnWord(ref Info, Connection.FFldTypeIdx)}, null);
                else
                  FieldDesc.Free();
              }
              catch {
                FieldDesc.Free();
                BookmarkField.Free();
                throw;
              }
            }
            if (BookmarkField != null)
              Self.FFields.Add(BookmarkField);
            // Compact gives no key info in the columns rowset, so keys and autoincrement are read
            // from the information schema of the first table.
            if ((Self.Provider == TOLEDBProvider.prCompact) && !Self.FPopulatingKeyInfo)
            {
              if (Self.FUniqueRecords || !Self.FReadOnly)
              {
                if (Self.TablesInfo.Count > 0)
                {
                  TCRTableInfo TableInfo = Self.TablesInfo.get_Items(0);
                  TOLEDBRecordSet KeyInfo = new TOLEDBRecordSet();
                  Self.FPopulatingKeyInfo = true;
                  try {
                    KeyInfo.SetConnection(Self.FCommand.FConnection);
                    // The table name is quoted with single quotes by AnsiQuotedStr before it is
                    // put into the query text.
                    KeyInfo.SetSQL(Devart.Dac.Units.MemUtils._Format("SELECT\r\n  A.COLUMN_NAME, B.AUTOINC_INCREMENT\r\nFROM\r\n  INFORMATION_SCHEMA.KEY_COLUMN_USAGE A INNER JOIN INFORMATION_SCHEMA.COLUMNS B\r\n  ON A.TABLE_NAME = B.TABLE_NAME and A.COLUMN_NAME = B.COLUMN_NAME\r\n  LEFT JOIN INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS C\r\n  ON A.CONSTRAINT_NAME = C.CONSTRAINT_NAME\r\nWHERE\r\n  C.CONSTRAINT_NAME IS NULL AND A.TABLE_NAME = %s", new object[]{Borland.Vcl.Units.SysUtils.AnsiQuotedStr(TableInfo.TableName, '\'')}));
                    KeyInfo.Open();
                    // The shared record buffer is swapped: the helper's buffer is freed and one
                    // sized for KeyInfo is allocated, then freed again in the inner finally.
                    if (Info.RecBuf != System.IntPtr.Zero)
                      Info.ColumnsMetaInfo.FreeRecBuf(Info.RecBuf);
                    KeyInfo.AllocRecBuf(ref Info.RecBuf);
                    while (true)
                    {
                      KeyInfo.GetNextRecord(Info.RecBuf);
                      if (KeyInfo.Eof)
                        break;
                      if (!KeyInfo.GetNull(KeyInfo.FieldByName("COLUMN_NAME").FieldNo, Info.RecBuf))
                      {
                        KeyInfo.GetFieldAsVariant(KeyInfo.FieldByName("COLUMN_NAME").FieldNo, Info.RecBuf, ref ColumnValue);
                        TOLEDBFieldDesc KeyField = Self.FFields.FindField(System.Convert.ToString(ColumnValue)) as TOLEDBFieldDesc;
                        if (KeyField != null)
                        {
                          KeyField.IsKey = true;
                          // A key column counts as autoincrement when AUTOINC_INCREMENT is not
                          // null.
                          KeyField.IsAutoIncrement = !KeyInfo.GetNull(KeyInfo.FieldByName("AUTOINC_INCREMENT").FieldNo, Info.RecBuf);
                          if (Self.FNativeRowset)
                          {
                            if (!(((byte)Self.FCursorType < 8) && (((byte)Devart.Sdac.Units.OLEDBAccessUni.ServerCursorTypes & (1 << (byte)Self.FCursorType)) != 0)))
                              KeyField.ReadOnly = KeyField.FIsTimestamp || KeyField.IsAutoIncrement;
                          }
                        }
                      }
                    }
                  }
                  finally {
                    KeyInfo.FreeRecBuf(Info.RecBuf);
                    Info.RecBuf = System.IntPtr.Zero;
                    KeyInfo.Close();
                    KeyInfo.Free();
                    Self.FPopulatingKeyInfo = false;
                  }
                }
              }
            }
          }
          finally {
            // The helper record set stays cached on the connection but is closed and unprepared
            // after each use.
            if (Info.RecBuf != System.IntPtr.Zero)
              Info.ColumnsMetaInfo.FreeRecBuf(Info.RecBuf);
            if (Info.ColumnsMetaInfo != null)
            {
              Info.ColumnsMetaInfo.Close();
              Info.ColumnsMetaInfo.UnPrepare();
            }
            if (Borland.Delphi.Units.System.IsLibrary())
            {
              object MetaInfo = Self.FCommand.FConnection.FColumnsMetaInfo;
              Borland.Vcl.Units.SysUtils.FreeAndNil(ref MetaInfo);
              Self.FCommand.FConnection.FColumnsMetaInfo = MetaInfo as TOLEDBRecordSet;
            }
          }
        }
        finally {
          if (Rowset != null)
            Marshal.ReleaseComObject(Rowset);
        }
        if (((Self.FCursorType == TMSCursorType.ctStatic) || (Self.FCursorType == TMSCursorType.ctKeyset)) && (Self.FBookmarkOffset == -2))
          System.Diagnostics.Debug.Assert(false);
        // Tables named in the SQL text are added too, marked as views when first seen there.
        FillTablesInfo(Self);
      }
    }

    /// <summary>
    /// The helper record set is created once per connection with properties 22, 21 and 20 set;
    /// setting FFldCatalogNameIdx to -1 makes InitColumnsMetaInfoIndexes look up every index for
    /// the new helper.
    /// </summary>
    private static void GetColumnsMetaInfo(ref TColumnsRowsetInfo Info, TOLEDBRecordSet Self)
    {
      if (Self.FCommand.FConnection.FColumnsMetaInfo != null)
        Info.ColumnsMetaInfo = Self.FCommand.FConnection.FColumnsMetaInfo;
      else
      {
        Info.ColumnsMetaInfo = new TOLEDBRecordSet();
        Self.FCommand.FConnection.FColumnsMetaInfo = Info.ColumnsMetaInfo;
        Info.ColumnsMetaInfo.SetConnection(Self.FCommand.FConnection);
        Info.ColumnsMetaInfo.SetProp(22, false);
        Info.ColumnsMetaInfo.SetProp(21, (sbyte)1);
        Info.ColumnsMetaInfo.SetProp(20, true);
        Self.FCommand.FConnection.FFldCatalogNameIdx = -1;
      }
    }

    /// <summary>
    /// FindField is used for columns that may be missing, giving index -1, and FieldByName for
    /// columns that must exist.
    /// </summary>
    private static void InitColumnsMetaInfoIndexes(TOLEDBRecordSet Self, ref TColumnsRowsetInfo Info)
    {
      if (Info.ColumnsMetaInfo == null)
        System.Diagnostics.Debug.Assert(false);
      if (Self.FCommand.FConnection.FFldCatalogNameIdx == -1)
      {
        TOLEDBConnection Connection = Self.FCommand.FConnection;
        TOLEDBRecordSet MetaInfo = Connection.FColumnsMetaInfo;
        Connection.FFldCatalogNameIdx = MetaInfo.Fields.IndexOf(MetaInfo.FindField("DBCOLUMN_BASECATALOGNAME"));
        Connection.FFldSchemaNameIdx = MetaInfo.Fields.IndexOf(MetaInfo.FindField("DBCOLUMN_BASESCHEMANAME"));
        Connection.FFldTableNameIdx = MetaInfo.Fields.IndexOf(MetaInfo.FieldByName("DBCOLUMN_BASETABLENAME"));
        Connection.FFldColumnNameIdx = MetaInfo.Fields.IndexOf(MetaInfo.FieldByName("DBCOLUMN_BASECOLUMNNAME"));
        Connection.FFldPrecisionIdx = MetaInfo.Fields.IndexOf(MetaInfo.FieldByName("DBCOLUMN_PRECISION"));
        Connection.FFldScaleIdx = MetaInfo.Fields.IndexOf(MetaInfo.FieldByName("DBCOLUMN_SCALE"));
        Connection.FFldGuidIdx = MetaInfo.Fields.IndexOf(MetaInfo.FieldByName("DBCOLUMN_GUID"));
        Connection.FFldFieldNameIdx = MetaInfo.Fields.IndexOf(MetaInfo.FieldByName("DBCOLUMN_NAME"));
        Connection.FFldColumnNumberIdx = MetaInfo.Fields.IndexOf(MetaInfo.FieldByName("DBCOLUMN_NUMBER"));
        Connection.FFldIsAutoIncIdx = MetaInfo.Fields.IndexOf(MetaInfo.FindField("DBCOLUMN_ISAUTOINCREMENT"));
        Connection.FFldTypeIdx = MetaInfo.Fields.IndexOf(MetaInfo.FieldByName("DBCOLUMN_TYPE"));
        Connection.FFldFlagsIdx = MetaInfo.Fields.IndexOf(MetaInfo.FieldByName("DBCOLUMN_FLAGS"));
        Connection.FFldColumnSizeIdx = MetaInfo.Fields.IndexOf(MetaInfo.FieldByName("DBCOLUMN_COLUMNSIZE"));
        Connection.FFldComputeModeIdx = MetaInfo.Fields.IndexOf(MetaInfo.FindField("DBCOLUMN_COMPUTEMODE"));
        Connection.FFldXMLSchemaCollCatalogNameIdx = MetaInfo.Fields.IndexOf(MetaInfo.FindField("DBCOLUMN_XML_SCHEMACOLLECTION_CATALOGNAME"));
        Connection.FFldXMLSchemaCollSchemaNameIdx = MetaInfo.Fields.IndexOf(MetaInfo.FindField("DBCOLUMN_XML_SCHEMACOLLECTION_SCHEMANAME"));
        Connection.FFldXMLSchemaCollNameIdx = MetaInfo.Fields.IndexOf(MetaInfo.FindField("DBCOLUMN_XML_SCHEMACOLLECTIONNAME"));
        Connection.FFldUDTSchemanameIdx = MetaInfo.Fields.IndexOf(MetaInfo.FindField("DBCOLUMN_UDT_SCHEMANAME"));
        Connection.FFldUDTNameIdx = MetaInfo.Fields.IndexOf(MetaInfo.FindField("DBCOLUMN_UDT_NAME"));
        Connection.FFldUDTCatalognameIdx = MetaInfo.Fields.IndexOf(MetaInfo.FindField("DBCOLUMN_UDT_CATALOGNAME"));
        Connection.FFldAssemblyTypenameIdx = MetaInfo.Fields.IndexOf(MetaInfo.FindField("DBCOLUMN_ASSEMBLY_TYPENAME"));
      }
    }

    /// <summary>
    /// Adds table entries from the SQL text; entries already made from column metadata keep IsView
    /// as it was, while names seen only here are added with IsView true.
    /// </summary>
    private static void FillTablesInfo(TOLEDBRecordSet Self)
    {
      Self.TablesInfo.BeginUpdate();
      int Code;
      TMSParser Parser = new TMSParser(Self.FCommand.SQL);
      Parser.OmitBlank = false;
      Parser.OmitComment = true;
      try {
        // Walks the FROM list after SELECT, collecting each table name up to a comma at bracket
        // depth 0.
        if ((Parser.ToLexem(136) != 0) && (Parser.ToLexem(111) != 0))
        {
          while (true)
          {
            string St;
            Code = Parser.GetNext(out St);
            if (Code != -107)
            {
              int Brackets = 0;
              string TableName = St;
              while (true)
              {
                Code = Parser.GetNext(out St);
                // An item ends at a comma outside brackets, or at the end of text or code -107
                // once brackets are closed.
                if ((((St != null ? St.Length : 0) > 0) && (St[0] == ',') && (Brackets == 0)) || (((Code == 0) || (Code == -107)) && (Brackets <= 0)))
                  break;
                if (St == "(")
                  Brackets++;
                if (St == ")")
                  Brackets--;
                // Tokens are joined with blanks kept, so a name spanning several tokens, brackets
                // included, stays whole.
                TableName += St;
              }
              string Alias;
              if (Parser.GetNext(out Alias) == 102)
                Parser.GetNext(out Alias);
              else
                Parser.Back();
              if (Parser.GetNext(out Alias) == -103)
                Parser.GetNext(out St);
              else
              {
                Alias = "";
                Parser.Back();
              }
              TableName = Self.FCommand.SQLInfo.NormalizeName(TableName, false, false);
              if (System.String.IsNullOrEmpty(TableName))
                System.Diagnostics.Debug.Assert(false, "TableName cannot be empty");
              TCRTableInfo TableInfo = Self.TablesInfo.FindByName(TableName);
              if (TableInfo == null)
              {
                TableInfo = Self.TablesInfo.Add();
                TableInfo.TableName = TableName;
                TableInfo.TableAlias = "";
                TableInfo.IsView = true;
              }
              if (!System.String.IsNullOrEmpty(Alias))
                TableInfo.TableAlias = Self.FCommand.SQLInfo.NormalizeName(Alias, false, false);
              // Reaching lexem 120 after an item is treated like a comma, so the loop goes on to
              // the next item.
              if ((St != ",") && (Parser.ToLexem(120) != 0))
                St = ",";
              if (St != ",")
                break;
            }
          }
        }
      }
      finally {
        Parser.Free();
        // EndUpdate is in the finally, so TablesInfo is not left in update mode after a parse
        // error.
        Self.TablesInfo.EndUpdate();
      }
    }

    /// <summary>
    /// Reads the string in place from the helper's record buffer: ANSI unless the field has the
    /// 0x8000 sub-type bit, UTF-16 otherwise; a null value gives an empty string.
    /// </summary>
    private static string GetColumnString(ref TColumnsRowsetInfo Info, int Idx)
    {
      string Result;
      if (Info.ColumnsMetaInfo.GetNull((ushort)(Idx + 1), Info.RecBuf))
        Result = "";
      else
      {
        TOLEDBFieldDesc Field = Info.ColumnsMetaInfo.Fields.get_Items(Idx) as TOLEDBFieldDesc;
        if ((Field.SubDataType & 0x8000) == 0)
          Result = Marshal.PtrToStringAnsi((System.IntPtr)((int)Info.RecBuf + Field.Offset));
        else
          Result = Marshal.PtrToStringUni((System.IntPtr)((int)Info.RecBuf + Field.Offset));
      }
      return Result;
    }

    /// <summary>
    /// These readers return 0 for a null value and otherwise read 2 or 4 bytes at the field's
    /// offset; GetColumnNumber reads 4 bytes and keeps the low 16 bits.
    /// </summary>
    private static ushort GetColumnWord(ref TColumnsRowsetInfo Info, int Idx)
    {
      ushort Result;
      if (Info.ColumnsMetaInfo.GetNull((ushort)(Idx + 1), Info.RecBuf))
        Result = 0;
      else
        Result = (ushort)Marshal.ReadInt16(Info.RecBuf, Info.ColumnsMetaInfo.Fields.get_Items(Idx).Offset);
      return Result;
    }

    private static ushort GetColumnNumber(ref TColumnsRowsetInfo Info, int Idx)
    {
      ushort Result;
      if (Info.ColumnsMetaInfo.GetNull((ushort)(Idx + 1), Info.RecBuf))
        Result = 0;
      else
        Result = (ushort)Marshal.ReadInt32(Info.RecBuf, Info.ColumnsMetaInfo.Fields.get_Items(Idx).Offset);
      return Result;
    }

    private static uint GetColumnDWord(ref TColumnsRowsetInfo Info, int Idx)
    {
      uint Result;
      if (Info.ColumnsMetaInfo.GetNull((ushort)(Idx + 1), Info.RecBuf))
        Result = 0;
      else
        Result = (uint)Marshal.ReadInt32(Info.RecBuf, Info.ColumnsMetaInfo.Fields.get_Items(Idx).Offset);
      return Result;
    }

    private static short GetColumnShort(ref TColumnsRowsetInfo Info, int Idx)
    {
      short Result;
      if (Info.ColumnsMetaInfo.GetNull((ushort)(Idx + 1), Info.RecBuf))
        Result = 0;
      else
        Result = Marshal.ReadInt16(Info.RecBuf, Info.ColumnsMetaInfo.Fields.get_Items(Idx).Offset);
      return Result;
    }

    /// <summary>
    /// Chooses the accessor block a field joins and appends the field number to it. The block type
    /// is fetch block, read-only, BLOB or ordinary in that priority, and read-only and BLOB are
    /// chosen only when IRowsetUpdate is used.
    /// </summary>
    private static int GetAccessorBlockIndex(ref TAccessorBlockInfo Info, TOLEDBRecordSet Self, int FieldNum)
    {
      int Result = -1;
      try {
        TAccessorBlockType BlockType;
        TOLEDBFieldDesc Field = (TOLEDBFieldDesc)Self.Fields.get_Items(FieldNum);
        bool IsLarge = Devart.Sdac.Units.OLEDBAccessUni.IsLargeDataTypeUsed(Field);
        // Type 24 columns with provider version 3 get a block of their own.
        bool IsSeparate = (Self.ProviderPrimaryVer == 3) && (Field.SubDataType == 24);
        if (Devart.Sdac.Units.OLEDBAccessUni.IsNeedFetchBlock(Field, Self.ProviderPrimaryVer))
          BlockType = TAccessorBlockType.abFetchBlock;
        else if (Field.ReadOnly && Info.UseIRowsetUpdate)
          BlockType = TAccessorBlockType.abReadOnly;
        else if (IsLarge && Info.UseIRowsetUpdate)
          BlockType = TAccessorBlockType.abBLOB;
        else
          BlockType = TAccessorBlockType.abOrdinary;
        // Without IRowsetUpdate a field joins the first block of its type; with it every field
        // gets a new block of its own, which is why SetRowData expects one field per block.
        if (!Info.UseIRowsetUpdate && (BlockType != TAccessorBlockType.abBLOB))
        {
          TAccessorBlock[] Blocks = Self.FFetchAccessorData.AccessorBlocks;
          int BlockCount = (Blocks != null ? Blocks.Length : 0);
          for (int i = 0; i < BlockCount; i++)
          {
            if (Self.FFetchAccessorData.AccessorBlocks[i].BlockType == BlockType)
            {
              // An accessor block holds one blob at most; a second blob opens a new block.
              if (IsLarge)
              {
                if (Self.FFetchAccessorData.AccessorBlocks[i].BlobFieldNum == -1)
                  Self.FFetchAccessorData.AccessorBlocks[i].BlobFieldNum = FieldNum;
                else
                {
                  BlockType = TAccessorBlockType.abBLOB;
                  Result = AddAccessorBlock(Self, BlockType);
                  Self.FFetchAccessorData.AccessorBlocks[Result].BlobFieldNum = FieldNum;
                  return Result;
                }
              }
              if (IsSeparate)
              {
                Result = AddAccessorBlock(Self, BlockType);
                return Result;
              }
              Result = i;
              return Result;
            }
          }
        }
        Result = AddAccessorBlock(Self, BlockType);
        if (IsLarge)
          Self.FFetchAccessorData.AccessorBlocks[Result].BlobFieldNum = FieldNum;
      }
      finally {
        // The finally appends FieldNum to the chosen block on every path, including the early
        // returns above.
        if (Result == -1)
          System.Diagnostics.Debug.Assert(false);
        int[] FieldNums = Self.FFetchAccessorData.AccessorBlocks[Result].FieldNums;
        int Count = (FieldNums != null ? FieldNums.Length : 0);
        // The field number is appended to its block in any case.
        int[] NewFieldNums = new int[Count + 1];
        if ((FieldNums != null) && (Count > 0))
          System.Array.Copy(FieldNums, NewFieldNums, Count);
        Self.FFetchAccessorData.AccessorBlocks[Result].FieldNums = NewFieldNums;
        Self.FFetchAccessorData.AccessorBlocks[Result].FieldNums[Count] = FieldNum;
      }
      return Result;
    }

    /// <summary>
    /// Grows the block array by one, copying the old entries; the new block starts with handle 0
    /// and no blob field.
    /// </summary>
    private static int AddAccessorBlock(TOLEDBRecordSet Self, TAccessorBlockType BlockType)
    {
      TAccessorBlock[] Blocks = Self.FFetchAccessorData.AccessorBlocks;
      int Index = (Blocks != null ? Blocks.Length : 0);
      TAccessorBlock[] NewBlocks = new TAccessorBlock[Index + 1];
      if ((Blocks != null) && (Index > 0))
        System.Array.Copy(Blocks, NewBlocks, Index);
      Self.FFetchAccessorData.AccessorBlocks = NewBlocks;
      Self.FFetchAccessorData.AccessorBlocks[Index].BlockType = BlockType;
      Self.FFetchAccessorData.AccessorBlocks[Index].hAcc = 0;
      Self.FFetchAccessorData.AccessorBlocks[Index].BlobFieldNum = -1;
      return Index;
    }

    /// <summary>
    /// Reads one fetched row into pRec block by block, fetch-block fields through FFetchBlock and
    /// the rest directly into the record, then converts provider formats in place.
    /// </summary>
    private static void ReadRowData(TOLEDBRecordSet Self, uint Row, System.IntPtr pRec)
    {
      TGetDataInfo Info = new TGetDataInfo();
      Info.pRec = pRec;
      Info.Row = Row;
      Info.FetchBlockOffset = 0;
      TAccessorBlock[] Blocks = Self.FFetchAccessorData.AccessorBlocks;
      int BlockCount = (Blocks != null ? Blocks.Length : 0);
      for (int i = 0; i < BlockCount; i++)
      {
        if (Self.FFetchAccessorData.AccessorBlocks[i].BlockType == TAccessorBlockType.abFetchBlock)
          ReadFetchBlockData(ref Info, Self, Self.FFetchAccessorData.AccessorBlocks[i]);
        else
          ReadBlockData(ref Info, Self, Self.FFetchAccessorData.AccessorBlocks[i]);
      }
      ConvertRowData(ref Info, Self);
    }

    /// <summary>
    /// Runs after all blocks are read and rewrites several types in place, most of them only for
    /// Compact outside base tables; non-data fields are simply marked null.
    /// </summary>
    private static void ConvertRowData(ref TGetDataInfo Info, TOLEDBRecordSet Self)
    {
      Borland.Vcl.TBcd NormalizedBcd = default(Borland.Vcl.TBcd);
      NormalizedBcd.__Initialize__();
      byte[] Buffer = null;
      DB_NUMERIC Numeric = default(DB_NUMERIC);
      Numeric.__Initialize__();
      byte[] TimestampBytes = null;
      Borland.Vcl.TBcd Bcd = default(Borland.Vcl.TBcd);
      Bcd.__Initialize__();
      for (int i = 0, _maxi_ = Self.Fields.Count - 1; i <= _maxi_; i++)
      {
        TOLEDBFieldDesc Field = Self.Fields.get_Items(i) as TOLEDBFieldDesc;
        TFieldDesc FieldDesc = Field;
        if (FieldDesc.FieldDescKind != TFieldDescKind.fdkData)
          Self.SetNull((ushort)(i + 1), Info.pRec, true);
        else
        {
          System.IntPtr p = (System.IntPtr)((int)Info.pRec + FieldDesc.Offset);
          Borland.Delphi.TDateTime DateTime;
          double Value;
          if (Field.IsTimestamp && (Field.TableInfo != null))
          {
            TimestampBytes = new byte[8];
            Marshal.Copy(p, TimestampBytes, 0, 8);
            // Timestamps are big-endian bytes, reversed to compare as numbers and keep the table's
            // highest value.
            System.Array.Reverse(TimestampBytes, 0, 8);
            long Timestamp = System.BitConverter.ToInt64(TimestampBytes, 0);
            if ((ulong)(Field.TableInfo as TOLEDBTableInfo).FMaxTimestamp < (ulong)Timestamp)
              (Field.TableInfo as TOLEDBTableInfo).FMaxTimestamp = Timestamp;
          }
          switch (FieldDesc.DataType)
          {
            case 5:
            {
              // For Compact with sub-type 1, the low 4 bytes are read as a float and written back
              // as a double.
              if (!Self.GetNull((ushort)(i + 1), Info.pRec) && (Self.Provider == TOLEDBProvider.prCompact) && (Self.FCursorType != TMSCursorType.ctBaseTable) && (FieldDesc.SubDataType == 1))
              {
                Buffer = System.BitConverter.GetBytes(Marshal.ReadInt64(p));
                Value = System.BitConverter.ToSingle(Buffer, 0);
                Marshal.WriteInt64(p, System.BitConverter.DoubleToInt64Bits(Value));
              }
              break;
            }
            case 7:
            {
              if (!Self.GetNull((ushort)(i + 1), Info.pRec))
              {
                DateTime = (Borland.Delphi.TDateTime)System.BitConverter.Int64BitsToDouble(Marshal.ReadInt64(p));
                Borland.Vcl.TTimeStamp ts = Borland.Vcl.Units.SysUtils.DateTimeToTimeStamp(DateTime);
                // Time-only values get a fixed date so only the time part matters.
                ts.Date = 693594;
                DateTime = Devart.Dac.Units.MemUtils.TimeStampToDateTime(ts);
                Marshal.WriteInt64(p, System.BitConverter.DoubleToInt64Bits((double)DateTime));
              }
              break;
            }
            case 8:
            {
              if ((Self.Provider == TOLEDBProvider.prCompact) && (Self.FCursorType != TMSCursorType.ctBaseTable) && !Self.GetNull((ushort)(i + 1), Info.pRec))
              {
                DBTIMESTAMP ts = (DBTIMESTAMP)Marshal.PtrToStructure(p, typeof(DBTIMESTAMP));
                // The fraction is divided by 1000000 to give milliseconds: 500000000 becomes 500.
                DateTime = Borland.Vcl.Units.DateUtils.EncodeDateTime((ushort)ts.year, ts.month, ts.day, ts.hour, ts.minute, ts.second, (ushort)(ts.fraction / 1000000));
                Marshal.WriteInt64(p, System.BitConverter.DoubleToInt64Bits((double)DateTime));
              }
              break;
            }
            case 9:
            {
              // For Compact sub-type 2 the second byte is cleared, leaving a one-byte value in a
              // two-byte slot.
              if (!Self.GetNull((ushort)(i + 1), Info.pRec) && (Self.Provider == TOLEDBProvider.prCompact) && (Self.FCursorType != TMSCursorType.ctBaseTable) && (FieldDesc.SubDataType == 2))
                Marshal.WriteByte((System.IntPtr)((int)p + 1), 0);
              break;
            }
            case 12:
            {
              if ((Self.Provider == TOLEDBProvider.prCompact) && (Self.FCursorType != TMSCursorType.ctBaseTable))
              {
                Value = (double)Marshal.ReadInt64(p);
                // Compact gives currency as an integer scaled by 10000: 12345 becomes 1.2345.
                Value = Value / 10000;
                Marshal.WriteInt64(p, System.BitConverter.DoubleToInt64Bits(Value));
              }
              break;
            }
            // With Length 10 the length is read from offset 12, after the 2-byte prefix and the 10
            // data bytes.
            case 22:
            {
              // Moves the length from after the data to the front of the varbytes slot.
              Marshal.WriteInt16(p, (short)Marshal.ReadInt32(p, 2 + FieldDesc.Length));
              break;
            }
            case 28:
            {
              if (!Self.GetNull((ushort)(i + 1), Info.pRec))
              {
                uint Status = Self.GetStatus((ushort)i, Info.pRec);
                if (Status != 0)
                  System.Diagnostics.Debug.Assert(false, FieldDesc.Name + ": FieldStatus = $" + Borland.Vcl.Units.SysUtils.IntToHex(Status, 8));
                Numeric = (DB_NUMERIC)Marshal.PtrToStructure(p, typeof(DB_NUMERIC));
                Numeric.ua();
                Bcd = Devart.Sdac.Units.OLEDBAccessUni.DBNumericToBCD(Numeric);
                Bcd.__nc8d204cec111633a37a5c28c();
                Borland.Vcl.Units.FMTBcd.NormalizeBcd(Bcd, ref NormalizedBcd, FieldDesc.Length, FieldDesc.Scale);
                // The result is laid out as precision, sign and places byte, then 32 fraction
                // bytes, 34 bytes in all, inside the 37 or more bytes AddFieldToMetaInfo reserved.
                Buffer = new byte[34];
                Buffer[0] = NormalizedBcd.Precision;
                Buffer[1] = NormalizedBcd.SignSpecialPlaces;
                for (int j = 0; j < 32; j++)
                  Buffer[j + 2] = NormalizedBcd.get_Fraction(j);
                Marshal.Copy(Buffer, 0, p, 34);
              }
              break;
            }
            case 29:
            {
              if (!Self.GetNull((ushort)(i + 1), Info.pRec))
              {
                System.Guid Guid = (System.Guid)Marshal.PtrToStructure(p, typeof(System.Guid));
                System.IntPtr pStr = Marshal.StringToHGlobalAnsi("{" + Borland.Vcl.Units.SysUtils.GUIDToString(Guid) + "}");
                try {
                  Devart.Dac.Units.MemUtils.StrLCopy(p, pStr, 38);
                }
                finally {Marshal.FreeHGlobal(pStr);}
              }
              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Reads one accessor block straight into the record and checks its status with per-field
    /// analysis; a blob block's slot is then replaced by a GC handle to a new TBlob filled from the
    /// returned stream.
    /// </summary>
    private static void ReadBlockData(ref TGetDataInfo Info, TOLEDBRecordSet Self, TAccessorBlock AccessorBlock)
    {
      int Status = Self.FIRowset.GetData(Info.Row, AccessorBlock.hAcc, Info.pRec);
      Self.Check(Status, new TAnalyzeMethod(Self.AnalyzeFieldsStatus), Info.pRec);
      if (AccessorBlock.BlobFieldNum != -1)
      {
        TFieldDesc Field = Self.Fields.get_Items(AccessorBlock.BlobFieldNum);
        System.IntPtr pValue = (System.IntPtr)((int)Info.pRec + Field.Offset);
        int StreamLength = Marshal.ReadInt32(Info.pRec, Field.Offset + System.IntPtr.Size);
        // Read-only sets reserve no length slot in AddFieldToMetaInfo, so the length is taken as
        // 0.
        if (Self.FReadOnly)
          StreamLength = 0;
        Devart.Dac.TBlob Blob = new Devart.Dac.TBlob((Field.SubDataType & 0x8000) != 0);
        try {
          // A null blob, status 3, still gets an empty TBlob, and because the handle is written in
          // a finally the slot never keeps the raw stream pointer, even when conversion throws.
          if (Self.GetStatus((ushort)AccessorBlock.BlobFieldNum, Info.pRec) != 3)
            Devart.Sdac.Units.OLEDBAccessUni.ConvertStreamToBlob(pValue, StreamLength, Blob, Field.DataType == 100);
        }
        finally {
          Marshal.WriteInt32(pValue, (int)(System.IntPtr)(Blob).GCHandle);
        }
      }
    }

    /// <summary>
    /// Reads a fetch-block accessor into FFetchBlock, then walks its fields with the same offsets
    /// FillFetchBlock uses, copying each status into the record and turning data into heap strings,
    /// buffers, blobs, variants or numbers.
    /// </summary>
    private static void ReadFetchBlockData(ref TGetDataInfo Info, TOLEDBRecordSet Self, TAccessorBlock AccessorBlock)
    {
      DB_NUMERIC Numeric = default(DB_NUMERIC);
      Numeric.__Initialize__();
      if (AccessorBlock.BlobFieldNum != -1)
        System.Diagnostics.Debug.Assert(false);
      int Status = Self.FIRowset.GetData(Info.Row, AccessorBlock.hAcc, Self.FFetchBlock);
      int Count = (AccessorBlock.FieldNums != null ? AccessorBlock.FieldNums.Length : 0);
      for (int i = 0; i < Count; i++)
      {
        int FieldNum = AccessorBlock.FieldNums[i];
        TFieldDesc Field = Self.Fields.get_Items(FieldNum);
        if (Devart.Sdac.Units.OLEDBAccessUni.IsNeedFetchBlock(Field, Self.ProviderPrimaryVer) && (Field.FieldDescKind == TFieldDescKind.fdkData))
        {
          uint FieldStatus = (uint)Marshal.ReadInt32(Self.FFetchBlock, Info.FetchBlockOffset);
          Self.SetStatus((ushort)FieldNum, Info.pRec, FieldStatus);
          System.IntPtr pData = (System.IntPtr)((int)Self.FFetchBlock + Info.FetchBlockOffset + 4);
          System.IntPtr pValue = (System.IntPtr)((int)Info.pRec + Field.Offset);
          int DataLength;
          switch (Field.DataType)
          {
            case 20:
            case 26:
            {
              if (Self.GetNull((ushort)(FieldNum + 1), Info.pRec))
                Marshal.WriteIntPtr(pValue, System.IntPtr.Zero);
              else
              {
                bool Trim;
                if (Field.Fixed)
                  Trim = Self.TrimFixedChar;
                else
                  Trim = Self.TrimVarChar;
                // Entry data starts with a 4-byte byte count; wide strings pass half of it as the
                // character count.
                DataLength = Marshal.ReadInt32(pData);
                pData = (System.IntPtr)((int)pData + 4);
                if (Field.DataType == 20)
                  Marshal.WriteIntPtr(pValue, Self.StringHeap.AllocStr(pData, Trim, DataLength));
                else
                  Marshal.WriteIntPtr(pValue, Self.StringHeap.AllocWideStr(pData, Trim, DataLength / 2));
              }
              break;
            }
            case 23:
            {
              if (Self.GetNull((ushort)(FieldNum + 1), Info.pRec))
                Marshal.WriteIntPtr(pValue, System.IntPtr.Zero);
              else
              {
                // The length sits right after the 8000-byte data area.
                ushort BufLength = (ushort)Marshal.ReadInt32(pData, 8000);
                // The buffer holds a 2-byte length followed by the data.
                System.IntPtr Buf = Self.StringHeap.NewBuf(BufLength + 2);
                Devart.Dac.Units.MemUtils.CopyBuffer(pData, (System.IntPtr)((int)Buf + 2), (uint)BufLength);
                Marshal.WriteIntPtr(pValue, Buf);
                Marshal.WriteInt16(Buf, (short)BufLength);
              }
              break;
            }
            case 14:
            case 30:
            case 100:
            {
              Devart.Dac.TBlob Blob = new Devart.Dac.TBlob((Field.SubDataType & 0x8000) != 0);
              // Blob length comes from the terminator: StrLenW counts characters, doubled to
              // bytes, and StrLen counts bytes.
              if (FieldStatus != 3)
              {
                if (Blob.IsUnicode)
                  DataLength = (int)Devart.Dac.Units.MemUtils.StrLenW(pData) << 1;
                else
                  DataLength = (int)Devart.Dac.Units.MemUtils.StrLen(pData);
                if (DataLength > 0)
                {
                  // Rollback is off while loading, so the fetched value is not recorded as a
                  // change; CreateBlobStream later posts only blobs that can roll back.
                  Blob.RollbackEnabled = false;
                  Blob.Write(0, (uint)DataLength, pData);
                  Blob.RollbackEnabled = true;
                }
              }
              Marshal.WriteInt32(pValue, (int)(System.IntPtr)(Blob).GCHandle);
              break;
            }
            case 19:
            {
              Devart.Dac.TVariantObject obj = new Devart.Dac.TVariantObject();
              obj.Value = Devart.Dac.Units.MemUtils.GetOleVariant(pData);
              // The variant in the fetch block is cleared after copying, so the block holds no
              // value into the next fetch.
              Devart.Dac.Units.MemUtils.OleVarClear(pData);
              Marshal.WriteInt32(pValue, (int)(System.IntPtr)(obj).GCHandle);
              break;
            }
            case 5:
            case 27:
            {
              if (!Self.GetNull((ushort)(FieldNum + 1), Info.pRec))
              {
                Numeric = (DB_NUMERIC)Marshal.PtrToStructure(pData, typeof(DB_NUMERIC));
                Numeric.ua();
                double dvalue = Devart.Sdac.Units.OLEDBAccessUni.DBNumericToDouble(Numeric);
                if (Field.DataType == 5)
                  Marshal.WriteInt64(pValue, System.BitConverter.DoubleToInt64Bits(dvalue));
                else
                {
                  dvalue = dvalue * 10000;
                  // Currency is stored as an integer scaled by 10000: 1.5 becomes 15000, with
                  // checked overflow.
                  Marshal.WriteInt64(pValue, checked((long)System.Math.Round(dvalue)));
                }
              }
              break;
            }
            default:
              System.Diagnostics.Debug.Assert(false);
              break;
          }
          Devart.Sdac.Units.OLEDBAccessUni.IncFetchBlockOffset(ref Info.FetchBlockOffset, Field.DataType);
          if (Info.FetchBlockOffset > Self.FFetchBlockSize)
            System.Diagnostics.Debug.Assert(false);
        }
      }
      // Status is checked only after all values are taken out, so per-field statuses are in the
      // record first.
      Self.Check(Status, new TAnalyzeMethod(Self.AnalyzeFieldsStatus), Info.pRec);
    }

    /// <summary>
    /// Fetches up to FFetchRows handles in the requested direction: static and keyset use GetRowsAt
    /// from the bookmark in FBookmarkValue, other types use GetNextRows from the current position.
    /// It records the direction and always clears FFetchFromBookmark.
    /// </summary>
    private static int GetRows(TOLEDBRecordSet Self, ref TFetchInfo Info, ref uint RowsObtained, System.IntPtr prghRows)
    {
      int Result;
      int RowsOffset = 0;
      int RowsCount;
      // FetchBack makes the count negative: 25 rows back becomes -25.
      if (Info.FetchBack)
        RowsCount = -Self.FFetchRows;
      else
        RowsCount = Self.FFetchRows;
      if ((Self.FCursorType == TMSCursorType.ctStatic) || (Self.FCursorType == TMSCursorType.ctKeyset))
      {
        // Without a bookmark fetch, reading starts one row past the current position in the fetch
        // direction.
        if (!Self.FFetchFromBookmark)
        {
          if (Info.FetchBack)
            RowsOffset = -1;
          else
            RowsOffset = 1;
        }
        if (Self.FIRowsetLocate == null)
          System.Diagnostics.Debug.Assert(false);
        System.IntPtr pBookmark = Marshal.AllocHGlobal(4);
        try {
          // Only FBookmarkSize bytes of the 4-byte buffer are passed: 1 during SetToBegin and
          // SetToEnd, 4 otherwise.
          Marshal.WriteInt32(pBookmark, Self.FBookmarkValue);
          Result = Self.FIRowsetLocate.GetRowsAt(0, 0, (uint)Self.FBookmarkSize, pBookmark, RowsOffset, RowsCount, out RowsObtained, ref prghRows);
        }
        finally {Marshal.FreeHGlobal(pBookmark);}
      }
      else
      {
        if ((Self.FCursorType == TMSCursorType.ctDynamic) || (Self.FCursorType == TMSCursorType.ctBaseTable))
        {
          // Dynamic cursors step one row back when the direction is unchanged after a bookmark
          // fetch or a failed fetch, so the edge row is read again.
          if (Self.FLastFetchOK)
          {
            if (Self.FFetchFromBookmark)
            {
              if (Self.FLastFetchBack == Info.FetchBack)
              {
                if (Info.FetchBack)
                  RowsOffset = 1;
                else
                  RowsOffset = -1;
              }
            }
            else if (Self.FLastFetchBack != Info.FetchBack)
            {
              if (Info.FetchBack)
                RowsOffset = -1;
              else
                RowsOffset = 1;
            }
          }
          else if (Self.FLastFetchBack == Info.FetchBack)
          {
            // After a failed fetch in the same direction the offset steps back by one: a forward
            // fetch after a failed forward fetch uses -1.
            if (Info.FetchBack)
              RowsOffset = 1;
            else
              RowsOffset = -1;
          }
        }
        Result = Self.FIRowset.GetNextRows(0, RowsOffset, RowsCount, out RowsObtained, ref prghRows);
      }
      Self.FLastFetchBack = Info.FetchBack;
      Self.FFetchFromBookmark = false;
      return Result;
    }

    /// <summary>
    /// Handles a fetch that returned no rows, by cursor type: a default result set releases
    /// everything, static refetches from the bookmark once, dynamic probes the other edge to set
    /// BOF and EOF, and base tables end or release.
    /// </summary>
    private static void ProcessNoRows(ref TFetchInfo Info, TOLEDBRecordSet Self)
    {
      switch (Self.FCursorType)
      {
        case TMSCursorType.ctDefaultResultSet:
        {
          // Running out of rows ends a default result set: ReleaseAllInterfaces frees the fetch
          // block and drops the rowset, and for a native rowset parameters are then requested.
          Self.ReleaseAllInterfaces(false);
          break;
        }
        case TMSCursorType.ctStatic:
        {
          if (Self.FFetchFromBookmark)
            System.Diagnostics.Debug.Assert(false, "Cannot fetch to bookmark with Static cursor type");
          // OldFetchFromBookmark prevents a second attempt when the failed fetch was already a
          // bookmark fetch.
          if (!Info.OldFetchFromBookmark)
            Self.FetchToBookmarkValue(false);
          break;
        }
        case TMSCursorType.ctKeyset:
        {
          // Keyset with updates cannot fetch to a bookmark.
          if (Self.FCursorUpdate && Self.FFetchFromBookmark)
            System.Diagnostics.Debug.Assert(false, "Cannot fetch to bookmark with KeySet cursor type");
          break;
        }
        case TMSCursorType.ctDynamic:
        {
          Self.CurrentItem = (Devart.Dac.PItemHeader)System.IntPtr.Zero;
          if (!Self.FProcessDynBofEof)
          {
            try {
              Self.FProcessDynBofEof = true;
              // At the edge of a dynamic cursor, the opposite edge is probed so BOF and EOF come
              // out right even for an empty set.
              if (Info.FetchBack)
              {
                // Hitting the start while going back sets BOF; if the forward probe then also
                // finds nothing, the set is empty and EOF is set too.
                Self.FBOF = true;
                Self.FLastFetchOK = true;
                if (!Self.FetchToBookmarkValue(true))
                  Self.FEOF = true;
              }
              else
              {
                Self.FEOF = true;
                Self.FLastFetchOK = true;
                if (!Self.FetchToBookmarkValue(false))
                  Self.FBOF = true;
              }
              // If the probe itself failed, direction state is reset as after a fresh open.
              if (!Self.FLastFetchOK)
              {
                Self.FLastFetchOK = true;
                Self.FLastFetchBack = false;
              }
            }
            finally {Self.FProcessDynBofEof = false;}
            if (Self.FBOF || Self.FEOF)
              Self.CurrentItem = (Devart.Dac.PItemHeader)System.IntPtr.Zero;
          }
          break;
        }
        case TMSCursorType.ctBaseTable:
        {
          if (Self.FUniDirectional)
          {
            Self.CurrentItem = (Devart.Dac.PItemHeader)System.IntPtr.Zero;
            Self.FEOF = true;
          }
          else
            Self.ReleaseAllInterfaces(false);
          break;
        }
      }
    }

    /// <summary>
    /// Prepares the first fetch: moves an executed cursor to fetching, queries rowset interfaces,
    /// allocates the fetch block, learns the record count for bookmark cursors, and resets bookmark
    /// and timestamp tracking.
    /// </summary>
    private static void InitFetch(TOLEDBRecordSet Self)
    {
      if ((int)Self.FCommand.GetCursorState() < (int)TCursorState.csExecuted)
        System.Diagnostics.Debug.Assert(false);
      if (Self.FCommand.GetCursorState() == TCursorState.csExecuted)
        Self.FCommand.SetCursorState(TCursorState.csFetching);
      Self.QueryRecordSetInterfaces();
      Self.AllocFetchBlock();
      if ((Self.FCursorType == TMSCursorType.ctStatic) || (Self.FCursorType == TMSCursorType.ctKeyset))
      {
        // Static and keyset cursors jump to the last row to learn the record count, then come
        // back.
        Self.SetToEnd();
        if ((System.IntPtr)Self.LastItem != System.IntPtr.Zero)
        {
          Self.FRecordCount = Self.FItems.Count;
          Self.SetToBegin();
        }
        // The next fetch then starts from a bookmark, which is set to 1 with the standard 4-byte
        // size just below.
        Self.FFetchFromBookmark = (Self.FCursorType == TMSCursorType.ctStatic) || (Self.FCursorType == TMSCursorType.ctKeyset);
      }
      Self.FBookmarkValue = 1;
      Self.FBookmarkSize = 4;
      for (int i = 0, _maxi_ = Self.Fields.Count - 1; i <= _maxi_; i++)
      {
        TOLEDBFieldDesc Field = Self.Fields.get_Items(i) as TOLEDBFieldDesc;
        // Timestamp maxima restart at 0, so ConvertRowData records only the highest value seen in
        // this result.
        if (Field.IsTimestamp && (Field.TableInfo != null))
          (Field.TableInfo as TOLEDBTableInfo).FMaxTimestamp = 0;
      }
    }
  }
}
