/*
 * Lists enrollment records from zs_sbm in a DataGrid paged by an AspNetPager, filtered by year,
 * department, major, exam type, an exam-number range and a status radio choice. On first load
 * Binddrop fills the drop-downs and BindData runs the search, and every later event leads back to
 * BindData. BindData rebuilds the SQL from the controls each time. The page number, the sort
 * expression and the final query persist in Session, so paging, sorting and the print page all use
 * the same filter. The print link opens dykstxdz_ss_print.aspx, which reruns the query saved in
 * Session["ksdzbq"].
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Enrollment
{
	public class AdmissionSearchPage :System.Web.UI.Page
	{
		//定义protected对象
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;//文件上传存放的路径
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList ExamTypeDropDown;
		protected System.Web.UI.WebControls.TextBox StartExamNoBox;
		protected System.Web.UI.WebControls.TextBox EndExamNoBox;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.DropDownList DepartmentDropDown;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.RadioButton AllRadio;
		protected System.Web.UI.WebControls.RadioButton ReportedRadio;
		protected System.Web.UI.WebControls.RadioButton RetestRadio;
		protected System.Web.UI.WebControls.RadioButton AdmittedRadio;
		protected string sFileName;
	

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binds only on the first request, because rebinding the lists on a postback would
			// reset the user's selections before the event handlers read them.
			if (!Page.IsPostBack)
			{
				//绑定下拉框和Datagrid
				Binddrop();
				BindData();
			}
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null passes through unchanged.
		/// </summary>
		private static string QuoteSql(string value)
		{
			return value==null ? value : value.Replace("'","''");
		}

		/// <summary>
		/// True only when long.Parse accepts the text; any exception, including null input or a
		/// value beyond long's range, yields false.
		/// </summary>
		private static bool IsLong(string value)
		{
			try
			{
				long.Parse(value);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Order matters: BindYx and BindZy read the selected year, and BindZy also reads the
		/// selected department, so years are bound first, then departments, then majors.
		/// </summary>
		private void Binddrop()
		{
			BindNd();
			BindYx();
			BindZy();		

		
			//考试方式
			Comm comm=new Comm();
			this.ExamTypeDropDown.DataSource=comm.GetList("select ksfsm,ksfs from dm_ksfs");
			this.ExamTypeDropDown.DataTextField="ksfs";
			this.ExamTypeDropDown.DataValueField="ksfsm";			
			this.ExamTypeDropDown.DataBind();
			// The empty value at index 0 means BindData adds no exam-type condition.
			this.ExamTypeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindNd()
		{
			Comm comm=new Comm();
			// Years from both tables are merged and listed newest first. No blank entry is added,
			// so the newest year is selected by default and always filters the departments, the
			// majors and the search.
			this.YearDropDown.DataSource=comm.GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			this.YearDropDown.DataTextField="nd";
			this.YearDropDown.DataValueField="nd";			
			this.YearDropDown.DataBind();
			
		}
		private void BindYx()
		{
			// A non-empty session department restricts the list to departments matching it through
			// LIKE and gets no blank entry, so that user cannot clear the department filter;
			// otherwise every department of the year is listed behind a blank option.
			if (Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				//系
				Comm comm=new Comm();
				this.DepartmentDropDown.DataSource=comm.GetList("select * from zs_ss_yxsh where yxsh like '"+QuoteSql(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+QuoteSql(this.YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				this.DepartmentDropDown.DataTextField="yxmc";
				this.DepartmentDropDown.DataValueField="yxsh";			
				this.DepartmentDropDown.DataBind();
			}
			else
			{
				Comm comm=new Comm();
				this.DepartmentDropDown.DataSource=comm.GetList("select * from zs_ss_yxsh where nd='"+QuoteSql(this.YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				this.DepartmentDropDown.DataTextField="yxmc";
				this.DepartmentDropDown.DataValueField="yxsh";			
				this.DepartmentDropDown.DataBind();
			}
			if (Session["Zsgl_LoginUserYx"].ToString()=="")
				this.DepartmentDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindZy()
		{
			//专业
			Comm comm=new Comm();
			// Majors depend on both the selected year and the selected department, so this must
			// run after BindYx.
			this.MajorDropDown.DataSource=comm.GetList("select zydm,zymc from zs_ss_zydm where nd='"+QuoteSql(this.YearDropDown.SelectedValue)+"' and yxsh='"+QuoteSql(this.DepartmentDropDown.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			this.MajorDropDown.DataTextField="zymc";
			this.MajorDropDown.DataValueField="zydm";			
			this.MajorDropDown.DataBind();
			this.MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#region 数据绑定方法
		private void BindData()
		{
			// The query is rebuilt from the controls on every call; the 1=1 lets each optional
			// filter be appended uniformly as " and ...".
			string sqlstr="select a.ksbh,a.bmh,a.xm,ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),a.bmddm,a.txdz,a.yzbm,";
			sqlstr=sqlstr+"case when xbm='1' then '男' else '女' end xb,yxmc=(select xsmc from py_xs where xsbh=a.yxsm),zymc=(select mc from py_zy where zydm=a.bkzydm),bmd=(select bmdmc from zs_dm_bmd where bmddm=a.bmddm)";
			sqlstr=sqlstr+"  from zs_sbm a where 1=1  ";


			if (this.DepartmentDropDown.SelectedValue!="")
				sqlstr=sqlstr+" and a.yxsm='"+QuoteSql(this.DepartmentDropDown.SelectedValue)+"'";

			if (this.MajorDropDown.SelectedValue!="")
				sqlstr=sqlstr+" and a.bkzydm='"+QuoteSql(this.MajorDropDown.SelectedValue)+"'";

			if(this.ExamTypeDropDown.SelectedValue!="")
				sqlstr=sqlstr+" and a.ksfsm='"+QuoteSql(this.ExamTypeDropDown.SelectedValue)+"'";
			// When both exam numbers parse and the start exceeds the end (e.g. 200 and 100), only
			// a message is shown and the grid and Session["ksdzbq"] are not updated. Otherwise
			// each non-empty bound is applied on its own.
			if(this.StartExamNoBox.Text!="" && this.EndExamNoBox.Text!="" && IsLong(this.StartExamNoBox.Text) && IsLong(this.EndExamNoBox.Text) && long.Parse(this.StartExamNoBox.Text)>long.Parse(this.EndExamNoBox.Text))
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"开始编号不能大于结束编号！");
			else
			{
				if (this.StartExamNoBox.Text!="")
					sqlstr=sqlstr+" and a.ksbh>='"+QuoteSql(this.StartExamNoBox.Text)+"'";		
				if (this.EndExamNoBox.Text!="")
					sqlstr=sqlstr+" and a.ksbh<='"+QuoteSql(this.EndExamNoBox.Text)+"'";	
				if(this.YearDropDown.SelectedValue!="")
					sqlstr=sqlstr+" and a.nd='"+QuoteSql(this.YearDropDown.SelectedValue)+"'";
				// The radio buttons are tested in order, so at most one status flag is added;
				// AllRadio adds no condition.
				if(ReportedRadio.Checked)
					sqlstr=sqlstr+" and a.sxbj='1'";
				else if(RetestRadio.Checked)
					sqlstr=sqlstr+" and a.fsbj='1'";
				else if(AdmittedRadio.Checked)
					sqlstr=sqlstr+" and a.lqbj='1'";

				sqlstr=sqlstr+" and a.ksfsm<>'22' order by a.ksbh ";

				// Saved so that the print page prints exactly the rows of the last completed
				// search.
				Session["ksdzbq"]=sqlstr;
				Comm comm=new Comm();
				DataSet ds=comm.GetList(sqlstr);
				// Grid and pager page sizes must match so that the pager's page count lines up
				// with the grid's pages, e.g. 40 rows give 3 pages.
				this.dgData.PageSize=15;
				this.pager.PageSize=15;
				this.pager.RecordCount=ds.Tables[0].Rows.Count;
				// Session["Pagedykstxdz_ss"] holds a 1-based page number that defaults to 1. The
				// pager uses it as is, and the grid's zero-based index is that number minus 1.
				this.pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagedykstxdz_ss"],"1").ToString());
				this.pager.CustomInfoText="记录总数：<font color='blue'><b>"+this.pager.RecordCount.ToString()+"</b></font>";
				this.pager.CustomInfoText=this.pager.CustomInfoText+" 总页数：<font color='blue'><b>"+this.pager.PageCount.ToString()+"</b></font>";
				this.pager.CustomInfoText=this.pager.CustomInfoText+" 当前页：<font color='red'><b>"+this.pager.CurrentPageIndex.ToString()+"</b></font>";
				this.pager.CustomInfoText=this.pager.CustomInfoText+" 每页：<font color='blue'><b>"+this.pager.PageSize.ToString()+"</b></font>条记录";		
				// The saved sort expression, a column name with or without " desc", is applied to
				// the view before binding, so the sort survives paging.
				ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortdykstxdz_ss"],"").ToString();
				this.dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagedykstxdz_ss"],"1").ToString())-1;
				dgData.DataSource=ds.Tables[0].DefaultView;
				// If binding throws, the grid moves to its last page and binds again. This covers
				// a saved page number that is beyond the new result's page count.
				try
				{
					this.dgData.DataBind();

				}
				catch
				{
					dgData.CurrentPageIndex=dgData.PageCount-1;
					dgData.DataBind();
				}

			}
			

		}
		#endregion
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
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.DepartmentDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
		}
		#region dgData编辑事件处理
		/// <summary>
		/// ItemIndex is -1 for header and footer items, so only data rows get the hover colours.
		/// Any LinkButton1 in a row gets a browser confirm, and declining it cancels the postback.
		/// </summary>
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// 鼠标移动颜色
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");                    
			}
			LinkButton lb = (LinkButton)e.Item.FindControl("LinkButton1");
			if(lb!=null)
				lb.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)//dgData换页事件
		{
			// The grid reports a zero-based index; adding 1 keeps the session value in the 1-based
			// form that BindData expects.
			Session["Pagedykstxdz_ss"]=e.NewPageIndex+1;
			BindData();
		}

		#endregion

		#region 搜索事件处理
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{        
			this.BindData();
		}		
		#endregion
     
		#region pager事件处理
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e) 
		{
			// Stored unchanged, unlike the grid handler, because BindData already treats this
			// value as the pager's own page number.
			Session["Pagedykstxdz_ss"]=e.NewPageIndex;
			BindData();
		}
		#endregion

		#region datagrid排序

        /// <summary>
        /// Clicking the same column repeatedly toggles the direction. A first click stores "ksbh"
        /// and shows an up arrow, a second finds it equal and stores "ksbh desc" with a down arrow,
        /// and a third sees "ksbh desc" differ from "ksbh" and goes back to ascending.
        /// </summary>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Arrow images are stripped from every header first, so only the clicked column shows
            // one.
            for (int i = 0; i < this.dgData.Columns.Count; i++)
            {
                this.dgData.Columns[i].HeaderText = this.dgData.Columns[i].HeaderText.Replace(
                    "<img src='../images/down_arrow.gif' border=0>", "").Replace(
                    "<img src='../images/up_arrow.gif' border=0>", "");
            }
            if (Tools.IsNull(Session["Sortdykstxdz_ss"], "").ToString() == e.SortExpression)
            {
                Session["Sortdykstxdz_ss"] = Session["Sortdykstxdz_ss"] + " desc";
                for (int i = 0; i < this.dgData.Columns.Count; i++)
                {
                    if (this.dgData.Columns[i].SortExpression==e.SortExpression)
                    {
                        this.dgData.Columns[i].HeaderText = this.dgData.Columns[i].HeaderText +
                            "<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            else
            {
                Session["Sortdykstxdz_ss"] = e.SortExpression;
                for (int i = 0; i < this.dgData.Columns.Count; i++)
                {
                    if (this.dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        this.dgData.Columns[i].HeaderText = this.dgData.Columns[i].HeaderText +
                            "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            this.BindData();
		}

		#endregion
		#region 搜索事件处理
		private void txtksbh_TextChanged(object sender, System.EventArgs e)
		{		
		}
		#endregion

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			this.BindData();
			// BindData runs first so that Session["ksdzbq"] holds the current filters before the
			// new window reads it.
			Page.RegisterStartupScript("1","<script language=javascript>window.open('dykstxdz_ss_print.aspx')</script>");
		}

		/// <summary>
		/// A new year reloads departments and then majors in that order; the grid is not refreshed
		/// until another action calls BindData.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();		
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Majors are rebound before BindData because the search reads the selected major,
			// which would otherwise still belong to the previous department.
			BindZy();	

			this.BindData();
		}

	}
}
