/*
 * Tests PageCtrl's static helpers on Web Forms controls built in memory, with no request or
 * running site. Each test builds its own controls, so no test depends on another's state.
 */
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Admissions5.SystemFramework;
using Xunit;

namespace Admissions5.Tests
{
	public class PageCtrlTests
	{
		private static DropDownList List()
		{
			DropDownList drp = new DropDownList();
			drp.Items.Add(new ListItem("Arts", "01"));
			drp.Items.Add(new ListItem("Science", "02"));
			drp.Items.Add(new ListItem("Law", "03"));
			return drp;
		}

		[Fact]
		public void SetDrpValue_selects_by_value_and_keeps_the_selection_when_nothing_matches()
		{
			DropDownList drp = List();
			PageCtrl.SetDrpValue(drp, "03");
			Assert.Equal("03", drp.SelectedValue);
			// Arts is an item's text, not a value, and null matches no item, so both calls leave
			// 03 selected.
			PageCtrl.SetDrpValue(drp, "Arts");
			PageCtrl.SetDrpValue(drp, null);
			Assert.Equal("03", drp.SelectedValue);
		}

		[Fact]
		public void ShowMessage_registers_one_alert_with_the_text_escaped()
		{
			Page page = new Page();
			PageCtrl.ShowMessage(page, "can't save\r\n</script>");
			// The expected escaping turns ' into \', CR LF into \r\n, and < and > into \x3C and
			// \x3E, so the message can't end the literal or close the script block.
			string script = "alert('" + "can\\'t save\\r\\n\\x3C/script\\x3E" + "');";
			// The key is ShowMessage followed by the escaped script's hash, so this assert also
			// pins the exact script text that was registered.
			Assert.True(page.ClientScript.IsStartupScriptRegistered(typeof(PageCtrl), "ShowMessage" + script.GetHashCode()));
		}

		[Fact]
		public void A_line_break_the_page_writes_as_an_escape_stays_one_and_other_backslashes_are_text()
		{
			// Text that already holds the two-character escapes \n and \r comes back as it was,
			// while each lone backslash of the path is doubled.
			Assert.Equal("请输入您的姓名!\\n\\r请输入您的学号!\\n\\r", PageCtrl.JsText("请输入您的姓名!\\n\\r请输入您的学号!\\n\\r"));
			Assert.Equal("..\\\\dbf\\\\x.dbf", PageCtrl.JsText("..\\dbf\\x.dbf"));
		}

		[Fact]
		public void Csv_export_takes_the_bound_columns_of_the_range_from_the_grid_source()
		{
			DataTable t = new DataTable();
			t.Columns.Add("ksbh");
			t.Columns.Add("xm");
			t.Columns.Add("zf", typeof(decimal));
			t.Rows.Add("001", "Li, \"Jr\"", 350.5m);
			t.Rows.Add("002", "Wang", null);
			// Sorting descending puts 002 first, so the CSV follows the view and not the table's
			// row order.
			t.DefaultView.Sort = "ksbh desc";

			DataGrid grid = new DataGrid();
			grid.Columns.Add(new TemplateColumn { HeaderText = "check" });
			grid.Columns.Add(new BoundColumn { HeaderText = "No", DataField = "ksbh" });
			grid.Columns.Add(new BoundColumn { HeaderText = "Name", DataField = "xm" });
			grid.Columns.Add(new BoundColumn { HeaderText = "Total", DataField = "zf", DataFormatString = "{0:F1}" });
			grid.DataSource = t.DefaultView;

			// The range starts on the template column, yet the header starts at No, so only bound
			// columns are written. The name holding a comma and quotes is wrapped in quotes with
			// its inner quotes doubled, the null total becomes an empty field, and F1 gives 350.5.
			Assert.Equal("No,Name,Total\r\n002,Wang,\r\n001,\"Li, \"\"Jr\"\"\",350.5\r\n",
				PageCtrl.BuildCsv(grid, 0, grid.Columns.Count - 1));
			Assert.Equal("No,Name\r\n002,Wang\r\n001,\"Li, \"\"Jr\"\"\"\r\n", PageCtrl.BuildCsv(grid, 1, 2));

			// A grid with no declared columns has Columns.Count 0, so the range is 0 to -1, yet
			// every table column is still written under its field name.
			DataGrid auto = new DataGrid { DataSource = t.DefaultView };
			Assert.Equal("ksbh,xm,zf\r\n002,Wang,\r\n001,\"Li, \"\"Jr\"\"\",350.5\r\n",
				PageCtrl.BuildCsv(auto, 0, auto.Columns.Count - 1));
		}
	}
}
