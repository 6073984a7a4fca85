/*
 * Builds a SQL Server data script, table by table, by writing one INSERT statement per row. Each
 * table's rows can be preceded by TRUNCATE and wrapped in SET IDENTITY_INSERT ON/OFF. With no
 * custom query, it walks either the selected tables or every table on the connection. When
 * constraint disabling is on, it first reads each table's foreign keys, writes DROP CONSTRAINT
 * lines at once and queues the matching ADD CONSTRAINT statements to append after all data. One
 * shared query object, FQuery, is reused in turn for the constraint lookup, the column probe, the
 * row count and the row scan, so each step closes it before the next reassigns its SQL.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using Borland.Vcl;
using Devart.Dac;

namespace Devart.Sdac
{
  public partial class
  TCustomMSDumpProcessor : TDADumpProcessor
  {
    /// <summary>
    /// Carries the custom query, the queued ADD CONSTRAINT statements and the table total through
    /// the backup helpers by reference.
    /// </summary>
    private struct
    TGetTableAlterSQLSContext
    {
      public string
      Query;
      
      public TStringList
      AlterTableSQL;
      
      public int
      TableCount;
    }
    
    /// <summary>
    /// Holds the current table's key/data field split, so the row writer emits values in the same
    /// column order as the INSERT column list.
    /// </summary>
    private struct
    TTableDataContext
    {
      public TKeyAndDataFields
      KeyAndDataFields;
    }
    
    /// <summary>
    /// sbOldLen marks where the VALUES list starts in the builder, so FieldDataSQLProcessor can
    /// tell whether a comma separator is needed.
    /// </summary>
    private struct
    TFieldValuesContext
    {
      public StringBuilder
      sb;
      
      public int
      sbOldLen;
    }
    
    /// <summary>
    /// When true, identity columns are written with explicit values and the table's rows are
    /// bracketed by SET IDENTITY_INSERT ON and OFF.
    /// </summary>
    protected internal bool
    FIdentityInsert;
    
    /// <summary>
    /// When true, foreign keys are dropped before the data and re-added after all of it.
    /// </summary>
    protected internal bool
    FDisableConstraints;
    
    /// <summary>
    /// Configures a forward-only dataset that skips record counting; row totals are taken
    /// separately with SELECT COUNT(*).
    /// </summary>
    protected override TCustomDADataSet
    CreateQuery()
    {
      TCustomDADataSet
      Result;
      
      Result = GetConnection().CreateDataSet();
      TDBAccessUtils.CheckConnection(TDBAccessUtils.MetaTDBAccessUtils.Instance, Result);
      Result.ReadOnly = false;
      Result.UniDirectional = true;
      Result.Options.SetFieldsReadOnly = true;
      Result.Options.QueryRecCount = false;
      return Result;
    }
    
    protected override void
    BackupObjects(string Query)
    {
      TGetTableAlterSQLSContext
      Context = default(TGetTableAlterSQLSContext);
      
      // CheckQuery runs before any SQL is assigned to FQuery.
      Context.Query = Query;
      CheckQuery();
      BackupTablesProcessor(ref Context, this);
    }
    
    /// <summary>
    /// An empty Query selects full-table mode over a list of tables; otherwise a single pass runs
    /// over the custom query.
    /// </summary>
    private static void
    BackupTablesProcessor(ref TGetTableAlterSQLSContext Context, TCustomMSDumpProcessor Self)
    {
      int
      i;
      int
      ToI;
      bool
      NeedManualQuote;
      string
      TableName;
      string
      Schema;
      string
      Database;
      
      if (string.IsNullOrEmpty(Context.Query))
      {
        TStringList
        Tables = null;
        
        try
        {
          Tables = new TStringList();
          Context.AlterTableSQL = new TStringList();
          // With no tables selected, every connection table is used and each name is quoted as a
          // plain name. Selected names may carry database and schema parts, so they are split and
          // normalized instead.
          if (Self.GetTables().Count == 0)
          {
            Self.GetConnection().GetTableNames(Tables, false);
            NeedManualQuote = true;
          }
          else
          {
            Tables.Assign(Self.GetTables());
            NeedManualQuote = false;
          }
          if (Self.FDisableConstraints)
          {
            // Returns one row per foreign-key column, ordered by constraint name and then ordinal
            // position. TableConstraintsSQLSProcessor relies on this order to group the columns of
            // each constraint. The query is prepared once and reopened per table with new
            // parameter values.
            Self.FQuery.SQL.Text = @"SELECT RC.CONSTRAINT_NAME, RC.UPDATE_RULE, RC.DELETE_RULE,
  FK.TABLE_SCHEMA FK_TABLE_SCHEMA, FK.TABLE_NAME FK_TABLE_NAME, FK.COLUMN_NAME FK_COLUMN_NAME,
  RK.TABLE_SCHEMA RK_TABLE_SCHEMA, RK.TABLE_NAME RK_TABLE_NAME, RK.COLUMN_NAME RK_COLUMN_NAME,
  sys_fk.is_not_for_replication
FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS RC LEFT JOIN
  INFORMATION_SCHEMA.KEY_COLUMN_USAGE FK ON RC.CONSTRAINT_NAME = FK.CONSTRAINT_NAME LEFT JOIN
  INFORMATION_SCHEMA.KEY_COLUMN_USAGE RK ON (RC.UNIQUE_CONSTRAINT_NAME = RK.CONSTRAINT_NAME AND FK.ORDINAL_POSITION = RK.ORDINAL_POSITION) LEFT JOIN
  sys.foreign_keys sys_fk ON RC.CONSTRAINT_NAME = sys_fk.name
WHERE FK.TABLE_SCHEMA = :Table_Schema
  AND FK.TABLE_NAME = :Table_Name
ORDER BY RC.CONSTRAINT_NAME, FK.ORDINAL_POSITION";
            Self.FQuery.Prepare();
            i = 0;
            ToI = Tables.Count - 1;
            if (i <= ToI)
            do
            {
              if (NeedManualQuote)
              {
                TableName = Tables[i];
                Schema = "";
              }
              else
              {
                Devart.Sdac.Units.OLEDBAccessUni.OLEDBSQLInfo.SplitObjectName(Tables[i], out Database, out Schema, out TableName);
                Schema = Self.SQLInfo().NormalizeName(Schema, false, true);
                TableName = Self.SQLInfo().NormalizeName(TableName, false, true);
              }
              // Connection table names get an empty schema, so they, like unqualified selected
              // names, fall back to dbo.
              if (string.IsNullOrEmpty(Schema))
                Schema = "dbo";
              TableConstraintsSQLSProcessor(ref Context, Self, TableName, Schema);
            }
            while (++i <= ToI);
          }
          
          i = 0;
          ToI = Tables.Count - 1;
          if (i <= ToI)
          do
          {
            if (NeedManualQuote)
              TableName = Self.QuoteName(Tables[i]);
            else
              TableName = Self.SQLInfo().NormalizeName(Tables[i], Self.FOwner.Options.QuoteNames, false);
            Self.DoBackupProgress(TableName, i, Tables.Count, 0);
            // TableCount is the divisor-side total passed to every progress report for this table.
            Context.TableCount = Tables.Count;
            TableDataSQLProcessor(ref Context, Self, TableName, i);
            Self.Add("");
          }
          while (++i <= ToI);
          // The queued ADD CONSTRAINT statements follow every table's data, so references are
          // restored only after all rows exist.
          if ((Self.FOwner.Options.GenerateHeader) && (Context.AlterTableSQL.Count > 0))
            Self.AddLineToSQL(@"-- 
-- Adding tables constraints
-- 

");
          Self.Add(Context.AlterTableSQL);
        }
        finally
        {
          // Both lists are owned here and released even when writing a table raises.
          Tables.Free();
          Context.AlterTableSQL.Free();
        }
      }
      else
      {
        string
        Indent;
        
        // Only a single selected table is used as the target name. With zero or several selections
        // the name stays empty, and TableDataSQLProcessor tries to resolve it from the query's
        // table info.
        if (Self.GetTables().Count == 1)
          Indent = Self.SQLInfo().NormalizeName(Self.GetTables()[0], Self.FOwner.Options.QuoteNames, false);
        else
          Indent = "";
        Self.DoBackupProgress(Indent, 0, 1, 0);
        Context.TableCount = 1;
        TableDataSQLProcessor(ref Context, Self, Indent, 0);
        Self.Add("");
      }
    }
    
    private static bool
    IsIdentity(TCustomMSDumpProcessor Self, TField Field)
    {
      bool
      Result;
      
      // The descriptor is cast to the OLE DB descriptor type, so a field from a dataset with
      // another descriptor type would fail the cast.
      Result = ((TOLEDBFieldDesc)(object)(Self.FQuery.GetFieldDesc(Field))).IsAutoIncrement;
      return Result;
    }
    
    public TCustomMSDumpProcessor(TDADump Owner)
    : base(Owner)
    {
    }
    
    /// <summary>
    /// Writes one table's section in four steps: it probes the columns with a never-true filter,
    /// writes the header and TRUNCATE, counts the rows, then reopens the real select and writes one
    /// INSERT per row.
    /// </summary>
    private static void
    TableDataSQLProcessor(ref TGetTableAlterSQLSContext Context, TCustomMSDumpProcessor Self, string TableName, int TableNum)
    {
      TTableDataContext
      DataContext = default(TTableDataContext);
      string
      SelectSQL;
      int
      RecordCount;
      StringBuilder
      sb;
      bool
      SaveIdentInsert;
      string
      ss = "";
      string
      InsertSQL;
      int
      i;
      int
      ToI;
      
      if (string.IsNullOrEmpty(Context.Query))
        SelectSQL = "SELECT * FROM " + TableName;
      else
        SelectSQL = Context.Query;
      Self.FQuery.SQL.Text = SelectSQL;
      // The 0=1 filter opens the query with no rows, which yields field metadata without reading
      // data.
      Self.FQuery.AddWhere("0=1");
      try
      {
        Self.FQuery.Open();
        if (string.IsNullOrEmpty(TableName) && (TDBAccessUtils.GetTablesInfo(TDBAccessUtils.MetaTDBAccessUtils.Instance, Self.FQuery).Count > 0))
          TableName = TDBAccessUtils.GetTablesInfo(TDBAccessUtils.MetaTDBAccessUtils.Instance, Self.FQuery)[0].TableName;
        // When identity insert is on and an identity field exists, the column list starts with
        // that column.
        if ((TDBAccessUtils.GetIdentityField(TDBAccessUtils.MetaTDBAccessUtils.Instance, Self.FQuery) != null) && (Self.FIdentityInsert))
          ss = Self.QuoteName(TDBAccessUtils.GetIdentityField(TDBAccessUtils.MetaTDBAccessUtils.Instance, Self.FQuery).Name);
        TDBAccessUtils.GetKeyAndDataFields(TDBAccessUtils.MetaTDBAccessUtils.Instance, Self.FQuery, out DataContext.KeyAndDataFields, false);
        
        i = 0;
        ToI = ((DataContext.KeyAndDataFields.DataFieldDescs != null) ? DataContext.KeyAndDataFields.DataFieldDescs.Length : 0) - 1;
        if (i <= ToI)
        do
        {
          // Auto-increment data fields are left out unless identity insert is on. If no column
          // qualifies, ss stays empty and the INSERT omits its column list.
          if (!((object)DataContext.KeyAndDataFields.DataFieldDescs[i] as TOLEDBFieldDesc).IsAutoIncrement || Self.FIdentityInsert)
          {
            if (ss == "")
              ss = Self.QuoteName(DataContext.KeyAndDataFields.DataFieldDescs[i].Name);
            else
              ss = ss + ", " + Self.QuoteName(DataContext.KeyAndDataFields.DataFieldDescs[i].Name);
          }
        }
        while (++i <= ToI);
      }
      finally
      {
        Self.FQuery.Close();
      }
      if (Self.FOwner.Options.GenerateHeader)
        Self.AddLineToSQL(Borland.Delphi.Units.System.LoadResString(typeof(Devart.Dac.Units.DAConsts), "Devart.Dac.DAConsts:SBHTableData"), new object[] { TableName });
      // AddDrop produces TRUNCATE rather than DROP, which leaves the table definition in place.
      if (Self.FOwner.Options.AddDrop)
        Self.Add("TRUNCATE TABLE " + TableName + ";");
      // The count uses TableName, not SelectSQL, so in custom-query mode it counts the resolved
      // table's rows. An empty name would yield invalid SQL.
      Self.FQuery.SQL.Text = "SELECT COUNT(*) FROM " + TableName;
      Self.FQuery.Execute();
      RecordCount = Self.FQuery.Fields[0].AsInteger;
      Self.DoBackupProgress(TableName, TableNum, Context.TableCount, 0);
      SaveIdentInsert = false;
      // An empty table gets only its header and TRUNCATE, with no IDENTITY_INSERT lines.
      if (RecordCount > 0)
      {
        // For example, table [T] with columns [A] and [B] gives "INSERT INTO [T]([A], [B])
        // VALUES", and each row then becomes "INSERT INTO [T]([A], [B]) VALUES (1, 'x');".
        if (ss == "")
          InsertSQL = TableName;
        else
          InsertSQL = TableName + '(' + ss + ')';
        InsertSQL = "INSERT INTO " + InsertSQL + " VALUES";
        Self.FQuery.SQL.Text = SelectSQL;
        Self.FQuery.Open();
        // The key/data fields are re-read from the reopened query, so the value writer uses the
        // descriptors of this open result.
        if (ss != "")
          TDBAccessUtils.GetKeyAndDataFields(TDBAccessUtils.MetaTDBAccessUtils.Instance, Self.FQuery, out DataContext.KeyAndDataFields, false);
        // The first identity field found triggers SET IDENTITY_INSERT ON. SaveIdentInsert then
        // ensures OFF is written after the rows.
        if (Self.FIdentityInsert)
        {
          i = 0;
          ToI = Self.FQuery.FieldCount - 1;
          if (i <= ToI)
          do
          {
            if (IsIdentity(Self, Self.FQuery.Fields[i]))
            {
              Self.Add(Devart.Dac.Units.MemUtils._Format("SET IDENTITY_INSERT %s ON;", new object[] { TableName }));
              SaveIdentInsert = true;
              break;
            }
          }
          while (++i <= ToI);
        }
        sb = new StringBuilder();
        try
        {
          while (!Self.FQuery.Eof)
          {
            // The percentage is RecNo*100/RecordCount truncated to int; for example, record 25 of
            // 200 gives 2500/200 = 12.5, reported as 12.
            Self.DoBackupProgress(TableName, TableNum, Context.TableCount, (int)(((double)(Self.FQuery.RecNo * 100)) / RecordCount));
            // One builder is reused for every row and reset to empty before each INSERT.
            sb.Length = 0;
            sb.Append(InsertSQL);
            sb.Append(" (");
            TableDataSQLSProcessor(ref DataContext, Self, sb);
            sb.Append(");");
            Self.Add(sb.ToString());
            Self.FQuery.Next();
          }
        }
        finally
        {
          Borland.Delphi.TObjectHelper.Free(sb);
        }
      }
      if (SaveIdentInsert)
        Self.Add(Devart.Dac.Units.MemUtils._Format("SET IDENTITY_INSERT %s OFF;", new object[] { TableName }));
    }
    
    /// <summary>
    /// Writes one row's comma-separated values. Without data field descriptors it walks every query
    /// field, skipping identities unless identity insert is on. Otherwise it writes the identity
    /// field first, then the data fields, mirroring how TableDataSQLProcessor built the column
    /// list.
    /// </summary>
    private static void
    TableDataSQLSProcessor(ref TTableDataContext Context, TCustomMSDumpProcessor Self, StringBuilder sb)
    {
      TFieldValuesContext
      ValuesContext = default(TFieldValuesContext);
      bool
      NoFieldsDescs;
      int
      i;
      int
      ToI;
      
      ValuesContext.sb = sb;
      ValuesContext.sbOldLen = ValuesContext.sb.Length;
      NoFieldsDescs = (Context.KeyAndDataFields.DataFieldDescs != null) ? Context.KeyAndDataFields.DataFieldDescs.Length == 0 : true;
      
      if (NoFieldsDescs)
      {
        i = 0;
        ToI = Self.FQuery.FieldCount - 1;
        if (i <= ToI)
        do
        {
          if (!IsIdentity(Self, Self.FQuery.Fields[i]) || Self.FIdentityInsert)
            FieldDataSQLProcessor(Self, ref ValuesContext, (object)(Self.FQuery.GetFieldDesc(Self.FQuery.Fields[i])) as TOLEDBFieldDesc);
        }
        while (++i <= ToI);
      }
      else
      {
        if ((TDBAccessUtils.GetIdentityField(TDBAccessUtils.MetaTDBAccessUtils.Instance, Self.FQuery) != null) && Self.FIdentityInsert)
          FieldDataSQLProcessor(Self, ref ValuesContext, (object)(TDBAccessUtils.GetIdentityField(TDBAccessUtils.MetaTDBAccessUtils.Instance, Self.FQuery)) as TOLEDBFieldDesc);
        
        i = 0;
        ToI = ((Context.KeyAndDataFields.DataFieldDescs != null) ? Context.KeyAndDataFields.DataFieldDescs.Length : 0) - 1;
        if (i <= ToI)
        do
        {
          if (!((object)Context.KeyAndDataFields.DataFieldDescs[i] as TOLEDBFieldDesc).IsAutoIncrement || Self.FIdentityInsert)
            FieldDataSQLProcessor(Self, ref ValuesContext, (object)(Context.KeyAndDataFields.DataFieldDescs[i]) as TOLEDBFieldDesc);
        }
        while (++i <= ToI);
      }
    }
    
    private static void
    FieldDataSQLProcessor(TCustomMSDumpProcessor Self, ref TFieldValuesContext Context, TOLEDBFieldDesc FieldDesc)
    {
      object
      v;
      TField
      f;
      
      // If the length changed since sbOldLen, a value has already been written, so this one needs
      // a leading comma.
      if (Context.sbOldLen != Context.sb.Length)
        Context.sb.Append(", ");
      f = Self.FQuery.GetField(FieldDesc);
      v = f.AsVariant;
      // An empty or null variant, or a null field, becomes the literal NULL; every other value is
      // formatted by AppendFieldValue.
      if (Borland.Vcl.Units.Variants.VarIsEmpty(v) || Borland.Vcl.Units.Variants.VarIsNull(v) || f.IsNull)
        Context.sb.Append("NULL");
      else
        AppendFieldValue(Self, f, FieldDesc, Context.sb);
    }
    
    /// <summary>
    /// Writes DROP CONSTRAINT lines straight into the script and queues the matching ADD CONSTRAINT
    /// statements in AlterTableSQL.
    /// </summary>
    private static void
    TableConstraintsSQLSProcessor(ref TGetTableAlterSQLSContext Context, TCustomMSDumpProcessor Self, string TableName, string Schema)
    {
      Self.FQuery.ParamByName("Table_Schema").AsString = Schema;
      Self.FQuery.ParamByName("Table_Name").AsString = TableName;
      Self.FQuery.Open();
      while (!Self.FQuery.Eof)
      {
        string
        FieldList;
        string
        RefTableFields;
        string
        CheckNotForReplication;
        string
        ParentTable;
        string
        ConstraintName;
        string
        UpdateAction;
        string
        DeleteAction;
        
        ConstraintName = Self.FQuery.FieldByName("CONSTRAINT_NAME").AsString;
        UpdateAction = Self.FQuery.FieldByName("UPDATE_RULE").AsString;
        DeleteAction = Self.FQuery.FieldByName("DELETE_RULE").AsString;
        ParentTable = Self.QuoteName(Self.FQuery.FieldByName("RK_TABLE_SCHEMA").AsString) + "." + Self.QuoteName(Self.FQuery.FieldByName("RK_TABLE_NAME").AsString);
        FieldList = "";
        RefTableFields = "";
        if (Self.FQuery.FieldByName("is_not_for_replication").AsBoolean)
          CheckNotForReplication = " NOT FOR REPLICATION;";
        else
          CheckNotForReplication = ";";
        // Consumes consecutive rows that share one constraint name, building two parallel column
        // lists. FQuery is left on the next constraint's first row for the outer loop. For
        // example, FK_X over A and B referencing C and D gives "[A], [B]" and "[C], [D]".
        do
        {
          if (FieldList != "")
            FieldList = FieldList + ", ";
          FieldList = FieldList + Self.QuoteName(Self.FQuery.FieldByName("FK_COLUMN_NAME").AsString);
          if (RefTableFields != "")
            RefTableFields = RefTableFields + ", ";
          RefTableFields = RefTableFields + Self.QuoteName(Self.FQuery.FieldByName("RK_COLUMN_NAME").AsString);
          Self.FQuery.Next();
        }
        while ((!Self.FQuery.Eof) && (ConstraintName == Self.FQuery.FieldByName("CONSTRAINT_NAME").AsString));
        // AlterTableSQL stays empty until the first constraint is queued, so this header is
        // written once, before the first DROP across all tables.
        if ((Self.FOwner.Options.GenerateHeader) && (Context.AlterTableSQL.Count == 0))
          Self.AddLineToSQL(@"-- 
-- Droping tables constraints
-- 

");
        string
        ForeignKeys;
        
        ForeignKeys = "ALTER TABLE " + Self.QuoteName(Schema) + "." + Self.QuoteName(TableName) + " DROP CONSTRAINT " + Self.QuoteName(ConstraintName) + ";";
        Self.AddLineToSQL(ForeignKeys);
        Self.Add("");
        ForeignKeys = "ALTER TABLE " + Self.QuoteName(Schema) + "." + Self.QuoteName(TableName) + " WITH CHECK ADD CONSTRAINT " + Self.QuoteName(ConstraintName) + " FOREIGN KEY(" + FieldList + ")" + "\r\n" + "REFERENCES " + ParentTable + " (" + RefTableFields + ")";
        // The ON UPDATE and ON DELETE clause is added when either rule differs from NO ACTION, and
        // it always carries both rules.
        if ((UpdateAction != "NO ACTION") || (DeleteAction != "NO ACTION"))
          ForeignKeys = ForeignKeys + "\r\n" + "ON UPDATE " + UpdateAction + " ON DELETE " + DeleteAction;
        ForeignKeys = ForeignKeys + CheckNotForReplication;
        Context.AlterTableSQL.Add(ForeignKeys);
        Context.AlterTableSQL.Add("");
      }
      Self.FQuery.Close();
    }
    
    /// <summary>
    /// Property 105 sets FIdentityInsert and 106 sets FDisableConstraints. Any other number fails a
    /// Trace assertion and returns false.
    /// </summary>
    public override bool
    SetProp(int Prop, object Value)
    {
      bool
      Result;
      
      Result = true;
      switch (Prop)
      {
        case 105:
          FIdentityInsert = Convert.ToBoolean(Value);
          break;
        case 106:
          FDisableConstraints = Convert.ToBoolean(Value);
          break;
        default:
          Trace.Assert(false, Borland.Vcl.Units.SysUtils.IntToStr(Prop));
          Result = false;
          break;
      }
      return Result;
    }
    
    /// <summary>
    /// Mirrors SetProp: it reads the same two property numbers and rejects all others the same way.
    /// </summary>
    public override bool
    GetProp(int Prop, ref object Value)
    {
      bool
      Result;
      
      Result = true;
      switch (Prop)
      {
        case 105:
          Value = FIdentityInsert;
          break;
        case 106:
          Value = FDisableConstraints;
          break;
        default:
          Trace.Assert(false, Borland.Vcl.Units.SysUtils.IntToStr(Prop));
          Result = false;
          break;
      }
      return Result;
    }
    
    static TCustomMSDumpProcessor()
    {
      // Forces MSServicesUni's static initialization to run before this class is first used.
      RuntimeHelpers.RunClassConstructor(typeof(Devart.Sdac.Units.MSServicesUni).TypeHandle);
    }
  }
}
