/*
 * Shows the signed-in user's task reminders in a paged grid and sends the browser to an operation
 * page when a row is selected. On the first request, vInitPage copies the TaskType request value
 * and the session's project, role and user IDs into hidden-purpose text boxes. dgdTaskBind then
 * reads those boxes back to query TaskAwokeDB and bind the grid. Because the boxes post back with
 * the form, paging and selection rebind with the same filters without touching the session again.
 * Selecting a row builds a target URL from the row's cells and its operation code, then emits a
 * script that navigates the parent frame.
 */
#region Using

using System;
using System.Data;
using System.Security.Principal;


using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using SaleWeb.Framework;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Exceptions;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using CALDETEC.Web;
using CALDETEC.BusinessRules.Rules;
using CALDETEC.Common.License;

#endregion

namespace SaleWeb.MyHomePage
{
	/// <summary>
	/// Code-behind page; its grid events are wired in InitializeComponent rather than in the
	/// markup.
	/// </summary>
	public class MyTask : System.Web.UI.Page
	{
		/// <summary>
		/// Holds the task type taken from the request; it is posted back so later rebinds reuse it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtTaskType;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.TextBox txtnUserID;
		protected System.Web.UI.WebControls.TextBox txtnRoleID;
		/// <summary>
		/// Grid of tasks; its cell order (contract, process, house, operation code) is what
		/// dgdTask_SelectedIndexChanged depends on.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdTask;
	
		/// <summary>
		/// Runs the initial fill only on the first request; postbacks keep the grid's and text
		/// boxes' state and leave rebinding to the grid event handlers.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.IsPostBack)
			{
				// Must run before dgdTaskBind, because the bind reads its filters from the text
				// boxes this fills.
				vInitPage();
				dgdTaskBind();
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load and the grid handlers here, before the Load event
		/// is raised later in the page life cycle.
		/// </summary>
		protected override void OnInit(EventArgs e)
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
			this.dgdTask.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdTask_PageIndexChanged);
			this.dgdTask.SelectedIndexChanged += new System.EventHandler(this.dgdTask_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 成员变量声明
		#endregion
		#region 页面中使用的一些函数

		/// <summary>
		/// Request.Params looks across the query string, form, cookies and server variables. A
		/// missing or whitespace-only TaskType, or a missing session value, leaves that box with
		/// its markup default, so an empty string reaches the query.
		/// </summary>
		private void vInitPage()
		{

			if (Request.Params["TaskType"] != null && Request.Params["TaskType"].Trim() != "")
				txtTaskType.Text = Request.Params["TaskType"].ToString();

			if (Session["nProjectID"] != null)
				txtnProjectID.Text = Session["nProjectID"].ToString();

			if (Session["nRoleID"] != null)
				txtnRoleID.Text = Session["nRoleID"].ToString();


			if (Session["nUserID"] != null)
				txtnUserID.Text = Session["nUserID"].ToString();

		}

		/// <summary>
		/// Called on first load and after each page change; it re-queries every time instead of
		/// caching rows.
		/// </summary>
		private void dgdTaskBind()
		{
			DataTable dtTask = new DataTable();
			TaskAwokeDB taDb = new TaskAwokeDB();

			// The filters go in as strings exactly as held in the boxes, with a fixed "1" as the
			// fourth argument.
			dtTask = taDb.dtGetTaskAwoke(txtTaskType.Text, txtnProjectID.Text, txtnRoleID.Text, "1", txtnUserID.Text);

			dgdTask.DataSource = dtTask;
			// DataBind applies CurrentPageIndex, so the page index must be set before this call.
			dgdTask.DataBind();
					
		}

		#endregion

		private void dgdTask_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			
		}

		/// <summary>
		/// Sets the new page index first, then rebinds; binding alone would redraw the page the
		/// grid was already on.
		/// </summary>
		private void dgdTask_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdTask.CurrentPageIndex=e.NewPageIndex;
			dgdTaskBind();
		}

