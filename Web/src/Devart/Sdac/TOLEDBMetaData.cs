/*
 * Answers metadata requests for an OLE DB connection by reading OLE DB schema rowsets or SQL
 * queries into one shared record set. Most Get methods fill an OLE DB restriction array from the
 * trimmed restriction values, open the rowset, and rebuild the in-memory result table with the
 * matching Create*Fields method. They then copy rows with the Copy*Data method, close the record
 * set and rewind the result. The Copy methods map source column numbers to result column
 * positions, so each Create*Fields layout must stay in step with them. The compact provider gets
 * no catalog or schema restrictions, and some of its requests return an empty table.
 */
using System;
using Borland.Delphi;
using Borland.Vcl;
using Devart.Dac;
using Devart.Dac.Units;
using Devart.Sdac.Units;


namespace Devart.Sdac
{
  [TUnitNameAttribute("Devart.Sdac.OLEDBAccessUni")]
  public partial class TOLEDBMetaData : TCRMetaData
  {
    /// <summary>
    /// Type codes passed to AddField in the Create*Fields methods, where each result column's type
    /// is chosen from these four values.
    /// </summary>
    private const int FieldTypeString = 1;
    private const int FieldTypeInteger = 4;
    private const int FieldTypeDateTime = 8;
    private const int FieldTypeText = 14;

    /// <summary>
    /// The one record set every Get method reads through, set by CreateRecordSet. Its connection's
    /// FProvider picks the compact or full branch. It is reopened on each request and closed after
    /// copying, except on the SQL paths that return it still open.
    /// </summary>
    protected internal TOLEDBRecordSet FRecordSet;

    protected internal override TCRRecordSet CreateRecordSet()
    {
      FRecordSet = new TOLEDBRecordSet();;
      return FRecordSet;
    }

    protected internal override void InternalGetMetaDataKindsList(TStringList List)
    {
      // Adds Databases to the kinds the base class lists and re-sorts, so the new entry takes its
      // alphabetical place.
      base.InternalGetMetaDataKindsList(List);
      List.Add("Databases");
      List.Sort();
    }

    protected internal override TData GetTables(TStrings Restrictions)
    {
      int FT;
      int I;
      TStringList FTypesList;
      TData FResult;
      string CatalogName;
      string SchemaName;
      string TableName;
      string Types;
      string AScope;
      object[] VarArrayRestr = null;
      CatalogName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_CATALOG"));
      SchemaName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_SCHEMA"));
      TableName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_NAME"));
      AScope = MemUtils.AnsiUpperCase(Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("SCOPE")));
      // A LOCAL scope overrides any TABLE_TYPE restriction and asks only for tables and views.
      if ((AScope == "LOCAL"))
        Types = "TABLE,VIEW";
      else
        Types = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_TYPE"));
      // Leaves a four-slot array with every slot null. The slots follow the OLE DB DBSCHEMA_TABLES
      // restriction order: catalog, schema, table name, table type. Slots not assigned below stay
      // null.
      object[] ResizedRestr = new object[4]; VarArrayRestr = new object[4]; if (VarArrayRestr != null) { Array.Copy(VarArrayRestr, ResizedRestr, VarArrayRestr.Length > 4 ? 4 : VarArrayRestr.Length); } VarArrayRestr = ResizedRestr;
      // For the compact provider only the table name and type restrictions are filled in. Catalog
      // and schema stay null.
      if (FRecordSet.FCommand.FConnection.FProvider != TOLEDBProvider.prCompact)
      {
        VarArrayRestr[0] = CatalogName;
        VarArrayRestr[1] = SchemaName;
      }
      VarArrayRestr[2] = TableName;

      FTypesList = new TStringList();
      try
      {
        // ParseTypes fills FTypesList from the type string. The loop below runs one schema rowset
        // query per entry.
        ParseTypes(Types, FTypesList);

        // The result table is built and opened once, before the loop, so rows from every type
        // query pile up in the same FMemData. If FTypesList is empty, the loop never runs and the
        // result is open with no rows.
        CreateTablesFields();
        FMemData.Open();
        int FirstIndex = 0;
        FT = FirstIndex;
        int LastIndex = FTypesList.Count - 1;
        for (I = FT; I <= LastIndex; I++)
        {
          // Only the type slot changes between iterations. The other restrictions stay as set
          // above.
          VarArrayRestr[3] = FTypesList.get_Strings(I);
          IRowset LiveRowset = FRecordSet.FCommand.FConnection.GetSchemaRowset(OLEDBCUni.DBSCHEMA_TABLES, VarArrayRestr);
          // The fresh rowset is handed to FRecordSet, which is then opened, copied from and closed
          // each time round so it can be reused for the next type.
          FRecordSet.SetIRowset(LiveRowset, false);
          FRecordSet.Open();
          CopyTablesData(Restrictions);
          FRecordSet.Close();
        }
      }
      finally
      {
        FTypesList.Free();
      }
      // Rewinds the result so callers start reading at the first appended row.
      FMemData.SetToBegin();
      FResult = FMemData;
      return FResult;
    }

