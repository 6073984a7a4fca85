/*
 * Shows a project's achievement summary: totals over all rows of the project data in labels, a
 * project chart from STScoreBar with nType 2, and a grid of per-customer achievement rows for the
 * past month. Selecting a grid row shows that row's operator name and points imgBar1 at
 * STScoreBar, with the row index as nOperatorID. The Detail field is loaded twice per request,
 * first for the totals and then for the grid. Only the second value is left for the selection
 * handler.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Common;

namespace CALDETEC.Web.SaleTeam
{
	/// <summary>
	/// STScoreManage1 的摘要说明。
	/// </summary>
	public class STScoreManage1 : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgdGeneralDis;
		protected System.Web.UI.WebControls.Label labSeledName;
			
		protected System.Web.UI.WebControls.Image imgBar1;
		protected System.Web.UI.WebControls.Image imgBar2;
		
		private CALDETEC.Common.Data.OutstandingAchievementAssesDetail[] Detail;
		protected System.Web.UI.WebControls.Label labDate;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label labOrigialCustomer;
		protected System.Web.UI.WebControls.Label labCurrentCustomer;
		protected System.Web.UI.WebControls.Label labNewCustomer;
		protected System.Web.UI.WebControls.Label labPlanSaleAmount;
		protected System.Web.UI.WebControls.Label labFactSaleAmount;
		protected System.Web.UI.WebControls.Label labPlanBackAmount;
		protected System.Web.UI.WebControls.Label labFactBackAmount;
		protected System.Web.UI.WebControls.Label labProjectName;		
		protected System.Web.UI.WebControls.Label labFailCustomer;
	

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			imgBar1.Visible = false;
			labDate.Text = DateTime.Today.ToLongDateString();
			int nProjectID = 8;
			if (Request.Params["nProjectID"] != null)
				nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
			else if (Session["nProjectID"]!=null)
				nProjectID =int.Parse(Session["nProjectID"].ToString());

			int nUserID = 1;
			// 取得当前UserID 
			if (Session["nUserID"]!=null)
			{
				nUserID =int.Parse(Session["nUserID"].ToString());
				
			}
			else if (Request.Params["nUserID"] != null)
			{
				nUserID = int.Parse(Request.Params["nUserID"].ToString());
				
			}
			int nType = 1;
			// Replaces the default of 1 with the session role ID, which is passed as the third
			// argument of the grid query.
			nType = int.Parse(Session["nRoleID"].ToString());
			
			CALDETEC.Common.Data.RealtyProjectsDetail RealtyDetail = 
				new CALDETEC.DataAccess.RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);
			if(RealtyDetail != null)
				labProjectName.Text = RealtyDetail.sProjectName;
			imgBar2.ImageUrl = "STScoreBar.aspx?nProjectID="+nProjectID.ToString()+ "&nType=2";
			Detail = new CALDETEC.DataAccess.OutstandingAchievementAssesDB().rGetProjectOutstandingAchievement(nProjectID);
			
			int nProjectOriginalOpportunity = 0;
			int nProjectCurrentOpportunity = 0;
			int nProjectNewOpportunity = 0;
			int nProjectFailOpportunity = 0;
			decimal dlProjectPlanSaleAmount = 0;
			decimal dlProjectFactSaleAmount = 0;
			decimal dlProjectPlanBackAmount = 0;
			decimal dlProjectFactBackAmount = 0;
			// When the project lookup returns null, every total stays 0 and the labels show 0.
			if(Detail != null)
			{
				for (int i = 0; i < Detail.Length; i++)
				{
					nProjectOriginalOpportunity += Detail[i].nOrigialOpportunity;
					nProjectCurrentOpportunity += Detail[i].nCurrentOpportunity;
					nProjectNewOpportunity += Detail[i].nNewCustomer;
					dlProjectPlanSaleAmount += Detail[i].dlPlanSaleAmount;
					dlProjectFactSaleAmount += Detail[i].dlFactSaleAmount;
					dlProjectPlanBackAmount += Detail[i].dlPlanBackAmount;
					dlProjectFactBackAmount += Detail[i].dlFactBackAmount;
					nProjectFailOpportunity += Detail[i].nFailedOpportunity;
				}
			}
			labOrigialCustomer.Text = nProjectOriginalOpportunity.ToString();
			labCurrentCustomer.Text = nProjectCurrentOpportunity.ToString();
			labNewCustomer.Text = nProjectNewOpportunity.ToString();
			labPlanSaleAmount.Text = dlProjectPlanSaleAmount.ToString();
			labFactSaleAmount.Text = dlProjectFactSaleAmount.ToString();
			labPlanBackAmount.Text = dlProjectPlanBackAmount.ToString();
			labFactBackAmount.Text = dlProjectFactBackAmount.ToString();
			labFailCustomer.Text = nProjectFailOpportunity.ToString();
			
			// Reloaded on postbacks as well, so dgdGeneralDis_SelectedIndexChanged can index it.
			// Only the name is read there, so the unit change below matters only for binding.
			Detail = new CALDETEC.DataAccess.OutstandingAchievementAssesDB().rGetCustomerOutstandingAchievement(nUserID,-1,nType,nProjectID,DateTime.Today.AddMonths(-1));
			if (!IsPostBack)
			{
				//周月完成额改为万元为单位
				if(Detail != null)
				{
					for (int i = 0; i < Detail.Length; i ++)
					{
						// The amount is cast to int, divided by 100 in integer arithmetic, then
						// divided by 100 as a decimal. For example, 123456.78 becomes 123456, then
						// 1234, then 12.34.
						Detail[i].dlFactBackAmount =
							(decimal)((int)Detail[i].dlFactBackAmount/100)/100;
						Detail[i].dlFactSaleAmount=
							(decimal)((int)Detail[i].dlFactSaleAmount/100)/100;
					}
				}

				DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(Detail, typeof(OutstandingAchievementAssesDetail));
							
				this.dgdGeneralDis.DataSource = dt;

				this.dgdGeneralDis.DataBind();
				if(Detail != null)
				{
					// Preselects the first row and runs the handler, so the first operator's chart
					// shows without a click.
					dgdGeneralDis.SelectedIndex = 0;
					dgdGeneralDis_SelectedIndexChanged(sender, e);
				}
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdGeneralDis.SelectedIndexChanged += new System.EventHandler(this.dgdGeneralDis_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgdGeneralDis_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.labSeledName.Text = Detail[dgdGeneralDis.SelectedIndex].sOperatorName;
			
			// The grid row index becomes nOperatorID, which STScoreBar uses as an index into the
			// array its own query returns.
			this.imgBar1.ImageUrl = "STScoreBar.aspx?nOperatorID="+dgdGeneralDis.SelectedIndex.ToString()+ "&nType=1";
			imgBar1.Visible = true;
		}
	
	}
}
