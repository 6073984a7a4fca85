/*
 * Supplies the Oracle-specific parts of the DAC data-set update machinery: an updater that runs
 * update statements and a generator that builds them. The updater fetches key sequence values,
 * makes parameters input-output so DML can return values, and uses the last command's ROWID as the
 * identity value. It forces ReturnParams on around some calls and always restores it afterwards.
 * The generator writes EMPTY_BLOB()/EMPTY_CLOB() placeholders for LOB columns and adds RETURNING
 * ... INTO clauses. When a sequence value must be selected before an INSERT, it wraps the INSERT
 * in a PL/SQL block. Both objects read sequence mode, key sequence and identity field from the
 * TCustomOraDataSetService that owns them.
 */
using System;
using System.ComponentModel;
using System.Text;
using Borland.Delphi;
using Borland.Vcl;
using Devart.Dac;
using Devart.Dac.Units;

namespace Devart.Odac
{
  public partial class TCustomOraDataSetUpdater : TDADataSetUpdater
  {
    /// <summary>
    /// Owner cast with `as`, so it is null when the constructor gets a service of some other type.
    /// </summary>
    protected internal TCustomOraDataSetService FDataSetService;

    /// <summary>
    /// Tests one bit of the mask: with StatementType at ordinal 3 and a mask of 10 (binary 1010), 1
    /// &lt;&lt; 3 = 8 and 8 &amp; 10 = 8, so the result is true.
    /// </summary>
    private static bool HasStatementType(TStatementTypes StatementTypes, TStatementType StatementType)
    {
      return ((int)StatementTypes & (1 << (int)StatementType)) != 0;
    }

    /// <summary>
    /// Runs an anonymous PL/SQL block that selects the key sequence's next value into a parameter
    /// named after the first key field. ReturnParams is forced on for that call and restored in
    /// finally, even if the statement fails. A null or empty key-field array skips the whole step.
    /// </summary>
    protected internal void GetSequenceNextVal()
    {
      bool vReturnParams;
      TCRFieldDesc[] vKeyFieldDescs;

      FDataSetService.GetKeyFieldDescs(out vKeyFieldDescs, false);
      if ((vKeyFieldDescs != null ? vKeyFieldDescs.Length : 0) > 0)
      {
        vReturnParams = FDataSet.Options.ReturnParams;
        FDataSet.Options.ReturnParams = true;
        try
        {
          // With sequence SEQ and key field ID, the text is "begin", "  SELECT SEQ.NEXTVAL INTO
          // :ID FROM Dual;", "end;" on CR LF separated lines, and the type mask holds only
          // stCustom.
          PerformSQL("begin" + "\x0D\x0A" +
            "  SELECT " + FDataSetService.FKeySequence + ".NEXTVAL INTO :" + vKeyFieldDescs[0].Name + " FROM Dual;" + "\x0D\x0A" +
            "end;",
            (TStatementTypes)(1 << (int)TStatementType.stCustom));
        }
        finally
        {
          FDataSet.Options.ReturnParams = vReturnParams;
        }
      }
    }

    /// <summary>
    /// Takes the ROWID reported by the update query's OCI command as the identity value. An empty
    /// or null ROWID returns false and leaves Value unchanged.
    /// </summary>
    protected internal override bool GetIdentityFieldValue(ref object Value)
    {
      bool _Result;
      TOCICommand vICommand;
      string vRowId;

      vICommand = TDBAccessUtils.GetICommand(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, FUpdateQuery as TCustomDADataSet) as TOCICommand;
      if (vICommand == null)
      {
        Borland.Delphi.Units.System.__na9e2653a6652c9751c5e0669("Assertion failure", "D:\\Projects\\Delphi\\Dac\\Oracle\\Source\\OraServices.pas", 615);
      }
      vRowId = vICommand.GetRowId();
      _Result = !string.IsNullOrEmpty(vRowId);
      if (_Result)
      {
        Value = vRowId;
      }
      return _Result;
    }

    /// <summary>
    /// A preconnect is requested only in insert sequence mode, where PrepareAppend runs a sequence
    /// query as soon as a record is appended.
    /// </summary>
    protected internal override bool IsNeedInsertPreconnect()
    {
      bool _Result;

      _Result = FDataSetService.FSequenceMode == _TSequenceMode._smInsert;
      return _Result;
    }

