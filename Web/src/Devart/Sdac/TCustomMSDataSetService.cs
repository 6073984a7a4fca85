/*
 * Specializes the generic data-set service for an OLE DB-backed dataset. It reads connection and
 * recordset properties by numeric id and adjusts fields after a cursor opens: float precision,
 * origins, numeric ranges and server default values. It picks the identity and timestamp columns
 * of the table being updated, and builds the key and data field lists used for updates. For record
 * counts it rewrites the dataset's final SQL into a COUNT(*) statement and runs it through the
 * updater's update query. It also steps to the next result set, writes extra XML attributes, and
 * keeps four option values set through SetProp.
 */
using Borland.Delphi;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Vcl;
using Borland.Delphi.Units;
using System.Xml;
using Borland.Vcl.Units;
using Devart.Dac;
using Devart.Sdac.Units;
using System.Data.Common;

namespace Devart.Sdac
{
  [TUnitNameAttribute("Devart.Sdac.MSServicesUni")]
  public partial class TCustomMSDataSetService : TDADataSetService 
  {
    /// <summary>
    /// Property ids handled by SetProp and GetProp here; any other id is passed to the base
    /// service.
    /// </summary>
    private const int prQueryIdentity = 101;
    private const int prCheckRowVersion = 102;
    private const int prLockType = 103;
    private const int prLockObject = 104;

    /// <summary>
    /// Carries the key-or-data choice from FillFieldDescs into the static AppendFieldDesc.
    /// </summary>
    private struct TFillFieldDescsParams
    {
      public bool FillKeyFieldDescs;
    }

    /// <summary>
    /// Typed view of the updater, kept in step by SetDataSetUpdater; it is null if the assigned
    /// updater is of another class.
    /// </summary>
    protected internal TCustomMSDataSetUpdater FUpdater;
    protected internal bool FQueryIdentity;
    protected internal bool FCheckRowVersion;
    protected internal _TMSLockType FLockType;
    protected internal _TMSLockObject FLockObject;
    /// <summary>
    /// Filled as a side effect of DetectIdentityField and exposed through TimestampField.
    /// </summary>
    protected internal TOLEDBFieldDesc FTimestampField;

    protected internal override void CreateDataSetUpdater()
    {
      SetDataSetUpdater(new TCustomMSDataSetUpdater(this));
    }

    protected internal override void SetDataSetUpdater(TDataSetUpdater Value)
    {
      base.SetDataSetUpdater(Value);
      // The base call runs first, so both references point at the same updater object.
      FUpdater = Value as TCustomMSDataSetUpdater;
    }

    protected internal override void CreateSQLGenerator()
    {
      SetSQLGenerator(new TCustomMSSQLGenerator(this));
    }

    protected internal TOLEDBConnection GetIConnection()
    {
      TOLEDBConnection Result;
      
      // Opens the used connection's internal connection before returning it; any class other than
      // TOLEDBConnection raises EAssertionFailed instead of returning null.
      Result = TDBAccessUtils.IConnection(TDBAccessUtils.OpenIConnection(base.UsedConnection())) as TOLEDBConnection;
      if (Result == null)
        throw new EAssertionFailed("Assertion failure");

      return Result;
    }

    protected internal TOLEDBProvider GetOLEDBProvider()
    {
      TOLEDBProvider Result;
      object p = null;
      
      // The property value is cast straight to TOLEDBProvider, so it must hold a value of that
      // enum.
      GetIConnection().GetProp(1028, ref p);
      Result = (TOLEDBProvider)p;
    
      return Result;
    }

    protected internal string GetDatabase()
    {
      string Result;
      object p = null;
      
      GetIConnection().GetProp(38, ref p);
      Result = Convert.ToString(p);
    
      return Result;
    }

    /// <summary>
    /// Hides the base method with an OLE DB-typed result; it yields null when the recordset is of
    /// another class, which callers such as GetCursorType check for.
    /// </summary>
    protected internal new TOLEDBRecordSet GetIRecordSet()
    {
      TOLEDBRecordSet Result;
      
      Result = base.GetIRecordSet() as TOLEDBRecordSet;
      
      return Result;
    }

    protected internal TMSCursorType GetCursorType()
    {
      if (GetIRecordSet() == null)
        throw new EAssertionFailed("Assertion failure");

      TMSCursorType Result;
      object p = null;
      
      GetIRecordSet().GetProp(1009, ref p);
      Result = (TMSCursorType)p;
    
      return Result;
    }

