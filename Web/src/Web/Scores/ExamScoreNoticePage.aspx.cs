/*
 * Lets a user filter exam candidates by year, department, major, exam mode and candidate number.
 * It shows their initial-test scores, with a computed total, in a paged and sortable grid. On
 * first load the year list is bound before the department and major lists, because their queries
 * read the selected year, and the major query also reads the selected department. BindData builds
 * the query from the current filters and reuses the paging and sort state kept in session keys;
 * the grid, pager and sort handlers update that state before they rebind. The print link rebinds,
 * sets two session flags and opens a print page in a new window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;
using Wuqi.Webdiyer;

namespace Web.Scores
{
	public class ExamScoreNoticePage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList ExamModeList;
		protected System.Web.UI.WebControls.TextBox CandidateNoBox;
		protected System.Web.UI.WebControls.TextBox CandidateCodeBox;
		protected System.Web.UI.WebControls.TextBox TeacherCodeBox;
		protected System.Web.UI.WebControls.CheckBox PrintAddressCheck;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList MajorList;
		protected System.Web.UI.WebControls.DropDownList DepartmentList;
		protected System.Web.UI.WebControls.DropDownList YearList;
		protected System.Web.UI.WebControls.CheckBox PrintFormulaCheck;
		protected string sFileName;
		protected System.Web.UI.WebControls.CheckBox StudentOnlyCheck;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
				Binddrop();
		 }
		/// <summary>
		/// Order matters: BindYx and BindZy read YearList.SelectedValue and
		/// DepartmentList.SelectedValue, so years must be bound first and departments before
		/// majors.
		/// </summary>
		private void Binddrop()
		{	           
	
			BindNd();
			BindYx();
			BindZy();
			ExamModeList.DataSource=new Comm().GetList("select ksfsm,ksfs from dm_ksfs");
			ExamModeList.DataTextField="ksfs";
			ExamModeList.DataValueField="ksfsm";
			ExamModeList.DataBind();
            ExamModeList.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindNd()
		{
			YearList.DataSource=new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearList.DataTextField = "nd";
			YearList.DataValueField = "nd";
			YearList.DataBind();
		}

		private void BindYx()
		{
			// A non-empty session value limits the list to departments matched by LIKE and adds no
			// blank item, so the user cannot choose beyond them. An empty value lists every
			// department for the year and adds a blank first item that means any department.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				DepartmentList.DataSource=new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString()+"' and nd='"+YearList.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				DepartmentList.DataTextField="yxmc";
				DepartmentList.DataValueField="yxsh";
				DepartmentList.DataBind();
			}
			else
			{
				DepartmentList.DataSource=new Comm().GetList("select * from zs_ss_yxsh where nd='"+YearList.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				DepartmentList.DataTextField="yxmc";
				DepartmentList.DataValueField="yxsh";
				DepartmentList.DataBind();
			}
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				DepartmentList.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindZy()
		{
			// The list is rebuilt on every call, and its blank first item gives an empty
			// SelectedValue, which BindData treats as no major filter. When the blank department
			// is selected, this query filters on an empty yxsh.
			MajorList.DataSource=new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+YearList.SelectedValue.Replace("'","''")+"' and yxsh='"+DepartmentList.SelectedValue.Replace("'","''")+"' order by zydm").Tables[0].DefaultView;
			MajorList.DataTextField="zymc";
			MajorList.DataValueField="zydm";
			MajorList.DataBind();
			MajorList.Items.Insert(0,new ListItem("--请选择--",""));

		}              

		private void BindData()
		{	
			// The total column zf adds the four subject scores and counts a NULL or negative score
			// as 0. For example, scores of 60, NULL, -1 and 80 give a zf of 140.
			string strSql = "select *,case when isnull(zzll,0)<0 then 0 else isnull(zzll,0) end";
			strSql+="+case when isnull(wgy,0)<0 then 0 else isnull(wgy,0) end+case when isnull(ywk1,0)<0 then 0 else isnull(ywk1,0) end";
			strSql+="+case when isnull(ywk2,0)<0 then 0 else isnull(ywk2,0) end  zf from ";
			strSql+=" (select a.ksbh,a.bmh,a.xm,ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),a.txdz,a.lxdh,a.zzllmc,a.wgymc,a.ywk1mc,a.ywk2mc,a.zzllm,a.wgym,a.ywk1m,a.ywk2m,";
			strSql+="yxmc=(select xsmc from py_xs where xsbh=a.yxsm ),zymc=(select mc from py_zy where zydm=a.bkzydm),";
			strSql+="zzll=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and dydm='1'),";
			strSql+="wgy=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and dydm='2'),";
			strSql+="ywk1=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and dydm='3'),";
			strSql+="ywk2=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and (dydm='4' or dydm='5'))";
			// The 1=1 condition lets each optional filter below be appended with a leading "and",
			// whichever filters apply.
			strSql+=" from zs_sbm a where 1=1 ";

			// Each filter is added only when its control has a value. Single quotes are doubled
			// before the value is placed between quotes.
			if(DepartmentList.SelectedValue!="") strSql+=" and a.yxsm='"+DepartmentList.SelectedValue.Replace("'","''")+"'";
			if(MajorList.SelectedValue!="") strSql+=" and a.bkzydm='"+MajorList.SelectedValue.Replace("'","''")+"'";
			if(ExamModeList.SelectedValue!="") strSql+=" and a.ksfsm='"+ExamModeList.SelectedValue.Replace("'","''")+"'";
			if(StudentOnlyCheck.Checked) strSql+=" and a.fsbj='1'";
			if(CandidateNoBox.Text!="") strSql+=" and a.ksbh='"+this.CandidateNoBox.Text.Replace("'","''")+"'";
			if(YearList.SelectedValue!="") strSql+=" and a.nd='"+YearList.SelectedValue.Replace("'","''")+"'";
			// This closes the derived table a. Exam mode '22' is always excluded, and rows come
			// back ordered by candidate number unless a view sort overrides that.
			strSql+=" and a.ksfsm<>'22') a order by a.ksbh ";

			// The finished query is kept in session key cjd, so later requests can use it without
			// rebuilding the filters.
			Session["cjd"] = strSql;
			DataSet ds=new Comm().GetList(strSql);
			dgData.PageSize=int.Parse("15");
			pager.PageSize=int.Parse("15");				
			// RecordCount is the size of the full result set, because every matching row is loaded
			// and the DataGrid pages them in memory.
			pager.RecordCount=ds.Tables[0].Rows.Count;

			// Session key Pagedykscjtzd_ss holds a one-based page number that defaults to 1. The
			// DataGrid needs a zero-based index, which is why 1 is subtracted further down.
			pager.CurrentPageIndex=int.Parse((Tools.IsNull(Session["Pagedykscjtzd_ss"],"1")).ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			// An empty sort keeps the SQL order. Otherwise the string stored by
			// dgData_SortCommand, such as "xm" or "xm desc", orders the view.
			ds.Tables[0].DefaultView.Sort=(Tools.IsNull(Session["Sortdykscjtzd_ss"],"")).ToString();
			dgData.CurrentPageIndex=int.Parse((Tools.IsNull(Session["Pagedykscjtzd_ss"],"1")).ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			// If the stored page is past the end, DataBind throws, and the grid is bound again at
			// its last page. This happens, for instance, when the stored page is 5 but a narrower
			// filter now yields only 2 pages.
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
			this.YearList.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.DepartmentList.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.CandidateNoBox.TextChanged += new System.EventHandler(this.txtksbh_TextChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// When a row's template contains droSSYX1 or droSSYX, this fills it with every py_xs row.
		/// It runs one query per list for each item.
		/// </summary>
		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			//显示邮寄来校学院
			DropDownList oDropDownList1 = (DropDownList) e.Item.FindControl("droSSYX1");
			if (oDropDownList1 != null) {
				oDropDownList1.DataSource = new Comm().GetList("select xsbh,xsmc from py_xs");
				oDropDownList1.DataTextField = "xsmc";
				oDropDownList1.DataValueField = "xsbh";
				oDropDownList1.DataBind();
			}
			oDropDownList1 = (DropDownList) e.Item.FindControl("droSSYX");
			if (oDropDownList1 != null) {
				oDropDownList1.DataSource = new Comm().GetList("select xsbh,xsmc from py_xs");
				oDropDownList1.DataTextField = "xsmc";
				oDropDownList1.DataValueField = "xsbh";
				oDropDownList1.DataBind();
			}
		}
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header and footer items have an ItemIndex of -1, so only data rows get the hover
			// highlight.
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// A row with a LinkButton1 asks the browser for confirmation, and cancelling the
			// confirm stops that postback.
			LinkButton oLinkButton = (LinkButton)e.Item.FindControl("LinkButton1");
			if(oLinkButton != null)
				oLinkButton.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid's NewPageIndex is zero-based, while the session holds a one-based page,
			// so 1 is added.
			Session["Pagedykscjtzd_ss"] = e.NewPageIndex+1;
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// e.NewPageIndex is stored unchanged, and BindData reads it as a one-based page.
		/// </summary>
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pagedykscjtzd_ss"] = e.NewPageIndex;
			BindData();

		}

		/// <summary>
		/// Arrow images are first removed from every header, so at most one column shows an arrow.
		/// Clicking the column whose stored sort equals its expression switches to descending with
		/// a down arrow. Any other click starts an ascending sort with an up arrow; this includes a
		/// column already sorted descending, because the stored " desc" no longer matches. For
		/// example, clicking xm stores "xm", clicking again stores "xm desc", and a third click
		/// stores "xm".
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e) 
		{   for(int i = 0; i < dgData.Columns.Count; i++)
				this.dgData.Columns[i].HeaderText = this.dgData.Columns [i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
				if(Tools.IsNull(Session["Sortdykscjtzd_ss"],"").ToString()==e.SortExpression) 
				{
					Session["Sortdykscjtzd_ss"]=Session["Sortdykscjtzd_ss"] + " desc";
					for(int i = 0; i < dgData.Columns.Count; i++) 
						if(dgData.Columns[i].SortExpression == e.SortExpression) 
						{   
							dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
							break;
						}
				}
				else
				{
					Session["Sortdykscjtzd_ss"]=e.SortExpression; 
					for(int i = 0; i < dgData.Columns.Count; i++) 
						if(dgData.Columns[i].SortExpression == e.SortExpression) 
						{   
							dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
							break;
						}
				}
				BindData();

		}

		private void txtksbh_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// BindData runs first, so session key cjd holds the query for the current filters before
		/// the print page opens. The two flags are stored as "1" or "0".
		/// </summary>
		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			this.BindData();
			if(PrintAddressCheck.Checked)
				Session["sfdytxdz"] = "1";
			else
				Session["sfdytxdz"] = "0";

			if(PrintFormulaCheck.Checked)
				Session["cscjdgs"] = "1";
			else
				Session["cscjdgs"] = "0";
			// The script runs when the returned page loads in the browser and opens the print page
			// in a new window.
			this.RegisterStartupScript("1","<script language=javascript>window.open('dykscjtzd_ss_print.aspx')</script>");
		}

		/// <summary>
		/// A new year changes the choice of both departments and majors, so both are rebound,
		/// departments first.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}

		/// <summary>
		/// Only the major list depends on the department.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
		}

	}
}