    /// <summary>
    /// Wraps batched statements in one anonymous block, e.g. "X;" becomes the three CR LF separated
    /// lines BEGIN, X; and END;.
    /// </summary>
    protected internal override string PrepareBatch(string SQL)
    {
      string _Result;

      _Result = "BEGIN" + "\x0D\x0A" +
        SQL + "\x0D\x0A" +
        "END;";
      return _Result;
    }

    /// <summary>
    /// After the base check has run, sets command property 1014 on the update query's command to
    /// true.
    /// </summary>
    protected internal override void CheckUpdateQuery(TStatementType StatementType)
    {
      base.CheckUpdateQuery(StatementType);
      TDBAccessUtils.GetICommand(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, (TCustomDADataSet)FUpdateQuery).SetProp(1014, true);
    }

    /// <summary>
    /// Copies properties 1010, 50, 1019 and 1026 from the data set's command to the update query's
    /// command. CheckIRecordSet is called before the source command is fetched.
    /// </summary>
    protected internal override void SetUpdateQueryOptions(TStatementType StatementType)
    {
      base.CheckIRecordSet();
      TCRCommand vSourceCommand;
      TCRCommand vDestCommand;

      vSourceCommand = base.GetICommand();
      vDestCommand = TDBAccessUtils.GetICommand(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, (TCustomDADataSet)FUpdateQuery);
      CopyCommandProp(vSourceCommand, vDestCommand, 1010);
      CopyCommandProp(vSourceCommand, vDestCommand, 50);
      CopyCommandProp(vSourceCommand, vDestCommand, 1019);
      CopyCommandProp(vSourceCommand, vDestCommand, 1026);
    }

    /// <summary>
    /// Reads one property by id from the source command and writes that same value to the
    /// destination command.
    /// </summary>
    private static void CopyCommandProp(TCRCommand SourceCommand, TCRCommand DestCommand, int Prop)
    {
      object vValue = null;

      SourceCommand.GetProp(Prop, ref vValue);
      DestCommand.SetProp(Prop, vValue);
    }

    /// <summary>
    /// When returned parameters are needed or the mask contains stRefresh, every update-query
    /// parameter except Oracle BLOB and CLOB ones becomes input-output. For a refresh during an
    /// edit or cached-update processing, OLD_ROWID is then filled from the identity field before
    /// the base execution.
    /// </summary>
    protected internal override void UpdateExecute(TStatementTypes StatementTypes)
    {
      int i;
      TParam vParam;
      TField vField;
      TFieldType vDataType;
      if (NeedReturnParams() || HasStatementType(StatementTypes, TStatementType.stRefresh))
      {
        for (i = 0; i <= TDBAccessUtils.GetParams(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, FUpdateQuery).Count - 1; i++)
        {
          vDataType = TDBAccessUtils.GetParams(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, FUpdateQuery)[i].DataType;
          // Parameters typed ftOraBlob or ftOraClob keep their existing direction.
          if (vDataType != TFieldType.ftOraBlob && vDataType != TFieldType.ftOraClob)
          {
            TDBAccessUtils.GetParams(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, FUpdateQuery)[i].ParamType = TParamType.ptInputOutput;
          }
        }
      }
      if (HasStatementType(StatementTypes, TStatementType.stRefresh))
      {
        // On an insert outside cache processing, OLD_ROWID is left as the generator bound it.
        if (FDataSet.State == TDataSetState.dsEdit ||
          FDataSetService.IsInCacheProcessing())
        {
          if (FDataSetService.IdentityField != null)
          {
            // The parameter or the field may be absent; both lookups are checked before copying
            // the value.
            vParam = TDBAccessUtils.GetParams(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, FUpdateQuery).FindParam("OLD_ROWID");
            vField = FDataSet.GetField(FDataSetService.IdentityField);
            if (vParam != null &&
              vField != null)
            {
              vParam.Value = vField.Value;
            }
          }
        }
      }
      base.UpdateExecute(StatementTypes);
    }

    /// <summary>
    /// In insert sequence mode the key value is fetched when the record is appended. Post mode does
    /// it later in PerformAppend or inside the generated INSERT.
    /// </summary>
    protected internal override void PrepareAppend()
    {
      if (FDataSetService.KeyGeneratorField != null &&
        FDataSetService.FSequenceMode == _TSequenceMode._smInsert)
      {
        GetSequenceNextVal();
      }
    }