    /// <summary>
    /// Re-exposes the base result unchanged under this class's access level.
    /// </summary>
    protected internal new bool IsFullRefresh()
    {
      bool Result;
      
      Result = base.IsFullRefresh();
    
      return Result;
    }

    protected internal new bool IsDMLRefresh()
    {
      bool Result;
      
      Result = base.IsDMLRefresh();
    
      return Result;
    }

    protected internal bool IsUniqueRecords()
    {
      bool Result;
      object p = null;
      
      GetIRecordSet().GetProp(1008, ref p);
      Result = Convert.ToBoolean(p);
    
      return Result;
    }

    /// <summary>
    /// After the base opens the cursor, each data float field still at precision 15 takes its
    /// precision from the field descriptor length when the descriptor type is 5 or 12. Calculated
    /// and lookup fields are skipped.
    /// </summary>
    protected internal override void InitCursor()
    {
      base.InitCursor();

      TField F;
      for (int I = 0; I < FDataSet.Fields.Count; I++)
      {
        F = FDataSet.Fields[I];
        TFieldDesc FieldDesc = FDataSet.GetFieldDesc(F);
        if (F is TFloatField && (F as TFloatField).Precision == 15 && (F.FieldKind == TFieldKind.fkData))
        {
          ushort DataType = FieldDesc.DataType;
          if ((DataType == 5) || (DataType == 12))
            (F as TFloatField).Precision = FieldDesc.Length;
        }
      }
    }

    protected internal override void CloseCursor()
    {
      base.CloseCursor();
    }

    protected internal override void SetFieldOrigin(TField Field, TCRFieldDesc FieldDesc)
    {
      // Only data fields get an origin. Its form is the generated table name plus "." plus the
      // normalized actual column name, with the current database passed to the table-name
      // generator.
      if (Field.FieldKind == TFieldKind.fkData)
      {
        TOLEDBFieldDesc OLEDBFieldDesc = FieldDesc as TOLEDBFieldDesc;
        string BaseTableName = OLEDBAccessUni.GenerateTableName(OLEDBFieldDesc.BaseCatalogName, OLEDBFieldDesc.BaseSchemaName, OLEDBFieldDesc.BaseTableName, GetDatabase());
        Field.Origin = BaseTableName + "." + OLEDBAccessUni.OLEDBSQLInfo.NormalizeName(OLEDBFieldDesc.ActualName, false, false);
      }
    }

    /// <summary>
    /// Scans the recordset fields from last to first, so when several visible data fields qualify,
    /// the one with the lowest index is kept. For example, identity columns at positions 0 and 3
    /// leave position 0.
    /// </summary>
    protected internal void DetectIdentityFields(out TOLEDBFieldDesc IdentityField, out TOLEDBFieldDesc TimeStampField)
    {
      IdentityField = null;
      TimeStampField = null;
      TOLEDBFieldDesc FieldDesc;

      TCRRecordSet RecordSet = GetIRecordSet();
      for (int I = RecordSet.FieldCount - 1; I >= 0; I--)
      {
        FieldDesc = RecordSet.Fields[I] as TOLEDBFieldDesc;
        if (FieldDesc.FieldDescKind == TFieldDescKind.fdkData && !FieldDesc.Hidden)
        {
          if (FieldDesc.IsAutoIncrement)
          {
            // Autoincrement fields are made read-only for every table when the option is set. Only
            // those of the updating table can become the identity field.
            if (FDataSet.Options.SetFieldsReadOnly)
              FieldDesc.ReadOnly = true;

            if (UpdatingTableInfo != null && object.Equals(FieldDesc.TableInfo, UpdatingTableInfo))
              IdentityField = FieldDesc;
          }
          if (FieldDesc.IsTimestamp && UpdatingTableInfo != null && object.Equals(FieldDesc.TableInfo, UpdatingTableInfo))
            TimeStampField = FieldDesc;
        }
      }
    }

    protected internal override TCRFieldDesc DetectIdentityField()
    {
      TCRFieldDesc Result;
      TOLEDBFieldDesc FieldDesc;
      
      // Also stores the timestamp field as a side effect, so TimestampField is refreshed each time
      // the identity field is detected.
      this.DetectIdentityFields(out FieldDesc, out FTimestampField);
      Result = FieldDesc;
    
      return Result;
    }

