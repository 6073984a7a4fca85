/*
 * Checks the database scripts against the page code without running either. Every .sql file is
 * split into batches at GO lines and parsed with TSql100Parser, and each CREATE PROCEDURE's name
 * and parameter names are collected. Each page source file is then scanned for stored procedure
 * calls. Every called name must be among the parsed procedures, and every @parameter built before
 * a call must be one of that procedure's parameters. All faults are gathered and reported together
 * by one assertion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Xunit;

namespace Admissions5.Tests
{
	/// <summary>The scripts of the database HIS (Web/Admissions5/Sql, loaded by host/start.sh) are T-SQL that
	/// SQL Server 2008 takes, and create each procedure the pages call, with the parameters they pass.</summary>
	public class SchemaTests
	{
		/// <summary>
		/// Walks up from the test's output folder until a folder holds Enterprise.sln. TrimEnd
		/// makes GetDirectoryName drop the last folder rather than only a trailing separator. If no
		/// ancestor has the file, GetDirectoryName ends up returning null and Path.Combine throws.
		/// </summary>
		static string Root()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "Enterprise.sln")))
				dir = Path.GetDirectoryName(dir.TrimEnd('/', '\\'));
			return dir;
		}

		[Fact]
		public void Scripts_parse_and_create_each_procedure_the_pages_call_with_their_parameters()
		{
			string root = Root();
			List<string> faults = new List<string>();
			// Names compare case-insensitively, so a page passing @KSBH matches a declared @ksbh.
			Dictionary<string, HashSet<string>> procedures = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
			// Files are read in name order, so a procedure created in two files keeps the
			// parameters from the later one.
			foreach (string file in Directory.GetFiles(Path.Combine(root, "Web/Admissions5/Sql"), "*.sql").OrderBy(f => f))
				foreach (string batch in Regex.Split(File.ReadAllText(file), @"^\s*GO\s*$", RegexOptions.Multiline))
				{
					IList<ParseError> errors;
					TSqlFragment script = new TSql100Parser(false).Parse(new StringReader(batch), out errors);
					// Each error carries its file and the trimmed source line it points at. Line
					// counts from 1, hence the -1, clamped at 0.
					faults.AddRange(errors.Select(e => Path.GetFileName(file) + ": " + e.Message + " near " + batch.Split('\n')[Math.Max(0, e.Line - 1)].Trim()));
					foreach (CreateProcedureStatement p in ((TSqlScript)script).Batches.SelectMany(b => b.Statements).OfType<CreateProcedureStatement>())
						procedures[p.ProcedureReference.Name.BaseIdentifier.Value] =
							new HashSet<string>(p.Parameters.Select(x => x.VariableName.Value.TrimStart('@')), StringComparer.OrdinalIgnoreCase);
				}
			string src = Path.Combine(root, "Web/src");
			string[] folders = { "Web/Admissions", "Web/Admissions2", "Web/Admissions3", "Web/Admissions4", "Web/Bswb", "Web/Enrollment",
				"Web/Retest", "Web/Scores", "Web/SystemManage", "Web/Tmsgl", "Web/tzgg", "Admissions5", "bszs" };
			foreach (string file in folders.SelectMany(d => Directory.GetFiles(Path.Combine(src, d), "*.cs", SearchOption.AllDirectories)))
			{
				string text = File.ReadAllText(file);
				// Two call shapes are recognised: ExecuteStored("name" and a string starting with
				// exec name and a space. The name is taken from whichever group matched.
				foreach (Match call in Regex.Matches(text, "ExecuteStored\\s*\\(\\s*\"(\\w+)\"|\"exec (\\w+) "))
				{
					string name = call.Groups[1].Success ? call.Groups[1].Value : call.Groups[2].Value;
					HashSet<string> parameters;
					if (!procedures.TryGetValue(name, out parameters))
					{
						faults.Add(Path.GetFileName(file) + ": " + name + " is not created");
						continue;
					}
					// the parameters built since the previous call in the same file
					int from = text.LastIndexOf("ExecuteStored(", Math.Max(0, call.Index - 1), StringComparison.Ordinal);
					from = Math.Max(from, text.LastIndexOf("private void ", call.Index, StringComparison.Ordinal));
					foreach (Match p in Regex.Matches(text.Substring(Math.Max(0, from), call.Index - Math.Max(0, from)), "SqlParameter\\(\\s*\"@(\\w+)\""))
						if (!parameters.Contains(p.Groups[1].Value))
							faults.Add(Path.GetFileName(file) + ": " + name + " has no parameter @" + p.Groups[1].Value);
				}
			}
			// Distinct drops repeated faults, such as one unknown procedure called several times
			// in one file.
			Assert.True(faults.Count == 0, string.Join("\n", faults.Distinct()));
		}
	}
}
