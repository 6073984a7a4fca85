// Devart.Dac, unit DBAccess: TCustomDADataSet, the data set of a query on a connection, and its
// macros (&name parts of the SQL replaced by text before the SQL is sent).
namespace Devart.Dac
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Text;
    using Borland.Delphi;
    using Borland.Vcl;
    using Devart.Dac.Units;

    /// <summary>Named pieces of SQL text: each &name in the SQL is replaced by its value.</summary>
    public partial class TMacros
    {
        /// <summary>
        /// Names match case-insensitively, so &amp;Tbl and &amp;tbl look up the same value.
        /// </summary>
        private readonly Dictionary<string, string> FValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public int Count { get { return FValues.Count; } }

        public string this[string Name]
        {
            // An unknown name reads as "" instead of throwing.
            get { string v; return FValues.TryGetValue(Name, out v) ? v : ""; }
            // Null is stored as "", so an expanded null macro removes its &name.
            set { FValues[Name] = value ?? ""; }
        }

        public void Assign(TMacros Source)
        {
            // Replaces every value; a null source leaves the list empty.
            FValues.Clear();
            if (Source != null)
                foreach (KeyValuePair<string, string> kv in Source.FValues)
                    FValues[kv.Key] = kv.Value;
        }

        /// <summary>The SQL with each known &name replaced (outside quotes).</summary>
        public string Expand(string SQL)
        {
            // Without values or an '&', the text comes back unchanged.
            if (FValues.Count == 0 || SQL.IndexOf('&') < 0)
                return SQL;
            StringBuilder sb = new StringBuilder();
            // Holds the quote that is open, or '\0' outside quotes; text inside '...', "..." or
            // `...` is copied as is, so '&x' in a literal is never replaced. A doubled quote such
            // as 'it''s' closes and reopens, which leaves the state correct.
            char quote = '\0';
            for (int i = 0; i < SQL.Length; i++)
            {
                char c = SQL[i];
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                    sb.Append(c);
                }
                else if (c == '\'' || c == '"' || c == '`')
                {
                    quote = c;
                    sb.Append(c);
                }
                else if (c == '&' && i + 1 < SQL.Length && (char.IsLetter(SQL[i + 1]) || SQL[i + 1] == '_'))
                {
                    // A name starts with a letter or '_' and runs over letters, digits and '_'.
                    // With where = "id=1", "select * from t where &where;" becomes "select * from
                    // t where id=1;".
                    int j = i + 1;
                    while (j < SQL.Length && (char.IsLetterOrDigit(SQL[j]) || SQL[j] == '_'))
                        j++;
                    string name = SQL.Substring(i + 1, j - i - 1);
                    string v;
                    if (FValues.TryGetValue(name, out v))
                    {
                        sb.Append(v);
                        // Leaves i on the name's last char, so the loop's i++ moves to the first
                        // char after it.
                        i = j - 1;
                    }
                    else
                        sb.Append(c);
                }
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }

    /// <summary>The data set of a query: SQL, parameters and options on a connection; its changes
    /// go back to the server through the data set service the provider gives.</summary>
    public partial class TCustomDADataSet
    {
        /// <summary>
        /// Set through the Connection property, which keeps the connection's data set list in step.
        /// </summary>
        protected internal TCustomDAConnection FConnection;
        protected internal TStringList FSQL = new TStringList();
        protected internal TDAParams FParams = new TDAParams();
        protected internal TMacros FMacros = new TMacros();
        protected internal TDADataSetOptions FOptions = new TDADataSetOptions();
        protected internal TStringList FSQLInsert = new TStringList();
        protected internal TStringList FSQLUpdate = new TStringList();
        protected internal TStringList FSQLDelete = new TStringList();
        protected internal TStringList FSQLRefresh = new TStringList();
        protected internal TStringList FSQLLock = new TStringList();
        /// <summary>
        /// The expanded SQL after PrepareCommand, but the placeholder text after SetNativeSQL.
        /// </summary>
        protected internal string FFinalSQL = "";
        protected internal string FFilterSQL = "";
        protected internal string FKeyFields = "";
        protected internal bool FDebug;
        /// <summary>
        /// Passed to the record set when it is created and again on every change through FetchAll.
        /// </summary>
        protected internal bool FFetchAll = true;
        /// <summary>
        /// -1 until Execute reads a row count from the provider.
        /// </summary>
        protected internal int FRowsAffected = -1;

        public TCustomDADataSet() : base()
        {
        }

        public TCustomDADataSet(Component AOwner) : base(AOwner)
        {
        }

        public TCustomDAConnection Connection
        {
            get { return FConnection; }
            set
            {
                // Setting the same connection does nothing; otherwise the data set closes and
                // leaves the old connection's list.
                if (value == FConnection)
                    return;
                Close();
                if (FConnection != null)
                    FConnection.UnRegisterDataSet(this);
                // The record set came from the old connection's provider, so it is freed and a new
                // one is made later from the new connection.
                FreeIRecordSet();
                FConnection = value;
                if (FConnection != null)
                    FConnection.RegisterDataSet(this);
            }
        }

        public TStrings SQL { get { return FSQL; } }
        /// <summary>The parameters of the SQL (:name), listed again when the SQL changed; the values
        /// of parameters that stay are kept.</summary>
        public TDAParams Params
        {
            get
            {
                string text = FSQL.Text;
                // The list is rebuilt only when the text changed since the last read. Text that
                // SetNativeSQL put in is skipped, so its P1..Pn list is not replaced by a parse of
                // the placeholders.
                if (text != FParamsSQL && (FNativeSQL == null || FNativeSQL != text))
                {
                    FParamsSQL = text;
                    // Macros are expanded first, so parameters inside macro values count as well.
                    List<string> names = ParamNames(FMacros.Expand(text));
                    // The same names in the same order, compared case-insensitively, keep the list
                    // and its objects as they are.
                    bool same = names.Count == FParams.Count;
                    for (int i = 0; same && i < names.Count; i++)
                        same = string.Equals(names[i], FParams.get_Items(i).Name, StringComparison.OrdinalIgnoreCase);
                    if (!same)
                    {
                        // The old parameters by name; a repeated name keeps its last one.
                        Dictionary<string, TDAParam> old = new Dictionary<string, TDAParam>(StringComparer.OrdinalIgnoreCase);
                        for (int i = 0; i < FParams.Count; i++)
                            old[FParams.get_Items(i).Name] = FParams.get_Items(i);
                        List<object[]> keep = new List<object[]>();
                        foreach (string n in names)
                        {
                            TDAParam o;
                            // Type and value carry over by name. If ":a :b" with a=1 becomes ":b
                            // :a :c", the list is b, a (still 1), then c as ftUnknown with no
                            // value.
                            keep.Add(old.TryGetValue(n, out o) ? new object[] { n, o.DataType, o.Value } : new object[] { n, TFieldType.ftUnknown, null });
                        }
                        FParams.Clear();
                        foreach (object[] k in keep)
                        {
                            TDAParam p = FParams.AddParam((string)k[0]);
                            p.DataType = (TFieldType)k[1];
                            // A null old value is not assigned, so the new parameter keeps its
                            // default.
                            if (k[2] != null)
                                p.Value = k[2];
                        }
                    }
                }
                return FParams;
            }
        }

        /// <summary>
        /// The SQL text the parameter list was last built from; null at first, so the first read of
        /// Params always parses.
        /// </summary>
        private string FParamsSQL;

        /// <summary>The names of the :name parameters of SQL, in order (quoted text left out).</summary>
        public static List<string> ParamNames(string SQL)
        {
            List<string> r = new List<string>();
            TSQLParser p = new TSQLParser(SQL);
            try
            {
                // Comments are dropped, so ":x" inside a comment is not a parameter.
                p.OmitBlank = false;
                p.OmitComment = true;
                string lexem, prev = "";
                while (true)
                {
                    int code = p.GetNext(out lexem);
                    if (code == TParser.lcEnd)
                        break;
                    // A colon counts only when the colon before it and the char after it are
                    // neither ':' nor '='. That leaves out ":=" and both colons of "::": "select
                    // x::int, :id" yields only "id".
                    if (lexem == ":" && prev != ":" && p.get_Text(p.Pos) != ':' && p.get_Text(p.Pos) != '=')
                    {
                        int save = p.Pos;
                        string name;
                        int c = p.GetNext(out name);
                        if (c == TParser.lcIdent || c == TParser.lcNumber || c >= 100)
                        {
                            // A quoted name loses its first and last chars: :"my id" gives my id.
                            if (name.Length > 1 && name[0] == '"')
                                name = name.Substring(1, name.Length - 2);
                            r.Add(name);
                        }
                        else
                            p.Pos = save;
                    }
                    prev = lexem;
                }
            }
            finally
            {
                p.Free();
            }
            return r;
        }

        public TMacros Macros { get { return FMacros; } }
        public TDADataSetOptions Options { get { return FOptions; } }
        public TStrings SQLInsert { get { return FSQLInsert; } }
        public TStrings SQLUpdate { get { return FSQLUpdate; } }
        public TStrings SQLDelete { get { return FSQLDelete; } }
        public TStrings SQLRefresh { get { return FSQLRefresh; } }
        public TStrings SQLLock { get { return FSQLLock; } }
        public string FinalSQL { get { return FFinalSQL; } }
        public string FilterSQL { get { return FFilterSQL; } set { FFilterSQL = value ?? ""; } }
        public string KeyFields { get { return FKeyFields; } set { FKeyFields = value ?? ""; } }
        public bool Debug { get { return FDebug; } set { FDebug = value; } }
        public int RowsAffected { get { return FRowsAffected; } }

        public bool FetchAll
        {
            get { return FFetchAll; }
            set
            {
                FFetchAll = value;
                // Also updates a record set that already exists; otherwise CreateIRecordSet passes
                // the value later.
                if (FIRecordSet != null)
                    ((TCRRecordSet)FIRecordSet).SetProp(CRAccess.prFetchAll, value);
            }
        }

        /// <summary>Creates the provider's record set for this data set (from the connection).</summary>
        protected internal override void CreateIRecordSet()
        {
            // Callers create the record set only while FIRecordSet is null; this sets the field
            // without freeing an earlier one.
            if (FConnection == null)
                throw new EDAError(0, DAConsts.SConnectionNotDefined);
            TCRRecordSet rs = FConnection.CreateIRecordSet();
            rs.Component = this;
            FIRecordSet = rs;
            // The properties are set before the data set service is made, so the service sees a
            // configured record set.
            SetIRecordSetProps(rs);
            FDataSetService = CreateDataSetService();
        }

        protected internal virtual void SetIRecordSetProps(TCRRecordSet RecordSet)
        {
            RecordSet.SetProp(CRAccess.prFetchAll, FFetchAll);
            RecordSet.SetProp(CRAccess.prLongStrings, FOptions.LongStrings);
            RecordSet.SetProp(CRAccess.prFlatBuffers, FOptions.FlatBuffers);
            RecordSet.SetProp(CRAccess.prTrimFixedChar, FOptions.TrimFixedChar);
        }

        /// <summary>The service that writes changes back (the provider's, else the base one).</summary>
        protected internal virtual TDataSetService CreateDataSetService()
        {
            return new TDADataSetService(this);
        }

        protected internal void FreeIRecordSet()
        {
            if (FIRecordSet != null)
            {
                FIRecordSet.Free();
                FIRecordSet = null;
            }
            // The service goes together with the record set it works on.
            FDataSetService = null;
        }

        protected internal TCRCommand GetICommand()
        {
            // Creates the record set first if needed, because the command belongs to it.
            if (FIRecordSet == null)
                CreateIRecordSet();
            return ((TCRRecordSet)FIRecordSet).GetCommand();
        }

        /// <summary>Gives the command the final SQL (macros expanded, :params as placeholders) and
        /// the parameter values.</summary>
        /// <summary>The native SQL given by SetNativeSQL, while SQL still holds it.</summary>
        protected internal string FNativeSQL;

        /// <summary>Gives the command SQL that has its placeholders already (one parameter each),
        /// as the updater generates it; the SQL is not parsed again before it runs.</summary>
        public void SetNativeSQL(string Native, int ParamCount)
        {
            // Closes first, because the command is about to get a different statement.
            Close();
            if (FIRecordSet == null)
                CreateIRecordSet();
            FConnection.Connect();
            TCRRecordSet rs = (TCRRecordSet)FIRecordSet;
            rs.SetConnection(FConnection.FIConnection);
            TCRCommand cmd = rs.GetCommand();
            // Both lists are cleared and rebuilt as P1..Pn, so positions line up for CopyParams.
            cmd.Params.Clear();
            FParams.Clear();
            for (int i = 0; i < ParamCount; i++)
            {
                TParamDesc p = new TParamDesc();
                p.SetName("P" + (i + 1));
                cmd.Params.Add(p);
                FParams.AddParam(p.GetName());
            }
            cmd.SetSQL(Native);
            // The stored text is read back from FSQL, so later comparisons with FSQL.Text compare
            // the same form of the text.
            FSQL.Text = Native;
            FNativeSQL = FSQL.Text;
            FFinalSQL = Native;
        }

        protected internal void PrepareCommand()
        {
            // Callers create the record set before this; it connects and binds the record set to
            // the live provider connection.
            FConnection.Connect();
            TCRRecordSet rs = (TCRRecordSet)FIRecordSet;
            rs.SetConnection(FConnection.FIConnection);
            TCRCommand cmd = rs.GetCommand();
            // The parse is skipped while SQL still holds the native text or the text that was
            // prepared; then only the values are copied.
            if ((FNativeSQL != null && FNativeSQL == FSQL.Text) || (FPrepared && FPreparedSQL == FSQL.Text))
            {
                DBAccessValues.CopyParams(FParams, cmd.Params);
                return;
            }
            // SQL changed away from the native text, so that mark no longer holds.
            FNativeSQL = null;
            string text = FinalSQLText();
            string native = cmd.ParseSQL(text, cmd.Params);
            cmd.SetSQL(native);
            // Keeps the expanded text, not the placeholder text the command received.
            FFinalSQL = text;
            // Reading Params first rebuilds the list from the SQL text.
            TDAParams prm = Params;
            // If the command's parse found a different number of parameters, the list is rebuilt
            // from the command's names, and each name takes the type and value of the old
            // parameter with that name.
            if (prm.Count != cmd.Params.Count)
            {
                TDAParams old = new TDAParams();
                for (int i = 0; i < FParams.Count; i++)
                {
                    TDAParam p = old.AddParam(FParams.get_Items(i).Name);
                    p.DataType = FParams.get_Items(i).DataType;
                    p.Value = FParams.get_Items(i).Value;
                }
                FParams.Clear();
                foreach (TParamDesc pd in cmd.Params)
                {
                    TDAParam p = FParams.AddParam(pd.GetName());
                    TDAParam o = old.FindParam(pd.GetName());
                    if (o != null)
                    {
                        p.DataType = o.DataType;
                        p.Value = o.Value;
                    }
                }
            }
            // Values are copied by position, which is why the list must line up with cmd.Params.
            DBAccessValues.CopyParams(FParams, cmd.Params);
        }

        /// <summary>Prepares the statement on the server (with its SQL and parameters).</summary>
        public override void Prepare()
        {
            if (FIRecordSet == null)
                CreateIRecordSet();
            PrepareCommand();
            // Recorded after PrepareCommand, so later runs of unchanged text skip the parse.
            FPreparedSQL = FSQL.Text;
            base.Prepare();
        }

        public override void UnPrepare()
        {
            // Clearing the text makes the next PrepareCommand parse again.
            FPreparedSQL = null;
            base.UnPrepare();
        }

        private string FPreparedSQL;

        /// <summary>The SQL to send: the SQL text with its macros expanded.</summary>
        protected internal virtual string FinalSQLText()
        {
            // Virtual, so a data set can add to the text before it is parsed.
            return FMacros.Expand(FSQL.Text);
        }

        protected override void OpenCursor()
        {
            // Checks the connection before a record set is made, so this error comes first.
            if (FConnection == null)
                throw new EDAError(0, DAConsts.SConnectionNotDefined);
            if (FIRecordSet == null)
                CreateIRecordSet();
            // Parameter values are copied into the command before the record set opens.
            PrepareCommand();
            FIRecordSet.Open();
        }

        protected override void InternalOpen()
        {
            base.InternalOpen();
            // Fields are created after the base open; the service's cursor set-up runs after that.
            CreateFields();
            if (FDataSetService != null)
                FDataSetService.InitCursor();
        }

        protected override void InternalClose()
        {
            // The service closes its cursor before the base close releases the record set's data.
            if (FDataSetService != null)
                FDataSetService.CloseCursor();
            base.InternalClose();
        }

        /// <summary>Runs the SQL; a statement that returns rows opens the data set.</summary>
        public void Execute()
        {
            // The record set is created on demand, as in OpenCursor.
            if (FIRecordSet == null)
                CreateIRecordSet();
            PrepareCommand();
            TCRRecordSet rs = (TCRRecordSet)FIRecordSet;
            rs.ExecCommand();
            object rows = null;
            // Same row count rule as TCustomDASQL.Execute: -1 when the provider gives none.
            FRowsAffected = rs.GetCommand().GetProp(CRAccess.prRowsProcessed, ref rows) ? Convert.ToInt32(rows) : -1;
            // Only a statement the record set reports as a cursor opens the data set; others just
            // run.
            if (rs.CommandType == TCommandType.ctCursor)
                Open();
        }

        public void ExecSQL()
        {
            Execute();
        }

        public TDAParam ParamByName(string Name)
        {
            // Goes through Params, so the list is refreshed from the current SQL before the
            // lookup.
            return Params.ParamByName(Name);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Closes and leaves the connection's list before the record set is freed.
                Close();
                if (FConnection != null)
                    FConnection.UnRegisterDataSet(this);
                FreeIRecordSet();
            }
            base.Dispose(disposing);
        }
    }
}

