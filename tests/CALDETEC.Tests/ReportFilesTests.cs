/*
 * Checks the report pages' XML field files in the source tree, and the report layout and totals
 * that RPTPublicMethod builds from them. It also checks the customer analysis XML that ReportMng
 * writes, calling its private steps by reflection. The field file test pairs each code-behind with
 * its .aspx view, because the pages resolve these files next to the view. The other tests work on
 * copies in a temporary folder for each test, so the source tree is never written to.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using System.Xml;
using CALDETEC.BusinessRules;
using CALDETEC.Web;
using Xunit;

namespace CALDETEC.Tests
{
	/// <summary>The report pages' data files (the field files beside their views) and the report
	/// writers' layouts, read as the pages read them.</summary>
	public class ReportFilesTests : IDisposable
	{
		/// <summary>
		/// Root is shared with SchemaTests, so both test classes read the same source tree.
		/// </summary>
		static readonly string Root = SchemaTests.Root;
		static readonly string Pages = Path.Combine(Root, "Web/src");
		readonly string dir = Path.Combine(Path.GetTempPath(), "reportfiles-" + Guid.NewGuid().ToString("N"));

		public ReportFilesTests() { Directory.CreateDirectory(dir); }

		public void Dispose() { Directory.Delete(dir, true); }

		/// <summary>The view (.aspx) of a code-behind file: the one whose Inherits names its class.</summary>
		static string ViewOf(string sCodeFile)
		{
			string text = File.ReadAllText(sCodeFile);
			// Only the first namespace and the first class in the file are read.
			string ns = Regex.Match(text, @"namespace\s+([\w.]+)").Groups[1].Value;
			string cls = Regex.Match(text, @"class\s+(\w+)").Groups[1].Value;
			// Returns null when no view inherits the class, and the caller records this as a
			// fault.
			return Directory.GetFiles(Path.Combine(Pages, "CALDETEC"), "*.aspx", SearchOption.AllDirectories)
				.FirstOrDefault(v => File.ReadAllText(v).Contains("Inherits=\"" + ns + "." + cls + "\""));
		}

		[Fact]
		public void FieldFiles_EachPageFindsItsFileBesideItsViewWithTheNodesItReads()
		{
			List<string> faults = new List<string>();
			int nFiles = 0;
			foreach (string code in Directory.GetFiles(Path.Combine(Pages, "CALDETEC"), "*.cs", SearchOption.AllDirectories))
			{
				string text = File.ReadAllText(code);
				// Matches MapPath("ReportXml/Name.xml") or MapPath("CustomerXML/Name.xml") calls.
				MatchCollection loads = Regex.Matches(text, "MapPath\\(\"((ReportXml|CustomerXML)/\\w+\\.xml)\"\\)");
				if (loads.Count == 0)
					continue;
				string view = ViewOf(code);
				if (view == null)
				{
					faults.Add(code + ": no view");
					continue;
				}
				foreach (string file in loads.Cast<Match>().Select(m => m.Groups[1].Value).Distinct())
				{
					// A relative MapPath resolves against the folder of the requested page, that
					// is, the view's folder.
					string path = Path.Combine(Path.GetDirectoryName(view), file);
					if (!File.Exists(path))
					{
						faults.Add(path + " is missing");
						continue;
					}
					nFiles++;
					XmlDocument doc = new XmlDocument();
					doc.Load(path);
					// The root element name is used to find the paths the page selects in this
					// file.
					string root = doc.DocumentElement.Name;
					// the paths the page selects in this file: "<root>/ReportData/<row>"
					foreach (string select in Regex.Matches(text, "\"(" + root + "/ReportData/\\w+)/?\"").Cast<Match>().Select(m => m.Groups[1].Value).Distinct())
					{
						XmlNode fields = doc.SelectSingleNode(select);
						// Fewer than two field nodes under a selected path count as a fault.
						if (fields == null || fields.ChildNodes.Count < 2)
							faults.Add(path + ": no fields at " + select);
						else
							foreach (XmlNode field in fields.ChildNodes)
								if (field.Attributes["Name"] == null || field.Attributes["FieldType"] == null)
									faults.Add(path + ": " + field.Name + " lacks Name or FieldType");
					}
				}
			}
			// Every fault is collected first, so one failure lists them all.
			Assert.True(faults.Count == 0, string.Join("\n", faults));
			// At least 17 files must have been checked, so a scan that finds none cannot pass.
			Assert.True(nFiles >= 17);
		}

		[Fact]
		public void FieldFile_GivesTheUsersDefaultLayoutTheGridColumnsAndTheTotals()
		{
			// the web root as the data page sees it: "../../" of StatisticReport/SalesReport
			string web = Path.Combine(Pages, "CALDETEC/Web/StatisticReport");
			// The same layout is rebuilt under the temporary folder, so the user layout is written
			// to a copy.
			Directory.CreateDirectory(Path.Combine(dir, "StatisticReport/ReportDisplay"));
			Directory.CreateDirectory(Path.Combine(dir, "StatisticReport/SalesReport/ReportXml"));
			File.Copy(Path.Combine(web, "ReportDisplay/FieldCustom.xml"), Path.Combine(dir, "StatisticReport/ReportDisplay/FieldCustom.xml"));
			File.Copy(Path.Combine(web, "SalesReport/ReportXml/PaymentDetailReport.xml"), Path.Combine(dir, "StatisticReport/SalesReport/ReportXml/PaymentDetailReport.xml"));
			// The user's own file is named after user ID 7.
			File.WriteAllText(Path.Combine(dir, "7.xml"), "<PaymentDetailReport><ReportData /><FilterGroup /></PaymentDetailReport>");

			DataGrid grid = new DataGrid();
			new RPTPublicMethod().sDisplayHeadAndFieldFromXml(grid, new Table(), 7, dir + "/", "ReportPaymentDetail_Data",
				"PaymentDetailReport/ReportData/Payment/", null, "StatisticReport/SalesReport/ReportXml/PaymentDetailReport.xml",
				"PaymentDetailReport/ReportData/Payment");

			string custom = Path.Combine(dir, "StatisticReport/ReportDisplay/FieldCustom.xml");
			XmlDocument doc = new XmlDocument();
			doc.Load(custom);
			XmlNode visible = doc.SelectSingleNode("ReportDisplay/ReportName[@Name='ReportPaymentDetail_Data']/UserID[@ID='7']/Visible");
			// The row number column RPTItemIndex comes first in the user's default layout and as
			// the grid's first column.
			Assert.Equal("RPTItemIndex", visible.FirstChild.Name);
			Assert.Contains("PayAmount", visible.ChildNodes.Cast<XmlNode>().Select(n => n.Name));
			Assert.Equal("RPTItemIndex", ((BoundColumn)grid.Columns[0]).DataField);

			DataTable dt = new DataTable();
			dt.Columns.Add("CreateDate");
			dt.Columns.Add("PayAmount", typeof(decimal));
			dt.Columns.Add("LateFee", typeof(decimal));
			// Rows added without a value get an empty index, which keeps the data rows apart from
			// the total rows.
			dt.Columns.Add("RPTItemIndex").DefaultValue = "";
			dt.Rows.Add("2026-12-01", 100m, 1m);
			dt.Rows.Add("2026-12-01", 50m, 0m);
			dt.Rows.Add("2026-12-02", 30m, 2m);
			// Grouped by CreateDate: the two rows of 12-01 are followed by a subtotal "小计：2", the
			// one row of 12-02 by "小计：1", and a last row "总计：3" closes the table, six rows in all.
			DataTable totals = new RPTPublicMethod().AddTotalRow(dt, "CreateDate", "ReportPaymentDetail_Data", 7, custom, false);
			Assert.Equal(new[] { "", "", "小计：2", "", "小计：1", "总计：3" }, totals.Rows.Cast<DataRow>().Select(r => (string)r["RPTItemIndex"]));
			// 100 + 50 + 30 = 180, and the late fees 1 + 0 + 2 = 3.
			Assert.Equal(180m, totals.Rows[5]["PayAmount"]);
			Assert.Equal(3m, totals.Rows[5]["LateFee"]);
		}

		[Fact]
		public void Totals_CountAnEmptyCellAsNothing()
		{
			string custom = Path.Combine(dir, "FieldCustom.xml");
			// A layout of one visible column, PayAmount, marked for totals.
			File.WriteAllText(custom, "<ReportDisplay><ReportName Name=\"R\"><UserID ID=\"7\"><Visible><PayAmount IsTotal=\"1\" /></Visible></UserID></ReportName></ReportDisplay>");
			DataTable dt = new DataTable();
			dt.Columns.Add("CreateDate");
			dt.Columns.Add("PayAmount", typeof(decimal));
			dt.Columns.Add("RPTItemIndex").DefaultValue = "";
			dt.Rows.Add("2026-12-01", 100m);
			// A DBNull amount in the first group.
			dt.Rows.Add("2026-12-01", null);
			dt.Rows.Add("2026-12-02", 30m);
			DataTable totals = new RPTPublicMethod().AddTotalRow(dt, "CreateDate", "R", 7, custom, false);
			// The subtotal of 12-01 is 100 + nothing = 100.
			Assert.Equal(100m, totals.Rows[2]["PayAmount"]);
			// The grand total is 100 + 30 = 130.
			Assert.Equal(130m, totals.Rows[5]["PayAmount"]);
		}

		/// <summary>
		/// Reaches ReportMng's private static steps.
		/// </summary>
		static object Call(string name, params object[] args)
		{
			return typeof(ReportMng).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
		}

		[Fact]
		public void CustomerAnalysis_CountsEachValueWithItsShareAndEndsEachGroupWithTheTotal()
		{
			// the customers analysed (WriteCustomerAnalyseToXml_ixsafen), 10 in the project
			DataTable dt = new DataTable();
			// Three customers are analysed on Sex and CognizeMedia.
			dt.Columns.Add("Sex");
			dt.Columns.Add("CognizeMedia");
			dt.Rows.Add("女", "报纸");
			dt.Rows.Add("男", "");
			dt.Rows.Add("女", "报纸");
			// A report document whose root element is CustomerAnalyseReport, with no extra tables.
			XmlDocument doc = (XmlDocument)Call("ReportDocument", "CustomerAnalyseReport", new string[0], new DataTable[0]);
			// One group for each column, named by the matching caption; 10 is the project's
			// customer count.
			Call("AddAnalysisGroups", doc.DocumentElement, dt, new[] { "性别", "认知途径" }, 10);
			string file = Path.Combine(dir, "3.xml");
			File.WriteAllText(file, "<SaleReport><HistoryUrl><Url Value=\"a.aspx\" /></HistoryUrl></SaleReport>");
			// Saved into a user file that already holds a back history.
			Call("SaveReport", doc, file);

			doc.Load(file);
			XmlNodeList groups = doc.SelectNodes("CustomerAnalyseReport/StatGroup");
			Assert.Equal(2, groups.Count);
			// the page's columns come from the first row, its values by position
			Assert.Equal(new[] { "StatGroupName", "StatName", "Number", "Rate", "TotalCount", "swatchNumber" },
				groups[0].ChildNodes[0].ChildNodes.Cast<XmlNode>().Select(n => n.Name));
			// Shares are of the 3 customers analysed, not of 10: 2 of 3 gives 66.67 and 1 of 3
			// gives 33.33, and the closing row 合计 counts all 3 at 100.00.
			Assert.Equal(new[] { "女|2|66.67", "男|1|33.33", "合计|3|100.00" }, groups[0].ChildNodes.Cast<XmlNode>()
				.Select(n => n["StatName"].InnerText + "|" + n["Number"].InnerText + "|" + n["Rate"].InnerText));
			// The customer with an empty CognizeMedia is counted under 未填写.
			Assert.Equal("未填写", groups[1].ChildNodes[1]["StatName"].InnerText);
			// The project's customer count is written as swatchNumber.
			Assert.Equal("10", groups[1].ChildNodes[0]["swatchNumber"].InnerText);
			// Saving the report keeps the user's history entries.
			Assert.Equal("a.aspx", new ReportMng().GetHistoryUrl(file));
		}
	}
}
