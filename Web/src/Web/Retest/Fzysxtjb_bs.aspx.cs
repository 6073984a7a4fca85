/*
 * Shows a statistics grid returned by the stored procedure p_bs_fzysxqktj_proc, filtered by the
 * unit picked in drpyx. On first load BindDrop fills the dropdown and BindData binds the grid.
 * BindData reads drpyx.SelectedValue, so the dropdown must be bound first. Later the image button,
 * a dropdown change and the export link each call BindData again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
 

using Admissions5.Component;
using Admissions5.SystemFramework;
  

namespace Web.Retest
{
	public class Fzysxtjb_bs : System.Web.UI.Page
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
  
		private void Page_Load(object sender, System.EventArgs e)
		{ 
			if (!Page.IsPostBack)
			{        
				BindDrop();
				BindData();
			}
		}

		 
		private void BindDrop()
		{
            BindYx();             
		}

      
		private void BindYx()
		{
            // A non-empty session value narrows the list to the matching rows and adds no
            // placeholder. An empty value lists every row and inserts "--请选择--" with value "" at
            // index 0, which BindData then sends as an empty @yxsh.
            if (Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				drpyx.DataSource = new Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
            }
			else
			{
				drpyx.DataSource = new Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
            }
			
			drpyx.DataTextField = "yxmc";
			drpyx.DataValueField = "yxsh";
			drpyx.DataBind();            
            if (Session["Zsgl_LoginUserYx"].ToString()=="")
				drpyx.Items.Insert(0,new ListItem("--请选择--",""));
		}
 


		private void BindData()
		{
		 
			Comm Comm=new Comm();
			SqlParameter[] parameters={
				                          new SqlParameter("@yxsh",SqlDbType.VarChar)};
			parameters[0].Value=drpyx.SelectedValue;
			DataSet ds=Comm.ExecuteStored("p_bs_fzysxqktj_proc",parameters);			
			
			dgData.DataSource = ds.Tables[0].DefaultView;
			 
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
			// InitializeComponent runs before base.OnInit, so the handlers, Page_Load included,
			// are attached before the page raises Load.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
					// The script reloads the page path with a plain GET. The next request is
					// therefore not a postback, and Page_Load rebuilds both the dropdown and the
					// grid.
					Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Rebinding first fills the grid for the current selection. The export then takes
			// every column, from index 0 to the last, and writes the result to the response.
			BindData();
			string FileName="fzyrstj";
			Response.Write(PageCtrl.ExportDvToCsvFile(this,dgData,0,dgData.Columns.Count-1,FileName));			
		}

	  
		
	 
	}
}
