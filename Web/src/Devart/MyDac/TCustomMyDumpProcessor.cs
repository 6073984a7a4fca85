/*
 * Turns connection metadata and table rows into a MySQL dump script by passing text lines to Add.
 * BackupObjects drives each run: it wraps output in AddSettings and RestoreSettings, resolves
 * which objects to dump and whether each is a view, then calls ProcessTable for each one or for a
 * single query. ProcessTable writes a DROP and CREATE part from SHOW CREATE TABLE and a data part
 * made of INSERT/REPLACE statements, one row each or several rows packed into one statement. The
 * Query, IConnection, MyQueryView, KeyAndDataFields and CurrentRowSB fields hold state shared
 * across these calls during one run. The dump options are read and written as numbered properties
 * through SetProp and GetProp.
 */
namespace Devart.MyDac {
  using System.Text;
  using System.Runtime.CompilerServices;
  using Borland.Delphi;
  using Borland.Delphi.Units;
  using Borland.Vcl;
  using Borland.Vcl.Units;
  using Devart.Dac;
  using Devart.MyDac.Units;

  [TUnitName("Devart.MyDac.MyServicesUni")]
  public partial class TCustomMyDumpProcessor : TDADumpProcessor {
    /// <summary>
    /// Dump options that SetProp and GetProp read and write by property id; only FBackupData starts
    /// as true, set in the constructor.
    /// </summary>
    protected internal bool FBackupTables;
    protected internal bool FBackupViews;
    protected internal bool FBackupData;
    protected internal bool FAddLock;
    protected internal bool FDisableKeys;
    protected internal bool FHexBlob;
    protected internal bool FUseExtSyntax;
    protected internal bool FUseDelayedIns;
    protected internal string FCharset;
    protected internal int FCommitBatchSize;
    protected internal _TMyInsertType FInsertType;

    /// <summary>
    /// Working state for one BackupObjects run: Query is the user's SELECT, or empty to dump whole
    /// tables, and TableCount is the total used in progress reports.
    /// </summary>
    string Query;
    TMySQLConnection IConnection;
    int TableCount;
    /// <summary>
    /// Holds the last SHOW TABLE STATUS result so GetIsView can reuse it; created on first need and
    /// freed at the end of BackupObjects.
    /// </summary>
    TCustomDADataSet MyQueryView;
    TKeyAndDataFields KeyAndDataFields;
    bool NeedBackslashes;
    /// <summary>
    /// Row buffer and the length it had once the row prefix was written, set before each row's
    /// ProcessField calls.
    /// </summary>
    StringBuilder CurrentRowSB;
    int OldCurrentRowSBLen;

#region Protected methods

    /// <summary>
    /// Read-only, one-way and uncached, so rows stream forward, and BLOBs are read with each row
    /// rather than deferred.
    /// </summary>
    protected override TCustomDADataSet CreateQuery() {
      TCustomDADataSet result;

      result = GetConnection().CreateDataSet();
      TDBAccessUtils.CheckConnection(TDBAccessUtils.IMySQLServices, result);
      result.ReadOnly = true;
      result.UniDirectional = true;
      TDBAccessUtils.GetIRecordSet(TDBAccessUtils.IMySQLServices, result).SetProp((int)RecordSetProps.rpCached, false);
      result.Options.QueryRecCount = false;
      result.Options.LongStrings = false;
      TDBAccessUtils.GetIRecordSet(TDBAccessUtils.IMySQLServices, result).SetProp((int)RecordSetProps.rpDeferredBlobRead, false);
      TDBAccessUtils.GetIRecordSet(TDBAccessUtils.IMySQLServices, result).SetProp((int)RecordSetProps.rpUseIndexFields, false);
      return result;
    }

