/*
 * Lists rows of zs_sbm in a paged, sortable DataGrid and passes the current query to a print
 * window. On the first request it fills the year, college, major and exam-mode lists, then runs
 * BindData. Later postbacks rebuild lists or the grid from event handlers. BindData builds one SQL
 * string from the filter controls, stores it in Session["zkz"] and binds the result. The page
 * number and sort expression are kept in Session, so every rebind restores them; the DataGrid and
 * AspNetPager handlers both write the same page key.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Enrollment
{
	public class AdmissionTicketSearchPage :Page
	{ 
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected AspNetPager pager ;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList ExamModeDropDown;
		protected System.Web.UI.WebControls.TextBox ExamNumberTextBox;
		protected System.Web.UI.WebControls.TextBox StartNumberTextBox;
		protected System.Web.UI.WebControls.TextBox EndNumberTextBox;
		protected System.Web.UI.WebControls.CheckBox PrintMailingAddressCheckBox;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected string sFileName;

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
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.ExamNumberTextBox.TextChanged += new System.EventHandler(this.txtksbh_TextChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand  += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Lists and grid are filled only on the first request; postbacks keep control contents
		/// from view state and rebind through the event handlers.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack) 
			{
				Binddrop();
				BindData();
			}
		}

		/// <summary>
		/// Order matters: each Bind call reads the SelectedValue set by the one before it, so year
		/// feeds college and both feed major.
		/// </summary>
		private void Binddrop() 
		{
			BindNd();
			BindYx();
			BindZy();
			//绑定考生方式
			string sqlstr = "select ksfsm,ksfs from dm_ksfs";
			ExamModeDropDown.DataSource = new Comm().GetList(sqlstr);
			ExamModeDropDown.DataTextField = "ksfs";
			ExamModeDropDown.DataValueField = "ksfsm";
			ExamModeDropDown.DataBind();
			ExamModeDropDown.Items.Insert(0,new ListItem("--请选择--",""));		
		}

		private void BindNd()
		{
			string sqlstr = "select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc";
			// No placeholder item is added here, so with rows sorted descending the first
			// (largest) nd is the default selection that BindYx and BindZy see.
			YearDropDown.DataSource = new Comm().GetList(sqlstr).Tables[0].DefaultView;
			YearDropDown.DataTextField = "nd";
			YearDropDown.DataValueField = "nd";
			YearDropDown.DataBind();				
		}

		private void BindYx()
		{
			// A non-empty session value restricts colleges with LIKE and adds no blank
			// placeholder, so SelectedValue becomes the first matching yxsh. An empty value lists
			// every college for the year and inserts a blank item, so SelectedValue is "".
			if (Session["Zsgl_LoginUserYx"].ToString() != "")
			{
				CollegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString() + "' and nd='" + YearDropDown.SelectedValue.Replace("'", "''") + "' order by yxsh" ).Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			else
			{
				CollegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where nd='" + YearDropDown.SelectedValue.Replace("'", "''") + "' order by yxsh" ).Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			if (Session["Zsgl_LoginUserYx"].ToString() == "")
				CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindZy()
		{
			// When CollegeDropDown holds the blank placeholder, yxsh='' is queried, and the list
			// then holds only its own placeholder.
			MajorDropDown.DataSource = new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='" + YearDropDown.SelectedValue.Replace("'", "''")  + "' and yxsh='" + CollegeDropDown.SelectedValue.Replace("'", "''") + "' order by zydm" ).Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindData()
		{
			string sqlstr;
			string nd = YearDropDown.SelectedValue.Replace("'", "''");
			// Each ksrqN/kssjN pair looks up the row for the subject code in zzllm, wgym, ywk1m or
			// ywk2m. As scalar subqueries, each must return at most one row per nd, or SQL Server
			// raises an error for the whole query.
			sqlstr = "select a.ksbh,a.bmh,a.xm,a.zjhm,ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),a.txdz,a.zzllmc,a.wgymc,a.ywk1mc,a.ywk2mc,a.zzllm,a.wgym,a.ywk1m,a.ywk2m,xxgzdw,";
			sqlstr = sqlstr + "ksrq1=(select ksrq from zs_ss_kssjsz where dym=(select dydm from v_ss_kskm where kskmdm=a.zzllm and nd='" + nd + "') and nd='" + nd + "'),";
			sqlstr = sqlstr + "kssj1=(select kssj from zs_ss_kssjsz where dym=(select dydm from v_ss_kskm where kskmdm=a.zzllm and nd='" + nd + "') and nd='" + nd + "'),";
			sqlstr = sqlstr + "ksrq2=(select ksrq from zs_ss_kssjsz where dym=(select dydm from v_ss_kskm where kskmdm=a.wgym and nd='" + nd + "') and nd='" + nd + "'),";
			sqlstr = sqlstr + "kssj2=(select kssj from zs_ss_kssjsz where dym=(select dydm from v_ss_kskm where kskmdm=a.wgym and nd='" + nd + "') and nd='" + nd + "'),";
			sqlstr = sqlstr + "ksrq3=(select ksrq from zs_ss_kssjsz where dym=(select dydm from v_ss_kskm where kskmdm=a.ywk1m and nd='" + nd + "') and nd='" + nd + "'),";
			sqlstr = sqlstr + "kssj3=(select kssj from zs_ss_kssjsz where dym=(select dydm from v_ss_kskm where kskmdm=a.ywk1m and nd='" + nd + "') and nd='" + nd + "'),";
			sqlstr = sqlstr + "ksrq4=(select ksrq from zs_ss_kssjsz where dym=(select dydm from v_ss_kskm where kskmdm=a.ywk2m and nd='" + nd + "') and nd='" + nd + "'),";
			sqlstr = sqlstr + "kssj4=(select kssj from zs_ss_kssjsz where dym=(select dydm from v_ss_kskm where kskmdm=a.ywk2m and nd='" + nd + "') and nd='" + nd + "'),";
			// xbm '1' maps to '男'; any other value, including null, maps to '女'.
			sqlstr = sqlstr + "case when xbm='1' then '男' else '女' end xb,yxmc=(select top 1 xsmc from py_xs where xsbh=a.yxsm),zymc=(select top 1 mc from py_zy where zydm=a.bkzydm),bmd=(select bmdmc from zs_dm_bmd where bmddm=a.bmddm)";
			// The always-true "1=1" lets every optional filter below begin with " and ".
			sqlstr = sqlstr + "  from zs_sbm a where 1=1  ";
			if (CollegeDropDown.SelectedValue != "")
				sqlstr = sqlstr + " and a.yxsm='" + CollegeDropDown.SelectedValue.Replace("'", "''") + "'";
			if (MajorDropDown.SelectedValue != "")
				sqlstr = sqlstr + " and a.bkzydm='" + MajorDropDown.SelectedValue.Replace("'", "''") + "'";
			if (ExamModeDropDown.SelectedValue != "")
				sqlstr = sqlstr + " and a.ksfsm='" + ExamModeDropDown.SelectedValue.Replace("'", "''") + "'";
			if (ExamNumberTextBox.Text !="")
				sqlstr = sqlstr + " and a.ksbh='" + ExamNumberTextBox.Text.Replace("'", "''") + "'";
			if (StartNumberTextBox.Text != "" || EndNumberTextBox.Text != "")
			{
				// The numeric check runs only when both bounds are filled. A failed parse or start
				// > end shows a message and returns before the query, so Session["zkz"] and the
				// grid keep their previous values. The added filters compare a.ksbh against quoted
				// text.
				if (StartNumberTextBox.Text != "" && EndNumberTextBox.Text != "")
				{
					Int64 aa1, aa2;
					try
					{
						aa1 = Int64.Parse(StartNumberTextBox.Text);
						aa2 = Int64.Parse(EndNumberTextBox.Text);
					}
					catch
					{
						PageCtrl.ShowMessage(this, "请输入正确的考生编号!");
						return;
					}

					if (aa1 > aa2)
					{
						PageCtrl.ShowMessage(this, "开始编号不能大于结束编号！");
						return;
					}
				}

				if (StartNumberTextBox.Text != "")
					sqlstr = sqlstr + " and a.ksbh>='" + StartNumberTextBox.Text.Replace("'", "''") + "'";
				if (EndNumberTextBox.Text != "")
					sqlstr = sqlstr + " and a.ksbh<='" + EndNumberTextBox.Text.Replace("'", "''") + "'";
			}
			if (YearDropDown.SelectedValue != "")
				sqlstr = sqlstr + " and a.nd='" + nd + "'";
			// Rows whose a.ksfsm is '22' are always excluded, whatever the filters.
			sqlstr = sqlstr + " and a.ksfsm<>'22' order by a.ksbh ";
			Session["zkz"] = sqlstr;
			DataSet ds = new Comm().GetList(sqlstr);
			dgData.PageSize = 15 ;
			pager.PageSize = 15 ;
			pager.RecordCount = ds.Tables[0].Rows.Count;
			pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pagedyzkz_ss"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>" ;
			// PageCount follows from RecordCount and PageSize, e.g. 31 records at 15 per page give
			// 3 pages.
			pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>" ;
			pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>" ;
			pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
			// Sorting the DefaultView before binding makes paging walk the sorted rows; an empty
			// expression leaves the query's ksbh order.
			ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortdyzkz_ss"],"").ToString();
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pagedyzkz_ss"],"1").ToString())-1;
			dgData.DataSource = ds.Tables[0].DefaultView;
			// DataBind throws when the saved page is past the end. For example, saved page 5 with
			// a new filter yielding 30 rows (2 pages) gives index 4; the retry moves to index 1,
			// the last page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}

		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
		
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex >= 0  )
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton lb = (LinkButton)e.Item.FindControl("LinkButton1");
			if (lb != null)
				lb.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The DataGrid index is zero-based, so NewPageIndex 2 is stored as page 3.
			Session["Pagedyzkz_ss"] = e.NewPageIndex + 1;
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Stored unchanged, so the code treats the pager's index as already one-based.
			Session["Pagedyzkz_ss"] = e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Arrows are first removed from every header so at most one column shows an arrow.
			for (int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");		
			// Clicking the same column again appends " desc". A third click compares "col desc"
			// with "col", which differs, so the else branch resets to ascending.
			if ( Tools.IsNull(Session["Sortdyzkz_ss"],"").ToString() == e.SortExpression )
			{
				Session["Sortdyzkz_ss"] = Session["Sortdyzkz_ss"] + " desc";
				for (int i=0;i<dgData.Columns.Count;i++)
				{
					if (dgData.Columns[i].SortExpression == e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sortdyzkz_ss"] = e.SortExpression ;
				for (int i=0;i<dgData.Columns.Count;i++)
				{
					if (dgData.Columns[i].SortExpression == e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}			
			BindData();
		}

		private void txtksbh_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			// BindData runs first so Session["zkz"] holds the current filters before the print
			// window opens.
			BindData();
			if (PrintMailingAddressCheckBox.Checked == true)
				Session["sfdytxdz"] = "1";
			else
				Session["sfdytxdz"] = "0";
			// The window is opened by a startup script, so it appears only after this postback's
			// response loads in the browser.
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('dyzkz_ss_print.aspx')</script>");
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A year change refreshes the college and major lists but leaves the grid as it was
			// until the next search.
			BindYx();
			BindZy();		
		}

		/// <summary>
		/// Major must be rebound before BindData, which reads MajorDropDown.SelectedValue.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();	
			BindData();
		}
	}
}
