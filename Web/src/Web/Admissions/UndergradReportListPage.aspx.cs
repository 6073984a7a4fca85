/*
 * Lists the rows returned by p_scsbdagsj_bs_proc for one college or for all of them, and exports
 * the same rows to a FoxPro .dbf file. The college list is filled on the first request, and the
 * grid is bound only on the image button click or a page change. The DataGrid and the AspNetPager
 * share 15 rows per page. The current page is kept in Session["Page_scsbdag_bs"] as a one-based
 * number, which every rebind reads.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using System.Text;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Web.Security;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Admissions
{
	public class UndergradReportListPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label RecordCountLabel;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.TextBox ExamNumberBox;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected Wuqi.Webdiyer.AspNetPager pager;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// The list is filled only on the first request; postbacks keep the chosen college
				// for BindData and the export.
				BindDrop();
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
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void BindDrop()
		{
			BindYx();
		}

		private void BindYx()
		{
			// Requires Session["Zsgl_LoginUserYx"] to be set. A non-empty value limits zs_bs_yxsh
			// rows to a yxsh that matches it through LIKE, with single quotes doubled to keep the
			// value inside the literal.
			if (Session["Zsgl_LoginUserYx"].ToString()!="")
			{	
				CollegeDropDown.DataSource = new Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField = "yxmc";
				CollegeDropDown.DataValueField = "yxsh";
				CollegeDropDown.DataBind();
			}
			else
			{
				CollegeDropDown.DataSource = new Comm().GetList("select * from zs_bs_yxsh  order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField = "yxmc";
				CollegeDropDown.DataValueField = "yxsh";
				CollegeDropDown.DataBind();
			}
			// The placeholder has an empty value, which BindData and the export turn into "%".
			if (Session["Zsgl_LoginUserYx"].ToString()=="")
				CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindData()
		{
			SqlParameter[] parameters ={new SqlParameter("@yxsh",SqlDbType.NVarChar)};
			// An empty selection becomes "%", which requests all colleges.
			if (CollegeDropDown.SelectedValue!="") {parameters[0].Value = CollegeDropDown.SelectedValue;}
			else
			{parameters[0].Value = "%";}

			DataSet ds=new Comm().ExecuteStored("p_scsbdagsj_bs_proc",parameters);
			dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;

			// The stored page is one-based and defaults to 1; it is set before CustomInfoText so
			// the info line shows it.
			pager.CurrentPageIndex =int.Parse(Tools.IsNull(Session["Page_scsbdag_bs"],"1").ToString());
			pager.CustomInfoText ="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText +=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			//要表格排序
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sort_scnlqk_bs"],"").ToString();
			// Converts to the grid's zero-based index, so stored page 2 becomes 1.
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Page_scsbdag_bs"],"1").ToString())-1;

			dgData.DataSource = ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				
				// When the stored page lies past the end, for example page 4 while the list now
				// has 30 rows (two pages), binding throws and the grid retries at its last page
				// per PageCount.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
			// Counts only the rows on the shown page, not the total.
			RecordCountLabel.Text = "列表记录总数："+dgData.Items.Count.ToString();

		}

		/// <summary>
		/// 鼠标经过表格单元自动加亮显示
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows (ItemIndex 0 and up) get the hover colours.
			if (e.Item.ItemIndex >= 0){
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Adding one to the zero-based grid index keeps the session value one-based.
			Session["Page_scsbdag_bs"] = e.NewPageIndex + 1;
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is stored unchanged and read as one-based, like the grid's value.
			Session["Page_scsbdag_bs"] = e.NewPageIndex;
			BindData();
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Keeps the stored page; BindData's fallback handles a page past the new end.
			BindData();
		}

		#region 导出表格
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string strdbfname = "scsbdag";

			SqlParameter[] parameters ={new SqlParameter("@yxsh",SqlDbType.NVarChar)};
			SystemFramework.DbFileMapDataSet dbfms=new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"),strdbfname,SystemFramework.DbFileMapDataSet.TableType.FoxPro); 

			if (CollegeDropDown.SelectedValue!="") {parameters[0].Value = CollegeDropDown.SelectedValue;}
			else {parameters[0].Value = "%";}
			// Uses the same filter as BindData, but exports the whole result without paging or
			// sort.
			DataSet ds=new Comm().ExecuteStored("p_scsbdagsj_bs_proc",parameters);

			string excelfile="";
			if (dbfms.Convert(ds))
			{
				excelfile="../dbf/" + strdbfname + ".dbf";
				Response.Write("<script language=javascript>window.open('"+excelfile+"')</script>"); 
			}
			else
			{
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}
			
		}
		#endregion
	}
}
