/*
 * Two Web Forms code-behind pages that read and update admissions tables through
 * Admissions5.Component.Comm, building their SQL text from control values. UnqualifiedExamListPage
 * fills cascading year, college and major lists. It lists zs_sbm candidates in a paged, sortable
 * grid and sets tjhgbj to '1' for the rows the user ticks. RetestApprovalPage lists zs_fstzsz_bs
 * rows per college and switches shzt between '0' and '1' for ticked colleges. Both read the login
 * user's college from Session["Zsgl_LoginUserYx"], keep sort state in Session, and rebind their
 * grid after every filter change or update so the display matches the tables.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Common;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Retest
{
	/// <summary>
	/// Page whose grid lists candidates for the year held in zs_dwxx, filtered by college, major,
	/// exam type, the tjhgbj flag and a search text. The page number and sort expression live in
	/// Session["dyfstgjcb_page"] and Session["Sortdyfstgjcb_ss"], so they survive postbacks and are
	/// read back each time BindData runs.
	/// </summary>
	public class UnqualifiedExamListPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.TextBox SearchTextBox;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList ExamTypeDropDown;
		protected System.Web.UI.WebControls.CheckBox chkSel;
		protected System.Web.UI.WebControls.RadioButton QualifiedRadio;
		protected System.Web.UI.WebControls.RadioButton rdowhg;

		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox SelAll;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				// Control attributes are kept in view state, so adding the confirm prompt on the
				// first request keeps it on later postbacks; returning false from confirm cancels
				// the submit.
				Button1.Attributes.Add("onclick","return confirm('确定要标记吗?')");

				
				// The order matters: BindYx reads YearDropDown.SelectedValue, BindZy reads both
				// year and college, and BindData reads college and major, so each list must be
				// bound before the ones that depend on it.
				BindNd();
				BindYx();
				BindZy();		
				BindData();
			}
		}
		private void BindNd()
		{
			YearDropDown.DataSource=new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";
			YearDropDown.DataBind(); 

			ExamTypeDropDown.DataSource=new Admissions5.Component.Comm().GetList("select * from dm_ksfs");
			ExamTypeDropDown.DataTextField="ksfs";
			ExamTypeDropDown.DataValueField="ksfsm";
			ExamTypeDropDown.DataBind();
			// The extra first item has value "my", which BuildSQL treats as every exam type except
			// ksfsm '22'; as index 0 it is the default selection.
			ExamTypeDropDown.Items.Insert(0,new ListItem("全部(不含免研)","my"));
		}
		private void BindYx()
		{
			// Expects Session["Zsgl_LoginUserYx"] to be present; a non-empty value limits the list
			// to colleges matching it with LIKE and adds no blank item, so the first match is
			// selected.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				CollegeDropDown.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString()+"' and nd='"+YearDropDown.SelectedValue+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind(); 
			}
			else
			{
				CollegeDropDown.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='"+YearDropDown.SelectedValue+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			// Only users without a college restriction get the blank "--请选择--" entry, whose empty
			// value makes BuildSQL skip the college filter.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindZy()
		{
			MajorDropDown.DataSource=new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+YearDropDown.SelectedValue+"' and yxsh='"+CollegeDropDown.SelectedValue+"' order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			// The blank item is inserted at index 0, so after a rebind no major is selected and
			// the grid is not filtered by major until the user picks one.
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		/// <summary>
		/// Rebuilds the grid from scratch: runs the filter query, sets 15 rows per page on pager
		/// and grid, restores page and sort from Session, then binds.
		/// </summary>
		private void BindData()
		{
			
			Session["sqldyfstgjcb"]=BuildSQL(true);
			DataSet ds=new Admissions5.Component.Comm().GetList(BuildSQL(false));
			dgData.PageSize=15;
			pager.PageSize=15;
			// RecordCount is the full row count of the query and the pager derives PageCount from
			// it; for example 40 rows at 15 per page give 3 pages.
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// Session["dyfstgjcb_page"] holds a 1-based page number and defaults to 1 when absent.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["dyfstgjcb_page"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString() +"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// The sort is applied to the DataView rather than the SQL, so it reorders the rows
			// returned by the query's ORDER BY; an empty string keeps that order.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortdyfstgjcb_ss"],"").ToString();
			
			// The DataGrid index is 0-based, hence the minus one: stored page 3 becomes grid index
			// 2.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["dyfstgjcb_page"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If binding throws, such as when a narrower filter leaves fewer pages than the
				// stored index, the grid falls back to its last page and binds again; the session
				// page is left as it was.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		/// <summary>
		/// Doubles single quotes so the text can sit inside a quoted SQL literal, for example
		/// O'Neil becomes O''Neil; null yields an empty string.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value==null?"":value.Replace("'","''");
		}
		/// <summary>
		/// Returns the grid query when isPrint is false; when true nothing is appended and the
		/// empty string is returned.
		/// </summary>
		private string BuildSQL(bool isPrint)
		{
			string strSql="";
			if(!isPrint)
			{
				// First half of the UNION: zs_sbm rows for the zs_dwxx year with fsbj='1' and
				// ksfsm other than '22', tagged px='1' with px1 as the last five characters of
				// ksbh. Subqueries add names from dm_mz, py_xs, py_zy and dm_ksfs, and xbm '1'
				// gives '男' while any other value, null included, gives '女'.
				strSql+="select * from((select a.bmh,a.zjhm,a.ksbh,a.xm,mz=(select mz from dm_mz where mzm=a.mzm ),";
				strSql+="case when xbm='1' then '男' else '女' end  xb,yxsm,yxmc=(select xsmc from py_xs where xsbh=a.yxsm ),";
				strSql+="zymc=(select mc from py_zy where zydm=a.bkzydm ),ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
				strSql+="'1' px,right(a.ksbh,5) px1,a.ksfsm,a.bkzydm,a.zxjh,isnull(a.tjhgbj,0) tjhgbj ";
				strSql+=" from zs_sbm a where a.nd=(select zsnd from zs_dwxx) and fsbj='1'";
				if(CollegeDropDown.SelectedValue!="")strSql+=" and a.yxsm='"+CollegeDropDown.SelectedValue+"'";
				if(MajorDropDown.SelectedValue!="")strSql+=" and a.bkzydm='"+MajorDropDown.SelectedValue+"'";
				strSql+=" and a.ksfsm<>'22')";
				strSql+=" union ";
				// Second half: rows with ksfsm '22', with no fsbj condition, tagged px='0' with
				// px1 as '1' plus the last four characters of ksbh. For ksbh '1234567890' the
				// first half would give px1 '67890' and this half gives '17890'.
				strSql+="(select a.bmh,a.zjhm,a.ksbh,a.xm,mz=(select mz from dm_mz where mzm=a.mzm),";
				strSql+="case when xbm='1' then '男' else '女' end  xb,yxsm,yxmc=(select xsmc from py_xs where xsbh=a.yxsm ),";
				strSql+="zymc=(select mc from py_zy where zydm=a.bkzydm ),ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
				strSql+="'0' px,'1'+right(a.ksbh,4) px1,a.ksfsm,a.bkzydm,a.zxjh,isnull(a.tjhgbj,0) tjhgbj  ";
				strSql+=" from zs_sbm a where 1=1";
				if(CollegeDropDown.SelectedValue!="")strSql+=" and a.yxsm='"+CollegeDropDown.SelectedValue+"'";
				if(MajorDropDown.SelectedValue!="")strSql+=" and a.bkzydm='"+MajorDropDown.SelectedValue+"'";
				strSql+=" and a.nd=(select zsnd from zs_dwxx) and  a.ksfsm='22')) c where 1=1";
				// QualifiedRadio keeps rows whose tjhgbj is not '1' (null counts as 0), and rdowhg
				// keeps rows marked '1'; with neither checked, tjhgbj is not filtered.
				if(QualifiedRadio.Checked)
					strSql+=" and isnull(c.tjhgbj,0)!='1' ";
				if(rdowhg.Checked)
					strSql+=" and isnull(c.tjhgbj,0)='1' ";

				// Because this outer condition also tests ksfsm, the second UNION half only
				// contributes rows when '22' is picked in ExamTypeDropDown, and the default "my"
				// removes them.
				if(ExamTypeDropDown.SelectedValue!="my")strSql+=" and c.ksfsm='"+ExamTypeDropDown.SelectedValue+"'";
				else
					strSql+=" and c.ksfsm<>'22'";
				// Trim only decides whether to search; the untrimmed text must equal ksbh exactly
				// or be contained in xm.
				if(SearchTextBox.Text.Trim()!="")
					strSql+=" and (c.ksbh='"+EscapeSql(SearchTextBox.Text)+"' or c.xm like'%"+EscapeSql(SearchTextBox.Text)+"%')";

				// Ordering by yxsm and then px puts px '0' rows ahead of px '1' rows within each
				// college, and px1 then orders them by their ksbh suffix.
				strSql+="  order by c.yxsm,c.px,c.ksfsm,c.bkzydm,c.px1";

			}
			
			return strSql;
		}
		//得到选中记录的id
		private string GetChkID()
		{
			// Collects Cells[2] of each ticked row on the current grid page into a comma list, the
			// value Button1_Click matches against ksbh; rows on other pages are not seen. Ticking
			// rows showing A and B gives "A,B".
			int rowsCnt = 0;
			string strZkzh="";
			for(rowsCnt=0;rowsCnt<dgData.Items.Count;rowsCnt++)
			{
				//得到当前行
				DataGridItem itemCurrent=dgData.Items[rowsCnt] ;
				//得到当前选中框
				CheckBox chkSel=(CheckBox)itemCurrent.FindControl("chkSel") ;
				if (chkSel.Checked == true)
				{
					strZkzh=strZkzh+itemCurrent.Cells[2].Text+",";
				}
			}
			// Drops the trailing comma; a result with nothing ticked stays empty so callers can
			// test for it.
			if(strZkzh!="")strZkzh=strZkzh.Substring(0,strZkzh.Length-1);
			return strZkzh;
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get the hover
			// highlight.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");	
			}	
			// FindControl returns null for items without LinkButton1, such as the header, so the
			// delete confirm is attached only where that button exists.
			LinkButton lnkDel=(LinkButton)e.Item.FindControl("LinkButton1");
			if(lnkDel!=null)lnkDel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's NewPageIndex is 0-based while the session stores 1-based pages, so grid
			// index 1 is saved as 2.
			Session["dyfstgjcb_page"]=e.NewPageIndex+1;
			BindData();

		}
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's NewPageIndex is already 1-based and is stored as it is.
			Session["dyfstgjcb_page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Strips both arrow images from every header before the clicked column gets a new one,
			// so at most one header shows an arrow.
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}	
			// A second click on the stored column appends " desc". The next click compares "x
			// desc" with "x", finds them different and returns to ascending, so clicks alternate.
			if(Tools.IsNull(Session["Sortdyfstgjcb_ss"],"").ToString()==e.SortExpression)
			{
				Session["Sortdyfstgjcb_ss"]=Session["Sortdyfstgjcb_ss"]+" desc";
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText+="<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["Sortdyfstgjcb_ss"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText+="<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData();
		}

		/// <summary>
		/// A new year rebinds colleges and then majors, since the major list depends on the newly
		/// selected college; the grid itself is not rebound here.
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
			// Puts the grid query, college and year in Session for the print page, then registers
			// a script that opens it in a new window when this response loads.
			Session["sqldyfstgjcb"]=BuildSQL(false);
			Session["yx"]=CollegeDropDown.SelectedValue;
			Session["nd"]=YearDropDown.SelectedValue;
			Page.RegisterStartupScript("1","<script language=javascript>window.open('dyfstjmd_ss_print.aspx')</script>");
		}

		/// <summary>
		/// Sets tjhgbj to '1' for each ticked ksbh within the zs_dwxx year, one ExecuteSql call per
		/// candidate, then rebinds so the marked rows follow the current radio filter.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			string zkzh="";
			zkzh=GetChkID();
			string[] zkzhs=zkzh.Split(',');
			// The emptiness test must guard the loop, since splitting an empty string yields one
			// empty element rather than none.
			if(zkzh=="")
				Response.Write("<SCRIPT>alert('请选择体检不合格的考生!')</SCRIPT>");
			else
			{
				for(int i=0;i<zkzhs.Length;i++)
				{
					new Admissions5.Component.Comm().ExecuteSql(" update zs_sbm set tjhgbj='1' where nd=(select zsnd from zs_dwxx) and  ksbh='"+zkzhs[i].ToString()+"'  ");
				}
				PageCtrl.ShowMessage(this,"标记成功!");
				BindData();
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
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.QualifiedRadio.CheckedChanged += new System.EventHandler(this.rdohg_CheckedChanged);
			this.rdowhg.CheckedChanged += new System.EventHandler(this.rdowhg_CheckedChanged);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);

			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void rdohg_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdowhg_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
		
	
	}
    /// <summary>
    /// Page listing rows of zs_fstzsz_bs joined with college names from zs_bs_yxsh, letting the
    /// user set or clear shzt for ticked colleges. Radios pick tjbj '0' or '1' and shzt '0' or '1'.
    /// The sort expression is kept in Session["Sortfstzsh_bs"].
    /// </summary>
    public class RetestApprovalPage : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
        protected System.Web.UI.WebControls.DropDownList drpyx;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
        protected System.Web.UI.WebControls.TextBox PhdTotalScoreTextBox;
        protected System.Web.UI.WebControls.TextBox PhdQuotaTextBox;
        protected System.Web.UI.WebControls.TextBox MasterTotalScoreTextBox;
        protected System.Web.UI.WebControls.TextBox MasterQuotaTextBox;
        protected System.Web.UI.WebControls.TextBox AdmissionMethodTextBox;
        protected System.Web.UI.WebControls.TextBox ResearchScoreTotalTextBox;
        protected System.Web.UI.WebControls.TextBox ResearchQuotaTextBox;
        protected System.Web.UI.WebControls.TextBox ResearchScoreTextBox;
        protected System.Web.UI.WebControls.TextBox ResearchCountTextBox;
        protected System.Web.UI.WebControls.TextBox TransferQuotaTextBox;
        protected System.Web.UI.WebControls.TextBox BaseTotalTextBox;
        protected System.Web.UI.WebControls.TextBox TransferCountTextBox;
        protected System.Web.UI.WebControls.TextBox RemarkTextBox;
        protected System.Web.UI.WebControls.Button btnGx;
        protected System.Web.UI.WebControls.TextBox TransferScoreTextBox;
        protected Wuqi.Webdiyer.AspNetPager pager1;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected System.Web.UI.WebControls.RadioButton FirstOptionRadio;
        protected System.Web.UI.WebControls.RadioButton SecondOptionRadio;
        protected System.Web.UI.WebControls.CheckBox ExemptCheckBox;
        protected System.Web.UI.WebControls.DropDownList ExamTypeDropDown;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
        protected System.Web.UI.WebControls.RadioButton rdowqr;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image4;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit BirthDateEdit;
        protected System.Web.UI.WebControls.RadioButton rdoysh;
        protected System.Web.UI.WebControls.RadioButton rdowsh;
        protected System.Web.UI.WebControls.RadioButton ConfirmedRadio;
        protected System.Web.UI.WebControls.Label RecordCountLabel;

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!this.Page.IsPostBack)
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
            // Same college restriction as the other page, but against zs_bs_yxsh and with no year
            // filter; an empty session value lists every college behind a blank entry.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                drpyx.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString() + "' order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();
            }
            else
            {
                drpyx.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_bs_yxsh  order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();
            }
            if (Session["Zsgl_LoginUserYx"].ToString() == "") drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        private void BindData()
        {
            string strSql = "select a.yxsh,b.yxmc,a.mssj,a.msdz,a.fstz,a.fsxz from zs_fstzsz_bs a join zs_bs_yxsh b on a.yxsh=b.yxsh where 1=1";
            if (drpyx.SelectedValue != "") strSql += " and a.yxsh='" + drpyx.SelectedValue + "'";
            // rdowqr checked keeps tjbj '0' (null counts as '0') and anything else keeps '1';
            // rdowsh checked keeps shzt '0' and anything else keeps '1', so both flags are always
            // filtered.
            if (rdowqr.Checked) strSql += " and isnull(tjbj,'0')='0'";
            else strSql += " and isnull(tjbj,'0')='1'";
            if (rdowsh.Checked) strSql += " and shzt='0'";
            else strSql += " and shzt='1'";
            strSql += "order by a.yxsh";
            DataSet dsData = new Admissions5.Component.Comm().GetList(strSql);
            RecordCountLabel.Text = "记录总数:(<font color=red>" + dsData.Tables[0].Rows.Count + "</font>记录)";
            dsData.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortfstzsh_bs"], "").ToString();
            dgData.DataSource = dsData.Tables[0].DefaultView;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
           
            // Image1, which sets shzt to '1', is visible only while shzt '0' rows are listed, and
            // Image4, which sets it back to '0', only while shzt '1' rows are listed. Each button
            // therefore acts on rows in the opposite state.
            if (rdowsh.Checked)
            {
                Image1.Visible = true;
                Image4.Visible = false;
            }
            else
            {
                Image1.Visible = false;
                Image4.Visible = true;
            }
           
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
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
			this.rdowqr.CheckedChanged += new System.EventHandler(this.rdowqr_CheckedChanged);
			this.rdoysh.CheckedChanged += new System.EventHandler(this.rdoysh_CheckedChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.Image4.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image4_ServerClick);
			this.rdowsh.CheckedChanged += new System.EventHandler(this.rdowsh_CheckedChanged);
			this.ConfirmedRadio.CheckedChanged += new System.EventHandler(this.rdoyqr_CheckedChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            Session["Pagfstzsh_bs"] = e.NewPageIndex;
            // The grid index is set before BindData so the bind shows the new page; BindData's
            // catch falls back to the last page if the index is past the end.
            dgData.CurrentPageIndex = e.NewPageIndex;
            BindData();

        }

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
        }
        private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }
            
        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            for (int i = 0; i < dgData.Columns.Count; i++)
            {
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            }
            // Same toggle as the other page: a repeat click on a column appends " desc", and a
            // further click returns to ascending.
            if (Tools.IsNull(Session["Sortfstzsh_bs"], "").ToString() == e.SortExpression)
            {
                Session["Sortfstzsh_bs"] = Session["Sortfstzsh_bs"] + " desc";
                for (int i = 0; i < dgData.Columns.Count; i++)
                {
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText += "<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            else
            {
                Session["Sortfstzsh_bs"] = e.SortExpression;
                for (int i = 0; i < dgData.Columns.Count; i++)
                {
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText += "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            BindData();
        }

        private void rdows_CheckedChanged(object sender, System.EventArgs e)
        {
            
            BindData();
        }

        private void rdoys_CheckedChanged(object sender, System.EventArgs e)
        {
           
            BindData();
        }
        /// <summary>
        /// Sets shzt to '1' for each ticked college code, then rebinds; under the default shzt '0'
        /// filter those rows then leave the list.
        /// </summary>
        private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string zkzh="";
            zkzh=GetChkID();
            string[] zkzhs=zkzh.Split(',');
            if(zkzh=="")
                Response.Write("<SCRIPT>alert('请选择发布院系!')</SCRIPT>");
            else
            {
                for(int i=0;i<zkzhs.Length;i++)
                {
                    
                        new Admissions5.Component.Comm().ExecuteSql("UpDate zs_fstzsz_bs set shzt='1' where yxsh='"+zkzhs[i].ToString()+"'");
                }
                BindData();
                PageCtrl.ShowMessage(this,"审核通过!");
            }
        }
        private string GetChkID()
        {
            int rowsCnt = 0;
            string strZkzh="";
            for(rowsCnt=0;rowsCnt<dgData.Items.Count;rowsCnt++)
            {
                //得到当前行
                DataGridItem itemCurrent=dgData.Items[rowsCnt] ;
                //得到当前选中框
                CheckBox chkSel=(CheckBox)itemCurrent.FindControl("chkSel") ;
                if (chkSel.Checked == true)
                {
                    // Cells[1] holds the college code that the shzt updates match against yxsh.
                    strZkzh=strZkzh+itemCurrent.Cells[1].Text+",";
                }
            }
            if(strZkzh!="")strZkzh=strZkzh.Substring(0,strZkzh.Length-1);
            return strZkzh;
        }

        private void rdowqr_CheckedChanged(object sender, System.EventArgs e)
        {

            BindData();
        }

        private void rdoyqr_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// Reverse of Image1_ServerClick: sets shzt back to '0' for each ticked college, then
        /// rebinds.
        /// </summary>
        private void Image4_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string zkzh="";
            zkzh=GetChkID();
            string[] zkzhs=zkzh.Split(',');
            if(zkzh=="")
                Response.Write("<SCRIPT>alert('请选择发布院系!')</SCRIPT>");
            else
            {
                for(int i=0;i<zkzhs.Length;i++)
                {
                   
                        new Admissions5.Component.Comm().ExecuteSql("UpDate zs_fstzsz_bs set shzt='0' where yxsh='"+zkzhs[i].ToString()+"'");
                }
                BindData();
                PageCtrl.ShowMessage(this,"撤销审核!");
            }
        }

        private void rdowsh_CheckedChanged(object sender, System.EventArgs e)
        {
            // The same visibility rule runs again in BindData, so the buttons match the filter
            // whichever path rebinds the grid.
            if (rdowsh.Checked)
            {
                Image1.Visible = true;
                Image4.Visible = false;
            }
            else
            {
                Image1.Visible = false;
                Image4.Visible = true;
            }
            BindData();
        }

        private void rdoysh_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rdowsh.Checked)
            {
                Image1.Visible = true;
                Image4.Visible = false;
            }
            else
            {
                Image1.Visible = false;
                Image4.Visible = true;
            }
            BindData();
        }
    }
}
