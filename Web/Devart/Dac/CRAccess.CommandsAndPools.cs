// Devart.Dac, unit CRAccess (continued): commands, record sets, field descriptions with their
// tables, SQL naming (TSQLInfo), connection parameters, the connection pool and server lists.
namespace Devart.Dac
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Borland.Delphi;
    using Borland.Vcl;
    using Devart.Dac.Units;

    /// <summary>
    /// Callback type held by TCRCommand.AfterExecute; it receives a single bool result.
    /// </summary>
    public delegate void TAfterExecProc(bool Result);

    /// <summary>A statement sent to the server: its SQL, its parameters and its state.</summary>
    public abstract partial class TCRCommand
    {
        /// <summary>
        /// FSQL and FUserSQL are never null: both start empty and SetSQL turns a null value into an
        /// empty string.
        /// </summary>
        protected internal string FSQL = "";
        protected internal string FUserSQL = "";
        /// <summary>
        /// Filled by ParseSQL when this list is passed to it, and emptied by Destroy.
        /// </summary>
        protected internal TParamDescs FParams = new TParamDescs();
        protected internal bool FExecuting;
        protected internal bool FQuoteNames;
        protected internal bool FEnableBCD;
        protected internal bool FEnableFMTBCD;
        protected internal object FComponent;
        protected internal TAfterExecProc FAfterExecute;
        protected internal TSQLInfo FSQLInfo;
        protected internal bool Disposed_;
        /// <summary>
        /// Set only through SetConnection; an override of SetConnection must call the base method
        /// or GetConnection keeps returning the old value.
        /// </summary>
        private TCRConnection FBaseConnection;

        public TCRCommand()
        {
        }

        /// <summary>The class reference of this command's class (a provider's own).</summary>
        protected internal __ne24cc889a3b1db99dd7c14a1 CommandClass
        {
            // TMetaClass.Of(GetType()) takes the runtime class, not TCRCommand, so GetSQLInfoClass
            // and GetParserClass resolve through the class of the actual command.
            get { return (__ne24cc889a3b1db99dd7c14a1)TMetaClass.Of(GetType()); }
        }

        /// <summary>The naming rules of the provider's SQL.</summary>
        public TSQLInfo SQLInfo
        {
            get
            {
                // Built on the first read from the class reference that CommandClass gives, then
                // kept for the life of the command; the base class reference yields TSQLInfo's
                // own.
                if (FSQLInfo == null)
                {
                    TSQLInfo.__n04f7c510531a3525211ca975 c = CommandClass.GetSQLInfoClass();
                    FSQLInfo = (TSQLInfo)c.__n44d8890f883820620ec58307();
                }
                return FSQLInfo;
            }
        }

        public virtual void SetConnection(TCRConnection Value)
        {
            FBaseConnection = Value;
        }

        public TCRConnection GetConnection()
        {
            return FBaseConnection;
        }

        public virtual void SetSQL(string Value)
        {
            // Mapping null to empty keeps SQL non-null, which ParseSQL relies on when it reads
            // SQL.Length.
            FSQL = Value ?? "";
            // UserSQL follows every assignment; CreateProcCall also overwrites both fields with
            // the routine name.
            FUserSQL = FSQL;
        }

        public string SQL { get { return FSQL; } set { SetSQL(value); } }
        public string UserSQL { get { return FUserSQL; } }

        public TParamDescs Params { get { return FParams; } set { FParams = value; } }

        public bool Executing { get { return FExecuting; } set { FExecuting = value; } }
        public bool EnableBCD { get { return FEnableBCD; } set { FEnableBCD = value; } }
        public bool EnableFMTBCD { get { return FEnableFMTBCD; } set { FEnableFMTBCD = value; } }
        public object Component { get { return FComponent; } set { FComponent = value; } }
        public TAfterExecProc AfterExecute { get { return FAfterExecute; } set { FAfterExecute = value; } }

        /// <summary>
        /// Starts csInactive; in the base class Prepare and Unprepare only switch this value.
        /// </summary>
        private TCursorState FBaseCursorState = TCursorState.csInactive;

        /// <summary>Marks the command prepared; a provider prepares the statement on its server first.</summary>
        public virtual void Prepare() { SetCursorState(TCursorState.csPrepared); }
        /// <summary>
        /// Unprepare returns to csInactive from any state, and GetPrepared is true only while the
        /// state is exactly csPrepared.
        /// </summary>
        public virtual void Unprepare() { SetCursorState(TCursorState.csInactive); }
        public virtual bool GetPrepared() { return GetCursorState() == TCursorState.csPrepared; }
        /// <summary>Runs the statement on the provider's server.</summary>
        public abstract void Execute(int Iters = 1);
        /// <summary>
        /// GetPrepared reads through this virtual getter, so a subclass that keeps the state
        /// elsewhere must override both the getter and the setter.
        /// </summary>
        public virtual TCursorState GetCursorState() { return FBaseCursorState; }
        public virtual void SetCursorState(TCursorState Value) { FBaseCursorState = Value; }

        /// <summary>The SQL that calls a stored routine (the provider's form).</summary>
        public virtual string CreateProcCall(string Name, bool NeedDescribe, bool IsQuery)
        {
            // The base form sends the bare name as the SQL; NeedDescribe and IsQuery are ignored
            // here.
            FSQL = Name;
            FUserSQL = Name;
            return Name;
        }

        /// <summary>Replaces the :name parameters of SQL by the provider's placeholders (through
        /// ParseSQLParam) and lists them in Params; quoted text and comments are left as they are.</summary>
        public virtual string ParseSQL(string SQL, TParamDescs Params, bool ReplaceAll = true, string RenamePrefix = "")
        {
            // Cleared first so parsing twice does not add the parameters twice; a null list is
            // allowed, in which case the SQL is rewritten and nothing is recorded.
            if (Params != null)
                Params.Clear();
            // SQL must not be null, since reading Length would throw.
            StringBuilder parsed = new StringBuilder(SQL.Length);
            // The parser comes from the runtime command class, and the finally block frees it.
            TSQLParser parser = (TSQLParser)CommandClass.GetParserClass().__n44d8890f883820620ec58307(SQL);
            try
            {
                // These settings keep blanks, comments, the case and whole quoted strings as
                // lexems, so the output matches the input text except at parameter markers.
                parser.OmitBlank = false;
                parser.OmitComment = false;
                parser.QuotedString = true;
                parser.Uppered = false;
                // Both quote characters are read once here; ParseSQLParam uses only the left one,
                // to spot a quoted parameter name.
                char left = SQLInfo.LeftQuote(), right = SQLInfo.RightQuote();
                string lexem;
                while (true)
                {
                    int code = parser.GetNext(out lexem);
                    if (code == TParser.lcEnd)
                        break;
                    // A ':' starts a parameter only when the character at the parser's position is
                    // neither ':' nor '=' and the last output character is not ':'. In "a::int"
                    // the first colon is followed by ':' and the second follows ':', so both are
                    // copied unchanged; in "x := 1" the '=' keeps the colon as written.
                    if (lexem == ":" && parser.get_Text(parser.Pos) != ':' && parser.get_Text(parser.Pos) != '='
                        && (parsed.Length == 0 || parsed[parsed.Length - 1] != ':'))
                        ParseSQLParam(parsed, parser, Params, left, right, RenamePrefix);
                    else
                        parsed.Append(lexem);
                }
            }
            finally
            {
                // Runs even when a lexem throws, so the parser is always released.
                parser.Free();
            }
            return parsed.ToString();
        }

        /// <summary>Reads the name after ':' and puts a '?' in its place, adding the parameter.</summary>
        protected internal virtual void ParseSQLParam(StringBuilder ParsedSQL, TSQLParser Parser, TParamDescs Params, char LeftQuote, char RightQuote, string RenamePrefix)
        {
            string name;
            // Saved so a lexem that cannot be a name can be given back to the parser.
            int save = Parser.Pos;
            int code = Parser.GetNext(out name);
            // End of text, a blank, or a code under 100 that is not an identifier, number or
            // string leaves a literal ':'; ": a" stays as it is, while ":1" and ":name" become
            // parameters, and codes of 100 or more are also taken as names.
            if (code == TParser.lcEnd || code == TParser.lcBlank || (code != TParser.lcIdent && code != TParser.lcNumber && code < 100 && code != TParser.lcString))
            {
                Parser.Pos = save;
                ParsedSQL.Append(':');
                return;
            }
            // A name starting with the left quote, '"' or '\'' loses its first and last
            // characters, so :"my param" is recorded as my param; the closing quote is taken to be
            // the last character.
            if (name.Length > 1 && (name[0] == LeftQuote || name[0] == '"' || name[0] == '\''))
                name = name.Substring(1, name.Length - 2);
            // With a null list the marker is still replaced, but no name is kept.
            if (Params != null)
            {
                TParamDesc p = new TParamDesc();
                p.SetName(name);
                Params.Add(p);
            }
            // Every parameter becomes a positional '?', so Params lists names in placeholder
            // order, and a name used twice appears twice.
            ParsedSQL.Append('?');
        }

        public virtual bool SetProp(int Prop, object Value)
        {
            switch (Prop)
            {
                // Convert.ToBoolean takes bools, numbers (non-zero is true) and "True"/"False"
                // text, and throws on other values; true tells the caller the property was
                // handled, false that this class does not know it.
                case CRAccess.prEnableBCD: FEnableBCD = Convert.ToBoolean(Value); return true;
                case CRAccess.prEnableFMTBCD: FEnableFMTBCD = Convert.ToBoolean(Value); return true;
                case CRAccess.prQuoteNames: FQuoteNames = Convert.ToBoolean(Value); return true;
                default: return false;
            }
        }

        public virtual bool GetProp(int Prop, ref object Value)
        {
            switch (Prop)
            {
                // The current value is boxed into Value; when false is returned, Value is left as
                // the caller passed it.
                case CRAccess.prEnableBCD: Value = FEnableBCD; return true;
                case CRAccess.prEnableFMTBCD: Value = FEnableFMTBCD; return true;
                case CRAccess.prQuoteNames: Value = FQuoteNames; return true;
                default: return false;
            }
        }

        public virtual void Destroy()
        {
            // Only the parameter list is emptied; the SQL text, flags and connection keep their
            // values.
            FParams.Clear();
        }

        public void Free()
        {
            Dispose();
        }

        public partial class __ne24cc889a3b1db99dd7c14a1
        {
            [return: TAliasType(typeof(TCRTableInfo.__n70839da1c91b10f6441df297))]
            public virtual TCRTableInfo.__n70839da1c91b10f6441df297 GetTableInfoClass()
            {
                // These three class-level lookups are virtual, so a command class can return its
                // own table info, SQL info and parser classes; the base returns the plain ones.
                return TCRTableInfo.__n70839da1c91b10f6441df297.__nb235c1e93c71e7796b98d39c;
            }

            [return: TAliasType(typeof(TSQLInfo.__n04f7c510531a3525211ca975))]
            public virtual TSQLInfo.__n04f7c510531a3525211ca975 GetSQLInfoClass()
            {
                return TSQLInfo.__n04f7c510531a3525211ca975.__nb235c1e93c71e7796b98d39c;
            }

            [return: TAliasType(typeof(TSQLParser.__n38cd6fa4204e93bd06eda00f))]
            public virtual TSQLParser.__n38cd6fa4204e93bd06eda00f GetParserClass()
            {
                return TSQLParser.__n38cd6fa4204e93bd06eda00f.__nb235c1e93c71e7796b98d39c;
            }
        }
    }

    /// <summary>A field of a record set together with the table it comes from.</summary>
    public partial class TCRFieldDesc : TFieldDesc
    {
        /// <summary>
        /// Assign copies this reference, so field descriptions copied from each other point at the
        /// same table object.
        /// </summary>
        public TCRTableInfo TableInfo;
        public string DefaultExpr = "";

        public TCRFieldDesc()
        {
        }

        /// <summary>The name quoted where the SQL needs it.</summary>
        public string ActualNameQuoted(TSQLInfo SQLInfo, bool QuoteNames)
        {
            // With QuoteNames false, only names that QuotesNeeded flags are quoted, and a name
            // that is already quoted comes back unchanged.
            return SQLInfo.QuoteIfNeed(ActualName, QuoteNames);
        }

        public override void Assign(TFieldDesc Source)
        {
            // The base copies the TFieldDesc part; TableInfo and DefaultExpr are copied only when
            // Source is a TCRFieldDesc, and otherwise keep their old values.
            base.Assign(Source);
            TCRFieldDesc s = Source as TCRFieldDesc;
            if (s != null)
            {
                TableInfo = s.TableInfo;
                DefaultExpr = s.DefaultExpr;
            }
        }
    }

    /// <summary>A table named in a query: its name, alias and whether it is a view.</summary>
    public partial class TCRTableInfo
    {
        /// <summary>
        /// Set by TCRTablesInfo.Add and cleared by Free; while it is null, renaming touches no
        /// lookup maps.
        /// </summary>
        protected internal TCRTablesInfo FOwner;
        protected internal string FTableName = "";
        protected internal string FTableAlias = "";
        protected internal string FTableNameFull = "";
        public bool IsView;
        /// <summary>
        /// Set once by Add to the list size at that moment; Remove does not renumber, so Index
        /// equals IndexOf only while no earlier table has been removed.
        /// </summary>
        public int Index;

        public TCRTablesInfo Owner { get { return FOwner; } }

        public string TableName
        {
            get { return FTableName; }
            set
            {
                // The owner's name and alias maps are dropped so the next lookup rebuilds them
                // with the new value; they are built lazily, so dropping them before the
                // assignment is enough.
                if (FOwner != null)
                    FOwner.Changed();
                // Null is stored as empty, so maps never hold a null key and a lookup for "" can
                // match an unnamed table.
                FTableName = value ?? "";
            }
        }

        public string TableAlias
        {
            get { return FTableAlias; }
            set
            {
                if (FOwner != null)
                    FOwner.Changed();
                FTableAlias = value ?? "";
            }
        }

        /// <summary>
        /// A virtual pair, so a subclass can compute the full name; the base stores null as empty,
        /// and setting it does not touch the owner's maps, which do not use it.
        /// </summary>
        protected internal virtual string GetTableNameFull() { return FTableNameFull; }
        protected internal virtual void SetTableNameFull(string Value) { FTableNameFull = Value ?? ""; }

        public string TableNameFull { get { return GetTableNameFull(); } set { SetTableNameFull(value); } }

        /// <summary>Takes the table out of its list.</summary>
        public void Free()
        {
            // Removing from the list also invalidates the maps; clearing FOwner makes a second
            // Free do nothing.
            if (FOwner != null)
                FOwner.Remove(this);
            FOwner = null;
        }
    }

    /// <summary>The tables of a query, looked up by name or alias.</summary>
    public partial class TCRTablesInfo
    {
        private readonly List<TCRTableInfo> FList = new List<TCRTableInfo>();
        private readonly TCRTableInfo.__n70839da1c91b10f6441df297 FTableInfoClass;
        private int FUpdateCount;
        /// <summary>
        /// Case-insensitive maps from name or alias to list index, built on first lookup; null
        /// means they must be rebuilt.
        /// </summary>
        private Dictionary<string, int> FNames, FAliases;

        public TCRTablesInfo(TCRTableInfo.__n70839da1c91b10f6441df297 TableInfoClass)
        {
            FTableInfoClass = TableInfoClass;
        }

        public int Count { get { return FList.Count; } }

        public TCRTableInfo this[int Index] { get { return FList[Index]; } }

        public TCRTableInfo get_Items(int Index)
        {
            return FList[Index];
        }

        public TCRTableInfo Add()
        {
            // The table object comes from the class reference given to the constructor, with this
            // list passed in; its owner and Index are set afterwards.
            TCRTableInfo t = (TCRTableInfo)FTableInfoClass.__n44d8890f883820620ec58307(this);
            t.FOwner = this;
            t.Index = FList.Count;
            FList.Add(t);
            // Invalidates the maps so the next lookup includes the new table.
            Changed();
            return t;
        }

        public int IndexOf(TCRTableInfo Item)
        {
            return FList.IndexOf(Item);
        }

        public void Clear()
        {
            // Drops only the list's references; the removed tables still point here as their
            // owner.
            FList.Clear();
            Changed();
        }

        public void BeginUpdate()
        {
            FUpdateCount++;
        }

        public void EndUpdate()
        {
            // Guarded so extra EndUpdate calls leave the count at zero instead of going negative.
            if (FUpdateCount > 0)
                FUpdateCount--;
        }

        internal void Changed()
        {
            FNames = null;
            FAliases = null;
        }

        private Dictionary<string, int> Map(bool ByAlias)
        {
            // Ordinal and case-insensitive, so "Orders" and "ORDERS" are one key.
            Dictionary<string, int> d = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            // Runs backwards so that, when names repeat, the lowest index is written last and
            // wins: tables 0 and 2 both named "t" give t -> 0.
            for (int i = FList.Count - 1; i >= 0; i--)
                d[ByAlias ? FList[i].TableAlias : FList[i].TableName] = i;
            return d;
        }

        public int IndexByName(string Name)
        {
            if (FNames == null)
                FNames = Map(false);
            int i;
            // A null name is looked up as empty, and a missing name gives -1.
            return FNames.TryGetValue(Name ?? "", out i) ? i : -1;
        }

        public int IndexByAlias(string Alias)
        {
            if (FAliases == null)
                FAliases = Map(true);
            int i;
            return FAliases.TryGetValue(Alias ?? "", out i) ? i : -1;
        }

        public TCRTableInfo FindByName(string Name)
        {
            int i = IndexByName(Name);
            // Null, not an exception, when no table has that name.
            return i < 0 ? null : FList[i];
        }

        public void Free()
        {
            Clear();
        }

        internal void Remove(TCRTableInfo Item)
        {
            // List.Remove takes the first match and does nothing when the item is absent; the maps
            // are dropped either way.
            FList.Remove(Item);
            Changed();
        }
    }

    /// <summary>The parts of a qualified name.</summary>
    public struct TExtTableInfo
    {
        public string Catalog;
        public string Schema;
        public string Table;
        /// <summary>
        /// SplitObjectName never fills DBLink, so it keeps whatever value it held before.
        /// </summary>
        public string DBLink;
    }

    /// <summary>How a provider's SQL quotes and qualifies names.</summary>
    public partial class TSQLInfo
    {
        public TSQLInfo()
        {
        }

        /// <summary>
        /// The default quote on both sides is '"'; the other methods go through LeftQuote and
        /// RightQuote, so overriding these two changes all quoting.
        /// </summary>
        public virtual char LeftQuote() { return '"'; }
        public virtual char RightQuote() { return '"'; }

        public virtual bool IsQuoted(string Value)
        {
            // At least two characters are needed, so a lone '"' does not count as quoted, while
            // "\"\"" does.
            return Value != null && Value.Length > 1 && Value[0] == LeftQuote() && Value[Value.Length - 1] == RightQuote();
        }

        public virtual string Quote(string Value, char LeftQ, char RightQ)
        {
            // The check uses this class's quotes, not LeftQ and RightQ, so a value wrapped in the
            // provider's quotes is returned as it is, even when other quote characters are passed.
            if (IsQuoted(Value))
                return Value;
            // A closing quote inside the value is doubled: a"b becomes "a""b"; null becomes
            // "\"\"".
            return LeftQ + (Value ?? "").Replace(RightQ.ToString(), new string(RightQ, 2)) + RightQ;
        }

        public string Quote(string Value)
        {
            return Quote(Value, LeftQuote(), RightQuote());
        }

        public virtual string UnQuote(string Value)
        {
            if (!IsQuoted(Value))
                return Value;
            string inner = Value.Substring(1, Value.Length - 2);
            // Undoes the doubling: "a""b" gives a"b; a value that is not quoted, null included,
            // comes back unchanged.
            return inner.Replace(new string(RightQuote(), 2), RightQuote().ToString());
        }

        /// <summary>True when a name has characters that plain identifiers may not hold.</summary>
        public virtual bool QuotesNeeded(string Value)
        {
            if (string.IsNullOrEmpty(Value))
                return false;
            // A leading digit forces quotes ("1st"); after that only letters, digits, '_' and '$'
            // pass, so a space or '-' anywhere forces them, and char.IsLetterOrDigit also passes
            // non-ASCII letters.
            if (char.IsDigit(Value[0]))
                return true;
            foreach (char c in Value)
                if (!(char.IsLetterOrDigit(c) || c == '_' || c == '$'))
                    return true;
            return false;
        }

        public string QuoteIfNeed(string Value)
        {
            return QuoteIfNeed(Value, false);
        }

        public string QuoteIfNeed(string Value, bool QuoteNames)
        {
            // An already quoted value is kept as it is, so repeated calls never quote twice.
            if (IsQuoted(Value))
                return Value;
            return QuoteNames || QuotesNeeded(Value) ? Quote(Value) : Value;
        }

        /// <summary>Splits "a.b.c" at the dots outside quotes into catalog, schema and table.</summary>
        public virtual void SplitObjectName(string Name, ref TExtTableInfo Info)
        {
            List<string> parts = new List<string>();
            StringBuilder cur = new StringBuilder();
            // While inside a quoted part this holds the closing character to wait for; '\0' means
            // outside any quotes.
            char quote = '\0';
            foreach (char c in Name ?? "")
            {
                if (quote != '\0')
                {
                    cur.Append(c);
                    if (c == quote)
                        quote = '\0';
                }
                else if (c == LeftQuote() || c == '"' || c == '`' || c == '[')
                {
                    // '[' closes with ']', the provider's left quote with its right quote, and '"'
                    // or '`' with itself; the quote characters stay in the part.
                    quote = c == '[' ? ']' : (c == LeftQuote() ? RightQuote() : c);
                    cur.Append(c);
                }
                else if (c == '.')
                {
                    parts.Add(cur.ToString());
                    cur.Length = 0;
                }
                else
                    cur.Append(c);
            }
            // The last part is added after the loop, so a name without dots gives one part and a
            // trailing dot gives an empty table. "db.dbo.[my.tab]" gives catalog db, schema dbo
            // and table [my.tab]; for "a.b.c.d" only b, c and d are kept.
            parts.Add(cur.ToString());
            Info.Table = parts[parts.Count - 1];
            Info.Schema = parts.Count > 1 ? parts[parts.Count - 2] : "";
            Info.Catalog = parts.Count > 2 ? parts[parts.Count - 3] : "";
        }

        /// <summary>A name in its normal form: each part unquoted, then quoted again where needed
        /// (or always when QuoteNames); UnQuoteNames leaves the parts unquoted.</summary>
        public virtual string NormalizeName(string Value, bool QuoteNames = false, bool UnQuoteNames = false)
        {
            // Null gives "" and an empty value is returned as it is, so the splitter never sees
            // either.
            if (string.IsNullOrEmpty(Value))
                return Value ?? "";
            TExtTableInfo info = new TExtTableInfo();
            SplitObjectName(Value, ref info);
            StringBuilder sb = new StringBuilder();
            foreach (string part in new[] { info.Catalog, info.Schema, info.Table })
            {
                // Empty parts are skipped, so a plain table name gets no leading dots.
                if (string.IsNullOrEmpty(part))
                    continue;
                if (sb.Length > 0)
                    sb.Append('.');
                // dbo."Orders" becomes dbo.Orders, while dbo."my table" keeps its quotes because
                // the space makes QuotesNeeded true.
                string p = UnQuote(part);
                sb.Append(UnQuoteNames ? p : (QuoteNames || QuotesNeeded(p) ? Quote(p) : p));
            }
            return sb.ToString();
        }

        /// <summary>Nothing is held; the naming rules stay usable after Free.</summary>
        public void Free()
        {
            // Only finalisation is suppressed; the object holds no state.
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>The login and options of pooled connections; two equal sets share a pool.</summary>
    public partial class TCRConnectionParameters : MarshalByRefObject, IDisposable
    {
        public int MinPoolSize;
        /// <summary>
        /// The local pool refuses a new connection once this many are handed out; all the numeric
        /// fields and the login take part in Equals.
        /// </summary>
        public int MaxPoolSize = 100;
        public int ConnectionLifeTime;
        /// <summary>
        /// When true, the local pool checks each idle connection with CheckIsValid before handing
        /// it out again.
        /// </summary>
        public bool Validate;
        public string Username = "";
        public string Password = "";
        public string Server = "";
        public TCRIOHandler IOHandler;
        public THttpOptions HttpOptions;
        public TErrorProc OnError;
        protected internal bool Disposed_;

        public TCRConnectionParameters()
        {
        }

        protected internal virtual void AssignTo(MarshalByRefObject Dest)
        {
            TCRConnectionParameters d = Dest as TCRConnectionParameters;
            // A destination of another type is ignored without an error.
            if (d == null)
                return;
            d.MinPoolSize = MinPoolSize;
            d.MaxPoolSize = MaxPoolSize;
            d.ConnectionLifeTime = ConnectionLifeTime;
            d.Validate = Validate;
            d.Username = Username;
            d.Password = Password;
            d.Server = Server;
            // References are copied, not cloned, so both sets share the handler, the HTTP options
            // and the error callback.
            d.IOHandler = IOHandler;
            d.HttpOptions = HttpOptions;
            d.OnError = OnError;
        }

        public void Assign(TCRConnectionParameters Source)
        {
            // Goes through Source's virtual AssignTo, so a subclass copies its own fields too;
            // Source must not be null.
            Source.AssignTo(this);
        }

        protected internal virtual string ConnectParamsToString()
        {
            // Only the user and server appear, each followed by '\r'; the password is left out.
            return string.Format("Username={0}\rServer={1}\r", Username, Server);
        }

        public override string ToString()
        {
            return ConnectParamsToString();
        }

        public virtual bool Equals(TCRConnectionParameters Obj)
        {
            // The types must match exactly; user and server compare case-insensitively ("SA"
            // equals "sa"), the password case-sensitively; IOHandler, HttpOptions and OnError are
            // ignored, so sets that differ only there share a pool.
            return Obj != null && Obj.GetType() == GetType() && Obj.MinPoolSize == MinPoolSize
                && Obj.MaxPoolSize == MaxPoolSize && Obj.ConnectionLifeTime == ConnectionLifeTime
                && Obj.Validate == Validate && string.Equals(Obj.Username, Username, StringComparison.OrdinalIgnoreCase)
                && Obj.Password == Password && string.Equals(Obj.Server, Server, StringComparison.OrdinalIgnoreCase);
        }

        public virtual bool SetProp(int Prop, object Value)
        {
            return false;
        }

        public virtual bool GetProp(int Prop, ref object Value)
        {
            return false;
        }

        public virtual void Destroy()
        {
            // Only drops references; the numbers and strings keep their values.
            IOHandler = null;
            HttpOptions = null;
            OnError = null;
        }

        public void Dispose()
        {
            // The flag makes Destroy run only once, however often Dispose or Free is called.
            if (!Disposed_)
            {
                Destroy();
                Disposed_ = true;
            }
        }

        public void Free()
        {
            Dispose();
        }
    }

    /// <summary>A pool of connections with one set of parameters.</summary>
    public abstract partial class TCRConnectionPool
    {
        protected internal TCRConnectionPoolManager FManager;
        protected internal TCRConnectionParameters FConnectionParameters;

        public TCRConnectionPool()
        {
        }

        public TCRConnectionParameters ConnectionParameters { get { return FConnectionParameters; } }

        public abstract TCRConnection GetConnection();
        public abstract bool PutConnection(TCRConnection Connection);
        public abstract void Clear();

        /// <summary>
        /// Free only empties the pool through Clear; the object stays usable afterwards.
        /// </summary>
        public void Free()
        {
            Clear();
        }
    }

    /// <summary>A pool that keeps idle connections of this process for reuse.</summary>
    public partial class TCRLocalConnectionPool
    {
        /// <summary>
        /// The idle stack also serves as the lock for itself and for FInUse; as a stack, the
        /// connection returned last is reused first.
        /// </summary>
        private readonly Stack<TCRConnection> FIdle = new Stack<TCRConnection>();
        /// <summary>
        /// Connections handed out and not yet returned, including one reserved while it is being
        /// created.
        /// </summary>
        private int FInUse;

        protected internal virtual TCRConnection CreateNewConnector()
        {
            // The base pool cannot build connections; a pool that creates them overrides this.
            throw new EDAError(0, GetType().Name + " creates no connections");
        }

        public override TCRConnection GetConnection()
        {
            lock (FIdle)
            {
                while (FIdle.Count > 0)
                {
                    TCRConnection c = FIdle.Pop();
                    // With Validate off an idle connection is handed out unchecked; one that fails
                    // the check is freed and the next idle one is tried.
                    if (!FConnectionParameters.Validate || c.CheckIsValid())
                    {
                        FInUse++;
                        return c;
                    }
                    c.Free();
                }
                // Only handed-out connections count toward the limit: with MaxPoolSize 100, 100
                // handed out and none idle, the next call throws.
                if (FInUse >= FConnectionParameters.MaxPoolSize)
                    throw new EDAError(0, "Maximum pool size reached");
                // The slot is reserved under the lock, then the connection is built outside it, so
                // a slow connect does not block other callers.
                FInUse++;
            }
            TCRConnection n = CreateNewConnector();
            n.Pooled = true;
            return n;
        }

        public override bool PutConnection(TCRConnection Connection)
        {
            lock (FIdle)
            {
                // Every return lowers the count, including a connection that is then freed rather
                // than kept.
                FInUse--;
                // Only connected, valid connections are kept; any other is freed outside the lock
                // and false is returned.
                if (Connection.GetConnected() && Connection.IsValid)
                {
                    FIdle.Push(Connection);
                    return true;
                }
            }
            Connection.Free();
            return false;
        }

        public override void Clear()
        {
            lock (FIdle)
            {
                // Frees the idle connections only; ones handed out stay counted in FInUse.
                while (FIdle.Count > 0)
                    FIdle.Pop().Free();
            }
        }

        /// <summary>
        /// Must run before GetConnection, which reads FConnectionParameters on every call.
        /// </summary>
        public void InternalSetup(TCRConnectionPoolManager Manager, TCRConnectionParameters ConnectionParameters)
        {
            FManager = Manager;
            FConnectionParameters = ConnectionParameters;
        }
    }

    /// <summary>Finds or makes the pool for a set of connection parameters.</summary>
    public partial class TCRConnectionPoolManager
    {
        /// <summary>
        /// The pool list also serves as the lock for lookups and clearing.
        /// </summary>
        protected internal readonly List<TCRConnectionPool> FPools = new List<TCRConnectionPool>();
        public TMetaClass SQLMonitorClass;

        /// <summary>
        /// A virtual hook; the base goes straight to the pool lookup.
        /// </summary>
        protected internal virtual TCRConnection InternalGetConnection(TCRConnectionParameters ConnectionParameters)
        {
            return GetConnection(ConnectionParameters);
        }

        public partial class __ne4579be4414b73b1e1eac582
        {
            /// <summary>A connection from the pool of the provider's (shared) pool manager.</summary>
            public virtual TCRConnection GetConnection(TCRConnectionParameters ConnectionParameters,
                [TAliasType(typeof(TCustomDASQLMonitor.__n9dce901959942ea2cc607288))] TCustomDASQLMonitor.__n9dce901959942ea2cc607288 SQLMonitorClass)
            {
                TCRConnectionPoolManager m = (TCRConnectionPoolManager)__n44d8890f883820620ec58307();
                // The monitor class is stored on that manager before the connection is requested,
                // replacing any earlier value.
                m.SQLMonitorClass = SQLMonitorClass;
                return m.InternalGetConnection(ConnectionParameters);
            }
        }

        public TCRConnectionPoolManager()
        {
        }

        protected internal virtual TCRConnectionPool CreateCRConnectionPool(TCRConnectionParameters ConnectionParameters)
        {
            throw new EDAError(0, GetType().Name + " creates no pools");
        }

        public TCRConnectionPool GetConnectionPool(TCRConnectionParameters ConnectionParameters)
        {
            lock (FPools)
            {
                // A linear search with the parameters' Equals; the first matching pool wins.
                foreach (TCRConnectionPool p in FPools)
                    if (p.ConnectionParameters.Equals(ConnectionParameters))
                        return p;
                // Created and added inside the lock, so two threads with equal parameters get the
                // same pool.
                TCRConnectionPool pool = CreateCRConnectionPool(ConnectionParameters);
                FPools.Add(pool);
                return pool;
            }
        }

        public TCRConnection GetConnection(TCRConnectionParameters ConnectionParameters)
        {
            return GetConnectionPool(ConnectionParameters).GetConnection();
        }

        public void InternalClear()
        {
            lock (FPools)
            {
                // Each pool frees its idle connections; dropping the list means later requests
                // create new pools.
                foreach (TCRConnectionPool p in FPools)
                    p.Clear();
                FPools.Clear();
            }
        }

        public void Free()
        {
            InternalClear();
        }
    }

    /// <summary>Lists the servers of a provider that can be reached.</summary>
    public partial class TCRServerEnumerator
    {
        public TCRServerEnumerator()
        {
        }

        public virtual bool SetProp(int Prop, object Value) { return false; }
        public virtual bool GetProp(int Prop, ref object Value) { return false; }
        /// <summary>
        /// The base clears List and adds nothing; List must not be null.
        /// </summary>
        public virtual void GetServerList(TStrings List) { List.Clear(); }

        public void Free()
        {
            // Only finalisation is suppressed; the enumerator holds no state.
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>A byte stream to a server (socket, pipe) as the providers' protocol code reads it.</summary>
    public partial class TCRVio
    {
        public TCRVio()
        {
        }
    }
}