    /// <summary>
    /// Copies each open row of FRecordSet into a new FMemData row. AllocBuffer runs on both helpers
    /// for every call, so once per type query in GetTables.
    /// </summary>
    protected internal virtual void CopyTablesData(TStrings Restrictions)
    {
      FMemDataHelper.AllocBuffer();
      FRecordSetHelper.AllocBuffer();
      while (FRecordSetHelper.NextRecord())
      {
        FMemDataHelper.InitRecord();
        // Source positions follow the DBSCHEMA_TABLES column order. Columns 1-4 (catalog, schema,
        // name, type) go to result 1-4, and columns 8 and 9 (dates created and modified) go to
        // result 5 and 6. Columns 5-7 are skipped.
        CopyRecord( new int[]{1, 2, 3, 4, 8, 9}, new int[]{1, 2, 3, 4, 5, 6});
        FMemDataHelper.AppendRecord();
      }
    }

    protected internal override TData GetColumns(TStrings Restrictions)
    {
      TData FResult;
      string CatalogName;
      string SchemaName;
      string TableName;
      string ColumnName;
      object[] VarArrayRestr = null;
      IRowset LiveRowset;
      CatalogName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_CATALOG"));
      SchemaName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_SCHEMA"));
      TableName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_NAME"));
      ColumnName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("COLUMN_NAME"));

      // A four-slot array in DBSCHEMA_COLUMNS restriction order: catalog, schema, table name,
      // column name.
      object[] ResizedRestr = new object[4]; VarArrayRestr = new object[4]; if (VarArrayRestr != null) { Array.Copy(VarArrayRestr, ResizedRestr, VarArrayRestr.Length > 4 ? 4 : VarArrayRestr.Length); } VarArrayRestr = ResizedRestr;
      if (FRecordSet.FCommand.FConnection.FProvider != TOLEDBProvider.prCompact)
      {
        VarArrayRestr[0] = CatalogName;
        VarArrayRestr[1] = SchemaName;
      }
      VarArrayRestr[2] = TableName;
      VarArrayRestr[3] = ColumnName;

