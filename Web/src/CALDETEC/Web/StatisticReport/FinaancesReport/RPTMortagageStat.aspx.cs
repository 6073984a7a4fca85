/*
 * Shows a mortgage statistics report for a project, region, period and building over a date range,
 * and exports it as a tab-separated sheet. The first load copies the filter from the query string
 * into text boxes so the export postback can refetch the same data. It gets detail records from
 * SaleReportDB and reshapes them with ChangeDetailToTable into one block per statistic: a caption
 * row, one row per bank, and a total row. Caption rows are tinted after binding by finding their
 * house-count caption in the third cell.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Configuration  ;      // 读取应用程序配置信息
using CALDETEC.DataAccess ;
using CALDETEC.Common.Data; 


namespace CALDETEC.Web.StatisticReport.FinaancesReport
{
	/// <summary>
	/// RPTMortagageStat 的摘要说明。
	/// </summary>
	public class RPTMortagageStat : System.Web.UI.Page
	{
		#region 窗体控件
		protected System.Web.UI.WebControls.DataGrid dgdMortagageStat;
        protected System.Web.UI.WebControls.ImageButton ibtOutToExcel;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox txtProject;
		protected System.Web.UI.WebControls.TextBox txtTimeTo;
		protected System.Web.UI.WebControls.TextBox txtTimeFm;
		protected System.Web.UI.WebControls.TextBox txtBuild;
		protected System.Web.UI.WebControls.TextBox txtPeriod;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.TextBox txtRegion;
		#endregion

		#region 窗体事件
		private void Page_Load(object sender, System.EventArgs e)
		{
			if( !Page.IsPostBack )
			{
				// All six values are required: a missing one throws on ToString, and non-numeric
				// ids or bad dates throw later in GetDataBaseTable.
				string sProjectID=Request.Params["sProjectID"].ToString();
				string sRegionID=Request.Params["sRegionID"].ToString();
				string sPeriod=Request.Params["sPeriod"].ToString();
				string sBuildingID=Request.Params["sBuildingID"].ToString();
				string sTimeFm=Request.Params["sTimeFm"].ToString();
				string sTimeTo=Request.Params["sTimeTo"].ToString();
				txtProject.Text=sProjectID;
				txtRegion.Text=sRegionID;
				txtPeriod.Text=sPeriod;
				txtBuild.Text=sBuildingID;
				txtTimeFm.Text=sTimeFm;
				txtTimeTo.Text=sTimeTo;
				MortagageStatRptDetail[] TempDetail=GetDataBaseTable(sProjectID,sRegionID,sPeriod,sBuildingID,sTimeFm,sTimeTo);
				DataTable TempDB=ChangeDetailToTable(TempDetail); 
				dgdMortagageStat.DataSource=TempDB;
				dgdMortagageStat.DataBind();
				// ChangeDetailToTable returns null when there is no data, which binds an empty
				// grid. The export button is then hidden, because OutToExcel needs a table.
				if (dgdMortagageStat.Items.Count==0)
					ibtOutToExcel.Visible=false;
				else
				{
					int i;
					for (i=0;i<dgdMortagageStat.Items.Count;i++)
					{
						// Only caption rows hold that text in the house-count column, so exactly
						// one row per block is tinted.
						if (dgdMortagageStat.Items[i].Cells[2].Text=="户数")
							dgdMortagageStat.Items[i].BackColor=Color.FromName("#ffdab9");
					}
				}
			
			}
		}
        #endregion 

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
			this.ibtOutToExcel.Click += new ImageClickEventHandler(this.ibtOutToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 数据库访问
		/// <param name="sProjectID">项目编号</param>
		/// <param name="sRegionID">地域编号</param>
		/// <param name="sPeriod">分期编号</param>
		/// <param name="sBuildingID">楼宇编号</param>
		/// <param name="sTimeFm">起始时间</param>
		/// <param name="sTimeTo">终止时间</param>
		private MortagageStatRptDetail[] GetDataBaseTable(string sProjectID,string sRegionID,string sPeriod,string sBuildingID,string sTimeFm,string sTimeTo)
		{
			// Product type is always 1. The ids are parsed as int and the dates with
			// DateTime.Parse, so the text boxes must still hold the first load's values when
			// exporting.
			ProductBaseDetail pbdPara=new ProductBaseDetail();
			pbdPara.nProjectID=int.Parse(sProjectID);
			pbdPara.nBuildingRegionID=int.Parse(sRegionID);
			pbdPara.nProjectPeriodID=int.Parse(sPeriod);
			pbdPara.nBuildingID=int.Parse(sBuildingID);
			pbdPara.nProductType=1;
			SaleReportDB srDb=new SaleReportDB();
			return srDb.rMortagageStatRpt(pbdPara,DateTime.Parse(sTimeFm),DateTime.Parse(sTimeTo));
		}
		#endregion
		

		#region 其他函数
		/// <summary>
		/// 将对象转换成表，提供DataGrid绑定之用
		/// </summary>
		private DataTable ChangeDetailToTable(MortagageStatRptDetail[] TempDetail)
		{
			// Groups records by sStatName in first-seen order. The first character of a name picks
			// the extra columns: '1' fills average return days, and '4' fills longest and average
			// overdue days. The text from index 2 on is the label shown. For example, two "1-X"
			// records for banks A and B with 3 and 2 houses give a caption row, rows A and B
			// labelled X, and a total row with 5 houses. A name shorter than two characters makes
			// Substring throw.
			if(TempDetail==null||TempDetail.Length==0)
				return null ;
			DataTable dtRe=new DataTable();
			dtRe.Columns.Add(new DataColumn("sStatName",typeof(string)));
			dtRe.Columns.Add(new DataColumn("sTakeBank",typeof(string)));
            dtRe.Columns.Add(new DataColumn("nHouseCount",typeof(string)));
			dtRe.Columns.Add(new DataColumn("dlAmount",typeof(string)));
			dtRe.Columns.Add(new DataColumn("nAverageReturnDays",typeof(string)));
			dtRe.Columns.Add(new DataColumn("nAverageOverDays",typeof(string)));

			DataRow drRow;
			int i,j;

			ArrayList rArrayList=new ArrayList();
			for (i=0;i<TempDetail.Length;i++)
				if(rArrayList.IndexOf(TempDetail[i].sStatName)<0)
					rArrayList.Add(TempDetail[i].sStatName);
			for(i=0;i<rArrayList.Count;i++)
			{
				string[] rTempStr=new string[1];
				// Copies one entry out of the ArrayList so it can be read as a string.
				rArrayList.CopyTo(i,rTempStr,0,1);
				string sStatName=rTempStr[0].ToString().Trim();
				drRow=dtRe.NewRow();
				drRow["sStatName"]="";
				drRow["sTakeBank"]="银行";
                drRow["nHouseCount"]="户数";
				drRow["dlAmount"]="金额";

				drRow["nAverageReturnDays"]="";
				drRow["nAverageOverDays"]="";
				if(sStatName.Substring(0,1)=="1")
					drRow["nAverageReturnDays"]="平均回款时间";
				if(sStatName.Substring(0,1)=="4")
				{
					drRow["nAverageReturnDays"]="最长逾期时间";
					drRow["nAverageOverDays"]="平均逾期时间";
				}
				dtRe.Rows.Add(drRow);
				int nTempCount=0,nTempinterval=0,nTempOvertime=0;
				decimal dlTempAmount=0;
				for(j=0;j<TempDetail.Length;j++)
				{
					if (TempDetail[j].sStatName!=sStatName.ToString())
					{continue;}
					drRow=dtRe.NewRow();
					drRow["sStatName"]=sStatName.Substring(2,sStatName.Length-2);
					drRow["sTakeBank"]=TempDetail[j].sTakeBank;
                    drRow["nHouseCount"]=TempDetail[j].nHouseCount.ToString();
					// The n2 format adds group separators and two decimals; for example, 1234.5
					// becomes 1,234.50 under a culture that uses commas.
					drRow["dlAmount"]=TempDetail[j].dlAmount.ToString("n2");
					if(sStatName.Substring(0,1)=="1")
						drRow["nAverageReturnDays"]=TempDetail[j].nAverageReturnDays.ToString();
					if(sStatName.Substring(0,1)=="4")
					{
						// In '4' blocks the return-days column holds the longest overdue days.
						drRow["nAverageReturnDays"]=TempDetail[j].nOverMaxDays.ToString();
						drRow["nAverageOverDays"]=TempDetail[j].nAverageOverDays.ToString();
					}
					dtRe.Rows.Add(drRow);
					nTempCount+=TempDetail[j].nHouseCount;
					nTempinterval+=TempDetail[j].nAverageReturnDays;
					nTempOvertime+=TempDetail[j].nAverageOverDays;
					dlTempAmount+=TempDetail[j].dlAmount;
				}
				drRow=dtRe.NewRow();
				drRow["sStatName"]=sStatName.Substring(2,sStatName.Length-2);
				drRow["sTakeBank"]="总计";
                drRow["nHouseCount"]=nTempCount.ToString();
				drRow["dlAmount"]=dlTempAmount.ToString("n2");
				// The total row carries only the house-count and amount sums. Its day columns are
				// left empty.
				drRow["nAverageReturnDays"]="";
				drRow["nAverageOverDays"]="";
				dtRe.Rows.Add(drRow);
			}
			return dtRe;
		}
		/// <summary>
		/// 直接调用存储过程测试
		/// </summary>
		private void GetTest()
		{
			SqlConnection myConnection = new SqlConnection( ConfigurationSettings.AppSettings["ConnectionString"] ) ;
			myConnection.Open( ) ;
			SqlDataAdapter myAdapter = new SqlDataAdapter( "sp_Contracts_MortagageStatRpt" , myConnection ) ;
			myAdapter.SelectCommand.CommandType = CommandType.StoredProcedure ;
			DataTable Tempdt=new DataTable();
			myAdapter.Fill(Tempdt);
			MortagageStatRptDetail[] TempDetail=new MortagageStatRptDetail[Tempdt.Rows.Count];
			int i;
			MortagageStatRptDetail pTemp;
			for(i=0;i<Tempdt.Rows.Count;i++)
			{
				pTemp=new MortagageStatRptDetail();	 
				pTemp.sStatName=Tempdt.Rows[i]["StatName"].ToString();
				pTemp.sTakeBank=Tempdt.Rows[i]["TakeBank"].ToString();
				pTemp.nHouseCount=int.Parse(Tempdt.Rows[i]["HouseCount"].ToString());			
				pTemp.dlAmount=decimal.Parse(Tempdt.Rows[i]["Amount"].ToString());
				pTemp.nAverageReturnDays=int.Parse(Tempdt.Rows[i]["AverageReturnDays"].ToString());
				pTemp.nAverageOverDays=int.Parse(Tempdt.Rows[i]["AverageOverDays"].ToString());
				pTemp.nTID=int.Parse(Tempdt.Rows[i]["TID"].ToString());
				pTemp.nOverMaxDays=int.Parse(Tempdt.Rows[i]["OverMaxDays"].ToString());
				TempDetail[i]=pTemp;
			}
            DataTable TempDB=ChangeDetailToTable(TempDetail);
			dgdMortagageStat.DataSource=TempDB;
			dgdMortagageStat.DataBind();
			for (i=0;i<dgdMortagageStat.Items.Count;i++)
			{
				if (dgdMortagageStat.Items[i].Cells[2].Text=="户数")
					dgdMortagageStat.Items[i].BackColor=Color.FromName("#ffdab9");
			}
		}

		/// <summary>
		/// 导出到Excel
		/// </summary>
		/// <param name="tbTable">表格内容</param>
		/// <param name="sFileTitle">所处标题</param>
		/// <param name="sFileName">文件名称</param>
		private void OutToExcel(DataTable tbTable,string sFileTitle,string sFileName) 
		{
			//excel
			Response.Buffer = true;
			Response.Expires =0;
			Response.Clear();
			Response.AppendHeader("Content-Disposition", "attachment; filename="+sFileName+".xls");
			Response.AppendHeader ("content-type", "application/vnd.ms-excel");
			Response.AppendHeader("Content-Transfer-Encoding","base64");
			System.IO.StreamWriter myWriter = new System.IO.StreamWriter(Response.OutputStream, System.Text.Encoding.Unicode);
			string sLineString;
			sLineString="";
			int il;
			for (il=0;il<tbTable.Columns.Count/2;il++)
				sLineString=sLineString+""+System.Convert.ToChar(9);
			sLineString=sLineString + sFileTitle+ System.Convert.ToChar(9);
			myWriter.WriteLine(sLineString);
			sLineString="";
			foreach( DataRow row in tbTable.Rows) 
			{
				for (il=0;il<tbTable.Columns.Count;il++)
					sLineString=sLineString+row[il].ToString()+ System.Convert.ToChar(9);
				myWriter.WriteLine(sLineString);
				sLineString="";
			}
			myWriter.Close();
			// Response.End stops the page so no HTML is written after the file.
			Response.End(); 
		}
		#endregion

		#region 页面中对应的点击事件
		/// <summary>
		/// Refetches the data with the filter kept in the text boxes rather than reading the grid,
		/// then exports it under the label's title with a fixed file name.
		/// </summary>
		private void ibtOutToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//插入最后填充的数据,写到excel的方法
			MortagageStatRptDetail[] TempDetail=GetDataBaseTable(txtProject.Text,txtRegion.Text,txtPeriod.Text,txtBuild.Text,txtTimeFm.Text,txtTimeTo.Text);
			DataTable TempDB=ChangeDetailToTable(TempDetail); 
			OutToExcel(TempDB,lblTitle.Text,"TempExcelAAA");
		}
		#endregion
	
	}
}
