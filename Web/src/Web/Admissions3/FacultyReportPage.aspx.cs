/*
 * Shows the result of p_yxtjsjfs_bs_proc for the value picked in a drop-down in a paged grid, and
 * passes that result on for printing. The first request fills the drop-down and binds the grid,
 * and the search button rebinds it. The print link rebinds, stores the DataSet under yxtjsjqd_ds
 * and the picked text under yxtjsjqd_yxmc, then opens yxtjsjqd_bs_print.aspx, which reads both
 * session keys.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Admissions5.Common;

namespace Web.Admissions3
{
	public class FacultyReportPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList FacultyDropDown;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected string sFileName;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				Binddrop();
				BindData();
			}
		}

		private void Binddrop()
		{		
			BindYx();
		}
		
		private void BindYx()
		{
			// A non-empty session value limits the list to zs_bs_yxsh rows whose yxsh matches it
			// with LIKE, so a % or _ in the value widens the match. A missing session entry makes
			// ToString throw NullReferenceException.
			if (Session["Zsgl_LoginUserYx"].ToString() != "")
			{
				FacultyDropDown.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString().Replace("'", "''") + "' order by yxsh").Tables[0].DefaultView;
				FacultyDropDown.DataTextField = "yxmc";
				FacultyDropDown.DataValueField = "yxsh";
				FacultyDropDown.DataBind();			
			}
			else
			{
				FacultyDropDown.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
				FacultyDropDown.DataTextField = "yxmc";
				FacultyDropDown.DataValueField = "yxsh";
				FacultyDropDown.DataBind();
			}

			// This runs after DataBind because DataBind replaces the item list. The empty-valued
			// first item makes BindData send an empty @yxsh.
			if (Session["Zsgl_LoginUserYx"].ToString() == "") FacultyDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		
		private void BindData()
		{
			SqlParameter[] myParms = new SqlParameter[1];
			myParms[0] = new SqlParameter("@yxsh", System.Data.SqlDbType.VarChar,3);
			myParms[0].Value = FacultyDropDown.SelectedValue;

			DataSet ds = new Admissions5.Component.Comm().ExecuteStored("p_yxtjsjfs_bs_proc", myParms);

			Session["yxtjsjqd_ds"] = ds;
			dgData.DataSource = ds.Tables[0].DefaultView;
			// If binding throws, for example because CurrentPageIndex from an earlier, larger
			// result is now past the end, the grid moves to its last page and binds once more. A
			// second failure propagates.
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated+=new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{			
			BindData();
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			BindData();

			// The placeholder item has the value "", so its text is never used as the print title;
			// an empty string is stored instead.
			if (FacultyDropDown.SelectedValue != "")
				Session["yxtjsjqd_yxmc"] = FacultyDropDown.SelectedItem.Text;
			else
				Session["yxtjsjqd_yxmc"] = "";
			Page.RegisterStartupScript("1", "<script language=javascript>window.open('yxtjsjqd_bs_print.aspx')</script>");
		}

	}
}
