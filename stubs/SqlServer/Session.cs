// Stand-in for Microsoft SQL Server: one client's session. It runs T-SQL batches and procedure calls:
// plain statements go to SQLite through the Translator; what SQLite has no form for (variables, IF/WHILE,
// procedures, triggers with inserted/deleted, temp tables, cursors, transactions, errors) runs here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public sealed class Session : IContext, IFunctionHost
    {
        sealed class Variable
        {
            public string Name, Table;
            public TType Type;
            public object Value;
            public int Slot;
        }

        sealed class Cursor
        {
            public SelectStatement Select;
            public List<object[]> Rows;
            public int Position = -1;
        }

        sealed class Frame
        {
            public Frame Caller;
            public int Id;
            public string Procedure;
            public readonly Dictionary<string, Variable> Variables = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
            public readonly List<string> Temps = new List<string>();
            public readonly Dictionary<string, Cursor> Cursors = new Dictionary<string, Cursor>(StringComparer.OrdinalIgnoreCase);
            public object ScopeIdentity;
            public string Inserted, Deleted;
            public bool IsFunction;
            public object ReturnValue;
        }

        enum Flow { Normal, Break, Continue, Return }

        sealed class ResultSet
        {
            public List<ResultColumn> Columns;
            public List<object[]> Rows;
        }

        readonly Server server;
        public readonly int Id;
        Database db;
        Output output;
        Frame frame;
        readonly List<Variable> slots = new List<Variable>();
        readonly List<string> sessionTemps = new List<string>();
        readonly Dictionary<string, Cursor> globalCursors = new Dictionary<string, Cursor>(StringComparer.OrdinalIgnoreCase);
        readonly HashSet<string> identityInsert = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        bool noCount, xactAbort;
        int tranCount, depth, frames, rowLimit, fetchStatus = -1;
        long rowCount, descriptor;
        object identity;
        TsqlException caught;
        List<object[]> capture;

        public Session(Server server, string database)
        {
            this.server = server;
            Id = server.NextSessionId();
            db = server.Get(database);
        }

        // ---------------------------------------------------------------- requests

        public void ExecuteBatch(string sql, Output o)
        {
            Request(o, Output.DoneToken, () =>
            {
                if (Log.Verbose) Log.Write("[" + Id + "] batch: " + sql);
                frame = NewFrame(null, null);
                try { RunBatchText(sql); }
                finally { frame = null; }
            });
        }

        public void ExecuteRpc(string name, List<RpcParam> parameters, Output o)
        {
            Request(o, Output.DoneProcToken, () =>
            {
                if (Log.Verbose) Log.Write("[" + Id + "] rpc " + name + "(" + string.Join(", ", parameters.Select(p => p.Name + "=" + p.Value)) + ")");
                var args = parameters.Select(p => new Argument { Name = p.Name, Value = p.Value, Type = p.Type, Output = p.Output, Default = p.Default }).ToList();
                object ret;
                frame = NewFrame(null, null);
                try
                {
                    depth++;
                    ret = Call(name, args);
                }
                finally
                {
                    depth--;
                    frame = null;
                }
                output.ReturnStatus(Convert.ToInt32(ret ?? 0));
                for (int i = 0; i < args.Count; i++)
                    if (args[i].Output)
                        output.ReturnValue(i, args[i].Name, args[i].Type ?? TType.NVarChar, Values.IsNull(args[i].Value) ? null : ToClient(args[i].Value, args[i].Type));
            });
        }

        /// <summary>Runs one request under the server's lock, after any other session's open transaction on the database ends.</summary>
        void Request(Output o, byte finalToken, Action body)
        {
            // Every request from every session runs one at a time under the single server lock,
            // whereas SQL Server runs the requests of different sessions side by side.
            lock (server.Lock)
            {
                output = o;
                Functions.Host = this;
                int status = 0;
                try
                {
                    WaitForTransactions();
                    body();
                }
                catch (TsqlException e)
                {
                    // Any error that reaches this point has ended the whole batch, whereas in SQL
                    // Server many errors, such as a key or constraint violation, end only their
                    // statement and the batch goes on.
                    if (Log.Verbose || e.Number == 40000 || e.Number == 40001) Log.Write("[" + Id + "] error " + e.Number + ": " + e.Message);
                    output.Error(e.Number, e.State, e.Class, e.Message, server.Name, e.Procedure ?? "", Math.Max(1, e.Line));
                    status = Output.DoneError;
                    // SET XACT_ABORT ON: an error that ends the batch rolls back its open transaction.
                    if (xactAbort && tranCount > 0) Rollback(null);
                }
                catch (Exception e)
                {
                    Log.Write("[" + Id + "] internal error: " + e);
                    output.Error(40001, 1, 16, "The SQL Server stand-in failed: " + e.Message, server.Name, "", 1);
                    status = Output.DoneError;
                }
                finally
                {
                    capture = null;
                    depth = 0;
                    Functions.Host = null;
                }
                output.Done(finalToken, status, 0, 0);
            }
        }

        void WaitForTransactions()
        {
            var until = DateTime.Now.AddSeconds(30);
            // A session waits here as long as another session holds an open transaction on the
            // same database, acting as one lock on the whole database. SQL Server locks rows,
            // pages or tables instead, and by default it waits without limit, giving error 1222
            // only after SET LOCK_TIMEOUT.
            while (db.TransactionOwner != null && db.TransactionOwner != this)
            {
                var left = until - DateTime.Now;
                if (left <= TimeSpan.Zero || !Monitor.Wait(server.Lock, left))
                    if (db.TransactionOwner != null && db.TransactionOwner != this)
                        throw new TsqlException(1222, "Lock request time out period exceeded.");
            }
        }

        /// <summary>The connection was reset for reuse from the pool, or closed: its temp tables and open transaction end.</summary>
        public void Reset()
        {
            lock (server.Lock)
            {
                if (tranCount > 0)
                {
                    try { Sqlite("ROLLBACK", null); } catch (Exception) { }
                    tranCount = 0;
                    db.TransactionOwner = null;
                    Monitor.PulseAll(server.Lock);
                }
                foreach (var t in sessionTemps) DropTemp(t);
                sessionTemps.Clear();
                globalCursors.Clear();
                identityInsert.Clear();
                noCount = false;
                xactAbort = false;
                rowLimit = 0;
            }
        }

        public void Close() => Reset();

        public void BeginTransaction(Output o, bool client)
        {
            lock (server.Lock)
            {
                output = o;
                WaitForTransactions();
                Begin();
            }
        }

        public void CommitTransaction(Output o, bool client) { lock (server.Lock) { output = o; Commit(); } }
        public void RollbackTransaction(Output o, bool client) { lock (server.Lock) { output = o; Rollback(null); } }

        void Begin()
        {
            if (tranCount == 0)
            {
                Sqlite("BEGIN", null);
                db.TransactionOwner = this;
                descriptor = ((long)Id << 32) + (++frames);
                output.EnvChangeBytes(8, BitConverter.GetBytes(descriptor), new byte[0]);
            }
            tranCount++;
        }

        void Commit()
        {
            if (tranCount == 0) throw new TsqlException(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (--tranCount == 0) EndTransaction("COMMIT", 9);
        }

        void Rollback(string savepoint)
        {
            if (tranCount == 0) throw new TsqlException(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (savepoint != null) { Sqlite("ROLLBACK TO " + Translator.Q(savepoint), null); return; }
            tranCount = 0;
            EndTransaction("ROLLBACK", 10);
        }

        void EndTransaction(string sql, int change)
        {
            Sqlite(sql, null);
            db.TransactionOwner = null;
            Monitor.PulseAll(server.Lock);
            output.EnvChangeBytes(change, new byte[0], BitConverter.GetBytes(descriptor));
        }

        // ---------------------------------------------------------------- parsing

        static TSqlScript Parse(string sql)
        {
            var parser = new TSql100Parser(true);
            var script = parser.Parse(new StringReader(sql), out IList<ParseError> errors) as TSqlScript;
            if (errors.Count > 0)
            {
                var e = errors[0];
                // Every parse error comes back as error 102 with the parser's first message,
                // whereas SQL Server gives other numbers for some syntax errors, such as 156 near
                // a keyword.
                throw new TsqlException(102, e.Message.StartsWith("Incorrect") ? e.Message : "Incorrect syntax: " + e.Message) { Line = e.Line };
            }
            return script;
        }

        void RunBatchText(string sql)
        {
            var script = Parse(sql);
            foreach (var batch in script.Batches)
            {
                var statements = batch.Statements;
                foreach (var s in statements)
                {
                    if ((s is CreateProcedureStatement || s is AlterProcedureStatement || s is CreateViewStatement || s is AlterViewStatement ||
                         s is CreateTriggerStatement || s is AlterTriggerStatement || s is CreateFunctionStatement || s is AlterFunctionStatement) && statements.Count > 1)
                        throw new TsqlException(111, "'CREATE " + Kind(s) + "' must be the first statement in a query batch.") { Line = s.StartLine };
                }
                foreach (var s in statements)
                {
                    if (s is CreateProcedureStatement || s is AlterProcedureStatement || s is CreateViewStatement || s is AlterViewStatement ||
                        s is CreateTriggerStatement || s is AlterTriggerStatement || s is CreateFunctionStatement || s is AlterFunctionStatement)
                    {
                        Define(s, sql.Substring(s.StartOffset, s.FragmentLength));
                        continue;
                    }
                    if (Run(s) == Flow.Return) return;
                }
            }
        }

        static string Kind(TSqlStatement s) =>
            s is CreateProcedureStatement || s is AlterProcedureStatement ? "PROCEDURE" : s is CreateViewStatement || s is AlterViewStatement ? "VIEW"
            : s is CreateTriggerStatement || s is AlterTriggerStatement ? "TRIGGER" : "FUNCTION";

        // ---------------------------------------------------------------- statements

        Flow RunList(StatementList list)
        {
            if (list == null) return Flow.Normal;
            foreach (var s in list.Statements)
            {
                var flow = Run(s);
                if (flow != Flow.Normal) return flow;
            }
            return Flow.Normal;
        }

        Flow Run(TSqlStatement s)
        {
            try { return RunStatement(s); }
            catch (TsqlException e)
            {
                if (e.Line == 0) e.Line = s.StartLine;
                if (e.Procedure == null) e.Procedure = frame?.Procedure;
                throw;
            }
        }

        Flow RunStatement(TSqlStatement s)
        {
            switch (s)
            {
                case SelectStatement sel: Select(sel); return Flow.Normal;
                case InsertStatement ins: Insert(ins); return Flow.Normal;
                case UpdateStatement upd: Update(upd); return Flow.Normal;
                case DeleteStatement del: Delete(del); return Flow.Normal;
                case BeginEndBlockStatement b: return RunList(b.StatementList);
                case IfStatement i:
                    if (Test(i.Predicate)) return Run(i.ThenStatement);
                    return i.ElseStatement != null ? Run(i.ElseStatement) : Flow.Normal;
                case WhileStatement w:
                    while (Test(w.Predicate))
                    {
                        var flow = Run(w.Statement);
                        if (flow == Flow.Break) break;
                        if (flow == Flow.Return) return flow;
                    }
                    return Flow.Normal;
                case BreakStatement _: return Flow.Break;
                case ContinueStatement _: return Flow.Continue;
                case ReturnStatement r:
                    if (r.Expression != null) frame.ReturnValue = Eval(r.Expression, out _);
                    return Flow.Return;
                case DeclareVariableStatement d:
                    foreach (var el in d.Declarations)
                    {
                        var v = Declare(el.VariableName.Value, Translator.DataType(el.DataType));
                        if (el.Value != null) v.Value = Values.Convert(Eval(el.Value, out TType from), v.Type, -1, from);
                    }
                    return Flow.Normal;
                case DeclareTableVariableStatement dt:
                {
                    var v = Declare(dt.Body.VariableName.Value, null);
                    // In a function (called while SQLite runs a statement, where no table may be dropped) the table is kept
                    // for the function's next call and emptied then; elsewhere it is dropped when its scope ends.
                    v.Table = "@" + dt.Body.VariableName.Value.TrimStart('@') + "~" + (frame.IsFunction ? frame.Procedure + "~" + depth + "~" + Id : frame.Id.ToString());
                    if (frame.IsFunction && Columns(v.Table) != null)
                    {
                        Sqlite("DELETE FROM " + Translator.Q(v.Table), null);
                        return Flow.Normal;
                    }
                    var t = NewTranslator();
                    string sql = t.CreateTable(v.Table, dt.Body.Definition, true, out var after);
                    Sqlite(sql, null);
                    foreach (var a in after) Sqlite(a, null);
                    (frame.IsFunction ? sessionTemps : frame.Temps).Add(v.Table);
                    return Flow.Normal;
                }
                case SetVariableStatement sv: SetVariable(sv); return Flow.Normal;
                case ExecuteStatement ex: Execute(ex.ExecuteSpecification); return Flow.Normal;
                case PrintStatement p:
                    output.Info(0, 1, 0, Values.ToText(Eval(p.Expression, out _)) ?? "", server.Name, frame.Procedure ?? "", p.StartLine);
                    return Flow.Normal;
                case RaiseErrorStatement re: RaiseError(re); return Flow.Normal;
                case TryCatchStatement tc:
                {
                    // An error caught here leaves an open transaction committable even under SET
                    // XACT_ABORT ON, whereas SQL Server makes it uncommittable (XACT_STATE() is
                    // -1) so the CATCH block can only roll it back.
                    int savedTran = tranCount;
                    try { return RunList(tc.TryStatements); }
                    catch (TsqlException e)
                    {
                        var saved = caught;
                        caught = e;
                        try { return RunList(tc.CatchStatements); }
                        finally { caught = saved; }
                    }
                }
                case BeginTransactionStatement _: Begin(); return Flow.Normal;
                case CommitTransactionStatement _: Commit(); return Flow.Normal;
                case RollbackTransactionStatement rb:
                {
                    string name = rb.Name?.Value;
                    Rollback(name != null && savepoints.Contains(name) ? name : null);
                    return Flow.Normal;
                }
                case SaveTransactionStatement st:
                    savepoints.Add(st.Name.Value);
                    Sqlite("SAVEPOINT " + Translator.Q(st.Name.Value), null);
                    return Flow.Normal;
                case PredicateSetStatement ps:
                    if ((ps.Options & SetOptions.NoCount) != 0) noCount = ps.IsOn;
                    if ((ps.Options & SetOptions.XactAbort) != 0) xactAbort = ps.IsOn;
                    return Flow.Normal;
                case SetIdentityInsertStatement si:
                {
                    string table = Unquote(TableName(si.Table));
                    if (si.IsOn) identityInsert.Add(table); else identityInsert.Remove(table);
                    return Flow.Normal;
                }
                case SetRowCountStatement rc:
                    // This limit is applied only to rows read back from a query, whereas SQL
                    // Server also stops INSERT, UPDATE and DELETE after that many rows.
                    rowLimit = Convert.ToInt32(Values.ToDouble(Eval(rc.NumberRows, out _)));
                    return Flow.Normal;
                case CreateTableStatement ct: CreateTable(ct); return Flow.Normal;
                case AlterTableAddTableElementStatement add: AlterAdd(add); return Flow.Normal;
                case AlterTableDropTableElementStatement drop:
                    foreach (var el in drop.AlterTableDropTableElements)
                        if (el.TableElementType == TableElementType.Column)
                            Sqlite("ALTER TABLE " + TableName(drop.SchemaObjectName) + " DROP COLUMN " + Translator.Q(el.Name.Value), null);
                    db.Forget();
                    return Flow.Normal;
                // ALTER TABLE ... CHECK or NOCHECK CONSTRAINT is accepted and does nothing, so
                // constraints are still enforced after NOCHECK, unlike in SQL Server.
                case AlterTableConstraintModificationStatement _: return Flow.Normal;
                case DropTableStatement dt: DropTables(dt); return Flow.Normal;
                case DropViewStatement dv:
                    foreach (var o in dv.Objects)
                    {
                        if (!db.DropModule(o.BaseIdentifier.Value, "V") && !dv.IsIfExists)
                            throw new TsqlException(3701, "Cannot drop the view '" + o.BaseIdentifier.Value + "', because it does not exist or you do not have permission.");
                        Sqlite("DROP VIEW IF EXISTS " + Translator.Q(o.BaseIdentifier.Value), null);
                    }
                    db.Forget();
                    return Flow.Normal;
                case DropProcedureStatement dp: DropModules(dp, "P", "procedure"); return Flow.Normal;
                case DropFunctionStatement df: DropModules(df, "FN", "function"); return Flow.Normal;
                case DropTriggerStatement dtr: DropModules(dtr, "TR", "trigger"); return Flow.Normal;
                case CreateIndexStatement ci:
                {
                    string table = Unquote(TableName(ci.OnName));
                    Sqlite("CREATE " + (ci.Unique ? "UNIQUE " : "") + "INDEX " + Translator.Q(table + "." + ci.Name.Value) + " ON " + Translator.Q(table) +
                           " (" + string.Join(",", ci.Columns.Select(c => Translator.Q(c.Column.MultiPartIdentifier.Identifiers.Last().Value) +
                                                                        (c.SortOrder == SortOrder.Descending ? " DESC" : ""))) + ")", null);
                    return Flow.Normal;
                }
                // A missing index is passed over without error, whereas SQL Server raises error
                // 3701 for DROP INDEX without IF EXISTS.
                case DropIndexStatement di:
                    foreach (var c in di.DropIndexClauses.OfType<DropIndexClause>())
                        Sqlite("DROP INDEX IF EXISTS " + Translator.Q(c.Object.BaseIdentifier.Value + "." + c.Index.Value), null);
                    return Flow.Normal;
                case TruncateTableStatement tt:
                {
                    string table = TableName(tt.TableName);
                    Sqlite("DELETE FROM " + table, null, true);
                    Sqlite("DELETE FROM sqlite_sequence WHERE name = " + "'" + Unquote(table).Replace("'", "''") + "'", null);
                    return Flow.Normal;
                }
                case CreateDatabaseStatement cd: server.Create(cd.DatabaseName.Value); return Flow.Normal;
                case UseStatement u:
                {
                    var next = server.Get(u.DatabaseName.Value);
                    output.EnvChange(1, next.Name, db.Name);
                    db = next;
                    return Flow.Normal;
                }
                case DeclareCursorStatement dc:
                    CursorScope(dc.CursorDefinition.Options.Any(o => o.OptionKind == CursorOptionKind.Local))[dc.Name.Value] = new Cursor { Select = dc.CursorDefinition.Select };
                    return Flow.Normal;
                case OpenCursorStatement oc:
                {
                    var c = FindCursor(oc.Cursor);
                    var t = NewTranslator();
                    string sql = t.With(c.Select.WithCtesAndXmlNamespaces) + t.Query(c.Select.QueryExpression);
                    // All rows are read once at OPEN, so the cursor never sees later changes to
                    // its tables, whatever options it was declared with; LOCAL is the only option
                    // that is read.
                    c.Rows = Query(sql, t.Args, t.Output).Rows;
                    c.Position = -1;
                    return Flow.Normal;
                }
                case FetchCursorStatement fc:
                {
                    var c = FindCursor(fc.Cursor);
                    if (c.Rows == null) throw new TsqlException(16917, "Cursor is not open.");
                    // Only NEXT, PRIOR, FIRST and LAST move as in SQL Server; ABSOLUTE and
                    // RELATIVE are taken as NEXT, and @@FETCH_STATUS is never -2 here.
                    var kind = fc.FetchType?.Orientation ?? FetchOrientation.Next;
                    c.Position = kind == FetchOrientation.First ? 0 : kind == FetchOrientation.Last ? c.Rows.Count - 1
                        : kind == FetchOrientation.Prior ? c.Position - 1 : c.Position + 1;
                    if (c.Position < 0 || c.Position >= c.Rows.Count)
                    {
                        c.Position = Math.Max(-1, Math.Min(c.Position, c.Rows.Count));
                        fetchStatus = -1;
                        return Flow.Normal;
                    }
                    fetchStatus = 0;
                    var row = c.Rows[c.Position];
                    for (int i = 0; i < fc.IntoVariables.Count && i < row.Length; i++)
                    {
                        var v = Lookup(fc.IntoVariables[i].Name);
                        v.Value = Values.Convert(Values.ToStorage(row[i]), v.Type);
                    }
                    return Flow.Normal;
                }
                // Closing a cursor that is not open passes silently here, whereas SQL Server
                // raises error 16917.
                case CloseCursorStatement cc: FindCursor(cc.Cursor).Rows = null; return Flow.Normal;
                case DeallocateCursorStatement dc:
                {
                    string name = dc.Cursor.Name.Value;
                    // Deallocating a cursor that does not exist passes silently here, whereas SQL
                    // Server raises error 16916.
                    if (!frame.Cursors.Remove(name)) globalCursors.Remove(name);
                    return Flow.Normal;
                }
                // These SET statements are accepted and have no effect here, whereas SQL Server
                // applies them to the session.
                case SetTransactionIsolationLevelStatement _: case SetCommandStatement _: case SetTextSizeStatement _:
                case SetErrorLevelStatement _: case SetStatisticsStatement _: case SetOnOffStatement _:
                    return Flow.Normal;
                // WAITFOR returns at once, whereas SQL Server holds the batch until the delay
                // passes or the given time comes.
                case WaitForStatement _: return Flow.Normal;
                default:
                    throw new TsqlException(40000, "The SQL Server stand-in does not run " + s.GetType().Name + " statements.");
            }
        }

        readonly HashSet<string> savepoints = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        Dictionary<string, Cursor> CursorScope(bool local) => local ? frame.Cursors : globalCursors;

        Cursor FindCursor(CursorId id)
        {
            string name = id.Name.Value;
            if (frame.Cursors.TryGetValue(name, out var c) || globalCursors.TryGetValue(name, out c)) return c;
            throw new TsqlException(16916, "A cursor with the name '" + name + "' does not exist.");
        }

        void RaiseError(RaiseErrorStatement re)
        {
            object first = Eval(re.FirstParameter, out _);
            int severity = Convert.ToInt32(Values.ToDouble(Eval(re.SecondParameter, out _)));
            int state = Convert.ToInt32(Values.ToDouble(Eval(re.ThirdParameter, out _)));
            // A numbered message becomes the text "Error" followed by the number, whereas SQL
            // Server reads the message text for that number from sys.messages.
            string message = first is long number ? "Error " + number : Values.ToText(first) ?? "";
            var args = re.OptionalParameters.Select(p => Eval(p, out _)).ToList();
            int next = 0;
            // Each printf-style placeholder is replaced by its argument as plain text, with width,
            // precision and flags ignored, whereas SQL Server formats the argument by them.
            message = System.Text.RegularExpressions.Regex.Replace(message, "%[-+ 0#]*[0-9*]*(\\.[0-9]+)?[hl]?[sdiuoxX]", m =>
                next < args.Count ? Values.ToText(args[next++]) ?? "(null)" : m.Value);
            if (severity <= 10)
            {
                output.Info(50000, (byte)state, (byte)severity, message, server.Name, frame.Procedure ?? "", re.StartLine);
                return;
            }
            // A severity above 18 is thrown like any other error, whereas SQL Server requires WITH
            // LOG for it and closes the connection at severity 20 and above.
            throw new TsqlException(first is long n2 ? (int)n2 : 50000, message, (byte)Math.Min(severity, 25), (byte)state);
        }

        // ---------------------------------------------------------------- variables

        Frame NewFrame(string procedure, Frame caller) => new Frame { Id = ++frames, Procedure = procedure, Caller = caller };

        Variable Declare(string name, TType type)
        {
            if (frame.Variables.ContainsKey(name))
                throw new TsqlException(134, "The variable name '" + name + "' has already been declared. Variable names must be unique within a query batch or stored procedure.");
            var v = new Variable { Name = name, Type = type, Slot = slots.Count };
            slots.Add(v);
            frame.Variables[name] = v;
            return v;
        }

        Variable Lookup(string name)
        {
            if (frame.Variables.TryGetValue(name, out var v)) return v;
            throw new TsqlException(137, "Must declare the scalar variable \"" + name + "\".");
        }

        void SetVariable(SetVariableStatement sv)
        {
            if (sv.CursorDefinition != null) throw new TsqlException(40000, "The SQL Server stand-in does not take cursor variables.");
            var v = Lookup(sv.Variable.Name);
            object value = Eval(sv.Expression, out TType from);
            if (sv.AssignmentKind != AssignmentKind.Equals)
            {
                var t = NewTranslator();
                string sql = "SELECT " + Translator.CompoundValue(sv.AssignmentKind, t.Arg(v.Value), t.Arg(value), v.Type);
                value = Scalar(sql, t.Args);
            }
            v.Value = Values.Convert(value, v.Type, -1, from);
            rowCount = 1;
        }

        public object GetSlot(int slot) => slots[slot].Value;

        public object SetSlot(int slot, object value)
        {
            var v = slots[slot];
            v.Value = Values.Convert(value, v.Type);
            return v.Value;
        }

        // ---------------------------------------------------------------- IContext

        public TType VariableType(string name) => Lookup(name).Type;
        public object VariableValue(string name) => Lookup(name).Value;
        public int VariableSlot(string name) => Lookup(name).Slot;

        public string TableName(SchemaObjectName name)
        {
            string b = name.BaseIdentifier.Value;
            if (b.StartsWith("##")) return Translator.Q(b);
            if (b.StartsWith("#")) return Translator.Q(b + "~" + Id);
            for (var f = frame; f != null; f = f.Caller)
            {
                if (f.Inserted == null) continue;
                if (b.Equals("inserted", StringComparison.OrdinalIgnoreCase)) return Translator.Q(f.Inserted);
                if (b.Equals("deleted", StringComparison.OrdinalIgnoreCase)) return Translator.Q(f.Deleted);
                break;
            }
            string other = name.DatabaseIdentifier?.Value;
            if (other != null && !other.Equals(db.Name, StringComparison.OrdinalIgnoreCase) && !other.Equals("tempdb", StringComparison.OrdinalIgnoreCase))
            {
                // Another database of the server: its SQLite file attached to this database's connection.
                var target = server.Get(other);
                if (db.Attached.Add(target.Name))
                {
                    try { Raw("ATTACH DATABASE '" + target.File.Replace("'", "''") + "' AS " + Translator.Q(target.Name)); }
                    catch (SqliteException e) { db.Attached.Remove(target.Name); throw Map(e, "ATTACH"); }
                }
                return Translator.Q(target.Name) + "." + Translator.Q(b);
            }
            return Translator.Q(b);
        }

        public string TableVariable(string name)
        {
            var v = Lookup(name);
            if (v.Table == null) throw new TsqlException(1087, "Must declare the table variable \"" + name + "\".");
            return Translator.Q(v.Table);
        }

        public IList<ColumnDef> Columns(string table) => db.Columns(table);

        public object Global(string name)
        {
            switch (name)
            {
                case "@@ROWCOUNT": return rowCount;
                case "@@IDENTITY": return identity;
                case "SCOPE_IDENTITY": return frame.ScopeIdentity;
                // @@ERROR is always 0 here, even right after a failed statement, whereas SQL
                // Server gives the error number of the last statement.
                case "@@ERROR": return 0L;
                case "@@TRANCOUNT": return (long)tranCount;
                case "@@FETCH_STATUS": return (long)fetchStatus;
                case "@@SPID": return (long)Id;
                case "@@NESTLEVEL": return (long)depth;
                case "@@DATEFIRST": return 7L;
                case "@@LANGUAGE": return "us_english";
                case "@@VERSION": return "Microsoft SQL Server 2008 (RTM) - 10.0.1600.22 (SQL Server stand-in over SQLite)";
                case "@@SERVERNAME": return server.Name;
                case "DB_NAME": return db.Name;
                case "ERROR_MESSAGE": return caught?.Message;
                case "ERROR_NUMBER": return caught == null ? null : (long)caught.Number;
                case "ERROR_SEVERITY": return caught == null ? null : (long)caught.Class;
                case "ERROR_STATE": return caught == null ? null : (long)caught.State;
                case "ERROR_LINE": return caught == null ? null : (long)caught.Line;
                case "ERROR_PROCEDURE": return caught?.Procedure;
            }
            if (name.StartsWith("SERVERPROPERTY:"))
            {
                // What the stand-in tells of itself: the SQL Server 2008 it answers as.
                switch (name.Substring(15))
                {
                    case "productversion": return "10.0.1600.22";
                    case "productlevel": return "RTM";
                    case "edition": return "Developer Edition (SQL Server stand-in)";
                    case "servername": case "machinename": return server.Name;
                    // These are fixed answers, whereas SQL Server reports the collation and names
                    // of its actual installation.
                    case "collation": return "Chinese_PRC_CI_AS";
                    default: return null;
                }
            }
            if (name.StartsWith("OBJECT_ID:"))
            {
                string n = name.Substring(10);
                n = n.Substring(n.LastIndexOf('.') + 1).Trim('[', ']');
                if (n.StartsWith("#")) return Columns(n + "~" + Id) != null ? Values.ObjectId(n) : null;
                return db.ObjectExists(n) ? Values.ObjectId(n) : null;
            }
            if (name.StartsWith("IDENT_CURRENT:"))
            {
                string table = name.Substring(14);
                var id = Columns(table)?.FirstOrDefault(c => c.Identity);
                return id == null ? null : Scalar("SELECT max(" + Translator.Q(id.Name) + ") FROM " + Translator.Q(table), null);
            }
            throw new TsqlException(40000, "The SQL Server stand-in does not know " + name + ".");
        }

        public bool IsFunction(string name) => db.FindModule(name, "FN") != null;

        public TType FunctionType(string name)
        {
            var body = (FunctionStatementBody)Parsed(db.FindModule(name, "FN"));
            return body.ReturnType is ScalarFunctionReturnType s ? Translator.DataType(s.DataType) : null;
        }

        Translator NewTranslator() => new Translator(this);

        // ---------------------------------------------------------------- evaluation

        object Eval(ScalarExpression e, out TType type)
        {
            switch (e)
            {
                case null: type = null; return null;
                case VariableReference v:
                {
                    var x = Lookup(v.Name);
                    type = x.Type;
                    return x.Value;
                }
                case IntegerLiteral i when long.TryParse(i.Value, out long l): type = TType.Int; return l;
                case StringLiteral s: type = new TType(s.IsNational ? TKind.NVarChar : TKind.VarChar, s.Value.Length); return s.Value;
                case NullLiteral _: type = null; return null;
            }
            var t = NewTranslator();
            string sql = "SELECT " + t.Expr(e);
            type = t.TypeOf(e);
            return Scalar(sql, t.Args);
        }

        bool Test(BooleanExpression b)
        {
            var t = NewTranslator();
            string sql = "SELECT CASE WHEN " + t.Bool(b) + " THEN 1 ELSE 0 END";
            return Convert.ToInt64(Scalar(sql, t.Args)) == 1;
        }

        // ---------------------------------------------------------------- SQLite

        SqliteCommand Command(string sql, IList<object> args, IList<object> extra = null)
        {
            var cmd = db.Connection.CreateCommand();
            cmd.CommandText = sql;
            if (args != null)
                for (int i = 0; i < args.Count; i++) cmd.Parameters.Add(new SqliteParameter("@p" + i, Values.ToStorage(args[i]) ?? DBNull.Value));
            if (extra != null)
                for (int i = 0; i < extra.Count; i++) cmd.Parameters.Add(new SqliteParameter("@r" + i, Values.ToStorage(extra[i]) ?? DBNull.Value));
            return cmd;
        }

        static void CheckPending()
        {
            var e = Functions.PendingError;
            if (e == null) return;
            Functions.PendingError = null;
            if (e is TsqlException te) throw te;
            throw new TsqlException(40001, "The SQL Server stand-in failed: " + e.Message);
        }

        /// <summary>Runs a statement in SQLite; a changing one runs under a savepoint, so a failing statement is undone as a whole.</summary>
        long Sqlite(string sql, IList<object> args, bool changes = false, IList<object> extra = null)
        {
            if (Log.Verbose) Log.Write("[" + Id + "]   sqlite: " + sql);
            if (frame != null && frame.IsFunction) changes = false;   // a function writes only its own table variables
            if (changes) Raw("SAVEPOINT __statement");
            try
            {
                Functions.PendingError = null;
                long n;
                using (var cmd = Command(sql, args, extra)) n = cmd.ExecuteNonQuery();
                CheckPending();
                if (changes) Raw("RELEASE __statement");
                return n;
            }
            catch (Exception e)
            {
                Functions.PendingError = null;
                if (changes)
                {
                    Raw("ROLLBACK TO __statement");
                    Raw("RELEASE __statement");
                }
                if (e is SqliteException se) throw Map(se, sql);
                throw;
            }
        }

        void Raw(string sql)
        {
            using (var cmd = db.Connection.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        object Scalar(string sql, IList<object> args)
        {
            if (Log.Verbose) Log.Write("[" + Id + "]   sqlite: " + sql);
            try
            {
                Functions.PendingError = null;
                object v;
                using (var cmd = Command(sql, args))
                using (var r = cmd.ExecuteReader())
                    v = r.Read() ? Read(r, 0) : null;
                CheckPending();
                return Values.ToStorage(v);
            }
            catch (SqliteException e) { throw Map(e, sql); }
        }

        static object Read(SqliteDataReader r, int i)
        {
            if (r.IsDBNull(i)) return null;
            try { return r.GetValue(i); }
            catch (Exception)
            {
                try { return r.GetString(i); }
                catch (Exception) { return null; }
            }
        }

        ResultSet Query(string sql, IList<object> args, List<OutColumn> plan)
        {
            if (Log.Verbose) Log.Write("[" + Id + "]   sqlite: " + sql);
            try
            {
                Functions.PendingError = null;
                var rows = new List<object[]>();
                string[] names;
                TType[] declared;
                using (var cmd = Command(sql, args))
                using (var r = cmd.ExecuteReader())
                {
                    int n = r.FieldCount;
                    names = new string[n];
                    declared = new TType[n];
                    for (int i = 0; i < n; i++)
                    {
                        names[i] = r.GetName(i);
                        declared[i] = TType.Parse(r.GetDataTypeName(i));
                    }
                    while (r.Read())
                    {
                        var row = new object[n];
                        for (int i = 0; i < n; i++) row[i] = Read(r, i);
                        rows.Add(row);
                        if (rowLimit > 0 && rows.Count >= rowLimit) break;
                    }
                }
                CheckPending();
                var columns = new List<ResultColumn>();
                for (int i = 0; i < names.Length; i++)
                {
                    string name = names[i].StartsWith("__c") ? "" : names[i];
                    TType planned = plan != null && plan.Count == names.Length ? plan[i].Type : null;
                    var type = declared[i] ?? planned;
                    if (type == null)
                    {
                        var first = rows.Select(x => x[i]).FirstOrDefault(x => x != null);
                        type = first == null ? TType.Int : Values.TypeOf(first) ?? TType.NVarChar;
                        if (type.Kind == TKind.DateTime && !(first is DateTime)) type = TType.NVarChar;
                    }
                    if (!rows.All(x => Values.Fits(x[i], type)))
                    {
                        // A result column whose values do not all fit one type is sent as
                        // nvarchar, with every value turned into text. SQL Server's result columns
                        // always carry the one type the query declares.
                        type = rows.Any(x => x[i] is string s && s.Length > 4000) ? TType.NVarCharMax : TType.NVarChar;
                        foreach (var x in rows) if (x[i] != null && !(x[i] is string)) x[i] = Values.ToText(Values.ToStorage(x[i]));
                    }
                    columns.Add(new ResultColumn(name, type));
                }
                return new ResultSet { Columns = columns, Rows = rows };
            }
            catch (SqliteException e) { throw Map(e, sql); }
        }

        static TsqlException Map(SqliteException e, string sql)
        {
            string m = e.Message;
            int nl = m.LastIndexOfAny(new[] { '\n', '\r' });
            if (nl >= 0) m = m.Substring(nl + 1).Trim();
            string Tail(string prefix) => m.Substring(m.IndexOf(prefix, StringComparison.Ordinal) + prefix.Length).Trim();
            if (m.Contains("UNIQUE constraint failed"))
                return new TsqlException(2627, "Violation of PRIMARY KEY or UNIQUE constraint. Cannot insert duplicate key (" + Tail("failed:") + ").", 14);
            if (m.Contains("NOT NULL constraint failed"))
            {
                string col = Tail("failed:");
                return new TsqlException(515, "Cannot insert the value NULL into column '" + col.Substring(col.IndexOf('.') + 1) + "', table '" +
                                              col.Substring(0, Math.Max(0, col.IndexOf('.'))) + "'; column does not allow nulls. INSERT fails.");
            }
            if (m.Contains("CHECK constraint failed: __length")) return new TsqlException(8152, "String or binary data would be truncated.");
            if (m.Contains("CHECK constraint failed")) return new TsqlException(547, "The statement conflicted with the CHECK constraint (" + Tail("failed:") + ").");
            if (m.StartsWith("no such table:")) return new TsqlException(208, "Invalid object name '" + Tail("table:").Replace("main.", "") + "'.");
            if (m.StartsWith("no such column:")) return new TsqlException(207, "Invalid column name '" + Tail("column:") + "'.");
            if (m.StartsWith("ambiguous column name:")) return new TsqlException(209, "Ambiguous column name '" + Tail("name:") + "'.");
            if (m.Contains("already exists")) return new TsqlException(2714, "There is already an object named " + m.Replace("already exists", "").Trim() + " in the database.");
            if (m.StartsWith("no such function:")) return new TsqlException(195, "'" + Tail("function:") + "' is not a recognized built-in function name.");
            Log.Write("SQLite refused: " + e.Message + "\n  in: " + sql);
            return new TsqlException(40001, "The SQL Server stand-in could not run a statement in SQLite: " + m);
        }

        static string Unquote(string q) => Translator.Unquote(q);

        // ---------------------------------------------------------------- results

        byte DoneToken => depth > 0 ? Output.DoneInProcToken : Output.DoneToken;

        void Send(ResultSet rs)
        {
            if (capture != null) { capture.AddRange(rs.Rows); return; }
            output.ColMetadata(rs.Columns);
            foreach (var row in rs.Rows)
            {
                for (int i = 0; i < row.Length; i++) row[i] = ToClient(row[i], rs.Columns[i].Type);
                output.Row(rs.Columns, row);
            }
            output.Done(DoneToken, Output.DoneMore | (noCount ? 0 : Output.DoneCount), 0xC1, rs.Rows.Count);
        }

        static object ToClient(object v, TType t)
        {
            if (Values.IsNull(v) || t == null) return v;
            if (t.IsDate && v is string s) return Values.ToDateTime(s);
            if (t.Kind == TKind.Guid && v is string g) return new Guid(g);
            return v;
        }

        void Counted(int command, long n)
        {
            rowCount = n;
            if (capture == null && !noCount) output.Done(DoneToken, Output.DoneMore | Output.DoneCount, command, n);
        }

        // ---------------------------------------------------------------- SELECT

        void Select(SelectStatement s)
        {
            var t = NewTranslator();
            string with = t.With(s.WithCtesAndXmlNamespaces);
            if (s.Into != null) { SelectInto(s, t, with); return; }
            if (s.QueryExpression is QuerySpecification spec && spec.SelectElements.Count > 0 && spec.SelectElements.All(e => e is SelectSetVariable))
            {
                string sql = with + t.AssignQuery(spec);
                if (Log.Verbose) Log.Write("[" + Id + "]   sqlite: " + sql);
                long n = 0;
                try
                {
                    Functions.PendingError = null;
                    using (var cmd = Command(sql, t.Args))
                    using (var r = cmd.ExecuteReader())
                        while (r.Read()) n++;
                    CheckPending();
                }
                catch (SqliteException e) { throw Map(e, sql); }
                rowCount = n;
                return;
            }
            var rs = Query(with + t.Query(s.QueryExpression), t.Args, t.Output);
            rowCount = rs.Rows.Count;
            Send(rs);
        }

        void SelectInto(SelectStatement s, Translator t, string with)
        {
            string query = with + t.Query(s.QueryExpression);
            string table = Unquote(TableName(s.Into));
            bool temp = s.Into.BaseIdentifier.Value.StartsWith("#");
            // The new table's columns take the query's types: read them from a run that returns no row.
            var shape = Query("SELECT * FROM (" + query + ") LIMIT 0", t.Args, t.Output);
            // A query column without a name becomes column0, column1 and so on, whereas SQL Server
            // refuses SELECT INTO when a column has no name.
            var cols = shape.Columns.Select((c, i) => Translator.Q(c.Name.Length == 0 ? "column" + i : c.Name) + " " + c.Type.Declared + (c.Type.IsString ? " COLLATE TSQL" : ""));
            Sqlite("CREATE " + (temp ? "TEMP " : "") + "TABLE " + Translator.Q(table) + " (" + string.Join(", ", cols) + ")", null);
            if (temp) Temps().Add(table);
            db.Forget(table);
            long n = Sqlite("INSERT INTO " + Translator.Q(table) + " " + query, t.Args, true);
            Counted(0xC3, n);
        }

        List<string> Temps() => depth == 0 && frame.Caller == null && frame.Procedure == null ? sessionTemps : frame.Temps;

        void DropTemp(string table)
        {
            try
            {
                Raw("DROP TABLE IF EXISTS temp." + Translator.Q(table));
                db.Forget(table);
            }
            catch (Exception) { }
        }

        // ---------------------------------------------------------------- INSERT / UPDATE / DELETE

        string Target(TableReference target, FromClause from, out string targetName)
        {
            switch (target)
            {
                case NamedTableReference n:
                {
                    targetName = n.SchemaObject.BaseIdentifier.Value;
                    if (n.SchemaObject.SchemaIdentifier == null && from != null)
                    {
                        var aliased = FindAlias(from, targetName);
                        if (aliased != null) return Unquote(aliased);
                    }
                    string table = Unquote(TableName(n.SchemaObject));
                    if (Columns(table) == null) throw new TsqlException(208, "Invalid object name '" + targetName + "'.");
                    return table;
                }
                case VariableTableReference v:
                    targetName = v.Variable.Name;
                    return Unquote(TableVariable(v.Variable.Name));
                default:
                    throw new TsqlException(40000, "The SQL Server stand-in does not write into " + target.GetType().Name + ".");
            }
        }

        string FindAlias(FromClause from, string alias)
        {
            string Walk(TableReference t)
            {
                switch (t)
                {
                    case NamedTableReference n when n.Alias != null && n.Alias.Value.Equals(alias, StringComparison.OrdinalIgnoreCase):
                        return TableName(n.SchemaObject);
                    case VariableTableReference v when v.Alias != null && v.Alias.Value.Equals(alias, StringComparison.OrdinalIgnoreCase):
                        return TableVariable(v.Variable.Name);
                    case QualifiedJoin j: return Walk(j.FirstTableReference) ?? Walk(j.SecondTableReference);
                    case UnqualifiedJoin u: return Walk(u.FirstTableReference) ?? Walk(u.SecondTableReference);
                    case JoinParenthesisTableReference p: return Walk(p.Join);
                    default: return null;
                }
            }
            foreach (var t in from.TableReferences)
            {
                var found = Walk(t);
                if (found != null) return found;
            }
            return null;
        }

        void Insert(InsertStatement s)
        {
            var spec = s.InsertSpecification;
            if (spec.OutputClause != null || spec.OutputIntoClause != null) throw new TsqlException(40000, "The SQL Server stand-in does not take INSERT ... OUTPUT.");
            string table = Target(spec.Target, null, out string targetName);
            var t = NewTranslator();
            string with = t.With(s.WithCtesAndXmlNamespaces);
            bool explicitIdentity = identityInsert.Contains(table);
            var columns = t.InsertColumns(table, spec.Columns, explicitIdentity);
            var idColumn = Columns(table).FirstOrDefault(c => c.Identity);
            if (!explicitIdentity && idColumn != null && columns.Contains(idColumn))
                throw new TsqlException(544, "Cannot insert explicit value for identity column in table '" + targetName + "' when IDENTITY_INSERT is set to OFF.");
            string sql = with + t.Insert(spec, table, columns, out bool fromExecute);
            var triggers = PrepareTriggers(table, TriggerActionType.Insert);
            long n = 0;
            if (fromExecute)
            {
                var rows = new List<object[]>();
                var saved = capture;
                capture = rows;
                try { Execute(((ExecuteInsertSource)spec.InsertSource).Execute); }
                finally { capture = saved; }
                foreach (var row in rows) n += Sqlite(sql, t.Args, true, row.Select(Values.ToStorage).ToList());
            }
            else n = Sqlite(sql, t.Args, true);
            if (idColumn != null && n > 0)
            {
                object id = Scalar("SELECT " + Translator.Q(idColumn.Name) + " FROM " + Translator.Q(table) + " WHERE rowid = last_insert_rowid()", null);
                frame.ScopeIdentity = id;
                identity = id;
            }
            Counted(0xC3, n);
            FireTriggers(triggers, table);
            rowCount = n;
        }

        void Update(UpdateStatement s)
        {
            var spec = s.UpdateSpecification;
            if (spec.OutputClause != null || spec.OutputIntoClause != null) throw new TsqlException(40000, "The SQL Server stand-in does not take UPDATE ... OUTPUT.");
            string table = Target(spec.Target, spec.FromClause, out string targetName);
            var t = NewTranslator();
            string with = t.With(s.WithCtesAndXmlNamespaces);
            string sql = with + t.Update(spec, table, targetName);
            var triggers = PrepareTriggers(table, TriggerActionType.Update);
            long n = Sqlite(sql, t.Args, true);
            Counted(0xC5, n);
            FireTriggers(triggers, table);
            rowCount = n;
        }

        void Delete(DeleteStatement s)
        {
            var spec = s.DeleteSpecification;
            if (spec.OutputClause != null || spec.OutputIntoClause != null) throw new TsqlException(40000, "The SQL Server stand-in does not take DELETE ... OUTPUT.");
            string table = Target(spec.Target, spec.FromClause, out string targetName);
            var t = NewTranslator();
            string with = t.With(s.WithCtesAndXmlNamespaces);
            string sql = with + t.Delete(spec, table, targetName);
            var triggers = PrepareTriggers(table, TriggerActionType.Delete);
            long n = Sqlite(sql, t.Args, true);
            Counted(0xC4, n);
            FireTriggers(triggers, table);
            rowCount = n;
        }

        // ---------------------------------------------------------------- triggers

        /// <summary>Before a change to a table with AFTER triggers: SQLite triggers copy the changed rows into its inserted/deleted tables.</summary>
        List<Module> PrepareTriggers(string table, TriggerActionType action)
        {
            var list = db.Triggers(table).Where(m => ((TriggerStatementBody)Parsed(m)).TriggerActions.Any(a => a.TriggerActionType == action)).ToList();
            if (list.Count == 0) return null;
            var cols = Columns(table);
            string defs = string.Join(", ", cols.Select(c => Translator.Q(c.Name) + " " + (c.Type?.Declared ?? "")));
            string ins = "__inserted_" + table, del = "__deleted_" + table;
            Raw("CREATE TEMP TABLE IF NOT EXISTS " + Translator.Q(ins) + " (" + defs + ")");
            Raw("CREATE TEMP TABLE IF NOT EXISTS " + Translator.Q(del) + " (" + defs + ")");
            string New(string p) => string.Join(", ", cols.Select(c => p + "." + Translator.Q(c.Name)));
            Raw("CREATE TEMP TRIGGER IF NOT EXISTS " + Translator.Q("__capture_i_" + table) + " AFTER INSERT ON main." + Translator.Q(table) +
                " BEGIN INSERT INTO " + Translator.Q(ins) + " VALUES (" + New("NEW") + "); END");
            Raw("CREATE TEMP TRIGGER IF NOT EXISTS " + Translator.Q("__capture_u_" + table) + " AFTER UPDATE ON main." + Translator.Q(table) +
                " BEGIN INSERT INTO " + Translator.Q(ins) + " VALUES (" + New("NEW") + "); INSERT INTO " + Translator.Q(del) + " VALUES (" + New("OLD") + "); END");
            Raw("CREATE TEMP TRIGGER IF NOT EXISTS " + Translator.Q("__capture_d_" + table) + " AFTER DELETE ON main." + Translator.Q(table) +
                " BEGIN INSERT INTO " + Translator.Q(del) + " VALUES (" + New("OLD") + "); END");
            Raw("DELETE FROM " + Translator.Q(ins));
            Raw("DELETE FROM " + Translator.Q(del));
            return list;
        }

        void FireTriggers(List<Module> triggers, string table)
        {
            if (triggers == null) return;
            foreach (var m in triggers)
            {
                var body = (TriggerStatementBody)Parsed(m);
                var saved = frame;
                frame = NewFrame(m.Name, saved);
                frame.Inserted = "__inserted_" + table;
                frame.Deleted = "__deleted_" + table;
                depth++;
                try { RunList(body.StatementList); }
                finally
                {
                    EndFrame();
                    depth--;
                    frame = saved;
                }
            }
            Raw("DELETE FROM " + Translator.Q("__inserted_" + table));
            Raw("DELETE FROM " + Translator.Q("__deleted_" + table));
        }

        void EndFrame()
        {
            foreach (var t in frame.Temps) DropTemp(t);
        }

        // ---------------------------------------------------------------- DDL

        void CreateTable(CreateTableStatement ct)
        {
            string name = ct.SchemaObjectName.BaseIdentifier.Value;
            bool temp = name.StartsWith("#");
            string table = Unquote(TableName(ct.SchemaObjectName));
            if (temp || table.IndexOf(Translator.DatabaseSeparator) >= 0 ? Columns(table) != null : db.ObjectExists(table))
                throw new TsqlException(2714, "There is already an object named '" + name + "' in the database.");
            var t = NewTranslator();
            string sql = t.CreateTable(table, ct.Definition, temp, out var after);
            Sqlite(sql, null);
            foreach (var a in after) Sqlite(a, null);
            if (temp) Temps().Add(table);
            db.Forget(table);
        }

        void AlterAdd(AlterTableAddTableElementStatement add)
        {
            string table = TableName(add.SchemaObjectName);
            var t = NewTranslator();
            foreach (var c in add.Definition.ColumnDefinitions)
                Sqlite("ALTER TABLE " + table + " ADD COLUMN " + t.ColumnDefinition(c), null);
            foreach (var con in add.Definition.TableConstraints)
            {
                if (con is DefaultConstraintDefinition dc)
                    throw new TsqlException(40000, "The SQL Server stand-in does not add DEFAULT constraints to existing columns (" + dc.Column.Value + ").");
                if (con is UniqueConstraintDefinition u)
                    Sqlite("CREATE UNIQUE INDEX IF NOT EXISTS " + Translator.Q(Unquote(table) + "." + (con.ConstraintIdentifier?.Value ?? "pk")) + " ON " + table +
                           " (" + string.Join(",", u.Columns.Select(x => Translator.Q(x.Column.MultiPartIdentifier.Identifiers.Last().Value))) + ")", null);
            }
            db.Forget();
        }

        void DropTables(DropTableStatement dt)
        {
            foreach (var o in dt.Objects)
            {
                string table = Unquote(TableName(o));
                if (Columns(table) == null)
                {
                    if (dt.IsIfExists) continue;
                    throw new TsqlException(3701, "Cannot drop the table '" + o.BaseIdentifier.Value + "', because it does not exist or you do not have permission.");
                }
                bool temp = o.BaseIdentifier.Value.StartsWith("#");
                Sqlite("DROP TABLE " + (temp ? "temp." : table.IndexOf(Translator.DatabaseSeparator) >= 0 ? "" : "main.") + Translator.Q(table), null);
                foreach (var tr in db.Triggers(table).ToList()) db.DropModule(tr.Name, "TR");
                sessionTemps.Remove(table);
                frame.Temps.Remove(table);
                db.Forget(table);
            }
        }

        void DropModules(DropObjectsStatement d, string kind, string what)
        {
            foreach (var o in d.Objects)
                if (!db.DropModule(o.BaseIdentifier.Value, kind) && !d.IsIfExists)
                    throw new TsqlException(3701, "Cannot drop the " + what + " '" + o.BaseIdentifier.Value + "', because it does not exist or you do not have permission.");
        }

        /// <summary>CREATE/ALTER PROCEDURE, VIEW, TRIGGER, FUNCTION: the module's text is kept; a view is created in SQLite too.</summary>
        void Define(TSqlStatement s, string text)
        {
            bool alter = s is AlterProcedureStatement || s is AlterViewStatement || s is AlterTriggerStatement || s is AlterFunctionStatement;
            var m = new Module { Definition = text, Parsed = s };
            switch (s)
            {
                case ProcedureStatementBody p: m.Name = p.ProcedureReference.Name.BaseIdentifier.Value; m.Kind = "P"; break;
                case FunctionStatementBody f:
                    m.Name = f.Name.BaseIdentifier.Value; m.Kind = "FN";
                    if (!(f.ReturnType is ScalarFunctionReturnType))
                        throw new TsqlException(40000, "The SQL Server stand-in does not take table-valued functions (" + m.Name + ").");
                    break;
                case TriggerStatementBody tr:
                    m.Name = tr.Name.BaseIdentifier.Value; m.Kind = "TR"; m.Parent = tr.TriggerObject.Name.BaseIdentifier.Value;
                    if (tr.TriggerType == TriggerType.InsteadOf) throw new TsqlException(40000, "The SQL Server stand-in does not take INSTEAD OF triggers.");
                    break;
                case ViewStatementBody v:
                {
                    m.Name = v.SchemaObjectName.BaseIdentifier.Value; m.Kind = "V";
                    var t = NewTranslator();
                    string sql = t.With(v.SelectStatement.WithCtesAndXmlNamespaces) + t.Query(v.SelectStatement.QueryExpression);
                    if (t.Args.Count > 0) throw new TsqlException(40000, "A view cannot read variables.");
                    // ALTER VIEW on a view that does not exist creates the view here, whereas SQL
                    // Server fails with error 208.
                    if (alter) Sqlite("DROP VIEW IF EXISTS " + Translator.Q(m.Name), null);
                    else if (db.ObjectExists(m.Name)) throw new TsqlException(2714, "There is already an object named '" + m.Name + "' in the database.");
                    Sqlite("CREATE VIEW " + Translator.Q(m.Name) + (v.Columns.Count > 0 ? "(" + string.Join(",", v.Columns.Select(c => Translator.Q(c.Value))) + ")" : "") +
                           " AS " + sql, null);
                    db.Forget();
                    db.SaveModule(m, true);
                    return;
                }
            }
            if (alter && db.FindModule(m.Name, m.Kind) == null)
                throw new TsqlException(208, "Invalid object name '" + m.Name + "'.");
            db.SaveModule(m, alter);
        }

        static TSqlStatement Parsed(Module m)
        {
            if (m.Parsed != null) return m.Parsed;
            var script = Parse(m.Definition);
            m.Parsed = script.Batches[0].Statements[0];
            return m.Parsed;
        }

        // ---------------------------------------------------------------- EXEC

        sealed class Argument
        {
            public string Name;
            public object Value;
            public TType Type;
            public bool Output, Default;
            public Variable Target;
        }

        void Execute(ExecuteSpecification spec)
        {
            switch (spec.ExecutableEntity)
            {
                case ExecutableProcedureReference p:
                {
                    string name;
                    if (p.ProcedureReference.ProcedureVariable != null) name = Values.ToText(Lookup(p.ProcedureReference.ProcedureVariable.Name).Value);
                    else name = p.ProcedureReference.ProcedureReference.Name.BaseIdentifier.Value;
                    var args = new List<Argument>();
                    foreach (var ep in p.Parameters)
                    {
                        var a = new Argument { Name = ep.Variable?.Name, Output = ep.IsOutput };
                        if (ep.ParameterValue is DefaultLiteral) a.Default = true;
                        else if (ep.ParameterValue is ColumnReferenceExpression cr && cr.MultiPartIdentifier?.Count == 1)
                            a.Value = cr.MultiPartIdentifier.Identifiers[0].Value;
                        else a.Value = Eval(ep.ParameterValue, out a.Type);
                        if (ep.IsOutput && ep.ParameterValue is VariableReference vr) a.Target = Lookup(vr.Name);
                        args.Add(a);
                    }
                    var saved = frame;
                    object ret;
                    depth++;
                    try { ret = Call(name, args); }
                    finally { depth--; frame = saved; }
                    foreach (var a in args)
                        if (a.Target != null) a.Target.Value = Values.Convert(a.Value, a.Target.Type);
                    if (spec.Variable != null) Lookup(spec.Variable.Name).Value = ret ?? 0L;
                    return;
                }
                case ExecutableStringList sl:
                {
                    var text = new StringBuilder();
                    foreach (var v in sl.Strings) text.Append(Values.ToText(Eval(v, out _)));
                    var saved = frame;
                    frame = NewFrame(saved.Procedure, saved);
                    depth++;
                    try { RunBatchText(text.ToString()); }
                    finally
                    {
                        EndFrame();
                        depth--;
                        frame = saved;
                    }
                    return;
                }
                default:
                    throw new TsqlException(40000, "The SQL Server stand-in does not run " + spec.ExecutableEntity.GetType().Name + ".");
            }
        }

        /// <summary>Calls a stored procedure (or sp_executesql) with its arguments; output arguments get their values back.</summary>
        object Call(string name, List<Argument> args)
        {
            if (depth > 32) throw new TsqlException(217, "Maximum stored procedure, function, trigger, or view nesting level exceeded (limit 32).");
            // A database or schema prefix is dropped, so EXEC otherdb.dbo.name runs the procedure
            // of that name in the current database, unlike SQL Server.
            if (name.Contains(".")) name = name.Substring(name.LastIndexOf('.') + 1).Trim('[', ']');
            if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) return ExecuteSql(args);
            var m = db.FindModule(name, "P") ?? throw new TsqlException(2812, "Could not find stored procedure '" + name + "'.");
            var body = (ProcedureStatementBody)Parsed(m);
            var caller = frame;
            frame = NewFrame(m.Name, caller);
            try
            {
                var targets = Bind(m.Name, body.Parameters, args);
                frame.ReturnValue = null;
                RunList(body.StatementList);
                CopyBack(targets, args);
                return frame.ReturnValue ?? 0L;
            }
            finally
            {
                EndFrame();
                frame = caller;
            }
        }

        /// <summary>Declares a module's parameters in the current frame and gives them the arguments, by name or by position.</summary>
        List<Variable> Bind(string module, IList<ProcedureParameter> parameters, List<Argument> args)
        {
            var vars = new List<Variable>();
            foreach (var p in parameters)
            {
                var v = Declare(p.VariableName.Value, Translator.DataType(p.DataType));
                v.Value = p.Value == null ? null : Values.Convert(Eval(p.Value, out _), v.Type);
                vars.Add(v);
            }
            var given = new bool[vars.Count];
            var targets = new List<Variable>(new Variable[args.Count]);
            for (int i = 0; i < args.Count; i++)
            {
                var a = args[i];
                // An unnamed argument binds by its position even after named ones, whereas SQL
                // Server refuses a positional argument that follows a named one (error 119).
                int index = string.IsNullOrEmpty(a.Name) ? i : vars.FindIndex(v => string.Equals(v.Name, a.Name.StartsWith("@") ? a.Name : "@" + a.Name, StringComparison.OrdinalIgnoreCase));
                if (index < 0 || index >= vars.Count)
                {
                    if (string.IsNullOrEmpty(a.Name) || index >= vars.Count)
                        throw new TsqlException(8144, "Procedure or function " + module + " has too many arguments specified.");
                    throw new TsqlException(8145, a.Name + " is not a parameter for procedure " + module + ".");
                }
                given[index] = true;
                targets[i] = vars[index];
                if (!a.Default) vars[index].Value = Values.Convert(a.Value, vars[index].Type, -1, a.Type);
                else if (parameters[index].Value == null)
                    throw new TsqlException(201, "Procedure or function '" + module + "' expects parameter '" + vars[index].Name + "', which was not supplied.");
            }
            // A parameter marked OUTPUT with no default may be left out here, whereas SQL Server
            // requires it as it does any parameter without a default (error 201).
            for (int i = 0; i < vars.Count; i++)
                if (!given[i] && parameters[i].Value == null && parameters[i].Modifier != ParameterModifier.Output)
                    throw new TsqlException(201, "Procedure or function '" + module + "' expects parameter '" + vars[i].Name + "', which was not supplied.");
            return targets;
        }

        static void CopyBack(List<Variable> targets, List<Argument> args)
        {
            // Values are copied back for any argument passed as OUTPUT, even when the parameter
            // was not declared OUTPUT, whereas SQL Server refuses that call with error 8162.
            for (int i = 0; i < args.Count; i++)
                if (args[i].Output && targets[i] != null)
                {
                    args[i].Value = targets[i].Value;
                    if (args[i].Type == null) args[i].Type = targets[i].Type;
                }
        }

        /// <summary>sp_executesql: the statement, the declaration of its parameters, then their values.</summary>
        object ExecuteSql(List<Argument> args)
        {
            if (args.Count == 0) throw new TsqlException(201, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
            string sql = Values.ToText(args[0].Value) ?? "";
            var parameters = new List<ProcedureParameter>();
            if (args.Count > 1 && !string.IsNullOrWhiteSpace(Values.ToText(args[1].Value)))
            {
                var decl = Parse("CREATE PROCEDURE __p " + Values.ToText(args[1].Value) + " AS RETURN");
                parameters.AddRange(((CreateProcedureStatement)decl.Batches[0].Statements[0]).Parameters);
            }
            var values = args.Skip(2).ToList();
            var caller = frame;
            frame = NewFrame(caller.Procedure, caller);
            try
            {
                var targets = Bind("sp_executesql", parameters, values);
                RunBatchText(sql);
                CopyBack(targets, values);
                return 0L;
            }
            finally
            {
                EndFrame();
                frame = caller;
            }
        }

        /// <summary>A scalar user function, called from SQLite while it runs a statement.</summary>
        public object CallFunction(string name, object[] args)
        {
            var m = db.FindModule(name, "FN") ?? throw new TsqlException(4121, "Cannot find either column \"dbo\" or the user-defined function \"" + name + "\".");
            var body = (FunctionStatementBody)Parsed(m);
            var caller = frame;
            frame = NewFrame(m.Name, caller);
            frame.IsFunction = true;
            depth++;
            try
            {
                var list = args.Select(a => new Argument { Value = a }).ToList();
                Bind(m.Name, body.Parameters, list);
                RunList(body.StatementList);
                var type = ((ScalarFunctionReturnType)body.ReturnType).DataType;
                return Values.Convert(frame.ReturnValue, Translator.DataType(type));
            }
            finally
            {
                EndFrame();
                depth--;
                frame = caller;
            }
        }
    }
}