    /// <summary>
    /// Stores the old character set variables before SET NAMES so RestoreSettings can put them
    /// back. Lines use MySQL's versioned comment form, which runs only on servers new enough for
    /// the number it carries.
    /// </summary>
    protected override void AddSettings() {
      object v = null;

      TMySQLConnection FConnection = TDBAccessUtils.GetIConnection(TDBAccessUtils.IMySQLServices, GetConnection()) as TMySQLConnection;

      FConnection.GetProp((int)ConnProps.prStored_Charset_Is_UTF8, ref v);
      // A stored UTF-8 charset is written as utf8; otherwise the connection's charset name is used
      // as is.
      if (VariantHelper.op_Implicit(v))
        FCharset = "utf8";
      else {
        FConnection.GetProp((int)ConnProps.prCharset, ref v);
        FCharset = VariantHelper.op_Implicit(v);
      }
      if (System.StrComp(FCharset, "") != 0) {
        Add("/*!40101 SET @OLD_CHARACTER_SET_CLIENT=@@CHARACTER_SET_CLIENT */;");
        Add("/*!40101 SET @OLD_CHARACTER_SET_RESULTS=@@CHARACTER_SET_RESULTS */;");
        Add("/*!40101 SET @OLD_COLLATION_CONNECTION=@@COLLATION_CONNECTION */;");
        Add("/*!40101 SET NAMES " + FCharset + " */;");
      }

      // Foreign key checks are turned off while anything is dumped, so tables can be loaded in any
      // order when the script is replayed.
      if (FBackupTables || FBackupData || FBackupViews)
        Add("/*!40014 SET @OLD_FOREIGN_KEY_CHECKS=@@FOREIGN_KEY_CHECKS, FOREIGN_KEY_CHECKS=0 */;");
    }

    /// <summary>
    /// Uses the same conditions as AddSettings, so each SET there gets its matching restore as long
    /// as FCharset and the flags do not change between the two calls.
    /// </summary>
    protected override void RestoreSettings() {
      if (FBackupTables || FBackupData || FBackupViews)
        Add("/*!40014 SET FOREIGN_KEY_CHECKS=@OLD_FOREIGN_KEY_CHECKS */;");
      if (System.StrComp(FCharset, "") != 0) {
        Add("/*!40101 SET CHARACTER_SET_CLIENT=@OLD_CHARACTER_SET_CLIENT */;");
        Add("/*!40101 SET CHARACTER_SET_RESULTS=@OLD_CHARACTER_SET_RESULTS */;");
        Add("/*!40101 SET COLLATION_CONNECTION=@OLD_COLLATION_CONNECTION */;");
      }
    }

    protected override void BackupObjects(string Query) {
      int TableNum;
      string TableName;

      this.Query = Query;
      IConnection = TDBAccessUtils.GetIConnection(TDBAccessUtils.IMySQLServices, GetConnection()) as TMySQLConnection;
      CheckQuery();

      if (FBackupTables || FBackupData || FBackupViews) {
        MyQueryView = null;
        try {
          // An empty Query means dumping whole objects, taken from the configured list or, if that
          // is empty, from every table the connection reports.
          if (System.StrComp(Query, "") == 0) {
            TStringList Tables = null;

            try {
              Tables = new TStringList();
              bool FromConnection;
              if (GetTables().Count == 0) {
                GetConnection().GetTableNames(Tables, false);
                FromConnection = true;
              } else {
                Tables.Assign(GetTables());
                FromConnection = false;
              }

              for (TableNum = 0; TableNum <= Tables.Count - 1; TableNum++) {
                // Names from the connection are quoted; names from the user's list are normalized
                // instead, so they are not quoted a second time.
                if (FromConnection)
                  Tables.set_Strings(TableNum, QuoteName(Tables.get_Strings(TableNum)));
                else
                  Tables.set_Strings(TableNum, SQLInfo().NormalizeName(Tables.get_Strings(TableNum), FOwner.Options.QuoteNames, false));
                // The Objects slot of each entry holds its boolean view flag, which the loops
                // below read back.
                Tables.set_Objects(TableNum, GetIsView(Tables.get_Strings(TableNum)));
              }

              // Pass 0 dumps tables and pass 1 dumps views, so every view comes after all tables
              // in the script.
              for (int reprange = 0; reprange <= 1; reprange++)
              {
                for (TableNum = 0; TableNum <= Tables.Count - 1; TableNum++)
                {
                  if ((bool)Tables.get_Objects(TableNum) == (reprange != 0))
                  {
                    // Together with the next test: a table is dumped when structure or data is
                    // requested, a view only when FBackupViews is set.
                    if (FBackupTables || FBackupData || (bool)Tables.get_Objects(TableNum))
                    {
                      if ((FBackupViews) || !(bool)Tables.get_Objects(TableNum)) {
                        TableName = Tables.get_Strings(TableNum);
                        DoBackupProgress(TableName, TableNum, Tables.Count, 0);
                        TableCount = Tables.Count;
                        ProcessTable(TableName, TableNum, (bool)Tables.get_Objects(TableNum));
                        Add("");
                      }
                    }
                  }
                }
              }
            } finally {
              Tables.Free();
            }
          } else {
            // A custom query is dumped as one object; ProcessTable works out its table name from
            // the query's metadata.
            TableCount = 1;
            
            ProcessTable("", 0, false);
            Add("");
          }
        } finally {
          TObjectHelper.Free(MyQueryView);
        }
      }
    }

