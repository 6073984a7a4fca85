/*
 * Lists candidates for a chosen year, college, major and exam type in a paged, sortable DataGrid,
 * and prepares print SQL in session. Dropdowns bind in dependency order: years, then colleges for
 * the year (narrowed by the user's session college), then majors for the year and college.
 * Changing year or college rebinds the dropdowns that depend on it. BindData runs the display form
 * of BuildSQL. Page and sort state live in the session keys dyfstgjcb_page and Sortdyfstgjcb_ss,
 * so the grid's pager, the AspNetPager and sorting share one state across postbacks. Every
 * dropdown and search value put into SQL has its quotes doubled.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Retest
{
	public class CandidateListPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		/// <summary>
		/// Works alongside the DataGrid's own paging; both handlers write the same 1-based session
		/// page key that BindData reads.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList ddlMajor;
		protected System.Web.UI.WebControls.DropDownList ddlCollege;
		protected System.Web.UI.WebControls.DropDownList ddlYear;
		protected System.Web.UI.WebControls.TextBox txtSearch;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList ddlExamType;
		/// <summary>
		/// Page-level box. When checked, printing covers the whole filtered query. When unchecked,
		/// printing covers only rows ticked in the grid's per-row chkSel boxes, which GetChkID
		/// collects.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox chkSel;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding runs only on the first request. Postbacks rely on view state, and the event
			// handlers rebind what changes.
			if(!this.IsPostBack)
			{
				BindNd();
				BindYx();
				BindZy();
				BindData();
			}
		}

		//绑定年度
		private void BindNd()
		{
			// Years from both tables are merged and sorted descending, so the latest year is first
			// and selected by default, and the college and major binds use it.
			ddlYear.DataSource = new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			ddlYear.DataTextField = "nd";
			ddlYear.DataValueField = "nd";
			ddlYear.DataBind();
			ddlExamType.DataSource = new Admissions5.Component.Comm().GetList("select * from dm_ksfs");
			ddlExamType.DataTextField = "ksfs";
			ddlExamType.DataValueField = "ksfsm";
			ddlExamType.DataBind();
			// "my" sits at index 0 and is the default selection; BuildSQL treats it as every exam
			// type except code 22.
			ddlExamType.Items.Insert(0, new ListItem("全部(不含免研)","my"));
		}

		//绑定院系
		private void BindYx()
		{
			// Session["Zsgl_LoginUserYx"] must be present or ToString throws. A non-empty value
			// narrows the list through LIKE, so it may hold a pattern. An empty value lists every
			// college of the year and adds a blank first item, which BuildSQL treats as no college
			// filter.
			if(Session["Zsgl_LoginUserYx"].ToString() != "")
			{
				ddlCollege.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+EscapeQuotes(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+EscapeQuotes(ddlYear.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				ddlCollege.DataTextField = "yxmc";
				ddlCollege.DataValueField = "yxsh";
				ddlCollege.DataBind();
			}
			else
			{
				ddlCollege.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='"+EscapeQuotes(ddlYear.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				ddlCollege.DataTextField = "yxmc";
				ddlCollege.DataValueField = "yxsh";
				ddlCollege.DataBind();
			}
			if(Session["Zsgl_LoginUserYx"].ToString() == "")
			{
				ddlCollege.Items.Insert(0, new ListItem("--请选择--", ""));
			}
		}

		//绑定专业
		private void BindZy()
		{	
			// Depends on ddlYear and ddlCollege being bound first. The inserted blank item is the
			// default and means no major filter in BuildSQL.
			ddlMajor.DataSource = new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+EscapeQuotes(ddlYear.SelectedValue)+"' and yxsh='"+EscapeQuotes(ddlCollege.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			ddlMajor.DataTextField = "zymc";
			ddlMajor.DataValueField = "zydm";
			ddlMajor.DataBind();
			ddlMajor.Items.Insert(0, new ListItem("--请选择--", ""));
		}

		//绑定学生信息
		private void BindData()
		{
			// The print SQL is refreshed on every bind so it always matches the current filters.
			// With the page-level chkSel unchecked, this calls GetChkID over the items the grid
			// held before this bind.
			Session["sqldyfstgjcb"] = BuildSQL(true);

			DataSet ds = new Admissions5.Component.Comm().GetList(BuildSQL(false));
			dgData.PageSize = 15;
			pager.PageSize = 15;
			// The whole result is loaded and paged in memory, so RecordCount is the full row
			// count.
			pager.RecordCount = ds.Tables[0].Rows.Count;
			// The session page number is 1-based and defaults to 1. The pager takes it as is,
			// while the grid below subtracts 1 for its 0-based index.
			pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["dyfstgjcb_page"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";		

			// An empty stored sort leaves the query's own ORDER BY in place.
			ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortdyfstgjcb_ss"],"").ToString();
			dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["dyfstgjcb_page"],"1").ToString())-1;
			dgData.DataSource = ds.Tables[0].DefaultView;
			// If the stored page is past the end, DataBind throws and the grid falls back to its
			// last page. Example: page 5 is stored but the new filter yields 2 pages, so the index
			// becomes 1.
			try
			{dgData.DataBind();}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind(); 
			}
		}

		//生成SQL语句
		private string BuildSQL(bool isPrint)
		{
			// Both the display query and the print query with the page-level box checked union two
			// selects over zs_sbm. The first takes the year's rows with fsbj='1' and exam type
			// other than 22, with px '1' and px1 as the last five characters of ksbh. The second
			// takes the year's type-22 rows, with px '0' and px1 as '1' plus the last four
			// characters. Example: ksbh "ABC123456" gives px1 "23456" in the first half and
			// "13456" in the second. Ordering on px puts type-22 rows before the others within
			// each college.
			string strSql = "";
			if(isPrint)
			{
				if(this.chkSel.Checked)
				{
					strSql += "select * from((select a.bmh,a.zjhm,a.ksbh,a.xm,mz=(select mz from dm_mz where mzm=a.mzm ),";
					strSql += "case when xbm='1' then '男' else '女' end  xb,yxsm,yxmc=(select xsmc from py_xs where xsbh=a.yxsm ),";
					strSql += "zymc=(select mc from py_zy where zydm=a.bkzydm ),ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
					strSql += "'1' px,right(a.ksbh,5) px1,a.ksfsm,a.bkzydm,a.zxjh";
					strSql += " from zs_sbm a where a.nd='" + EscapeQuotes(this.ddlYear.SelectedValue) + "' and fsbj='1'";
					if(this.ddlCollege.SelectedValue != "")
						strSql = strSql + " and a.yxsm='" + EscapeQuotes(this.ddlCollege.SelectedValue) + "'";
					if(this.ddlMajor.SelectedValue != "")
						strSql = strSql + " and a.bkzydm='" + EscapeQuotes(this.ddlMajor.SelectedValue) + "'";
					strSql += " and a.ksfsm<>'22')";
					strSql += " union ";
					strSql += "(select a.bmh,a.zjhm,a.ksbh,a.xm,mz=(select mz from dm_mz where mzm=a.mzm),";
					strSql += "case when xbm='1' then '男' else '女' end  xb,yxsm,yxmc=(select xsmc from py_xs where xsbh=a.yxsm ),";
					strSql += "zymc=(select mc from py_zy where zydm=a.bkzydm ),ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
					strSql += "'0' px,'1'+right(a.ksbh,4) px1,a.ksfsm,a.bkzydm,a.zxjh";
					strSql += " from zs_sbm a where 1=1";
					if(this.ddlCollege.SelectedValue != "")
						strSql = strSql + " and a.yxsm='" + EscapeQuotes(this.ddlCollege.SelectedValue) + "'";
					if(this.ddlMajor.SelectedValue != "")
						strSql = strSql + " and a.bkzydm='" + EscapeQuotes(this.ddlMajor.SelectedValue) + "'";
					strSql += " and a.nd='" + EscapeQuotes(this.ddlYear.SelectedValue) + "' and  a.ksfsm='22')) c where 1=1";	 		
					// With "my" selected the outer filter excludes type 22, so only the first half
					// of the union contributes rows.
					if (this.ddlExamType.SelectedValue != "my")
						strSql = strSql + " and c.ksfsm='"+EscapeQuotes(this.ddlExamType.SelectedValue)+"'";
					else
						strSql += " and c.ksfsm<>'22'";

					// The search text matches ksbh exactly or appears anywhere in xm, with its
					// quotes doubled inline.
					if(this.txtSearch.Text.Trim() != "")
						strSql = strSql + " and (c.ksbh='"+this.txtSearch.Text.Replace("'","''")+"' or c.xm like'%"+this.txtSearch.Text.Replace("'","''")+"%')";
					strSql += "  order by c.yxsm,c.px,c.ksfsm,c.bkzydm,c.px1";
				}
				else
				{
					string strKsbh = "";
					string[] sId;
					strKsbh = this.GetChkID();
					// Each id is quoted and joined, then the trailing comma is cut. Example:
					// "A1,B2" gives "'A1','B2'". With nothing ticked, Split yields one empty
					// element, so the list holds a single empty quoted literal.
					sId = strKsbh.Split(',');
					string strs = "";
					for(int i=0; i<sId.Length; i++)
						strs = strs + "'"+EscapeQuotes(sId[i].ToString())+"'"+",";
					strs = strs.Substring(0,strs.Length-1);
					strSql += "select a.bmh,a.zjhm,a.ksbh,a.xm,mz=(select mz from dm_mz where mzm=a.mzm ),";
					strSql += "case when xbm='1' then '男' else '女' end  xb,yxsm,yxmc=(select xsmc from py_xs where xsbh=a.yxsm ),";
					strSql += "zymc=(select mc from py_zy where zydm=a.bkzydm ),ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm)";
					strSql = strSql + " from zs_sbm a where a.nd='" + EscapeQuotes(this.ddlYear.SelectedValue) + "' and a.ksbh in(" + strs.ToString() + ")";
				}
			}
			else
			{
				strSql += "select * from((select a.bmh,a.zjhm,a.ksbh,a.xm,mz=(select mz from dm_mz where mzm=a.mzm ),";
				strSql += "case when xbm='1' then '男' else '女' end  xb,yxsm,yxmc=(select xsmc from py_xs where xsbh=a.yxsm ),";
				strSql += "zymc=(select mc from py_zy where zydm=a.bkzydm ),ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
				strSql += "'1' px,right(a.ksbh,5) px1,a.ksfsm,a.bkzydm,a.zxjh";
				strSql += " from zs_sbm a where a.nd='" + EscapeQuotes(this.ddlYear.SelectedValue) + "' and fsbj='1'";
				if(this.ddlCollege.SelectedValue != "")
					strSql = strSql + " and a.yxsm='" + EscapeQuotes(this.ddlCollege.SelectedValue) + "'";
				if(this.ddlMajor.SelectedValue != "")
					strSql = strSql + " and a.bkzydm='" + EscapeQuotes(this.ddlMajor.SelectedValue) + "'";
				strSql += " and a.ksfsm<>'22')";
				strSql += " union ";
				strSql += "(select a.bmh,a.zjhm,a.ksbh,a.xm,mz=(select mz from dm_mz where mzm=a.mzm),";
				strSql += "case when xbm='1' then '男' else '女' end  xb,yxsm,yxmc=(select xsmc from py_xs where xsbh=a.yxsm ),";
				strSql += "zymc=(select mc from py_zy where zydm=a.bkzydm ),ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
				strSql += "'0' px,'1'+right(a.ksbh,4) px1,a.ksfsm,a.bkzydm,a.zxjh";
				strSql += " from zs_sbm a where 1=1";
				if(this.ddlCollege.SelectedValue != "")
					strSql = strSql + " and a.yxsm='" + EscapeQuotes(this.ddlCollege.SelectedValue) + "'";
				if(this.ddlMajor.SelectedValue != "")
					strSql = strSql + " and a.bkzydm='" + EscapeQuotes(this.ddlMajor.SelectedValue) + "'";
				strSql += " and a.nd='" + EscapeQuotes(this.ddlYear.SelectedValue) + "' and  a.ksfsm='22')) c where 1=1";	
				if (this.ddlExamType.SelectedValue != "my")
					strSql = strSql + " and c.ksfsm='"+EscapeQuotes(this.ddlExamType.SelectedValue)+"'";
				else
					strSql += " and c.ksfsm<>'22'";
				if(this.txtSearch.Text.Trim() != "")
					strSql = strSql + " and (c.ksbh='"+this.txtSearch.Text.Replace("'","''")+"' or c.xm like'%"+this.txtSearch.Text.Replace("'","''")+"%')";
				strSql += "  order by c.yxsm,c.px,c.ksfsm,c.bkzydm,c.px1";
			}

			return strSql;
		}

		//取复选框值
		private string GetChkID()
		{
			// Visits only the items of the currently bound page, so ticks on other pages are not
			// collected. Cell 2 of each ticked row is taken as its ksbh, and the result is
			// comma-joined without a trailing comma.
			int i = 0;
			string str_Chk = "";
			DataGridItem myItem;
			CheckBox myChk;
			for(i=0; i<dgData.Items.Count; i++)
			{
				myItem = this.dgData.Items[i];
				myChk = (CheckBox)myItem.FindControl("chkSel");
				if(myChk.Checked)
					str_Chk = str_Chk + myItem.Cells[2].Text+",";
			}
			if(str_Chk != "")
				str_Chk = str_Chk.Substring(0,str_Chk.Length-1);
			return str_Chk;
		}

		//字符串常量中的单引号转义
		private static string EscapeQuotes(string value)
		{
			// Null becomes an empty string, so the spliced SQL literal is two quotes rather than
			// the text null.
			return value == null ? "" : value.Replace("'","''");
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
			this.ddlYear.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.ddlCollege.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//行样式及删除确认
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an ItemIndex of -1, so only data rows get the
			// hover colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			
			// FindControl returns null on items that lack LinkButton1, so the confirm prompt is
			// attached only where the button exists.
			LinkButton lkbdel = (LinkButton)e.Item.FindControl("LinkButton1");

			if (lkbdel != null)
				lkbdel.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
		}

		//分页
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid's NewPageIndex is 0-based, so 1 is added to match the 1-based session
			// key.
			Session["dyfstgjcb_page"]=e.NewPageIndex + 1;
			this.BindData();
		}

		//查询
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Search keeps the stored page and sort; if the page no longer exists, BindData's
			// catch moves the grid to the last page.
			BindData();
		}

		//分页
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Stored without adjustment, because the shared key already holds the 1-based number
			// that BindData hands to the pager.
			Session["dyfstgjcb_page"]=e.NewPageIndex;
			this.BindData();
		}

		//排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Arrow images are first stripped from every header, so at most one column shows an
			// arrow afterwards.
			for (int i = 0; i < dgData.Columns.Count; i++)
			{
				dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}

			// Clicking the stored column appends " desc"; any other stored value restarts
			// ascending. Example: clicking xm stores "xm" with an up arrow, a second click stores
			// "xm desc" with a down arrow, and a third click finds "xm desc" different from "xm"
			// and returns to ascending.
			if(Tools.IsNull(Session["Sortdyfstgjcb_ss"],"").ToString() == e.SortExpression)
			{
				Session["Sortdyfstgjcb_ss"] = Session["Sortdyfstgjcb_ss"] + " desc";

				for(int i = 0; i < dgData.Columns.Count;i++)
				{
					if (dgData.Columns[i].SortExpression == e.SortExpression)
					{	
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sortdyfstgjcb_ss"] = e.SortExpression;

				for(int i = 0; i < dgData.Columns.Count; i++)
				{
					if (dgData.Columns[i].SortExpression == e.SortExpression)
					{
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}

			BindData();
		}

		/// <summary>
		/// College is rebound before major because the major query reads the newly selected
		/// college.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{	
			// The print SQL is stored before the selection is checked, so it is updated even when
			// the alert below stops the print window from opening.
			Session["sqldyfstgjcb"] = BuildSQL(true);
			if(this.chkSel.Checked)
			{
				Session["nd"] = this.ddlYear.SelectedValue;
				this.RegisterStartupScript("1", "<script language=javascript>window.open('dyfstgjcb_ss_print.aspx')</script>");
			}
			else
			{
				string strKsbh = "";
				strKsbh = this.GetChkID();
				string[] sId;
				sId = strKsbh.Split(',');
				// An empty id list means nothing was ticked on the current page; only then is the
				// alert written instead of opening the print window.
				if(strKsbh == "")
				{
					Response.Write("<SCRIPT>alert('请选择需要打印的学生!')</SCRIPT>");
				}
				else
				{
					Session["nd"] = this.ddlYear.SelectedValue;
					this.RegisterStartupScript("1", "<script language=javascript>window.open('dyfstgjcb_ss_print.aspx')</script>");
				}
			}
		}
	}
}
