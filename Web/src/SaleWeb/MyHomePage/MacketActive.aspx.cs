/*
 * Shows a grid of task reminders for the current user. On the first request, the request's
 * TaskType value and the session's project, role and user IDs are copied into text boxes. The grid
 * is then filled from TaskAwokeDB using those box values. Later postbacks reuse the posted box
 * values, so paging rebinds with the same filters.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;

namespace SaleWeb.MyHomePage
{
	/// <summary>
	///	MacketActive 的摘要说明。
	/// </summary>
	public class MacketActive : System.Web.UI.Page
	{											   
		protected System.Web.UI.WebControls.TextBox txtTaskType;
		protected System.Web.UI.WebControls.TextBox txtnRoleID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.TextBox txtnUserID;
		protected System.Web.UI.WebControls.DataGrid dgdTask;	

		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			if (!this.IsPostBack)
			{
				// This must run before the bind, because dgdTaskBind reads its filters from the
				// text boxes this fills.
				vInitPage();
				dgdTaskBind();
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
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
			this.dgdTask.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgdTask_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void vInitPage()
		{
			// A missing, empty or whitespace-only TaskType leaves the box as it was.
			if (Request.Params["TaskType"]!= null && Request.Params["TaskType"].Trim()!="")
				txtTaskType.Text = Request.Params["TaskType"].ToString();

			// A missing session key leaves its box empty, so an empty string is passed to the
			// query.
			if (Session["nProjectID"] != null)
				txtnProjectID.Text = Session["nProjectID"].ToString();

			if (Session["nRoleID"] != null)
				txtnRoleID.Text = Session["nRoleID"].ToString();

			if (Session["nUserID"] != null)
				txtnUserID.Text = Session["nUserID"].ToString();
		}

		/// <summary>
		/// 得到市场培训
		/// </summary>
		private void dgdTaskBind()
		{
			DataTable objDataTable = new DataTable();

			objDataTable =  new CALDETEC.DataAccess.TaskAwokeDB().dtGetTaskAwoke(txtTaskType.Text,txtnProjectID.Text,txtnRoleID.Text,"1",txtnUserID.Text);

			dgdTask.DataSource=objDataTable;	
			dgdTask.DataBind();
		}

		private void dgdTask_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		}

		private void dgdTask_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The index is set before rebinding so that DataBind renders the requested page.
			dgdTask.CurrentPageIndex = e.NewPageIndex;
			dgdTaskBind();
		}
	}
}
