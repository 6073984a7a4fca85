/*
 * Serves a review screen for applications in zs_bswbxxb, limited to the admission row flagged
 * currentxq='1' and to its application date window. On the first load the college, major,
 * supervisor and exam-type lists are filled and BindData runs. Later, every filter change, sort or
 * page change stores state in Session and calls BindData again to rebuild the grid. Action buttons
 * read the ticked rows through GetChkID and update each userid in turn. Two exports exist: a
 * filtered dBase III file sent as a download, and a bulk copy of the filtered applications into
 * zs_bbk.
 */
namespace Web.Bswb
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Admissions5.SystemFramework;
	using Admissions5.Component;
	using System.Text;
	using System.IO;
	using System.Data.SqlTypes;
	using DbFileMapDataSet=SystemFramework.DbFileMapDataSet;
	using Wuqi.Webdiyer;

	public class ApplicationReviewPage : System.Web.UI.Page
	{
		/// <summary>
		/// Results grid: rebuilt by BindData on every change, shows 15 rows per page, and its
		/// ticked rows drive every bulk action.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox SubmittedTotalBox;
		protected System.Web.UI.WebControls.TextBox SubmittedCountBox;
		protected System.Web.UI.WebControls.TextBox ReviewTotalBox;
		protected System.Web.UI.WebControls.TextBox ReviewCountBox;
		protected System.Web.UI.WebControls.TextBox AdmissionScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchTotalBox;
		protected System.Web.UI.WebControls.TextBox ResearchCountBox;
		protected System.Web.UI.WebControls.TextBox ResearchScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchCreditBox;
		protected System.Web.UI.WebControls.TextBox TotalCountBox;
		protected System.Web.UI.WebControls.TextBox StandardTotalBox;
		protected System.Web.UI.WebControls.TextBox TotalCreditBox;
		protected System.Web.UI.WebControls.TextBox RemarkBox;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox TotalScoreBox;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit BirthDateEdit;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		/// <summary>
		/// Pager that is shown and wired to pager_PageChanged; its record count and info text are
		/// reset on every BindData.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.RadioButton FirstOptionRadio;
		protected System.Web.UI.WebControls.RadioButton SecondOptionRadio;
		protected System.Web.UI.WebControls.CheckBox IsInterviewCheckBox;
		protected System.Web.UI.WebControls.DropDownList ExamTypeDropDown;
		protected System.Web.UI.WebControls.TextBox SearchTextBox;
		
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.RadioButton SubmittedRadio;
		protected System.Web.UI.WebControls.RadioButton NotSubmittedRadio;
		protected System.Web.UI.WebControls.RadioButton Radiobutton1;
		protected System.Web.UI.WebControls.RadioButton Radiobutton2;
		protected System.Web.UI.WebControls.RadioButton Radiobutton3;
		protected System.Web.UI.WebControls.DropDownList SupervisorDropDown;
		protected System.Web.UI.WebControls.RadioButton rdoshtg;
		protected System.Web.UI.WebControls.RadioButton rdoclsd;
		protected System.Web.UI.WebControls.RadioButton FeeReceivedRadio;
		protected System.Web.UI.WebControls.Button ApproveButton;
		protected System.Web.UI.WebControls.Button CloseButton;
		protected System.Web.UI.WebControls.Button IncompleteButton;
		/// <summary>
		/// Declared as a RadioButton despite its name; when checked, BindData and BindSql keep only
		/// rows with sqshzt '3'.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButton IncompleteCheckBox;
		
		/// <summary>
		/// Status filter used only by the dBase export; its values "1" to "7" each add one
		/// sqshzt/bmfbj condition there.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpList;
		
		protected System.Web.UI.WebControls.Panel ResultPanel;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.RadioButton AllRadio;
		protected System.Web.UI.WebControls.Button Button2;
		
	
		
		/// <summary>
		/// Setup runs only on the first GET; on postbacks, control state comes from view state and
		/// the event handlers rebind the grid.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				// Client-side confirm on the transfer button; returning false cancels the
				// postback, so Button2_Click never runs.
				Button2.Attributes.Add("onclick", "return confirm('确定转入符合条件的数据吗?')" );
				BindDrop(); 
				ResultPanel.Visible=false;
				BindData();
			}
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal, and turns null
		/// into an empty string; e.g. O'Neil becomes O''Neil.
		/// </summary>
		private static string SqlStr(string s)
		{
			return s==null?"":s.Replace("'","''");
		}

		/// <summary>
		/// Builds the HTML for the application-number cell. The id is URL-encoded and any ' becomes
		/// %27 so it cannot end the JavaScript string; the URL is then attribute-encoded for the
		/// onclick, and the visible text is HTML-encoded.
		/// </summary>
		private static string ViewLink(string userid)
		{
			string query=HttpUtility.UrlEncode(userid).Replace("'","%27");
			return "<a href=# onclick=\"javascript:window.open('sqxxView.aspx?sqbh="+HttpUtility.HtmlAttributeEncode(query)+"&amp;Action=view','','')\" >"+HttpUtility.HtmlEncode(userid)+"</a>";
		}

		/// <summary>
		/// Order matters: BindZy reads the college selection and BindDs reads both college and
		/// major, so each list must be bound before the next.
		/// </summary>
		private void BindDrop()
		{
			BindYx();
			BindZy();
			BindDs();
			ExamTypeDropDown.DataSource=new Comm().GetList("select dmmc,dm from dm_ksfs_bs");
			ExamTypeDropDown.DataTextField="dmmc";
			ExamTypeDropDown.DataValueField="dm";
			ExamTypeDropDown.DataBind();
			ExamTypeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#region 绑定院系
		/// <summary>
		/// When the session holds a college value, only colleges matching it with LIKE are listed
		/// and no blank item is added, so the first match is selected and later queries always
		/// filter by a college.
		/// </summary>
		private void BindYx()
		{
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				CollegeDropDown.DataSource=new Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+SqlStr(Session["Zsgl_LoginUserYx"].ToString())+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			else
			{
				CollegeDropDown.DataSource=new Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			// The blank "select" item exists only for users with no session college, so only they
			// can clear the college filter.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion
		
		#region 绑定专业
		/// <summary>
		/// Majors for the selected college; with a blank college the query matches yxsh='' and
		/// usually returns only the blank item.
		/// </summary>
		private void BindZy()
		{
			MajorDropDown.DataSource=new Comm().GetList("select zydm,zymc from zs_bs_zydm where yxsh='"+SqlStr(CollegeDropDown.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion
		
		#region 绑定导师
		/// <summary>
		/// Supervisors are limited to dsbh values that occur in zs_bs_kmcj for the selected college
		/// and major; distinct removes duplicates from repeated names and ids.
		/// </summary>
		private void BindDs()
		{
			string sql;
			sql="select distinct dsxm,dsbh from zs_bs_dsxx";
			sql+=" where dsbh in";
			sql+=" (select dsbh from zs_bs_kmcj where";
			sql+=" yxsh='"+SqlStr(CollegeDropDown.SelectedValue)+"' and zydm='"+SqlStr(MajorDropDown.SelectedValue)+"')";
			
			
			SupervisorDropDown.DataSource=new Comm().GetList(sql).Tables[0].DefaultView;
			SupervisorDropDown.DataTextField="dsxm";
			SupervisorDropDown.DataValueField="dsbh";
			SupervisorDropDown.DataBind();
			SupervisorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion
		
		#region 数据绑定
		/// <summary>
		/// Builds one SQL query from every filter control, loads the whole result, rewrites two
		/// columns as HTML, then pages and sorts it in memory through the DataView.
		/// </summary>
		private void BindData()
		{
			string strSql;
			// userid is selected twice: sqbh becomes the link HTML below, while sqbh1 keeps the
			// raw id. Any xbm other than '1', null included, gets the second sex label.
			strSql="select userid  sqbh,userid as sqbh1,xm,case when xbm='1' then '男' else '女' end xb,ksly=(select ksly from dm_ksly_bs where kslym=zs_bswbxxb.kslym),";
			strSql+="bkyx=(select yxmc from zs_bs_yxsh where yxsh=zs_bswbxxb.bkyxsm),bkzy=(select zymc from zs_bs_zydm where zydm=zs_bswbxxb.bkzydm and yxsh=zs_bswbxxb.bkyxsm),";
			strSql+="bklb=(select bklb from dm_bklbm_bs where bklbm=zs_bswbxxb.bklbm),bkbdxm ds,";
			strSql+="ksfs=(select dmmc from dm_ksfs_bs where dm=zs_bswbxxb.ksfsm),";
			// Only rows whose rxjj matches the currentxq='1' settings row and whose sqrq falls
			// between that row's wbksrq and wbjzrq are eligible.
			strSql+="sqshzt,clbj,bmfbj,convert(varchar(10),sqrq,120) as sqrq,xxywps from zs_bswbxxb where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1' ) and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
			if(CollegeDropDown.SelectedValue!="")
				strSql+=" and bkyxsm='"+SqlStr(CollegeDropDown.SelectedValue)+"'";

			if(MajorDropDown.SelectedValue!="")
				strSql+=" and bkzydm='"+SqlStr(MajorDropDown.SelectedValue)+"'";

			if(SupervisorDropDown.SelectedValue!="")
				strSql+=" and bkbdbh='"+SqlStr(SupervisorDropDown.SelectedValue)+"'";
			if(ExamTypeDropDown.SelectedValue!="")
				strSql+=" and ksfsm='"+SqlStr(ExamTypeDropDown.SelectedValue)+"'";
			if(SearchTextBox.Text.Trim()!="")
				strSql+=" and (userid like '%"+SqlStr(SearchTextBox.Text)+"%' or xm like '%"+SqlStr(SearchTextBox.Text)+"%')";
			// Each checked status option adds its own condition. They are combined with AND, so
			// two checked options together can only narrow the result.
			if(SubmittedRadio.Checked)
				strSql+=" and isnull(sqshzt,'')='1'";
			if(NotSubmittedRadio.Checked)
				strSql+=" and isnull(sqshzt,'')='0'";
			if(rdoshtg.Checked)
				strSql+="  and isnull(sqshzt,'') in('2','4')  " ;
			if(IncompleteCheckBox.Checked)
				strSql+=" and isnull(sqshzt,'')='3'";
			if(rdoclsd.Checked)
				strSql+="  and isnull(sqshzt,'')='4' and  bmfbj!='1'  ";
			if(FeeReceivedRadio.Checked)
				strSql+=" and bmfbj='1' and isnull(sqshzt,'')!='4' ";
			if(AllRadio.Checked)
				strSql+="  and isnull(sqshzt,'')='4' and  bmfbj='1' ";
				
			

			strSql+=" order by userid";
			DataSet ds=new Comm().GetList(strSql);
			// The link HTML is longer than a raw id, so the column is made writable and its length
			// limit is removed before the rows are rewritten.
			DataColumn linkColumn=ds.Tables[0].Columns["sqbh"];
			linkColumn.ReadOnly=false;
			linkColumn.MaxLength=-1;
			foreach(DataRow row in ds.Tables[0].Rows)
			{
				row[linkColumn]=ViewLink(Convert.ToString(row[linkColumn]));
				// The name is encoded here so the grid shows it as text and not as markup.
				row["xm"]=HttpUtility.HtmlEncode(Convert.ToString(row["xm"]));
			}
			dgData.PageSize=15; 
			pager.PageSize=15;

			// The count comes from the full result, so with 15 rows a page, 37 records give 3
			// pages.
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The page number is kept 1-based in Session (default 1), while the grid index below
			// subtracts 1 to make it 0-based.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pagwbsjsh_bs"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			// The sort expression saved by dgData_SortCommand, e.g. "xm desc"; an empty string
			// leaves the query's userid order.
			ds.Tables[0].DefaultView.Sort =Tools.IsNull(Session["Sortwbsjsh_bs"],"").ToString();
			dgData.CurrentPageIndex =int.Parse(Tools.IsNull(Session["Pagwbsjsh_bs"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			try{
				// If the saved page is past the end (e.g. page 5 after a filter leaves 2 pages),
				// binding throws and is retried with the index set to PageCount-1.
				dgData.DataBind();}catch{dgData.CurrentPageIndex =dgData.PageCount-1;
			dgData.DataBind();}
				// Button states change only for these options; for the others the buttons keep
				// their previous state. rdoshtg and rdoclsd give the same state.
				if(SubmittedRadio.Checked||NotSubmittedRadio.Checked)
				{
					ApproveButton.Enabled=true;
					CloseButton.Enabled=false;
					IncompleteButton.Enabled=true;
					Button1.Enabled=false;
				}
				if(rdoshtg.Checked)
				{
					ApproveButton.Enabled=false;
					CloseButton.Enabled=true;
					IncompleteButton.Enabled=true;
					Button1.Enabled=true;
				}
				if(rdoclsd.Checked)
				{
					ApproveButton.Enabled=false;
					CloseButton.Enabled=true;
					IncompleteButton.Enabled=true;
					Button1.Enabled=true;
				}
		}
		#endregion

		#region 数据表列绑定
		/// <summary>
		/// ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
		/// colour.
		/// </summary>
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// A row template may hold a LinkButton1 delete link; when present, it gets a confirm
			// prompt before it posts back.
			LinkButton btndel=(LinkButton)e.Item.FindControl("LinkButton1");
			if(btndel!=null)
				btndel.Attributes.Add("onclick","return confirm('确定要删除该学生的记录吗?')");
		}
		#endregion

		override protected void OnInit(EventArgs e)
		{
			// CODEGEN:该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		#region Web Form Designer generated code
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{   
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.SupervisorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpds_SelectedIndexChanged);
			this.SubmittedRadio.CheckedChanged += new System.EventHandler(this.rdotj_CheckedChanged);
			this.NotSubmittedRadio.CheckedChanged += new System.EventHandler(this.rdowtj_CheckedChanged);
			this.rdoshtg.CheckedChanged += new System.EventHandler(this.rdoshtg_CheckedChanged);
			this.rdoclsd.CheckedChanged += new System.EventHandler(this.rdoclsd_CheckedChanged);
			this.IncompleteCheckBox.CheckedChanged += new System.EventHandler(this.drpxxyw_CheckedChanged);
			this.FeeReceivedRadio.CheckedChanged += new System.EventHandler(this.rdobmfsd_CheckedChanged);
			this.AllRadio.CheckedChanged += new System.EventHandler(this.rdoqb_CheckedChanged);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged += new PageChangedEventHandler(this.pager_PageChanged);
			this.ApproveButton.Click += new System.EventHandler(this.btnshtg_Click);
			this.CloseButton.Click += new System.EventHandler(this.btnclsd_Click);
			this.IncompleteButton.Click += new System.EventHandler(this.btnxxyw_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		#region 页导航
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{	
			// Stores the grid's new index in the Session page slot that BindData reads.
			Session["Pagwbsjsh_bs"]=e.NewPageIndex;
			//当页数改变时重新更新DataGrid
			BindData();
		}
		#endregion

		#region 刷新屏幕
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Sends a script that reloads the page by a plain GET, so Page_Load runs its
			// first-load branch again and resets the controls; Session page and sort values stay.
			Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
		}
		#endregion

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			BindData();
			
		}

		/// <summary>
		/// Changing college refreshes majors, then rebinds the grid. Supervisors are not refreshed
		/// here; that happens when the major changes.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindDs();
			BindData();
		}

		/// <summary>
		/// The pager's new page number goes into the same Session slot BindData reads as the
		/// 1-based page.
		/// </summary>
		private void pager_PageChanged(Object src, PageChangedEventArgs e)
		{
			Session["Pagwbsjsh_bs"]=e.NewPageIndex;
			//当页数改变时重新更新DataGrid
			BindData();
		}

		#region 数据排序
		/// <summary>
		/// Toggles the Session sort between "expr" and "expr desc" and puts one arrow image on the
		/// sorted column's header.
		/// </summary>
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Removes any arrow from every header first, so at most one arrow remains after this
			// click.
			for (int i = 0; i < dgData.Columns.Count; i++)
			{
				dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
			}
			// A click on the column already sorted ascending switches it to descending; e.g. "xm"
			// becomes "xm desc". A third click compares "xm desc" with "xm", finds no match, and
			// goes back to ascending.
			if (Tools.IsNull(Session["Sortwbsjsh_bs"],"").ToString()== e.SortExpression)
			{
				Session["Sortwbsjsh_bs"] =Session["Sortwbsjsh_bs"] + " desc";
				for (int i = 0; i < dgData.Columns.Count; i++)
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
				Session["Sortwbsjsh_bs"] = e.SortExpression;
				for (int i = 0; i < dgData.Columns.Count; i++)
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
		#endregion

		#region 获取已选中项
		/// <summary>
		/// Joins the text of cell 1 from every row whose chkSel box is ticked into a
		/// comma-separated list, e.g. "A1,B2". Only rows on the current grid page are seen, and ""
		/// is returned when none are ticked.
		/// </summary>
		private string GetChkID()
		{
			int ij=0;
			string s="";
			for(ij=0;ij<this.dgData.Items.Count;ij++)
			{
				DataGridItem tempItem=this.dgData.Items[ij];
				CheckBox chkSel= (CheckBox)tempItem.FindControl("chkSel");
				if(chkSel.Checked==true)
				{
					s=s+tempItem.Cells[1].Text+",";
				}
			}
			// Drops the trailing comma; the empty check keeps Substring from being called with
			// length -1.
			if(s!="")
				s=s.Substring(0,s.Length-1);
			return s;
		}
		#endregion

		#region 审核
		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sum="";   
			sum=GetChkID();

			string[] result=sum.Split(',');
			if(sum=="")
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			else
			{
				for(int i=0;i<result.Length;i++)
				{
					new Comm().ExecuteSql("UpDate zs_tmsxxb set sqshzt='2' where id='"+SqlStr(result[i].ToString())+"'");
				}
				BindData();	
				PageCtrl.ShowMessage(this,"审核通过!");
			}
		}
		#endregion

		private void Image4_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sum="";   
			sum=GetChkID();

			string[] result=sum.Split(',');
			if(sum=="")
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			else
			{
				for(int i=0;i<result.Length;i++)
				{
					new Comm().ExecuteSql("UpDate zs_tmsxxb set sqshzt='-2' where id='"+SqlStr(result[i].ToString())+"'");
				}
				BindData();	
				PageCtrl.ShowMessage(this,"审核完成!");
			}
		}

		/// <summary>
		/// Handles a drpshzt list inside a grid row by walking up from the sender to its cell and
		/// then its row. That row's drpnmszy is always cleared, and it stays enabled only when
		/// drpshzt is "1".
		/// </summary>
		protected void drpshzt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DropDownList  drpXXSFSY=(DropDownList)sender;
			TableCell cell=(TableCell)drpXXSFSY.Parent;
			DataGridItem item=(DataGridItem)cell.Parent;
			DropDownList  drp_SHZT=(DropDownList)item.FindControl("drpshzt");
			DropDownList  drpnmszy=(DropDownList)item.FindControl("drpnmszy");
			if(drp_SHZT.SelectedValue!="")
				if(drp_SHZT.SelectedValue=="1")
				{
					drpnmszy.SelectedIndex=-1;
					drpnmszy.Enabled=true;
				}
				else
				{
					drpnmszy.SelectedIndex=-1;
					drpnmszy.Enabled=false;
				}
			else
			{
				drpnmszy.SelectedIndex=-1;
				drpnmszy.Enabled=false;
			}


		}

		#region 删除数据
		/// <summary>
		/// Deletes the application whose userid is the text of the row's lblsqbh1 label, then
		/// rebinds. If the label is absent, no delete is run.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label lblsqbh1=(Label)e.Item.FindControl("lblsqbh1");
			if(lblsqbh1!=null)
			new Comm().ExecuteSql("Delete from zs_bswbxxb where userid='"+SqlStr(lblsqbh1.Text)+"'");

			PageCtrl.ShowMessage(this,"删除成功!");
			BindData();
		}
		#endregion
		#region DataGrid类代码

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Puts the clicked row into edit mode; BindData must follow so the grid renders that
			// row with its edit template.
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();
		}
		#endregion

		/// <summary>
		/// Exports the filtered applications as a dBase III file named bswbxx.dbf. Its filters
		/// repeat the grid's college, major, supervisor, exam-type and search filters, and the
		/// status filter comes from drpList.
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
		
			string strFilePath="bswbxx";

			
			BindData();
			string strSql;
			// Null text columns are replaced with a full-width space, csrq with 19000101 and mzm
			// with 1, so every exported field holds a value.
			strSql="select isnull(userid,'　')userid,isnull(pass,'　') pass,isnull(xm,'　') xm,isnull(xmpy,'　') xmpy,isnull(zjlx,'　') zjlx,isnull(zjhm,'　') zjhm,isnull(ksbh,'　') ksbh,";
			strSql+="isnull(convert(varchar(8),csrq,112),'19000101') csrq,isnull(mzm,'1') mzm,isnull(xbm,'　')xbm,isnull(hfm,'　') hfm,isnull(zzmmm,'　')zzmmm,";
			strSql+="isnull(xyjrm,'　') xyjrm,isnull(csdm,'　') csdm,isnull(jgdm,'　')jgdm,isnull(hkszdm,'　') hkszdm,";
			strSql+="isnull(daszdm,'　')daszdm,isnull(daszdw,'　')daszdw,isnull(daszdwdz,'　') daszdwdz,isnull(daszdwyzbm,'　')daszdwyzbm,";
			strSql+="isnull(kslym,'　')kslym,isnull(xxgzdwxz,'　')xxgzdwxz,isnull(xxgzdw,'　')xxgzdw,isnull(xxgzjl,'　') xxgzjl,isnull(jlcf,'　') jlcf,";
			strSql+="isnull(jtcy,'　') jtcy,isnull(fblwzz,'　') fblwzz,isnull(xsxwdwm,'　') xsxwdwm,isnull(xsxwdw,'　') xsxwdw,isnull(xsxwzydm,'　') xsxwzydm,";
			strSql+="isnull(xsxwzymc,'　') xsxwzymc,isnull(xsxwny,'　') xsxwny,isnull(xsxwzsbh,'　') xsxwzsbh,isnull(bkbydwm,'　') bkbydwm,";
			strSql+="isnull(bkbydwmc,'　') bkbydwmc,isnull(bkbyzydm,'　') bkbyzydm,isnull(bkbyzymc,'　') bkbyzymc,isnull(bkbyny,'　') bkbyny,";
			strSql+="isnull(bkbyzsbh,'　') bkbyzsbh,isnull(bkxxxs,'　') bkxxxs,isnull(ssxwdwm,'　') ssxwdwm,isnull(ssxwdw,'　') ssxwdw,";
			strSql+="isnull(ssxwzydm,'　') ssxwzydm,isnull(ssxwzymc,'　') ssxwzymc,isnull(ssxwny,'　') ssxwny,isnull(ssxwzsbh,'　') ssxwzsbh,";
			strSql+="isnull(ssxwfs,'　') ssxwfs,isnull(ssbydwm,'　') ssbydwm,isnull(ssbydw,'　') ssbydw,isnull(ssbyzydm,'　') ssbyzydm,";
			strSql+="isnull(ssbyzymc,'　') ssbyzymc,isnull(ssbyny,'　') ssbyny,isnull(ssbyzsbh,'　') ssbyzsbh,isnull(xwm,'　') xwm,";
			strSql+="isnull(xlm,'　') xlm,isnull(zcxh,'　') zcxh,isnull(dwdm,'　') dwdm,isnull(dwmc,'　') dwmc,isnull(bkyxsm,'　') bkyxsm,";
			strSql+="isnull(bkyxsmc,'　') bkyxsmc,isnull(bkzydm,'　') bkzydm,isnull(bkzymc,'　') bkzymc,isnull(bkyjfxm,'　') bkyjfxm,";
			strSql+="isnull(bkyjfxmc,'　') bkyjfxmc,isnull(bkbdxm,'　') bkbdxm,isnull(bkbdbh,'　') bkbdbh,isnull(bkbdsx,'　') bkbdsx,";
			strSql+="isnull(ksfsm,'　') ksfsm,isnull(bklbm,'　') bklbm,isnull(zxjh,'　') zxjh,isnull(dxwpdwszdm,'　') dxwpdwszdm,";
			strSql+="isnull(dxwpdw,'　') dxwpdw,isnull(wgym,'　') wgym,isnull(wgymc,'　') wgymc,isnull(ywk1m,'　') ywk1m,isnull(ywk1mc,'　') ywk1mc,";
			strSql+="isnull(ywk2m,'　') ywk2m,isnull(ywk2mc,'　') ywk2mc,isnull(txdz,'　') txdz,isnull(yzbm,'　') yzbm,isnull(lxdh,'　') lxdh,";
			strSql+="isnull(yddh,'　') yddh,isnull(dzxx,'　') dzxx,isnull(byxx,'　') byxx,isnull(byxx1,'　') byxx1,isnull(byxx2,'　') byxx2,";
			// The sqshzt codes 0 to 4 become text labels in the export. A null code counts as 0,
			// and any other code gives null.
			strSql+="isnull(byxx3,'　') byxx3,isnull(xxywps,'　') xxywps,case when isnull(sqshzt,'0')='0' then '未提交' when isnull(sqshzt,'0')='1' then '己提交'";
			strSql+=" when isnull(sqshzt,'0')='2' then '己审核' when isnull(sqshzt,'0')='3' then '信息有误' when isnull(sqshzt,'0')='4' then '材料收到' end shzt,bmfbj,rxjj,convert(varchar(10),sqrq,120) sqrq ";
			strSql+=" from zs_bswbxxb where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1' ) and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
			// This query applies the session college with LIKE as well as the college dropdown.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
				strSql+=" and bkyxsm like '"+SqlStr(Session["Zsgl_LoginUserYx"].ToString())+"'";
			if(CollegeDropDown.SelectedValue!="")
				strSql+=" and bkyxsm='"+SqlStr(CollegeDropDown.SelectedValue)+"'";
			if(MajorDropDown.SelectedValue!="")
				strSql+=" and bkzydm='"+SqlStr(MajorDropDown.SelectedValue)+"'";
			if(SupervisorDropDown.SelectedValue!="")
				strSql+=" and bkbdbh='"+SqlStr(SupervisorDropDown.SelectedValue)+"'";
			if(ExamTypeDropDown.SelectedValue!="")
				strSql+=" and ksfsm='"+SqlStr(ExamTypeDropDown.SelectedValue)+"'";
			if(SearchTextBox.Text.Trim()!="")
				strSql+=" and (userid like '%"+SqlStr(SearchTextBox.Text)+"%' or xm like '%"+SqlStr(SearchTextBox.Text)+"%')";
			if(drpList.SelectedValue=="1")
				strSql+=" and isnull(sqshzt,'')='0'";
			if(drpList.SelectedValue=="2")
				strSql+=" and isnull(sqshzt,'')='1'";
			if(drpList.SelectedValue=="3")
				strSql+=" and isnull(sqshzt,'') in('2','4')  " ;
			if(drpList.SelectedValue=="4")
				strSql+=" and isnull(sqshzt,'')='4'";
			if(drpList.SelectedValue=="5")
				strSql+=" and isnull(sqshzt,'')='3'";
			if(drpList.SelectedValue=="6")
				strSql+=" and isnull(bmfbj,'')='1' and sqshzt!='4'";
			if(drpList.SelectedValue=="7")
				strSql+="  and sqshzt='4' and  bmfbj='1' ";
				

			// A new GUID-named folder under the temp path means concurrent exports never share the
			// same bswbxx.dbf file.
			string strDir=Path.Combine(Path.GetTempPath(),Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(strDir);
			// The folder path is passed with a trailing separator, and the .dbf is read back from
			// that folder after Convert.
			DbFileMapDataSet dbFiles=new DbFileMapDataSet(strDir+Path.DirectorySeparatorChar,strFilePath,DbFileMapDataSet.TableType.dBaseIII);
			DataSet ds=new Comm().GetList(strSql);
			byte[] fileData=null;
			try
			{
				if(dbFiles.Convert(ds))
					fileData=File.ReadAllBytes(Path.Combine(strDir,strFilePath+".dbf"));
			}
			finally
			{
				// The temp folder is removed in finally, so it is deleted even if Convert or the
				// file read throws; the bytes are already in memory.
				Directory.Delete(strDir,true);
			}
			// fileData stays null only when Convert returned false, which shows the failure
			// message instead of sending a download.
			if(fileData!=null)
			{
				Response.Clear();
				Response.ContentType="application/octet-stream";
				Response.AddHeader("Content-Disposition","attachment; filename="+strFilePath+".dbf");
				Response.BinaryWrite(fileData);
				// Response.End stops the page here, so the download is the whole response and no
				// page markup follows it.
				Response.End();
			}
			else
			{
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}

		}
		/// <summary>
		/// Writes a DataTable to the response as an HTML table with an Excel content type, then
		/// ends the response. Nothing happens when the table is null.
		/// </summary>
		public void DataTable2Excel(DataTable dtData)
		{
			DataGrid dgExport = null;
			// 当前对话

			System.Web.HttpContext curContext = System.Web.HttpContext.Current;
			// IO用于导出并返回excel文件
			System.IO.StringWriter strWriter = null;

			System.Web.UI.HtmlTextWriter htmlWriter = null;

			if(dtData != null)
			{
				// 设置编码和附件格式

				curContext.Response.ContentType = "application/vnd.ms-excel";

				curContext.Response.ContentEncoding = System.Text.Encoding.UTF8;

				curContext.Response.Charset = "";

				// 导出excel文件

				strWriter = new System.IO.StringWriter();

				htmlWriter = new System.Web.UI.HtmlTextWriter(strWriter);

				// 为了解决dgData中Enable 属性设置的问题，我们新建一个DataGid用于导出

				dgExport = new DataGrid();

				dgExport.DataSource = dtData.DefaultView;

				// Paging is turned off so every row of the table is rendered, not just the first
				// page.
				dgExport.AllowPaging = false;

				dgExport.DataBind(); 

				// 返回客户端

				dgExport.RenderControl(htmlWriter);

				curContext.Response.Write(strWriter.ToString());

				curContext.Response.End();
			}

		}

		private void rdotj_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdowtj_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdoshtg_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdoclsd_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdobmfsd_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void drpds_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Sets sqshzt to '2' for each ticked userid and clears its xxywps text, one UPDATE per id,
		/// then rebinds. An empty selection only shows an alert.
		/// </summary>
		private void btnshtg_Click(object sender, System.EventArgs e)
		{
			string sum="";   
			sum=GetChkID();

			string[] result=sum.Split(',');
			if(sum=="")
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			else
			{
				for(int i=0;i<result.Length;i++)
				{
					new Comm().ExecuteSql("Update zs_bswbxxb set sqshzt='2',xxywps='' where userid='"+SqlStr(result[i].ToString())+"'");
				}
				BindData();	
				PageCtrl.ShowMessage(this,"审核成功!");
			}
		}

		/// <summary>
		/// Sets sqshzt to '4' for each ticked userid, then rebinds; this button is enabled only
		/// under the rdoshtg or rdoclsd filter.
		/// </summary>
		private void btnclsd_Click(object sender, System.EventArgs e)
		{
			string sum="";   
			sum=GetChkID();

			string[] result=sum.Split(',');
			if(sum=="")
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			else
			{
				for(int i=0;i<result.Length;i++)
				{
					new Comm().ExecuteSql("Update zs_bswbxxb set sqshzt='4' where userid='"+SqlStr(result[i].ToString())+"'");
				}
				BindData();	
				PageCtrl.ShowMessage(this,"保存成功!");
			}
		}

		/// <summary>
		/// Saves the ticked ids as a string array in Session["xxywid"] and writes a script that
		/// opens xxywDialog.aspx as a modal dialog; no database change is made here.
		/// </summary>
		private void btnxxyw_Click(object sender, System.EventArgs e)
		{
			string sum="";   
			sum=GetChkID();

			string[] result=sum.Split(',');
			if(sum=="")
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			else
			{
				Session["xxywid"]=result;
				
				string url = "xxywDialog.aspx" ;

				Response.Write("<script language=javascript>window.showModalDialog('"+url+"','window','dialogWidth:520px;dialogHeight:200px;help:no;status:no;top:50;left:50')</script>");
			}
		}

		private void drpxxyw_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			string strFilePath="info";
			
			string strSql;
			strSql="select userid,xm,bkyxsmc,sqshzt,bmfbj,lxdh,yddh,";
			strSql+="case when sqshzt='4' and bmfbj<>'1' then '报名费未收到' when sqshzt<>'4' and bmfbj='1' then '材料未收到' end status";
			strSql+=" from zs_bswbxxb where (sqshzt='4' and bmfbj<>'1') or (sqshzt<>'4' and bmfbj='1') order by status,userid";

			DbFileMapDataSet dbFiles=new DbFileMapDataSet(Server.MapPath(@"../dbf/"),strFilePath,DbFileMapDataSet.TableType.dBaseIII);
			DataSet ds=new Comm().GetList(strSql);
			string strFileName="";
			if(dbFiles.Convert(ds))
			{
				strFileName="../dbf/" + strFilePath + ".dbf";
				Response.Write("<script language=javascript>window.open('"+strFileName+"')</script>");
			}
			else
			{
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			}
		}

		/// <summary>
		/// Sets bmfbj to '1' for each ticked userid, then rebinds.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			string sum="";   
			sum=GetChkID();

			string[] result=sum.Split(',');
			if(sum=="")
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			else
			{
				for(int i=0;i<result.Length;i++)
				{
					new Comm().ExecuteSql("Update zs_bswbxxb set bmfbj='1'  where userid='"+SqlStr(result[i].ToString())+"'");
				}
				BindData();	
				PageCtrl.ShowMessage(this,"保存成功!");
			}
		}

		private void rdoqb_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
		/// <summary>
		/// Returns a query for the userids that match the grid's current filters, with the same
		/// conditions as BindData, for use as a subquery.
		/// </summary>
		private string BindSql()
		{   string strSql;
			strSql=" select userid  from zs_bswbxxb where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1' ) and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";

			if(CollegeDropDown.SelectedValue!="")
				strSql+=" and bkyxsm='"+SqlStr(CollegeDropDown.SelectedValue)+"'";

			if(MajorDropDown.SelectedValue!="")
				strSql+=" and bkzydm='"+SqlStr(MajorDropDown.SelectedValue)+"'";

			if(SupervisorDropDown.SelectedValue!="")
				strSql+=" and bkbdbh='"+SqlStr(SupervisorDropDown.SelectedValue)+"'";
			if(ExamTypeDropDown.SelectedValue!="")
				strSql+=" and ksfsm='"+SqlStr(ExamTypeDropDown.SelectedValue)+"'";
	
	
			if(SearchTextBox.Text.Trim()!="")
				strSql+=" and (userid like '%"+SqlStr(SearchTextBox.Text)+"%' or xm like '%"+SqlStr(SearchTextBox.Text)+"%')";
			if(SubmittedRadio.Checked)
				strSql+=" and isnull(sqshzt,'')='1'";
			if(NotSubmittedRadio.Checked)
				strSql+=" and isnull(sqshzt,'')='0'";
			if(rdoshtg.Checked)
				strSql+="  and isnull(sqshzt,'') in('2','4')  " ;
			if(IncompleteCheckBox.Checked)
				strSql+=" and isnull(sqshzt,'')='3'";
			if(rdoclsd.Checked)
				strSql+="  and isnull(sqshzt,'')='4' and  bmfbj!='1'  ";
			if(FeeReceivedRadio.Checked)
				strSql+=" and bmfbj='1' and isnull(sqshzt,'')!='4' ";
			if(AllRadio.Checked)
				strSql+="  and isnull(sqshzt,'')='4' and  bmfbj='1' ";
			return strSql;
		}
		/// <summary>
		/// Sends one batch that first deletes every matching userid from zs_bbk and then copies the
		/// same rows from zs_bswbxxb, with jlcs set to '1'. Deleting first means running it again
		/// replaces the earlier copies instead of adding duplicates.
		/// </summary>
		private void Button2_Click(object sender, System.EventArgs e)
		{
			string strSql=" delete from zs_bbk where userid in ( ";
			strSql+=BindSql();
			strSql+=" ) ";
			// The insert column list and the select list must keep the same order and count; the
			// literal '1' lines up with jlcs.
			strSql+=" insert into zs_bbk(userid,xm,xmpy,zjlx,zjhm,ksbh,csrq,mzm,xbm,hfm,zzmmm,xyjrm,csdm,jgdm,hkszdm,daszdm,daszdw,daszdwdz,daszdwyzbm,";
			strSql+=" kslym,xxgzdwxz,xxgzdw,xxgzjl,jlcf,jtcy,fblwzz,xsxwdwm,xsxwdw,xsxwzydm,xsxwzymc,xsxwny,xsxwzsbh,bkbydwm,bkbydwmc,bkbyzydm,";
			strSql+=" bkbyzymc,bkbyny,bkbyzsbh,bkxxxs,ssxwdwm,ssxwdw,ssxwzydm,ssxwzymc,ssxwny,ssxwzsbh,ssxwfs,ssbydwm,ssbydw,ssbyzydm,ssbyzymc,";
			strSql+=" ssbyny,ssbyzsbh,xwm,xlm,zcxh,dwdm,dwmc,bkyxsm,bkyxsmc,bkzydm,bkzymc,bkyjfxm,bkyjfxmc,bkbdxm,bkbdbh,bkbdsx,ksfsm,bklbm,zxjh,";
			strSql+=" dxwpdwszdm,dxwpdw,wgym,wgymc,ywk1m,ywk1mc,ywk2m,ywk2mc,txdz,yzbm,lxdh,yddh,dzxx,byxx,byxx1,byxx2,byxx3,jlcs,rxjj,sqrq)";
			strSql+=" select userid,xm,xmpy,zjlx,zjhm,ksbh,csrq,mzm,xbm,hfm,zzmmm,xyjrm,csdm,jgdm,hkszdm,daszdm,daszdw,daszdwdz,daszdwyzbm,";
			strSql+=" kslym,xxgzdwxz,xxgzdw,xxgzjl,jlcf,jtcy,fblwzz,xsxwdwm,xsxwdw,xsxwzydm,xsxwzymc,xsxwny,xsxwzsbh,bkbydwm,bkbydwmc,bkbyzydm,";
			strSql+=" bkbyzymc,bkbyny,bkbyzsbh,bkxxxs,ssxwdwm,ssxwdw,ssxwzydm,ssxwzymc,ssxwny,ssxwzsbh,ssxwfs,ssbydwm,ssbydw,ssbyzydm,ssbyzymc,";
			strSql+=" ssbyny,ssbyzsbh,xwm,xlm,zcxh,dwdm,dwmc,bkyxsm,bkyxsmc,bkzydm,bkzymc,bkyjfxm,bkyjfxmc,bkbdxm,bkbdbh,bkbdsx,ksfsm,bklbm,zxjh,";
			strSql+=" dxwpdwszdm,dxwpdw,wgym,wgymc,ywk1m,ywk1mc,ywk2m,ywk2mc,txdz,yzbm,lxdh,yddh,dzxx,byxx,byxx1,byxx2,byxx3,'1',rxjj,sqrq ";
			strSql+=" from zs_bswbxxb  where userid in ( ";
			strSql+=BindSql();
			strSql+=" )";
			// The statements run through a single ExecuteSql call, and the grid is not rebound
			// afterwards.
			new Comm().ExecuteSql(strSql);
			PageCtrl.ShowMessage(this,"转入成功!");

		}

	
	}
}