      LiveRowset = FRecordSet.FCommand.FConnection.GetSchemaRowset(OLEDBCUni.DBSCHEMA_COLUMNS, VarArrayRestr);
      FRecordSet.SetIRowset(LiveRowset, false);
      // FRecordSet must be open before CopyColumnsData, because that method looks up its source
      // column numbers by name from the open rowset.
      FRecordSet.Open();
      CreateColumnsFields();
      FMemData.Open();
      CopyColumnsData(Restrictions);
      FRecordSet.Close();
      FMemData.SetToBegin();
      FResult = FMemData;
      return FResult;
    }

    /// <summary>
    /// Copies column metadata into the result layout from CreateColumnsFields. Source columns are
    /// found by name, so their positions in the rowset do not matter. Result positions are fixed by
    /// the order of AddField calls.
    /// </summary>
    protected internal virtual void CopyColumnsData(TStrings Restrictions)
    {
      object ObtainParam;
      int FIsNullable;
      int FTABLE_CATALOG = FRecordSet.FieldByName("TABLE_CATALOG").FieldNo;
      int FTABLE_SCHEMA = FRecordSet.FieldByName("TABLE_SCHEMA").FieldNo;
      int FTABLE_NAME = FRecordSet.FieldByName("TABLE_NAME").FieldNo;
      int FCOLUMN_NAME = FRecordSet.FieldByName("COLUMN_NAME").FieldNo;
      int FORDINAL_POSITION = FRecordSet.FieldByName("ORDINAL_POSITION").FieldNo;
      int FDATA_TYPE = FRecordSet.FieldByName("DATA_TYPE").FieldNo;
      int FCHARACTER_MAXIMUM_LENGTH = FRecordSet.FieldByName("CHARACTER_MAXIMUM_LENGTH").FieldNo;
      int FNUMERIC_PRECISION = FRecordSet.FieldByName("NUMERIC_PRECISION").FieldNo;
      int FNUMERIC_SCALE = FRecordSet.FieldByName("NUMERIC_SCALE").FieldNo;
      int FDATETIME_PRECISION = FRecordSet.FieldByName("DATETIME_PRECISION").FieldNo;
      int FIS_NULLABLE = FRecordSet.FieldByName("IS_NULLABLE").FieldNo;
      int FCOLUMN_DEFAULT = FRecordSet.FieldByName("COLUMN_DEFAULT").FieldNo;
      FMemDataHelper.AllocBuffer();
      FRecordSetHelper.AllocBuffer();
      while (FRecordSetHelper.NextRecord())
      {
        FMemDataHelper.InitRecord();
        // Maps catalog, schema, table, column, ordinal, type, length, numeric precision and scale
        // to result 1-9, and COLUMN_DEFAULT to result 11 (DEFAULT_VALUE). Result 10 is filled
        // below.
        CopyRecord( new int[]{FTABLE_CATALOG, FTABLE_SCHEMA, FTABLE_NAME, FCOLUMN_NAME, FORDINAL_POSITION, FDATA_TYPE, FCHARACTER_MAXIMUM_LENGTH, FNUMERIC_PRECISION, FNUMERIC_SCALE, FCOLUMN_DEFAULT}, new int[]{1, 2, 3, 4, 5, 6, 7, 8, 9, 11});

        // A non-null DATETIME_PRECISION overwrites result 8 (DATA_PRECISION) after the copy. For
        // example, a row with NUMERIC_PRECISION null and DATETIME_PRECISION 3 ends with
        // DATA_PRECISION 3. When DATETIME_PRECISION is null, the copied numeric precision stays.
        ObtainParam = FRecordSetHelper.get_FieldValues(FDATETIME_PRECISION);
        if ((!Borland.Vcl.Units.Variants.VarIsNull(ObtainParam)))
          FMemDataHelper.set_FieldValues(8, ObtainParam);

        ObtainParam = FRecordSetHelper.get_FieldValues(FIS_NULLABLE);
        // IS_NULLABLE is turned into an integer flag for the NULLABLE column: true gives 1, false
        // gives 0.
        if ((Convert.ToBoolean(ObtainParam)))
          FIsNullable = 1;
        else
          FIsNullable = 0;
        FMemDataHelper.set_FieldValues(10, FIsNullable);
        FMemDataHelper.AppendRecord();
      }
    }

    protected internal override TData GetProcedures(TStrings Restrictions)
    {
      TData FResult;
      string CatalogName;
      string SchemaName;
      string ProcName;
      string Scope;
      string SWHere;
      object[] VarArrayRestr = null;
      // The compact provider gets an open, empty result with the procedure columns and no query at
      // all.
      if (FRecordSet.FCommand.FConnection.FProvider == TOLEDBProvider.prCompact)
      {
        CreateProceduresFields();
        FMemData.Open();
        FResult = FMemData;
      }
      else
      {
        CatalogName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("PROCEDURE_CATALOG"));
        SchemaName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("PROCEDURE_SCHEMA"));
        ProcName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("PROCEDURE_NAME"));
        Scope = MemUtils.AnsiUpperCase(Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("SCOPE")));
        IRowset LiveRowset;
        // A LOCAL scope skips the schema rowset and queries sysobjects directly. The query returns
        // columns named like CreateProceduresFields, and FRecordSet itself is returned, left open,
        // with no copy into FMemData.
        if ((Scope == "LOCAL"))
        {
          SWHere = "";
          AddWhere(ref SWHere, "NAME", ProcName, false);
          // If AddWhere added a NAME condition, a trailing AND joins it to the OBJECTPROPERTY test
          // that follows the %s in the WHERE clause. An empty SWHere leaves just that test.
          if ((SWHere != ""))
            SWHere = SWHere + " AND";
          FRecordSet.SetSQL(MemUtils._Format(@"SELECT
  CAST(db_name() AS VARCHAR(128)) AS PROCEDURE_CATALOG,
  CAST(user_name(uid) AS VARCHAR(128)) AS PROCEDURE_SCHEMA,
  CAST(name AS VARCHAR(128)) AS PROCEDURE_NAME,
  CAST(NULL AS VARCHAR(1)) AS PROCEDURE_TYPE,
  crdate AS DATE_CREATED,
  CAST(NULL AS DATETIME) AS DATE_MODIFIED
FROM sysobjects
WHERE %s (OBJECTPROPERTY(id, N'IsProcedure') = 1 or OBJECTPROPERTY(id, N'IsExtendedProc') = 1)
ORDER BY uid, name", new object[]{SWHere}));
          FRecordSet.Open();
          FResult = FRecordSet;
        }
        else
        {
          // A three-slot array in DBSCHEMA_PROCEDURES restriction order: catalog, schema,
          // procedure name.
          object[] ResizedRestr = new object[3]; VarArrayRestr = new object[3]; if (VarArrayRestr != null) { Array.Copy(VarArrayRestr, ResizedRestr, VarArrayRestr.Length > 3 ? 3 : VarArrayRestr.Length); } VarArrayRestr = ResizedRestr;
          VarArrayRestr[0] = CatalogName;
          VarArrayRestr[1] = SchemaName;
          VarArrayRestr[2] = ProcName;
          LiveRowset = FRecordSet.FCommand.FConnection.GetSchemaRowset(OLEDBCUni.DBSCHEMA_PROCEDURES, VarArrayRestr);
          FRecordSet.SetIRowset(LiveRowset, false);
          FRecordSet.Open();
          CreateProceduresFields();
          FMemData.Open();
          CopyProceduresData(Restrictions);
          FRecordSet.Close();
          FMemData.SetToBegin();
          FResult = FMemData;
        }
      }
      return FResult;
    }

    /// <summary>
    /// Copies procedure rows into the CreateProceduresFields layout.
    /// </summary>
    protected internal virtual void CopyProceduresData(TStrings Restrictions)
    {
      FMemDataHelper.AllocBuffer();
      FRecordSetHelper.AllocBuffer();
      while (FRecordSetHelper.NextRecord())
      {
        FMemDataHelper.InitRecord();
        // Per the DBSCHEMA_PROCEDURES column order, source 1-3 (catalog, schema, name) go to
        // result 1-3, and source 7 and 8 (dates) go to result 5 and 6. Result 4, PROCEDURE_TYPE,
        // is not written.
        CopyRecord( new int[]{1, 2, 3, 7, 8}, new int[]{1, 2, 3, 5, 6});
        FMemDataHelper.AppendRecord();
      }
    }

    protected internal override TData GetProcedureParameters(TStrings Restrictions)
    {
      TData FResult;
      string CatalogName;
      string SchemaName;
      string ProcName;
      string ParamName;
      object[] VarArrayRestr = null;
      IRowset LiveRowset;
      // As with procedures, the compact provider gets an empty, open result.
      if (FRecordSet.FCommand.FConnection.FProvider == TOLEDBProvider.prCompact)
      {
        CreateProcedureParametersFields();
        FMemData.Open();
        FResult = FMemData;
      }
      else
      {
        CatalogName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("PROCEDURE_CATALOG"));
        SchemaName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("PROCEDURE_SCHEMA"));
        ProcName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("PROCEDURE_NAME"));
        ParamName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("PARAMETER_NAME"));

        // A four-slot array in DBSCHEMA_PROCEDURE_PARAMETERS restriction order: catalog, schema,
        // procedure name, parameter name.
        object[] ResizedRestr = new object[4]; VarArrayRestr = new object[4]; if (VarArrayRestr != null) { Array.Copy(VarArrayRestr, ResizedRestr, VarArrayRestr.Length > 4 ? 4 : VarArrayRestr.Length); } VarArrayRestr = ResizedRestr;
        VarArrayRestr[0] = CatalogName;
        VarArrayRestr[1] = SchemaName;
        VarArrayRestr[2] = ProcName;
        VarArrayRestr[3] = ParamName;

        LiveRowset = FRecordSet.FCommand.FConnection.GetSchemaRowset(OLEDBCUni.DBSCHEMA_PROCEDURE_PARAMETERS, VarArrayRestr);
        FRecordSet.SetIRowset(LiveRowset, false);
        FRecordSet.Open();
        CreateProcedureParametersFields();
        FMemData.Open();
        CopyProcedureParametersData(Restrictions);
        FRecordSet.Close();
        FMemData.SetToBegin();
        FResult = FMemData;
      }
      return FResult;
    }

    /// <summary>
    /// Copies parameter rows into the CreateProcedureParametersFields layout. Source columns are
    /// found by name, and result 6 (DIRECTION) is derived from PARAMETER_TYPE rather than copied.
    /// </summary>
    protected internal virtual void CopyProcedureParametersData(TStrings Restrictions)
    {
      int ParamType;
      int FPROCEDURE_CATALOG = FRecordSet.FieldByName("PROCEDURE_CATALOG").FieldNo;
      int FPROCEDURE_SCHEMA = FRecordSet.FieldByName("PROCEDURE_SCHEMA").FieldNo;
      int FPROCEDURE_NAME = FRecordSet.FieldByName("PROCEDURE_NAME").FieldNo;
      int FPARAMETER_NAME = FRecordSet.FieldByName("PARAMETER_NAME").FieldNo;
      int FORDINAL_POSITION = FRecordSet.FieldByName("ORDINAL_POSITION").FieldNo;
      int FPARAMETER_TYPE = FRecordSet.FieldByName("PARAMETER_TYPE").FieldNo;
      int FDATA_TYPE = FRecordSet.FieldByName("DATA_TYPE").FieldNo;
      int FCHARACTER_MAXIMUM_LENGTH = FRecordSet.FieldByName("CHARACTER_MAXIMUM_LENGTH").FieldNo;
      int FNUMERIC_PRECISION = FRecordSet.FieldByName("NUMERIC_PRECISION").FieldNo;
      int FNUMERIC_SCALE = FRecordSet.FieldByName("NUMERIC_SCALE").FieldNo;
      FMemDataHelper.AllocBuffer();
      FRecordSetHelper.AllocBuffer();
      string DirectionString = null;
      while (FRecordSetHelper.NextRecord())
      {
        FMemDataHelper.InitRecord();
        // Source columns go to result 1-5 and 7-10, leaving slot 6 for the direction text set
        // below.
        CopyRecord( new int[]{FPROCEDURE_CATALOG, FPROCEDURE_SCHEMA, FPROCEDURE_NAME, FPARAMETER_NAME, FORDINAL_POSITION, FDATA_TYPE, FCHARACTER_MAXIMUM_LENGTH, FNUMERIC_PRECISION, FNUMERIC_SCALE}, new int[]{1, 2, 3, 4, 5, 7, 8, 9, 10});

        ParamType = Convert.ToInt32(FRecordSetHelper.get_FieldValues(FPARAMETER_TYPE));
        // These are the OLE DB parameter type codes: 1 input gives IN, 2 input/output gives
        // IN/OUT, and 3 output and 4 return value both give OUT. Any other code leaves
        // DirectionString as set for the previous row, or null on the first row.
        switch (ParamType)
        {
          case 1:
            DirectionString = "IN";
            break;
          case 2:
            DirectionString = "IN/OUT";
            break;
          case 3:case 4:
            DirectionString = "OUT";
            break;
        }
        FMemDataHelper.set_FieldValues(6, DirectionString);
        FMemDataHelper.AppendRecord();
      }
    }

    protected internal override TData GetIndexes(TStrings Restrictions)
    {
      TData FResult;
      string CatalogName;
      string SchemaName;
      string TableName;
      string IndexName;
      string Quote;
      string RealCatalogName;
      string SWHere;
      CatalogName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_CATALOG"));
      SchemaName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_SCHEMA"));
      TableName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_NAME"));
      IndexName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("INDEX_NAME"));
      // The full provider queries the system tables of a chosen database. The compact branch
      // queries INFORMATION_SCHEMA.INDEXES instead.
      if (FRecordSet.FCommand.FConnection.FProvider != TOLEDBProvider.prCompact)
      {
        if ((CatalogName != ""))
        {
          // With a catalog given, Quote is its normalized name, used as the database prefix %1:s.
          // RealCatalogName is the unquoted name turned into a string literal for %0:s.
          // AnsiQuotedStr wraps it in single quotes and doubles any inner quote, so Sales becomes
          // 'Sales' and O'Brien becomes 'O''Brien'.
          Quote = OLEDBAccessUni.OLEDBSQLInfo.NormalizeName(CatalogName, false, false);
          RealCatalogName = OLEDBAccessUni.OLEDBSQLInfo.UnQuote(Quote);
          RealCatalogName = Borland.Vcl.Units.SysUtils.AnsiQuotedStr(RealCatalogName, '\'');
        }
        else
        {
          // With no catalog, the prefix is empty, so %1:s..sysobjects becomes ..sysobjects in the
          // current database, and TABLE_CATALOG comes from db_name().
          Quote = "";
          RealCatalogName = "CAST(db_name() AS VARCHAR(128))";
        }

        SWHere = "";
        AddWhere(ref SWHere, "user_name(o.uid)", SchemaName, false);
        AddWhere(ref SWHere, "o.name", TableName, false);
        AddWhere(ref SWHere, "x.name", IndexName, false);
        // The leading AND lets the optional schema, table and index conditions follow the fixed
        // conditions in the WHERE clause.
        if ((SWHere != ""))
          SWHere = " AND " + SWHere;
        // In this Format string, the plain %s after the indexed %0:s and %1:s takes the next
        // argument, index 2, which is SWHere. Both catalog columns use argument 0, and both FROM
        // prefixes use argument 1.
        FRecordSet.SetSQL(MemUtils._Format(@"SELECT 
  %0:s AS TABLE_CATALOG, 
  CAST(user_name(o.uid) AS VARCHAR(128)) AS TABLE_SCHEMA, 
  CAST(o.name AS VARCHAR(128)) AS TABLE_NAME, 
  %0:s AS INDEX_CATALOG, 
  CAST(user_name(o.uid) AS VARCHAR(128)) AS INDEX_SCHEMA, 
  CAST(x.name AS VARCHAR(128)) AS INDEX_NAME, 
  (CASE WHEN x.status & 0x2 <> 0 THEN 1 ELSE 0 END) AS [UNIQUE] 
FROM %1:s..sysobjects o, %1:s..sysindexes x 
WHERE 
  o.id = x.id 
  and  o.xtype <> 'S' 
  and  LEFT(x.name, 8/*_WA_Sys_*/) <> '_WA_Sys_'
  %s 
ORDER BY o.uid, o.name, x.name", new object[]{RealCatalogName, Quote, SWHere}));
      }
      else
      {
        SWHere = "";
        AddWhere(ref SWHere, "TABLE_NAME", TableName, false);
        AddWhere(ref SWHere, "INDEX_NAME", IndexName, false);
        // Here there are no fixed conditions, so the optional filters need their own WHERE
        // keyword. When there are no filters, the %s stays empty.
        if ((SWHere != ""))
          SWHere = "WHERE " + SWHere;
        // GROUP BY over every selected column gives one row per distinct index and uniqueness
        // pair. The CASE turns any non-zero UNIQUE value into 1.
        FRecordSet.SetSQL(MemUtils._Format(@"SELECT TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, 
  INDEX_CATALOG, INDEX_SCHEMA, INDEX_NAME, 
  CASE [UNIQUE] WHEN 0 THEN 0 ELSE 1 END AS [UNIQUE] 
FROM INFORMATION_SCHEMA.INDEXES 
  %s 
GROUP BY TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, 
  INDEX_CATALOG, INDEX_SCHEMA, INDEX_NAME, [UNIQUE] 
ORDER BY TABLE_NAME, INDEX_NAME", new object[]{SWHere}));
      }
      // Both branches return FRecordSet itself, left open, rather than a copy into FMemData.
      FRecordSet.Open();
      FResult = FRecordSet;
      return FResult;
    }

    protected internal override TData GetIndexColumns(TStrings Restrictions)
    {
      TData FResult;
      string CatalogName;
      string SchemaName;
      string TableName;
      string IndexName;
      object[] VarArrayRestr = null;
      IRowset LiveRowset;
      CatalogName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_CATALOG"));
      SchemaName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_SCHEMA"));
      TableName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_NAME"));
      IndexName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("INDEX_NAME"));

      // A five-slot array in DBSCHEMA_INDEXES restriction order: catalog, schema, index name,
      // type, table name. The type slot, index 3, stays null.
      object[] ResizedRestr = new object[5]; VarArrayRestr = new object[5]; if (VarArrayRestr != null) { Array.Copy(VarArrayRestr, ResizedRestr, VarArrayRestr.Length > 5 ? 5 : VarArrayRestr.Length); } VarArrayRestr = ResizedRestr;
      if (FRecordSet.FCommand.FConnection.FProvider != TOLEDBProvider.prCompact)
      {
        VarArrayRestr[0] = CatalogName;
        VarArrayRestr[1] = SchemaName;
      }
      VarArrayRestr[2] = IndexName;
      VarArrayRestr[4] = TableName;

      LiveRowset = FRecordSet.FCommand.FConnection.GetSchemaRowset(OLEDBCUni.DBSCHEMA_INDEXES, VarArrayRestr);
      FRecordSet.SetIRowset(LiveRowset, false);
      FRecordSet.Open();
      CreateIndexColumnsFields();
      FMemData.Open();
      CopyIndexColumnsData(Restrictions);
      FRecordSet.Close();
      FMemData.SetToBegin();
      FResult = FMemData;
      return FResult;
    }

    /// <summary>
    /// Copies one row per index column. The first six source positions are the catalog, schema and
    /// name of the table and of the index, per the DBSCHEMA_INDEXES column order. COLUMN_NAME and
    /// ORDINAL_POSITION are found by name.
    /// </summary>
    protected internal virtual void CopyIndexColumnsData(TStrings Restrictions)
    {
      int Collation;
      int FCOLUMN_NAME = FRecordSet.FieldByName("COLUMN_NAME").FieldNo;
      int FORDINAL_POSITION = FRecordSet.FieldByName("ORDINAL_POSITION").FieldNo;
      int FCOLLATION = FRecordSet.FieldByName("COLLATION").FieldNo;
      FMemDataHelper.AllocBuffer();
      FRecordSetHelper.AllocBuffer();
      while (FRecordSetHelper.NextRecord())
      {
        FMemDataHelper.InitRecord();
        CopyRecord( new int[]{1, 2, 3, 4, 5, 6, FCOLUMN_NAME, FORDINAL_POSITION}, new int[]{1, 2, 3, 4, 5, 6, 7, 8});

        // OLE DB collation 2 means descending and gives DESC. Any other value gives ASC. The text
        // goes into result 9, SORT_ORDER.
        Collation = Convert.ToInt32(FRecordSetHelper.get_FieldValues(FCOLLATION));
        string SortOrder2;
        if ((Collation == 2))
          SortOrder2 = "DESC";
        else
          SortOrder2 = "ASC";
        FMemDataHelper.set_FieldValues(9, SortOrder2);
        FMemDataHelper.AppendRecord();
      }
    }

    protected internal override TData GetConstraints(TStrings Restrictions)
    {
      int FT;
      int I;
      TStringList FTypesList;
      TData FResult;
      string CatalogName;
      string SchemaName;
      string TableName;
      string ConstraintName;
      string ConstraintTypes;
      object[] VarArrayRestr = null;
      IRowset LiveRowset;
      CatalogName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_CATALOG"));
      SchemaName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_SCHEMA"));
      TableName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("TABLE_NAME"));
      ConstraintName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("CONSTRAINT_NAME"));
      // The compact provider ignores the CONSTRAINT_TYPE restriction and passes no type slot in
      // the loop below.
      if (FRecordSet.FCommand.FConnection.FProvider != TOLEDBProvider.prCompact)
        ConstraintTypes = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("CONSTRAINT_TYPE"));
      else
        ConstraintTypes = "";

      // A seven-slot array in DBSCHEMA_TABLE_CONSTRAINTS restriction order: constraint catalog,
      // constraint schema, constraint name, table catalog, table schema, table name, constraint
      // type. Slots 0 and 1 are never set.
      object[] ResizedRestr = new object[7]; VarArrayRestr = new object[7]; if (VarArrayRestr != null) { Array.Copy(VarArrayRestr, ResizedRestr, VarArrayRestr.Length > 7 ? 7 : VarArrayRestr.Length); } VarArrayRestr = ResizedRestr;
      if (FRecordSet.FCommand.FConnection.FProvider != TOLEDBProvider.prCompact)
      {
        VarArrayRestr[3] = CatalogName;
        VarArrayRestr[4] = SchemaName;
      }
      VarArrayRestr[2] = ConstraintName;
      VarArrayRestr[5] = TableName;

      FTypesList = new TStringList();
      try
      {
        ParseTypes(ConstraintTypes, FTypesList);

        CreateConstraintsFields();
        FMemData.Open();
        int FirstIndex = 0;
        FT = FirstIndex;
        int LastIndex = FTypesList.Count - 1;
        // One schema rowset per entry ParseTypes produced. All rows are appended to the same
        // FMemData, which is opened once before the loop.
        for (I = FT; I <= LastIndex; I++)
        {
          if (FRecordSet.FCommand.FConnection.FProvider != TOLEDBProvider.prCompact)
            VarArrayRestr[6] = FTypesList.get_Strings(I);
          LiveRowset = FRecordSet.FCommand.FConnection.GetSchemaRowset(OLEDBCUni.DBSCHEMA_TABLE_CONSTRAINTS, VarArrayRestr);
          FRecordSet.SetIRowset(LiveRowset, false);
          FRecordSet.Open();
          CopyConstraintsData(Restrictions);
          FRecordSet.Close();
        }
      }
      finally
      {
        FTypesList.Free();
      }
      FMemData.SetToBegin();
      FResult = FMemData;
      return FResult;
    }
    
    /// <summary>
    /// Copies the five named constraint columns to result 1-5. The INDEX_* columns, 6-8, are not
    /// written.
    /// </summary>
    protected internal virtual void CopyConstraintsData(TStrings Restrictions)
    {
      int FTABLE_CATALOG = FRecordSet.FieldByName("TABLE_CATALOG").FieldNo;
      int FTABLE_SCHEMA = FRecordSet.FieldByName("TABLE_SCHEMA").FieldNo;
      int FTABLE_NAME = FRecordSet.FieldByName("TABLE_NAME").FieldNo;
      int FCONSTRAINT_NAME = FRecordSet.FieldByName("CONSTRAINT_NAME").FieldNo;
      int FCONSTRAINT_TYPE = FRecordSet.FieldByName("CONSTRAINT_TYPE").FieldNo;
      FMemDataHelper.AllocBuffer();
      FRecordSetHelper.AllocBuffer();
      while (FRecordSetHelper.NextRecord())
      {
        FMemDataHelper.InitRecord();
        CopyRecord( new int[]{FTABLE_CATALOG, FTABLE_SCHEMA, FTABLE_NAME, FCONSTRAINT_NAME, FCONSTRAINT_TYPE}, new int[]{1, 2, 3, 4, 5});
        FMemDataHelper.AppendRecord();
      }
    }

    protected internal override TData GetDatabases(TStrings Restrictions)
    {
      TData FResult;
      string CatalogName;
      object[] VarArrayRestr = null;
      // The compact provider returns an empty, open list of databases.
      if (FRecordSet.FCommand.FConnection.FProvider == TOLEDBProvider.prCompact)
      {
        CreateDatabasesFields();
        FMemData.Open();
        FResult = FMemData;
      }
      else
      {
        CatalogName = Borland.Vcl.Units.SysUtils.Trim(Restrictions.get_Values("CATALOG_NAME"));

        // A one-slot array holding the catalog name, the only DBSCHEMA_CATALOGS restriction.
        object[] ResizedRestr = new object[1]; VarArrayRestr = new object[1]; if (VarArrayRestr != null) { Array.Copy(VarArrayRestr, ResizedRestr, VarArrayRestr.Length > 1 ? 1 : VarArrayRestr.Length); } VarArrayRestr = ResizedRestr;
        VarArrayRestr[0] = CatalogName;

        IRowset LiveRowset = FRecordSet.FCommand.FConnection.GetSchemaRowset(OLEDBCUni.DBSCHEMA_CATALOGS, VarArrayRestr);
        FRecordSet.SetIRowset(LiveRowset, false);
        FRecordSet.Open();
        CreateDatabasesFields();
        FMemData.Open();
        CopyDatabasesData(Restrictions);
        FRecordSet.Close();
        FMemData.SetToBegin();
        FResult = FMemData;
      }
      return FResult;
    }

    protected internal void CopyDatabasesData(TStrings Restrictions)
    {
      FMemDataHelper.AllocBuffer();
      FRecordSetHelper.AllocBuffer();
      while (FRecordSetHelper.NextRecord())
      {
        FMemDataHelper.InitRecord();
        // Copies the first catalog column, the catalog name, into DATABASE_NAME.
        CopyRecord( new int[]{1}, new int[]{1});
        FMemDataHelper.AppendRecord();
      }
    }

    /// <summary>
    /// Each Create*Fields method clears FMemData's fields, adds them in order and calls InitFields.
    /// That order sets the 1-based result positions used by the matching Copy method and
    /// set_FieldValues. Non-string fields pass -1 as length.
    /// </summary>
    protected internal override void CreateTablesFields()
    {
      FMemData.Fields.Clear();
      AddField("TABLE_CATALOG", FieldTypeString, 128);
      AddField("TABLE_SCHEMA", FieldTypeString, 128);
      AddField("TABLE_NAME", FieldTypeString, 128);
      AddField("TABLE_TYPE", FieldTypeString, 20);
      AddField("DATE_CREATED", FieldTypeDateTime, -1);
      AddField("DATE_MODIFIED", FieldTypeDateTime, -1);

      FMemData.InitFields();
    }

    protected internal override void CreateColumnsFields()
    {
      FMemData.Fields.Clear();
      AddField("TABLE_CATALOG", FieldTypeString, 128);
      AddField("TABLE_SCHEMA", FieldTypeString, 128);
      AddField("TABLE_NAME", FieldTypeString, 128);
      AddField("COLUMN_NAME", FieldTypeString, 128);
      // POSITION through NULLABLE are integers. DEFAULT_VALUE, at position 11, is the only column
      // here typed with FieldTypeText.
      AddField("POSITION", FieldTypeInteger, -1);
      AddField("DATA_TYPE", FieldTypeInteger, -1);
      AddField("DATA_LENGTH", FieldTypeInteger, -1);
      AddField("DATA_PRECISION", FieldTypeInteger, -1);
      AddField("DATA_SCALE", FieldTypeInteger, -1);
      AddField("NULLABLE", FieldTypeInteger, -1);
      AddField("DEFAULT_VALUE", FieldTypeText, -1);

      FMemData.InitFields();
    }

    protected internal override void CreateProceduresFields()
    {
      FMemData.Fields.Clear();
      AddField("PROCEDURE_CATALOG", FieldTypeString, 128);
      AddField("PROCEDURE_SCHEMA", FieldTypeString, 128);
      AddField("PROCEDURE_NAME", FieldTypeString, 128);
      // Length 0, for a column the copy path never writes. This also holds for the INDEX_* columns
      // in CreateConstraintsFields.
      AddField("PROCEDURE_TYPE", FieldTypeString, 0);
      AddField("DATE_CREATED", FieldTypeDateTime, -1);
      AddField("DATE_MODIFIED", FieldTypeDateTime, -1);

      FMemData.InitFields();
    }

    protected internal override void CreateProcedureParametersFields()
    {
      FMemData.Fields.Clear();
      AddField("PROCEDURE_CATALOG", FieldTypeString, 128);
      AddField("PROCEDURE_SCHEMA", FieldTypeString, 128);
      AddField("PROCEDURE_NAME", FieldTypeString, 128);
      AddField("PARAMETER_NAME", FieldTypeString, 128);
      AddField("POSITION", FieldTypeInteger, -1);
      // Ten characters is enough for the longest direction text, IN/OUT.
      AddField("DIRECTION", FieldTypeString, 10);
      AddField("DATA_TYPE", FieldTypeInteger, -1);
      AddField("DATA_LENGTH", FieldTypeInteger, -1);
      AddField("DATA_PRECISION", FieldTypeInteger, -1);
      AddField("DATA_SCALE", FieldTypeInteger, -1);

      FMemData.InitFields();
    }

    protected internal override void CreateIndexColumnsFields()
    {
      FMemData.Fields.Clear();
      AddField("TABLE_CATALOG", FieldTypeString, 128);
      AddField("TABLE_SCHEMA", FieldTypeString, 128);
      AddField("TABLE_NAME", FieldTypeString, 128);
      AddField("INDEX_CATALOG", FieldTypeString, 128);
      AddField("INDEX_SCHEMA", FieldTypeString, 128);
      AddField("INDEX_NAME", FieldTypeString, 128);
      AddField("COLUMN_NAME", FieldTypeString, 128);
      AddField("COLUMN_POSITION", FieldTypeInteger, -1);
      // Four characters is enough for ASC or DESC.
      AddField("SORT_ORDER", FieldTypeString, 4);

      FMemData.InitFields();
    }

    protected internal override void CreateConstraintsFields()
    {
      FMemData.Fields.Clear();
      AddField("TABLE_CATALOG", FieldTypeString, 128);
      AddField("TABLE_SCHEMA", FieldTypeString, 128);
      AddField("TABLE_NAME", FieldTypeString, 128);
      AddField("CONSTRAINT_NAME", FieldTypeString, 128);
      // Eleven characters, the width allowed for constraint type text copied from the rowset.
      AddField("CONSTRAINT_TYPE", FieldTypeString, 11);
      AddField("INDEX_CATALOG", FieldTypeString, 0);
      AddField("INDEX_SCHEMA", FieldTypeString, 0);
      AddField("INDEX_NAME", FieldTypeString, 0);

      FMemData.InitFields();
    }

    protected internal override void CreateDatabasesFields()
    {
      FMemData.Fields.Clear();
      // A single column, filled from the catalog name by CopyDatabasesData.
      AddField("DATABASE_NAME", FieldTypeString, 128);

      FMemData.InitFields();
    }

  }
}
