/*
 * Tests the XML file jobs of ReportMng and CustomerAnalysisQueryMng against files written to a
 * temporary directory. xUnit makes a new instance for each test, so each test gets its own
 * directory, and Dispose removes it. ReportMng keeps back history as Url entries that
 * WriteHistoryUrlToXml pushes from TempUrl and GetHistoryUrl takes back newest first.
 * CustomerAnalysisQueryMng copies a query template into the user's file and reads the checked
 * groups' items.
 */
using System;
using System.IO;
using System.Xml;
using CALDETEC.BusinessRules;
using Xunit;

namespace CALDETEC.Tests
{
	/// <summary>The file jobs of group "queries": the report history and the customer analysis query kept in
	/// the user's XML file.</summary>
	public class QueriesTests : IDisposable
	{
		/// <summary>
		/// A GUID in "N" format gives the folder a name with no dashes.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "queries-" + Guid.NewGuid().ToString("N"));

		public QueriesTests() { Directory.CreateDirectory(dir); }

		/// <summary>
		/// A recursive delete also removes any files the test left in the folder.
		/// </summary>
		public void Dispose() { Directory.Delete(dir, true); }

		/// <summary>
		/// Writes the XML under the given name and returns its full path. The method is named File,
		/// so the framework class must be written as System.IO.File.
		/// </summary>
		string File(string sName, string sXml)
		{
			string sPath = Path.Combine(dir, sName);
			System.IO.File.WriteAllText(sPath, sXml);
			return sPath;
		}

		/// <summary>
		/// Sets the page that the next WriteHistoryUrlToXml will record.
		/// </summary>
		static void SetTempUrl(string sPath, string sUrl)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(sPath);
			((XmlElement)doc.SelectSingleNode("//HistoryUrl/TempUrl")).SetAttribute("Value", sUrl);
			doc.Save(sPath);
		}

		[Fact]
		public void ReportHistory_KeptUrlsComeBackLastFirst()
		{
			string sPath = File("7.xml", "<SaleReport><ReportData /><HistoryUrl><TempUrl Value=\"a.aspx?n=1\" /></HistoryUrl></SaleReport>");
			ReportMng mng = new ReportMng();
			mng.WriteHistoryUrlToXml(sPath);
			SetTempUrl(sPath, "b.aspx?n=2");
			// The history now holds a.aspx?n=1 and then b.aspx?n=2.
			mng.WriteHistoryUrlToXml(sPath);

			// Each read returns the newest entry and removes it, so the third read finds nothing
			// and returns an empty string.
			Assert.Equal("b.aspx?n=2", mng.GetHistoryUrl(sPath));
			Assert.Equal("a.aspx?n=1", mng.GetHistoryUrl(sPath));
			Assert.Equal("", mng.GetHistoryUrl(sPath));
		}

		[Fact]
		public void ReportHistory_NothingKeptWithoutAPageOrAFile()
		{
			string sPath = File("8.xml", "<SaleReport><ReportData /></SaleReport>");
			ReportMng mng = new ReportMng();
			// Without a HistoryUrl element there is no TempUrl, so nothing is recorded.
			mng.WriteHistoryUrlToXml(sPath);
			Assert.Equal("", mng.GetHistoryUrl(sPath));
			// A missing file gives an empty string rather than an exception.
			Assert.Equal("", mng.GetHistoryUrl(Path.Combine(dir, "none.xml")));
		}

		[Fact]
		public void ReportHistory_DeleteAllClearsTheBackHistoryAndKeepsTheRestOfTheUsersFile()
		{
			string sPath = File("9.xml", "<SaleReport><HistoryUrl><Url Value=\"a.aspx\" /><Url Value=\"b.aspx\" /></HistoryUrl><Message><MessageCustomerID>3</MessageCustomerID></Message></SaleReport>");
			new ReportMng().DeleteAllHistoryUrl(sPath);
			Assert.Equal("", new ReportMng().GetHistoryUrl(sPath));
			// Only the Url entries go; the Message part of the same file is kept.
			Assert.Contains("<MessageCustomerID>3</MessageCustomerID>", System.IO.File.ReadAllText(sPath));
		}

		/// <summary>
		/// Group 5 has items 3 and 4, item 4 with an empty value, and group 6 has item 8.
		/// </summary>
		const string Query = "<CustomerAnalysisQuery><QueryConditionPart>"
			+ "<AnalysisGroup><GroupID>5</GroupID><Order>1</Order>"
			+ "<AnalysisItem><ItemID>3</ItemID><ItemValue>1,2</ItemValue><FieldName>nMarriageID</FieldName></AnalysisItem>"
			+ "<AnalysisItem><ItemID>4</ItemID><ItemValue></ItemValue><FieldName>sName</FieldName></AnalysisItem></AnalysisGroup>"
			+ "<AnalysisGroup><GroupID>6</GroupID><Order>2</Order>"
			+ "<AnalysisItem><ItemID>8</ItemID><ItemValue>\"Li\"</ItemValue><FieldName>sName</FieldName></AnalysisItem></AnalysisGroup>"
			+ "</QueryConditionPart><CustomerInfoPart><CustomerID>-1</CustomerID></CustomerInfoPart></CustomerAnalysisQuery>";

		[Fact]
		public void AnalysisQuery_StartCopiesTheTemplateAndLaterLoadsKeepTheUsersFile()
		{
			string sSource = File("CustomerAnalysisQuery.xml", Query);
			string sDest = File("3.xml", "<SaleReport><ReportData /></SaleReport>");
			CustomerAnalysisQueryMng mng = new CustomerAnalysisQueryMng();

			// The first load (true) copies the template's query into the user's file.
			mng.LoadXmlData(true, 5, 1, 3, sSource, sDest);
			XmlDocument doc = new XmlDocument();
			doc.Load(sDest);
			Assert.Equal("1,2", doc.SelectSingleNode("//AnalysisGroup[GroupID='5']/AnalysisItem[ItemID='3']/ItemValue").InnerText);

			doc.SelectSingleNode("//AnalysisGroup[GroupID='5']/AnalysisItem[ItemID='4']/ItemValue").InnerText = "Wang";
			doc.Save(sDest);
			// A later load (false) must not overwrite the value the user saved.
			mng.LoadXmlData(false, 6, 2, 3, sSource, sDest);
			doc.Load(sDest);
			Assert.Equal("Wang", doc.SelectSingleNode("//AnalysisGroup[GroupID='5']/AnalysisItem[ItemID='4']/ItemValue").InnerText);
		}

		[Fact]
		public void AnalysisQuery_ItemsOfTheCheckedGroupsWithTheirValues()
		{
			string sPath = File("4.xml", Query);
			// For groups 5 and 6 the item IDs join with commas into "3,4,8". The second string
			// joins every value with "|", so item 4's empty value leaves "||". The third string
			// skips empty values.
			string[] serial = new CustomerAnalysisQueryMng().arrayGetAnalysisItem("5,6", 4, sPath);
			Assert.Equal(new[] { "3,4,8", "1,2||\"Li\"", "1,2|\"Li\"" }, serial);

			// No checked groups give three empty strings rather than an empty array.
			serial = new CustomerAnalysisQueryMng().arrayGetAnalysisItem("", 4, sPath);
			Assert.Equal(new[] { "", "", "" }, serial);
		}
	}
}