    protected internal override bool DetectCanModify()
    {
      bool Result;
      
      // Modifiable if the base says so. Otherwise it is refused when the dataset is read-only,
      // when it is unidirectional on any cursor other than ctBaseTable, or when no field can be
      // modified and none of the insert, update or delete SQL lists has text.
      if (!base.DetectCanModify() && (FDataSet.ReadOnly || (FDataSet.UniDirectional && GetCursorType() != TMSCursorType.ctBaseTable) || (!FIsAnyFieldCanBeModified && FDataSet.SQLInsert.Count <= 0 && FDataSet.SQLUpdate.Count <= 0 && FDataSet.SQLDelete.Count <= 0)))
        Result = false;
      else
        Result = true;
    
      return Result;
    }

    protected internal override bool CanUseAllKeyFields()
    {
      bool Result;
      
      Result = true;
    
      return Result;
    }

    /// <summary>
    /// Yields null when either the dataset or the recordset has no fields. Only data fields of the
    /// updating table are considered, unless ForceUseAllFields admits those of every table.
    /// </summary>
    protected internal void FillFieldDescs(out TCRFieldDesc[] FieldDescs, bool FillKeyFieldDescs, bool ForceUseAllFields)
    {
      TFillFieldDescsParams b;
      b.FillKeyFieldDescs = FillKeyFieldDescs;
      FieldDescs = null;
      if (FDataSet.Fields.Count != 0 && GetIRecordSet().Fields.Count != 0)
      {
        TField F;
        for (int I = 0; I < FDataSet.Fields.Count; I++)
        {
          F = FDataSet.Fields[I];
          if (F.FieldKind == TFieldKind.fkData)
          {
            TOLEDBFieldDesc FieldDesc = (TOLEDBFieldDesc)FDataSet.GetFieldDesc(F);
            if (ForceUseAllFields || object.Equals(FieldDesc.TableInfo, UpdatingTableInfo))
              AppendFieldDesc(ref FieldDescs, ref b, FieldDesc);
          }
        }
      }
    }

    protected internal override void FillKeyFieldDescs(out TCRFieldDesc[] KeyFieldDescs, bool ForceUseAllKeyFields)
    {
      // Uses the base selection when key fields are set or an identity field exists. Otherwise the
      // keys are the key and autoincrement columns gathered by FillFieldDescs.
      if (!string.IsNullOrEmpty(GetKeyFields()) || IdentityField != null)
        base.FillKeyFieldDescs(out KeyFieldDescs, ForceUseAllKeyFields);
      else
        this.FillFieldDescs(out KeyFieldDescs, true, ForceUseAllKeyFields);
    }

    protected internal override void FillDataFieldDescs(out TCRFieldDesc[] DataFieldDescs, bool ForceUseAllKeyFields)
    {
      // Data fields are the non-read-only fields chosen by FillFieldDescs, passing the same force
      // flag.
      this.FillFieldDescs(out DataFieldDescs, false, ForceUseAllKeyFields);
    }

    protected internal override void FillFieldsDefaultValues()
    {
      // Runs only when the DefaultValues option is on and an updating table has been chosen. It
      // reads column metadata for that table and copies each non-null default onto the matching
      // dataset field.
      if (FDataSet.Options.DefaultValues && UpdatingTableInfoIdx != -1)
      {
        TDAMetaData MetaData = new TDAMetaData(null);
        try
        {
          MetaData.Connection = base.UsedConnection();
          MetaData.MetaDataKind = "Columns";
          MetaData.Restrictions.Text = "table_name=" + GetTablesInfo()[FUpdatingTableInfoIdx].TableName;
          MetaData.Open();
          while (!MetaData.Eof)
          {
            // Metadata columns with no field of the same name are ignored.
            TField F = FDataSet.FindField(MetaData.FieldByName("COLUMN_NAME").AsString);
            if (F != null && !MetaData.FieldByName("DEFAULT_VALUE").IsNull)
            {
              string DefValue = MetaData.FieldByName("DEFAULT_VALUE").AsString;
              
              if (Devart.Dac.Units.MemDS.DefaultExpressionOldBehavior)
              {
                switch (F.DataType)
                {
                  case TFieldType.ftBoolean:
                    // Under the old behaviour the text "0" or "((0))" gives the False boolean
                    // string and any other default gives True.
                    F.DefaultExpression = SysUtils.BoolToStr(!(DefValue == "0" || DefValue == "((0))"), true);
                    break;
                  case TFieldType.ftFloat:
                  case TFieldType.ftBCD:
                  case TFieldType.ftFMTBcd:
                    // Periods become the current locale decimal separator, so "1.5" turns into
                    // "1,5" where the comma is used.
                    F.DefaultExpression = SysUtils.StringReplace(DefValue, ".", SysUtils.DecimalSeparator, TReplaceFlags.rfReplaceAll);
                    break;
                  default:
                    F.DefaultExpression = DefValue;
                    break;
                }
              }
              else
                F.DefaultExpression = DefValue;
            }
            MetaData.Next();
          }
        }
        finally
        {
          // Freed in finally so the metadata object is released even if Open or a field lookup
          // throws.
          MetaData.Free();
        }
      }
    }

