/*
 * Renders a bank-by-region mortgage summary as a hand-built HTML table in lblShow. On first load
 * GetParameter copies the query dates and IDs into hidden text boxes. dgdSaleBind then queries the
 * project's regions for the two header rows and ReportDB.rGetMortagageStat_SolbeVio for the body
 * rows. The table has four column groups, each with one column per region and a subtotal column.
 * When the region query returns nothing the label is left empty.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;

namespace CALDETEC.Web.StatisticReport.FinaancesReport
{
	/// <summary>
	/// ReportMortagageStat_SolbeVio_Data 的摘要说明。
	/// </summary>
	public class ReportMortagageStat_SolbeVio_Data :PageBase
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.TextBox txtPeriodID;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtRegionID;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		protected System.Web.UI.WebControls.TextBox txtBuildingID;
		protected System.Web.UI.WebControls.Label lblShow;
		 						
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit (e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				GetParameter();
				dgdSaleBind();
			}
		}

		private void GetParameter()
		{
			string sStartDate=DateTime.Now.ToShortDateString(); 
			if (Request.Params["dtStartDate"] !=null)
				sStartDate=Request.Params["dtStartDate"].ToString();
			this.txtStartDate.Text=sStartDate;
			//
			string sEndDate=DateTime.Now.ToShortDateString(); 
			if (Request.Params["dtEndDate"] !=null)
				sEndDate=Request.Params["dtEndDate"].ToString();
			this.txtEndDate.Text=sEndDate;
			//
			string sProjectID="-1";
			// Missing or 0 IDs become -1; a project ID of -1 still reaches the region query as
			// nProjectID = -1.
			if (Request.Params["nProjectID"] !=null && Request.Params["nProjectID"].ToString()!="0")
				sProjectID=Request.Params["nProjectID"].ToString();
			this.txtProjectID.Text=sProjectID;
			//
			string sRegionID="-1";
			if (Request.Params["nRegionID"] !=null && Request.Params["nRegionID"].ToString()!="0")
				sRegionID=Request.Params["nRegionID"].ToString();
			this.txtRegionID.Text=sRegionID;
		}
            
		private void dgdSaleBind()
		{
			// strTables and strWheres are parallel, each entry pairing a column name with its
			// condition text. The region filter is added only when a region was passed.
			string[] strFields={"nRegionID","sRegionName"};
			string[] strTables=new string[1];
			string[] strWheres=new string[1];
			if(txtRegionID.Text!="-1")
			{
				strTables=new string[2];strWheres=new string[2];strTables[1]="nRegionID";strWheres[1]=" = "+int.Parse(txtRegionID.Text).ToString();
			}
			// int.Parse turns each ID into a number before it enters the condition text, so a
			// non-numeric ID throws here.
			strTables[0]="nProjectID";strWheres[0]=" = "+int.Parse(txtProjectID.Text).ToString();
            
			BuildingRegionsDB rBuildingRegions=new BuildingRegionsDB();
			BuildingRegionsDetail[] rDs=rBuildingRegions.GetBuildingRegionsInfo(strFields,strTables,strWheres);
			DataTable dt=new DataTable();
			if (rDs !=null &&rDs.Length>0)
			{
				dt=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rDs,typeof(BuildingRegionsDetail));
				int k,i;
				// Group width counts the regions, capped at 15, plus a subtotal column, at 80
				// pixels each. With 3 regions each of the four group headers spans 4 columns and
				// 320 pixels.
				int lColNum=dt.Rows.Count;
				if(dt.Rows.Count>15)
					lColNum=15;

				lColNum=lColNum+1;
				int tableWidth=lColNum*80;
				string rReport="<table border=1 cellpadding=0 cellspacing=0 BorderColor='#999999'><tr align=center><td width=80>&nbsp;</td>";
				rReport=rReport+"<td width="+tableWidth+" colspan="+lColNum+">当月回款</td>"+"<td width="+tableWidth+" colspan="+lColNum+">累计回款</td>";
				rReport=rReport+"<td width="+tableWidth+" colspan="+lColNum+">放款笔数</td>"+"<td width="+tableWidth+" colspan="+lColNum+">退款笔数</td>";
				rReport=rReport+"</tr><tr><td>银行名称</td>";
				// Back to the region count for the name row, where each group lists that many
				// region names followed by 小计.
				lColNum=lColNum-1;
				for(k=0;k<4;k++)
				{
					for(i=0;i<lColNum;i++)
						rReport=rReport+"<td Width=80>"+dt.Rows[i]["sRegionName"].ToString()+"）</td>";
					rReport=rReport+"<td Width=80>小计</td>";
				}
				rReport=rReport+"</tr>";				
				//
				ReportDB rReportDB = new ReportDB();
				DateTime sStartDate=DateTime.Parse(txtStartDate.Text);
				DateTime sEndDate=DateTime.Parse(txtEndDate.Text);
				string txtProject=txtProjectID.Text;
				string txtRegion=txtRegionID.Text;
				// The body comes from a second query over the same dates and IDs and replaces dt.
				// BankID is dropped and every remaining column is written in order, so the query's
				// column order must line up with the headers built above.
				dt=rReportDB.rGetMortagageStat_SolbeVio(sStartDate,sEndDate,txtProject,txtRegion);
				dt.Columns.Remove("BankID");
				lColNum=dt.Rows.Count;
				int i1=dt.Columns.Count;
				string rTempStr="";
				for(i=0;i<lColNum;i++)
				{
					rTempStr=rTempStr+"<tr>";
					for(k=0;k<i1;k++)
					rTempStr=rTempStr+"<td Width=80>"+dt.Rows[i][k].ToString()+"</td>";
					rTempStr=rTempStr+"</tr>";
				}
				rReport=rReport+rTempStr;
				rReport=rReport+"</table>";
				lblShow.Text=rReport;
				}
			}

		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}
	}
}
