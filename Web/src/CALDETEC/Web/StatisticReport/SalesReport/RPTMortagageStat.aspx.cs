/*
 * Renders the mortgage statistics report inside the query page's iframe and exports it to Excel.
 * Page_Load reads the six filters from the query string, keeps them in text boxes, and gets
 * MortagageStatRptDetail rows from SaleReportDB through GetDataBaseTable. ChangeDetailToTable
 * reshapes those rows into grouped sections, which are bound to the grid. The export button
 * repeats the same query from the text boxes on postback and streams the table as tab-separated
 * text with an Excel content type.
 */
namespace CALDETEC.Web.StatisticReport.SalesReport
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using CALDETEC.DataAccess;
	using CALDETEC.Common;
	using CALDETEC.Common.Data;
	using CALDETEC.Common.Debug;

	#region 类 RPTMortagageStat

	/// <summary>
	/// 类：RPTMortagageStat
	/// 用途：按揭统计
	/// </summary>
	public class RPTMortagageStat : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid	dgdMortagageStat;			//按揭统计数据表格
		protected System.Web.UI.WebControls.ImageButton ibtOutToExcel;				//导出Excel按钮
		protected System.Web.UI.WebControls.TextBox		TextBox1;
		protected System.Web.UI.WebControls.TextBox		txtProject;
		protected System.Web.UI.WebControls.TextBox		txtTimeTo;					//截至日期
		protected System.Web.UI.WebControls.TextBox		txtTimeFm;					//开始日期

		protected System.Web.UI.WebControls.TextBox		txtBuild;					//楼栋
		protected System.Web.UI.WebControls.TextBox		txtPeriod;					//	期数
		protected System.Web.UI.WebControls.TextBox		txtRegion;					//区域
		protected System.Web.UI.WebControls.Label		lblTitle;						//标题

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				// Each parameter must be present: a missing one is null, and ToString then throws.
				string	sProjectID	= Request.Params["sProjectID"].ToString();
				string	sRegionID	= Request.Params["sRegionID"].ToString();
				string	sPeriod		= Request.Params["sPeriod"].ToString();
				string	sBuildingID	= Request.Params["sBuildingID"].ToString();
				string	sTimeFm		= Request.Params["sTimeFm"].ToString();
				string	sTimeTo		= Request.Params["sTimeTo"].ToString();

				// The criteria are kept in text boxes so that ibtOutToExcel_Click can rebuild the
				// same query from view state on postback.
				txtProject.Text		= sProjectID;
				txtRegion.Text		= sRegionID;
				txtPeriod.Text		= sPeriod;
				txtBuild.Text		= sBuildingID;
				txtTimeFm.Text		= sTimeFm;
				txtTimeTo.Text		= sTimeTo;

				MortagageStatRptDetail[] myDetail	= GetDataBaseTable(sProjectID, sRegionID, sPeriod, sBuildingID, sTimeFm, sTimeTo);
				DataTable tbMortagageStatRpt		= ChangeDetailToTable(myDetail);

				this.dgdMortagageStat.DataSource	= tbMortagageStatRpt;
				this.dgdMortagageStat.DataBind();

				// No detail rows produce a null table, which binds no grid items, so there is
				// nothing to export and the button is hidden.
				if(dgdMortagageStat.Items.Count == 0)
				{
					ibtOutToExcel.Visible	= false;
				}
				else
				{
					for(int i=0; i<dgdMortagageStat.Items.Count; i++)
					{
						// Cell 2 is the nHouseCount column, and only the header row of each
						// section holds the literal "户数" there, so only those rows are
						// highlighted.
						if(dgdMortagageStat.Items[i].Cells[2].Text == "户数")
						{
							dgdMortagageStat.Items[i].BackColor	= System.Drawing.Color.FromName("#ffdab9");
						}
					}
				}
			}
		}

		#region Web 窗体设计器生成的代码

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ibtOutToExcel.Click +=new ImageClickEventHandler(ibtOutToExcel_Click);
			this.Load +=new EventHandler(this.Page_Load);
		}

		/// <summary>
		/// Turns the string filters into a ProductBaseDetail with product type fixed at 1 and
		/// queries the report for the date range. Each ID must be an integer string and each date
		/// must be parseable by DateTime.Parse, otherwise this throws.
		/// </summary>
		private MortagageStatRptDetail[] GetDataBaseTable(string sProjectID, string sRegionID, string sPeriod, string sBuildingID, 
															string sTimeFm, string sTimeTo)
		{
			ProductBaseDetail	myProductBase	= new ProductBaseDetail();
			myProductBase.nProjectID	= int.Parse(sProjectID);
			myProductBase.nBuildingRegionID	= int.Parse(sRegionID);
			myProductBase.nProjectPeriodID	= int.Parse(sPeriod);
			myProductBase.nBuildingID		= int.Parse(sBuildingID);
			myProductBase.nProductType		= 1;

			SaleReportDB mySalReport	= new SaleReportDB();
			return mySalReport.rMortagageStatRpt(myProductBase, DateTime.Parse(sTimeFm), DateTime.Parse(sTimeTo));
		}

		/// <summary>
		/// Groups the flat detail rows into one section per distinct sStatName, in order of first
		/// appearance. Each section is a header row of captions, one row per bank, then a 总计 row
		/// with the summed house count and amount. Returns null for a null or empty array.
		/// </summary>
		private DataTable ChangeDetailToTable(MortagageStatRptDetail[] TempDetail)
		{
			if(TempDetail == null || TempDetail.Length == 0)	
				return null;
			DataTable myDataTable = new DataTable();
			myDataTable.Columns.Add(new DataColumn("sStatName", typeof(string)));
			myDataTable.Columns.Add(new DataColumn("sTakeBank", typeof(string)));
			myDataTable.Columns.Add(new DataColumn("nHouseCount", typeof(string)));
			myDataTable.Columns.Add(new DataColumn("dlAmount", typeof(string)));
			myDataTable.Columns.Add(new DataColumn("nAverageReturnDays", typeof(string)));
			myDataTable.Columns.Add(new DataColumn("nAverageOverDays", typeof(string)));


			DataRow	myDataRow;
			int i,j;
			System.Collections.ArrayList	TagList	= new System.Collections.ArrayList();
			for(i=0;i<TempDetail.Length; i++)
			{
				// ArrayList.IndexOf compares strings by value, so each stat name is listed once.
				if(TagList.IndexOf(TempDetail[i].sStatName) < 0)
					TagList.Add(TempDetail[i].sStatName);
			}
			for(i=0;i<TagList.Count; i++)
			{
				string[] TagName	= new string[1];
				TagList.CopyTo(i,TagName,0,1);
				string	sTag	= TagName[0].ToString().Trim();
				myDataRow					= myDataTable.NewRow();
				myDataRow["sStatName"]		= "";
				myDataRow["sTakeBank"]		= "";
				myDataRow["nHouseCount"]	= "户数";
				myDataRow["dlAmount"]		= "金额";
				myDataRow["nAverageReturnDays"]	= "";
				myDataRow["nAverageOverDays"]		= "";

				// The tag's first character selects the extra columns: "1" shows the average
				// return days, and "4" shows the longest and average overdue days in the last two
				// columns. Any other prefix leaves both blank.
				if(sTag.Substring(0,1) == "1")
					myDataRow["nAverageReturnDays"]		= "平均回款时间";	
				if(sTag.Substring(0,1) == "4")
				{	
					myDataRow["nAverageReturnDays"]		= "最长逾期时间";
					myDataRow["nAverageOverDays"]		= "平均逾期时间";
				}
				myDataTable.Rows.Add(myDataRow);

				int	nCount1	= 0;
				int	nAveReturnDays	= 0;
				int	nAveOverDays	= 0;
				decimal	dlAmount	= 0;

				for(j=0;j<TempDetail.Length; j++)
				{				
					if(TempDetail[j].sStatName != sTag.ToString())
					{
						continue;
					}
					myDataRow					= myDataTable.NewRow();
					// The displayed name drops the first two characters of the tag, so a tag
					// "1_ABC" shows as "ABC"; every tag must therefore be at least two characters
					// long.
					myDataRow["sStatName"]		= sTag.Substring(2, sTag.Length - 2);
					myDataRow["sTakeBank"]		= TempDetail[j].sTakeBank;
					 
					myDataRow["nHouseCount"]	= TempDetail[j].nHouseCount.ToString();
					// n2 formats with group separators and two decimals; under a culture using
					// comma grouping, 1234.5 becomes 1,234.50.
					myDataRow["dlAmount"]		= TempDetail[j].dlAmount.ToString("n2");
					if(sTag.Substring(0,1) == "1")
						myDataRow["nAverageReturnDays"]		= TempDetail[j].nAverageReturnDays.ToString();
					if(sTag.Substring(0,1) == "4")
					{	
						// In "4" sections the nAverageReturnDays column carries nOverMaxDays,
						// matching the "最长逾期时间" caption in the header row.
						myDataRow["nAverageReturnDays"]		= TempDetail[j].nOverMaxDays.ToString();
						myDataRow["nAverageOverDays"]		= TempDetail[j].nAverageOverDays.ToString();
					}
					myDataTable.Rows.Add(myDataRow);
					nCount1			+= TempDetail[j].nHouseCount;
					nAveReturnDays	+= TempDetail[j].nAverageReturnDays;
					nAveOverDays	+= TempDetail[j].nAverageOverDays;
					dlAmount		+= TempDetail[j].dlAmount;
				}
				// Only house count and amount are totalled; the day columns of the total row are
				// left empty.
				myDataRow					= myDataTable.NewRow();
				myDataRow["sStatName"]		= sTag.Substring(2, sTag.Length - 2);
				myDataRow["sTakeBank"]		= "总计";
				myDataRow["nHouseCount"]	= nCount1.ToString();
				myDataRow["dlAmount"]		= dlAmount.ToString("n2");
				myDataRow["nAverageReturnDays"]		= "";
				myDataRow["nAverageOverDays"]		= "";
				myDataTable.Rows.Add(myDataRow);
			}
			return myDataTable;
		}

		private void GetTest()
		{
			SqlConnection myConn	= new SqlConnection( System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
			myConn.Open();
			SqlDataAdapter myAdapter	=new SqlDataAdapter("sp_Contracts_MortagageStatRpt", myConn);
			myAdapter.SelectCommand.CommandType			=CommandType.StoredProcedure;

			DataTable myData	= new DataTable();
			myAdapter.Fill(myData);

			MortagageStatRptDetail[] TagDetail	= new MortagageStatRptDetail[myData.Rows.Count];
			for(int i=0;i<myData.Rows.Count; i++)
			{
				MortagageStatRptDetail	myDetail	= new MortagageStatRptDetail();
				myDetail.sStatName	= myData.Rows[i]["StatName"].ToString();
				myDetail.sTakeBank	= myData.Rows[i]["TakeBank"].ToString();
				myDetail.nHouseCount	= int.Parse(myData.Rows[i]["HouseCount"].ToString());
				myDetail.dlAmount	= decimal.Parse(myData.Rows[i]["Amount"].ToString());
				myDetail.nAverageReturnDays	= int.Parse(myData.Rows[i]["AverageReturnDays"].ToString());
				myDetail.nAverageOverDays	= int.Parse(myData.Rows[i]["AverageOverDays"].ToString());
				myDetail.nTID	= int.Parse(myData.Rows[i]["TID"].ToString());
				myDetail.nOverMaxDays	= int.Parse(myData.Rows[i]["OverMaxDays"].ToString());
				TagDetail[i]	= myDetail;
			}
			DataTable tbMortagageStatRpt	= ChangeDetailToTable(TagDetail);

			this.dgdMortagageStat.DataSource	= tbMortagageStatRpt;			
			this.dgdMortagageStat.DataBind();		
			for(int i=0;i<dgdMortagageStat.Items.Count; i++)
			{
				if(dgdMortagageStat.Items[i].Cells[2].Text == "户数")
				{
					dgdMortagageStat.Items[i].BackColor	= System.Drawing.Color.FromName("#ffdab9");
				}
			}
		}

		/// <summary>
		/// Re-runs the query from the criteria saved in the text boxes rather than reusing the
		/// bound grid, and sends the result as TempExcelAAA.xls titled with lblTitle.
		/// </summary>
		private void ibtOutToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			MortagageStatRptDetail[] myDetail	= GetDataBaseTable(txtProject.Text, txtRegion.Text, txtPeriod.Text, txtBuild.Text, txtTimeFm.Text, txtTimeTo.Text);
			DataTable tbMortagageStatRpt		= ChangeDetailToTable(myDetail);
			OutToExcel(tbMortagageStatRpt, lblTitle.Text, "TempExcelAAA");
		}

		private void OutToExcel(DataTable tbTable, string sFileTitle, string sFileName)
		{
			// Clears anything already buffered so the download holds only the table; Response.End
			// after writing stops the rest of the page from rendering into the file.
			Response.Buffer=true;
			Response.Expires=0;
			Response.Clear();
			Response.AppendHeader("Content-Disposition", "attachment; filename=" + sFileName + ".xls");
			Response.AppendHeader("content-type", "application/vnd.ms-excel");
			Response.AppendHeader("Content-Transfer-Encoding", "base64");

			string sTabHeadLine;
			// Encoding.Unicode writes UTF-16 text preceded by a byte order mark, with one
			// tab-terminated line per row.
			System.IO.StreamWriter	myStreamWriter	= new System.IO.StreamWriter(Response.OutputStream, System.Text.Encoding.Unicode);
			sTabHeadLine	= "";

			int	nColumnsCount, nTimes;

			// The title line is prefixed with Columns.Count/2 tabs; with six columns that is three
			// tabs, which puts the title in the fourth column.
			nColumnsCount	= tbTable.Columns.Count/2;
			for(nTimes=0;nTimes<nColumnsCount;nTimes++)
				sTabHeadLine	+= "" + Convert.ToChar(9);
			sTabHeadLine	+= sFileTitle + Convert.ToChar(9);
			myStreamWriter.WriteLine(sTabHeadLine);
			sTabHeadLine	= "";

			// Column values are written in table order with no separate caption line, since each
			// section already begins with its own caption row.
			foreach(DataRow matt in tbTable.Rows)
			{
				for(int Time=0; Time<tbTable.Columns.Count; Time++)
				{
					sTabHeadLine	+= matt[Time].ToString() + Convert.ToChar(9);
				}
				myStreamWriter.WriteLine(sTabHeadLine);
				sTabHeadLine	= "";
			}
			myStreamWriter.Close();
			Response.End();
		}
		#endregion
	}

	#endregion

}