    protected internal override int GetRecCount()
    {
      int Result;
      object q = null;
      
      GetIRecordSet().GetProp(1037, ref q);

      // A count query is tried only when QueryRecCount is set, the first parameter is not a result
      // parameter, and either not all rows are fetched or recordset property 1037 is true.
      // Otherwise the base count is used.
      if ((!IsFetchAll() || Convert.ToBoolean(q)) && FDataSet.Options.QueryRecCount
        && !(FDataSet.Params.Count > 0 && FDataSet.Params[0].ParamType == TParamType.ptResult))
      {
        int SelBeginPos, SelEndPos;
        string CountSQL, CountParamName;
        TMSParser SqlParser;
        CountSQL = FDataSet.FinalSQL;
        // The ORDER BY is removed before the count statement is built from the final SQL.
        CountSQL = Devart.Dac.Units.DBAccess._SetOrderBy(CountSQL, "", TSQLParser.TSQLType.stAdvanced);
        SqlParser = new TMSParser(CountSQL);
        SqlParser.OmitBlank = false;
        // Comments are skipped by the parser so lexems inside them are not matched.
        SqlParser.OmitComment = true;
        try
        {
          // If either lexem search returns 0, CountSQL becomes empty and the base count is used.
          if (SqlParser.ToLexem(136) != 0)
          {
            SelBeginPos = SqlParser.CurrPos();
            if (SqlParser.ToLexem(111) != 0)
            {
              SelEndPos = SqlParser.CurrPos();
              if (GetOLEDBProvider() != TOLEDBProvider.prCompact)
              {
                if (FDataSet.ParamCheck)
                  CountParamName = ":SDAC_COUNT";
                else
                  CountParamName = "?";
                // Keeps the text up to SelBeginPos, inserts " COUNT(*)", and resumes five
                // characters before SelEndPos. The whole statement is wrapped as an assignment to
                // the named parameter, or to "?" when ParamCheck is off.
                CountSQL = "SET " + CountParamName + " = (" + CountSQL.Substring(1 - 1, SelBeginPos) + " COUNT(*)" + CountSQL.Substring(SelEndPos - 4 - 1) + ")";
              }
              else
              {
                CountParamName = "SDAC_COUNT";
                // This provider gets a plain statement whose single column is aliased SDAC_COUNT,
                // in place of the SET assignment.
                CountSQL = CountSQL.Substring(1 - 1, SelBeginPos) + " COUNT(*) AS " + CountParamName + " " + CountSQL.Substring(SelEndPos - 4 - 1);
              }
            }
            else
              CountSQL = "";
          }
          else
            CountSQL = "";
        }
        finally
        {
          // Freed in finally so the parser is released even when a lexem search throws.
          SqlParser.Free();
        }
        if (!string.IsNullOrEmpty(CountSQL))
          Result = ExecuteCountSQL(this, CountSQL);
        else
          Result = base.GetRecCount();
      }
      else
        Result = base.GetRecCount();
    
      return Result;
    }