    /// <summary>
    /// With a key generator and custom insert SQL on the data set or update object, post mode runs
    /// a separate NEXTVAL query first, while insert mode only forces ReturnParams on. Generated
    /// inserts always get ReturnParams forced on so their RETURNING values come back. The caller's
    /// ReturnParams setting is restored in finally.
    /// </summary>
    protected internal override bool PerformAppend()
    {
      bool _Result;
      bool vReturnParams;

      vReturnParams = FDataSet.Options.ReturnParams;
      if (FDataSetService.KeyGeneratorField != null)
      {
        if (FDataSet.SQLInsert.Count > 0 ||
          (GetUpdateObject() != null &&
          GetUpdateObject().InsertSQL.Count > 0))
        {
          if (FDataSetService.FSequenceMode == _TSequenceMode._smPost)
          {
            GetSequenceNextVal();
          }
          else
          {
            FDataSet.Options.ReturnParams = true;
          }
        }
        else
        {
          FDataSet.Options.ReturnParams = true;
        }
      }
      try
      {
        _Result = base.PerformAppend();
      }
      finally
      {
        FDataSet.Options.ReturnParams = vReturnParams;
      }
      return _Result;
    }

    /// <summary>
    /// The hard cast throws if FUpdateQuery is set to an object that is not a Component.
    /// </summary>
    protected internal Component UpdateQuery { get {
      return (Component)FUpdateQuery;
    } }

    public TCustomOraDataSetUpdater(TDataSetService AOwner) : base(AOwner)
    {
      FDataSetService = AOwner as TCustomOraDataSetService;
    }

    /// <summary>
    /// After a successful update, a ROWID starting with '*' makes the base class store the identity
    /// field value. A successful insert with an identity field can also run a no-row query that
    /// replaces the update query's SQL text. That happens only when the OCI version is at least
    /// 8150 and below 9000, the ROWID is empty, and the server version is above 8000 and below
    /// 8100.
    /// </summary>
    public override bool PerformSQL(string SQL, TStatementTypes StatementTypes)
    {
      bool _Result;
      TOCIConnection vOCIConnection;
      TOCICommand vOCICommand;

      _Result = base.PerformSQL(SQL, StatementTypes);
      if (_Result &&
        HasStatementType(StatementTypes, TStatementType.stUpdate))
      {
        string vRowId = (TDBAccessUtils.GetICommand(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, FUpdateQuery as TCustomDADataSet) as TOCICommand).GetRowId();
        if (!string.IsNullOrEmpty(vRowId) && vRowId[0] == '*')
        {
          base.SetIdentityFieldValue();
        }
      }
      if (_Result &&
        (Units.OraCallUni.OCIVersion >= 8150 && Units.OraCallUni.OCIVersion < 9000) &&
        HasStatementType(StatementTypes, TStatementType.stInsert) &&
        FDataSetService.IdentityField != null)
      {
        vOCICommand = TDBAccessUtils.GetICommand(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, FUpdateQuery as TCustomDADataSet) as TOCICommand;
        vOCIConnection = TDBAccessUtils.GetIConnection(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, UsedConnection()) as TOCIConnection;
        if (string.IsNullOrEmpty(vOCICommand.GetRowId()) &&
          vOCIConnection.GetOracleVersion() > 8000 &&
          vOCIConnection.GetOracleVersion() < 8100)
        {
          (FUpdateQuery as TCustomDADataSet).SQL.Text = "select 1 from dual where 1=0";
          (FUpdateQuery as TCustomDADataSet).Execute();
          (FUpdateQuery as TCustomDADataSet).Close();
        }
      }
      return _Result;
    }

    /// <summary>
    /// The expression is trimmed and upper-cased first, so " empty_clob() " matches. EMPTY_BLOB()
    /// and EMPTY_CLOB() yield an empty string with result true. Any other expression goes to the
    /// base in its normalized form.
    /// </summary>
    public override bool GetDefaultExpressionValue(string DefExpr, ref object Value)
    {
      bool _Result;

      _Result = true;
      DefExpr = MemUtils._UpperCase(Borland.Vcl.Units.SysUtils.Trim(DefExpr));
      if (string.CompareOrdinal(DefExpr, "EMPTY_BLOB()") == 0 ||
        string.CompareOrdinal(DefExpr, "EMPTY_CLOB()") == 0)
      {
        Value = "";
      }
      else
      {
        _Result = base.GetDefaultExpressionValue(DefExpr, ref Value);
      }
      return _Result;
    }
  }