		/// <summary>
		/// Reads the selected row by cell position. Moving or adding columns before index 3 changes
		/// which values are read. int.Parse throws if cell 3 is not plain integer text.
		/// </summary>
		private void dgdTask_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string ShowUrl="";
			string nContractIDText  = dgdTask.SelectedItem.Cells[0].Text;
			string nHouseIDText     = dgdTask.SelectedItem.Cells[2].Text;
			string nProcessID   = dgdTask.SelectedItem.Cells[1].Text;
			int nSystemOperateID = int.Parse(dgdTask.SelectedItem.Cells[3].Text);

			// Relative to the Sales folder; it is prefixed with "../Sales/" when used as the outer
			// return address.
			string ReturnUrl = "Velvaria.aspx?nHouseID="+nHouseIDText;

			// Codes 2, 4, 6, 7, 64, 66, 98 and 102 open PaymentOperate with nProductType=1. Codes
			// 3, 5, 8–14, 20, 24 and 67 open ProcessOperate. Any other code leaves ShowUrl empty.
			// Inside the nested ShowUrl value, "||" stands in for "&", so the inner query stays
			// inside one outer parameter, and only the final "&ReturnUrl=" belongs to OperatorMain
			// itself.
			switch (nSystemOperateID)
			{
				case 2:
					ShowUrl =  "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="+
						nContractIDText + "||nProcessID=" + nProcessID.ToString()+"||nProductType=1&ReturnUrl=../Sales/"+ReturnUrl;
					break;

				case 3:
					// Unlike the other ProcessOperate cases, code 3 does not pass
					// nSystemOperateID.
					ShowUrl =  "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID="+nContractIDText.ToString()+
						"||nProcessID=" + nProcessID.ToString()+"||nHouseID=" + nHouseIDText.ToString()+"||ReturnUrl="+ReturnUrl+"&ReturnUrl=../Sales/"+ReturnUrl;
					break;

				case 4:
					ShowUrl =  "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="+nContractIDText +
						"||nProcessID=" + nProcessID.ToString()+"||nProductType=1&ReturnUrl=../Sales/"+ReturnUrl;
					break;

				case 5:
					// Example with contract 12, process 3, house 7 and code 5:
					// ShowUrl=../sales/ProcessOperate.aspx?nContractID=12||nProcessID=3||nHouseID=7||nSystemOperateID=5||ReturnUrl=Velvaria.aspx?nHouseID=7&ReturnUrl=../Sales/Velvaria.aspx?nHouseID=7.
					ShowUrl =  "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID="+nContractIDText.ToString()+
						"||nProcessID=" + nProcessID.ToString()+"||nHouseID=" + nHouseIDText.ToString()+"||nSystemOperateID="+nSystemOperateID.ToString()+
						"||ReturnUrl="+ReturnUrl+"&ReturnUrl=../Sales/"+ReturnUrl;
					break;

				case 6:
					ShowUrl =  "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="+nContractIDText +
						"||nProcessID=" + nProcessID.ToString()+"||nProductType=1&ReturnUrl=../Sales/"+ReturnUrl;
					break;

				case 7:
					ShowUrl =  "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="+nContractIDText +
						"||nProcessID=" + nProcessID.ToString()+"||nProductType=1&ReturnUrl=../Sales/"+ReturnUrl;
					break;

				case 8:
					ShowUrl =  "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID="+nContractIDText.ToString()+
						"||nProcessID=" + nProcessID.ToString()+"||nHouseID=" + nHouseIDText.ToString()+"||nSystemOperateID="+nSystemOperateID.ToString()+
						"||ReturnUrl="+ReturnUrl+"&ReturnUrl=../Sales/"+ReturnUrl;
					break;

				case 9:
					ShowUrl =  "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID="+nContractIDText.ToString()+
						"||nProcessID=" + nProcessID.ToString()+"||nHouseID=" + nHouseIDText.ToString()+"||nSystemOperateID="+nSystemOperateID.ToString()+
						"||ReturnUrl="+ReturnUrl+"&ReturnUrl=../Sales/"+ReturnUrl;
					break;

				case 10:
					ShowUrl =  "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID="+nContractIDText.ToString()+
						"||nProcessID=" + nProcessID.ToString()+"||nHouseID=" + nHouseIDText.ToString()+"||nSystemOperateID="+nSystemOperateID.ToString()+
						"||ReturnUrl="+ReturnUrl+"&ReturnUrl=../Sales/"+ReturnUrl;
					break;
					
				case 11:
					ShowUrl =  "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID="+nContractIDText.ToString()+
						"||nProcessID=" + nProcessID.ToString()+"||nHouseID=" + nHouseIDText.ToString()+"||nSystemOperateID="+nSystemOperateID.ToString()+
						"||ReturnUrl="+ReturnUrl+"&ReturnUrl=../Sales/"+ReturnUrl;
					break;

				case 12:
					ShowUrl =  "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID="+nContractIDText.ToString()+
						"||nProcessID=" + nProcessID.ToString()+"||nHouseID=" + nHouseIDText.ToString()+"||nSystemOperateID="+nSystemOperateID.ToString()+
						"||ReturnUrl="+ReturnUrl+"&ReturnUrl=../Sales/"+ReturnUrl;
					break;

				case 13:
					ShowUrl =  "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID="+nContractIDText.ToString()+
						"||nProcessID=" + nProcessID.ToString()+"||nHouseID=" + nHouseIDText.ToString()+"||nSystemOperateID="+nSystemOperateID.ToString()+
						"||ReturnUrl="+ReturnUrl+"&ReturnUrl=../Sales/"+ReturnUrl;
					break;

				case 14:
					ShowUrl =  "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID="+nContractIDText.ToString()+
						"||nProcessID=" + nProcessID.ToString()+"||nHouseID=" + nHouseIDText.ToString()+"||nSystemOperateID="+nSystemOperateID.ToString()+
						"||ReturnUrl="+ReturnUrl+"&ReturnUrl=../Sales/"+ReturnUrl;
					break;

				case 64:
					ShowUrl =  "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="+nContractIDText +
						"||nProcessID=" + nProcessID.ToString()+"||nProductType=1&ReturnUrl=../Sales/"+ReturnUrl;
					break;

				case 66:
					ShowUrl =  "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="+nContractIDText +
						"||nProcessID=" + nProcessID.ToString()+"||nProductType=1&ReturnUrl=../Sales/"+ReturnUrl;
					break;

				case 67:
					ShowUrl =  "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID="+nContractIDText.ToString()+
						"||nProcessID=" + nProcessID.ToString()+"||nHouseID=" + nHouseIDText.ToString()+"||nSystemOperateID="+nSystemOperateID.ToString()+
						"||ReturnUrl="+ReturnUrl+"&ReturnUrl=../Sales/"+ReturnUrl;
					break;

				case 20:
					ShowUrl =  "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID="+nContractIDText.ToString()+
						"||nProcessID=" + nProcessID.ToString()+"||nHouseID=" + nHouseIDText.ToString()+"||nSystemOperateID="+nSystemOperateID.ToString()+
						"||ReturnUrl="+ReturnUrl+"&ReturnUrl=../Sales/"+ReturnUrl;
					break;

				case 24:
					ShowUrl =  "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID="+nContractIDText.ToString()+
						"||nProcessID=" + nProcessID.ToString()+"||nHouseID=" + nHouseIDText.ToString()+"||nSystemOperateID="+nSystemOperateID.ToString()+
						"||ReturnUrl="+ReturnUrl+"&ReturnUrl=../Sales/"+ReturnUrl;
					break;

				case 102:
					ShowUrl =  "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="+nContractIDText +
						"||nProcessID=" + nProcessID.ToString()+"||nProductType=1&ReturnUrl=../Sales/"+ReturnUrl;
					break;

				case 98:
					ShowUrl =  "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="+nContractIDText +
						"||nProcessID=" + nProcessID.ToString()+"||nProductType=1&ReturnUrl=../Sales/"+ReturnUrl;
					break;

			}
			
			// Navigates the enclosing frame rather than this page, so the page is expected to sit
			// inside a frame or iframe. The URL is inserted into the script as built, with no
			// encoding.
			Response.Write("<script language=javascript>parent.location.href=\"" + ShowUrl + "\"</script>");
			
		}
}
}