    protected internal override void SetNumberRange(TFieldDef FieldDef)
    {
      TField F;
      TOLEDBFieldDesc FieldDesc;
      
      // The provider version decides below which field class receives the data type 3 and 12
      // ranges.
      int ProviderPrimaryVer = GetIConnection().ProviderPrimaryVer;
      F = FDataSet.FindField(FieldDef.Name);
      if (F != null)
      {
        FieldDesc = (TOLEDBFieldDesc)FDataSet.GetFieldDesc(F);
        // A type 5 descriptor with bit 2 of SubDataType set must be a TWordField and gets the
        // range 0 to 255.
        if (FieldDesc.DataType == 5 && (FieldDesc.SubDataType & 2) != 0)
        {
          if (!(F is TWordField))
            throw new EAssertionFailed("Assertion failure");

          (F as TWordField).MinValue = 0;
          (F as TWordField).MaxValue = 255;
        }
        else
        {
          switch (FieldDesc.DataType)
          {
            case 2:
              (F as TIntegerField).MinValue = -128;
              (F as TIntegerField).MaxValue = 127;
              break;
            case 3:
              if (ProviderPrimaryVer == 3)
              {
                (F as TSmallintField).MinValue = -32768;
                (F as TSmallintField).MaxValue = 32767;
              }
              else
              {
                (F as TIntegerField).MinValue = -32768;
                (F as TIntegerField).MaxValue = 32767;
              }
              break;
            case 4:
              (F as TIntegerField).MinValue = -2147483647;
              (F as TIntegerField).MaxValue = int.MaxValue;
              break;
            case 5:
              // A scale of 255 selects fixed floating ranges, the narrower one when Length is 7.
              // Any other positive length derives the bound from precision and scale.
              if (FieldDesc.Scale == 255)
              {
                if (FieldDesc.Length == 7)
                {
                  (F as TFloatField).MinValue = -3.40E+38;
                  (F as TFloatField).MaxValue = 3.40E+38;
                }
                else
                {
                  (F as TFloatField).MinValue = -1.79E+308;
                  (F as TFloatField).MaxValue = 1.79E+308;
                }
              }
              else if (FieldDesc.Length > 0)
              {
                (F as TFloatField).Precision = FieldDesc.Length;
                (F as TFloatField).MaxValue = CheckFloat(Borland.Vcl.Units.Math.IntPower(10, FieldDesc.Length - FieldDesc.Scale) - Borland.Vcl.Units.Math.IntPower(10, -FieldDesc.Scale));
                (F as TFloatField).MinValue = CheckFloat(-(F as TFloatField).MaxValue);
              }
              break;
            case 9:
              (F as TWordField).MinValue = 0;
              (F as TWordField).MaxValue = 65535;
              break;
            case 11:
              (F as TLargeintField).MinValue = -9223372036854775807L;
              (F as TLargeintField).MaxValue = long.MaxValue;
              break;
            case 12:
              // Only lengths 10 and 19 set a range when the provider version is not 3; other
              // lengths leave the field unchanged.
              if (ProviderPrimaryVer == 3)
              {
                (F as TCurrencyField).MinValue = unchecked(-922337203685477.6D);
                (F as TCurrencyField).MaxValue = unchecked(922337203685477.6D);
              }
              else if (FieldDesc.Length == 10)
              {
                (F as TFloatField).MinValue = -214748.3648;
                (F as TFloatField).MaxValue = 214748.3647;
              }
              else if (FieldDesc.Length == 19)
              {
                (F as TFloatField).MinValue = unchecked(-922337203685477.6D);
                (F as TFloatField).MaxValue = unchecked(922337203685477.6D);
              }
              break;
            case 27:
            {
              (F as TBCDField).Precision = FieldDesc.Length;
              if (FieldDesc.Length > 0 && FieldDesc.Length <= 15) {
                (F as TBCDField).MaxValue = (Currency)CheckFloat(Borland.Vcl.Units.Math.IntPower(10, FieldDesc.Length - FieldDesc.Scale) - Borland.Vcl.Units.Math.IntPower(10, -FieldDesc.Scale));
                (F as TBCDField).MinValue = -(F as TBCDField).MaxValue;
              }
              break;
            }
            case 28:
            {
              (F as TFMTBCDField).Precision = FieldDesc.Length;
              if (FieldDesc.Length > 0 && FieldDesc.Length <= 15) {
                // The same precision and scale formula as for type 5. For example, Length 4 and
                // Scale 1 gives 999.9, stored as text because the FMTBCD bounds are strings.
                double MaxRange = CheckFloat(Borland.Vcl.Units.Math.IntPower(10, FieldDesc.Length - FieldDesc.Scale) - Borland.Vcl.Units.Math.IntPower(10, -FieldDesc.Scale));
                (F as TFMTBCDField).MaxValue = SysUtils.FloatToStr(MaxRange);
                (F as TFMTBCDField).MinValue = SysUtils.FloatToStr(CheckFloat(-MaxRange));
              }
              break;
            }
            default:
              break;
          }
        }
      }
    }

