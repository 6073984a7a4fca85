// Stand-in for Microsoft SQL Server: turns parsed T-SQL queries and data statements into SQLite's SQL,
// rewriting the forms SQLite lacks (TOP, + on strings, CONVERT and its styles, dateparts, UPDATE/DELETE
// with FROM, temp tables and table variables, FOR XML PATH string building), and infers each result
// column's T-SQL type. Each T-SQL form is handled here and only here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    public sealed class ColumnDef
    {
        public string Name;
        public TType Type;
        public bool Identity, Computed;
    }

    /// <summary>What a translation needs of the running batch: its variables, its temp tables, the catalog.</summary>
    public interface IContext
    {
        TType VariableType(string name);
        object VariableValue(string name);
        int VariableSlot(string name);
        string TableName(SchemaObjectName name);
        string TableVariable(string name);
        IList<ColumnDef> Columns(string table);
        object Global(string name);
        bool IsFunction(string name);
        TType FunctionType(string name);
    }

    /// <summary>One output column of a translated query: its name and the type inferred from the T-SQL.</summary>
    public sealed class OutColumn
    {
        public string Name;
        public TType Type;
    }

    public sealed class Translator
    {
        readonly IContext cx;
        public readonly List<object> Args = new List<object>();
        /// <summary>In a SELECT that assigns variables, the variables are read and written through functions, row by row.</summary>
        public bool VariablesAsFunctions;
        /// <summary>Qualify unqualified column names with their source (UPDATE/DELETE with FROM, where SQLite would find them twice).</summary>
        bool qualify;
        Scope scope;
        Dictionary<ColumnReferenceExpression, string> substitutes;

        public Translator(IContext context) { cx = context; }

        public string Arg(object v)
        {
            Args.Add(v);
            return "@p" + (Args.Count - 1);
        }

        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        /// <summary>A quoted name. Backquotes: SQLite would read a double-quoted name that names no column as a text.</summary>
        /// <summary>Joins the name of another database of the server and its table in one name (quoted as `db`.`table`).</summary>
        public const char DatabaseSeparator = '\u0001';
        public static string Q(string name)
        {
            int i = name.IndexOf(DatabaseSeparator);
            if (i >= 0) return Q(name.Substring(0, i)) + "." + Q(name.Substring(i + 1));
            return "`" + name.Replace("`", "``") + "`";
        }
        public static string Unquote(string q)
        {
            int dot = q.LastIndexOf("`.`", StringComparison.Ordinal);
            if (dot >= 0) return Unquote(q.Substring(0, dot + 1)) + DatabaseSeparator + Unquote(q.Substring(dot + 2));
            return q.StartsWith("`") ? q.Substring(1, q.Length - 2).Replace("``", "`") : q;
        }
        static string Lit(string s) => "'" + s.Replace("'", "''") + "'";

        static TsqlException NotSupported(TSqlFragment f, string what) =>
            new TsqlException(40000, "The SQL Server stand-in does not handle " + what + " (line " + f.StartLine + ").");

        // ---------------------------------------------------------------- scopes

        sealed class Source
        {
            public string Alias, Table;
            public IList<ColumnDef> Columns;
            /// <summary>For CROSS/OUTER APPLY of a one-row query: each column's correlated subquery.</summary>
            public Dictionary<string, string> Applied;
        }

        /// <summary>Conditions that a CROSS APPLY adds to the query's WHERE (its query must return a row).</summary>
        List<string> applyConditions;

        sealed class Scope
        {
            public readonly Scope Parent;
            public readonly List<Source> Sources = new List<Source>();
            public Scope(Scope parent) { Parent = parent; }
        }

        Source FindSource(string qualifier, out Scope found)
        {
            for (var s = scope; s != null; s = s.Parent)
                foreach (var src in s.Sources)
                    if (string.Equals(src.Alias, qualifier, StringComparison.OrdinalIgnoreCase)) { found = s; return src; }
            found = null;
            return null;
        }

        /// <summary>Finds the source and type of a column reference; null when nothing names it.</summary>
        (Source, ColumnDef) Resolve(MultiPartIdentifier id)
        {
            if (id == null || id.Count == 0) return (null, null);
            string column = id.Identifiers[id.Count - 1].Value;
            if (id.Count >= 2)
            {
                string q = QualifierName(id.Identifiers[id.Count - 2].Value);
                var src = FindSource(q, out _);
                if (src == null)
                {
                    // dbo.Table.Column with the table unaliased
                    src = FindSource(id.Identifiers[id.Count - 2].Value, out _);
                }
                var col = src?.Columns?.FirstOrDefault(c => string.Equals(c.Name, column, StringComparison.OrdinalIgnoreCase));
                return (src, col);
            }
            for (var s = scope; s != null; s = s.Parent)
                foreach (var src in s.Sources)
                {
                    var col = src.Columns?.FirstOrDefault(c => string.Equals(c.Name, column, StringComparison.OrdinalIgnoreCase));
                    if (col != null) return (src, col);
                }
            return (null, null);
        }

        string QualifierName(string q) => q.StartsWith("#") ? cx.TableName(new SchemaObjectName { Identifiers = { new Identifier { Value = q } } }) : q;

        readonly Dictionary<string, IList<ColumnDef>> ctes = new Dictionary<string, IList<ColumnDef>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>WITH: the common table expressions, each known to the queries after it (and to itself, recursive).</summary>
        public string With(WithCtesAndXmlNamespaces w)
        {
            if (w == null || w.CommonTableExpressions.Count == 0) return "";
            var parts = new List<string>();
            foreach (var cte in w.CommonTableExpressions)
            {
                string name = cte.ExpressionName.Value;
                var names = cte.Columns?.Count > 0 ? cte.Columns.Select(c => c.Value).ToList() : null;
                ctes[name] = names?.Select(n => new ColumnDef { Name = n }).ToList() ?? new List<ColumnDef>();
                string sql = Query(cte.QueryExpression, names);
                ctes[name] = Output.Select(c => new ColumnDef { Name = c.Name, Type = c.Type }).ToList();
                parts.Add(Q(name) + (names != null ? "(" + string.Join(",", names.Select(Q)) + ")" : "") + " AS (" + sql + ")");
            }
            return "WITH RECURSIVE " + string.Join(", ", parts) + " ";
        }

        Source AddTable(string table, string alias)
        {
            var src = new Source { Alias = alias, Table = table, Columns = ctes.TryGetValue(table, out var cte) ? cte : cx.Columns(table) };
            scope.Sources.Add(src);
            return src;
        }

        // ---------------------------------------------------------------- types

        public TType TypeOf(ScalarExpression e)
        {
            switch (e)
            {
                case null: return null;
                // An integer literal outside the int range is always typed decimal(19,0) here. SQL
                // Server gives it just the precision its digits need, so 3000000000 is
                // decimal(10,0) there.
                case IntegerLiteral i: return long.TryParse(i.Value, out long big) && (big > int.MaxValue || big < int.MinValue) ? new TType(TKind.Decimal, 0, 19, 0) : TType.Int;
                case NumericLiteral n:
                {
                    string v = n.Value.TrimStart('-', '+');
                    int dot = v.IndexOf('.');
                    byte scale = (byte)(dot < 0 ? 0 : v.Length - dot - 1);
                    return new TType(TKind.Decimal, 0, (byte)Math.Max(1, Math.Min(38, v.Replace(".", "").Length)), scale);
                }
                case RealLiteral _: return TType.Float;
                case MoneyLiteral _: return TType.Money;
                case StringLiteral s: return new TType(s.IsNational ? TKind.NVarChar : TKind.VarChar, Math.Max(1, s.Value.Length));
                case BinaryLiteral _: return TType.VarBinary;
                case NullLiteral _: return null;
                case VariableReference v: return cx.VariableType(v.Name);
                case GlobalVariableExpression g:
                    return g.Name.Equals("@@VERSION", StringComparison.OrdinalIgnoreCase) || g.Name.Equals("@@SERVERNAME", StringComparison.OrdinalIgnoreCase)
                        ? TType.NVarChar : g.Name.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase) ? new TType(TKind.Decimal, 0, 38, 0) : TType.Int;
                case ColumnReferenceExpression c:
                    if (c.ColumnType == ColumnType.Regular) return Resolve(c.MultiPartIdentifier).Item2?.Type;
                    return null;
                case ParenthesisExpression p: return TypeOf(p.Expression);
                case UnaryExpression u: return TypeOf(u.Expression);
                case BinaryExpression b:
                {
                    TType l = TypeOf(b.FirstExpression), r = TypeOf(b.SecondExpression);
                    if (b.BinaryExpressionType == BinaryExpressionType.Add && l != null && r != null && l.IsString && r.IsString)
                    {
                        var kind = l.IsUnicode || r.IsUnicode ? TKind.NVarChar : TKind.VarChar;
                        return new TType(kind, l.Length < 0 || r.Length < 0 ? -1 : Math.Min(l.Length + r.Length, kind == TKind.NVarChar ? 4000 : 8000));
                    }
                    if ((l != null && l.IsString) && r == null || (r != null && r.IsString) && l == null) return TType.Higher(l, r);
                    var t = TType.Higher(l, r);
                    if (t != null && t.Kind == TKind.Decimal && l != null && r != null && l.IsNumeric && r.IsNumeric)
                        return DecimalResult(b.BinaryExpressionType, l, r);
                    return t;
                }
                case CastCall cc: return DataType(cc.DataType, true);
                case ConvertCall cv: return DataType(cv.DataType, true);
                case TryCastCall tc: return DataType(tc.DataType, true);
                case TryConvertCall tv: return DataType(tv.DataType, true);
                case CoalesceExpression ce: return ce.Expressions.Select(TypeOf).FirstOrDefault(t => t != null);
                case NullIfExpression ni: return TypeOf(ni.FirstExpression);
                case IIfCall iif: return TypeOf(iif.ThenExpression) ?? TypeOf(iif.ElseExpression);
                case SearchedCaseExpression sc: return CaseType(sc.WhenClauses.Select(w => w.ThenExpression), sc.ElseExpression);
                case SimpleCaseExpression sc: return CaseType(sc.WhenClauses.Select(w => w.ThenExpression), sc.ElseExpression);
                case ScalarSubquery sq: return SubqueryType(sq.QueryExpression);
                case ParameterlessCall pc: return pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp ? TType.DateTime : TType.NVarChar;
                case LeftFunctionCall lf: return StringResult(lf.Parameters);
                case RightFunctionCall rf: return StringResult(rf.Parameters);
                case FunctionCall f: return FunctionType(f);
                default: return null;
            }
        }

        /// <summary>The precision and scale of decimal arithmetic, by SQL Server's rules (capped at 38 digits).</summary>
        static TType DecimalResult(BinaryExpressionType op, TType l, TType r)
        {
            (int p, int s) D(TType t) => t.Kind == TKind.Decimal ? (t.Precision, t.Scale) : t.Kind == TKind.BigInt ? (19, 0)
                : t.Kind == TKind.SmallInt ? (5, 0) : t.Kind == TKind.TinyInt || t.Kind == TKind.Bit ? (3, 0) : t.Kind == TKind.Int ? (10, 0) : (19, 4);
            var (p1, s1) = D(l);
            var (p2, s2) = D(r);
            int p, sc;
            switch (op)
            {
                case BinaryExpressionType.Multiply: p = p1 + p2 + 1; sc = s1 + s2; break;
                case BinaryExpressionType.Divide: sc = Math.Max(6, s1 + p2 + 1); p = p1 - s1 + s2 + sc; break;
                case BinaryExpressionType.Add: case BinaryExpressionType.Subtract:
                    sc = Math.Max(s1, s2); p = sc + Math.Max(p1 - s1, p2 - s2) + 1; break;
                default: sc = Math.Max(s1, s2); p = Math.Max(p1, p2); break;
            }
            if (p > 38)
            {
                sc = Math.Max(Math.Min(sc, 6), sc - (p - 38));
                p = 38;
            }
            return new TType(TKind.Decimal, 0, (byte)p, (byte)sc);
        }

        TType StringResult(IList<ScalarExpression> args)
        {
            var t = args.Count > 0 ? TypeOf(args[0]) : null;
            return t != null && t.IsString ? new TType(t.IsUnicode ? TKind.NVarChar : TKind.VarChar, t.Length) : TType.VarChar;
        }

        TType CaseType(IEnumerable<ScalarExpression> thens, ScalarExpression otherwise)
        {
            TType r = null;
            foreach (var e in thens.Concat(new[] { otherwise }))
            {
                var t = TypeOf(e);
                if (t != null) r = TType.Higher(r, t);
            }
            return r;
        }

        TType SubqueryType(QueryExpression q)
        {
            if (q.ForClause is XmlForClause) return TType.NVarCharMax;
            while (q is QueryParenthesisExpression qp) q = qp.QueryExpression;
            if (q is BinaryQueryExpression bq) return SubqueryType(bq.FirstQueryExpression);
            if (!(q is QuerySpecification spec) || spec.SelectElements.Count == 0) return null;
            var saved = scope;
            scope = new Scope(saved);
            try
            {
                if (spec.FromClause != null) foreach (var t in spec.FromClause.TableReferences) DeclareSources(t);
                return spec.SelectElements[0] is SelectScalarExpression sse ? TypeOf(sse.Expression) : null;
            }
            catch (TsqlException) { return null; }
            finally { scope = saved; }
        }

        void DeclareSources(TableReference t)
        {
            switch (t)
            {
                case NamedTableReference n:
                {
                    string table = cx.TableName(n.SchemaObject);
                    AddTable(Unquote(table), n.Alias?.Value ?? n.SchemaObject.BaseIdentifier.Value);
                    break;
                }
                case QualifiedJoin j: DeclareSources(j.FirstTableReference); DeclareSources(j.SecondTableReference); break;
                case UnqualifiedJoin u: DeclareSources(u.FirstTableReference); DeclareSources(u.SecondTableReference); break;
                case JoinParenthesisTableReference jp: DeclareSources(jp.Join); break;
                case VariableTableReference v: AddTable(Unquote(cx.TableVariable(v.Variable.Name)), v.Alias?.Value ?? v.Variable.Name); break;
                case QueryDerivedTable d: scope.Sources.Add(new Source { Alias = d.Alias?.Value, Columns = DerivedColumns(d.QueryExpression, d.Columns).Select(c => new ColumnDef { Name = c.Name, Type = c.Type }).ToList() }); break;
            }
        }


        TType FunctionType(FunctionCall f)
        {
            string name = f.FunctionName.Value.ToLowerInvariant();
            var args = f.Parameters;
            TType Arg0() => args.Count > 0 ? TypeOf(args[0]) : null;
            switch (name)
            {
                case "count": case "len": case "charindex": case "patindex": case "datediff": case "datepart": case "year": case "month": case "day":
                case "row_number": case "rank": case "dense_rank": case "ntile": case "isnumeric": case "isdate": case "ascii": case "unicode":
                case "datalength": case "sign" when Arg0()?.IsInteger == true: case "checksum": case "col_length": case "object_id": case "db_id": case "@@rowcount":
                    return TType.Int;
                case "count_big": return TType.BigInt;
                case "getdate": case "getutcdate": case "sysdatetime": case "dateadd": case "current_timestamp":
                    return TType.DateTime;
                case "newid": return TType.Guid;
                case "sum":
                {
                    var t = Arg0();
                    if (t == null) return null;
                    if (t.IsInteger) return t.Kind == TKind.BigInt ? TType.BigInt : TType.Int;
                    if (t.Kind == TKind.Decimal) return new TType(TKind.Decimal, 0, 38, t.Scale);
                    return t;
                }
                case "avg":
                {
                    var t = Arg0();
                    if (t == null) return null;
                    if (t.IsInteger) return TType.Int;
                    if (t.Kind == TKind.Decimal) return new TType(TKind.Decimal, 0, 38, (byte)Math.Max(6, (int)t.Scale));
                    return t;
                }
                case "min": case "max": return Arg0();
                case "abs": case "round": case "ceiling": case "floor":
                    return Arg0() != null && Arg0().IsString ? TType.Float : Arg0();   // text is read as a float
                case "isnull": return Arg0() ?? (args.Count > 1 ? TypeOf(args[1]) : null);
                case "power": case "sqrt": case "exp": case "log": case "log10": case "pi": case "rand": case "square": case "stdev": case "var":
                    return TType.Float;
                case "substring": case "replace": case "ltrim": case "rtrim": case "upper": case "lower": case "reverse": case "stuff":
                case "replicate": case "left": case "right":
                    return StringResult(args);
                // STR and CHAR are typed nvarchar here. SQL Server types STR as varchar and CHAR
                // as char(1), so their lengths and non-Unicode width differ from what this
                // reports.
                case "space": case "str": case "char": case "datename": case "db_name": case "user_name": case "suser_sname": case "host_name":
                case "app_name": case "system_user": case "quotename": case "error_message": case "object_name": case "nchar": case "serverproperty":
                    return TType.NVarChar;
                case "error_number": case "error_severity": case "error_state": case "error_line": return TType.Int;
                case "scope_identity": case "ident_current": return new TType(TKind.Decimal, 0, 38, 0);
                case "value": return args.Count > 1 && args[1] is StringLiteral s ? TType.Parse(s.Value) : TType.NVarCharMax;
                default:
                    return cx.IsFunction(name) ? cx.FunctionType(name) : null;
            }
        }

        /// <summary>A declared type; in CAST and CONVERT a (n)(var)char without a length is 30 long, elsewhere 1.</summary>
        public static TType DataType(DataTypeReference d, bool cast = false)
        {
            if (d == null) return null;
            string name = d.Name.BaseIdentifier.Value;
            if (d is ParameterizedDataTypeReference p && p.Parameters.Count > 0)
                name += "(" + string.Join(",", p.Parameters.Select(l => l is MaxLiteral ? "max" : l.Value)) + ")";
            else if (cast && (TType.Parse(name)?.IsString ?? false) && TType.Parse(name).Length == 1) name += "(30)";
            return TType.Parse(name) ?? TType.NVarChar;
        }

        // ---------------------------------------------------------------- expressions

        public string Expr(ScalarExpression e)
        {
            switch (e)
            {
                case null: return "NULL";
                case IntegerLiteral i: return i.Value;
                case NumericLiteral n: return n.Value.StartsWith(".") ? "0" + n.Value : n.Value;
                case RealLiteral r: return double.Parse(r.Value, Inv).ToString("R", Inv);
                case MoneyLiteral m: return m.Value.TrimStart('$', '¥');
                case StringLiteral s: return Lit(s.Value);
                case NullLiteral _: return "NULL";
                // A DEFAULT keyword becomes NULL here, so in a VALUES list it writes NULL into the
                // column. SQL Server writes the column's declared default there instead.
                case DefaultLiteral _: return "NULL";
                case BinaryLiteral b: return "X'" + (b.Value.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? b.Value.Substring(2) : b.Value) + "'";
                case VariableReference v:
                    if (VariablesAsFunctions) return "t_var(" + cx.VariableSlot(v.Name) + ")";
                    return Arg(cx.VariableValue(v.Name));
                case GlobalVariableExpression g: return Arg(cx.Global(g.Name.ToUpperInvariant()));
                case ColumnReferenceExpression c: return Column(c);
                case ParenthesisExpression p: return "(" + Expr(p.Expression) + ")";
                case UnaryExpression u:
                    switch (u.UnaryExpressionType)
                    {
                        case UnaryExpressionType.Negative: return "-" + Expr(u.Expression);
                        case UnaryExpressionType.BitwiseNot: return "~" + Expr(u.Expression);
                        default: return Expr(u.Expression);
                    }
                case BinaryExpression b: return Binary(b);
                case CastCall cc: return Convert(cc.Parameter, DataType(cc.DataType, true), null);
                case ConvertCall cv: return Convert(cv.Parameter, DataType(cv.DataType, true), cv.Style);
                case TryCastCall tc: return "t_tryconvert(" + Expr(tc.Parameter) + "," + Lit(DataType(tc.DataType, true).ToString()) + ",-1," + Lit(TypeOf(tc.Parameter)?.ToString() ?? "") + ")";
                case CoalesceExpression ce: return "coalesce(" + string.Join(",", ce.Expressions.Select(Expr)) + ")";
                case NullIfExpression ni: return "nullif(" + Expr(ni.FirstExpression) + "," + Expr(ni.SecondExpression) + ")";
                case IIfCall iif: return "(CASE WHEN " + Bool(iif.Predicate) + " THEN " + Expr(iif.ThenExpression) + " ELSE " + Expr(iif.ElseExpression) + " END)";
                case SearchedCaseExpression sc:
                {
                    var sb = new StringBuilder("(CASE");
                    foreach (var w in sc.WhenClauses) sb.Append(" WHEN ").Append(Bool(w.WhenExpression)).Append(" THEN ").Append(Expr(w.ThenExpression));
                    if (sc.ElseExpression != null) sb.Append(" ELSE ").Append(Expr(sc.ElseExpression));
                    return sb.Append(" END)").ToString();
                }
                case SimpleCaseExpression sc:
                {
                    var inputType = TypeOf(sc.InputExpression);
                    var sb = new StringBuilder("(CASE ").Append(Expr(sc.InputExpression));
                    foreach (var w in sc.WhenClauses)
                        sb.Append(" WHEN ").Append(Operand(w.WhenExpression, inputType)).Append(" THEN ").Append(Expr(w.ThenExpression));
                    if (sc.ElseExpression != null) sb.Append(" ELSE ").Append(Expr(sc.ElseExpression));
                    return sb.Append(" END)").ToString();
                }
                case ScalarSubquery sq: return "(" + Query(sq.QueryExpression, null, true) + ")";
                case ParameterlessCall pc:
                    // Every parameterless call other than CURRENT_TIMESTAMP (CURRENT_USER,
                    // SESSION_USER, SYSTEM_USER, USER) gives the fixed text dbo here. SQL Server
                    // gives the name of the session's actual user or login.
                    return pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp ? "t_getdate()" : Arg("dbo");
                case LeftFunctionCall lf: return "t_left(" + Expr(lf.Parameters[0]) + "," + Expr(lf.Parameters[1]) + ")";
                case RightFunctionCall rf: return "t_right(" + Expr(rf.Parameters[0]) + "," + Expr(rf.Parameters[1]) + ")";
                case FunctionCall f: return Function(f);
                default: throw NotSupported(e, "the expression " + e.GetType().Name);
            }
        }

        string Column(ColumnReferenceExpression c)
        {
            if (substitutes != null && substitutes.TryGetValue(c, out string sub)) return sub;
            if (c.ColumnType == ColumnType.Wildcard)
                return c.MultiPartIdentifier == null ? "*" : Q(QualifierName(c.MultiPartIdentifier.Identifiers.Last().Value)) + ".*";
            if (c.ColumnType == ColumnType.IdentityCol || c.ColumnType == ColumnType.PseudoColumnIdentity)
            {
                var src = scope?.Sources.FirstOrDefault();
                var idc = src?.Columns?.FirstOrDefault(x => x.Identity);
                return idc == null ? "rowid" : Q(idc.Name);
            }
            var ids = c.MultiPartIdentifier.Identifiers;
            string column = ids[ids.Count - 1].Value;
            {
                var (applied, _) = ids.Count == 1 ? Resolve(c.MultiPartIdentifier) : (FindSource(ids[ids.Count - 2].Value, out _), null);
                if (applied?.Applied != null && applied.Applied.TryGetValue(column, out string subquery)) return subquery;
            }
            if (ids.Count == 1)
            {
                if (qualify)
                {
                    var (src, col) = Resolve(c.MultiPartIdentifier);
                    if (src != null && src.Alias != null && col != null) return Q(src.Alias) + "." + Q(column);
                }
                return Q(column);
            }
            string qualifier = QualifierName(ids[ids.Count - 2].Value);
            if (FindSource(qualifier, out _) == null && ids[ids.Count - 2].Value.StartsWith("#"))
                qualifier = ids[ids.Count - 2].Value;
            return Q(qualifier) + "." + Q(column);
        }

        /// <summary>An operand compared with a value of the given type: text meant as a datetime becomes one.</summary>
        string Operand(ScalarExpression e, TType other)
        {
            var t = TypeOf(e);
            if (other != null && other.IsDate && (t == null || t.IsString) && !(e is NullLiteral))
                return "t_convert(" + Expr(e) + ",'datetime',-1,'')";
            if (other != null && other.Kind == TKind.Guid && (t == null || t.IsString) && !(e is NullLiteral))
                return "upper(" + Expr(e) + ")";
            return Expr(e);
        }

        string Binary(BinaryExpression b)
        {
            string op;
            switch (b.BinaryExpressionType)
            {
                case BinaryExpressionType.Add:
                {
                    TType l = TypeOf(b.FirstExpression), r = TypeOf(b.SecondExpression);
                    string a = Expr(b.FirstExpression), c = Expr(b.SecondExpression);
                    if (l != null && r != null)
                    {
                        if (l.IsString && r.IsString) return "(" + a + " || " + c + ")";
                        if (l.IsDate && r.IsNumeric) return "t_dateadd('day'," + c + "," + a + ")";
                        if (r.IsDate && l.IsNumeric) return "t_dateadd('day'," + a + "," + c + ")";
                        if (l.IsNumeric && r.IsNumeric) return "(" + a + " + " + c + ")";
                    }
                    if (l != null && l.IsString && r == null && b.SecondExpression is NullLiteral) return "(" + a + " || NULL)";
                    return "t_add(" + a + "," + c + "," + Lit(l?.ToString() ?? "") + "," + Lit(r?.ToString() ?? "") + ")";
                }
                case BinaryExpressionType.Subtract:
                {
                    TType l = TypeOf(b.FirstExpression), r = TypeOf(b.SecondExpression);
                    if (l != null && l.IsDate && r != null && r.IsNumeric)
                        return "t_dateadd('day',-(" + Expr(b.SecondExpression) + ")," + Expr(b.FirstExpression) + ")";
                    if (l != null && l.IsDate && r != null && r.IsDate)
                        return "t_dateadd('ms',t_datediff('ms'," + Expr(b.SecondExpression) + "," + Expr(b.FirstExpression) + "),'1900-01-01 00:00:00.000')";
                    op = " - "; break;
                }
                case BinaryExpressionType.Multiply: op = " * "; break;
                case BinaryExpressionType.Divide:
                {
                    // Integers divide as integers; a decimal, money or float on either side gives a fraction (SQLite keeps a
                    // whole decimal as an integer, so the types tell).
                    TType l = TypeOf(b.FirstExpression), r = TypeOf(b.SecondExpression);
                    bool exact = l != null && r != null && l.IsInteger && r.IsInteger;
                    bool fraction = l != null && l.IsNumeric && !l.IsInteger || r != null && r.IsNumeric && !r.IsInteger;
                    return "t_divide(" + Expr(b.FirstExpression) + "," + Expr(b.SecondExpression) + "," + (exact ? "'i'" : fraction ? "'f'" : "''") + ")";
                }
                case BinaryExpressionType.Modulo: op = " % "; break;
                case BinaryExpressionType.BitwiseAnd: op = " & "; break;
                case BinaryExpressionType.BitwiseOr: op = " | "; break;
                case BinaryExpressionType.BitwiseXor:
                {
                    string a = Expr(b.FirstExpression), c = Expr(b.SecondExpression);
                    return "((" + a + " | " + c + ") - (" + a + " & " + c + "))";
                }
                default: throw NotSupported(b, "the operator " + b.BinaryExpressionType);
            }
            return "(" + Numeric(b.FirstExpression) + op + Numeric(b.SecondExpression) + ")";
        }

        /// <summary>An arithmetic operand: text becomes a number as T-SQL converts it.</summary>
        string Numeric(ScalarExpression e)
        {
            var t = TypeOf(e);
            if (t != null && (t.IsString || t.IsDate)) return "t_number(" + Expr(e) + ")";
            return Expr(e);
        }

        string Convert(ScalarExpression value, TType to, ScalarExpression style)
        {
            var from = TypeOf(value);
            string st = style == null ? "-1" : Expr(style);
            return "t_convert(" + Expr(value) + "," + Lit(to.ToString()) + "," + st + "," + Lit(from?.ToString() ?? "") + ")";
        }

        static string DatePart(ScalarExpression e)
        {
            string p = e is ColumnReferenceExpression c ? c.MultiPartIdentifier.Identifiers.Last().Value : e is Literal l ? l.Value : e.ToString();
            return Lit(p.ToLowerInvariant());
        }

        string Function(FunctionCall f)
        {
            string name = f.FunctionName.Value.ToLowerInvariant();
            var a = f.Parameters;
            string A(int i) => i < a.Count ? Expr(a[i]) : "NULL";
            string All() => string.Join(",", a.Select(Expr));
            if (f.CallTarget is ExpressionCallTarget ect)
            {
                if (name == "value" || name == "query") return Expr(ect.Expression);
                throw NotSupported(f, "the method " + name);
            }
            if (f.CallTarget is MultiPartIdentifierCallTarget && !cx.IsFunction(name))
                throw new TsqlException(4121, "Cannot find either column \"dbo\" or the user-defined function or aggregate \"dbo." + f.FunctionName.Value + "\", or the name is ambiguous.");
            string over = f.OverClause == null ? "" : " " + Over(f.OverClause);
            string distinct = f.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "";
            switch (name)
            {
                case "count": case "count_big":
                    if (a.Count == 1 && a[0] is ColumnReferenceExpression star && star.ColumnType == ColumnType.Wildcard) return "count(*)" + over;
                    return "count(" + distinct + A(0) + ")" + over;
                case "sum": case "min": case "max":
                    return name + "(" + distinct + A(0) + ")" + over;
                case "avg":
                {
                    var t = TypeOf(a[0]);
                    string avg = "avg(" + distinct + A(0) + ")" + over;
                    return t != null && t.IsInteger ? "CAST(" + avg + " AS INTEGER)" : avg;
                }
                case "row_number": case "rank": case "dense_rank": case "ntile":
                    return name + "(" + All() + ")" + over;
                case "stdev": return "t_stdev(" + A(0) + ")" + over;
                case "isnull":
                {
                    // The replacement takes the checked value's type, as in T-SQL (ISNULL(n, '') is 0 for a number).
                    TType t = TypeOf(a[0]), r = TypeOf(a[1]);
                    if (t != null && t.IsString && r != null && r.IsNumeric) // ISNULL(text, 0) is the text '0'
                        return "ifnull(" + A(0) + ",t_convert(" + A(1) + "," + Lit(t.ToString()) + ",-1," + Lit(r.ToString()) + "))";
                    return "ifnull(" + A(0) + "," + (t != null && (t.IsNumeric || t.IsDate) ? Stored(a[1], t) : Operand(a[1], t)) + ")";
                }
                case "len": return "t_len(" + A(0) + ")";
                case "datalength": return "t_datalength(" + A(0) + "," + (TypeOf(a[0])?.IsUnicode == false ? "0" : "1") + ")";
                case "substring": return "t_substring(" + All() + ")";
                case "left": case "right": case "charindex": case "patindex": case "replace": case "upper": case "lower": case "replicate":
                case "space": case "reverse": case "stuff": case "str": case "ascii": case "char": case "quotename": case "round": case "ceiling":
                case "floor": case "power": case "sqrt": case "sign": case "exp": case "log": case "log10": case "square": case "isnumeric":
                case "isdate": case "newid": case "getdate": case "getutcdate": case "rand":
                    return "t_" + name + "(" + All() + ")";
                case "sysdatetime": return "t_getdate()";
                case "nchar": return "char(" + A(0) + ")";
                case "unicode": return "unicode(" + A(0) + ")";
                case "ltrim": return "ltrim(" + A(0) + ",' ')";
                case "rtrim": return "rtrim(" + A(0) + ",' ')";
                case "abs": return "abs(" + A(0) + ")";
                case "pi": return "3.14159265358979";
                case "dateadd": return "t_dateadd(" + DatePart(a[0]) + "," + A(1) + "," + A(2) + ")";
                case "datediff": return "t_datediff(" + DatePart(a[0]) + "," + A(1) + "," + A(2) + ")";
                case "datepart": return "t_datepart(" + DatePart(a[0]) + "," + A(1) + ")";
                case "datename": return "t_datename(" + DatePart(a[0]) + "," + A(1) + ")";
                case "year": case "month": case "day": return "t_datepart('" + name + "'," + A(0) + ")";
                case "scope_identity": return Arg(cx.Global("SCOPE_IDENTITY"));
                case "ident_current": return Arg(cx.Global("IDENT_CURRENT:" + (a[0] as StringLiteral)?.Value));
                case "object_id": return Arg(cx.Global("OBJECT_ID:" + (a[0] as StringLiteral)?.Value));
                case "db_name": return Arg(cx.Global("DB_NAME"));
                case "serverproperty": return Arg(cx.Global("SERVERPROPERTY:" + ((a[0] as StringLiteral)?.Value ?? "").ToLowerInvariant()));
                // These always give dbo here. In SQL Server, USER_NAME gives the current database
                // user, and SUSER_SNAME and SYSTEM_USER give the login, so they vary with the
                // connection.
                case "user_name": case "suser_sname": case "system_user": case "current_user": return Arg("dbo");
                case "host_name": return Arg(Environment.MachineName);
                // APP_NAME always gives this fixed text here. SQL Server gives the application
                // name that the connecting client reported, which can be any text or empty.
                case "app_name": return Arg(".Net SqlClient Data Provider");
                case "error_message": case "error_number": case "error_severity": case "error_state": case "error_line": case "error_procedure":
                    return Arg(cx.Global(name.ToUpperInvariant()));
                case "checksum": case "binary_checksum": return "t_checksum(" + All() + ")";
                case "col_length": return "t_col_length(" + A(0) + "," + A(1) + ")";
                default:
                    if (cx.IsFunction(name)) return "t_udf(" + Lit(name) + (a.Count > 0 ? "," + All() : "") + ")";
                    throw new TsqlException(195, "'" + f.FunctionName.Value + "' is not a recognized built-in function name.");
            }
        }

        string Over(OverClause o)
        {
            var parts = new List<string>();
            if (o.Partitions.Count > 0) parts.Add("PARTITION BY " + string.Join(",", o.Partitions.Select(Expr)));
            if (o.OrderByClause != null) parts.Add(OrderBy(o.OrderByClause));
            return "OVER (" + string.Join(" ", parts) + ")";
        }

        string OrderBy(OrderByClause o) =>
            "ORDER BY " + string.Join(",", o.OrderByElements.Select(x => Expr(x.Expression) + (x.SortOrder == SortOrder.Descending ? " DESC" : "")));

        // ---------------------------------------------------------------- conditions

        public string Bool(BooleanExpression b)
        {
            switch (b)
            {
                case BooleanComparisonExpression c:
                {
                    TType l = TypeOf(c.FirstExpression), r = TypeOf(c.SecondExpression);
                    string a = Operand(c.FirstExpression, r), d = Operand(c.SecondExpression, l);
                    string op;
                    switch (c.ComparisonType)
                    {
                        case BooleanComparisonType.Equals: op = " = "; break;
                        case BooleanComparisonType.GreaterThan: op = " > "; break;
                        case BooleanComparisonType.LessThan: op = " < "; break;
                        case BooleanComparisonType.GreaterThanOrEqualTo: case BooleanComparisonType.NotLessThan: op = " >= "; break;
                        case BooleanComparisonType.LessThanOrEqualTo: case BooleanComparisonType.NotGreaterThan: op = " <= "; break;
                        case BooleanComparisonType.NotEqualToBrackets: case BooleanComparisonType.NotEqualToExclamation: op = " <> "; break;
                        default: throw NotSupported(c, "the comparison " + c.ComparisonType);
                    }
                    // Text against text: the database's collation (a column brings its own).
                    if (l != null && r != null && l.IsString && r.IsString && !(c.FirstExpression is ColumnReferenceExpression) && !(c.SecondExpression is ColumnReferenceExpression))
                        return "(" + a + " COLLATE TSQL" + op + d + ")";
                    if (l != null && l.IsNumeric && r != null && r.IsString && !(c.SecondExpression is ColumnReferenceExpression))
                        d = "t_number(" + d + ")";
                    if (r != null && r.IsNumeric && l != null && l.IsString && !(c.FirstExpression is ColumnReferenceExpression))
                        a = "t_number(" + a + ")";
                    return "(" + a + op + d + ")";
                }
                case BooleanBinaryExpression bb:
                    return "(" + Bool(bb.FirstExpression) + (bb.BinaryExpressionType == BooleanBinaryExpressionType.And ? " AND " : " OR ") + Bool(bb.SecondExpression) + ")";
                case BooleanNotExpression n: return "(NOT " + Bool(n.Expression) + ")";
                case BooleanParenthesisExpression p: return "(" + Bool(p.Expression) + ")";
                case BooleanIsNullExpression n: return "(" + Expr(n.Expression) + (n.IsNot ? " IS NOT NULL)" : " IS NULL)");
                case BooleanTernaryExpression t:
                {
                    var type = TypeOf(t.FirstExpression);
                    return "(" + Expr(t.FirstExpression) + (t.TernaryExpressionType == BooleanTernaryExpressionType.NotBetween ? " NOT" : "") +
                           " BETWEEN " + Operand(t.SecondExpression, type) + " AND " + Operand(t.ThirdExpression, type) + ")";
                }
                case InPredicate i:
                {
                    var type = TypeOf(i.Expression);
                    string list = i.Subquery != null ? Query(i.Subquery.QueryExpression, null, true) : string.Join(",", i.Values.Select(v => Operand(v, type)));
                    return "(" + Expr(i.Expression) + (i.NotDefined ? " NOT IN (" : " IN (") + list + "))";
                }
                case LikePredicate l:
                {
                    string s = "t_like(" + Expr(l.FirstExpression) + "," + Expr(l.SecondExpression) + (l.EscapeExpression != null ? "," + Expr(l.EscapeExpression) : "") + ")";
                    return l.NotDefined ? "(NOT " + s + ")" : s;
                }
                case ExistsPredicate e: return "EXISTS (" + Query(e.Subquery.QueryExpression, null, true) + ")";
                case SubqueryComparisonPredicate s:
                {
                    string op;
                    switch (s.ComparisonType)
                    {
                        case BooleanComparisonType.Equals: op = "="; break;
                        case BooleanComparisonType.GreaterThan: op = ">"; break;
                        case BooleanComparisonType.LessThan: op = "<"; break;
                        case BooleanComparisonType.GreaterThanOrEqualTo: op = ">="; break;
                        case BooleanComparisonType.LessThanOrEqualTo: op = "<="; break;
                        default: op = "<>"; break;
                    }
                    string sub = Query(s.Subquery.QueryExpression, new[] { "v" }, true);
                    string x = Expr(s.Expression);
                    if (s.SubqueryComparisonPredicateType == SubqueryComparisonPredicateType.All)
                        return "(NOT EXISTS (SELECT 1 FROM (" + sub + ") WHERE NOT (" + x + " " + op + " " + Q("v") + ")))";
                    return "(EXISTS (SELECT 1 FROM (" + sub + ") WHERE " + x + " " + op + " " + Q("v") + "))";
                }
                default: throw NotSupported(b, "the condition " + b.GetType().Name);
            }
        }

        // ---------------------------------------------------------------- queries

        public List<OutColumn> Output;

        /// <summary>Translates a query; aliases, when given, name its columns in order (used for INSERT ... SELECT and subqueries).</summary>
        public string Query(QueryExpression q, IList<string> aliases = null, bool nested = false, IList<SelectSetVariable> assign = null)
        {
            var saved = scope;
            scope = new Scope(nested ? saved : saved);
            try { return QueryCore(q, aliases, assign); }
            finally { scope = saved; }
        }

        string QueryCore(QueryExpression q, IList<string> aliases, IList<SelectSetVariable> assign)
        {
            if (q.ForClause is XmlForClause xml) return ForXml(q, xml);
            switch (q)
            {
                case QuerySpecification spec: return Specification(spec, aliases, assign);
                case QueryParenthesisExpression p:
                {
                    string inner = Query(p.QueryExpression, aliases, true);
                    if (p.OrderByClause != null) inner = "SELECT * FROM (" + inner + ") " + OrderBy(p.OrderByClause);
                    return inner;
                }
                case BinaryQueryExpression b:
                {
                    string first = UnionPart(b.FirstQueryExpression, aliases);
                    var cols = Output;
                    string second = UnionPart(b.SecondQueryExpression, null);
                    var secondCols = Output;
                    if (cols != null && secondCols != null)
                        for (int i = 0; i < cols.Count && i < secondCols.Count; i++)
                            if (cols[i].Type == null || secondCols[i].Type != null && cols[i].Type.IsString && !secondCols[i].Type.IsString)
                                cols[i].Type = TType.Higher(cols[i].Type, secondCols[i].Type);
                    string op = b.BinaryQueryExpressionType == BinaryQueryExpressionType.Union ? (b.All ? " UNION ALL " : " UNION ")
                        : b.BinaryQueryExpressionType == BinaryQueryExpressionType.Except ? " EXCEPT " : " INTERSECT ";
                    string sql = first + op + second;
                    if (b.OrderByClause != null) sql += " " + UnionOrderBy(b.OrderByClause, cols);
                    Output = cols;
                    return sql;
                }
                default: throw NotSupported(q, "the query " + q.GetType().Name);
            }
        }

        string UnionOrderBy(OrderByClause o, List<OutColumn> cols) =>
            "ORDER BY " + string.Join(",", o.OrderByElements.Select(x =>
            {
                string e;
                if (x.Expression is ColumnReferenceExpression c && c.MultiPartIdentifier != null)
                {
                    string name = c.MultiPartIdentifier.Identifiers.Last().Value;
                    int i = cols?.FindIndex(k => string.Equals(k.Name, name, StringComparison.OrdinalIgnoreCase)) ?? -1;
                    e = i >= 0 ? (i + 1).ToString() : Q(name);
                }
                else e = Expr(x.Expression);
                return e + (x.SortOrder == SortOrder.Descending ? " DESC" : "");
            }));

        string UnionPart(QueryExpression q, IList<string> aliases)
        {
            string sql = Query(q, aliases, true);
            bool wrap = q is QueryParenthesisExpression || q is QuerySpecification s && (s.TopRowFilter != null || s.OrderByClause != null);
            return wrap ? "SELECT * FROM (" + sql + ")" : sql;
        }

        string Specification(QuerySpecification spec, IList<string> aliases, IList<SelectSetVariable> assign)
        {
            var from = new StringBuilder();
            var outerApply = applyConditions;
            applyConditions = null;
            string oldJoinWhere = null;
            if (spec.FromClause != null && spec.WhereClause?.SearchCondition != null && OldOuterJoins(spec.WhereClause.SearchCondition).Any())
                from.Append(OldOuterJoinFrom(spec, out oldJoinWhere));
            else if (spec.FromClause != null)
            {
                bool first = true;
                foreach (var t in spec.FromClause.TableReferences)
                {
                    if (!first) from.Append(", ");
                    from.Append(TableRef(t));
                    first = false;
                }
            }
            var applied = applyConditions;
            applyConditions = outerApply;
            var cols = new List<OutColumn>();
            var select = new List<string>();
            int index = 0;
            foreach (var el in spec.SelectElements)
            {
                switch (el)
                {
                    case SelectStarExpression star when scope.Sources.Any(x => x.Applied != null):
                    {
                        // A CROSS/OUTER APPLY's columns are subqueries, not a table SQLite can expand: each source is listed.
                        string q = star.Qualifier == null ? null : QualifierName(star.Qualifier.Identifiers.Last().Value);
                        foreach (var src in scope.Sources.Where(x => q == null || string.Equals(x.Alias, q, StringComparison.OrdinalIgnoreCase)))
                        {
                            if (src.Applied == null) { select.Add(Q(src.Alias ?? src.Table) + ".*"); AddStar(cols, src); continue; }
                            foreach (var c in src.Columns)
                            {
                                select.Add(src.Applied[c.Name] + " AS " + Q(c.Name));
                                cols.Add(new OutColumn { Name = c.Name, Type = c.Type });
                            }
                        }
                        break;
                    }
                    case SelectStarExpression star:
                    {
                        if (star.Qualifier == null)
                        {
                            select.Add("*");
                            foreach (var src in scope.Sources) AddStar(cols, src);
                        }
                        else
                        {
                            string q = QualifierName(star.Qualifier.Identifiers.Last().Value);
                            select.Add(Q(q) + ".*");
                            var src = FindSource(q, out _);
                            if (src != null) AddStar(cols, src);
                        }
                        break;
                    }
                    case SelectScalarExpression sse:
                    {
                        string name = sse.ColumnName?.Value ?? (sse.Expression is ColumnReferenceExpression c && c.MultiPartIdentifier != null
                            ? c.MultiPartIdentifier.Identifiers.Last().Value : "");
                        if (aliases != null && index < aliases.Count) name = aliases[index];
                        string alias = name.Length == 0 ? "__c" + index : name;
                        select.Add(Expr(sse.Expression) + " AS " + Q(alias));
                        cols.Add(new OutColumn { Name = name, Type = TypeOf(sse.Expression) });
                        break;
                    }
                    case SelectSetVariable ssv:
                    {
                        string value = Expr(ssv.Expression);
                        string v = ssv.Variable.Name;
                        if (ssv.AssignmentKind != AssignmentKind.Equals)
                            value = CompoundValue(ssv.AssignmentKind, "t_var(" + cx.VariableSlot(v) + ")", value, cx.VariableType(v));
                        select.Add("t_set(" + cx.VariableSlot(v) + "," + value + ")");
                        break;
                    }
                }
                index++;
            }
            var sb = new StringBuilder("SELECT ");
            if (spec.UniqueRowFilter == UniqueRowFilter.Distinct) sb.Append("DISTINCT ");
            sb.Append(string.Join(", ", select));
            if (from.Length > 0) sb.Append(" FROM ").Append(from);
            var where = new List<string>();
            if (applied != null) where.AddRange(applied);
            if (oldJoinWhere != null) { if (oldJoinWhere.Length > 0) where.Add(oldJoinWhere); }
            else if (spec.WhereClause != null)
            {
                if (spec.WhereClause.Cursor != null) throw NotSupported(spec, "WHERE CURRENT OF");
                where.Add(Bool(spec.WhereClause.SearchCondition));
            }
            if (where.Count > 0) sb.Append(" WHERE ").Append(string.Join(" AND ", where));
            if (spec.GroupByClause != null)
                sb.Append(" GROUP BY ").Append(string.Join(",", spec.GroupByClause.GroupingSpecifications.Select(g =>
                    g is ExpressionGroupingSpecification eg ? Expr(eg.Expression) : throw NotSupported(g, "GROUP BY " + g.GetType().Name))));
            if (spec.HavingClause != null) sb.Append(" HAVING ").Append(Bool(spec.HavingClause.SearchCondition));
            if (spec.OrderByClause != null) sb.Append(" ").Append(OrderBy(spec.OrderByClause));
            if (spec.TopRowFilter != null)
            {
                string n = Expr(spec.TopRowFilter.Expression);
                if (spec.TopRowFilter.Percent)
                {
                    var copy = new StringBuilder("SELECT count(*) FROM ").Append(from);
                    if (spec.WhereClause != null) copy.Append(" WHERE ").Append(Bool(spec.WhereClause.SearchCondition));
                    n = "(SELECT CAST((count_all * (" + n + ") + 99) / 100 AS INTEGER) FROM (SELECT (" + copy + ") AS count_all))";
                }
                sb.Append(" LIMIT ").Append(n);
            }
            Output = cols;
            return sb.ToString();
        }

        static IEnumerable<BooleanExpression> Conjuncts(BooleanExpression b)
        {
            while (b is BooleanParenthesisExpression p) b = p.Expression;
            if (b is BooleanBinaryExpression bb && bb.BinaryExpressionType == BooleanBinaryExpressionType.And)
                return Conjuncts(bb.FirstExpression).Concat(Conjuncts(bb.SecondExpression));
            return new[] { b };
        }

        static IEnumerable<BooleanComparisonExpression> OldOuterJoins(BooleanExpression where) =>
            Conjuncts(where).OfType<BooleanComparisonExpression>().Where(c =>
                c.ComparisonType == BooleanComparisonType.LeftOuterJoin || c.ComparisonType == BooleanComparisonType.RightOuterJoin);

        /// <summary>
        /// The old outer join (a.x *= b.y in WHERE, compatibility level 80): the inner table is LEFT JOINed to the others
        /// on its join conditions and on the other conditions that read only its columns; the rest stays in WHERE.
        /// </summary>
        string OldOuterJoinFrom(QuerySpecification spec, out string where)
        {
            var items = spec.FromClause.TableReferences.Select(t =>
            {
                int before = scope.Sources.Count;
                string sql = TableRef(t);
                return (sql, alias: scope.Sources.Count > before ? scope.Sources[before].Alias : null);
            }).ToList();
            string Owner(ColumnReferenceExpression c) => Resolve(c.MultiPartIdentifier).Item1?.Alias;
            var on = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
            var conjuncts = Conjuncts(spec.WhereClause.SearchCondition).ToList();
            foreach (var j in OldOuterJoins(spec.WhereClause.SearchCondition))
            {
                var innerRefs = new List<ColumnReferenceExpression>();
                CollectColumns(j.ComparisonType == BooleanComparisonType.LeftOuterJoin ? j.SecondExpression : j.FirstExpression, innerRefs);
                var innerOwners = innerRefs.Select(Owner).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
                string alias = innerOwners.Count == 1 ? innerOwners[0] : null;
                if (alias == null) throw NotSupported(j, "an old outer join (*=, =*) whose inner side reads no table, or more than one, of the FROM");
                if (!on.TryGetValue(alias, out var list)) on[alias] = list = new List<string>();
                list.Add("(" + Expr(j.FirstExpression) + " = " + Expr(j.SecondExpression) + ")");
                conjuncts.Remove(j);
            }
            foreach (var c in conjuncts.ToList())
            {
                var refs = new List<ColumnReferenceExpression>();
                CollectColumns(c, refs);
                var owners = refs.Select(Owner).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
                if (refs.Count > 0 && owners.Count == 1 && owners[0] != null && on.TryGetValue(owners[0], out var list))
                {
                    list.Add(Bool(c));
                    conjuncts.Remove(c);
                }
            }
            var from = new StringBuilder(string.Join(", ", items.Where(i => i.alias == null || !on.ContainsKey(i.alias)).Select(i => i.sql)));
            foreach (var i in items.Where(i => i.alias != null && on.ContainsKey(i.alias)))
                from.Append(" LEFT JOIN ").Append(i.sql).Append(" ON ").Append(string.Join(" AND ", on[i.alias]));
            where = string.Join(" AND ", conjuncts.Select(Bool));
            return from.ToString();
        }

        public static string CompoundValue(AssignmentKind kind, string current, string value, TType type)
        {
            switch (kind)
            {
                case AssignmentKind.AddEquals: return type != null && type.IsString ? "(" + current + " || " + value + ")" : "(" + current + " + " + value + ")";
                case AssignmentKind.SubtractEquals: return "(" + current + " - " + value + ")";
                case AssignmentKind.MultiplyEquals: return "(" + current + " * " + value + ")";
                case AssignmentKind.DivideEquals: return "t_divide(" + current + "," + value + "," + (type != null && type.IsNumeric && !type.IsInteger ? "'f'" : "''") + ")";
                case AssignmentKind.ModEquals: return "(" + current + " % " + value + ")";
                default: return value;
            }
        }

        static void AddStar(List<OutColumn> cols, Source src)
        {
            if (src.Columns == null) return;
            foreach (var c in src.Columns) cols.Add(new OutColumn { Name = c.Name, Type = c.Type });
        }

        /// <summary>FOR XML PATH: the rows' values (elements where a column is named) joined into one text.</summary>
        string ForXml(QueryExpression q, XmlForClause xml)
        {
            string row = null;
            bool type = false;
            foreach (var o in xml.Options)
            {
                if (o.OptionKind == XmlForClauseOptions.Path) row = o.Value?.Value ?? "row";
                else if (o.OptionKind == XmlForClauseOptions.Type) type = true;
                else if (o.OptionKind != XmlForClauseOptions.Elements) throw NotSupported(xml, "FOR XML " + o.OptionKind);
            }
            // Only FOR XML PATH is translated here; RAW, AUTO and EXPLICIT are refused. Options
            // other than TYPE and ELEMENTS are refused too, and ELEMENTS is accepted without
            // changing the output. SQL Server supports all of these modes and options.
            if (row == null) throw NotSupported(xml, "FOR XML without PATH");
            if (!(q is QuerySpecification spec)) throw NotSupported(q, "FOR XML over " + q.GetType().Name);
            var names = new List<string>();
            for (int i = 0; i < spec.SelectElements.Count; i++) names.Add("x" + i);
            var saved = spec.ForClause;
            spec.ForClause = null;
            string inner;
            try { inner = Specification(spec, names, null); }
            finally { spec.ForClause = saved; }
            var parts = new List<string>();
            for (int i = 0; i < spec.SelectElements.Count; i++)
            {
                string named = (spec.SelectElements[i] as SelectScalarExpression)?.ColumnName?.Value;
                string v = "t_xmltext(" + Q("x" + i) + ")";
                parts.Add(named == null || named == "*" ? "coalesce(" + v + ",'')" : "coalesce('<" + named + ">' || " + v + " || '</" + named + ">','')");
            }
            string value = string.Join(" || ", parts);
            if (row.Length > 0) value = "'<" + row + ">' || " + value + " || '</" + row + ">'";
            string joined = "group_concat(" + value + ",'')";
            if (type) joined = "t_xmlunescape(" + joined + ")";
            Output = new List<OutColumn> { new OutColumn { Name = "", Type = TType.NVarCharMax } };
            return "SELECT " + joined + " FROM (" + inner + ")";
        }

        public List<OutColumn> DerivedColumns(QueryExpression q, IList<Identifier> names)
        {
            var savedArgs = Args.Count;
            var savedOut = Output;
            try
            {
                Query(q, names?.Select(n => n.Value).ToList(), true);
                return Output;
            }
            finally
            {
                Args.RemoveRange(savedArgs, Args.Count - savedArgs);
                Output = savedOut;
            }
        }

        string TableRef(TableReference t)
        {
            switch (t)
            {
                case NamedTableReference n:
                {
                    string table = cx.TableName(n.SchemaObject);
                    string alias = n.Alias?.Value;
                    AddTable(Unquote(table), alias ?? n.SchemaObject.BaseIdentifier.Value);
                    if (alias == null && n.SchemaObject.BaseIdentifier.Value.StartsWith("#"))
                        return table;
                    return alias == null ? table : table + " AS " + Q(alias);
                }
                case VariableTableReference v:
                {
                    string table = cx.TableVariable(v.Variable.Name);
                    string alias = v.Alias?.Value ?? v.Variable.Name;
                    AddTable(Unquote(table), alias);
                    return table + " AS " + Q(alias);
                }
                case QualifiedJoin j:
                {
                    string left = TableRef(j.FirstTableReference), right = TableRef(j.SecondTableReference);
                    string kind = j.QualifiedJoinType == QualifiedJoinType.Inner ? " JOIN " : j.QualifiedJoinType == QualifiedJoinType.LeftOuter ? " LEFT JOIN "
                        : j.QualifiedJoinType == QualifiedJoinType.RightOuter ? " RIGHT JOIN " : " FULL JOIN ";
                    return left + kind + right + " ON " + Bool(j.SearchCondition);
                }
                case UnqualifiedJoin u:
                {
                    if (u.UnqualifiedJoinType == UnqualifiedJoinType.CrossJoin)
                        return TableRef(u.FirstTableReference) + " CROSS JOIN " + TableRef(u.SecondTableReference);
                    string left = TableRef(u.FirstTableReference);
                    Apply(u.SecondTableReference as QueryDerivedTable ?? throw NotSupported(u, "APPLY of " + u.SecondTableReference.GetType().Name),
                          u.UnqualifiedJoinType == UnqualifiedJoinType.CrossApply);
                    return left;
                }
                case JoinParenthesisTableReference jp: return "(" + TableRef(jp.Join) + ")";
                case QueryDerivedTable d:
                {
                    string sql = Query(d.QueryExpression, d.Columns?.Count > 0 ? d.Columns.Select(c => c.Value).ToList() : null, true);
                    var cols = Output;
                    scope.Sources.Add(new Source
                    {
                        Alias = d.Alias?.Value,
                        Columns = cols.Select(c => new ColumnDef { Name = c.Name, Type = c.Type }).ToList(),
                    });
                    return "(" + sql + ")" + (d.Alias != null ? " AS " + Q(d.Alias.Value) : "");
                }
                case InlineDerivedTable idt:
                {
                    var names = idt.Columns.Select(c => c.Value).ToList();
                    var rows = idt.RowValues.Select(r => "SELECT " + string.Join(",", r.ColumnValues.Select((v, i) => Expr(v) + " AS " + Q(names[i]))));
                    scope.Sources.Add(new Source
                    {
                        Alias = idt.Alias?.Value,
                        Columns = names.Select((n, i) => new ColumnDef { Name = n, Type = TypeOf(idt.RowValues[0].ColumnValues[i]) }).ToList(),
                    });
                    return "(" + string.Join(" UNION ALL ", rows) + ") AS " + Q(idt.Alias.Value);
                }
                default: throw NotSupported(t, "the table source " + t.GetType().Name);
            }
        }

        /// <summary>
        /// CROSS/OUTER APPLY of a query that gives one row (TOP 1, an aggregate, or expressions without FROM): SQLite has
        /// no lateral join, so each of its columns becomes a correlated subquery where the outer query names it; a CROSS
        /// APPLY whose query may give no row keeps only the rows for which it gives one.
        /// </summary>
        void Apply(QueryDerivedTable d, bool cross)
        {
            if (!(d.QueryExpression is QuerySpecification spec))
                throw NotSupported(d, "APPLY of " + d.QueryExpression.GetType().Name);
            bool oneRow = spec.TopRowFilter != null || spec.FromClause == null ||
                          spec.GroupByClause == null && spec.SelectElements.OfType<SelectScalarExpression>().Any(e => IsAggregate(e.Expression));
            // APPLY is taken here only when its query gives at most one row (TOP, no FROM, or an
            // ungrouped aggregate). Anything else is refused, whereas SQL Server applies queries
            // returning any number of rows per outer row.
            if (!oneRow) throw NotSupported(d, "APPLY of a query that may give more than one row");
            var elements = spec.SelectElements.ToList();
            var source = new Source { Alias = d.Alias?.Value, Columns = new List<ColumnDef>(), Applied = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) };
            string first = null;
            try
            {
                foreach (var el in elements)
                {
                    var sse = el as SelectScalarExpression ?? throw NotSupported(el, "APPLY of " + el.GetType().Name);
                    string name = sse.ColumnName?.Value ?? (sse.Expression as ColumnReferenceExpression)?.MultiPartIdentifier.Identifiers.Last().Value;
                    spec.SelectElements.Clear();
                    spec.SelectElements.Add(el);
                    string sql = spec.FromClause == null ? null : "(" + Query(spec, new[] { "v" }, true) + ")";
                    var type = spec.FromClause == null ? TypeOf(sse.Expression) : Output[0].Type;
                    if (sql == null) sql = "(" + Expr(sse.Expression) + ")";
                    first = first ?? sql;
                    source.Applied[name] = sql;
                    source.Columns.Add(new ColumnDef { Name = name, Type = type });
                }
            }
            finally
            {
                spec.SelectElements.Clear();
                foreach (var el in elements) spec.SelectElements.Add(el);
            }
            if (cross && spec.FromClause != null && spec.TopRowFilter != null)
                (applyConditions = applyConditions ?? new List<string>()).Add("EXISTS " + first);
            scope.Sources.Add(source);
        }

        static bool IsAggregate(ScalarExpression e) =>
            e is FunctionCall f && f.OverClause == null &&
            new[] { "count", "sum", "min", "max", "avg", "count_big" }.Contains(f.FunctionName.Value.ToLowerInvariant());

        /// <summary>Variables assigned row by row (SELECT @v = ...): the query with an ORDER BY is sorted first, then assigned.</summary>
        public string AssignQuery(QuerySpecification spec)
        {
            VariablesAsFunctions = true;
            if (spec.OrderByClause == null && spec.TopRowFilter == null) return Query(spec, null, false);
            // Sort the columns the assignments read in a subquery, then assign from its rows in order.
            var refs = new List<ColumnReferenceExpression>();
            foreach (var el in spec.SelectElements.OfType<SelectSetVariable>()) CollectColumns(el.Expression, refs);
            var saved = scope;
            scope = new Scope(saved);
            try
            {
                var from = new StringBuilder();
                if (spec.FromClause != null) from.Append(" FROM ").Append(string.Join(", ", spec.FromClause.TableReferences.Select(TableRef)));
                var inner = new StringBuilder("SELECT ");
                inner.Append(refs.Count == 0 ? "1" : string.Join(",", refs.Select((r, i) => Column(r) + " AS " + Q("__r" + i))));
                inner.Append(from);
                if (spec.WhereClause != null) inner.Append(" WHERE ").Append(Bool(spec.WhereClause.SearchCondition));
                if (spec.GroupByClause != null)
                    inner.Append(" GROUP BY ").Append(string.Join(",", spec.GroupByClause.GroupingSpecifications.OfType<ExpressionGroupingSpecification>().Select(g => Expr(g.Expression))));
                if (spec.OrderByClause != null) inner.Append(" ").Append(OrderBy(spec.OrderByClause));
                if (spec.TopRowFilter != null) inner.Append(" LIMIT ").Append(Expr(spec.TopRowFilter.Expression));
                substitutes = new Dictionary<ColumnReferenceExpression, string>();
                for (int i = 0; i < refs.Count; i++) substitutes[refs[i]] = Q("__r" + i);
                var sets = spec.SelectElements.OfType<SelectSetVariable>().Select(ssv =>
                {
                    string value = Expr(ssv.Expression);
                    if (ssv.AssignmentKind != AssignmentKind.Equals)
                        value = CompoundValue(ssv.AssignmentKind, "t_var(" + cx.VariableSlot(ssv.Variable.Name) + ")", value, cx.VariableType(ssv.Variable.Name));
                    return "t_set(" + cx.VariableSlot(ssv.Variable.Name) + "," + value + ")";
                });
                return "SELECT " + string.Join(",", sets) + " FROM (" + inner + ")";
            }
            finally
            {
                substitutes = null;
                scope = saved;
            }
        }

        static void CollectColumns(TSqlFragment f, List<ColumnReferenceExpression> refs)
        {
            var v = new ColumnCollector(refs);
            f.Accept(v);
        }

        sealed class ColumnCollector : TSqlFragmentVisitor
        {
            readonly List<ColumnReferenceExpression> refs;
            int depth;
            public ColumnCollector(List<ColumnReferenceExpression> r) { refs = r; }
            public override void Visit(ColumnReferenceExpression node)
            {
                if (depth == 0 && node.ColumnType == ColumnType.Regular) refs.Add(node);
            }
            public override void ExplicitVisit(ScalarSubquery node) { depth++; base.ExplicitVisit(node); depth--; }
        }

        // ---------------------------------------------------------------- data statements

        /// <summary>The columns an INSERT writes, in order: the listed ones, or every column but identity and computed ones.</summary>
        public List<ColumnDef> InsertColumns(string table, IList<ColumnReferenceExpression> listed, bool identityInsert)
        {
            var all = cx.Columns(table) ?? throw new TsqlException(208, "Invalid object name '" + table + "'.");
            if (listed == null || listed.Count == 0)
                return all.Where(c => !c.Computed && (identityInsert || !c.Identity)).ToList();
            return listed.Select(l =>
            {
                string name = l.MultiPartIdentifier.Identifiers.Last().Value;
                return all.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase))
                       ?? throw new TsqlException(207, "Invalid column name '" + name + "'.");
            }).ToList();
        }

        /// <summary>A value written into a column, turned into the column's type as SQL Server stores it.</summary>
        public string Stored(ScalarExpression e, TType target)
        {
            if (e is NullLiteral || e is DefaultLiteral || target == null) return Expr(e);
            var t = TypeOf(e);
            if (NeedsConversion(t, target))
                return "t_convert(" + Expr(e) + "," + Lit(target.ToString()) + ",-1," + Lit(t?.ToString() ?? "") + ")";
            return Expr(e);
        }

        public static bool NeedsConversion(TType from, TType target)
        {
            if (target == null) return false;
            bool special = target.IsDate || target.Kind == TKind.Bit || target.Kind == TKind.Guid || target.IsNumeric || target.IsBinary;
            if (!special) return from != null && (from.IsDate || from.Kind == TKind.Guid);
            if (from == null) return true;
            if (target.IsDate) return !from.IsDate || from.Kind != target.Kind;
            if (target.IsInteger) return !(from.IsInteger && from.Kind != TKind.Bit) || target.Kind == TKind.Bit && from.Kind != TKind.Bit;
            if (target.IsNumeric) return !from.IsNumeric;
            if (target.Kind == TKind.Guid) return from.Kind != TKind.Guid;
            return !from.IsBinary;
        }

        public string Insert(InsertSpecification ins, string table, List<ColumnDef> columns, out bool needsSelect)
        {
            needsSelect = false;
            scope = new Scope(null);
            var sb = new StringBuilder("INSERT INTO ").Append(Q(table));
            if (columns.Count > 0) sb.Append(" (").Append(string.Join(",", columns.Select(c => Q(c.Name)))).Append(")");
            switch (ins.InsertSource)
            {
                case ValuesInsertSource v when v.IsDefaultValues:
                    return "INSERT INTO " + Q(table) + " DEFAULT VALUES";
                case ValuesInsertSource v:
                {
                    var rows = new List<string>();
                    foreach (var row in v.RowValues)
                    {
                        // A row with more values than columns and a row with fewer both raise
                        // error 110 with its "fewer columns" message here. SQL Server raises 109
                        // for the first case and 110 only for the second.
                        if (row.ColumnValues.Count != columns.Count)
                            throw new TsqlException(110, "There are fewer columns in the INSERT statement than values specified in the VALUES clause. The number of values in the VALUES clause must match the number of columns specified in the INSERT statement.");
                        rows.Add("(" + string.Join(",", row.ColumnValues.Select((x, i) => Stored(x, columns[i].Type))) + ")");
                    }
                    if (columns.Count == 0) return "INSERT INTO " + Q(table) + " DEFAULT VALUES";
                    return sb.Append(" VALUES ").Append(string.Join(",", rows)).ToString();
                }
                case SelectInsertSource s:
                {
                    var names = columns.Select((c, i) => "c" + i).ToList();
                    string select = Query(s.Select, names);
                    var outCols = Output;
                    // A select list longer than the insert list also raises error 120 with its
                    // "fewer items" message here. SQL Server raises 121, "more items", in that
                    // case.
                    if (outCols.Count != columns.Count && !select.Contains("*"))
                        throw new TsqlException(120, "The select list for the INSERT statement contains fewer items than the insert list. The number of SELECT values must match the number of INSERT columns.");
                    var parts = new List<string>();
                    bool convert = false;
                    for (int i = 0; i < columns.Count; i++)
                    {
                        var from = i < outCols.Count ? outCols[i].Type : null;
                        if (NeedsConversion(from, columns[i].Type) && !select.Contains("*"))
                        {
                            convert = true;
                            parts.Add("t_convert(" + Q("c" + i) + "," + Lit(columns[i].Type.ToString()) + ",-1," + Lit(from?.ToString() ?? "") + ")");
                        }
                        else parts.Add(Q("c" + i));
                    }
                    if (convert) select = "SELECT " + string.Join(",", parts) + " FROM (" + select + ")";
                    return sb.Append(" ").Append(select).ToString();
                }
                case ExecuteInsertSource _:
                    needsSelect = true;
                    return sb.Append(" VALUES (").Append(string.Join(",", columns.Select((c, i) => "t_convert(@r" + i + "," + Lit(c.Type?.ToString() ?? "") + ",-1,'')"))).Append(")").ToString();
                default: throw NotSupported(ins, "INSERT from " + ins.InsertSource.GetType().Name);
            }
        }

        /// <summary>
        /// UPDATE. With FROM: when the target is one of the FROM's tables, each new value is a correlated subquery over
        /// the FROM for the target's row (SQLite's UPDATE ... FROM can't join the target itself); otherwise SQLite's
        /// UPDATE ... FROM takes the statement as it is.
        /// </summary>
        public string Update(UpdateSpecification u, string table, string targetName)
        {
            scope = new Scope(null);
            var targetColumns = cx.Columns(table) ?? throw new TsqlException(208, "Invalid object name '" + targetName + "'.");
            string from = null, key = null, where = null;
            if (u.FromClause != null)
            {
                qualify = true;
                from = string.Join(", ", u.FromClause.TableReferences.Select(TableRef));
                var target = scope.Sources.FirstOrDefault(s => string.Equals(s.Alias, targetName, StringComparison.OrdinalIgnoreCase))
                             ?? scope.Sources.FirstOrDefault(s => string.Equals(s.Table, table, StringComparison.OrdinalIgnoreCase));
                if (target != null) key = Q(target.Alias) + ".rowid";
                else AddTable(table, targetName);
            }
            else AddTable(table, targetName);
            if (u.WhereClause != null) where = Bool(u.WhereClause.SearchCondition);
            var sets = new List<string>();
            foreach (var set in u.SetClauses)
            {
                if (!(set is AssignmentSetClause a)) throw NotSupported(set, "SET " + set.GetType().Name);
                if (a.Column == null) throw NotSupported(set, "SET @variable in UPDATE");
                string name = a.Column.MultiPartIdentifier.Identifiers.Last().Value;
                var col = targetColumns.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase))
                          ?? throw new TsqlException(207, "Invalid column name '" + name + "'.");
                string value = Stored(a.NewValue, col.Type);
                if (a.AssignmentKind != AssignmentKind.Equals)
                    value = CompoundValue(a.AssignmentKind, key != null ? Q("__u") + "." + Q(col.Name) : Q(col.Name), value, col.Type);
                if (key != null)
                    value = "(SELECT " + value + " FROM " + from + " WHERE " + key + " = " + Q("__u") + ".rowid" + (where != null ? " AND " + where : "") + " LIMIT 1)";
                sets.Add(Q(col.Name) + " = " + value);
            }
            var sb = new StringBuilder("UPDATE ").Append(Q(table));
            var conditions = new List<string>();
            if (key != null)
            {
                sb.Append(" AS ").Append(Q("__u"));
                conditions.Add(Q("__u") + ".rowid IN (SELECT " + key + " FROM " + from + (where != null ? " WHERE " + where : "") + ")");
            }
            else if (where != null) conditions.Add(where);
            sb.Append(" SET ").Append(string.Join(", ", sets));
            if (from != null && key == null) sb.Append(" FROM ").Append(from);
            if (u.TopRowFilter != null)
                conditions.Add(Q(table) + ".rowid IN (SELECT rowid FROM " + Q(table) + " LIMIT " + Expr(u.TopRowFilter.Expression) + ")");
            if (conditions.Count > 0) sb.Append(" WHERE ").Append(string.Join(" AND ", conditions));
            qualify = false;
            return sb.ToString();
        }

        public string Delete(DeleteSpecification d, string table, string targetName)
        {
            scope = new Scope(null);
            if (d.FromClause == null)
            {
                AddTable(table, targetName);
                var sb = new StringBuilder("DELETE FROM ").Append(Q(table));
                var where = new List<string>();
                if (d.WhereClause != null) where.Add(Bool(d.WhereClause.SearchCondition));
                if (d.TopRowFilter != null)
                    where.Add("rowid IN (SELECT rowid FROM " + Q(table) + (d.WhereClause != null ? " WHERE " + Bool(d.WhereClause.SearchCondition) : "") + " LIMIT " + Expr(d.TopRowFilter.Expression) + ")");
                if (where.Count > 0) sb.Append(" WHERE ").Append(string.Join(" AND ", where));
                return sb.ToString();
            }
            qualify = true;
            string from = string.Join(", ", d.FromClause.TableReferences.Select(TableRef));
            var target = scope.Sources.FirstOrDefault(s => string.Equals(s.Alias, targetName, StringComparison.OrdinalIgnoreCase))
                         ?? scope.Sources.FirstOrDefault(s => string.Equals(s.Table, table, StringComparison.OrdinalIgnoreCase));
            string key;
            if (target != null) key = Q(target.Alias) + ".rowid";
            else
            {
                AddTable(table, targetName);
                from = Q(table) + ", " + from;
                key = Q(table) + ".rowid";
            }
            var inner = "SELECT " + key + " FROM " + from + (d.WhereClause != null ? " WHERE " + Bool(d.WhereClause.SearchCondition) : "") +
                        (d.TopRowFilter != null ? " LIMIT " + Expr(d.TopRowFilter.Expression) : "");
            qualify = false;
            return "DELETE FROM " + Q(table) + " WHERE rowid IN (" + inner + ")";
        }

        // ---------------------------------------------------------------- tables

        /// <summary>CREATE TABLE in SQLite's terms: T-SQL type names kept as declared types, text compared without case,
        /// an identity key as SQLite's row id, lengths checked as SQL Server checks them.</summary>
        public string CreateTable(string table, TableDefinition def, bool temp, out List<string> after)
        {
            after = new List<string>();
            var parts = new List<string>();
            var pk = def.TableConstraints.OfType<UniqueConstraintDefinition>().FirstOrDefault(u => u.IsPrimaryKey);
            scope = new Scope(null);
            foreach (var c in def.ColumnDefinitions)
            {
                string name = c.ColumnIdentifier.Value;
                if (c.ComputedColumnExpression != null)
                {
                    parts.Add(Q(name) + " GENERATED ALWAYS AS (" + Expr(c.ComputedColumnExpression) + ") VIRTUAL");
                    continue;
                }
                var type = DataType(c.DataType) ?? TType.NVarChar;
                var sb = new StringBuilder(Q(name)).Append(' ');
                bool inlinePk = c.Constraints.OfType<UniqueConstraintDefinition>().Any(u => u.IsPrimaryKey) ||
                                pk != null && pk.Columns.Count == 1 && string.Equals(pk.Columns[0].Column.MultiPartIdentifier.Identifiers.Last().Value, name, StringComparison.OrdinalIgnoreCase);
                // Only the identity seed is read here; IDENTITY's increment is never used, so
                // values always step by 1. SQL Server steps by the declared increment, so
                // IDENTITY(1,5) gives 1, 6, 11 there but 1, 2, 3 here.
                if (c.IdentityOptions != null)
                {
                    long seed = c.IdentityOptions.IdentitySeed is ScalarExpression s ? long.Parse(Expr(s).Trim('(', ')')) : 1;
                    bool alone = pk == null || inlinePk;
                    if (alone && type.IsInteger)
                    {
                        sb.Append("INTEGER PRIMARY KEY AUTOINCREMENT");
                        if (seed != 1) after.Add("INSERT INTO " + (temp ? "temp." : "") + "sqlite_sequence (name, seq) VALUES (" + Lit(table) + "," + (seed - 1) + ")");
                        parts.Add(sb.ToString());
                        if (inlinePk && pk != null) pk = null;
                        continue;
                    }
                    sb.Append(type.Declared).Append(" identity");
                    after.Add("CREATE " + (temp ? "TEMP " : "") + "TRIGGER " + Q("__identity_" + table) + " AFTER INSERT ON " + Q(table) +
                              " WHEN new." + Q(name) + " IS NULL BEGIN UPDATE " + Q(table) + " SET " + Q(name) + " = new.rowid + " + (seed - 1) +
                              " WHERE rowid = new.rowid; END");
                }
                else sb.Append(type.Declared);
                // String columns always get the TSQL collation here, and a COLLATE clause in the
                // column's definition is never read. SQL Server compares and sorts the column by
                // the collation it declares.
                if (type.IsString) sb.Append(" COLLATE TSQL");
                foreach (var con in c.Constraints)
                {
                    switch (con)
                    {
                        case NullableConstraintDefinition n: if (!n.Nullable) sb.Append(" NOT NULL"); break;
                        case UniqueConstraintDefinition u: sb.Append(u.IsPrimaryKey ? " PRIMARY KEY" : " UNIQUE"); break;
                        case CheckConstraintDefinition ck: sb.Append(" CHECK (" + Bool(ck.CheckCondition) + ")"); break;
                    }
                }
                if (c.DefaultConstraint != null) sb.Append(" DEFAULT (" + DefaultValue(c.DefaultConstraint.Expression, type) + ")");
                if (type.IsString && type.Length > 0 && type.Kind != TKind.Text && type.Kind != TKind.NText)
                    sb.Append(" CONSTRAINT " + Q("__length") + " CHECK (length(" + Q(name) + ") <= " + type.Length + ")");
                if (type.IsBinary && type.Length > 0)
                    sb.Append(" CONSTRAINT " + Q("__length") + " CHECK (length(" + Q(name) + ") <= " + type.Length + ")");
                parts.Add(sb.ToString());
            }
            foreach (var con in def.TableConstraints)
            {
                switch (con)
                {
                    case UniqueConstraintDefinition u:
                        if (u.IsPrimaryKey && pk == null) break;
                        parts.Add((u.IsPrimaryKey ? "PRIMARY KEY (" : "UNIQUE (") + string.Join(",", u.Columns.Select(x => Q(x.Column.MultiPartIdentifier.Identifiers.Last().Value))) + ")");
                        break;
                    case CheckConstraintDefinition ck: parts.Add("CHECK (" + Bool(ck.CheckCondition) + ")"); break;
                    case DefaultConstraintDefinition dc:
                        // A table-level DEFAULT constraint in CREATE TABLE is refused here with
                        // error 40000. SQL Server accepts a named DEFAULT ... FOR column there.
                        throw NotSupported(dc, "a table-level DEFAULT constraint in CREATE TABLE");
                }
            }
            return "CREATE " + (temp ? "TEMP " : "") + "TABLE " + Q(table) + " (" + string.Join(", ", parts) + ")";
        }

        /// <summary>A DEFAULT as SQLite takes it: a constant, or T-SQL's functions (getdate(), newid()).</summary>
        public string DefaultValue(ScalarExpression e, TType type)
        {
            var saved = Args.Count;
            string sql = Stored(e, type);
            if (Args.Count != saved) throw NotSupported(e, "a DEFAULT that reads variables");
            return sql;
        }

        public string ColumnDefinition(ColumnDefinition c)
        {
            var type = DataType(c.DataType) ?? TType.NVarChar;
            var sb = new StringBuilder(Q(c.ColumnIdentifier.Value)).Append(' ').Append(type.Declared);
            if (type.IsString) sb.Append(" COLLATE TSQL");
            if (c.Constraints.OfType<NullableConstraintDefinition>().Any(n => !n.Nullable)) sb.Append(" NOT NULL");
            if (c.DefaultConstraint != null)
            {
                // SQLite adds a column only with a constant default, written without parentheses.
                string value = DefaultValue(c.DefaultConstraint.Expression, type);
                var e = c.DefaultConstraint.Expression;
                while (e is ParenthesisExpression p) e = p.Expression;
                sb.Append(e is Literal || e is UnaryExpression u && u.Expression is Literal ? " DEFAULT " + value : " DEFAULT (" + value + ")");
            }
            if (type.IsString && type.Length > 0 && type.Kind != TKind.Text && type.Kind != TKind.NText)
                sb.Append(" CONSTRAINT " + Q("__length") + " CHECK (length(" + Q(c.ColumnIdentifier.Value) + ") <= " + type.Length + ")");
            return sb.ToString();
        }
    }
}
