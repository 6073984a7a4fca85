/*
 * Calls the pages' own static helpers through reflection and checks how they escape text for
 * script strings and for SQL.
 */
using System;
using System.Data;
using System.Reflection;
using Xunit;

namespace Admissions5.Tests
{
	/// <summary>The pages' own escaping helpers, called as the pages call them.</summary>
	public class PageHelperTests
	{
		/// <summary>
		/// Finds a static method by name, public or not, and invokes it without an instance.
		/// </summary>
		private static object Call(Type page, string method, params object[] args)
		{
			return page.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public).Invoke(null, args);
		}

		[Fact]
		public void Report_script_strings_cannot_end_the_literal_or_the_script_block()
		{
			Assert.Equal("O\\'Neil \\x3c/script\\x3e \\x26 \\\"x\\\"\\r\\n",
				Call(typeof(Web.Admissions3.CellReportPage), "JsString", "O'Neil </script> & \"x\"\r\n"));
			// Wrapping null in an object array passes it as the one argument, not as the whole
			// argument list.
			Assert.Equal("", Call(typeof(Web.Admissions3.CellReportPage), "JsString", new object[] { null }));
			// StringToAlert drops the quote and the line break instead of escaping them.
			Assert.Equal("ab", new Web.Admissions3.CellReportPage().StringToAlert("a'\r\nb"));
		}

		[Fact]
		public void Registration_import_doubles_quotes_in_text_columns_only()
		{
			DataTable t = new DataTable();
			t.Columns.Add("xm");
			t.Columns.Add("jlcs", typeof(int));
			t.Columns.Add("dwmc").MaxLength = 4;
			t.Rows.Add("O'Neil", 1, "a'b'");
			t.Rows.Add(DBNull.Value, 2, "ok");
			Call(typeof(Web.Enrollment.RegistrationImportPage), "EscapeQuotes", t);
			Assert.Equal("O''Neil", t.Rows[0]["xm"]);
			// The doubled value has six characters although dwmc's MaxLength is 4. The DBNull and
			// int cells must be left as they were.
			Assert.Equal("a''b''", t.Rows[0]["dwmc"]);
			Assert.Equal(DBNull.Value, t.Rows[1]["xm"]);
			Assert.Equal(2, t.Rows[1]["jlcs"]);
		}

		[Fact]
		public void Notice_pages_quote_sql_text_and_keep_null()
		{
			Assert.Equal("it''s", Call(typeof(Web.tzgg.tzgg_add), "SqlText", "it's"));
			Assert.Null(Call(typeof(Web.tzgg.tzgg_add), "SqlText", new object[] { null }));
		}
	}
}
