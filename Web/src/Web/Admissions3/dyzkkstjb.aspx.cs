/*
 * Shows, in a DataGrid, the rows returned by stored procedure p_ss_zkkstj_proc for a year picked
 * from a list, and opens a printable version on request. On first load BindNd fills the year list,
 * and then BindData runs the procedure with the selected year. Postback handlers either rebind
 * with the current year or send the browser back to a fresh load. The print button rebinds and
 * opens dyzkkstjb_print.aspx, which reads its year from zs_dwxx.zsnd and not from drpnd.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Common;
using Admissions5.Component;
using Wuqi.Webdiyer;

namespace Web.Admissions3
{
	/// <summary>
	/// dyzkkstjb 的摘要说明。
	/// 准考考生统计表
	/// </summary>
	public class dyzkkstjb : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox txtbszf;
		protected System.Web.UI.WebControls.TextBox txtbsxs;
		protected System.Web.UI.WebControls.TextBox txtmszf;
		protected System.Web.UI.WebControls.TextBox txtmsxs;
		protected System.Web.UI.WebControls.TextBox txtzsfs;
		protected System.Web.UI.WebControls.TextBox txtkyzff;
		protected System.Web.UI.WebControls.TextBox txtkyxss;
		protected System.Web.UI.WebControls.TextBox txtkyzf;
		protected System.Web.UI.WebControls.TextBox txtkyxs;
		protected System.Web.UI.WebControls.TextBox txttlxss;
		protected System.Web.UI.WebControls.TextBox txtbzz;
		protected System.Web.UI.WebControls.TextBox txttlxs;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox txttlzf;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.CheckBox chksftms;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.LinkButton cmdPint;

		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Rebinding on postback would rebuild the year list and lose the user's choice, so
			// binding happens only on the first request.
			if (!Page.IsPostBack)
			{
				// The order matters: BindData reads drpnd.SelectedValue, so the list must be
				// filled first, and its first (newest) year is the default.
				BindDrop();
				BindData();
			}
		}


		/// <summary>
		/// 绑定下拉列表
		/// </summary>

		private void BindDrop()
		{
			BindNd();
		}

		private void BindNd()
		{
			// The union merges the years found in zs_sbm with the current zsnd without duplicates,
			// and the descending order puts the newest year first.
			drpnd.DataSource = new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField = "nd";
			drpnd.DataValueField = "nd";
			drpnd.DataBind();
		}
		/// <summary>
		/// 调用存储过程，绑定数据
		/// </summary>
		private void BindData()
		{
			Comm comm = new Comm();
			SqlParameter[] paras = new SqlParameter[1];
			paras[0] = new SqlParameter("@nd",System.Data.SqlDbType.VarChar);
			// The chosen year is passed as a VarChar string.
			paras[0].Value = drpnd.SelectedValue;
			DataSet ds = comm.ExecuteStored ("p_ss_zkkstj_proc",paras);

			dgData.DataSource = ds.Tables[0].DefaultView;
			// DataBind throws when CurrentPageIndex is past the pages of the new data. The catch
			// then moves to the last page and binds again: a grid left on index 4 whose new data
			// has 3 pages retries at index 2.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}

		}



		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");			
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
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// 重新加载页面
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Sends the browser to the same path without a query string, which gives a fresh first
			// load and resets the year list to its default.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}
		
		/// <summary>
		/// 刷新数据
		/// </summary>
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Rebinds using whichever year is currently selected.
			BindData();
		}

		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			BindData();
				// The key "1" registers this window-opening script once in the response.
				this.RegisterStartupScript("1","<script language=javascript>window.open('dyzkkstjb_print.aspx')</script>");

		}
		
	}
}
