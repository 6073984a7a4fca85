/*
 * Unit tests for the Tools string helpers: alert-text and SQL-literal escaping, and the
 * null-default helpers, each of which swaps in the fallback only for its own kind of missing
 * value.
 */
using System;
using Admissions5.SystemFramework;
using Xunit;

namespace Admissions5.Tests
{
	public class ToolsTests
	{
		[Fact]
		public void StringToAlert_drops_line_breaks_and_single_quotes_and_blanks_double_quotes()
		{
			// The apostrophe and both kinds of line break are removed, and each double quote
			// becomes a space, so the quotes around hi leave two spaces on each side of it.
			Assert.Equal("Odonnell says  hi  ab", Tools.StringToAlert("O'donnell says \"hi\r\n\" a\nb"));
			Assert.Equal("", Tools.StringToAlert(null));
		}

		[Fact]
		public void SafeSql_doubles_single_quotes()
		{
			Assert.Equal("a''b''''", Tools.SafeSql("a'b''"));
			Assert.Equal("", Tools.SafeSql(null));
		}

		[Fact]
		public void Null_checks_give_the_default_only_for_missing_values()
		{
			Assert.Equal("1", Tools.IsNull(null, "1"));
			// An empty string is not null, so IsNull keeps it; IsStringEmpty below treats both
			// null and empty as missing.
			Assert.Equal("", Tools.IsNull("", "1"));
			Assert.Equal("", Tools.IsDBNull(DBNull.Value, ""));
			Assert.Equal("", Tools.IsDBNull(null, ""));
			Assert.Equal(5, Tools.IsDBNull(5, ""));
			Assert.Equal("0", Tools.IsStringEmpty("", "0"));
			Assert.Equal("0", Tools.IsStringEmpty(null, "0"));
			Assert.Equal("g1", Tools.IsStringEmpty("g1", "0"));
		}
	}
}