  public partial class TCustomOraSQLGenerator : TDASQLGenerator
  {
    /// <summary>
    /// Internal data type codes compared with TCRFieldDesc.DataType; within this class they only
    /// classify fields as raw bytes, LOB or object.
    /// </summary>
    private const ushort dtBytes = 13;
    private const ushort dtVarBytes = 14;
    private const ushort dtOraObject = 18;
    private const ushort dtExtVarBytes = 30;
    private const ushort dtBlob = 102;
    private const ushort dtMemo = 103;
    private const ushort dtWideMemo = 123;

    protected internal TCustomOraDataSetService FDataSetService;
    /// <summary>
    /// FSeqReturning and FSeqFieldDesc hold state for a single GenerateInsertSQL call. They are set
    /// before the base insert generation, read by AddFieldToInsertSQL and FieldIsNull during it,
    /// and cleared in its finally block.
    /// </summary>
    protected internal bool FSeqReturning;
    protected internal TCRFieldDesc FSeqFieldDesc;
    protected internal StringBuilder FReturnSB;
    protected internal StringBuilder FIntoSB;

    private static bool IsBytesType(ushort DataType)
    {
      return DataType == dtBytes || DataType == dtVarBytes || DataType == dtExtVarBytes;
    }

    private static bool IsLobType(ushort DataType)
    {
      return DataType == dtBlob || DataType == dtMemo || DataType == dtWideMemo;
    }

    /// <summary>
    /// Both raw-byte and LOB codes count as blob data for the base generator.
    /// </summary>
    protected internal override bool IsBlobDataType(ushort DataType)
    {
      bool _Result;

      _Result = IsBytesType(DataType) || IsLobType(DataType);
      return _Result;
    }

    protected internal override bool IsObjectDataType(ushort DataType)
    {
      bool _Result;

      _Result = base.IsObjectDataType(DataType) ||
        DataType == dtOraObject;
      return _Result;
    }

    /// <summary>
    /// The sequence key field is never null during insert generation, since NEXTVAL supplies its
    /// value. Outside that call FSeqFieldDesc is null, and no field matches it.
    /// </summary>
    protected internal override bool FieldIsNull(TCRFieldDesc FieldDesc, bool OldValue, TData Data, System.IntPtr OldRecBuf, System.IntPtr NewRecBuf)
    {
      bool _Result;

      if (object.Equals(FieldDesc, FSeqFieldDesc))
      {
        _Result = false;
      }
      else
      {
        _Result = base.FieldIsNull(FieldDesc, OldValue, Data, OldRecBuf, NewRecBuf);
      }
      return _Result;
    }

    /// <summary>
    /// Produces a quoted name with a leading underscore, e.g. ID gives "_ID" including the double
    /// quotes, with case kept.
    /// </summary>
    protected internal override string GenerateIndexName(string Name)
    {
      string _Result;

      _Result = "\"_" + Name + "\"";
      return _Result;
    }

    protected internal override int MaxIdentLength()
    {
      int _Result;

      _Result = 30;
      return _Result;
    }

    protected internal override bool IsSubstituteParamName()
    {
      bool _Result;

      _Result = false;
      return _Result;
    }

    /// <summary>
    /// Parameters for the identity field are always bound as the old value, whatever the caller
    /// passed in Old.
    /// </summary>
    protected internal override void AddParam(StringBuilder SB, TFieldDesc FieldDesc, TStatementType StatementType, TParamType ParamType, int Index = -1, bool Old = false)
    {
      if (object.Equals(FieldDesc, FDataSetService.IdentityField))
      {
        Old = true;
      }
      base.AddParam(SB, FieldDesc, StatementType, ParamType, Index, Old);
    }