    protected internal override void WriteFieldXMLDataType(TField Field, TFieldDesc FieldDesc, 
      [In()]string FieldAlias, XmlTextWriter XMLWriter)
    {
      base.WriteFieldXMLDataType(Field, FieldDesc, FieldAlias, XMLWriter);
      // Adds rs:maybenull="false" after the base attributes for autoincrement fields that are not
      // required or are read-only.
      if (FieldDesc is TOLEDBFieldDesc && (FieldDesc as TOLEDBFieldDesc).IsAutoIncrement)
      {
        if (!Field.Required || Field.ReadOnly)
          XMLWriter.WriteAttributeString("rs:maybenull", "false");
      }
    }

    protected internal override void WriteFieldXMLAttributeType(TField Field, TFieldDesc FieldDesc, 
      [In()]string FieldAlias, XmlTextWriter XMLWriter)
    {
      base.WriteFieldXMLAttributeType(Field, FieldDesc, FieldAlias, XMLWriter);
      if (FieldDesc is TOLEDBFieldDesc)
      {
        // Base catalog and schema are written only when non-empty; a timestamp field also gets
        // rs:rowver="true".
        if (!string.IsNullOrEmpty((FieldDesc as TOLEDBFieldDesc).BaseCatalogName))
          XMLWriter.WriteAttributeString("rs:basecatalog", (FieldDesc as TOLEDBFieldDesc).BaseCatalogName);
        if (!string.IsNullOrEmpty((FieldDesc as TOLEDBFieldDesc).BaseSchemaName))
          XMLWriter.WriteAttributeString("rs:baseschema", (FieldDesc as TOLEDBFieldDesc).BaseSchemaName);
        if ((FieldDesc as TOLEDBFieldDesc).IsTimestamp)
          XMLWriter.WriteAttributeString("rs:rowver", "true");
      }
    }
    
    public TCustomMSDataSetService(TMemDataSet AOwner) : base(AOwner)
    {
    }

    /// <summary>
    /// Stores the four option ids in fields and returns true. Any other id goes to the base, which
    /// decides the result.
    /// </summary>
    public override bool SetProp(int Prop, [In()][Borland.Vcl.Variant] object Value)
    {
      bool Result = true;

      switch (Prop)
      {
        case prQueryIdentity:
          FQueryIdentity = Convert.ToBoolean(Value);
          break;
        case prCheckRowVersion:
          FCheckRowVersion = Convert.ToBoolean(Value);
          break;
        case prLockType:
          FLockType = (_TMSLockType)Value;
          break;
        case prLockObject:
          FLockObject = (_TMSLockObject)Value;
          break;
        default:
          Result = base.SetProp(Prop, Value);
          break;
      }

      return Result;
    }

    public override bool GetProp(int Prop, [Borland.Vcl.Variant] ref object Value)
    {
      bool Result = true;

      // Only the QueryIdentity value is read back here; the other three stored options are looked
      // up in the base.
      if (Prop == prQueryIdentity)
        Value = FQueryIdentity;
      else
        Result = base.GetProp(Prop, ref Value);

      return Result;
    }

    public override bool OpenNext()
    {
      // DatabaseError raises an error for a prepared statement before any state changes.
      if (FDataSet.Prepared)
        Db.DatabaseError("Cannot OpenNext if statement is Prepared", null);

      bool Result;

      // An inactive dataset is simply opened, which reports true.
      if (!FDataSet.Active)
      {
        FDataSet.Open();
        Result = true;
      }
      else
      {
        bool PrevConnected = base.UsedConnection().Connected;
        // Holds the connection open across Close and UnPrepare, but only if it was already
        // connected.
        if (PrevConnected)
          base.BeginConnection();
        try
        {
          if (GetIRecordSet() == null)
            throw new EAssertionFailed("Assertion failure");

          // Recordset property 1013 is true only for the duration of Close and UnPrepare. The
          // finally block resets it even if either call throws.
          GetIRecordSet().SetProp(1013, true);
          try
          {
            FDataSet.Close();
            FDataSet.UnPrepare();
          }
          finally
          {
            GetIRecordSet().SetProp(1013, false);
          }
          // True only when the command still has a next result. In that case field defs are marked
          // stale so the reopen rebuilds fields for the new result set.
          Result = !(GetIRecordSet().GetCommand() as TOLEDBCommand).IUnknownNextIsNull();
          if (Result)
          {
            FDataSet.FieldDefs.Updated = false;
            FDataSet.Open();
          }
        }
        finally
        {
          if (PrevConnected)
            base.EndConnection();
        }
      }

      return Result;
    }

