/*
 * Checks private static helpers of two page classes without running a page. Call finds a
 * non-public static method by name and invokes it with no instance. The first test builds the
 * floor and garden price factor grids from detail arrays and reads their cells back. The second
 * reads stored customer query values back by view and field name, and converts a stored rate into
 * percent text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using CALDETEC.Common.Data;
using CALDETEC.Web.MarketingManage;
using CALDETEC.Web.PublicPage;
using Xunit;

namespace CALDETEC.Tests
{
	// The page methods written beside the first commit's partial pages: the rules they bind by.
	public class PageHalvesTests
	{
		/// <summary>
		/// Invoke gets a null target, so this works only for static methods; a renamed or instance
		/// method makes GetMethod return null, and the call then throws before any assertion runs.
		/// </summary>
		static object Call(Type type, string name, params object[] args)
		{
			return type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
		}

		[Fact]
		public void PriceFactorGridsPutFloorIPlusOneInRowIAndAGroupInEachColumn()
		{
			// Floors 3 and 1 only, out of order, so the grid has to fill in floor 2 and sort the
			// rows.
			var floors = new[]
			{
				new FloorFactorDetail { sFloorGroupName = "A", sFloorNo = "3", dlDiffPriceValue = 5 },
				new FloorFactorDetail { sFloorGroupName = "B", sFloorNo = "1", dlDiffPriceValue = -1E-09M },
				new FloorFactorDetail { sFloorGroupName = "A", sFloorNo = "1", dlDiffPriceValue = 2 },
			};
			// Group A appears twice but is listed once, ahead of B.
			var groups = (List<string>)Call(typeof(PriceManangeMain), "rGetFloorGroupNames", new object[] { floors });
			Assert.Equal(new[] { "A", "B" }, groups);
			// Each group becomes a column F1, F2 in the order of the list above, and each row is
			// one floor.
			var dt = (DataTable)Call(typeof(PriceManangeMain), "dtFloorFactorTable", floors, groups);
			Assert.Equal(3, dt.Rows.Count);                 // floors 1..3, floor 2 without values
			// Row 0 is floor 1, and its group A value 2 comes back as the text "2".
			Assert.Equal("2", dt.Rows[0]["F1"]);
			Assert.Equal("-", dt.Rows[0]["F2"]);            // the update keeps "-" as -1E-09
			// Floor 2 has no detail, so its cells are left as DBNull rather than an empty string.
			Assert.Equal(DBNull.Value, dt.Rows[1]["F1"]);
			Assert.Equal("5", dt.Rows[2]["F1"]);

			// The garden details are given type 2 first, so the rows below show that the grid
			// orders them itself.
			var garden = new[]
			{
				new GradenFactorDetail { nFactorTypeID = 2, nElementValueOrder = 2, sElementValueName = "lake", dlDiffPriceValue = 4 },
				new GradenFactorDetail { nFactorTypeID = 1, nElementValueOrder = 1, sElementValueName = "park", dlDiffPriceValue = 1 },
			};
			var gt = (DataTable)Call(typeof(PriceManangeMain), "dtGradenFactorTable", new object[] { garden });
			// One row for each element.
			Assert.Equal(2, gt.Rows.Count);
			Assert.Equal("1", gt.Rows[0]["dlDiffPriceValue1"]);   // grid column 1: type 1
			Assert.Equal("4", gt.Rows[1]["dlDiffPriceValue2"]);   // grid column 3: type 2
		}

		[Fact]
		public void CustomerQueryReadsTheUpperBoundStoredUnderItsOwnSpelling()
		{
			// Two items share a view and differ only in the case of the field name; the third sits
			// in another view.
			var items = new[]
			{
				new QueryTemplateItemDetail { sViewName = "vw_Customers_GetInfo", sFieldName = "Birthday", sFieldValue = "1970-1-1", sOperator = ">=" },
				new QueryTemplateItemDetail { sViewName = "vw_Customers_GetInfo", sFieldName = "birthday", sFieldValue = "1980-1-1", sOperator = "<=" },
				new QueryTemplateItemDetail { sViewName = "vw_CustomerEvents_ForQuery", sFieldName = "TraceDay", sFieldValue = "2005-5-1", sOperator = ">=" },
			};
			// The view name is passed in lower case and still matches, while the field spelling
			// "birthday" picks the second item's value, not the ">=" item stored as "Birthday".
			Assert.Equal("1980-1-1", Call(typeof(CustomerQuery), "sGetEndValue", items, "vw_customers_getinfo", "birthday"));
			Assert.Equal("2005-5-1", Call(typeof(CustomerQuery), "sGetEndValue", items, "vw_CustomerEvents_ForQuery", "TraceDay"));
			// A field with no stored item gives an empty string, not null.
			Assert.Equal("", Call(typeof(CustomerQuery), "sGetEndValue", items, "vw_customers_getinfo", "registeredTime"));
			Assert.Equal("50", Call(typeof(CustomerQuery), "sPercentText", "0.5"));   // SetData keeps the rate / 100
		}
	}
}
