// Devart.Dac, units CRAccess, DALoader, DAScript, DADump and CRDataTypeMap: the metadata reader, the
// bulk loader, the script runner, the dump writer and the data type map the providers derive from.
namespace Devart.Dac
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Text;
    using Borland.Delphi;
    using Borland.Vcl;
    using Devart.Dac.Units;

    public enum RecordSetProps { rpCached = 60, rpDeferredBlobRead = 61, rpUseIndexFields = 62 }

    public enum DumpProps { dpBackupTables = 105, dpBackupViews = 106, dpBackupData = 107 }

    /// <summary>A record set whose fields and rows are built in memory.</summary>
    public partial class TMemData : TData
    {
        public TMemData()
        {
        }

        /// <summary>Adds a field (before Open).</summary>
        public TFieldDesc AddField(string Name, ushort DataType, int Length = 0)
        {
            TFieldDesc f = new TFieldDesc();
            f.Name = Name;
            f.ActualName = Name;
            f.DataType = DataType;
            f.Length = (ushort)Length;
            // FieldNo counts from 1 and ActualFieldNo from 0. For example, the third field added
            // gets FieldNo 3 and ActualFieldNo 2.
            f.FieldNo = (ushort)(FFields.Count + 1);
            f.ActualFieldNo = (ushort)FFields.Count;
            // A string field is sized one byte above its Length, so a 100-character column gets
            // Size 101. Smallint and Boolean get 2, Integer gets 4, and every other type, dtMemo
            // included, gets 8.
            switch (DataType)
            {
                case MemData.dtString: f.Size = (ushort)(Length + 1); break;
                case MemData.dtSmallint: f.Size = 2; break;
                case MemData.dtInteger: f.Size = 4; break;
                case MemData.dtBoolean: f.Size = 2; break;
                default: f.Size = 8; break;
            }
            FFields.Add(f);
            // The record layout is recomputed after each added field, so record buffers always
            // match the current field list.
            InitRecordLayout();
            return f;
        }

        /// <summary>
        /// The base class is not called here: the fields are exactly the ones added, renumbered and
        /// laid out again.
        /// </summary>
        public override void InitFields()
        {
            InternalInitFields();
        }

        /// <summary>The fields are the ones added; they are numbered and laid out.</summary>
        protected internal override void InternalInitFields()
        {
            // Fields are renumbered 1 to n in list order, which replaces any FieldNo set earlier.
            for (int i = 0; i < FFields.Count; i++)
                FFields[i].FieldNo = (ushort)(i + 1);
            InitRecordLayout();
        }

        /// <summary>
        /// Opening drops all rows and leaves an active, empty set: FEOF is true and the current
        /// index is -1, before the first row. Rows are added afterwards by appending.
        /// </summary>
        public override void Open()
        {
            FreeData();
            FActive = true;
            FEOF = true;
            FCurrentIndex = -1;
        }

        public override void Close()
        {
            FActive = false;
            FreeData();
        }

        /// <summary>
        /// The data is freed before the fields are removed, because the stored rows are laid out by
        /// those fields.
        /// </summary>
        public void ClearFields()
        {
            FreeData();
            FFields.Clear();
            InitRecordLayout();
        }
    }

    /// <summary>Reads and writes the fields of a TData through one record buffer, by field number.</summary>
    public partial class TDataHelper : IDisposable
    {
        private readonly TData FData;
        /// <summary>
        /// This is the single record buffer the helper owns. IntPtr.Zero means none is allocated;
        /// the buffer is allocated and freed through FData.
        /// </summary>
        private IntPtr FBuf;

        public TDataHelper(TData Data)
        {
            FData = Data;
        }

        /// <summary>
        /// Any earlier buffer is released first, so calling this again does not leave one behind.
        /// This must run before InitRecord, AppendRecord, NextRecord or any field access, which all
        /// pass FBuf.
        /// </summary>
        public void AllocBuffer()
        {
            FreeBuffer();
            FData.AllocRecBuf(ref FBuf);
        }

        /// <summary>
        /// Calling this twice is harmless: the second call finds IntPtr.Zero and does nothing.
        /// </summary>
        public void FreeBuffer()
        {
            if (FBuf != IntPtr.Zero)
                FData.FreeRecBuf(FBuf);
            FBuf = IntPtr.Zero;
        }

        public void InitRecord()
        {
            FData.InitRecord(FBuf);
        }

        /// <summary>
        /// This adds the buffer's current contents to FData as a new row. A row is built by
        /// InitRecord, then set_FieldValues for each field, then AppendRecord.
        /// </summary>
        public void AppendRecord()
        {
            FData.AppendRecord(FBuf);
        }

        /// <summary>
        /// This loads the next row of FData into the buffer and returns false when there is none.
        /// </summary>
        public bool NextRecord()
        {
            return FData.GetNextRecord(FBuf);
        }

        /// <summary>
        /// The field number is narrowed to ushort, and the value comes back as an object through
        /// GetFieldAsVariant.
        /// </summary>
        public object get_FieldValues(int FieldNo)
        {
            object v = null;
            FData.GetFieldAsVariant((ushort)FieldNo, FBuf, ref v);
            return v;
        }

        public void set_FieldValues(int FieldNo, object Value)
        {
            FData.PutFieldAsVariant((ushort)FieldNo, FBuf, Value);
        }

        public void Dispose()
        {
            // Only the buffer is released; the TData passed in stays with its owner.
            FreeBuffer();
        }

        public void Free()
        {
            Dispose();
        }
    }

    /// <summary>Reads the server's metadata (tables, columns, procedures, indexes, constraints,
    /// databases) into a TData of standard columns.</summary>
    public partial class TCRMetaData
    {
        /// <summary>
        /// FMemData holds the result rows under the standard column names, and FMemDataHelper
        /// writes them. FRecordSetHelper reads the provider's record set and is null when
        /// CreateRecordSet returns null.
        /// </summary>
        protected internal TMemData FMemData = new TMemData();
        protected internal TDataHelper FMemDataHelper;
        protected internal TDataHelper FRecordSetHelper;
        protected internal TCRRecordSet FBaseRecordSet;

        /// <summary>
        /// CreateRecordSet is a virtual call made from the constructor. The base version returns
        /// null, so a reader without an override has no record set and no FRecordSetHelper.
        /// </summary>
        public TCRMetaData()
        {
            FMemDataHelper = new TDataHelper(FMemData);
            FBaseRecordSet = CreateRecordSet();
            if (FBaseRecordSet != null)
                FRecordSetHelper = new TDataHelper(FBaseRecordSet);
        }

        protected internal virtual TCRRecordSet CreateRecordSet()
        {
            return null;
        }

        public TCRRecordSet RecordSet { get { return FBaseRecordSet; } }

        /// <summary>The rows of one kind of metadata, limited by the restrictions (NAME=value lines).</summary>
        public TData GetMetaData(TCRConnection Connection, string MetaDataKind, TStrings Restrictions)
        {
            // The connection is handed to the record set on every call, so one reader can serve
            // different connections.
            if (FBaseRecordSet != null)
                FBaseRecordSet.SetConnection(Connection);
            // The kind is matched in upper case, so "columns" selects GetColumns. A null kind
            // becomes an empty string and falls to the error branch, as any unknown kind does.
            switch ((MetaDataKind ?? "").ToUpperInvariant())
            {
                case "TABLES": return GetTables(Restrictions);
                case "COLUMNS": return GetColumns(Restrictions);
                case "PROCEDURES": return GetProcedures(Restrictions);
                case "PROCEDUREPARAMETERS": return GetProcedureParameters(Restrictions);
                case "INDEXES": return GetIndexes(Restrictions);
                case "INDEXCOLUMNS": return GetIndexColumns(Restrictions);
                case "CONSTRAINTS": return GetConstraints(Restrictions);
                case "DATABASES": return GetDatabases(Restrictions);
                default: throw new EDAError(0, "Unsupported metadata kind: " + MetaDataKind);
            }
        }

        /// <summary>
        /// The base reader supports no kind: every getter throws EDAError until a provider
        /// overrides it.
        /// </summary>
        protected internal virtual TData GetTables(TStrings Restrictions) { throw Unsupported("Tables"); }
        protected internal virtual TData GetColumns(TStrings Restrictions) { throw Unsupported("Columns"); }
        protected internal virtual TData GetProcedures(TStrings Restrictions) { throw Unsupported("Procedures"); }
        protected internal virtual TData GetProcedureParameters(TStrings Restrictions) { throw Unsupported("ProcedureParameters"); }
        protected internal virtual TData GetIndexes(TStrings Restrictions) { throw Unsupported("Indexes"); }
        protected internal virtual TData GetIndexColumns(TStrings Restrictions) { throw Unsupported("IndexColumns"); }
        protected internal virtual TData GetConstraints(TStrings Restrictions) { throw Unsupported("Constraints"); }
        protected internal virtual TData GetDatabases(TStrings Restrictions) { throw Unsupported("Databases"); }

        private Exception Unsupported(string Kind)
        {
            return new EDAError(0, "Unsupported metadata kind: " + Kind);
        }

        /// <summary>
        /// Arguments come in triples of name, type code and length; for example, ("DATABASE_NAME",
        /// S, 100) adds one string field. The set is closed and its fields are cleared first, so
        /// each call replaces the previous layout and drops its rows.
        /// </summary>
        private void Fields(params object[] NameTypeLength)
        {
            FMemData.Close();
            FMemData.ClearFields();
            for (int i = 0; i < NameTypeLength.Length; i += 3)
                FMemData.AddField((string)NameTypeLength[i], (ushort)(int)NameTypeLength[i + 1], (int)NameTypeLength[i + 2]);
        }

        private const int S = MemData.dtString, I = MemData.dtInteger;

        protected internal virtual void CreateTablesFields()
        {
            Fields("TABLE_CATALOG", S, 100, "TABLE_SCHEMA", S, 100, "TABLE_NAME", S, 100, "TABLE_TYPE", S, 20);
        }

        protected internal virtual void CreateColumnsFields()
        {
            // Integer columns pass length 0 because AddField sizes them by type alone.
            // DEFAULT_VALUE is a memo and gets the default size of 8.
            Fields("TABLE_CATALOG", S, 100, "TABLE_SCHEMA", S, 100, "TABLE_NAME", S, 100, "COLUMN_NAME", S, 100,
                "POSITION", I, 0, "DATA_TYPE", S, 50, "DATA_LENGTH", I, 0, "DATA_PRECISION", I, 0,
                "DATA_SCALE", I, 0, "NULLABLE", I, 0, "DEFAULT_VALUE", MemData.dtMemo, 0);
        }

        protected internal virtual void CreateProceduresFields()
        {
            Fields("PROCEDURE_CATALOG", S, 100, "PROCEDURE_SCHEMA", S, 100, "PROCEDURE_NAME", S, 100, "PROCEDURE_TYPE", S, 20);
        }

        protected internal virtual void CreateProcedureParametersFields()
        {
            Fields("PROCEDURE_CATALOG", S, 100, "PROCEDURE_SCHEMA", S, 100, "PROCEDURE_NAME", S, 100,
                "PARAMETER_NAME", S, 100, "POSITION", I, 0, "DIRECTION", S, 10, "DATA_TYPE", S, 50,
                "DATA_LENGTH", I, 0, "DATA_PRECISION", I, 0, "DATA_SCALE", I, 0);
        }

        protected internal virtual void CreateIndexesFields()
        {
            Fields("TABLE_CATALOG", S, 100, "TABLE_SCHEMA", S, 100, "TABLE_NAME", S, 100, "INDEX_CATALOG", S, 100,
                "INDEX_SCHEMA", S, 100, "INDEX_NAME", S, 100, "UNIQUE", I, 0);
        }

        protected internal virtual void CreateIndexColumnsFields()
        {
            Fields("TABLE_CATALOG", S, 100, "TABLE_SCHEMA", S, 100, "TABLE_NAME", S, 100, "INDEX_CATALOG", S, 100,
                "INDEX_SCHEMA", S, 100, "INDEX_NAME", S, 100, "COLUMN_NAME", S, 100, "COLUMN_POSITION", I, 0,
                "SORT_ORDER", S, 4);
        }

        protected internal virtual void CreateConstraintsFields()
        {
            Fields("TABLE_CATALOG", S, 100, "TABLE_SCHEMA", S, 100, "TABLE_NAME", S, 100, "CONSTRAINT_NAME", S, 100,
                "CONSTRAINT_TYPE", S, 20, "INDEX_CATALOG", S, 100, "INDEX_SCHEMA", S, 100, "INDEX_NAME", S, 100);
        }

        protected internal virtual void CreateDatabasesFields()
        {
            Fields("DATABASE_NAME", S, 100);
        }

        /// <summary>Splits a list of object types ("TABLE, VIEW") into upper-case items.</summary>
        protected internal void ParseTypes(string ObjectTypes, TStrings TypesList)
        {
            // Items are trimmed, empty ones are skipped and the rest are upper-cased. For example,
            // " table, ,view " gives TABLE and VIEW, and a null or empty list gives no items.
            TypesList.Clear();
            foreach (string t in (ObjectTypes ?? "").Split(','))
                if (t.Trim().Length > 0)
                    TypesList.Add(t.Trim().ToUpperInvariant());
        }

        /// <summary>Copies fields of the record set's current row into the new metadata row (by number).</summary>
        protected internal void CopyRecord(int[] SourceFields, int[] DestFields)
        {
            // The two arrays are paired by position: SourceFields[i] of the record set's current
            // row goes into DestFields[i] of the row being built. This needs FRecordSetHelper, and
            // so it needs a record set.
            for (int i = 0; i < SourceFields.Length; i++)
                FMemDataHelper.set_FieldValues(DestFields[i], FRecordSetHelper.get_FieldValues(SourceFields[i]));
        }

        /// <summary>Adds "name = 'value'" (or LIKE when the value has wildcards) to a WHERE list.</summary>
        protected internal void AddWhere(ref string WhereClause, string Name, string Value, bool AddEmpty)
        {
            // An empty or null value adds nothing unless AddEmpty is set; in that case the
            // condition compares with ''.
            if (string.IsNullOrEmpty(Value) && !AddEmpty)
                return;
            if (!string.IsNullOrEmpty(WhereClause))
                WhereClause += " AND ";
            // Single quotes are doubled, so the value O'K becomes 'O''K'.
            string quoted = "'" + (Value ?? "").Replace("'", "''") + "'";
            // A value containing % or _ uses LIKE. Starting from an empty clause, ("TABLE_NAME",
            // "EMP%") gives TABLE_NAME LIKE 'EMP%'. Adding ("OWNER", "SYS") then appends " AND
            // OWNER = 'SYS'". Note that "MY_TAB" also uses LIKE because of its underscore.
            WhereClause += Name + ((Value ?? "").IndexOfAny(new[] { '%', '_' }) >= 0 ? " LIKE " : " = ") + quoted;
        }

        public void Free()
        {
            // Everything the constructor created is freed here: the record set, both helpers and
            // the in-memory data.
            if (FBaseRecordSet != null)
                FBaseRecordSet.Free();
            FMemDataHelper.Free();
            if (FRecordSetHelper != null)
                FRecordSetHelper.Free();
            FMemData.Free();
        }
    }

    /// <summary>A data set of the server's metadata of one kind.</summary>
    public partial class TDAMetaData : TMemDataSet
    {
        protected internal TCustomDAConnection FConnection;
        protected internal TCRMetaData FIMetaData;
        /// <summary>
        /// MetaDataKind and Restrictions are inputs, read only when the cursor opens.
        /// </summary>
        public string MetaDataKind = "";
        public readonly TStringList Restrictions = new TStringList();

        public TDAMetaData(TCustomDAConnection Connection) : base()
        {
            FConnection = Connection;
        }

        protected override void OpenCursor()
        {
            // The connection is opened first, so FIConnection exists before it is passed to the
            // reader.
            FConnection.Connect();
            // The reader is created only if CreateIRecordSet has not already made one. The TData
            // it returns is then positioned at its start.
            if (FIMetaData == null)
                FIMetaData = FConnection.CreateIMetaData();
            FIRecordSet = FIMetaData.GetMetaData(FConnection.FIConnection, MetaDataKind, Restrictions);
            FIRecordSet.SetToBegin();
        }

        /// <summary>The metadata reader of the connection's provider; its record set comes at open.</summary>
        protected internal override void CreateIRecordSet()
        {
            // Each call replaces FIMetaData with a fresh reader from the connection.
            FIMetaData = FConnection.CreateIMetaData();
        }

        protected override void InternalClose()
        {
            base.InternalClose();
        }
    }

    /// <summary>A column of a bulk load.</summary>
    public partial class TCRLoaderColumn
    {
        public string Name = "";
        public ushort DataType;
        public int Size;
        public int Precision;
        public int Scale;

        public TCRLoaderColumn()
        {
        }
    }

    /// <summary>The columns of a bulk load.</summary>
    public partial class TCRLoaderColumns : TList
    {
        /// <summary>
        /// The indexer casts the stored item, so anything that is not a TCRLoaderColumn fails with
        /// InvalidCastException.
        /// </summary>
        public new TCRLoaderColumn this[int Index] { get { return (TCRLoaderColumn)get_Items(Index); } }
    }

    /// <summary>Loads many rows into a table; the provider writes them in batches.</summary>
    public abstract partial class TCRLoader
    {
        protected internal string FTableName = "";
        protected internal readonly TCRLoaderColumns FColumns = new TCRLoaderColumns();
        /// <summary>
        /// FLastRow is the highest row put so far, counted from 0, and -1 means none. FLoadedRows
        /// counts rows written. Prepare, Reset and Finish all set both back to -1 and 0.
        /// </summary>
        protected internal int FLastRow = -1;
        protected internal int FLoadedRows;
        protected internal TCRConnection FBaseConnection;
        protected internal bool Disposed_;

        public TCRLoader()
        {
        }

        public TCRLoaderColumns Columns { get { return FColumns; } }
        /// <summary>
        /// A null name is stored as an empty string.
        /// </summary>
        public string TableName { get { return FTableName; } set { FTableName = value ?? ""; } }

        protected internal virtual void SetConnection(TCRConnection Value) { FBaseConnection = Value; }
        public virtual bool SetProp(int Prop, object Value) { return false; }
        public virtual bool GetProp(int Prop, ref object Value) { return false; }

        protected internal virtual void FillColumn(TCRLoaderColumn Column, TFieldDesc FieldDesc)
        {
            Column.Name = FieldDesc.Name;
            Column.DataType = FieldDesc.DataType;
            Column.Size = FieldDesc.Size;
            // Precision is taken from the field's Length, and Scale from its Scale.
            Column.Precision = FieldDesc.Length;
            Column.Scale = FieldDesc.Scale;
        }

        public virtual void Prepare()
        {
            FLastRow = -1;
            FLoadedRows = 0;
        }

        public virtual void Reset()
        {
            FLastRow = -1;
            FLoadedRows = 0;
        }

        public virtual void PutColumnData(int Col, int Row, object Value)
        {
            // Rows are counted from 1 here but stored from 0. Putting a value in row 5 raises
            // FLastRow to 4 unless it is already higher, so rows may come in any order. The base
            // class keeps only this count; a provider keeps the value.
            if (Row - 1 > FLastRow)
                FLastRow = Row - 1;
        }

        /// <summary>Writes the rows put so far to the server.</summary>
        public abstract void DoLoad();
        /// <summary>Ends the load: a provider writes or drops what it holds and releases its locks,
        /// the base counts no rows put or loaded.</summary>
        public virtual void Finish()
        {
            FLastRow = -1;
            FLoadedRows = 0;
        }

        public virtual void Destroy()
        {
            FColumns.Clear();
        }

        public void Free()
        {
            // Disposed_ ensures that Destroy runs only once, however many times Free is called.
            if (!Disposed_)
            {
                Destroy();
                Disposed_ = true;
            }
        }
    }

    /// <summary>
    /// ExecuteNext moves the state from dsDelimiter to dsValue on the next lexem, then reads the
    /// new delimiter and returns to dsNone.
    /// </summary>
    public enum TDelimiterState : byte { dsNone, dsDelimiter, dsValue, dsSet }

    /// <summary>A script component: the statements and the connection they run on.</summary>
    public partial class TDAScript : Component
    {
        protected internal TCustomDAConnection FConnection;
        protected internal TStringList FSQL = new TStringList();
        protected internal string FDelimiter = ";";

        public TDAScript(Component AOwner)
        {
        }

        public TCustomDAConnection Connection { get { return FConnection; } set { FConnection = value; } }
        public TStrings SQL { get { return FSQL; } }
        /// <summary>
        /// A null delimiter falls back to ";".
        /// </summary>
        public string Delimiter { get { return FDelimiter; } set { FDelimiter = value ?? ";"; } }
    }

    /// <summary>Splits a script into statements with the provider's parser and runs each.</summary>
    public abstract partial class TDAScriptProcessor
    {
        protected internal TDAScript FOwner;
        /// <summary>
        /// The parser is built on the first ExecuteNext and reused for later calls, so each call
        /// continues where the last statement ended. FCurrDelimiter starts as the owner's Delimiter
        /// and changes when the script sets a new one.
        /// </summary>
        protected internal TSQLParser FParser;
        protected internal TDelimiterState FDelimiterState;
        protected internal string FCurrDelimiter = ";";
        protected internal int FStatementStart = 1;

        protected internal virtual TSQLParser.MetaTSQLParser GetParserClass()
        {
            return TSQLParser.MetaTSQLParser.Instance;
        }

        public TCustomDAConnection UsedConnection()
        {
            return FOwner.Connection;
        }

        /// <summary>Looks at each lexem of a statement: the provider's statement kinds and delimiter changes.
        /// The base leaves the blanks and comments before a statement's first word out of it, so a
        /// script's closing comment makes no statement.</summary>
        protected internal virtual void CheckLexem(int Code, ref int StatementType, ref bool Omit)
        {
            // Blanks and comments are left out while the statement text is still blank. Once a
            // word has been collected, they are kept as part of the statement.
            if ((Code == TParser.lcBlank || Code == TParser.lcComment) && FSt.Trim().Length == 0)
                Omit = true;
        }
        /// <summary>
        /// With false, once a new delimiter is read, the rest of that statement is skipped up to
        /// the old delimiter.
        /// </summary>
        protected internal virtual bool IsBlankEndsDelimeter() { return false; }

        protected internal virtual bool CanOptimize(string SQL, int StatementType)
        {
            // Only statements of type 0 qualify.
            return StatementType == 0;
        }

        /// <summary>Statement kinds with this bit are blocks (CREATE PROCEDURE … BEGIN … END, a
        /// procedural block): a delimiter inside their BEGIN … END does not end them.</summary>
        protected internal const int stBlockMask = 0x8000;

        /// <summary>Reads the next statement of the script (up to the delimiter, or where the
        /// provider's GetReady ends it) and runs it; false at the end of the script.</summary>
        protected internal virtual bool ExecuteNext()
        {
            // The parser is made from the whole script text. Blanks and comments stay as lexems so
            // statement text keeps its spacing. Quoted strings come as single lexems, so a
            // delimiter inside a string does not end a statement.
            if (FParser == null)
            {
                FParser = (TSQLParser)GetParserClass().__n44d8890f883820620ec58307(FOwner.SQL.Text);
                FParser.OmitBlank = false;
                FParser.OmitComment = false;
                FParser.QuotedString = true;
                FCurrDelimiter = FOwner.Delimiter;
            }
            Reset();
            // type is filled by CheckLexem. depth counts open BEGIN and CASE words. afterEnd
            // records whether the previous word was END.
            int type = 0, depth = 0;
            bool afterEnd = false;
            string lexem;
            while (true)
            {
                int code = FParser.GetNext(out lexem);
                if (code == TParser.lcEnd)
                    break;
                // GetReady is asked only once some text has been collected and no delimiter change
                // is under way. Back returns the lexem to the parser, so the next statement starts
                // with it.
                if (FSt.Trim().Length > 0 && FDelimiterState == TDelimiterState.dsNone && GetReady(code))
                {
                    FParser.Back();
                    break;
                }
                bool omit = false;
                CheckLexem(code, ref type, ref omit);
                // The first lexem after the delimiter state is set is dropped without being added.
                if (FDelimiterState == TDelimiterState.dsDelimiter)
                {
                    FDelimiterState = TDelimiterState.dsValue;
                    continue;
                }
                // Blanks before the new delimiter are skipped. The lexem and the characters that
                // follow it up to whitespace form the new delimiter, so a delimiter such as $$ is
                // taken whole even when it spans several lexems.
                if (FDelimiterState == TDelimiterState.dsValue)
                {
                    if (code == TParser.lcBlank)
                        continue;
                    // the statement that sets a delimiter is not run: it ends after the new
                    // delimiter, or, where a blank does not end it, at the old one
                    StringBuilder d = new StringBuilder(lexem);
                    while (FParser.Pos <= FParser.TextLength && !char.IsWhiteSpace(FParser.get_Text(FParser.Pos)))
                        d.Append(FParser.get_Text(FParser.Pos++));
                    string old = FCurrDelimiter;
                    FCurrDelimiter = d.ToString();
                    FDelimiterState = TDelimiterState.dsNone;
                    // The call returns true without running anything, so the next call continues
                    // with the following statement.
                    if (!IsBlankEndsDelimeter())
                        while (code != TParser.lcEnd && lexem != old)
                            code = FParser.GetNext(out lexem);
                    return true;
                }
                // An END closes a block at the next word unless that word is IF, LOOP, WHILE or
                // REPEAT. CASE opens a block only when END does not precede it. For "BEGIN IF x
                // THEN y; END IF; END;": BEGIN raises depth to 1, the IF after END leaves it at 1,
                // and the final ";" after END lowers it to 0.
                if (code != TParser.lcBlank && code != TParser.lcComment)
                {
                    string w = lexem.ToUpperInvariant();
                    if (afterEnd && w != "IF" && w != "LOOP" && w != "WHILE" && w != "REPEAT")
                        depth--;
                    if (w == "BEGIN" || (w == "CASE" && !afterEnd))
                        depth++;
                    afterEnd = w == "END";
                }
                // In a block statement, text inside BEGIN … END is kept whole, delimiters
                // included.
                if ((type & stBlockMask) != 0 && depth > 0)
                {
                    if (!omit)
                        FSt += lexem;
                    continue;
                }
                // A match is either the lexem itself or, for a delimiter longer than one
                // character, the text starting at the previous lexem's position. In the second
                // case the parser position is moved past the delimiter.
                if (lexem == FCurrDelimiter || (FCurrDelimiter.Length > 1 && FText(FParser).Substring(FParser.PrevPos()).StartsWith(FCurrDelimiter, StringComparison.Ordinal)))
                {
                    if (lexem != FCurrDelimiter)
                        FParser.Pos = FParser.PrevPos() + FCurrDelimiter.Length + 1;
                    else if ((type & stBlockMask) != 0 && SlashLineFollows())
                        FSt += lexem;
                    // A delimiter with nothing before it, as in ";;", runs nothing: the state is
                    // reset and reading goes on.
                    if (FSt.Trim().Length > 0)
                        break;
                    Reset();
                    type = 0;
                    depth = 0;
                    continue;
                }
                if (!omit)
                    FSt += lexem;
            }
            // At the end of the script with no text collected, the result is false, which ends the
            // loop in ExecuteScript.
            if (FSt.Trim().Length == 0)
                return false;
            bool omitStatement = false, breakExec;
            ExecuteStatement(FSt.Trim(), type, ref omitStatement, out breakExec);
            // ExecuteStatement can set breakExec, and then the script stops after this statement.
            return !breakExec;
        }

        /// <summary>True (and the line read) when a line holding only "/" follows: a block that
        /// ends so keeps its last delimiter.</summary>
        private bool SlashLineFollows()
        {
            // Blanks on the same line are skipped. A blank that holds a line break is passed over
            // once, and the next lexem must be "/" in column 0. Otherwise the parser goes back to
            // where it was.
            int pos = FParser.Pos, code;
            string next;
            do
                code = FParser.GetNext(out next);
            while (code == TParser.lcBlank && next.IndexOf('\n') < 0);
            if (code == TParser.lcBlank)
                code = FParser.GetNext(out next);
            if (next == "/" && FParser.PrevCol() == 0)
                return true;
            FParser.Pos = pos;
            return false;
        }

        private static string FText(TParser p)
        {
            return p.Text;
        }

        protected internal virtual void Execute(string SQL)
        {
            // Each statement runs through the owner's connection.
            UsedConnection().ExecSQL(SQL);
        }

        /// <summary>Runs every statement of the script.</summary>
        public void ExecuteScript()
        {
            // The parser is freed before the loop, so a new one is built from the current SQL text
            // and delimiter.
            FreeParser();
            while (ExecuteNext())
            {
            }
            FreeParser();
        }
    }

    /// <summary>The options of a dump.</summary>
    public partial class TDADumpOptions
    {
        /// <summary>
        /// By default, a dump writes a header and drop lines, while name quoting and complete
        /// inserts are off.
        /// </summary>
        public bool GenerateHeader = true;
        public bool AddDrop = true;
        public bool QuoteNames;
        public bool CompleteInsert;
    }

    /// <summary>A dump component: the connection, the tables and the SQL written.</summary>
    public partial class TDADump : Component
    {
        protected internal TCustomDAConnection FConnection;
        protected internal TStringList FTables = new TStringList();
        protected internal TStringList FSQL = new TStringList();
        public readonly TDADumpOptions Options = new TDADumpOptions();

        public TDADump(Component AOwner)
        {
        }

        public TCustomDAConnection Connection { get { return FConnection; } set { FConnection = value; } }
        public TStrings TableNames { get { return FTables; } }
        public TStrings SQL { get { return FSQL; } }
    }

    public delegate void TDABackupProgressEvent(object Sender, string ObjectName, int ObjectNum, int ObjectCount, int Percent);

    /// <summary>Writes the SQL that recreates tables and their rows.</summary>
    public abstract partial class TDADumpProcessor
    {
        protected internal TDADump FOwner;
        protected internal TCustomDADataSet FQuery;
        public TDABackupProgressEvent OnBackupProgress;

        protected TCustomDAConnection GetConnection()
        {
            return FOwner.Connection;
        }

        protected TStrings GetTables()
        {
            return FOwner.TableNames;
        }

        protected TSQLInfo SQLInfo()
        {
            // The SQLInfo comes from the dump query's command, and that query is created on first
            // use.
            return TDBAccessUtils.GetICommand(CheckQuery()).SQLInfo;
        }

        protected virtual TCustomDADataSet CreateQuery()
        {
            // The query has no owner and runs on the dump's connection.
            TCustomDADataSet q = new TCustomDADataSet(null);
            q.Connection = GetConnection();
            return q;
        }

        protected TCustomDADataSet CheckQuery()
        {
            // The query is created once and reused for the whole dump.
            if (FQuery == null)
                FQuery = CreateQuery();
            return FQuery;
        }

        protected void Add(string Line)
        {
            FOwner.SQL.Add(Line);
        }

        protected void AddLineToSQL(string Line)
        {
            Add(Line);
        }

        protected void AddLineToSQL(string Format, object[] Args)
        {
            // Each %s becomes {0}, and formatting uses the invariant culture. For example, ("DROP
            // TABLE %s;", ["T"]) gives "DROP TABLE T;".
            Add(string.Format(CultureInfo.InvariantCulture, Format.Replace("%s", "{0}"), Args));
        }

        protected void DoBackupProgress(string ObjectName, int ObjectNum, int ObjectCount, int Percent)
        {
            // The owner dump is passed as the sender. Without a handler, nothing happens.
            if (OnBackupProgress != null)
                OnBackupProgress(FOwner, ObjectName, ObjectNum, ObjectCount, Percent);
        }

        /// <summary>The session settings written before the objects (and saved for RestoreSettings).</summary>
        protected abstract void AddSettings();
        protected abstract void RestoreSettings();
        /// <summary>Writes the tables (or the rows of Query).</summary>
        protected abstract void BackupObjects(string Query);

        public virtual bool SetProp(int Prop, object Value) { return false; }
        public virtual bool GetProp(int Prop, ref object Value) { return false; }

        /// <summary>Writes the dump: settings, the objects (or the query's rows), restore lines.</summary>
        public void Backup(string Query)
        {
            // The owner's SQL is cleared first, so each Backup holds only this dump. Settings come
            // first and restore lines last, around the objects, and a null query counts as an
            // empty string.
            FOwner.SQL.Clear();
            AddSettings();
            BackupObjects(Query ?? "");
            RestoreSettings();
        }
    }

    /// <summary>Maps the provider's data types to field types and back.</summary>
    public partial class TDataTypesMap
    {
        public TDataTypesMap()
        {
        }
    }
}
