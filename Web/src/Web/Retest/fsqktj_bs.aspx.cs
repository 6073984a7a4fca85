/*
 * Shows doctoral retest statistics per department in a grid and can export them as a CSV file. On
 * the first request BindDrop fills DepartmentList from zs_bs_yxsh, and BindData then passes the
 * selected department, or % when none is chosen, to the stored procedure p_bs_fsqktjb_proc. The
 * search image button runs BindData again. The export link rebinds and then writes the grid out,
 * naming the file after the admission year read from zs_dwxx. Refresh reloads the page in the
 * browser.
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
	public class PhdRetestStatsPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox PhdTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox PhdCountBox;
		protected System.Web.UI.WebControls.TextBox MasterTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox MasterCountBox;
		protected System.Web.UI.WebControls.TextBox AdmissionTotalBox;
		protected System.Web.UI.WebControls.TextBox ResearchTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchCountBox;
		protected System.Web.UI.WebControls.TextBox ResearchScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchNumberBox;
		protected System.Web.UI.WebControls.TextBox TotalCountBox;
		protected System.Web.UI.WebControls.TextBox StandardTotalBox;
		protected System.Web.UI.WebControls.TextBox TotalNumberBox;
		protected System.Web.UI.WebControls.TextBox StandardBox;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox TotalScoreBox;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.DropDownList DepartmentList;

		/// <summary>
		/// Binding only on the first request lets view state keep the list selection and grid
		/// across postbacks; BindDrop must run before BindData because BindData reads
		/// DepartmentList.SelectedValue.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{         
				BindDrop();
				BindData();
			}
		}

		/// <summary>
		/// The session key must hold a string, empty for users who may see every department, since
		/// ToString is called on it directly; a non-empty value is used as a LIKE pattern against
		/// yxsh.
		/// </summary>
		private void BindDrop()
		{
			//根据报考学校为单位列表
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                DepartmentList.DataSource = new Comm().GetList("select * from zs_bs_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString().Replace("'", "''") + "' order by yxsh").Tables[0].DefaultView;
                DepartmentList.DataTextField = "yxmc";
                DepartmentList.DataValueField = "yxsh";
                DepartmentList.DataBind();
            }
            else
            {
                DepartmentList.DataSource = new Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
                DepartmentList.DataTextField = "yxmc";
                DepartmentList.DataValueField = "yxsh";
                DepartmentList.DataBind();
            }
            // Only unrestricted users get the empty-valued placeholder as the first item, which
            // BindData turns into % so the procedure gets a match-all department.
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                DepartmentList.Items.Insert(0, new ListItem("--请选择--", ""));
		}

		private void BindData()
		{   
			//绑定列表

			Comm comm=new Comm();
            SqlParameter[] paramArr = new SqlParameter[1];
            paramArr[0] = new SqlParameter("@yxsh", SqlDbType.VarChar);
            if (DepartmentList.SelectedValue != "")
                paramArr[0].Value = DepartmentList.SelectedValue;
            else
                paramArr[0].Value = "%";

            DataSet ds = comm.ExecuteStored("p_bs_fsqktjb_proc", paramArr);
            dgData.DataSource = ds.Tables[0].DefaultView;
			
			// DataBind can fail when CurrentPageIndex is past the new page count, for example page
			// 5 kept from before while the new result has only 3 pages; the catch moves to the
			// last page and binds again.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}		
		}

		/// <summary>
		/// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
		/// highlight.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{		
			// 为列表加入客户端事件

			if(e.Item.ItemIndex >= 0)
			{ 
			   e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';") ;    
				
			   e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';") ;  
			}
		}

		#region Web 窗体设计器生成的代码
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
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// CurrentExecutionFilePath has no query string, so the browser makes a fresh GET and
		/// Page_Load rebuilds the list and grid from scratch.
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>location.href='"+ Request.CurrentExecutionFilePath +"'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{//搜索按钮
			BindData();
		}

		/// <summary>
		/// BindData runs first so the grid holds current rows, and the column range 0 to Count-1
		/// covers every grid column in the exported file.
		/// </summary>
		private void lnkToExcel_Click(object sender, EventArgs e)
		{
			// 导出Excel文件
			BindData();
			Comm comm = new Comm();
			string nian = comm.ExecuteScalar("select zsnd from zs_dwxx");
			string filename = nian+ "年度全校复试情况统计";           
			Response.Write(PageCtrl.ExportDvToCsvFile(this, dgData,0,dgData.Columns.Count - 1, filename));
		}
	}
}