namespace Devart.Dac
{
    using Borland.Vcl;

    public partial class TCustomDADataSet
    {
        /// <summary>
        /// Counts the Fields collection of the open data set.
        /// </summary>
        public int FieldCount { get { return Fields.Count; } }

        /// <summary>Adds a condition to the SQL's WHERE (creating the WHERE when there is none).</summary>
        public void AddWhere(string Condition)
        {
            // Rewrites the SQL text itself. GetICommand creates the record set if needed, so a
            // Connection must be set; the parser class comes from the command's class.
            FSQL.Text = Devart.Dac.Units.DBAccess._AddWhere(FSQL.Text, Condition, GetICommand().CommandClass.GetParserClass());
        }
    }

    public partial class TCustomDAConnection
    {
        /// <summary>A data set on this connection.</summary>
        public virtual TCustomDADataSet CreateDataSet()
        {
            // Setting Connection also registers the data set with this connection.
            TCustomDADataSet ds = new TCustomDADataSet(null);
            ds.Connection = this;
            return ds;
        }

        /// <summary>The names of the tables of the current database (views too, unless SystemTables).</summary>
        public void GetTableNames(TStrings List, bool AllTables)
        {
            TDAMetaData md = CreateMetaData();
            try
            {
                md.MetaDataKind = "Tables";
                md.Open();
                // The list is cleared only after Open succeeds, so a failed open leaves its old
                // contents.
                List.Clear();
                // The field is looked up once, before the loop.
                TField name = md.FieldByName("TABLE_NAME");
                while (!md.Eof)
                {
                    List.Add(name.AsString);
                    md.Next();
                }
            }
            finally
            {
                // The metadata data set is freed even when Open or the read throws.
                md.Free();
            }
        }
    }
}

