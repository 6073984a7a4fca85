/*
 * Checks the T-SQL scripts without a database. Schema parses every script and records tables, view
 * outputs, computed columns and procedures with their parameters, along with parse and
 * duplicate-creation errors. The C# layers are read as source text: Calls splits each file into
 * method bodies by regex and pairs each quoted sp_ name with the parameters the body passes. The
 * Build* calls are matched by regex and their detail types are resolved by reflection. Check then
 * walks each procedure body with the Names visitor, and Ambiguous and Ungrouped inspect every
 * query. Root and Sql are static, so the scripts are parsed once for all tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CALDETEC.DataAccess;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Xunit;

namespace CALDETEC.Tests
{
	/// <summary>The T-SQL schema (Web/CALDETEC/Sql/*.sql) against the layers that call it: no SQL Server runs
	/// here, so the scripts are parsed and each stored procedure the DataAccess/BusinessRules methods call is
	/// checked against its definition and the tables it reads.</summary>
	public class SchemaTests
	{
		internal static readonly string Root = FindRoot(); // the checkout: the other tests read its files too
		/// <summary>
		/// caldetec.sql is parsed before the other scripts, so later ALTER TABLE statements and
		/// views find the tables it creates.
		/// </summary>
		static readonly Schema Sql = new Schema(Directory.GetFiles(Path.Combine(Root, "Web/CALDETEC/Sql"), "*.sql"));

		/// <summary>
		/// Walks up from the test binaries' folder until it reaches a folder that holds
		/// Enterprise.sln.
		/// </summary>
		static string FindRoot()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			// The trailing separator is trimmed first; otherwise GetDirectoryName would return the
			// same folder instead of its parent.
			while (!File.Exists(Path.Combine(dir, "Enterprise.sln")))
				dir = Path.GetDirectoryName(dir.TrimEnd('/', '\\'));
			return dir;
		}

		[Fact]
		public void SchemaParsesAndCreatesEachObjectOnce()
		{
			// Errors holds parse errors and also objects created twice, columns added twice and
			// ALTERs of unknown tables, so one empty check covers all of them.
			Assert.Empty(Sql.Errors);
			// A spot check that the table model is filled at all; the table and column names match
			// regardless of case.
			Assert.True(Sql.Tables.ContainsKey("Users") && Sql.Tables["Users"].Contains("sUserCode"));
		}

		[Fact]
		public void SchemaProceduresCalledByTheLayersAreCreatedWithTheParametersTheyPass()
		{
			List<string> faults = new List<string>();
			// Each Call is one procedure name quoted in one method body of the DataAccess or
			// BusinessRules sources.
			foreach (Call call in Calls())
			{
				Procedure proc;
				if (!Sql.Procedures.TryGetValue(call.Procedure, out proc))
				{
					faults.Add(call.Where + ": " + call.Procedure + " is not created");
					continue;
				}
				// A null set means the method names several procedures, so the passed names can't
				// be assigned to one of them; only the procedure's existence is checked.
				if (call.Parameters == null)
					continue;
				// Names passed that the procedure doesn't declare. Both sides are compared without
				// the @ and regardless of case.
				foreach (string p in call.Parameters.Where(p => !proc.Parameters.ContainsKey(p)))
					faults.Add(call.Where + ": " + call.Procedure + " has no parameter @" + p);
				// A false value marks a parameter without a default, which must be passed. For
				// example, a procedure with @a and @b = 0 called with only a reports nothing;
				// called with only b it reports @a.
				foreach (var p in proc.Parameters.Where(p => !p.Value && !call.Parameters.Contains(p.Key)))
					faults.Add(call.Where + ": " + call.Procedure + " is not given @" + p.Key);
			}
			// All faults are gathered before asserting, so a single failure message lists every
			// mismatch.
			Assert.True(faults.Count == 0, string.Join("\n", faults));
		}

		[Fact]
		public void SchemaProceduresUseTheTablesAndColumnsTheSchemaCreates()
		{
			List<string> faults = new List<string>();
			// Every procedure the scripts create is checked, whether or not the layers call it.
			foreach (Procedure proc in Sql.Procedures.Values)
				foreach (string fault in Sql.Check(proc))
					faults.Add(proc.Name + ": " + fault);
			Assert.True(faults.Count == 0, string.Join("\n", faults));
		}

		[Fact]
		public void SchemaTablesHoldTheColumnsTheLayersSelectInsertAndUpdate()
		{
			List<string> faults = new List<string>();
			foreach (string dir in new[] { "DataAccess", "BusinessRules" })
				foreach (string file in Directory.GetFiles(Path.Combine(Root, "Web/CALDETEC", dir), "*.cs"))
				{
					string text = File.ReadAllText(file);
					// Matches calls of the form BuildInsert("Table", variable, "Key"). Group 2 is
					// the table, group 3 the variable holding the detail object, and group 4 the
					// key column.
					foreach (Match m in Regex.Matches(text, "Build(Insert|Update)\\(\"(\\w+)\",\\s*(\\w+),\\s*\"(\\w+)\"\\)"))
					{
						string table = m.Groups[2].Value, key = m.Groups[4].Value;
						// Searches right to left in the text before the call for a word followed
						// by the variable name. The nearest preceding declaration therefore gives
						// the type name.
						Match decl = Regex.Match(text.Substring(0, m.Index), @"(\w+)\s+" + m.Groups[3].Value + @"\b", RegexOptions.RightToLeft);
						// The type is looked up by simple name among all types of the DbHelper
						// assembly, and the first match wins.
						Type type = decl.Success ? typeof(DbHelper).Assembly.GetTypes().FirstOrDefault(t => t.Name == decl.Groups[1].Value) : null;
						if (type == null || !Sql.Tables.ContainsKey(table))
						{
							faults.Add(Path.GetFileName(file) + ": " + m.Value + " writes a table or detail the schema doesn't know");
							continue;
						}
						// Activator needs a public parameterless constructor on the detail type.
						// Each key DetailValues yields must be a column of the table, and it may
						// be a computed column only when it is the key passed to the Build call.
						foreach (var kv in DbHelper.DetailValues(Activator.CreateInstance(type)))
							if (!Sql.Tables[table].Contains(kv.Key) || (!kv.Key.Equals(key, StringComparison.OrdinalIgnoreCase) && Sql.Computed.Contains(table + "." + kv.Key)))
								faults.Add(Path.GetFileName(file) + ": " + type.Name + "." + kv.Key + " is no column " + table + " can take");
					}
					// BuildSelectBy and BuildDelete take the table and then one or more quoted
					// column names. Group 3 is the whole run of the quoted column names, which is
					// split again below.
					foreach (Match m in Regex.Matches(text, "Build(SelectBy|Delete)\\(\"(\\w+)\"((,\\s*\"\\w+\")+)\\)"))
						foreach (Match c in Regex.Matches(m.Groups[3].Value, "\"(\\w+)\""))
							if (!Sql.Tables.ContainsKey(m.Groups[2].Value) || !Sql.Tables[m.Groups[2].Value].Contains(c.Groups[1].Value))
								faults.Add(Path.GetFileName(file) + ": " + m.Value + " names no column of the table");
				}
			// Distinct drops repeated messages, such as those from the same Build call text
			// appearing several times in one file.
			Assert.True(faults.Count == 0, string.Join("\n", faults.Distinct()));
		}

		// ---------- the layers' calls, read from their source ----------

		class Call
		{
			/// <summary>
			/// Where is the file name plus the method header text up to its first parenthesis; it
			/// is used only in fault messages.
			/// </summary>
			public string Where, Procedure;
			public HashSet<string> Parameters; // null: the method calls more than one procedure
		}

		/// <summary>
		/// A method starts at a line that begins with an access modifier and reaches an opening
		/// parenthesis with no ';', '=' or newline before it. This leaves out fields and properties
		/// initialised with '='. Everything up to the next such line counts as that method's body.
		/// </summary>
		static readonly Regex MethodStart = new Regex(@"^[ \t]*(public|private|internal|protected)\b[^;=\n]*\(", RegexOptions.Multiline);

		static IEnumerable<Call> Calls()
		{
			foreach (string dir in new[] { "DataAccess", "BusinessRules" })
				foreach (string file in Directory.GetFiles(Path.Combine(Root, "Web/CALDETEC", dir), "*.cs"))
				{
					string text = File.ReadAllText(file);
					// The text length is appended as a final start, so the last method's body runs
					// to the end of the file. Text before the first match is never examined.
					List<int> starts = MethodStart.Matches(text).Cast<Match>().Select(m => m.Index).ToList();
					starts.Add(text.Length);
					for (int i = 0; i + 1 < starts.Count; i++)
					{
						string body = text.Substring(starts[i], starts[i + 1] - starts[i]);
						// Only string literals starting with sp_ count as procedure names.
						// Distinct stops a procedure named twice in one method from looking like
						// two procedures.
						List<string> procs = Regex.Matches(body, "\"(sp_\\w+)\"").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToList();
						foreach (string proc in procs)
							yield return new Call
							{
								Where = Path.GetFileName(file) + " " + body.Substring(0, body.IndexOf('(')).Trim(),
								Procedure = proc,
								Parameters = procs.Count == 1 ? Passed(body) : null
							};
					}
				}
		}

		/// <summary>
		/// Gathers the names passed through Param or OutParam, with or without @, plus every key of
		/// each detail object given to AddDetail. Returns null, which the caller treats as
		/// unchecked, when a detail variable's type can't be resolved.
		/// </summary>
		static HashSet<string> Passed(string body)
		{
			HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			foreach (Match m in Regex.Matches(body, "\\b(Out)?Param\\(\"@?(\\w+)\""))
				names.Add(m.Groups[2].Value);
			foreach (Match m in Regex.Matches(body, @"AddDetail\(\w+,\s*(\w+)\)"))
			{
				// The declaration is the first match in the whole body of a word followed by the
				// variable name.
				Match decl = Regex.Match(body, @"(\w+)\s+" + m.Groups[1].Value + @"\b");
				Type type = decl.Success ? typeof(DbHelper).Assembly.GetTypes().FirstOrDefault(t => t.Name == decl.Groups[1].Value) : null;
				if (type == null)
					return null;
				foreach (var kv in DbHelper.DetailValues(Activator.CreateInstance(type)))
					names.Add(kv.Key);
			}
			return names;
		}

		// ---------- the scripts ----------

		class Procedure
		{
			public string Name, File;
			public Dictionary<string, bool> Parameters = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase); // name -> has a default
			/// <summary>
			/// The whole CREATE PROCEDURE statement, parameters included, which Check walks with
			/// the visitors.
			/// </summary>
			public TSqlFragment Body;
		}

		class Schema
		{
			public readonly List<string> Errors = new List<string>();
			/// <summary>
			/// Maps a table or view to its column names. Views are stored here too, with their
			/// output names as columns.
			/// </summary>
			public readonly Dictionary<string, HashSet<string>> Tables = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
			public readonly Dictionary<string, Procedure> Procedures = new Dictionary<string, Procedure>(StringComparer.OrdinalIgnoreCase);
			public readonly HashSet<string> Computed = new HashSet<string>(StringComparer.OrdinalIgnoreCase); // Table.column

			public Schema(string[] files)
			{
				// The OrderBy key is false only for caldetec.sql, and false sorts first. The other
				// files follow in path order.
				foreach (string file in files.OrderBy(f => Path.GetFileName(f) != "caldetec.sql").ThenBy(f => f))
				{
					IList<ParseError> errors;
					TSqlFragment script;
					using (TextReader reader = File.OpenText(file))
						script = new TSql100Parser(true).Parse(reader, out errors);
					foreach (ParseError e in errors)
						Errors.Add(Path.GetFileName(file) + ":" + e.Line + ": " + e.Message);
					// A file with any parse error adds no objects to the model.
					if (errors.Count > 0)
						continue;
					foreach (TSqlBatch batch in ((TSqlScript)script).Batches)
						foreach (TSqlStatement st in batch.Statements)
							Add(Path.GetFileName(file), st);
				}
			}

			void Add(string file, TSqlStatement st)
			{
				if (st is CreateTableStatement)
				{
					CreateTableStatement ct = (CreateTableStatement)st;
					string name = ct.SchemaObjectName.BaseIdentifier.Value;
					// A second CREATE of the same table is recorded as an error, and the later
					// definition replaces the earlier one.
					if (Tables.ContainsKey(name))
						Errors.Add(file + ": table " + name + " is created twice");
					Tables[name] = new HashSet<string>(ct.Definition.ColumnDefinitions.Select(c => c.ColumnIdentifier.Value), StringComparer.OrdinalIgnoreCase);
					// Computed columns are noted so that inserts and updates writing them can be
					// reported.
					foreach (ColumnDefinition c in ct.Definition.ColumnDefinitions.Where(c => c.ComputedColumnExpression != null))
						Computed.Add(name + "." + c.ColumnIdentifier.Value);
				}
				else if (st is AlterTableAddTableElementStatement)
				{
					AlterTableAddTableElementStatement at = (AlterTableAddTableElementStatement)st;
					HashSet<string> columns;
					if (!Tables.TryGetValue(at.SchemaObjectName.BaseIdentifier.Value, out columns))
						Errors.Add(file + ": ALTER TABLE of a table not created before: " + at.SchemaObjectName.BaseIdentifier.Value);
					else
						foreach (ColumnDefinition c in at.Definition.ColumnDefinitions)
							if (!columns.Add(c.ColumnIdentifier.Value))
								Errors.Add(file + ": column " + at.SchemaObjectName.BaseIdentifier.Value + "." + c.ColumnIdentifier.Value + " is added twice");
				}
				else if (st is CreateViewStatement)
				{
					CreateViewStatement cv = (CreateViewStatement)st;
					// A view's columns are the names its selects output: aliases, or the last part
					// of a bare column reference.
					Names names = new Names();
					cv.SelectStatement.Accept(names);
					// t.* / * give the columns of the tables they stand for
					Collector<NamedTableReference> from = new Collector<NamedTableReference>();
					cv.SelectStatement.Accept(from);
					Collector<SelectStarExpression> stars = new Collector<SelectStarExpression>();
					cv.SelectStatement.Accept(stars);
					// Each star adds every column of each FROM table it stands for. An unqualified
					// * takes all named tables; t.* takes only the table whose alias or name is t.
					// Tables the scripts don't create add nothing.
					foreach (SelectStarExpression star in stars.Found)
						foreach (NamedTableReference t in from.Found)
						{
							string table = t.SchemaObject.BaseIdentifier.Value, alias = t.Alias != null ? t.Alias.Value : table;
							if (Tables.ContainsKey(table) && (star.Qualifier == null || string.Equals(star.Qualifier.Identifiers.Last().Value, alias, StringComparison.OrdinalIgnoreCase)))
								names.Outputs.UnionWith(Tables[table]);
						}
					// Views are not checked for duplicates; a view overwrites any table or view of
					// the same name.
					Tables[cv.SchemaObjectName.BaseIdentifier.Value] = names.Outputs;
				}
				else if (st is CreateProcedureStatement)
				{
					CreateProcedureStatement cp = (CreateProcedureStatement)st;
					// Only the base identifier is kept, so a schema prefix such as dbo. is dropped
					// from the name.
					Procedure p = new Procedure { Name = cp.ProcedureReference.Name.BaseIdentifier.Value, File = file, Body = cp };
					foreach (ProcedureParameter pp in cp.Parameters)
						p.Parameters[pp.VariableName.Value.TrimStart('@')] = pp.Value != null;
					if (Procedures.ContainsKey(p.Name))
						Errors.Add(file + ": procedure " + p.Name + " is created twice");
					Procedures[p.Name] = p;
				}
			}

			/// <summary>
			/// Date-part keywords of date functions reach Names as column references, so they must
			/// never be reported as unknown columns.
			/// </summary>
			static readonly HashSet<string> DateParts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
			{ "year", "yy", "yyyy", "quarter", "qq", "q", "month", "mm", "m", "dayofyear", "dy", "y", "day", "dd", "d",
			  "week", "wk", "ww", "weekday", "dw", "hour", "hh", "minute", "mi", "n", "second", "ss", "s", "millisecond", "ms" };

			/// <summary>
			/// Reports faults lazily as the caller enumerates them. A name counts as known if it is
			/// an output alias, a locally defined column (CTE, derived table, table variable) or a
			/// column of any table the procedure reads.
			/// </summary>
			public IEnumerable<string> Check(Procedure proc)
			{
				Names names = new Names();
				proc.Body.Accept(names);
				// Output aliases count as known, so a reference to an alias, for example in ORDER
				// BY, is not reported.
				HashSet<string> known = new HashSet<string>(names.Outputs, StringComparer.OrdinalIgnoreCase);
				known.UnionWith(names.LocalColumns);
				foreach (string table in names.Tables)
				{
					HashSet<string> columns;
					// Temporary # tables never reach names.Tables, and CTE names are excused
					// through LocalTables.
					if (Tables.TryGetValue(table, out columns))
						known.UnionWith(columns);
					else if (!names.LocalTables.Contains(table))
						yield return "table " + table + " is not created";
				}
				// The qualifier is ignored: a column passes if any table or local definition in
				// the whole procedure holds that name.
				foreach (string column in names.Columns)
					if (!known.Contains(column) && !DateParts.Contains(column))
						yield return "column " + column + " is in none of its tables";
				// A parameter that DECLARE redeclares counts as declared twice, as does any
				// variable declared twice in the body.
				foreach (string variable in names.Declared.Where(v => proc.Parameters.ContainsKey(v.TrimStart('@'))).Concat(names.DeclaredTwice))
					yield return "variable " + variable + " is declared twice";
				// Against parameters the @ is stripped; against Declared the name is compared
				// exactly as written.
				foreach (string variable in names.Variables)
					if (!proc.Parameters.ContainsKey(variable.TrimStart('@')) && !names.Declared.Contains(variable))
						yield return "variable " + variable + " is not declared";
				// Only writes to tables the scripts create are checked. A write to a computed
				// column is reported the same way as a missing column.
				foreach (var w in names.Written)
					if (Tables.ContainsKey(w.Key) && (!Tables[w.Key].Contains(w.Value) || Computed.Contains(w.Key + "." + w.Value)))
						yield return "column " + w.Value + " written is not a column of " + w.Key;
				foreach (string insert in names.BadInserts)
					yield return "insert into " + insert + " gives another number of values than of columns";
				// Every query specification, nested ones included, is checked separately for
				// ambiguous and ungrouped columns.
				foreach (QuerySpecification query in names.Queries)
				{
					foreach (string column in Ambiguous(query))
						yield return "column " + column + " is in more than one table of its FROM";
					foreach (string column in Ungrouped(query))
						yield return "column " + column + " is selected neither grouped nor in an aggregate";
				}
			}

			static readonly HashSet<string> Aggregates = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "COUNT", "SUM", "AVG", "MIN", "MAX" };

			/// <summary>
			/// Gives the lower-cased dotted text of a reference, so 'u.sUserCode' becomes
			/// 'u.susercode' and grouped and selected references compare regardless of case.
			/// </summary>
			static string Text(ColumnReferenceExpression c)
			{
				return string.Join(".", c.MultiPartIdentifier.Identifiers.Select(i => i.Value)).ToLowerInvariant();
			}

			/// <summary>The columns a grouping query (GROUP BY, or an aggregate in its select list) selects outside an
			/// aggregate, a subquery and its GROUP BY.</summary>
			static IEnumerable<string> Ungrouped(QuerySpecification query)
			{
				Collector<ScalarSubquery> subqueries = new Collector<ScalarSubquery>();
				Collector<FunctionCall> calls = new Collector<FunctionCall>();
				foreach (SelectElement e in query.SelectElements)
				{
					e.Accept(subqueries);
					e.Accept(calls);
				}
				// Aggregates inside scalar subqueries belong to the subquery, so they don't make
				// this query a grouping one.
				HashSet<FunctionCall> nestedCalls = new HashSet<FunctionCall>();
				foreach (ScalarSubquery q in subqueries.Found)
				{
					Collector<FunctionCall> c = new Collector<FunctionCall>();
					q.Accept(c);
					nestedCalls.UnionWith(c.Found);
				}
				// Windowed aggregates with an OVER clause are not counted, so a query that has
				// only those is left unchecked.
				List<FunctionCall> aggregates = calls.Found.Where(f => !nestedCalls.Contains(f) && Aggregates.Contains(f.FunctionName.Value) && f.OverClause == null).ToList();
				if (query.GroupByClause == null && aggregates.Count == 0)
					yield break;
				HashSet<TSqlFragment> skipped = new HashSet<TSqlFragment>();
				Collector<ColumnReferenceExpression> grouped = new Collector<ColumnReferenceExpression>();
				if (query.GroupByClause != null)
					query.GroupByClause.Accept(grouped);
				HashSet<string> groupedText = new HashSet<string>(grouped.Found.Where(c => c.MultiPartIdentifier != null).Select(Text));
				// Column references inside an aggregate or a select-list subquery may stay
				// ungrouped.
				foreach (TSqlFragment f in aggregates.Cast<TSqlFragment>().Concat(subqueries.Found))
				{
					Collector<ColumnReferenceExpression> inside = new Collector<ColumnReferenceExpression>();
					f.Accept(inside);
					skipped.UnionWith(inside.Found);
				}
				foreach (SelectElement e in query.SelectElements)
				{
					Collector<ColumnReferenceExpression> refs = new Collector<ColumnReferenceExpression>();
					e.Accept(refs);
					// A reference passes if its text equals a GROUP BY item, or if it is
					// unqualified and some GROUP BY item ends in '.' plus its name. For example,
					// GROUP BY u.sName lets a bare sName pass, but GROUP BY sName reports u.sName.
					foreach (ColumnReferenceExpression c in refs.Found)
						if (!skipped.Contains(c) && c.ColumnType == ColumnType.Regular && c.MultiPartIdentifier != null
							&& !groupedText.Contains(Text(c)) && !groupedText.Any(g => g.EndsWith("." + c.MultiPartIdentifier.Identifiers.Last().Value.ToLowerInvariant()) && c.MultiPartIdentifier.Count == 1))
							yield return Text(c);
				}
			}

			/// <summary>The unqualified columns of a query (not of its subqueries) that two or more of its tables hold.</summary>
			IEnumerable<string> Ambiguous(QuerySpecification query)
			{
				if (query.FromClause == null)
					yield break;
				Collector<NamedTableReference> from = new Collector<NamedTableReference>();
				// Visiting each FROM element collects the named tables of its joins as well.
				foreach (TableReference t in query.FromClause.TableReferences)
					t.Accept(from);
				Collector<QueryDerivedTable> derived = new Collector<QueryDerivedTable>();
				query.FromClause.Accept(derived);
				if (derived.Found.Count > 0 || from.Found.Any(t => !Tables.ContainsKey(t.SchemaObject.BaseIdentifier.Value)))
					yield break; // a table whose columns the scripts don't give
				Collector<ColumnReferenceExpression> all = new Collector<ColumnReferenceExpression>();
				query.Accept(all);
				Collector<QuerySpecification> inner = new Collector<QuerySpecification>();
				query.Accept(inner);
				HashSet<ColumnReferenceExpression> nested = new HashSet<ColumnReferenceExpression>();
				// References in nested queries resolve against their own FROM, so they are set
				// aside here.
				foreach (QuerySpecification q in inner.Found.Where(q => q != query))
				{
					Collector<ColumnReferenceExpression> c = new Collector<ColumnReferenceExpression>();
					q.Accept(c);
					nested.UnionWith(c.Found);
				}
				// Names used as select aliases are skipped, since they may be referred to
				// unqualified elsewhere in the query.
				HashSet<string> aliases = new HashSet<string>(query.SelectElements.OfType<SelectScalarExpression>().Where(e => e.ColumnName != null).Select(e => e.ColumnName.Value), StringComparer.OrdinalIgnoreCase);
				foreach (string column in all.Found.Where(c => !nested.Contains(c) && c.ColumnType == ColumnType.Regular && c.MultiPartIdentifier != null && c.MultiPartIdentifier.Count == 1)
					.Select(c => c.MultiPartIdentifier.Identifiers[0].Value).Distinct(StringComparer.OrdinalIgnoreCase))
					if (!aliases.Contains(column) && from.Found.Select(t => t.SchemaObject.BaseIdentifier.Value).Distinct(StringComparer.OrdinalIgnoreCase).Count(t => Tables[t].Contains(column)) > 1)
						yield return column;
			}
		}

		/// <summary>
		/// Overrides the catch-all Visit(TSqlFragment), which the visitor calls for every node.
		/// Found thus gets each node of type T in the walked subtree, including the root, in
		/// visiting order.
		/// </summary>
		class Collector<T> : TSqlFragmentVisitor where T : TSqlFragment
		{
			public readonly List<T> Found = new List<T>();
			public override void Visit(TSqlFragment node)
			{
				if (node is T)
					Found.Add((T)node);
			}
		}

		/// <summary>Collects the tables, columns and output names a piece of T-SQL uses or makes.</summary>
		class Names : TSqlFragmentVisitor
		{
			/// <summary>
			/// Tables used by name, except # temporary tables.
			/// </summary>
			public readonly HashSet<string> Tables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			/// <summary>
			/// CTE names, which are not expected among the created tables.
			/// </summary>
			public readonly HashSet<string> LocalTables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			public readonly HashSet<string> LocalColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			public readonly HashSet<string> Columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			public readonly HashSet<string> Outputs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

			public override void Visit(NamedTableReference node)
			{
				string name = node.SchemaObject.BaseIdentifier.Value;
				if (!name.StartsWith("#"))
					Tables.Add(name);
			}

			public override void Visit(CommonTableExpression node)
			{
				LocalTables.Add(node.ExpressionName.Value);
				foreach (Identifier c in node.Columns)
					LocalColumns.Add(c.Value);
			}

			/// <summary>
			/// Column definitions of table variables and of CREATE TABLE statements inside a body
			/// make those names known.
			/// </summary>
			public override void Visit(ColumnDefinition node) { LocalColumns.Add(node.ColumnIdentifier.Value); }

			public override void Visit(QueryDerivedTable node)
			{
				foreach (Identifier c in node.Columns)
					LocalColumns.Add(c.Value);
			}

			public override void Visit(SelectScalarExpression node)
			{
				if (node.ColumnName != null)
					Outputs.Add(node.ColumnName.Value);
				else if (node.Expression is ColumnReferenceExpression && ((ColumnReferenceExpression)node.Expression).MultiPartIdentifier != null)
					Outputs.Add(((ColumnReferenceExpression)node.Expression).MultiPartIdentifier.Identifiers.Last().Value);
			}

			public readonly HashSet<string> Variables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			public readonly HashSet<string> Declared = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			public readonly List<string> BadInserts = new List<string>();

			public readonly List<QuerySpecification> Queries = new List<QuerySpecification>();

			/// <summary>
			/// Collects every query specification of the walked tree, nested ones too.
			/// </summary>
			public override void Visit(QuerySpecification node) { Queries.Add(node); }
			/// <summary>
			/// Names keep their leading @.
			/// </summary>
			public override void Visit(VariableReference node) { Variables.Add(node.Name); }
			public readonly List<string> DeclaredTwice = new List<string>();

			public override void Visit(DeclareVariableElement node)
			{
				// ProcedureParameter derives from DeclareVariableElement, so parameters are
				// skipped here; Check compares them against Declared separately.
				if (!(node is ProcedureParameter))
					Declare(node.VariableName.Value);
			}
			public override void Visit(DeclareTableVariableBody node) { Declare(node.VariableName.Value); }

			void Declare(string name)
			{
				// A second declaration of the same name, compared regardless of case, is listed
				// once per repeat.
				if (!Declared.Add(name))
					DeclaredTwice.Add(name);
			}

			public readonly List<KeyValuePair<string, string>> Written = new List<KeyValuePair<string, string>>(); // table, column

			public override void Visit(UpdateSpecification node)
			{
				NamedTableReference target = node.Target as NamedTableReference;
				// UPDATE with a FROM clause is skipped, since its target may then be an alias
				// rather than a table name.
				if (target != null && node.FromClause == null)
					foreach (AssignmentSetClause set in node.SetClauses.OfType<AssignmentSetClause>().Where(c => c.Column != null))
						Written.Add(new KeyValuePair<string, string>(target.SchemaObject.BaseIdentifier.Value, set.Column.MultiPartIdentifier.Identifiers.Last().Value));
			}

			public override void Visit(InsertSpecification node)
			{
				NamedTableReference target = node.Target as NamedTableReference;
				if (target != null)
					foreach (ColumnReferenceExpression c in node.Columns)
						Written.Add(new KeyValuePair<string, string>(target.SchemaObject.BaseIdentifier.Value, c.MultiPartIdentifier.Identifiers.Last().Value));
				ValuesInsertSource values = node.InsertSource as ValuesInsertSource;
				// Only VALUES rows with an explicit column list are compared. For example, INSERT
				// T (a, b) VALUES (1, 2, 3) is reported, while INSERT T VALUES (1) is not.
				if (values != null && node.Columns.Count > 0 && values.RowValues.Any(r => r.ColumnValues.Count != node.Columns.Count))
					BadInserts.Add(node.Target is NamedTableReference ? ((NamedTableReference)node.Target).SchemaObject.BaseIdentifier.Value : "a table");
			}

			public override void Visit(ColumnReferenceExpression node)
			{
				// Only the last part of the name is kept, so t.col and col both add col.
				// Non-regular column types such as wildcards are ignored.
				if (node.ColumnType == ColumnType.Regular && node.MultiPartIdentifier != null)
					Columns.Add(node.MultiPartIdentifier.Identifiers.Last().Value);
			}
		}
	}
}
