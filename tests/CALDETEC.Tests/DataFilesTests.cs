using System;
using System.Data;
using System.IO;
using System.Xml;
using CALDETEC.BusinessRules;
using CALDETEC.Web;
using Xunit;

namespace CALDETEC.Tests
{
	/// <summary>The data files the pages load, shipped beside their views, read by the program's own code.</summary>
	public class DataFilesTests : IDisposable
	{
		static readonly string Root = SchemaTests.Root;
		static readonly string Web = Path.Combine(Root, "Web/src/CALDETEC/Web");
		readonly string dir = Path.Combine(Path.GetTempPath(), "datafiles-" + Guid.NewGuid().ToString("N"));

		public DataFilesTests() { Directory.CreateDirectory(dir); }

		public void Dispose() { Directory.Delete(dir, true); }

		[Fact]
		public void SaleFlowTemplate_BecomesTheUsersFileWithTheNodesTheFlowWritesInto()
		{
			// Contractscribe (view in Sales/FlowControl) builds the user's file from FlowControlXml/Subscribe.xml when he has none of that kind
			string user = Path.Combine(dir, "7.xml");
			new XMLTool().vLoadXML(user, Path.Combine(Web, "Sales/FlowControl/FlowControlXml/Subscribe.xml"));
			XmlDocument doc = new XmlDocument();
			doc.Load(user);
			// vWriteProcessesToXML and UCProcessDetail add the processes here, SelectHouseParkingMain the parkings
			XmlNode processes = doc.SelectSingleNode("Subscribe/HouseSaleProcesses");
			Assert.False(processes.HasChildNodes);
			Assert.False(doc.SelectSingleNode("Subscribe/ParkingInfo").HasChildNodes);

			// BindProcess reads the fresh file into the structure dtGetProcesses gives: no process yet
			ProcessMng mng = new ProcessMng();
			DataSet ds = new DataSet("Subscribe");
			ds.Tables.Add(mng.dtGetProcesses());
			ds.ReadXml(user);
			Assert.Equal(0, ds.Tables["SaleProcesses"].Rows.Count);

			// a contract's process written into HouseSaleProcesses as vWriteProcessesToXML writes it is bound again
			DataTable rows = new DataTable("SaleProcesses");
			rows.Columns.Add("nProcessID", typeof(int));
			rows.Columns.Add("sItemName", typeof(string));
			rows.Columns.Add("dtFinishTimeLimit", typeof(DateTime));
			rows.Rows.Add(7, "签约", new DateTime(2026, 3, 1));
			DataTable marked = mng.dtAddModifyColumnForTable(rows);
			DataSet written = new DataSet();
			written.Tables.Add(marked);
			written.EnforceConstraints = false;
			string row = new XmlDataDocument(written).GetElementFromRow(marked.Rows[0]).OuterXml;
			XmlDataDocument file = new XmlDataDocument();
			file.Load(user);
			file.SelectSingleNode("Subscribe/HouseSaleProcesses").InnerXml += row;
			file.Save(user);
			ds = new DataSet("Subscribe");
			ds.Tables.Add(mng.dtGetProcesses());
			ds.ReadXml(user);
			Assert.Equal("签约", ds.Tables["SaleProcesses"].Select("ProcessID = 7")[0]["ItemName"]);
		}
	}
}
