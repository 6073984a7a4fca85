/*
 * Lists transferred-in examinees from zs_ss_tjxxb for graduate-school review and lets staff
 * confirm or cancel them for the retest. The year, college and major lists cascade, and each
 * rebind runs BuildSql, which reads those lists, the search box and the two radio buttons.
 * Confirming copies the selected examinees into zs_sbm with fixed flags and sets shbj to '2';
 * cancelling deletes those zs_sbm rows and sets shbj back to '1'. Grid page, sort expression,
 * generated SQL and the ids and titles for the print pages are passed between postbacks and pages
 * through Session.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using System.Data.SqlClient;
using Wuqi.Webdiyer;
/*------------------------                                        
 功能：考生信息管理－调入考生审核（研究生院）
 --------------------------*/
namespace Web.Retest
{
	public class RetestAdmissionPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.TextBox BachelorTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox BachelorSubjectCountBox;
		protected System.Web.UI.WebControls.TextBox MasterTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox MasterSubjectCountBox;
		protected System.Web.UI.WebControls.TextBox ExamTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchSubjectCountBox;
		protected System.Web.UI.WebControls.TextBox ResearchScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchSubjectBox;
		protected System.Web.UI.WebControls.TextBox ListeningSubjectCountBox;
		protected System.Web.UI.WebControls.TextBox StandardTotalBox;
		protected System.Web.UI.WebControls.TextBox ListeningSubjectBox;
		protected System.Web.UI.WebControls.TextBox RemarkBox;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox ListeningTotalScoreBox;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox ExamineeSearchBox;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.HyperLink cmdExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected System.Web.UI.WebControls.RadioButton YesRadio;
		protected System.Web.UI.WebControls.RadioButton NoRadio;
		protected System.Web.UI.WebControls.ImageButton ConfirmRetestButton;
		protected System.Web.UI.WebControls.ImageButton CancelRetestButton;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox ReviewOpinionBox;
		protected System.Web.UI.WebControls.LinkButton cmdPint;
		protected System.Web.UI.WebControls.CheckBox chksel;	
		protected System.Web.UI.WebControls.LinkButton RetestListButton;	
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected HtmlInputCheckBox SelAll;
		#region Web 体系窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches every handler before base.OnInit raises Init, so Page_Load
		/// is already hooked to Load; dgData_ItemCreated is attached to both ItemCreated and
		/// ItemDataBound and so runs twice for each bound row.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 体系窗体设计器所必需的。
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
			this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.NoRadio.CheckedChanged += new System.EventHandler(this.rdoN_CheckedChanged);
			this.YesRadio.CheckedChanged += new System.EventHandler(this.rdoY_CheckedChanged);
			this.RetestListButton.Click += new System.EventHandler(this.btnFsqd_Click);
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.ConfirmRetestButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnqdfs_Click);
			this.CancelRetestButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnqxfs_Click);
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first GET fills the lists and grid; on postbacks the lists keep their
			// view-state values and each event handler rebinds what it needs.
			if(Page.IsPostBack == false)
			{
				//程序加载时检查研究生库中是否存在考生双报的情况
				DataTable dt=new Admissions5.Component.Comm().GetList(" select * from zs_ss_tjxxb where ksbh in (select ksbh from zs_ss_tjxxb group by ksbh having count(*)>1) ").Tables[0];
				// The query returns every row whose ksbh occurs more than once in zs_ss_tjxxb; the
				// scripts below are only written into the response, and the server still goes on
				// to bind the lists and grid.
				if(dt.Rows.Count>0)
				{
					Response.Write("<script>alert('请先处理申请多个专业的考生！')</script>");
					Response.Write("<script language=javascript>history.back();</script>");
				}
				// BindDrop must run before BindData, because BuildSql reads the values selected in
				// the three lists.
				BindDrop();
				BindData();
			}
		}

		#region 绑定项目
		/// <summary>
		/// 绑定下拉列表菜单
		/// </summary>
		private void BindDrop()
		{
			// The order matters: the college list filters on the selected year, and the major list
			// filters on both the selected year and the selected college.
			BindNd();	//绑定年度菜单
			BindYx();	//绑定院系菜单
			BindZy();	//绑定专业菜单
		}

		/// <summary>
		/// 绑定年度菜单
		/// </summary>
		private void BindNd()
		{
			// UNION removes duplicate years from the two tables and takes the column name nd from
			// the first select; with descending order the newest year comes first and is selected
			// after binding.
			YearDropDown.DataSource=new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";
			YearDropDown.DataBind();
		}

		/// <summary>
		/// 绑定院系菜单
		/// </summary>
		private void BindYx()
		{
			// A user with a college in session sees only matching colleges; the value is compared
			// with LIKE, so it can act as a pattern and match several codes.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				CollegeDropDown.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+EscapeQuote(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+EscapeQuote(YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			else
			{
				CollegeDropDown.DataSource=new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='"+EscapeQuote(YearDropDown.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			// Only unrestricted users get the blank entry, which BuildSql treats as "no college
			// filter"; a restricted user always has a college selected when any row matched.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		/// <summary>
		/// 绑定专业菜单
		/// </summary>
		private void BindZy()
		{
			// Rebuilding this list drops the earlier major choice; the blank entry inserted below
			// selects no major filter.
			MajorDropDown.DataSource=new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+EscapeQuote(YearDropDown.SelectedValue)+"' and yxsh='"+EscapeQuote(CollegeDropDown.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion

		#region 绑定数据网格DataGrid
		private void BindData()
		{
			//初始化pager
			DataSet ds=new Admissions5.Component.Comm().GetList(BuildSql());
			// The total counts every row the query returns, not just the rows on the current page.
			lblNum.Text="共:"+ds.Tables[0].Rows.Count+"人";
			// The grid and the external pager must use the same page size so that pager page N
			// shows the same rows as grid page N-1.
			dgData.PageSize=20;
			pager.PageSize=20;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The pager is 1-based and defaults to page 1 when no page has been stored in session.
			pager.CurrentPageIndex=int.Parse(Session["PageTjksfssh_ss"] == null ?"1":Session["PageTjksfssh_ss"].ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>"
				+ " 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>"
				+ " 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>"
				+ " 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			// BuildSql is run again here so the exact query that was shown is kept in session
			// under Tjksfssh_sql.
			Session["Tjksfssh_sql"]=BuildSql();
			// The sort string comes from dgData_SortCommand, for example "xm" or "xm desc"; an
			// empty string leaves the SQL order by tjyxsm, tjzydm, ksbh.
			ds.Tables[0].DefaultView.Sort=Session["SortTjksfssh_ss"] == null ? "":Session["SortTjksfssh_ss"].ToString();
			// The stored page is 1-based and the DataGrid is 0-based, so a stored 3 becomes grid
			// index 2, the third page.
			dgData.CurrentPageIndex=int.Parse(Session["PageTjksfssh_ss"] == null ?"1":Session["PageTjksfssh_ss"].ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{dgData.DataBind();}
			catch
			{
				// If the stored page lies beyond the new result, for example page 3 after a filter
				// leaves 15 rows (one page of 20), binding throws and the grid falls back to its
				// last page.
				dgData.CurrentPageIndex=dgData.PageCount-1; //数据绑定出错时显示最后一页
				dgData.DataBind();
			}
		}
		#endregion

		#region 生成SQL语句
		/// <summary>
		/// Both branches return the same columns and filters; they differ in the detail page the
		/// name links to, whether ksbh must be absent from or present in zs_sbm, and the shbj value
		/// required.
		/// </summary>
		private string BuildSql()
		{
			string sql="";
			// The search text has its quotes doubled once here and is inserted both as an exact
			// ksbh and inside a LIKE pattern.
			string search=ExamineeSearchBox.Text.Replace("'","''");
			if(NoRadio.Checked)  // NoRadio代表"未确定" 来自研究生    筛查名单一
			{
				// The xm column is built as an HTML link in SQL; each doubled quote inside the
				// literal becomes a single quote in the output, giving
				// window.open('../fsgl/kstjxx_ss.aspx?ksbh=...','','').
				sql+="select nd,ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/kstjxx_ss.aspx?ksbh='+a.ksbh+'&Action=view'','''','''') >'";
				// & is replaced first so the later &lt; and &gt; are not escaped twice; xm1 keeps
				// the raw name.
				sql+="+replace(replace(replace(a.xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,xm as xm1,";
				sql+="ybkdw=(select top 1 dwmc from zs_yzdw where dwdm=a.bkdwdm),";
				sql+="ybkzy=(select zymc from zs_zyk where zydm=a.bkzydm),";
				sql+="tjyx=(select xsmc from py_xs where xsbh=a.tjyxsm),";
				sql+="tjzy=(select mc from py_zy where zydm=a.tjzydm),";
				// The status is red "confirmed" only when exactly one zs_sbm row for this examinee
				// and year has fsbj '1'.
				sql+="case when (select count(ksbh) from zs_sbm where ksbh=a.ksbh and nd=a.nd and isnull(fsbj,'0')='1')=1 then '<font color=red>复试己确定</font>' else '复试未确定' end status,";
				// Only rows with drbj '1' and with zfbz null or '0' are listed, in both modes.
				sql+="a.shyj from zs_ss_tjxxb a where drbj='1' and isnull(zfbz,'0')='0'";
				if(YearDropDown.SelectedValue!="")
					sql+=" and a.nd='"+EscapeQuote(YearDropDown.SelectedValue)+"'";
				if(CollegeDropDown.SelectedValue!="")
					sql+=" and a.tjyxsm='"+EscapeQuote(CollegeDropDown.SelectedValue)+"'";
				if(MajorDropDown.SelectedValue!="")
					sql+=" and a.tjzydm='"+EscapeQuote(MajorDropDown.SelectedValue)+"'";
				if(ExamineeSearchBox.Text.Trim()!="")
					sql+=" and (a.ksbh='"+search+"' or a.xm like '%"+search+"%')";
				// Examinees with an unconfirmed zs_sbm row (fsbj null or '0') for the year are
				// excluded, and only shbj '1' rows, the state btnqxfs_Click sets, are kept.
				sql+=" and a.ksbh not in(select ksbh from zs_sbm where nd='"+EscapeQuote(YearDropDown.SelectedValue)+"' and isnull(fsbj,'0')='0')";
				sql+=" and a.shbj='1'";
				sql+=" order by a.tjyxsm,a.tjzydm,a.ksbh";
				
			}
			else   //  YesRadio代表"确定"  来自考生   筛查名单二
			{
				sql+="select nd,ksbh,'<a href=# onclick=javascript:window.open(''../fsgl/ksbmxx_ss.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
				sql+="+replace(replace(replace(a.xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,xm as xm1,";
				sql+="ybkdw=(select top 1 dwmc from zs_yzdw where dwdm=a.bkdwdm),";
				sql+="ybkzy=(select zymc from zs_zyk where zydm=a.bkzydm),";
				sql+="tjyx=(select xsmc from py_xs where xsbh=a.tjyxsm),";
				sql+="tjzy=(select mc from py_zy where zydm=a.tjzydm),";
				sql+="case when (select count(ksbh) from zs_sbm where ksbh=a.ksbh and nd=a.nd and isnull(fsbj,'0')='1')=1 then '<font color=red>复试己确定</font>' else '复试未确定' end status,";
				sql+="a.shyj from zs_ss_tjxxb a where drbj='1' and isnull(zfbz,'0')='0'";
				if(YearDropDown.SelectedValue!="")
					sql+=" and a.nd='"+EscapeQuote(YearDropDown.SelectedValue)+"'";
				if(CollegeDropDown.SelectedValue!="")
					sql+=" and a.tjyxsm='"+EscapeQuote(CollegeDropDown.SelectedValue)+"'";
				if(MajorDropDown.SelectedValue!="")
					sql+=" and a.tjzydm='"+EscapeQuote(MajorDropDown.SelectedValue)+"'";
				if(ExamineeSearchBox.Text.Trim()!="")
					sql+=" and (a.ksbh='"+search+"' or a.xm like '%"+search+"%')";
				// Only examinees with a confirmed zs_sbm row for the year and shbj '2', the state
				// btnqdfs_Click writes, appear in this list.
				sql+=" and a.ksbh in(select ksbh from zs_sbm where nd='"+EscapeQuote(YearDropDown.SelectedValue)+"' and isnull(fsbj,'0')='1')";
				sql+=" and a.shbj='2'";
				sql+=" order by a.tjyxsm,a.tjzydm,a.ksbh";
			}
			return sql;
		}

		private static string EscapeQuote(string value)
		{
			// Doubles single quotes so the value fits inside a SQL string literal, for example a'b
			// becomes a''b; null becomes an empty string.
			return value == null ? "" : value.Replace("'","''");
		}
		#endregion	
			
		#region 绑定datagrid:dgData
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
			// colour.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			
		}

		
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The grid reports a 0-based index, so 1 is added to store it in the pager's 1-based
			// form.
			Session["PageTjksfssh_ss"]=e.NewPageIndex+1;
			BindData();
		}

		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// The script reloads the page with a plain GET, so IsPostBack is false and the lists
			// are rebuilt from defaults; the stored page and sort stay in session.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The major list is rebuilt before the grid so the grid is not filtered by a major
			// from the previous college.
			BindZy();
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Cells 0 and 6 of the clicked row are passed as ksbh and nd to the edit page.
			Response.Redirect("Lrtjks_Edit.aspx?ksbh="+e.Item.Cells[0].Text+"&nd="+e.Item.Cells[6].Text);
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// BindZy runs after BindYx because it reads the college that the rebuilt college list
			// now selects.
			BindYx();
			BindZy();
		}

		private void pager_PageChanged(object src,Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The external pager already reports 1-based pages, so its index is stored unchanged.
			Session["PageTjksfssh_ss"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Arrow images are stripped from every header first, so at most one column shows an
			// arrow afterwards.
			for(int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			//双击时执行“DESC”语句
			if((Session["SortTjksfssh_ss"] == null ?"":Session["SortTjksfssh_ss"].ToString()) ==e.SortExpression)
			{
				// Clicking "xm" stores "xm"; clicking it again stores "xm desc"; a third click
				// finds "xm desc" different from "xm" and stores "xm" again.
				Session["SortTjksfssh_ss"]=Session["SortTjksfssh_ss"]+" desc";
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			}
			else
			{
				Session["SortTjksfssh_ss"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}
			BindData();
		}

		#region 获得调入考生的ID号
		/// <summary>
		/// Returns the Cells[1] text of every checked row on the current grid page joined by
		/// commas, for example "A,B", or an empty string when nothing is checked.
		/// </summary>
		private string  GetChkID()
		{
			int i=0;
			string uid="";
			for(i=0;i<dgData.Items.Count;i++)
			{
				DataGridItem Item=dgData.Items[i];
				CheckBox chk=((CheckBox)Item.FindControl("chkSel"));	//实例化“选择”
				if(chk.Checked)
					uid+=Item.Cells[1].Text+",";
			}
			// Removes the trailing comma added after the last id.
			if(uid!="")
				uid=uid.Substring(0,uid.Length-1);
			return uid;
		}
		#endregion

		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			// Printing is allowed only while the confirmed list (YesRadio) is shown.
			if(YesRadio.Checked==true)
			{
				string arr="";
				arr=GetChkID();
				//字符转换为数组
				string[] a;
				char[] spstr = {','};
				a = arr.Split(spstr);
				// Splitting an empty string still gives one empty element, so the joined string is
				// tested instead of the array.
				if(arr=="")
					Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
				else
				{
					//赋给要打印的id值
					Session["Tjksfssh_ss"]=a;
					// The print page opened here reads the id array stored in
					// Session["Tjksfssh_ss"] just above.
					Page.RegisterStartupScript("1","<script language=javascript>window.open('Tjksfssh_print_ss.aspx')</script>");
				}
			}
			else
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请确定复试名单！");
		}

		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void rdoN_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdoY_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			// Same steps as cmdPint_Click: checked ids go into Session["Tjksfssh_ss"] and the
			// print page is opened.
			if(YesRadio.Checked==true)
			{
				string arr="";
				arr=GetChkID();
				//字符转换为数组
				string[] a;
				char[] spstr = {','};
				a = arr.Split(spstr);
				if(arr=="")
					Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
				else
				{
					//赋给要打印的id值
					Session["Tjksfssh_ss"]=a;
					Page.RegisterStartupScript("1","<script language=javascript>window.open('Tjksfssh_print_ss.aspx')</script>");
				}
			}
			else
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"请确定复试名单！");
		}

		private void btnqdfs_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{   //sql为确认复试人员信息
			string sql="";
			string arr="";
			arr=GetChkID();
			//字符转换为数组
			string[] a;
			char[] spstr = {','};
			a = arr.Split(spstr);
			if(arr=="")
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			else
			{
				// For each selected examinee the order matters: the old zs_sbm row is deleted
				// first so the insert leaves one row per examinee and year, and the final update
				// needs the inserted row.
				for(int i=0;i<a.Length;i++)
				{
					//***************删除原考生报名表中同名的属于复试人员名单上的人员信息******************// 
					new Admissions5.Component.Comm().ExecuteSql("delete from zs_sbm where nd='"+EscapeQuote(YearDropDown.SelectedValue)+"' and ksbh='"+EscapeQuote(a[i])+"'");
					//*********将验证后的信息插入考生报名表*****************//
					sql="insert into zs_sbm(nd,bmh,bmddm,ksbh,xm,xmpy,zjlx,zjhm,csrq,mzm,jgszdm,xbm,hfm,zzmmm,hkszdm,hkszdxxdz,csdm,csdxxdz,xxgzdw,txdz,yzbm,lxdh,dzxx,byny,xlm,xlzsbh,xwm,xwzsbh,bydwm,bydwmc,byzydm,byzymc,kslym,bklbm,daszdwssm,daszdw,daszdwdz,daszdwyzbm,jlcf,byxx,byxx1,byxx2,byxx3,byxx4,jtcy,xxgzjl,bkdwdm,bkzydm,ksfsm,yxsm,yjfxm,zzllm,zzllmc,wgym,wgymc,ywk1m,ywk1mc,ywk2m,ywk2mc,xyjrm,zxjh,kzyxx,jfbz,zxbz,bmsj,xgsj,qrsj,sxbj,sgjxbj,syxxbj,fsbj,lqbj,pgbj,tjbj,dcbj,sjfxbj,stzx1bj,stzx2bj,stzx3bj,stzx1jxbj,stzx2jxbj,stzx3jxbj,passwd)";
					sql+=" select nd,bmh,bmddm,ksbh,xm,xmpy,zjlx,zjhm,csrq,mzm,jgszdm,";
					sql+="xbm,hfm,zzmmm,hkszdm,hkszdxxdz,csdm,csdxxdz,xxgzdw,txdz,yzbm,";
					sql+="lxdh,dzxx,byny,xlm,xlzsbh,xwm,xwzsbh,bydwm,bydwmc,byzydm,byzymc,";
					sql+="kslym,bklbm,daszdwssm,daszdw,daszdwdz,daszdwyzbm,jlcf,byxx,byxx1,";
					// The transfer major and college (tjzydm, tjyxsm) fill the applied major and
					// college columns bkzydm and yxsm of zs_sbm.
					sql+="byxx2,byxx3,byxx4,jtcy,xxgzjl,bkdwdm,tjzydm,ksfsm,tjyxsm,yjfxm,";
					sql+="zzllm,zzllmc,wgym,wgymc,ywk1m,ywk1mc,ywk2m,ywk2mc,xyjrm,zxjh,";
					sql+="kzyxx,jfbz,zxbz,bmsj,xgsj,qrsj,";
					// By position these set sxbj, sgjxbj, syxxbj, fsbj and tjbj to '1' and lqbj,
					// pgbj, dcbj, sjfxbj and the three stzx bj columns to '0'; the three stzx jxbj
					// columns get null and passwd gets csrq.
					sql+="'1','1','1','1','0','0','1','0',";
					sql+="'0','0','0','0',null,null,null,csrq ";
					sql+=" from zs_ss_tjxxb where nd='"+EscapeQuote(YearDropDown.SelectedValue)+"'";
					sql+=" and ksbh='"+EscapeQuote(a[i])+"' ";
					new Admissions5.Component.Comm().ExecuteSql(sql);

					// Setting shbj to '2' together with the fsbj '1' inserted above moves the
					// examinee from the NoRadio list to the YesRadio list.
					new Admissions5.Component.Comm().ExecuteSql("update zs_ss_tjxxb set shbj='2',shyj='"+ReviewOpinionBox.Text.Replace("'","''")+"' where nd='"+EscapeQuote(YearDropDown.SelectedValue)+"' and ksbh='"+EscapeQuote(a[i])+"'");
					
				
					// Extra contact and unit fields are copied from zs_sstjk, matched on ksbh
					// only, without a year condition.
					sql =" update zs_sbm set xxxs=b.xxxs,yddh=b.yddh,zcxh=b.zcxh,dxwpdwszdm=b.dxwpdwszdm,dxwpdw=b.dxwpdw  from zs_sbm a  inner join zs_sstjk b on a.ksbh=b.ksbh where a.ksbh='"+EscapeQuote(a[i])+"'  ";
					new Admissions5.Component.Comm().ExecuteSql(sql);
				}
				// The grid is rebound so the confirmed examinees leave the list that is currently
				// shown.
				BindData();
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"提交成功!");
			}
		}
		private void btnqxfs_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string arr="";
			arr=GetChkID();
			//字符转换为数组
			string[] a;
			char[] spstr = {','};
			a = arr.Split(spstr);
			if(arr=="")
				Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			else
			{
				// Reverses a confirmation: once the zs_sbm row is gone and shbj is '1', the
				// examinee meets the NoRadio conditions again.
				for(int i=0;i<a.Length;i++)
				{
					new Admissions5.Component.Comm().ExecuteSql("Delete from zs_sbm where ksbh='"+EscapeQuote(a[i])+"' and nd='"+EscapeQuote(YearDropDown.SelectedValue)+"'");
					new Admissions5.Component.Comm().ExecuteSql("update zs_ss_tjxxb set shbj='1' where nd='"+EscapeQuote(YearDropDown.SelectedValue)+"' and ksbh='"+EscapeQuote(a[i])+"'");
				}
				BindData();
				Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"提交成功!");
			}
		}

		private void btnFsqd_Click(object sender, System.EventArgs e)
		{
			// The grid is rebound first so Session["Tjksfsqd_sql"]-style state, here Tjksfssh_sql,
			// holds the current query before the list page opens.
			BindData();
			// The title names the selected college, or all colleges when the blank entry is
			// selected; the list page opened below reads it from Session["Tjksfsqd_zsnd"].
			if(CollegeDropDown.SelectedValue!="")
				Session["Tjksfsqd_zsnd"]=YearDropDown.SelectedValue+"年"+CollegeDropDown.SelectedItem.Text.Trim()+"调入考生己审核清单";
			else
				Session["Tjksfsqd_zsnd"]=YearDropDown.SelectedValue+"年各院系调入考生己审核清单";
			Page.RegisterStartupScript("1","<script language=javascript>window.open('Tjksfsqd_print_ss.aspx')</script>");
		}
	}
}