    /// <summary>
    /// Answers through SHOW TABLE STATUS, where a view has an empty Engine column. Servers older
    /// than version 5 and empty names always give false. For "db.v1" the name is split into db and
    /// v1; without a database part, the connection's current database is used.
    /// </summary>
    bool GetIsView(string TableName) {
      bool result;
      object v = null;

      result = false;
      if ((IConnection.ServerPrimaryVer >= 5) && (System.StrComp(TableName, "") != 0)) {
        {
          string DatabaseName;

          MyClassesUni.MySQLInfo.SplitObjectName(TableName, out DatabaseName, out TableName);
          DatabaseName = MyClassesUni.MySQLInfo.NormalizeName(DatabaseName, false, true);
          TableName = MyClassesUni.MySQLInfo.NormalizeName(TableName, false, true);
          if (MyQueryView == null) {
            MyQueryView = GetConnection().CreateDataSet();
            MyQueryView.ReadOnly = true;
          }
          if (System.StrComp(DatabaseName, "") == 0) {
            IConnection.GetProp((int)ConnProps.prDatabase, ref v);
            DatabaseName = VariantHelper.op_Implicit(v);
          }
          string s;

          s = "SHOW TABLE STATUS FROM " + QuoteName(DatabaseName);
          // Reruns the status query only when the database changes, so a run of tables from one
          // database costs one query.
          if (System.StrComp(s, SysUtils.TrimRight(MyQueryView.SQL.Text)) != 0) {
            MyQueryView.Close();
            MyQueryView.SQL.Text = s;
            MyQueryView.Open();
          }
          if (MyQueryView.LocateEx("Name", VariantHelper.op_Implicit(TableName), TLocateExOptions.lxCaseInsensitive)) {
            result = System.StrComp(MyQueryView.FieldByName("Engine").AsString, "") == 0;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Writes the structure part and then the data part for one object. With a custom Query,
    /// GetTableInfo first supplies the table name, view flag and column list.
    /// </summary>
    protected void ProcessTable(string TableName, int TableNum, bool IsView) {
      string SQLSelect1 = null;
      string KeyList = "";
      string p;
      string OriginalTableName = null;
      object v = null;

      KeyAndDataFields = default(TKeyAndDataFields);
      if (System.StrComp(Query, "") != 0) {
        SQLSelect1 = Query;
        GetTableInfo(SQLSelect1, ref TableName, ref IsView, ref KeyList);
      }
      if ((FBackupTables && !IsView) | (FBackupViews && IsView)) {
        {
          bool OneSchema;
          string SchemaName;
          int r;

          OneSchema = false;
          // For a qualified name whose schema is not the connection's current database, the name
          // is rewritten as `schema`.`table` and that form is put into the CREATE text as well.
          r = System.Pos(".", TableName);
          if (r != 0) {
            SchemaName = SQLInfo().UnQuote(System.Copy(TableName, 1, r - 1));
            IConnection.GetProp((int)ConnProps.prDatabase, ref v);
            if (System.StrComp(SchemaName, VariantHelper.op_Implicit(v)) != 0) {
              OneSchema = true;
              OriginalTableName = '`'+SQLInfo().UnQuote(System.Copy(TableName, r + 1, TableName.Length - r))+"`";
              TableName = "`" + SchemaName + "`" + '.' + OriginalTableName;
            }
          }

          if (FBackupTables || FBackupViews) {
            if (FOwner.Options.GenerateHeader)
              AddLineToSQL(System.LoadResString(typeof(MyConstsUni), "Devart.MyDac.MyConstsUni:SBHTableStruct"), new object[] { TableName });

            if (FOwner.Options.AddDrop) {
              if (IsView)
                Add("DROP VIEW IF EXISTS " + TableName + ';');
              else
                Add("DROP TABLE IF EXISTS " + TableName + ';');
            }

            FQuery.SQL.Text = "SHOW CREATE TABLE " + TableName;
            FQuery.Execute();
            // The second column of SHOW CREATE TABLE holds the statement; newlines become CRLF.
            // With default flags StringReplace changes only the first case-sensitive match, so
            // "CREATE TABLE `t1`" turns into "CREATE TABLE `other`.`t1`".
            p = FQuery.Fields.get_Fields(1).AsString + ';';
            p = SysUtils.StringReplace(p, ("\n"), ("\r\n"), TReplaceFlags.rfReplaceAll);
            if (OneSchema)
              p = SysUtils.StringReplace(p, OriginalTableName, TableName, default(TReplaceFlags));
            AddLineToSQL(p);
            Add("");
          }
          DoBackupProgress(TableName, TableNum, TableCount, 0);
        }
      }

      if (FBackupData && !IsView) {
        int RecordCount;
        StringBuilder SB;
        string InsertSQLPart = null;

        if (FOwner.Options.GenerateHeader)
          AddLineToSQL(System.LoadResString(typeof(MyConstsUni), "Devart.MyDac.MyConstsUni:SBHTableData"), new object[] { TableName });

        // Without a structure part no DROP was written, so existing rows are cleared with TRUNCATE
        // instead.
        if (FOwner.Options.AddDrop && !FBackupTables)
          Add("TRUNCATE TABLE " + TableName + ';');

        // The row count drives the progress percent and lets empty tables skip the LOCK, key and
        // INSERT output.
        FQuery.SQL.Text = "SELECT COUNT(*) FROM " + TableName;
        FQuery.Execute();
        RecordCount = FQuery.Fields.get_Fields(0).AsInteger;

        DoBackupProgress(TableName, TableNum, TableCount, 0);
        if (RecordCount > 0) {
          // Table locks are left out when delayed inserts are used.
          if (FAddLock && !FUseDelayedIns)
            Add("LOCK TABLES " + TableName + " WRITE;");

          if (FDisableKeys)
            Add("/*!40000 ALTER TABLE " + TableName + " DISABLE KEYS */;");

          if (System.StrComp(Query, "") == 0) {
            SQLSelect1 = "SELECT * FROM " + TableName;
          } else {
            SQLSelect1 = Query;
          }

          FQuery.SQL.Text = SQLSelect1;
          FQuery.Execute();

          // With CompleteInsert, every INSERT names its columns. FQuery is already open here, so
          // GetTableInfo reads its metadata without reopening or closing it.
          if (System.StrComp(Query, "") == 0 && FOwner.Options.CompleteInsert)
            GetTableInfo(SQLSelect1, ref TableName, ref IsView, ref KeyList);

          switch (FInsertType) {
          
            case _TMyInsertType._itInsert:
              if (FUseDelayedIns)
                InsertSQLPart = "INSERT DELAYED INTO ";
              else
                InsertSQLPart = "INSERT INTO ";
              break;

            case _TMyInsertType._itInsertIgnore:
              if (FUseDelayedIns)
                InsertSQLPart = "INSERT DELAYED IGNORE INTO ";
              else
                InsertSQLPart = "INSERT IGNORE INTO ";
              break;

            case _TMyInsertType._itReplaceInto:
              if (FUseDelayedIns)
                InsertSQLPart = "REPLACE DELAYED INTO ";
              else
                InsertSQLPart = "REPLACE INTO ";
              break;

            default:
              System.Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyServices.pas", 1787);
              break;
          }

          if (System.StrComp(KeyList, "") == 0) {
            InsertSQLPart = InsertSQLPart + TableName + " VALUES";
          } else {
            InsertSQLPart = InsertSQLPart + TableName + "(" + KeyList + ") VALUES";
          }

          // When a column list exists, values are written in the order of DataFieldDescs so they
          // line up with the names in KeyList.
          if (System.StrComp(KeyList, "") != 0) {
            TDBAccessUtils.GetKeyAndDataFields(TDBAccessUtils.IMySQLServices, FQuery, out KeyAndDataFields, false);
          }

          // Read again for each table, so the connection's current escaping mode applies to the
          // values.
          IConnection.GetProp((int)ConnProps.prNeedsBackslashesInSQL, ref v);
          NeedBackslashes = VariantHelper.op_Implicit(v);

          SB = new StringBuilder();
          try {
            if (!FUseExtSyntax) {
              while (!FQuery.Eof) {
                // Percent is RecNo*100/RecordCount rounded; row 1 of 3 gives 33.
                DoBackupProgress(TableName, TableNum, TableCount, (int)System.Round((double)(FQuery.RecNo * 100) / (double)(RecordCount)));
                // BEGIN is written when RecNo mod size is 1 and COMMIT once the next RecNo reaches
                // that point or the data ends; with size 3 and RecNo 1 to 5 this gives BEGIN
                // before 1 and 4, and COMMIT after 3 and after 5.
                if (FCommitBatchSize > 0) {
                  if ((FQuery.RecNo % FCommitBatchSize) == 1) {
                    Add("BEGIN;");
                  }
                }
                SB.Length = 0;
                // The leading part of the statement is written whole for the
                // one-row-per-statement form.
                SB.Append(System.Copy(SysUtils.TrimRight(InsertSQLPart), 1, InsertSQLPart.Length));
                SB.Append(" (");
                CurrentRowSB = SB;
                OldCurrentRowSBLen = CurrentRowSB.Length;
                if (KeyAndDataFields.DataFieldDescs == null || KeyAndDataFields.DataFieldDescs.Length == 0) {
                  for (int colrange = 0; colrange <= FQuery.FieldCount - 1; colrange++)
                    ProcessField(FQuery.Fields.get_Fields(colrange));
                } else {
                  for (int colrange2 = 0; colrange2 <= KeyAndDataFields.DataFieldDescs.Length - 1; colrange2++)
                    ProcessField(FQuery.GetField(KeyAndDataFields.DataFieldDescs[colrange2]));
                }
                SB.Append(");");
                Add(SB.ToString());
                FQuery.Next();
                if (FCommitBatchSize > 0) {
                  if (((FQuery.RecNo % FCommitBatchSize) == 1) || FQuery.Eof) {
                    Add("COMMIT;");
                  }
                }
              }
            } else {
              {
                // BATCHED INSERT
                int QueryLen;
                // In the multi-row form, the header goes on its own line and each row is one "
                // (...)" line ending in a comma, or a semicolon for the statement's last row.
                bool StartNewQuery;

                QueryLen = 0;
                StartNewQuery = true;
                
                while (!FQuery.Eof) {
                  DoBackupProgress(TableName, TableNum, TableCount, (int)System.Round((double)(FQuery.RecNo * 100) / (double)(RecordCount)));
                  if (StartNewQuery) {
                    if (FCommitBatchSize > 0) {
                      Add("BEGIN;");
                    }
                    Add((InsertSQLPart));
                    // The 2 counts the line break after each line.
                    QueryLen = (InsertSQLPart == null ? 0 : InsertSQLPart.Length) + 2;
                    StartNewQuery = false;
                  }
                  SB.Length = 0;
                  SB.Append("  (");
                  CurrentRowSB = SB;
                  OldCurrentRowSBLen = CurrentRowSB.Length;
                  if (KeyAndDataFields.DataFieldDescs == null || KeyAndDataFields.DataFieldDescs.Length == 0) {
                     for (int colrange = 0; colrange <= FQuery.FieldCount - 1; colrange++)
                       ProcessField(FQuery.Fields.get_Fields(colrange));
                  } else {
                    for (int colrange2 = 0; colrange2 <= KeyAndDataFields.DataFieldDescs.Length - 1; colrange2++)
                      ProcessField(FQuery.GetField(KeyAndDataFields.DataFieldDescs[colrange2]));
                  }
                  SB.Append(')');
                  FQuery.Next();
                  QueryLen += (SB.Length + 2);
                  // A statement is closed at the end of the data or once its length passes 16384
                  // minus twice the current row's length, leaving room for a row of similar size.
                  // A 30-character header gives 32; a 100-character row brings it to 134, well
                  // under 16184, so a comma follows.
                  if (FQuery.Eof || (QueryLen > (16384 - (2 * SB.Length)))) {
                    StartNewQuery = true;
                    SB.Append(';');
                    // Here one BEGIN/COMMIT pair wraps each multi-row statement; the batch size
                    // matters only through being above zero.
                    if (FCommitBatchSize > 0) {
                      SB.Append("\r\nCOMMIT;");
                    }
                  } else {
                    SB.Append(',');
                  }
                  Add((SB.ToString()));
                }
              }
            }
          } finally {
            TObjectHelper.Free(SB);
          }

          // These closing lines pair with the DISABLE KEYS and LOCK TABLES lines above, under the
          // same conditions.
          if (FDisableKeys)
            Add("/*!40000 ALTER TABLE " + TableName + " ENABLE KEYS */;");

          if (FAddLock && !FUseDelayedIns)
            Add("UNLOCK TABLES;");
        }
      }

    }

    /// <summary>
    /// Gets result metadata by opening the query with an added 0=1 condition when it is not already
    /// open, so no rows are fetched. It closes FQuery only if it opened it, which keeps
    /// ProcessTable's open data cursor usable. The table name is filled in only when empty, and
    /// column names are added to List with commas, for example id, `order date`.
    /// </summary>
    void GetTableInfo(string SQLSelect1, ref string TableName, ref bool IsView, ref string List) {
      bool WasActive = FQuery.Active;

      try {
        if (!FQuery.Active) {
          FQuery.SQL.Text = SQLSelect1;
          FQuery.AddWhere("0=1");
          FQuery.Open();
        }
        if (System.StrComp(TableName, "") == 0 && TDBAccessUtils.GetTablesInfo(TDBAccessUtils.IMySQLServices, FQuery).Count > 0) {
          // The first table in the query's table info is the one treated as the dump target.
          TableName = QuoteName(TDBAccessUtils.GetTablesInfo(TDBAccessUtils.IMySQLServices, FQuery).get_Items(0).TableName);
          IsView = GetIsView(TableName);
          DoBackupProgress(TableName, 0, 1, 0);
        }
        TDBAccessUtils.GetKeyAndDataFields(TDBAccessUtils.IMySQLServices, FQuery, out KeyAndDataFields, false);
        int FieldCount = KeyAndDataFields.DataFieldDescs == null ? 0 : KeyAndDataFields.DataFieldDescs.Length;
        for (int FieldNum = 0; FieldNum <= FieldCount - 1; FieldNum++) {
          string FieldName = KeyAndDataFields.DataFieldDescs[FieldNum].Name;
          if (MyClassesUni.MySQLInfo.QuotesNeeded(FieldName))
            FieldName = "`" + FieldName + "`";
          if (System.StrComp(List, "") == 0)
            List = FieldName;
          else
            List = List + ", " + FieldName;
        }
      } finally {
        if (!WasActive)
          FQuery.Close();
      }
    }

#endregion Protected methods

#region Public methods

  /// <summary>
  /// Data backup is on by default; table, view and every other option start false or zero.
  /// </summary>
  public TCustomMyDumpProcessor(TDADump Owner) : 
    base(Owner) {
    FBackupData = true;
  }

  /// <summary>
  /// Stores each known property id in its field and returns true; an unknown id triggers an
  /// assertion carrying the id and returns false.
  /// </summary>
  public override bool SetProp(int Prop, object Value) {
    bool result;

    result = true;
    switch (Prop) {

	    case (int)DumpProps.dpBackupTables:
        FBackupTables = VariantHelper.op_Implicit(Value);
      break;

	    case (int)DumpProps.dpBackupViews:
        FBackupViews = VariantHelper.op_Implicit(Value);
      break;

	    case (int)DumpProps.dpBackupData:
        FBackupData = VariantHelper.op_Implicit(Value);
      break;

	    case (int)MyDumpProps.dpAddLOCK:
        FAddLock = VariantHelper.op_Implicit(Value);
      break;

	    case (int)MyDumpProps.dpDisableKeys:
        FDisableKeys = VariantHelper.op_Implicit(Value);
      break;

	    case (int)MyDumpProps.dpHexBLOB:
        FHexBlob = VariantHelper.op_Implicit(Value);
      break;

	    case (int)MyDumpProps.dpUseExtInsertSyntax:
        FUseExtSyntax = VariantHelper.op_Implicit(Value);
      break;

	    case (int)MyDumpProps.dpUseDelayedInserts:
        FUseDelayedIns = VariantHelper.op_Implicit(Value);
      break;

    case (int)MyDumpProps.dpCommitBatchSize:
      FCommitBatchSize = VariantHelper.op_Implicit(Value);
      break;

    case (int)MyDumpProps.dpInsertType:
      // The insert type is cast straight from the value, not converted through VariantHelper like
      // the other properties.
      FInsertType = (_TMyInsertType)Value;
      break;
      
      default:
        System.Assert(SysUtils.IntToStr(Prop), "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyServices.pas", 1379);
        result = false;
        break;
    }
    return result;
  }

  /// <summary>
  /// Reads the fields back in the same id-to-field mapping that SetProp uses, and treats unknown
  /// ids the same way.
  /// </summary>
  public override bool GetProp(int Prop, ref object Value) {
    bool result;

    result = true;
    switch (Prop) {

	    case (int)DumpProps.dpBackupTables:
        Value = VariantHelper.op_Implicit(FBackupTables);
      break;

	    case (int)DumpProps.dpBackupViews:
        Value = VariantHelper.op_Implicit(FBackupViews);
      break;

	    case (int)DumpProps.dpBackupData:
        Value = VariantHelper.op_Implicit(FBackupData);
      break;

	    case (int)MyDumpProps.dpAddLOCK:
        Value = VariantHelper.op_Implicit(FAddLock);
      break;

	    case (int)MyDumpProps.dpDisableKeys:
        Value = VariantHelper.op_Implicit(FDisableKeys);
      break;

	    case (int)MyDumpProps.dpHexBLOB:
        Value = VariantHelper.op_Implicit(FHexBlob);
      break;

	    case (int)MyDumpProps.dpUseExtInsertSyntax:
        Value = VariantHelper.op_Implicit(FUseExtSyntax);
      break;

	    case (int)MyDumpProps.dpUseDelayedInserts:
        Value = VariantHelper.op_Implicit(FUseDelayedIns);
      break;

      case (int)MyDumpProps.dpCommitBatchSize:
        Value = VariantHelper.op_Implicit(FCommitBatchSize);
      break;

    case (int)MyDumpProps.dpInsertType:
      Value = FInsertType;
      break;
      
      default:
        System.Assert(SysUtils.IntToStr(Prop), "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyServices.pas", 1409);
        result = false;
        break;
    }
    return result;
  }

  /// <summary>
  /// Makes MyServicesUni's type initializer run before this class is first used.
  /// </summary>
  static TCustomMyDumpProcessor() {
    RuntimeHelpers.RunClassConstructor(typeof(MyServicesUni).TypeHandle);
  }

#endregion Public methods

  }
}
