/*
 * Lists applicant records from zs_bbk, joined with v_zs_bs_cjk, for the current period set in
 * zs_bszsbmsz, and lets the user set or clear the fsbj and pgbj flags on them. BuildSql is the
 * single source of the query: BindData runs it to fill the grid, and the select-all actions run it
 * again so they touch exactly the filtered rows. The page number and sort expression live in the
 * Session keys Fsmdqd_bspage and SortFsmdqd_bs, so they survive postbacks and BindData reads them
 * on every bind. The logged-in college in Session Zsgl_LoginUserYx narrows the college list, gates
 * the page through Gnkfsz and, through dgData_ItemDataBound, decides whether the submit and retest
 * buttons stay usable.
 */
namespace Web.Retest
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Admissions5.Component;
	using Admissions5.SystemFramework;

	public class RetestListPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox UndergradTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox UndergradCountBox;
		protected System.Web.UI.WebControls.TextBox MasterTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox MasterCountBox;
		protected System.Web.UI.WebControls.TextBox TotalAdmitScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchScoreSumBox;
		protected System.Web.UI.WebControls.TextBox ResearchCountSumBox;
		protected System.Web.UI.WebControls.TextBox ResearchScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchCountBox;
		protected System.Web.UI.WebControls.TextBox TotalLimitCountBox;
		protected System.Web.UI.WebControls.TextBox StandardTotalBox;
		protected System.Web.UI.WebControls.TextBox TotalCountBox;
		protected System.Web.UI.WebControls.TextBox StandardBox;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox TotalScoreBox;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDownSecond;
		protected System.Web.UI.WebControls.DropDownList MajorDropDownSecond;
		protected System.Web.UI.WebControls.DataGrid dgData11;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDownThird;
		protected System.Web.UI.WebControls.DropDownList MajorDropDownThird;
		protected System.Web.UI.WebControls.HyperLink lnkExit1;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.RadioButton rdoSort;
		protected System.Web.UI.WebControls.RadioButton rdoSort1;
		protected System.Web.UI.WebControls.Label ExamineeNumberLabel;
		protected System.Web.UI.WebControls.TextBox ExamineeNumberBox;
		protected Wuqi.Webdiyer.AspNetPager pager;
		/// <summary>
		/// When checked, the confirm and cancel actions rerun BuildSql and act on every matching
		/// row, not only the rows ticked on the current grid page.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox SelAll;
		protected System.Web.UI.WebControls.ImageButton ConfirmRetestButton;
		protected System.Web.UI.WebControls.ImageButton CancelRetestButton;
		protected System.Web.UI.WebControls.DropDownList ExamMethodDropDown;
		protected System.Web.UI.WebControls.CheckBox RetestConfirmedCheck;
		protected System.Web.UI.WebControls.LinkButton SubmitButton;
		protected System.Web.UI.WebControls.CheckBox EvaluatedCheck;
		protected System.Web.UI.WebControls.ImageButton CancelEvaluationButton;
		protected System.Web.UI.WebControls.Label RemarkLabel;
		protected System.Web.UI.WebControls.TextBox RemarkBox;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;

		/// <summary>
		/// The grid is not bound on the first request; rows appear only after a query, filter, sort
		/// or paging event. Gnkfsz runs on every request, so a closed function is also blocked on
		/// postbacks.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack) 
			{
				BindDrop();
				// The browser confirm returns false when declined, which cancels the postback, so
				// btntj_Click runs only after the user agrees.
				SubmitButton.Attributes.Add("onclick","return confirm('确认复试名单后，不可以修改信息确定提交吗?')");
				// On the first request EvaluatedCheck still holds its markup default, so this sets
				// the initial visibility of the cancel-evaluation button and the remark fields.
				if(EvaluatedCheck.Checked==true)
				{
					CancelEvaluationButton.Visible=true;
					RemarkLabel.Visible=true;
					RemarkBox.Visible=true;
				}
				else
				{
					CancelEvaluationButton.Visible=false;
					RemarkLabel.Visible=false;
					RemarkBox.Visible=false;
				}
				Gnkfsz();
			}
			else
				Gnkfsz();
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a '...' SQL literal, for example
		/// O'Neil becomes O''Neil; null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			if(value==null)
				return "";
			return value.Replace("'","''");
		}

		private void BindDrop()
		{
			Comm comm = new Comm();
			ExamMethodDropDown.DataSource=comm.GetList("select dmmc,dm from dm_ksfs_bs");
			ExamMethodDropDown.DataTextField="dmmc";
			ExamMethodDropDown.DataValueField="dm";
			ExamMethodDropDown.DataBind();
			// The empty-valued item at index 0 makes BuildSql skip the ksfsm filter.
			ExamMethodDropDown.Items.Insert(0,new ListItem("全部","")); 

			// BindYx must come first because BindZy reads CollegeDropDown.SelectedValue.
			BindYx();
			BindZy();
		}

		//打开功能授权设置
		private void Gnkfsz()
		{
			// Only users with a non-empty college are checked. When a row exists for 'B1fsmdqd'
			// and that college and its syzt is "0", the user sees a message and the browser goes
			// back. On a postback Response.End stops the request before any event handler can
			// change data. No row, or any other syzt, lets the page continue.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				Comm comm=new Comm();
				DataTable dtcomm=comm.GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='B1fsmdqd' and yxsh='"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"'").Tables[0];
				if(dtcomm.Rows.Count>0)
				{
					if(dtcomm.Rows[0]["syzt"].ToString()=="0")
					{
						PageCtrl.ShowMessage1(this,"该功能已关闭,请与招生办联系！");
						Response.Write("<script language=javascript>history.back();</script>");
						if (Page.IsPostBack) Response.End();
					}
				}
			}
		}

		private void BindYx()
		{
            // A college user gets only their own college, with no blank item, so every query is
            // tied to that college. EvaluatedCheck is hidden for them, so they cannot filter on
            // pgbj.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            { 
                CollegeDropDown.DataSource = new Comm().GetList("select * from zs_bs_yxsh where yxsh like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "' order by yxsh").Tables[0].DefaultView;
                CollegeDropDown.DataTextField = "yxmc";
                CollegeDropDown.DataValueField = "yxsh";
                CollegeDropDown.DataBind(); 
                EvaluatedCheck.Visible = false;
            }
            else
            {
                CollegeDropDown.DataSource = new Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
                CollegeDropDown.DataTextField = "yxmc";
                CollegeDropDown.DataValueField = "yxsh";
                CollegeDropDown.DataBind(); 
            }
            // Only users without a college get the blank item, whose empty value means no college
            // filter.
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
            {
                CollegeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
            }
		}

		private void BindZy()
		{
			// Lists the majors of the selected college; the blank item at index 0 means no major
			// filter.
			MajorDropDown.DataSource = new Comm().GetList("select zydm,zymc from zs_bs_zydm where  yxsh='"+SqlText(CollegeDropDown.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			MajorDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
		}

		private void BindData()
		{
			// Paging happens in memory: the whole result is fetched, RecordCount is its row count,
			// and the grid and pager both show 15 rows per page.
			DataSet ds = new Comm().GetList(BuildSql());
			dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The stored page is 1-based and defaults to 1; the grid index below is 0-based, hence
			// the -1.
			pager.CurrentPageIndex=Int32.Parse(Tools.IsNull(Session["Fsmdqd_bspage"],"1").ToString());  
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// The sort from the column headers is applied to the view on top of the SQL ORDER BY;
			// an empty string keeps the SQL order.
			ds.Tables[0].DefaultView.Sort =Tools.IsNull(Session["SortFsmdqd_bs"],"").ToString();
			dgData.CurrentPageIndex=Int32.Parse(Tools.IsNull(Session["Fsmdqd_bspage"],"1").ToString())-1; 
			dgData.DataSource=ds.Tables[0].DefaultView;
			// When the stored page is beyond the data, for example page 4 is stored but only 2
			// pages remain after filtering, DataBind throws and the retry shows the last page
			// instead.
			try
			{
				dgData.DataBind(); 
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind(); 
			}
			if(EvaluatedCheck.Checked==true)
			{
				CancelEvaluationButton.Visible=true;
				RemarkLabel.Visible=true;
				RemarkBox.Visible=true;
			}
			else
			{
				CancelEvaluationButton.Visible=false;
				RemarkLabel.Visible=false;
				RemarkBox.Visible=false;
			}

		}

		/// <summary>
		/// Builds one of two query shapes. With a search text it matches ksbh exactly or xm by
		/// substring and ignores the college, major, method, flag and sort controls. Otherwise it
		/// adds each non-empty filter. Both shapes limit rows to the zs_bszsbmsz row whose
		/// currentxq is '1': rxjj must be equal and sqrq must fall between wbksrq and wbjzrq.
		/// </summary>
		private string BuildSql()
		{   
			string sql;
			if(ExamineeNumberBox.Text.Trim()!="")
			{
				// The xm column comes back as an HTML link that opens the view page for that ksbh;
				// doubled quotes inside the T-SQL literal become single quotes in the output
				// script.
				sql="select a.ksbh,'<a href=# onclick=javascript:window.open(''../zkzgl/bmxxView_bs.aspx?ksbh='+a.ksbh+'&Action=view'','''','''') >'";
				// The nested replace calls HTML-escape xm, quotes included, before it is wrapped
				// in the link markup.
				sql+="+replace(replace(replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;'),'\"','&quot;'),'''','&#39;')+'</a>' xm,bkyxsm,bkzydm,xsmc=(select xsmc from py_xs where xsbh=a.bkyxsm),bkzy=(select zymc from zs_bs_zydm where zydm=a.bkzydm and yxsh=a.bkyxsm),";
				sql+="bkbdxm,convert(varchar(10),convert(datetime,a.csrq),120) csrq,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.ywk3cj ywk3 ,b.wgycj,b.ywk1cj,b.ywk2cj,b.ywk3cj,b.zf,";
				sql+="case when isnull(a.fsbj,'0')='1' then '<font color=red>复试己确定</font>' else '复试未确定' end fsbj,";
				sql+="'1' px,right(a.ksbh,5) px1,a.ksfsm,pgyy=(select pgyy from zs_bs_pgfsyy where ksbh=a.ksbh),isnull(a.sxbj,'0') sxbj,";
				sql+="ksfs=(select dmmc from dm_ksfs_bs where dm=a.ksfsm),";
				sql+="zbyj=(select zbyj from zs_bs_pgfsyy where ksbh=a.ksbh)";
				sql+=" from zs_bbk a,v_zs_bs_cjk b ";
				sql+="where a.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and a.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') " +//系统设置年度
					" and a.ksbh=b.ksbh and (a.ksbh='"+SqlText(ExamineeNumberBox.Text)+"' or xm like '%"+SqlText(ExamineeNumberBox.Text)+"%')";
			}
			else
			{ 
				sql="select a.ksbh,'<a href=# onclick=javascript:window.open(''../zkzgl/bmxxView_bs.aspx?ksbh='+a.ksbh+'&Action=view'','''','''') >'";
				sql+="+replace(replace(replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;'),'\"','&quot;'),'''','&#39;')+'</a>' xm,bkyxsm,bkzydm,xsmc=(select xsmc from py_xs where xsbh=a.bkyxsm),bkzy=(select zymc from zs_bs_zydm where zydm=a.bkzydm and yxsh=a.bkyxsm),";
				sql+="bkbdxm,b.wgycj,b.ywk1cj,b.ywk2cj,b.ywk3cj,b.zf,case when isnull(a.fsbj,'0')='1' then '<font color=red>复试己确定</font>' else '复试未确定' end fsbj,";
				sql+="right(a.ksbh,5) px1,a.ksfsm,pgyy=(select pgyy from zs_bs_pgfsyy where ksbh=a.ksbh),isnull(a.sxbj,'0') sxbj,";
				sql+="ksfs=(select dmmc from dm_ksfs_bs where dm=a.ksfsm),isnull(pgbj,'0') pgbj,isnull(a.fsbj,'0') fsbj1,a.zxjh,";
                sql += "zbyj=(select zbyj from zs_bs_pgfsyy where ksbh=a.ksbh) ";
				sql+=" from zs_bbk a,v_zs_bs_cjk b ";
				// *= is the legacy SQL Server left outer join, so applicants with no score row
				// still appear here, unlike in the search branch, which uses an inner join.
				sql+="where a.ksbh*=b.ksbh and a.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and a.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";//系统设置年度
				if(CollegeDropDown.SelectedValue!="")
					sql+=" and a.bkyxsm='"+SqlText(CollegeDropDown.SelectedValue)+"'";
				if(MajorDropDown.SelectedValue!="")
					sql+=" and a.bkzydm='"+SqlText(MajorDropDown.SelectedValue)+"'";

				// Both branches add the same pgbj and fsbj filters; they differ only in the ksfsm
				// clause.
				if(ExamMethodDropDown.SelectedValue!="")
				{
					sql+=" and a.ksfsm='"+SqlText(ExamMethodDropDown.SelectedValue)+"'"; 
					if(EvaluatedCheck.Checked==true)
						sql+=" and pgbj='1'";
					if(RetestConfirmedCheck.Checked==true) 
                        sql += " and fsbj='1'";
				}
				else   
				{
					if(EvaluatedCheck.Checked==true)
                        sql += " and pgbj='1'";
					if(RetestConfirmedCheck.Checked==true) 
                        sql += " and fsbj='1'";
				}
				// College users see only rows whose sxbj is '1'.
				if(Session["Zsgl_LoginUserYx"].ToString()!="") 
					sql+=" and sxbj='1' ";

				// rdoSort orders by college, major and total score descending; rdoSort1 orders by
				// ksbh; with neither checked no ORDER BY is added.
				if(rdoSort.Checked==true)
				  sql+="   order by a.bkyxsm,a.bkzydm,b.zf desc";
				if(rdoSort1.Checked==true)
				  sql+="  order by a.bkyxsm,a.bkzydm,a.ksbh";
			}
			return sql;
		}
		 
		//为每一行绑定相应事件
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// Handlers are wired before base.OnInit so they are attached before the page lifecycle
			// raises any events.
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.SubmitButton.Click += new System.EventHandler(this.btntj_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.ConfirmRetestButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnqdfs_Click);
			this.CancelRetestButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnqxfs_Click);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.CancelEvaluationButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnqxpgbj_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's NewPageIndex is 0-based; it is stored plus one to match the 1-based value
			// the pager stores.
			Session["Fsmdqd_bspage"]=e.NewPageIndex+1;
			BindData();							
		}
 
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{	
			// Reloads the page as a fresh GET through client script, which drops the control
			// state; the page and sort held in the session remain.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
				// Acts as the query button: it rebinds with the current filters.
				BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The major list is rebuilt for the new college before rebinding, so a major from the
			// old college does not filter the results.
			BindZy();
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();    
		}

		/// <summary>
		/// Reads the chkSel checkbox in each row on the current grid page and collects
		/// Cells[1].Text, which callers use as the ksbh. Ticked rows A and B give "A,B,", then the
		/// trailing comma is cut to give "A,B". With nothing ticked it returns an empty string.
		/// </summary>
		private string GetChkID()
		{
			int i;
			string tmp ="";
			for(i=0;i<dgData.Items.Count;i++)
			{
				DataGridItem Item = dgData.Items[i];
				CheckBox Checkbox = (CheckBox)Item.FindControl("chkSel");
				if (Checkbox.Checked)
				{
					tmp += Item.Cells[1].Text+",";
				}
			}
			if(tmp!="") 
                tmp = tmp.Substring(0, tmp.Length - 1);
			return tmp;  
		}

		//复试取消
		private void btnqxfs_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{ 
			// The select-all path clears fsbj and pgbj for every row the current filters return;
			// the per-row path also deletes the row's zs_bs_pgfsyy record.
			if(SelAll.Checked==true)
			{  
				DataTable dt=new Comm().GetList(BuildSql()).Tables[0];
				for(int i=0;i<dt.Rows.Count;i++)
					new Comm().ExecuteSql("Update zs_bbk set fsbj='0',pgbj='0' where ksbh='"+SqlText(Tools.IsNull(dt.Rows[i]["ksbh"],"").ToString())+"'");
			}
			else
			{ 
				string strid="";
				strid=GetChkID(); 
				// Splitting an empty string yields one empty element, so the empty check below
				// must return before the loop runs.
				string[] id=strid.Split(',');
				if(strid=="")
				{
					Response.Write("<SCRIPT>alert('请选择考生!')</SCRIPT>");
					return;
				}
				for(int i=0;i<id.Length;i++)
				{ 
					new Comm().ExecuteSql("Update zs_bbk set fsbj='0',pgbj='0' where ksbh='"+SqlText(id[i])+"'");
					new Comm().ExecuteSql("delete from zs_bs_pgfsyy where ksbh='"+SqlText(id[i])+"'");
				}
			}
			// Unticked so that the next action does not apply to every row again by accident.
			SelAll.Checked=false;
			BindData();
			PageCtrl.ShowMessage(this,"取消成功!");
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{	
			// The pager's NewPageIndex is already 1-based and is stored as is.
			Session["Fsmdqd_bspage"]=e.NewPageIndex;
			BindData();	
		}

		/// <summary>
		/// Arrows are first removed from all headers. Clicking zf stores "zf" with an up arrow;
		/// clicking it again stores "zf desc" with a down arrow; a third click no longer matches
		/// "zf", so the sort goes back to ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			for(int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>",""); 
			if(Tools.IsNull(Session["SortFsmdqd_bs"],"").ToString()==e.SortExpression)
			{
				Session["SortFsmdqd_bs"]=Session["SortFsmdqd_bs"]+" desc";

				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression.ToString()==e.SortExpression)
					{  
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>"; 
						break;
					}
			}
			else
			{
				Session["SortFsmdqd_bs"]=e.SortExpression;  
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression.ToString()==e.SortExpression)
					{  
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>"; 
						break;
					}
			}
			BindData();
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}
 	 
		/// <summary>
		/// Rows whose sxbj is "1" get fsbj='1' at once. Any other row instead stores its ksbh in
		/// Session ksbh_fsqd_bs and writes a script that opens PgDailog_bs.aspx for it in a modal
		/// dialog, so those rows are not flagged here.
		/// </summary>
		private void btnqdfs_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strfspg="";
			if(SelAll.Checked==true)
			{
				DataTable dt=new Comm().GetList(BuildSql()).Tables[0];
				
				for(int i=0; i<dt.Rows.Count;i++)
				{
					if(dt.Rows[i]["sxbj"].ToString()=="1")
						new Comm().ExecuteSql("Update zs_bbk set fsbj='1' where ksbh='"+SqlText(Tools.IsNull(dt.Rows[i]["ksbh"],"").ToString())+"'");
					else
					{
						//确定复试弹出框输入打印
						Session["ksbh_fsqd_bs"]=dt.Rows[i]["ksbh"].ToString();
						strfspg="PgDailog_bs.aspx?ksbh="+dt.Rows[i]["ksbh"].ToString();
						Response.Write("<script language=javascript>window.showModalDialog('"+strfspg+"','window','dialogWidth:550px;dialogHeight:200px;help:no;status:no;top:50;left:50')</script>");
					}
				}
			}
			else
			{ 
				string strid="";
				strid=GetChkID();
				string[] id=strid.Split(','); 

				string strfs="",strsx="";
				if(strid=="")
				{
					Response.Write("<SCRIPT>alert('请选择上线学生!')</SCRIPT>");
					return;
				}
				for(int i=0;i<id.Length;i++)
				{  
					//得出考试方式和上线标记
					strfs=new Comm().ExecuteScalar("select ksfsm from zs_bbk where ksbh='"+SqlText(id[i])+"'").ToString();  
					// sxbj is read from the database per ksbh, not from the grid, so the decision
					// uses the current stored value.
					strsx=new Comm().ExecuteScalar("select sxbj from zs_bbk where ksbh='"+SqlText(id[i])+"'").ToString();
					if(strsx=="1")
						new Comm().ExecuteSql("Update zs_bbk set fsbj='1' where ksbh='"+SqlText(id[i])+"'");
					else
					{	
						//确定复试弹出框输入打印
						Session["ksbh_fsqd_bs"]=id[i].ToString();
						strfspg="PgDailog_bs.aspx?ksbh="+id[i].ToString();
						Response.Write("<script language=javascript>window.showModalDialog('"+strfspg+"','window','dialogWidth:540px;dialogHeight:180px;help:no;status:no;top:50;left:50')</script>");
					}
				}
			}
			BindData();
		}

		//提交
		private void btntj_Click(object sender, System.EventArgs e)
		{
			// Sets czzt to '0' on the B1/fsmdqd row for the selected college, then replaces that
			// college's row in zs_bsfsmdqd_tj. A college user's list holds only their own college,
			// so they always submit for it.
			new Comm().ExecuteSql("update zs_ss_zykfsz set czzt='0' where yxsh='"+SqlText(CollegeDropDown.SelectedValue)+"' and lb='B1' and gndm='fsmdqd'");
			new Comm().ExecuteSql("delete from zs_bsfsmdqd_tj where yxsh='"+SqlText(CollegeDropDown.SelectedValue)+"' insert into zs_bsfsmdqd_tj select '"+SqlText(CollegeDropDown.SelectedValue)+"','0','0' ");
			BindData();
			PageCtrl.ShowMessage(this,"提交成功！");
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Runs for every bound item, header included. Once zs_bsfsmdqd_tj holds a row for the
			// logged-in college, the submit button is disabled, its confirm script is removed, and
			// both retest buttons are hidden. A user with an empty college is checked against an
			// empty yxsh.
			if(new Comm().ExecuteScalar("select count(yxsh) from zs_bsfsmdqd_tj where yxsh='"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"'").ToString()!="0")
			{
				SubmitButton.Enabled=false;
				SubmitButton.Attributes.Clear();
				ConfirmRetestButton.Visible=false;
				CancelRetestButton.Visible=false;
			} 
		}

		/// <summary>
		/// For the rows ticked on the current page, clears pgbj and replaces the zs_bs_pgfsyy
		/// record with ksbh, a null, and the RemarkBox text. With nothing ticked it only shows an
		/// alert.
		/// </summary>
		private void btnqxpgbj_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strid="";
			strid=GetChkID();
			string[] id=strid.Split(','); 
			if(strid=="")
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			else
			{
				for(int i=0;i<id.Length;i++)
				{ 
					new Comm().ExecuteSql("Update zs_bbk set pgbj='0' where ksbh='"+SqlText(id[i].ToString())+"'");
					new Comm().ExecuteSql("Delete from zs_bs_pgfsyy where ksbh='"+SqlText(id[i])+"' Insert into zs_bs_pgfsyy select '"+SqlText(id[i])+"',null,'"+SqlText(RemarkBox.Text)+"'"); 
				}
				BindData();
				PageCtrl.ShowMessage(this,"保存成功!");
			}
		}
	}
}
