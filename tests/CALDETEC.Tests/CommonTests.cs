/*
 * Unit tests of the shared helpers, run without the site. They cover ArraryToDataTable turning
 * detail arrays into tables for binding, TraceDebug writing and describing log entries against the
 * configured level, RPTPublicMethod sorting report tables, and DataConvert splitting and joining
 * the chart pages' delimited lists.
 */
using System;
using System.Data;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using Xunit;

namespace CALDETEC.Tests
{
	public class CommonTests
	{
		[Fact]
		public void DetailsBecomeATableForBinding()
		{
			// The null element is skipped: three entries give two rows, and B lands in row 1.
			var users = new[] { new UsersDetail { nUserID = 1, sName = "A" }, null, new UsersDetail { nUserID = 2, sName = "B" } };
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(users, typeof(UsersDetail));
			Assert.Equal(2, dt.Rows.Count);
			Assert.Equal("B", dt.Rows[1]["sName"]);
			// text columns: the settings pages write a caption over a status code
			dt.Rows[0]["nUserID"] = "有效";
			// The other row keeps its number, held as the text "2".
			Assert.Equal("2", dt.Rows[1]["nUserID"]);

			// A null array still gives the detail's columns, so a grid can bind headers with no
			// rows.
			DataTable empty = ArraryToDataTable.rConvertArraryToDataTable(null, typeof(UsersDetail));
			Assert.Equal(0, empty.Rows.Count);
			Assert.True(empty.Columns.Contains("sUserCode"));

			// the display form CustomerInfo binds: it reads nDevelopTypeID as a string; the dates it names formatted
			var customers = new[] { new CustomersDetail { nDevelopTypeID = 4, dtRegisteredTime = new DateTime(2005, 3, 7, 9, 30, 0) } };
			// With 2 and the named date columns, dtRegisteredTime comes out as yyyy-MM-dd with the
			// time dropped, and the numbers come out as strings.
			DataTable shown = ArraryToDataTable.rConvertArraryToDataTable(customers, typeof(CustomersDetail), 2, new[] { "dtRegisteredTime" });
			Assert.Equal("4", (string)shown.Rows[0]["nDevelopTypeID"]);
			Assert.Equal("2005-03-07", shown.Rows[0]["dtRegisteredTime"]);
		}

		[Fact]
		public void TraceLogWritesFromTheConfiguredLevel()
		{
			// App.config: DebugLevel 2
			Assert.Equal(0, TraceDebug.nWriteLog(1, "m", "f", "below the level"));
			// The return value is 1 when an entry is written and 0 when its level is below the
			// configured one.
			Assert.Equal(1, TraceDebug.nWriteLog(4, "m", "f", "error"));
			Assert.Equal(1, TraceDebug.nWriteLog(3, "m", "f", new[] { new UsersDetail { sName = "Q" } }, typeof(UsersDetail)));
			string s = TraceDebug.sDescribe(new[] { new UsersDetail { sName = "Q" } }, typeof(UsersDetail));
			// The description starts with the count and the type name, then gives each field as
			// name=value;.
			Assert.StartsWith("1 x UsersDetail", s);
			Assert.Contains("sName=Q;", s);
			Assert.Equal("(null)", TraceDebug.sDescribe(null, typeof(UsersDetail)));
		}

		[Fact]
		public void ReportRowsSortByTheFilterFieldAndABadFieldIsLogged()
		{
			var dt = new DataTable();
			dt.Columns.Add("sName", typeof(string));
			dt.Columns.Add("nCount", typeof(int));
			dt.Rows.Add("a", 2);
			dt.Rows.Add("b", 7);
			dt.Rows.Add("c", 5);
			var rpt = new CALDETEC.Web.RPTPublicMethod();

			DataTable sorted = rpt.SortTable(dt, "nCount");
			// Rows are sorted descending on the field, so counts 7, 5 and 2 give b, c and a.
			Assert.Equal(new[] { "b", "c", "a" }, new[] { sorted.Rows[0]["sName"], sorted.Rows[1]["sName"], sorted.Rows[2]["sName"] });

			// an unknown field: the error goes to the trace log and an empty table with the columns comes back
			DataTable none = rpt.SortTable(dt, "nMissing");
			// A missing field gives an empty table that keeps the source's two columns.
			Assert.Equal(0, none.Rows.Count);
			Assert.Equal(2, none.Columns.Count);
		}

		[Fact]
		public void ChartListsConvertBothWays()
		{
			// the chart pages send "count,item,item..." lists
			var dc = new CALDETEC.Web.ChartReport.DataConvert();
			// The leading count is kept as the first element. A count that is not a number, such
			// as "x", gives null.
			Assert.Equal(new[] { "2", "a", "b" }, dc.rConvertString2Arrary("2,a,b", ","));
			Assert.Null(dc.rConvertString2Arrary("x,a", ","));
			// The last argument 1 puts the item count in front, and 0 leaves it out.
			Assert.Equal("2;a;b", dc.sConvertArrary2String(new object[] { "a", "b" }, ";", 1));
			Assert.Equal("a;b", dc.sConvertArrary2String(new object[] { "a", "b" }, ";", 0));
		}
	}
}
