/*
 * Lists zs_sbm rows for the year held in zs_dwxx in a paged, sortable grid, and sets the fsbj and
 * pgbj flags of the checked rows to '1' or '0'. The year, college and major drop-downs cascade:
 * each bind reads the previous list's SelectedValue, so they must be bound in that order. BuildSql
 * turns the filter controls into one SQL string, and BindData runs it and binds the grid. Every
 * handler that changes filters, page, sort or flags ends by calling BindData. The 1-based page
 * number and the sort expression live in Session, so they survive postbacks; handlers only update
 * them before rebinding.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Web;

namespace Web.Retest
{
	public class RetestReviewPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox BsTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox BsCoefficientBox;
		protected System.Web.UI.WebControls.TextBox MsTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox MsCoefficientBox;
		protected System.Web.UI.WebControls.TextBox ZsScoreBox;
		protected System.Web.UI.WebControls.TextBox KyTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox KyCoefficientBox;
		protected System.Web.UI.WebControls.TextBox KyScoreBox;
		protected System.Web.UI.WebControls.TextBox KySubScoreBox;
		protected System.Web.UI.WebControls.TextBox TlCoefficientBox;
		protected System.Web.UI.WebControls.TextBox BzTotalBox;
		protected System.Web.UI.WebControls.TextBox TlSubScoreBox;
		protected System.Web.UI.WebControls.TextBox RemarkBox;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox TlTotalScoreBox;
		protected System.Web.UI.WebControls.DropDownList SecondCollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList SecondMajorDropDown;
		protected System.Web.UI.WebControls.DataGrid dgData11;
		protected System.Web.UI.WebControls.DropDownList ThirdCollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList ThirdMajorDropDown;
		protected System.Web.UI.WebControls.HyperLink lnkExit1;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.RadioButton rdoSort;
		protected System.Web.UI.WebControls.RadioButton rdoSort1;
		protected System.Web.UI.WebControls.Label ExamineeNoLabel;
		protected System.Web.UI.WebControls.TextBox ExamineeNoBox;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox SelAll;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.ImageButton ConfirmRetestButton;
		protected System.Web.UI.WebControls.ImageButton CancelRetestButton;
		protected System.Web.UI.WebControls.DropDownList ExamTypeDropDown;
		protected System.Web.UI.WebControls.CheckBox ReviewedCheck;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.CheckBox chksel;
		protected WebControl.SearchNd SearchNd2;

		#region 页面加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Drop-downs and the grid are filled only on the first GET, so postbacks keep the
			// user's selections in view state.
			if(!Page.IsPostBack)
			{
				BindDrop();
				// The condition 1=2 is never true, so this binds a zero-row table that only
				// carries the column layout; BindData below replaces it straight away.
				dgData.DataSource = new Admissions5.Component.Comm().GetList("select ksbh,' ' xm,kycj,mscj,tlcj,bscj,fscj,bz from zs_ss_fscj  where 1=2").Tables[0].DefaultView;
				dgData.DataBind();
				BindData();
			}
		}
		#endregion

		#region //绑定数据到下拉框
		private void BindDrop()
		{
			// The list value is ksfsm and the text is ksfs; the blank "全部" item inserted at index
			// 0 makes BuildSql skip the ksfsm filter.
			ExamTypeDropDown.DataSource=new Admissions5.Component.Comm().GetList("select ksfsm,ksfs from dm_ksfs");
			ExamTypeDropDown.DataTextField="ksfs".Trim();
			ExamTypeDropDown.DataValueField="ksfsm".Trim();
			ExamTypeDropDown.DataBind();
			ExamTypeDropDown.Items.Insert(0,new ListItem("全部",""));
			// Order matters: BindYx reads YearDropDown.SelectedValue and BindZy reads
			// CollegeDropDown.SelectedValue.
			BindNd();
			BindYx();
			BindZy();
		}
		#endregion

		#region 绑定年度
		private void BindNd()
		{
			YearDropDown.DataSource=new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";
			YearDropDown.DataBind();
		}
		#endregion

		#region //绑定院系
		private void  BindYx()
		{
			// A non-empty session value limits the list to colleges matching it through like; an
			// empty one lists every college of the selected year.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				CollegeDropDown.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString()+"' and nd='"+QuoteLiteral(YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			else
			{
				CollegeDropDown.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='"+QuoteLiteral(YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			// The blank placeholder is added only for users without a session college, so a
			// restricted user's first college is selected at once and BindZy filters by it.
			if(Session["Zsgl_LoginUserYx"].ToString()=="") CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion

		#region //绑定专业大类
		private void BindZy()
		{
			// With the college placeholder selected, yxsh='' is compared, and only the blank
			// placeholder is certain to be in the list.
			MajorDropDown.DataSource=new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+QuoteLiteral(YearDropDown.SelectedValue)+"' and yxsh='"+QuoteLiteral(CollegeDropDown.SelectedValue)+"' order by zydm").Tables[0].DefaultView;  
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion

        #region//绑定查询结果
        private void BindData()
        {
            // The full result is fetched and the DataGrid pages it in memory; the pager only shows
            // counts and navigation.
            DataSet ds = new Admissions5.Component.Comm().GetList(BuildSql());
            dgData.PageSize = 15;
            pager.PageSize = 15;
            pager.RecordCount = ds.Tables[0].Rows.Count;  //增加:记录总数
            // Session holds a 1-based page number, and "1" is used when nothing is stored; dgData
            // below needs the 0-based form, hence the minus one.
            pager.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Fsmdqd_sspage"], "1").ToString()); //增加:当前页号
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
            // A stored sort overrides the ORDER BY from BuildSql for display; an empty string
            // keeps the SQL order.
            ds.Tables[0].DefaultView.Sort = Admissions5.SystemFramework.Tools.IsNull(Session["SortFsmdqd_ss"],"").ToString();
            dgData.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Fsmdqd_sspage"], "1").ToString()) - 1;
            dgData.DataSource = ds.Tables[0].DefaultView;
			// A stored page may lie past the end after the filters shrink the result, and DataGrid
			// throws on an out-of-range CurrentPageIndex. For example, 40 rows at 15 per page give
			// 3 pages, so a stored page 5 becomes index 4, fails, and is retried as index 2.
			try
			{
				dgData.DataBind();
			}
			catch
			{
                //捕获异常，显示最后一页
                dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
        }
        #endregion

		#region //建立sql条件
		private string BuildSql()
		{
			// The xm column is built as HTML inside the SQL: doubled quotes inside the literal
			// become single quotes in the onclick script, and a.bmh goes into the link's id
			// parameter.
			string sqlWhere="select a.ksbh,'<a href=# onclick=javascript:window.open(''../Retest/RegistrationEditPage.aspx?id='+a.bmh+'&Action=view'','''','''') >'" ;
			// Escaping &, < and > in xm lets the name show as text inside the anchor markup.
			sqlWhere+="+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,yxsm,bkzydm,xsmc=(select top 1  xsmc from py_xs where xsbh=a.yxsm),bkzy=(select top 1   mc from py_zy where zydm=a.bkzydm),mz=(select mz from dm_mz where mzm=a.mzm),";
			sqlWhere+="b.zf,case when isnull(a.fsbj,'0')='1' then '<font color=red>复试己确定</font>' else '复试未确定' end fsbj,";
			// px is the same for every row; px1 is the last five characters of ksbh and breaks
			// ties at the end of both ORDER BY variants.
			sqlWhere+="'1' px,right(a.ksbh,5) px1,a.ksfsm,pgyy=(select pgyy from zs_ss_pgfsyy where ksbh=a.ksbh),isnull(a.sxbj,'0') sxbj,";
			sqlWhere+="ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),isnull(pgbj,'0') pgbj,isnull(a.fsbj,'0') fsbj1,a.zxjh,";
			sqlWhere+="case when (select count(shyj) from zs_ss_tjxxb where ksbh=a.ksbh)=0 then '' else (select isnull(shyj,'')   from zs_ss_tjxxb where ksbh=a.ksbh) end+";
			sqlWhere+=" case when (select count(zbyj) from zs_ss_pgfsyy where ksbh=a.ksbh)=0 then '' else (select isnull(zbyj,'')   from zs_ss_pgfsyy where ksbh=a.ksbh) end zbyj ";
			sqlWhere+=" from zs_sbm a,v_zs_ss_cjk b ";
			// *= is the old outer-join syntax, so zs_sbm rows without a v_zs_ss_cjk match are kept
			// with a null zf.
			sqlWhere+="where a.ksbh*=b.ksbh and a.nd=(select zsnd from zs_dwxx) and a.ksfsm<>'22'  and a.bkdwdm=(select dwdm from zs_dwxx) ";
			// An empty selected value means no filter for that list; each non-empty one goes
			// through QuoteLiteral before being placed in quotes.
			if(CollegeDropDown.SelectedValue!="") sqlWhere=sqlWhere+" and a.yxsm='"+QuoteLiteral(CollegeDropDown.SelectedValue)+"'";
			if(MajorDropDown.SelectedValue!="") sqlWhere=sqlWhere+" and a.bkzydm='"+QuoteLiteral(MajorDropDown.SelectedValue)+"'";
			if(ExamTypeDropDown.SelectedValue!="") sqlWhere=sqlWhere+" and a.ksfsm='"+QuoteLiteral(ExamTypeDropDown.SelectedValue)+"'";
			if(ReviewedCheck.Checked) sqlWhere+=" and a.pgbj='1' ";
			if(ExamineeNoBox.Text.Trim()!="")
			{
				string examineeNo=ExamineeNoBox.Text.Replace("'","''");
				// Quotes are doubled but % and _ are left alone, so the typed text works as a like
				// pattern against either ksbh or xm.
				sqlWhere=sqlWhere+" and (a.ksbh like '"+examineeNo+"' or a.xm like '"+examineeNo+"' ) ";
			}
			// If neither radio button is checked, no ORDER BY is added.
			if(rdoSort.Checked)   //成绩排序
				sqlWhere+="   order by a.yxsm,px,a.bkzydm,zf desc,px1";
			if(rdoSort1.Checked)
				sqlWhere+="  order by a.yxsm,px,a.bkzydm,px1";
			return sqlWhere;
		}

		/// <summary>
		/// Doubling each single quote keeps the value inside the surrounding '...' literal; null
		/// becomes an empty string.
		/// </summary>
		private static string QuoteLiteral(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}
		#endregion
	

		#region//DataGird控件变化处理事件
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colour.
			if(e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}		
		}
		#endregion
	
		#region//DataGird页面变化处理事件
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid pages are 0-based while Session stores 1-based, so one is added here.
			Session["Fsmdqd_sspage"]=e.NewPageIndex+1;
			BindData();
		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// The script reloads the page with a fresh GET, so Page_Load rebinds the drop-downs
			// from scratch; the Session page and sort stay as they were.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		#region //下拉框改变事件
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
		#endregion

		#region//取得选中的记录
		/// <summary>
		/// For each grid row whose chkSel box is checked, the text of the second cell is appended
		/// with a comma; the trailing comma is then cut, so rows "A" and "B" give "A,B" and no
		/// checked row gives "".
		/// </summary>
		private string GetChkID()
		{
			int i=0;
			String chkid="";
			for ( i=0; i < dgData.Items.Count ; i++ )
			{        					
				DataGridItem oItem = dgData.Items[i];
				CheckBox cb=(CheckBox) oItem.FindControl("chkSel");
				if ( cb.Checked )  chkid+=oItem.Cells[1].Text+",";

			}
			if(chkid!="") chkid=chkid.Substring(0,chkid.Length-1);
			return chkid;
		}
		#endregion



		private void btnqxfs_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string xh="";
			xh=GetChkID();
			string[] ary_xh=xh.Split(',');
			// The empty check comes first because splitting "" yields one empty element, which
			// would otherwise reach the update loop.
			if(xh=="") Response.Write("<SCRIPT>alert('请选择考生!')</SCRIPT>");
			else
			{
				// Each checked key gets its own UPDATE call; the grid is rebound only once, after
				// the loop.
				for(int i=0;i<ary_xh.Length;i++)
					new Admissions5.Component.Comm().ExecuteSql("Update zs_sbm set fsbj='0',pgbj='0' where ksbh='"+QuoteLiteral(ary_xh[i])+"'");

				BindData();
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"取消成功!");
			}
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// AspNetPager page indexes are already 1-based, so they are stored unchanged.
			Session["Fsmdqd_sspage"]=e.NewPageIndex;
			BindData();
		}

		#region 排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
            
			// Arrows are stripped from every header first, so only the clicked column shows one.
			for(int i=0;i<dgData.Columns.Count;i++) 
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>",""); 
     
			
			// Clicking the column that is already stored appends " desc". The stored value then
			// reads "x desc", so a third click on x no longer matches and goes back to ascending
			// "x".
			if(Admissions5.SystemFramework.Tools.IsNull(Session["SortFsmdqd_ss"],"").ToString()==e.SortExpression) 
			{
				Session["SortFsmdqd_ss"]=Session["SortFsmdqd_ss"]+ " desc";
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)  
					{
			    
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			} 
			else 
			{
				Session["SortFsmdqd_ss"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)  
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData(); 
		}
		#endregion

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the lists are rebound here; the grid keeps its rows until a search or another
			// rebinding event.
			BindYx();
			BindZy();
		}

        #region//确认复试，默认复试
        private void btnqdfs_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string xh = "";
            xh = GetChkID();
            string[] ary_xh = xh.Split(',');
            if (xh == "")
                Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
            else
            {
                // Same per-key loop as the cancel handler, but it sets both fsbj and pgbj to '1'.
                for (int i = 0; i < ary_xh.Length; i++)
                    new Admissions5.Component.Comm().ExecuteSql("Update zs_sbm set fsbj='1',pgbj='1'   where ksbh='" + QuoteLiteral(ary_xh[i]) + "'");

                BindData();
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "确认成功!");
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
			// The handlers, Load included, are attached before base.OnInit runs, so they are in
			// place before the page raises its later events.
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
			this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.Disposed += new System.EventHandler(this.dgData_Disposed);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.ConfirmRetestButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnqdfs_Click);
			this.CancelRetestButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnqxfs_Click);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_Disposed(object sender, System.EventArgs e)
		{
		}
}
}