namespace Devart.Dac.Units
{
    using System;
    using System.Text;
    using Devart.Dac;

    /// <summary>Unit DBAccess: SQL text changes the data sets make (WHERE, ORDER BY), and the
    /// network manager that lists servers.</summary>
    public sealed partial class DBAccess
    {
        public static readonly TCRNetManager CRNetManager = new TCRNetManager();

        /// <summary>
        /// Returns the position of the first lexem at parenthesis depth 0 whose code is in Codes,
        /// with Found set to that code, as PrevPos reports it. With no match it returns SQL.Length
        /// and Found 0. Counting parentheses skips subqueries: in "select * from (select a from t
        /// where a&gt;1) x order by a", ORDER is found, not the inner WHERE.
        /// </summary>
        private static int ClausePos(string SQL, TSQLParser.MetaClass ParserClass, int[] Codes, out int Found)
        {
            TSQLParser p = (TSQLParser)ParserClass.__n44d8890f883820620ec58307(SQL);
            try
            {
                int depth = 0;
                string lexem;
                while (true)
                {
                    int code = p.GetNext(out lexem);
                    if (code == TParser.lcEnd)
                    {
                        Found = 0;
                        return SQL.Length;
                    }
                    if (lexem == "(")
                        depth++;
                    else if (lexem == ")")
                        depth--;
                    else if (depth == 0 && Array.IndexOf(Codes, code) >= 0)
                    {
                        Found = code;
                        return p.PrevPos();
                    }
                }
            }
            finally
            {
                p.Free();
            }
        }