    /// <summary>
    /// With temporary LOB update off, BLOB columns insert EMPTY_BLOB() and memo or wide-memo
    /// columns insert EMPTY_CLOB() instead of a parameter. GenerateInsertSQL then lists them in
    /// RETURNING ... INTO. A separator goes into both builders only when the column list is
    /// non-empty, which keeps names and values in step.
    /// </summary>
    protected internal override void AddFieldToInsertSQL(TCRFieldDesc FieldDesc, int Index = -1)
    {
      if (FieldDesc.DataType == dtBlob &&
        !FDataSetService.GetTemporaryLobUpdate())
      {
        if (FFldSB.Length > 0)
        {
          FFldSB.Append(", ");
          FFldParamSB.Append(", ");
        }
        FFldSB.Append(FieldDesc.ActualNameQuoted(SQLInfo, FDataSet.Options.QuoteNames));
        FFldParamSB.Append("EMPTY_BLOB()");
      }
      else if ((FieldDesc.DataType == dtMemo || FieldDesc.DataType == dtWideMemo) &&
        !FDataSetService.GetTemporaryLobUpdate())
      {
        if (FFldSB.Length > 0)
        {
          FFldSB.Append(", ");
          FFldParamSB.Append(", ");
        }
        FFldSB.Append(FieldDesc.ActualNameQuoted(SQLInfo, FDataSet.Options.QuoteNames));
        FFldParamSB.Append("EMPTY_CLOB()");
      }
      else
      {
        // In the RETURNING form of post sequence mode, the key column's value is the sequence
        // expression, e.g. sequence S gives "S.NEXTVAL".
        if (FSeqReturning &&
          object.Equals(FieldDesc, FSeqFieldDesc))
        {
          if (FFldSB.Length > 0)
          {
            FFldSB.Append(", ");
            FFldParamSB.Append(", ");
          }
          FFldSB.Append(FieldDesc.ActualNameQuoted(SQLInfo, FDataSet.Options.QuoteNames));
          FFldParamSB.Append(FDataSetService.FKeySequence + ".NEXTVAL");
        }
        else
        {
          base.AddFieldToInsertSQL(FieldDesc, Index);
        }
      }
    }

    /// <summary>
    /// With temporary LOB update off, a LOB column is set to NULL when only modified fields are
    /// written and its new value is null. Otherwise it gets EMPTY_BLOB() for dtBlob and
    /// EMPTY_CLOB() for memo types. All other cases use the base.
    /// </summary>
    protected internal override void AddFieldToUpdateSQL(TCRFieldDesc FieldDesc, bool ModifiedFieldsOnly, int Index = -1)
    {
      if (IsLobType(FieldDesc.DataType) &&
        !FDataSetService.GetTemporaryLobUpdate())
      {
        if (FFldSB.Length > 0)
        {
          FFldSB.Append(", ");
        }
        FFldSB.Append(FieldDesc.ActualNameQuoted(SQLInfo, FDataSet.Options.QuoteNames));
        FFldSB.Append('=');
        if (ModifiedFieldsOnly && FieldIsNull(FieldDesc, false))
        {
          FFldSB.Append("NULL");
        }
        else
        {
          if (FieldDesc.DataType == dtBlob)
            FFldSB.Append("EMPTY_BLOB()");
          else
            FFldSB.Append("EMPTY_CLOB()");
        }
      }
      else
      {
        base.AddFieldToUpdateSQL(FieldDesc, ModifiedFieldsOnly, Index);
      }
    }

