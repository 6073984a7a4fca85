/*
 * Shows admission statistics for a year and a department as a grid, with CSV export. On first
 * load, BindDrop fills the year list and then the department list. BindData then runs the stored
 * procedure with those two selections and a category taken from the radio buttons. Changing the
 * year refills the department list, because that list is filtered by year, and then reloads the
 * grid. Changing the department, clicking Image3 or exporting only reloads the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;
using System.Data.SqlClient;

namespace Web.Retest
{
	/// <summary>
	/// AdmissionStatisticsPage 的摘要说明。
	/// </summary>
	public class AdmissionStatisticsPage : System.Web.UI.Page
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
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.RadioButton rdbxs;
		protected System.Web.UI.WebControls.RadioButton rdbzyxw;
		protected System.Web.UI.WebControls.DropDownList drpnd;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// The drop-downs must be bound first, because BindData reads their selected
				// values.
				BindDrop();
				BindData();
			}
		}
		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlText(string value)
		{
			// Doubles each single quote so the value can sit inside a quoted SQL literal; null
			// becomes an empty string.
			return value == null ? "" : value.Replace("'", "''");
		}
		/// <summary>
		/// 绑定下拉列表
		/// </summary>
		private void BindDrop()
		{
			//绑定年度
			BindNd();

			//绑定学院名称

			BindYx();
		}
		/// <summary>
		/// 绑定年度
		/// </summary>
		private void BindNd()
		{
			// UNION removes duplicate years across both tables, and the result column takes the
			// name nd from the first SELECT. Sorting descending puts the most recent year first,
			// so it is selected after DataBind.
			drpnd.DataSource =  new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField ="nd";
			drpnd.DataValueField ="nd";
			drpnd.DataBind();
		}
		/// <summary>
		/// 绑定院系
		/// </summary>
		private void BindYx()
		{
			// Reads drpnd.SelectedValue, so it must run after BindNd has bound the year list.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				// The session value is matched with LIKE, so any wildcard characters it contains
				// select every matching yxsh code.
				drpyx.DataSource =new Comm().GetList("select * from zs_ss_yxsh where yxsh like'"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SqlText(drpnd.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField ="yxmc";
				drpyx.DataValueField ="yxsh";
				drpyx.DataBind();
			}
			else
			{
				drpyx.DataSource =new Comm().GetList("select * from zs_ss_yxsh where nd='"+SqlText(drpnd.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				drpyx.DataTextField ="yxmc";
				drpyx.DataValueField ="yxsh";
				drpyx.DataBind();
			}
			// Only the unrestricted list gets a placeholder with an empty value, which BindData
			// then passes as @yxsh.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}

		//绑定数据		
		private void BindData()
		{
			Comm comm=new Comm();	
			SqlParameter[] prams ={
									  new SqlParameter("@nd",SqlDbType.NVarChar),
									  new SqlParameter("@yxsh",SqlDbType.NVarChar),
									  new SqlParameter("@lb",SqlDbType.NVarChar)
								   
								  };
			prams[0].Value =drpnd.SelectedValue;
			prams[1].Value =drpyx.SelectedValue;

			// "%" is the default when neither radio button is checked; if both are checked, "zyxw"
			// wins because it is assigned last.
			prams[2].Value ="%";
			if(rdbxs.Checked ==true)
				prams[2].Value ="xsx";
			if(rdbzyxw.Checked ==true)
				prams[2].Value ="zyxw";
			DataSet ds =comm.ExecuteStored("p_ss_fzynlqqktj_proc",prams);			
			dgData.DataSource =ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// Binding throws when CurrentPageIndex is past the new page count, for example
				// index 4 when the new data fills only 2 pages; the page is moved to the last one
				// (index 1) and bound again.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		
		
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an ItemIndex of -1, so only data rows get the
			// hover colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		
		}


		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Sends the browser to the page path without its query string, so the page loads as a
			// fresh GET and the !IsPostBack branch rebinds everything.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath +"'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the handlers, including Page_Load,
			// are attached before the Load event fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Binds the grid again with the current selections so the export uses the current
			// data, then writes the string returned by PageCtrl into the response.
			BindData();
			string strTitle="zynlt";
			Response.Write(PageCtrl.ExportDvToCsvFile(this,dgData,0,dgData.Columns.Count-1,strTitle));
		}

	}
}