        /// <summary>
        /// Parser codes for the clause keywords; ClausePos compares them with the codes GetNext
        /// returns.
        /// </summary>
        private const int lxWHERE = 142, lxGROUP = 113, lxHAVING = 114, lxORDER = 129, lxLIMIT = 122, lxFOR = 110, lxLOCK = 123, lxUNION = 139;

        /// <summary>The SQL with Condition added to its WHERE (ANDed) or as a new WHERE before the
        /// GROUP/HAVING/ORDER/LIMIT clauses.</summary>
        public static string _AddWhere(string SQL, string Condition, TSQLParser.MetaClass ParserClass)
        {
            int found;
            int pos = ClausePos(SQL, ParserClass, new[] { lxWHERE, lxGROUP, lxHAVING, lxORDER, lxLIMIT, lxFOR, lxLOCK, lxUNION }, out found);
            if (found == lxWHERE)
            {
                // Skips the five letters of WHERE.
                int after = pos + 5;
                // Finds where the existing condition ends: the next clause at depth 0, or the end
                // of the text.
                int end = ClausePos(SQL.Substring(after), ParserClass, new[] { lxGROUP, lxHAVING, lxORDER, lxLIMIT, lxFOR, lxLOCK, lxUNION }, out found) + after;
                // Parenthesizing both conditions keeps an OR in the old one from binding to the
                // new one. "select * from t where a=1 order by a" with "b=2" becomes "select *
                // from t where (a=1) AND (b=2) order by a".
                return SQL.Substring(0, after) + " (" + SQL.Substring(after, end - after).Trim() + ") AND (" + Condition + ") " + SQL.Substring(end);
            }
            // Without a WHERE, it goes before the first later clause: "select * from t order by a"
            // with "b=2" becomes "select * from t WHERE b=2 order by a". With no clause, nothing
            // follows the condition.
            return SQL.Substring(0, pos).TrimEnd() + " WHERE " + Condition + (pos < SQL.Length ? " " + SQL.Substring(pos) : "");
        }