    /// <summary>
    /// Builds the INSERT from header, field and footer builders. In post sequence mode
    /// FSeqReturning is true for the OCI80 call style against server version 8000 or higher. Then
    /// NEXTVAL goes into the VALUES list and the key is returned. Otherwise the INSERT is wrapped
    /// in a PL/SQL block that first selects NEXTVAL into an output parameter.
    /// </summary>
    protected internal override void GenerateInsertSQL(TKeyAndDataFields KeyAndDataFields, bool ModifiedFieldsOnly, int Index = -1)
    {
      bool vLoadWriteBlobs;
      int i;
      bool vLoadWriteSeq;
      TCustomDAConnection vConnection;
      TOCIConnection vOCIConnection;
      TCRFieldDesc vField;
      StringBuilder vFld1SB;
      StringBuilder vFld2SB;
      bool vReturning;

      vLoadWriteSeq = FDataSetService.KeyGeneratorField != null &&
        FDataSetService.FSequenceMode == _TSequenceMode._smPost;
      if (vLoadWriteSeq)
      {
        vConnection = FDataSetService.UsedConnection();
        vOCIConnection = TDBAccessUtils.GetIConnection(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, vConnection) as TOCIConnection;
        FSeqReturning = vOCIConnection.GetOCICallStyle() == TOCICallStyle.OCI80 &&
          vOCIConnection.GetOracleVersion() >= 8000;
        // Only the first key field receives the sequence value.
        FSeqFieldDesc = KeyAndDataFields.KeyFieldDescs[0];
        if (!FSeqReturning)
        {
          // Header example for sequence SEQ: "begin", "  SELECT SEQ.NEXTVAL INTO <param> FROM
          // Dual;", a blank line, then a two-space indent before the INSERT itself.
          FHeaderSB.Append("begin" + "\x0D\x0A" +
            "  SELECT ");
          FHeaderSB.Append(FDataSetService.FKeySequence);
          FHeaderSB.Append(".NEXTVAL INTO ");
          base.AddParam(FHeaderSB, FSeqFieldDesc, TStatementType.stInsert, TParamType.ptOutput, Index, false);
          FHeaderSB.Append(" FROM Dual;" + "\x0D\x0A" +
            "\x0D\x0A  ");
        }
      }
      vFld1SB = new StringBuilder(100);
      vFld2SB = new StringBuilder(100);
      try
      {
        vLoadWriteBlobs = false;
        // LOBs need returning only when they are written as empty placeholders, that is when
        // temporary LOB update is off.
        if (!FDataSetService.GetTemporaryLobUpdate())
        {
          for (i = 0; i <= ((KeyAndDataFields.DataFieldDescs != null ? KeyAndDataFields.DataFieldDescs.Length : 0) - 1); i++)
          {
            if (IsLobType(KeyAndDataFields.DataFieldDescs[i].DataType))
            {
              vLoadWriteBlobs = true;
            }
          }
        }
        base.GenerateInsertSQL(KeyAndDataFields, ModifiedFieldsOnly, Index);
        // If the modified-fields pass produced no columns, for example when nothing was modified,
        // Clear() is called and generation is retried with all fields.
        if (FFldSB.Length == 0)
        {
          Clear();
          base.GenerateInsertSQL(KeyAndDataFields, false, Index);
        }
        if (FDataSetService.IsDMLRefresh() ||
          vLoadWriteBlobs ||
          vLoadWriteSeq)
        {
          // A field is returned if DML refresh is on and it is not a raw-bytes type. Otherwise it
          // is returned if it is a placeholder-written LOB and either all fields are written or
          // its value is not null. Failing both, the sequence key is returned only in the
          // RETURNING form. Names go to vFld1SB and output parameters to vFld2SB in the same
          // order.
          for (i = 0; i <= ((KeyAndDataFields.DataFieldDescs != null ? KeyAndDataFields.DataFieldDescs.Length : 0) - 1); i++)
          {
            vField = KeyAndDataFields.DataFieldDescs[i];
            vReturning = false;
            if (FDataSetService.IsDMLRefresh() &&
              !IsBytesType(vField.DataType))
            {
              vReturning = true;
            }
            else if (vLoadWriteBlobs &&
              IsLobType(vField.DataType) &&
              (!ModifiedFieldsOnly || !FieldIsNull(vField, false)))
            {
              vReturning = true;
            }
            else if (vLoadWriteSeq &&
              vField.Equals(FSeqFieldDesc))
            {
              vReturning = FSeqReturning;
            }
            if (vReturning)
            {
              if (vFld1SB.Length > 0)
              {
                vFld1SB.Append(", ");
                vFld2SB.Append(", ");
              }
              vFld1SB.Append(vField.ActualNameQuoted(SQLInfo, FDataSet.Options.QuoteNames));
              base.AddParam(vFld2SB, vField, TStatementType.stInsert, TParamType.ptOutput, Index, false);
            }
          }
        }
        // With columns A and B the footer becomes CR LF, "RETURNING", CR LF, "  A, B", then CR LF,
        // "INTO", CR LF and the two output parameters.
        if (vFld1SB.Length > 0)
        {
          FFooterSB.Append("\x0D\x0A" +
            "RETURNING\x0D\x0A  ");
          FFooterSB.Append(vFld1SB);
        }
        if (vFld2SB.Length > 0)
        {
          FFooterSB.Append("\x0D\x0A" +
            "INTO\x0D\x0A  ");
          FFooterSB.Append(vFld2SB);
        }
        // Closes the PL/SQL block opened in the header; the ';' ends the INSERT inside it.
        if (vLoadWriteSeq &&
          !FSeqReturning)
        {
          FFooterSB.Append(";\x0D\x0A" +
            "end;");
        }
      }
      finally
      {
        // Clearing the sequence state here stops later generations from treating the key field
        // specially, even if generation threw.
        FSeqFieldDesc = null;
        FSeqReturning = false;
        TObjectHelper.Free(vFld1SB);
        TObjectHelper.Free(vFld2SB);
      }
    }

