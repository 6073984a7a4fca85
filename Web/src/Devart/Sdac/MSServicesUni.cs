/*
 * Specializes the generic dataset updater and SQL generator for SQL Server over OLE DB. The
 * updater refreshes a record in a way chosen by cursor type. It also reads back identity values
 * after an insert, tracks the highest timestamp seen and compares date values loosely when
 * locking. The generator extends the base INSERT, UPDATE, refresh and lock statements by appending
 * text to shared string builders (header, fields, middle, field parameters, footer and
 * conditions), which AssembleSB joins into one statement. Whenever the generator emits an
 * input-output parameter it sets the updater's FUseParamType flag, which UseParamType reports and
 * PerformSQL clears once the statement has run.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using Devart.Dac;
using Devart.Sdac.Units;

using Variant = System.Object;
using uint64 = System.UInt64;

namespace Devart.Sdac
{
  [TUnitName("Devart.Sdac.MSServicesUni")]
  public partial class TCustomMSDataSetUpdater : TDADataSetUpdater
  {
    /// <summary>
    /// Owning service, cast to the SQL Server type in the constructor; most decisions below (cursor
    /// type, identity field, DML refresh) read from it without a null check, so the owner must be a
    /// TCustomMSDataSetService.
    /// </summary>
    protected internal TCustomMSDataSetService FDataSetService;
    /// <summary>
    /// Set by the SQL generator whenever it emits an input-output parameter and reset in
    /// PerformSQL's finally block, so it only describes the statement currently being built and
    /// run.
    /// </summary>
    protected internal bool FUseParamType;
    
    protected internal new TOLEDBRecordSet GetIRecordSet()
    {
      return base.GetIRecordSet() as TOLEDBRecordSet;
    }
    
    protected internal override bool UseParamType()
    {
      return FUseParamType;
    }
    
    protected internal override bool NeedReturnParams()
    {
      // Return parameters are also needed under DML refresh, because the generated statements then
      // copy column values back through input-output parameters.
      return base.NeedReturnParams() || (FDataSetService.IsDMLRefresh());
    }
    
    protected internal new void SetRowsAffected(int Value)
    {
      base.SetRowsAffected(Value);
    }
    
    /// <summary>
    /// Returns true and fills Value only when no custom insert SQL exists, identity querying is on,
    /// an identity field is known, the cursor is a default result set or base table, and return
    /// parameters are not needed; otherwise Value is untouched and the result is false.
    /// </summary>
    protected internal override bool GetIdentityFieldValue(ref Variant Value)
    {
      bool Result;
      int FieldNo;
      bool GetFieldValue;
      Result = false;
      // The connection is held for the whole method and released in finally, even if reading the
      // value throws.
      BeginConnection();
      try
      {
        FieldNo = -1;
        TDAParams pars = TDBAccessUtils.GetParams(FUpdateQuery);
        // An update object with insert SQL, or a non-empty custom insert statement, means the
        // generated identity SQL is not in use, so the identity is not read here.
        if (GetUpdateObject() != null)
          GetFieldValue = GetUpdateObject().get_SQL(TUpdateKind.ukInsert).Count > 0;
        else
        {
          string sql = GetUpdateSQL(TStatementType.stInsert);
          GetFieldValue = (sql != null ? sql.Length : 0) > 0;
        }
        if (!GetFieldValue && FDataSetService.FQueryIdentity && FDataSetService.IdentityField != null)
        {
          TMSCursorType CursorType = FDataSetService.GetCursorType();
          if (CursorType == TMSCursorType.ctDefaultResultSet || CursorType == TMSCursorType.ctBaseTable)
          {
            // With provider major version 3 the value is read from column 0 of a separate query;
            // otherwise it is taken from the update query's last parameter.
            if (FDataSetService.GetIConnection().ProviderPrimaryVer == 3)
              FieldNo = 0;
            else
            {
              // Example: with three parameters FieldNo is 2; with none it would be -1, which the
              // assertion rejects.
              FieldNo = pars.Count - 1;
              if (FieldNo < 0)
                Borland.Delphi.Units.System._Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\SqlServer\\Source\\MSServices.pas", 726);
            }
          }
        }
        // When return parameters are needed the value already arrives through them, so this
        // explicit read is skipped.
        if ((FieldNo >= 0) && (!NeedReturnParams()))
        {
          if (FDataSetService.GetIConnection().ProviderPrimaryVer == 3)
          {
            // Replaces the update query's SQL text, so that query holds this SELECT afterwards.
            TDBAccessUtils.GetSQL(FUpdateQuery).Text = "SELECT @@IDENTITY";
            TDBAccessUtils.Open(FUpdateQuery);
            Value = (FUpdateQuery as TCustomDADataSet).Fields.get_Fields(FieldNo).Value;
          }
          else
            Value = pars.get_Items(FieldNo).Value;
          Result = true;
        }
      }
      finally
      {
        EndConnection();
      }
      return Result;
    }
    
    protected internal override void CheckUpdateQuery([In] TStatementType StatementType)
    {
      base.CheckUpdateQuery(StatementType);
    }
    
    protected internal override void SetUpdateQueryOptions([In] TStatementType StatementType)
    {
      TCRRecordSet CRRecordSet;
      // Only a DA dataset update query gets its numbered record-set properties set before it runs;
      // any other kind is left unchanged.
      if (Devart.Dac.Units.MemUtils.IsClass(FUpdateQuery, typeof(TCustomDADataSet)))
      {
        CRRecordSet = TDBAccessUtils.GetIRecordSet(FUpdateQuery as TCustomDADataSet);
        CRRecordSet.SetProp(22, true);
        CRRecordSet.SetProp(44, true);
        CRRecordSet.SetProp(1008, false);
        CRRecordSet.SetProp(1010, false);
      }
    }
    
    protected internal override bool SavepointAllowed()
    {
      // Savepoints are refused only for the prCompact provider.
      return !(FDataSetService.GetOLEDBProvider() == TOLEDBProvider.prCompact);
    }
    
    protected internal override bool IsRefreshQuickField(TFieldDesc FieldDesc)
    {
      // Only timestamp columns take part in quick refresh; the cast expects an OLE DB field
      // description.
      return (FieldDesc as TOLEDBFieldDesc).IsTimestamp;
    }
    
    /// <summary>
    /// Keeps the table's MaxTimestamp at the highest timestamp seen, which
    /// GenerateRefreshQuickCondition later uses to ask only for rows with a newer timestamp.
    /// </summary>
    protected internal override void SaveMaxRefreshQuickValue(TFieldDesc FieldDesc, [In] Variant Value)
    {
      TOLEDBFieldDesc D;
      long V, TimeStamp;
      byte[] val;
      D = GetIRecordSet().FindField(FieldDesc.Name) as TOLEDBFieldDesc;
      // Fields that are not timestamps or have no table info are ignored.
      if ((D != null) && (D.IsTimestamp) && (D.TableInfo != null))
      {
        val = VariantHelper.op_Implicit(Value);
        // The first eight bytes are reversed so that BitConverter, reading little-endian, sees
        // them as a big-endian number; e.g. bytes 00 00 00 00 00 00 07 D1 become the value 2001.
        Array.Reverse(val, 0, 8);
        V = BitConverter.ToInt64(val, 0);
        TimeStamp = (D.TableInfo as TOLEDBTableInfo).MaxTimestamp;
        // Compared as unsigned so that values with the top bit set rank above smaller values
        // instead of looking negative.
        if (((uint64)TimeStamp) < ((uint64)V))
          (D.TableInfo as TOLEDBTableInfo).MaxTimestamp = V;
      }
    }
    
    /// <summary>
    /// When refresh before edit is requested and the record set uses a server cursor type, the
    /// dataset is resynced before the update is prepared.
    /// </summary>
    protected internal override void PrepareUpdate()
    {
      Variant RecSet = null;
      TMSCursorType CursorType;
      base.PrepareUpdate();
      if ((FDataSet.RefreshOptions & (1 << ((int)TRefreshOption.roBeforeEdit))) != 0)
      {
        GetIRecordSet().GetProp(1009, ref RecSet);
        // The property is read as a byte and cast to the cursor type; the bound below 8 keeps the
        // shift inside the ServerCursorTypes bit mask. Example: cursor type 2 passes only if the
        // bit with value 4 is set.
        CursorType = ((TMSCursorType)(byte)VariantHelper.op_Implicit(RecSet));
        if (((int)CursorType < 8) && ((((int)OLEDBAccessUni.ServerCursorTypes) & (1 << ((int)CursorType))) != 0))
          FDataSet.Resync(new TResyncMode());
      }
    }
    
    /// <summary>
    /// Refreshes the current record according to cursor type and records the rows affected; only
    /// default result sets and non-unidirectional base tables use the base refresh, and an unlisted
    /// cursor type returns true without doing anything.
    /// </summary>
    protected internal override bool PerformRefreshRecord()
    {
      bool Result;
      IntPtr bm;
      Result = true;
      switch (FDataSetService.GetCursorType())
      {
        case TMSCursorType.ctDefaultResultSet:
          Result = base.PerformRefreshRecord();
          break;
        case TMSCursorType.ctStatic:
        case TMSCursorType.ctKeyset:
          // Static and keyset cursors re-read the row by positioning the record set on the
          // dataset's bookmark, which is freed even if positioning throws; one affected row is
          // then reported.
          bm = FDataSet.GetBookmark();
          try
          {
            GetIRecordSet().SetToBookmark((PRecBookmark)bm);
          }
          finally
          {
            FDataSet.FreeBookmark(ref bm);
          }
          SetRowsAffected(1);
          break;
        case TMSCursorType.ctDynamic:
          // Dynamic cursors fetch to the stored bookmark value, reporting 1 row on success and 0
          // on a miss.
          if (GetIRecordSet().FetchToBookmarkValue(false))
          {
            SetRowsAffected(1);
            break;
          }
          SetRowsAffected(0);
          break;
        case TMSCursorType.ctBaseTable:
          // Unidirectional base tables fetch to the bookmark the same way dynamic cursors do;
          // other base tables use the base refresh.
          if (FDataSet.UniDirectional)
          {
            if (GetIRecordSet().FetchToBookmarkValue(false))
              SetRowsAffected(1);
            else
              SetRowsAffected(0);
          }
          else
            Result = base.PerformRefreshRecord();
          break;
      }
      return Result;
    }
    
    /// <summary>
    /// Falls back to a looser comparison only when the base comparison fails and both values have
    /// variant type 7; they are then read as TDateTime.
    /// </summary>
    protected internal override bool LockCompare([In] Variant Value1, [In] Variant Value2)
    {
      bool Result;
      Result = base.LockCompare(Value1, Value2);
      
      TDateTime TS1, TS2;
      ushort H = 0, M = 0, S11 = 0, MS1 = 0, S21 = 0, MS2 = 0;
      if ((!Result) && (Variants.VarType(Value1) == 7) && (Variants.VarType(Value2) == 7))
      {
        TS1 = VariantHelper.op_Implicit(Value1);
        SysUtils.DecodeTime(TS1, ref H, ref M, ref S11, ref MS1);
        // Zeroes seconds and milliseconds while keeping hour and minute, so date, hour and minute
        // must match exactly.
        SysUtils.ReplaceTime(ref TS1, SysUtils.EncodeTime(H, M, 0, 0));
        TS2 = VariantHelper.op_Implicit(Value2);
        SysUtils.DecodeTime(TS2, ref H, ref M, ref S21, ref MS2);
        SysUtils.ReplaceTime(ref TS2, SysUtils.EncodeTime(H, M, 0, 0));
        // The leftover seconds must differ by under 1000 ms. Example: 10:15:20.400 and
        // 10:15:21.100 give 20400 and 21100, a gap of 700, so they match; 10:15:59.900 and
        // 10:16:00.100 differ in minute and do not.
        Result = (TS1 == TS2) && (System.Math.Abs(((S11 * 1000 + MS1) - (S21 * 1000 + MS2))) < 1000);
      }
      return Result;
    }
    
    public TCustomMSDataSetUpdater(TDataSetService AOwner) : base(AOwner)
    {
      FDataSetService = AOwner as TCustomMSDataSetService;
    }
    
    public override bool PerformSQL([In] string SQL, [In] TStatementTypes StatementTypes)
    {
      try
      {
        return base.PerformSQL(SQL, StatementTypes);
      }
      finally
      {
        // Clears the flag after every statement, even when it throws, so a flag set while
        // generating one statement does not carry into the next.
        FUseParamType = false;
      }
    }
  }
  
  [TUnitName("Devart.Sdac.MSServicesUni")]
  public partial class TCustomMSSQLGenerator : TDASQLGenerator
  {
    /// <summary>
    /// Taken from the service in the constructor; the generator sets its FUseParamType flag
    /// whenever it adds input-output parameters.
    /// </summary>
    internal TCustomMSDataSetUpdater FDataSetUpdater;
    internal TCustomMSDataSetService FDataSetService;
    
    protected internal override string AssembleSB([In] TStatementType StatementType)
    {
      string Result;
      // For DML-refresh inserts the pieces are joined with the conditions last, after the footer's
      // SELECT ... FROM ... WHERE, so that WHERE receives them; every other case uses the base
      // order.
      if (FDataSetService.IsDMLRefresh() && (StatementType == TStatementType.stInsert))
        Result = FHeaderSB.ToString() + FFldSB.ToString() + FMiddleSB.ToString() + 
                 FFldParamSB.ToString() + FFooterSB.ToString() + FCondSB.ToString();
      else
        Result = base.AssembleSB(StatementType);
      return Result;
    }
    
    /// <summary>
    /// Extends the base INSERT: handles inserts with no fields, then for default result set and
    /// base table cursors appends a footer that sets the identity parameter and, under DML refresh,
    /// selects inserted values back into input-output parameters.
    /// </summary>
    protected internal override void GenerateInsertSQL([In] TKeyAndDataFields KeyAndDataFields, [In] bool ModifiedFieldsOnly, int Index)
    {
      TCRFieldDesc FieldDesc;
      TField FBaseField;
      int I, FIndex, FieldCount;
      bool First;
      TMSCursorType localFCursorType;
      TCRFieldDesc FIdentityField;
      
      base.GenerateInsertSQL(KeyAndDataFields, ModifiedFieldsOnly, Index);
      // No fields to insert: with provider major version other than 3 the statement becomes INSERT
      // INTO table DEFAULT VALUES; with version 3 each writable data field is listed with the
      // DEFAULT keyword.
      if (FFldSB.Length == 0)
      {
        if (FDataSetService.GetIConnection().ProviderPrimaryVer != 3)
        {
          // Clear empties the builders so that only the DEFAULT VALUES statement remains.
          Clear();
          FHeaderSB.Append("INSERT INTO ");
          FHeaderSB.Append(base.SQLInfo.NormalizeName(FTableInfo.TableNameFull, FDataSet.Options.QuoteNames, false));
          FHeaderSB.Append(" DEFAULT VALUES");
        }
        else
        {
          FieldCount = KeyAndDataFields.DataFieldDescs != null ? KeyAndDataFields.DataFieldDescs.Length : 0;
          for (I = 0; I < FieldCount; I++)
          {
            FieldDesc = KeyAndDataFields.DataFieldDescs[I];
            FBaseField = FDataSet.GetField(FieldDesc);
            if (FBaseField == null)
              Borland.Delphi.Units.System._Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\SqlServer\\Source\\MSServices.pas", 301);
            if (!FBaseField.ReadOnly)
            {
              if (FFldSB.Length > 0)
              {
                FFldSB.Append(", ");
                FFldParamSB.Append(", ");
              }
              FFldSB.Append(FieldDesc.ActualNameQuoted(base.SQLInfo, FDataSet.Options.QuoteNames));
              FFldParamSB.Append("DEFAULT");
            }
          }
        }
      }
      localFCursorType = FDataSetService.GetCursorType();
      switch (localFCursorType)
      {
        case TMSCursorType.ctDefaultResultSet:
        case TMSCursorType.ctBaseTable:
          // Skipped when the DBMS major version is 3; above version 7 the identity comes from
          // SCOPE_IDENTITY(), otherwise from @@Identity.
          if ((FDataSetService.FQueryIdentity) && (FDataSetService.GetIConnection().DBMSPrimaryVer != 3))
          {
            FIdentityField = FDataSetService.IdentityField;
            if (FIdentityField != null)
            {
              FFooterSB.Append("\r\nSET ");
              FDataSetUpdater.FUseParamType = true;
              AddParam(FFooterSB, FIdentityField, TStatementType.stInsert, TParamType.ptInputOutput, -1, false);
              if (FDataSetService.GetIConnection().DBMSPrimaryVer > 7)
                FFooterSB.Append(" = SCOPE_IDENTITY()");
              else
                FFooterSB.Append(" = @@Identity");
            }
          }
          if (FDataSetService.IsDMLRefresh())
          {
            // First records whether any column has been added yet; writable non-blob fields become
            // parameter = column pairs after a single SELECT.
            First = true;
            FieldCount = KeyAndDataFields.DataFieldDescs != null ? KeyAndDataFields.DataFieldDescs.Length : 0;
            for (FIndex = 0; FIndex < FieldCount; FIndex++)
            {
              FieldDesc = KeyAndDataFields.DataFieldDescs[FIndex];
              FBaseField = FDataSet.GetField(FieldDesc);
              if (FBaseField == null)
                Borland.Delphi.Units.System._Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\SqlServer\\Source\\MSServices.pas", 340);
              if (!FBaseField.ReadOnly && !(IsBlobDataType(FieldDesc.DataType)))
              {
                if (First)
                  FFooterSB.Append("\r\nSELECT ");
                else
                  FFooterSB.Append(", ");
                First = false;
                FDataSetUpdater.FUseParamType = true;
                AddParam(FFooterSB, FieldDesc, TStatementType.stInsert, TParamType.ptInputOutput, -1, false);
                FFooterSB.Append(" = " + FieldDesc.ActualNameQuoted(base.SQLInfo, FDataSet.Options.QuoteNames));
              }
            }
            // FROM and WHERE are added only when at least one column was selected; the conditions
            // go into FCondSB, which AssembleSB places after the footer.
            if (!First)
            {
              FFooterSB.Append(" FROM " + base.SQLInfo.NormalizeName(FTableInfo.TableNameFull, FDataSet.Options.QuoteNames, false) + 
                               "\r\n" + "WHERE" + "\r\n" + "  ");
              GenerateConditions(FCondSB, TStatementType.stInsert, ModifiedFieldsOnly, KeyAndDataFields, -1);
            }
          }
          break;
      }
    }
    
    /// <summary>
    /// Only when the base UPDATE set at least one field and DML refresh is on does it append a
    /// SELECT that reads writable non-blob columns back into input-output parameters.
    /// </summary>
    protected internal override void GenerateUpdateSQL([In] TKeyAndDataFields KeyAndDataFields, [In] bool ModifiedFieldsOnly, int Index)
    {
      TCRFieldDesc FieldDesc;
      int I;
      TField FBaseField;
      TMSCursorType localFCursorType;
      bool Empty;
      StringBuilder StoreSB;
      
      base.GenerateUpdateSQL(KeyAndDataFields, ModifiedFieldsOnly, Index);
      localFCursorType = FDataSetService.GetCursorType();
      switch (localFCursorType)
      {
        case TMSCursorType.ctDefaultResultSet:
        case TMSCursorType.ctBaseTable:
          if ((FFldSB.Length > 0) && (FDataSetService.IsDMLRefresh()))
          {
            FFooterSB.Append("\r\n");
            FFooterSB.Append("SELECT ");
            Empty = true;
            for (I = 0; I < (KeyAndDataFields.DataFieldDescs != null ? KeyAndDataFields.DataFieldDescs.Length : 0); I++)
            {
              FieldDesc = KeyAndDataFields.DataFieldDescs[I];
              FBaseField = FDataSet.GetField(FieldDesc);
              if (!FBaseField.ReadOnly && !(IsBlobDataType(FieldDesc.DataType)))
              {
                if (!Empty)
                  FFooterSB.Append(", ");
                Empty = false;
                FDataSetUpdater.FUseParamType = true;
                AddParam(FFooterSB, FieldDesc, TStatementType.stUpdate, TParamType.ptInputOutput, -1, false);
                FFooterSB.Append(" = " + FieldDesc.ActualNameQuoted(base.SQLInfo, FDataSet.Options.QuoteNames));
              }
            }
            FFooterSB.Append(" FROM ");
            FFooterSB.Append(base.SQLInfo.NormalizeName(FTableInfo.TableNameFull, FDataSet.Options.QuoteNames, false));
            FFooterSB.Append("\r\n");
            FFooterSB.Append("WHERE");
            FFooterSB.Append("\r\n");
            FFooterSB.Append("  ");
            // The trailing WHERE's conditions are built in a fresh builder and copied into the
            // footer, while the UPDATE's own conditions in FCondSB are saved and restored
            // afterwards, even on an exception.
            StoreSB = FCondSB;
            try
            {
              FCondSB = new StringBuilder();
              try
              {
                GenerateConditions(FCondSB, TStatementType.stUpdate, ModifiedFieldsOnly, KeyAndDataFields, -1);
                FFooterSB.Append(FCondSB.ToString());
              }
              finally
              {
                TObjectHelper.Free(FCondSB);
              }
            }
            finally
            {
              FCondSB = StoreSB;
            }
          }
          break;
      }
    }
    
    /// <summary>
    /// Adds the service's timestamp column, when there is one, to the refresh SELECT list so that
    /// refreshes also return it.
    /// </summary>
    protected internal override void GenerateRefreshSQLSelectPart([In] TKeyAndDataFields KeyAndDataFields)
    {
      TOLEDBFieldDesc FTempTimeStamp;
      int Index;
      int DataCount, KeyCount;
      
      base.GenerateRefreshSQLSelectPart(KeyAndDataFields);
      if (FDataSetService.FTimestampField != null)
      {
        DataCount = KeyAndDataFields.DataFieldDescs != null ? KeyAndDataFields.DataFieldDescs.Length : 0;
        KeyCount = KeyAndDataFields.KeyFieldDescs != null ? KeyAndDataFields.KeyFieldDescs.Length : 0;
        // Index is the position of the last key or data column, and a comma is written only when
        // at least one column comes before the timestamp. Example: 2 data fields and 1 key field
        // give Index 2, so a comma is written.
        if ((DataCount + KeyCount) > 0)
          Index = DataCount + KeyCount - 1;
        else
          Index = KeyCount - 1;
        if (Index >= 0)
          FFldSB.Append(", ");
        FTempTimeStamp = FDataSetService.FTimestampField;
        FFldSB.Append(FTempTimeStamp.ActualNameQuoted(base.SQLInfo, FDataSet.Options.QuoteNames));
        // The alias is added only when the component-state flag with value 16 is clear; it is
        // built from the timestamp's position among the record set's fields.
        if ((TComponentHelper.get_ComponentState(FDataSet) & 16) == 0)
          FFldSB.Append(" AS " + GenerateIndexName(SysUtils.IntToStr(FDataSetService.GetIRecordSet().Fields.IndexOf(FTempTimeStamp))));
      }
    }
    
    /// <summary>
    /// Picks one of three statements: a full refresh from base tables when command property 45 is
    /// true and full refresh is on; the dataset's own SQL with conditions merged in when full
    /// refresh is on or a read-only dataset lacks unique records; otherwise the base refresh.
    /// </summary>
    protected internal override void GenerateRefreshSQL([In] TKeyAndDataFields KeyAndDataFields, [In] bool ModifiedFieldsOnly, int Index = -1)
    {
      Variant Command = null;
      
      GetIRecordSet().GetCommand().GetProp(45, ref Command);
      if (((bool)Command) && FDataSetService.IsFullRefresh())
        GenerateFullRefreshSQL(KeyAndDataFields, ModifiedFieldsOnly);
      else
      {
        if ((FDataSetService.IsFullRefresh()) || ((FDataSet.ReadOnly) && (!FDataSetService.IsUniqueRecords())))
        {
          GenerateConditions(FCondSB, TStatementType.stRefresh, ModifiedFieldsOnly, KeyAndDataFields, -1);
          // With no conditions the dataset's SQL is reused unchanged; otherwise they are merged
          // into it and FCondSB is emptied so the assembled statement does not repeat them.
          if (FCondSB.Length == 0)
            FHeaderSB.Append(FDataSet.SQL.Text);
          else
          {
            FHeaderSB.Append(Devart.Dac.Units.DBAccess._AddWhere(FDataSet.SQL.Text, FCondSB.ToString(), typeof(TMSParser), false));
            FCondSB.Length = 0;
          }
        }
        else
          base.GenerateRefreshSQL(KeyAndDataFields, ModifiedFieldsOnly);
      }
    }
    
    protected internal override void AddFieldToCondition(StringBuilder SB, TCRFieldDesc FieldDesc, [In] TStatementType StatementType, [In] bool ModifiedFieldsOnly, int Index)
    {
      bool FFieldIsIdentity;
      if (FieldDesc == null)
        Borland.Delphi.Units.System._Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\SqlServer\\Source\\MSServices.pas", 539);
      if (ModifiedFieldsOnly)
      {
        FFieldIsIdentity = object.Equals(FieldDesc, FDataSetService.IdentityField);
        if ((StatementType == TStatementType.stInsert) && (FFieldIsIdentity))
        {
          FCondSB.Append(FieldDesc.ActualNameQuoted(base.SQLInfo, FDataSet.Options.QuoteNames));
          FCondSB.Append(" = ");
          if (FDataSetService.GetIConnection().DBMSPrimaryVer > 7)
            FCondSB.Append("SCOPE_IDENTITY()");
          else
            FCondSB.Append("@@Identity");
        }
        else
          base.AddFieldToCondition(SB,FieldDesc,StatementType,ModifiedFieldsOnly,Index);
      }
      else
        base.AddFieldToCondition(SB,FieldDesc,StatementType,ModifiedFieldsOnly,Index);
    }
    
    /// <summary>
    /// Builds a SELECT * with table hints chosen by lock type and lock object; row locks take their
    /// WHERE from the key conditions, while table locks use 1 = 0, which matches no rows.
    /// </summary>
    protected internal override void GenerateLockSQL([In] TKeyAndDataFields KeyAndDataFields, int Index)
    {
      _TMSLockObject localFLockObject;
      _TMSLockType localFLockType;
      
      FHeaderSB.Append("SELECT * FROM " + TableName() + "\r\n");
      // Lock types other than update and exclusive add no hint, only the WHERE that follows.
      localFLockType = FDataSetService.FLockType;
      switch (localFLockType)
      {
        case _TMSLockType._ltUpdate:
          localFLockObject = FDataSetService.FLockObject;
          switch (localFLockObject)
          {
            case _TMSLockObject._loRow:
              FMiddleSB.Append("WITH (UPDLOCK, ROWLOCK, HOLDLOCK)");
              break;
            case _TMSLockObject._loTable:
              FMiddleSB.Append("WITH (UPDLOCK, TABLOCK, HOLDLOCK)");
              break;
          }
          break;
        case _TMSLockType._ltExclusive:
          localFLockObject = FDataSetService.FLockObject;
          switch (localFLockObject)
          {
            case _TMSLockObject._loRow:
              FMiddleSB.Append("WITH (ROWLOCK, XLOCK)");
              break;
            case _TMSLockObject._loTable:
              FMiddleSB.Append("WITH (TABLOCKX, HOLDLOCK)");
              break;
          }
          break;
      }
      FMiddleSB.Append("\r\n");
      FMiddleSB.Append("WHERE");
      FMiddleSB.Append("\r\n");
      FMiddleSB.Append("  ");
      localFLockObject = FDataSetService.FLockObject;
      switch (localFLockObject)
      {
        case _TMSLockObject._loRow:
          GenerateConditions(FCondSB, TStatementType.stLock, false, KeyAndDataFields, Index);
          break;
        case _TMSLockObject._loTable:
          FCondSB.Append("1 = 0");
          break;
      }
    }
    
    /// <summary>
    /// Both fields come from the owner, so the service must already hold its updater when the
    /// generator is built.
    /// </summary>
    public TCustomMSSQLGenerator(TDADataSetService Owner) : base(Owner)
    {
      FDataSetService = Owner as TCustomMSDataSetService;
      FDataSetUpdater = FDataSetService.FUpdater;
    }
    
    /// <summary>
    /// Selects every fkData field qualified by its base table name and lists each distinct table
    /// once in FROM; other field kinds are skipped.
    /// </summary>
    private void GenerateFullRefreshSQL(TKeyAndDataFields KeyAndDataFields, bool ModifiedFieldsOnly)
    {
      int I;
      TOLEDBFieldDesc D;
      TField Field;
      TStringList TablesList = new TStringList();
      try
      {
        FHeaderSB.Append("SELECT ");
        for (I = 0; I <= (FDataSet.Fields.Count - 1); I++)
        {
          Field = FDataSet.Fields.get_Fields(I);
          if (Field.FieldKind == TFieldKind.fkData)
          {
            D = FDataSet.GetFieldDesc(Field) as TOLEDBFieldDesc;
            string temp = OLEDBAccessUni.GenerateTableName(D.BaseCatalogName, D.BaseSchemaName, D.BaseTableName, FDataSetService.GetDatabase());
            if (TablesList.IndexOf(temp) == -1)
              TablesList.Add(temp);
            FHeaderSB.Append(temp + "." + D.Name);
            if ((TComponentHelper.get_ComponentState(FDataSet) & 16) == 0)
              FHeaderSB.Append(" AS _" + SysUtils.IntToStr(FDataSetService.GetIRecordSet().Fields.IndexOf(D)));
            FHeaderSB.Append(", ");
          }
        }
        // Trims the trailing comma and space left by the loop; the same trim follows the table
        // list.
        FHeaderSB.Length = FHeaderSB.Length - 2;
        FHeaderSB.Append(" FROM ");
        for (I = 0; I <= (TablesList.Count - 1); I++)
          FHeaderSB.Append(FDataSetService.QuoteName(TablesList.get_Strings(I)) + ", ");
        FHeaderSB.Length = FHeaderSB.Length - 2;
        GenerateConditions(FCondSB, TStatementType.stRefresh, ModifiedFieldsOnly, KeyAndDataFields, -1);
        // Only the WHERE keyword goes into FMiddleSB; the conditions stay in FCondSB for assembly.
        if (FCondSB.Length > 0)
          FMiddleSB.Append(" WHERE ");
      }
      finally
      {
        // The table list is freed even if building the statement throws.
        TablesList.Free();
      }
    }
    
    /// <summary>
    /// Raises a database error when there is no timestamp field; otherwise adds a condition for
    /// rows whose timestamp exceeds the stored maximum, written as 16 hex digits. Example:
    /// MaxTimestamp 2001 gives &gt; 0x00000000000007D1.
    /// </summary>
    private void GenerateRefreshQuickCondition()
    {
      TOLEDBFieldDesc FTimeStamp;
      
      FTimeStamp = FDataSetService.FTimestampField;
      if (FTimeStamp == null)
        Db.DatabaseError("Timestamp field required", null);
      long MaxTimeStamp = (FTimeStamp.TableInfo as TOLEDBTableInfo).MaxTimestamp;
      FCondSB.Append(GetActualFieldName(FTimeStamp, true) + " > " + "0x" + SysUtils.IntToHex(MaxTimeStamp, 16));
    }
  }
}