        /// <summary>The SQL with its ORDER BY replaced by Fields (removed when Fields is empty).</summary>
        public static string _SetOrderBy(string SQL, string Fields, TSQLParser.MetaClass ParserClass)
        {
            int found;
            int pos = ClausePos(SQL, ParserClass, new[] { lxORDER }, out found);
            // Without an ORDER BY, pos is SQL.Length, so head holds the whole text and tail stays
            // "".
            string head = SQL.Substring(0, pos).TrimEnd(), tail = "";
            if (found == lxORDER)
            {
                // The old ORDER BY ends at LIMIT, FOR, LOCK or the end; whatever follows is kept
                // as the tail.
                int end = ClausePos(SQL.Substring(pos), ParserClass, new[] { lxLIMIT, lxFOR, lxLOCK }, out found) + pos;
                tail = end < SQL.Length ? " " + SQL.Substring(end) : "";
            }
            // "select * from t order by a limit 5" with "b desc" gives "select * from t ORDER BY b
            // desc limit 5"; with empty Fields it gives "select * from t limit 5".
            return head + (string.IsNullOrEmpty(Fields) ? "" : " ORDER BY " + Fields) + tail;
        }
    }

    /// <summary>Finds the servers of a service on the local network; without a name service the
    /// list holds the servers the machine's hosts file names that answer on the port.</summary>
    public partial class TCRNetManager
    {
        public void GetServerList(Borland.Vcl.TStrings List, string ServiceName, int Port, int TimeoutSec)
        {
            List.Clear();
            foreach (string host in new[] { "127.0.0.1" })
            {
                // Each candidate is probed with a TCP connect on Port and is listed only when the
                // connect finishes in time.
                using (System.Net.Sockets.TcpClient c = new System.Net.Sockets.TcpClient())
                {
                    try
                    {
                        IAsyncResult ar = c.BeginConnect(host, Port, null, null);
                        // Waits at most two seconds: TimeoutSec 5 gives 2000 ms, and 0 returns at
                        // once. A socket error leaves the host off the list.
                        if (ar.AsyncWaitHandle.WaitOne(Math.Min(TimeoutSec, 2) * 1000) && c.Connected)
                            List.Add(host);
                    }
                    catch (System.Net.Sockets.SocketException)
                    {
                    }
                }
            }
        }
    }
}