    /// <summary>
    /// RETURNING ... INTO is added only when the base produced a SET list. DML refresh returns
    /// every field that is neither raw bytes nor LOB. LOB placeholders are returned when all fields
    /// are written or the LOB was modified. Updates involve no sequence handling.
    /// </summary>
    protected internal override void GenerateUpdateSQL(TKeyAndDataFields KeyAndDataFields, bool ModifiedFieldsOnly, int Index = -1)
    {
      bool vLoadWriteBlobs;
      int i;
      TCRFieldDesc vField;
      StringBuilder vFld1SB;
      StringBuilder vFld2SB;

      base.GenerateUpdateSQL(KeyAndDataFields, ModifiedFieldsOnly, Index);
      if (FFldSB.Length > 0)
      {
        vLoadWriteBlobs = false;
        if (!FDataSetService.GetTemporaryLobUpdate())
        {
          for (i = 0; i <= ((KeyAndDataFields.DataFieldDescs != null ? KeyAndDataFields.DataFieldDescs.Length : 0) - 1); i++)
          {
            if (IsLobType(KeyAndDataFields.DataFieldDescs[i].DataType))
            {
              vLoadWriteBlobs = true;
            }
          }
        }
        vFld1SB = new StringBuilder(100);
        vFld2SB = new StringBuilder(100);
        try
        {
          if (FDataSetService.IsDMLRefresh() ||
            vLoadWriteBlobs)
          {
            for (i = 0; i <= ((KeyAndDataFields.DataFieldDescs != null ? KeyAndDataFields.DataFieldDescs.Length : 0) - 1); i++)
            {
              vField = KeyAndDataFields.DataFieldDescs[i];
              if ((FDataSetService.IsDMLRefresh() &&
                !IsBytesType(vField.DataType) && !IsLobType(vField.DataType)) ||
                (vLoadWriteBlobs &&
                IsLobType(vField.DataType) &&
                (!ModifiedFieldsOnly || FieldModified(vField))))
              {
                if (vFld1SB.Length > 0)
                {
                  vFld1SB.Append(", ");
                  vFld2SB.Append(", ");
                }
                vFld1SB.Append(vField.ActualNameQuoted(SQLInfo, FDataSet.Options.QuoteNames));
                base.AddParam(vFld2SB, vField, TStatementType.stUpdate, TParamType.ptOutput, Index, false);
              }
            }
          }
          if (vFld1SB.Length != 0)
          {
            FFooterSB.Append("\x0D\x0A" +
              "RETURNING\x0D\x0A  ");
            FFooterSB.Append(vFld1SB);
          }
          if (vFld2SB.Length > 0)
          {
            FFooterSB.Append("\x0D\x0A" +
              "INTO\x0D\x0A  ");
          }
          FFooterSB.Append(vFld2SB);
        }
        finally
        {
          TObjectHelper.Free(vFld1SB);
          TObjectHelper.Free(vFld2SB);
        }
      }
    }

    /// <summary>
    /// At design time, a full refresh or a read-only data set gives only a WHERE clause with the
    /// refresh conditions in the header. Every other case uses the base refresh.
    /// </summary>
    protected internal override void GenerateRefreshSQL(TKeyAndDataFields KeyAndDataFields, bool ModifiedFieldsOnly, int Index = -1)
    {
      if (FDesignMode)
      {
        if (FDataSetService.IsFullRefresh() ||
          FDataSet.ReadOnly)
        {
          GenerateConditions(FHeaderSB, TStatementType.stRefresh, ModifiedFieldsOnly, KeyAndDataFields, -1);
          // Inserting at position 0 puts WHERE ahead of the conditions GenerateConditions has
          // already written.
          FHeaderSB.Insert(0, "WHERE" + "\x0D\x0A  ");
        }
        else
        {
          base.GenerateRefreshSQL(KeyAndDataFields, ModifiedFieldsOnly);
        }
      }
      else
      {
        base.GenerateRefreshSQL(KeyAndDataFields, ModifiedFieldsOnly);
      }
    }