    [Browsable(false)]
    public TOLEDBFieldDesc TimestampField
    {
      get
      {
        return FTimestampField;
      }
    }

    /// <summary>
    /// Grows the array by one per append, starting from null. Key mode takes key or autoincrement
    /// fields; data mode takes fields that are not read-only.
    /// </summary>
    private static void AppendFieldDesc([In()] ref TCRFieldDesc[] FieldDescs, [In()] ref TFillFieldDescsParams b, TOLEDBFieldDesc FieldDesc)
    {
      if (b.FillKeyFieldDescs)
      {
        if (FieldDesc.IsKey || FieldDesc.IsAutoIncrement)
        {
          Array.Resize(ref FieldDescs, (FieldDescs == null ? 0 : FieldDescs.Length) + 1);
          FieldDescs[FieldDescs.Length - 1] = FieldDesc;
        }
      }
      else if (!FieldDesc.ReadOnly)
      {
        Array.Resize(ref FieldDescs, (FieldDescs == null ? 0 : FieldDescs.Length) + 1);
        FieldDescs[FieldDescs.Length - 1] = FieldDesc;
      }
    }

    /// <summary>
    /// Runs the count text on the updater's update query with the dataset's ParamCheck, macros and
    /// parameter values copied in. ParamCheck is restored in finally.
    /// </summary>
    private static int ExecuteCountSQL([In()] TCustomMSDataSetService Self, [In()] string s)
    {
      int Result;
      
      Self.FUpdater.CheckUpdateQuery(TStatementType.stCustom);
      TCustomDADataSet UpdQuery = (TCustomDADataSet)Self.FUpdater.UpdateQuery;

      int I;
      bool Saved_ParamCheck = UpdQuery.ParamCheck;
      try
      {
        UpdQuery.ParamCheck = Self.FDataSet.ParamCheck;
        UpdQuery.SQL.Text = s;
        // Without parameter parsing, one extra parameter is created for each dataset parameter
        // plus one for the count. For example, two dataset parameters give three, with index 0 for
        // the count.
        if (!Self.FDataSet.ParamCheck)
        {
          for (I = 0; I <= Self.FDataSet.Params.Count; I++)
            UpdQuery.Params.Add();
        }
        if (UpdQuery.ParamCount > 0)
        {
          // The first parameter receives the count, so it is set as a large-integer output.
          UpdQuery.Params[0].DataType = TFieldType.ftLargeint;
          UpdQuery.Params[0].ParamType = TParamType.ptOutput;
        }
        UpdQuery.Macros.Assign(Self.FDataSet.Macros);

        // Dataset parameters shift up by one index because index 0 holds the count.
        for (I = 0; I < Self.FDataSet.Params.Count; I++)
          UpdQuery.Params[I + 1].Assign(Self.FDataSet.Params[I]);

        // Provider version 3 opens the query and reads the first column. Other versions execute it
        // and read the output parameter.
        if (Self.GetIConnection().ProviderPrimaryVer != 3)
        {
          UpdQuery.Execute();
          Result = Convert.ToInt32(UpdQuery.Params[0].Value);
        }
        else
        {
          UpdQuery.Open();
          Result = Convert.ToInt32(UpdQuery.Fields[0].Value);
        }
      }
      finally
      {
        UpdQuery.ParamCheck = Saved_ParamCheck;
      }

      return Result;
    }

    /// <summary>
    /// Raises OverflowException for infinite or NaN bounds, for example when a power of ten exceeds
    /// the double range, so no invalid range is assigned.
    /// </summary>
    private static double CheckFloat(double Value)
    {
      if (double.IsInfinity(Value) || double.IsNaN(Value))
        throw new OverflowException();
      return Value;
    }
  }
}