    /// <summary>
    /// Produces SELECT * FROM &lt;table&gt; WHERE &lt;key conditions&gt; FOR UPDATE NOWAIT. In
    /// Oracle, NOWAIT raises an error at once when another session holds the row lock, rather than
    /// waiting.
    /// </summary>
    protected internal override void GenerateLockSQL(TKeyAndDataFields KeyAndDataFields, int Index = -1)
    {
      FHeaderSB.Append("SELECT * FROM ");
      FHeaderSB.Append(SQLInfo.NormalizeName(FTableInfo.TableNameFull, FDataSet.Options.QuoteNames, false));
      FMiddleSB.Append("\x0D\x0A" +
        "WHERE" + "\x0D\x0A  ");
      GenerateConditions(FCondSB, TStatementType.stLock, false, KeyAndDataFields, Index);
      FFooterSB.Append("\x0D\x0A" +
        "FOR UPDATE NOWAIT");
    }

    public TCustomOraSQLGenerator(TDADataSetService Owner) : base(Owner)
    {
      FDataSetService = Owner as TCustomOraDataSetService;
    }

    /// <summary>
    /// In compatibility mode no statement is generated and an empty string is returned.
    /// </summary>
    public override string GenerateSQL(TStatementType StatementType, bool ModifiedFieldsOnly, TDAParams Params, int Index = -1)
    {
      string _Result;

      if (FDataSetService.CompatibilityMode())
      {
        _Result = "";
      }
      else
      {
        _Result = base.GenerateSQL(StatementType, ModifiedFieldsOnly, Params, Index);
      }
      return _Result;
    }

    /// <summary>
    /// Builds a whole-table SELECT under alias T. Key fields come from the data set. An editable
    /// data set with none set takes them from the database's key list and stores them back on the
    /// data set. With no key, or a key of ROWID, T.RowId is selected ahead of the other columns.
    /// </summary>
    public override string GenerateTableSQL(string TableName, string OrderFields)
    {
      string _Result;
      int i;
      StringBuilder vOrderFields;
      string vKeyFields;

      FDataSetService.CheckIRecordSet();
      _Result = SQLInfo.NormalizeName(TableName, FDataSet.Options.QuoteNames, false);
      vKeyFields = FDataSetService.GetKeyFields();
      if (string.IsNullOrEmpty(vKeyFields) &&
        !FDataSet.ReadOnly)
      {
        vKeyFields = FDataSetService.GetDBKeyList(TableName);
        TDBAccessUtils.SetKeyFields(TDBAccessUtils.__n3be3c5c1dc3c5f452da7413a.__nb235c1e93c71e7796b98d39c, FDataSet, vKeyFields);
      }
      if (string.IsNullOrEmpty(vKeyFields) ||
        string.CompareOrdinal(MemUtils._UpperCase(vKeyFields), "ROWID") == 0)
      {
        _Result = "SELECT T.RowId, T.*" + "\x0D\x0A" +
          "FROM " + _Result + " T" + "\x0D\x0A";
      }
      else
      {
        _Result = "SELECT T.*" + "\x0D\x0A" +
          "FROM " + _Result + " T" + "\x0D\x0A";
      }
      if (!string.IsNullOrEmpty(OrderFields))
      {
        vOrderFields = new StringBuilder(OrderFields);
        // StringBuilder is 0-based, hence i - 1 in the 1-based loop. Each ';' becomes ',', e.g.
        // "A;B" gives ORDER BY A,B.
        for (i = 1; i <= vOrderFields.Length; i++)
        {
          if (vOrderFields[i - 1] == ';')
          {
            vOrderFields[i - 1] = ',';
          }
        }
        _Result = _Result +
          "ORDER BY " + vOrderFields.ToString() + "\x0D\x0A";
      }
      return _Result;
    }

    public override string GenerateSelectValues(string ValuesList)
    {
      string _Result;

      // E.g. "1, 2" gives "SELECT 1, 2 FROM Dual", using Oracle's one-row Dual table.
      _Result = "SELECT " + ValuesList + " FROM Dual";
      return _Result;
    }
  }
}
