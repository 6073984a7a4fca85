/*
 * Lists examinees from zs_sbm together with four cj values read from zs_ss_cscj, and lets the user
 * overwrite chosen subjects of one examinee with a cj of '-1' or '-2'. On the first request
 * Page_Load fills three linked drop-downs in a fixed order (year, college, major) and then
 * BindData builds and runs the list query from their selections and the examinee number box. The
 * drop-down change handlers rebuild only the lists below the one that changed, and btnSearch_Click
 * reruns the list query. Page number and sort expression are kept in the session keys
 * Pageqkwjqklr_ss and Sortqkwjqklr_ss, which BindData reads on every bind, so the paging and sort
 * handlers only update the session and rebind. MarkButton_Click and ConfirmMarkButton_Click
 * validate the examinee number, rewrite zs_ss_cscj rows with batched SQL, clear the box and rebind
 * the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.Security;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Scores
{
	public class AbsenceViolationEntryPage2 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		/// <summary>
		/// Third-party pager whose RecordCount, page index and info text are set on every bind,
		/// although BindData and btnSearch_Click also hide it.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RadioButton AbsenceRadio;
		protected System.Web.UI.WebControls.RadioButton ViolationRadio;
		/// <summary>
		/// When checked, a marking click first deletes every zs_ss_cscj row of the examinee for the
		/// selected year and then inserts all four subject rows. It does not only replace the four
		/// subject rows.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox CheckAllBox;
		/// <summary>
		/// ZhengzhiCheck, ForeignLanguageCheck, Elective1Check and Elective2Check select the
		/// subject code taken from the zs_sbm columns zzllm, wgym, ywk1m and ywk2m, in that order.
		/// The marking handlers use the same order.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox ZhengzhiCheck;
		protected System.Web.UI.WebControls.CheckBox ForeignLanguageCheck;
		protected System.Web.UI.WebControls.CheckBox Elective1Check;
		protected System.Web.UI.WebControls.CheckBox Elective2Check;
		/// <summary>
		/// Matched as a suffix of ksbh both when listing and when marking, so a partial number is
		/// accepted as long as it identifies exactly one examinee.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox ExamineeNoBox;
		protected System.Web.UI.WebControls.Button ConfirmMarkButton;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.ImageButton MarkButton;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.ImageButton btnSearch;

		/// <summary>
		/// Binding only on the first request matters because on a postback the drop-downs are
		/// restored from view state. Rebinding here would reset the user's year, college and major
		/// before the change and click handlers read them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// BindDrop has to run first because BindData reads the SelectedValue of all three
				// drop-downs. Right after binding, each list has its first item selected by
				// default.
				BindDrop();
				BindData();
			}
		}
		//转义SQL字符串中的单引号
		private static string SqlText(string value)
		{
			// Doubles every single quote so the text can sit inside a '...' SQL literal; for
			// example O'Neil becomes O''Neil. A null value gives an empty string, so callers never
			// get null back.
			if(value==null)
				return "";
			return value.Replace("'","''");
		}
		//初始化下拉列表
		private void BindDrop()
		{
			// The order is fixed: BindYx filters colleges by the selected year, and BindZy filters
			// majors by both the selected year and the selected college.
			BindNd();
			BindYx();
			BindZy();
		}
		//绑定年度下拉列表
		private void BindNd()
		{
			// The UNION merges the nd values of zs_sbm with the zsnd values of zs_dwxx and drops
			// duplicates. The result column takes the name nd from the first select, which is why
			// ORDER BY and both bound fields use nd. With descending order the largest value is
			// the first item and is therefore selected after binding.
			YearDropDown.DataSource =  new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";
			YearDropDown.DataBind();
		}
		//绑定院系下拉列表
		private void BindYx()
		{
			// A non-empty session value limits the list to colleges whose yxsh matches it; an
			// empty value lists every college of the year. The value is read with ToString, so the
			// session key must be present before this page is used.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				CollegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString()+"' and nd='"+YearDropDown.SelectedValue+"' order by yxsh").Tables[0].DefaultView;
			}
			else
				CollegeDropDown.DataSource =  new Comm().GetList("select * from zs_ss_yxsh where nd='"+YearDropDown.SelectedValue+"' order by yxsh").Tables[0].DefaultView;
			
			CollegeDropDown.DataTextField="yxmc";
			CollegeDropDown.DataValueField="yxsh";
			CollegeDropDown.DataBind();
			// The blank "--请选择--" item is added only in the unrestricted case. A restricted user
			// therefore always has a real college selected, and BindZy and BindData always filter
			// by it.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
			CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		//绑定专业下列表
		private void BindZy()
		{
			// Depends on BindYx having run first. When the blank college item is selected, the
			// query filters on yxsh='', and the list holds whatever rows have that value plus the
			// placeholder.
			MajorDropDown.DataSource = new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+YearDropDown.SelectedValue+"' and yxsh='"+CollegeDropDown.SelectedValue+"' order by zydm").Tables[0].DefaultView;

			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			// After every rebind the placeholder with value "" sits at index 0 and is selected, so
			// BindData applies no major filter until the user picks one.
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		//绑定数据
		private void BindData()
		{
			// Builds one row per examinee. xbm '1' is shown as 男, and every other value, including
			// NULL, is shown as 女 because it falls to the ELSE branch.
			string strsql="select a.bmh,a.xm,case when a.xbm='1' then  '男' else '女' end  as xb ,a.zjhm,a.ksbh,";
			// Each of the four scalar subqueries works in two steps. It takes the subject code
			// from one zs_sbm column (here zzllm), looks up its dydm in v_ss_kskm for the selected
			// year, and then reads cj from zs_ss_cscj for that ksbh, dydm and year. No match
			// yields NULL, and more than one match makes the whole query fail.
			strsql+="zz=(select cj from zs_ss_cscj where ksbh=a.ksbh and dydm=(select dydm from v_ss_kskm where kskmdm=a.zzllm and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),";
			strsql+="wy=(select cj from zs_ss_cscj where ksbh=a.ksbh and dydm=(select dydm from v_ss_kskm where kskmdm=a.wgym and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),";
			strsql+="ywk1=(select cj from zs_ss_cscj where ksbh=a.ksbh and dydm=(select dydm from v_ss_kskm where kskmdm=a.ywk1m and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),";
			strsql+="ywk2=(select cj from zs_ss_cscj where ksbh=a.ksbh and dydm=(select dydm from v_ss_kskm where kskmdm=a.ywk2m and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"')";
			// The where 1=1 clause lets every optional filter below be appended with a leading "
			// and", whether or not an earlier filter was added.
			strsql+=" from zs_sbm a where 1=1 ";
		
			// An empty value, such as the placeholder item, adds no condition for that field.
			if(YearDropDown.SelectedValue!="")
				strsql+=" and a.nd='"+YearDropDown.SelectedValue+"'";
			if(CollegeDropDown.SelectedValue!="")
				strsql+=" and a.yxsm='"+CollegeDropDown.SelectedValue+"'";
			if(MajorDropDown.SelectedValue!="")
				strsql+=" and a.bkzydm='"+MajorDropDown.SelectedValue+"'";
			// The pattern '%' + text matches any ksbh ending with the typed text. For example, 123
			// matches both 2001123 and 0123.
			if(ExamineeNoBox.Text!="")
				strsql+=" and a.ksbh like '%'+'"+SqlText(ExamineeNoBox.Text)+"'";
			// Rows whose ksfsm is '22' are never listed, whatever filters are chosen.
			strsql+=" and a.ksfsm <>'22' ";
			
			strsql+=" order by a.ksbh";
			DataSet ds=new Comm().GetList(strsql);
			// With AllowPaging false the grid renders every row of the result at once, and the
			// pager is hidden. The page size of 15 therefore only feeds the pager's figures.
			dgData.AllowPaging=false;
			pager.Visible=false;
			dgData.PageSize=15;
			pager.PageSize=15;
			
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The stored value is a 1-based page number, with "1" passed to Tools.IsNull as the
			// fallback. int.Parse throws if the session holds non-numeric text.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pageqkwjqklr_ss"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			// An empty sort string leaves the rows in the SQL order by ksbh. Otherwise the
			// DataView re-sorts them by the stored expression, such as "xm" or "xm desc".
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortqkwjqklr_ss"],"").ToString();
			// The session keeps 1-based numbers while the DataGrid expects a 0-based index, so a
			// stored 3 becomes index 2.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pageqkwjqklr_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView; 
			// If the first bind throws, for example because the stored page lies past the end of a
			// smaller result, the index is moved to PageCount-1 and binding is tried again. An
			// exception from the second bind is not caught.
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
		/// <summary>
		/// InitializeComponent wires all control events before base.OnInit runs, so the handlers
		/// exist before Load and the postback events are raised.
		/// </summary>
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
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.YearDropDown_SelectedIndexChanged);
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.CollegeDropDown_SelectedIndexChanged);
			this.MarkButton.Click += new System.Web.UI.ImageClickEventHandler(this.MarkButton_Click);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.ConfirmMarkButton.Click += new System.EventHandler(this.ConfirmMarkButton_Click);
			this.AbsenceRadio.CheckedChanged += new System.EventHandler(this.AbsenceRadio_CheckedChanged);
			this.CheckAllBox.CheckedChanged += new System.EventHandler(this.CheckAllBox_CheckedChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

		}

		/// <summary>
		/// The text of the row's first cell is used as ksbh. Every zs_ss_cscj row of that ksbh for
		/// the selected year is deleted, covering all subjects at once, while the zs_sbm row stays.
		/// The grid is then rebound so the cleared scores show as empty.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string ksbh=SqlText(e.Item.Cells[0].Text);
			string strsql="delete  from zs_ss_cscj where ksbh='"+ksbh+"' and nd='"+YearDropDown.SelectedValue+"'";
			new Comm().ExecuteSql(strsql);
			BindData();
		}

		/// <summary>
		/// Runs for every grid item, including header, footer and pager rows. Those rows have an
		/// ItemIndex of -1, so only data rows get the mouse-over highlight.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// FindControl returns null in rows without LinkButton1, such as the header, hence the
			// null check. A confirm answer of false makes the onclick return false, so the delete
			// postback is not sent.
			LinkButton btndel=(LinkButton)e.Item.FindControl("LinkButton1");
			if(btndel!=null)
			btndel.Attributes.Add("onclick","return confirm('确定删除此记录?')");

		}

		/// <summary>
		/// NewPageIndex is 0-based and is stored plus one to keep the session's 1-based convention;
		/// for example, a NewPageIndex of 2 is stored as 3.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["Pageqkwjqklr_ss"]=e.NewPageIndex+1;
			BindData();
		}

		/// <summary>
		/// Repeats BindData's query and binding step for step. A change to the filters, columns or
		/// paging has to be made in both places to keep search and rebinds consistent.
		/// </summary>
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strsql="select a.bmh,a.xm,case when a.xbm='1' then  '男' else '女' end  as xb ,a.zjhm,a.ksbh,";
			strsql+="zz=(select cj from zs_ss_cscj where ksbh=a.ksbh and dydm=(select dydm from v_ss_kskm where kskmdm=a.zzllm and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),";
			strsql+="wy=(select cj from zs_ss_cscj where ksbh=a.ksbh and dydm=(select dydm from v_ss_kskm where kskmdm=a.wgym and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),";
			strsql+="ywk1=(select cj from zs_ss_cscj where ksbh=a.ksbh and dydm=(select dydm from v_ss_kskm where kskmdm=a.ywk1m and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),";
			strsql+="ywk2=(select cj from zs_ss_cscj where ksbh=a.ksbh and dydm=(select dydm from v_ss_kskm where kskmdm=a.ywk2m and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"')";
			strsql+=" from zs_sbm a where 1=1 ";
		
			if(YearDropDown.SelectedValue!="")
				strsql+=" and a.nd='"+YearDropDown.SelectedValue+"'";
			if(CollegeDropDown.SelectedValue!="")
				strsql+=" and a.yxsm='"+CollegeDropDown.SelectedValue+"'";
			if(MajorDropDown.SelectedValue!="")
				strsql+=" and a.bkzydm='"+MajorDropDown.SelectedValue+"'";
			if(ExamineeNoBox.Text!="")
				strsql+=" and a.ksbh like '%'+'"+SqlText(ExamineeNoBox.Text)+"'";
			strsql+=" and a.ksfsm<>'22' ";
			
			strsql+=" order by a.ksbh";
			
			DataSet ds=new Comm().GetList(strsql);
			dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pageqkwjqklr_ss"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["Sortqkwjqklr_ss"],"").ToString();
			dgData.AllowPaging=false;
			pager.Visible=false;
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Pageqkwjqklr_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView; 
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

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("UseEdit.aspx");
		}

		/// <summary>
		/// Uses the same 1-based session convention as dgData_PageIndexChanged and lets BindData
		/// apply it.
		/// </summary>
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pageqkwjqklr_ss"]=e.NewPageIndex+1;
			BindData();
		}

		/// <summary>
		/// Both arrow images are first removed from every header, so at most one column shows an
		/// arrow after the click.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{													   
			for(int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");

			// Clicking the column that is already sorted ascending appends " desc" and shows the
			// down arrow. For example, "xm" becomes "xm desc". A third click compares "xm desc"
			// with "xm", does not match, and falls to the else branch, which restores ascending
			// order. Clicking the stored column in descending order therefore toggles it back to
			// ascending.
			if(Tools.IsNull(Session["Sortqkwjqklr_ss"],"").ToString()==e.SortExpression)
			{
				Session["Sortqkwjqklr_ss"]=Session["Sortqkwjqklr_ss"] + " desc";
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				// A different column starts with ascending order and the up arrow. The break stops
				// after the first column whose SortExpression matches.
				Session["Sortqkwjqklr_ss"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			// BindData reads the new session value and applies it through DataView.Sort.
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			
		}

		/// <summary>
		/// Checking the box ticks all four subject boxes and disables them so they cannot be
		/// cleared one by one. Unchecking clears all four and enables them again.
		/// </summary>
		private void CheckAllBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(CheckAllBox.Checked)
			{
				ZhengzhiCheck.Checked=true;
				ForeignLanguageCheck.Checked=true;
				Elective1Check.Checked=true;
				Elective2Check.Checked=true;
			
				ZhengzhiCheck.Enabled=false;
				ForeignLanguageCheck.Enabled=false;
				Elective1Check.Enabled=false;
				Elective2Check.Enabled=false;
			}
			else
			{
				ZhengzhiCheck.Checked=false;
				ForeignLanguageCheck.Checked=false;
				Elective1Check.Checked=false;
				Elective2Check.Checked=false;
			
				ZhengzhiCheck.Enabled=true;
				ForeignLanguageCheck.Enabled=true;
				Elective1Check.Enabled=true;
				Elective2Check.Enabled=true;
			}
		}

		/// <summary>
		/// Performs the same checks and writes as MarkButton_Click. The steps are: reject an empty
		/// number, require exactly one matching examinee, require at least one subject, then
		/// rewrite the selected subjects' zs_ss_cscj rows and rebind.
		/// </summary>
		private void ConfirmMarkButton_Click(object sender, System.EventArgs e)
		{
			string strsql="";
			if(ExamineeNoBox.Text=="")
			{
				// Returns before any database call, so nothing is written for an empty box.
				PageCtrl.ShowMessage(this,"考生编号不能未空！");
				return;
			}
			else
			{
				string ksbh=SqlText(ExamineeNoBox.Text);
				Admissions5.Component.Comm comm=new Comm();
				// The suffix match may hit several examinees; for example, 12 matches both 0012
				// and 1112. Requiring a count of exactly 1 rejects both no match and several
				// matches, which keeps every '(select ksbh ...)' subquery below scalar. Rows with
				// ksfsm '23' are not counted.
				if(int.Parse(comm.ExecuteScalar("select count(ksbh) from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'"))!=1)
				{
					PageCtrl.ShowMessage(this,"此考生编号不存在！");
					return;
				}
				// Writes under AbsenceRadio store cj '-1', and writes under ViolationRadio store
				// '-2'. The two blocks are tested separately, so if neither radio is checked
				// nothing is written, yet the box is still cleared and the grid rebound.
				if(AbsenceRadio.Checked==true)
				{
					// At least one subject box must be ticked; otherwise the method returns with a
					// message and nothing is written.
					if(ZhengzhiCheck.Checked==false&&ForeignLanguageCheck.Checked==false&&Elective1Check.Checked==false&&Elective2Check.Checked==false)
					{
						PageCtrl.ShowMessage(this,"请选要标记的科目！");
						return;
					}
					// All four subjects are written in one batch string run by a single ExecuteSql
					// call. The batch deletes every row of the examinee for the year and then
					// inserts one row per subject code column (zzllm, wgym, ywk1m, ywk2m).
					if(CheckAllBox.Checked==true)
					{
						strsql="delete from zs_ss_cscj where ksbh=(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'";
					
						// The insert maps its select list to (nd, ksbh, dydm, kskmdm, cj) by
						// position, so the dydm= and zz= labels inside the select have no effect
						// on which column gets the value. dydm is looked up in v_ss_kskm from the
						// examinee's subject code for the selected year.
						strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select zzllm from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),zz=(select zzllm from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-1'";
						strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select wgym from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),wy=(select wgym from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-1'";
						strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select ywk1m from zs_sbm where ksbh like '%'+'"+ksbh+"'and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),yw1=(select ywk1m from zs_sbm where ksbh like '%'+'"+ksbh+"'and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-1'";
						strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select ywk2m from zs_sbm where ksbh like '%'+'"+ksbh+"'and ksfsm<>'23'and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),yw2=(select ywk2m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-1'";
						new Comm().ExecuteSql(strsql);
					}
					else
					{
						// Each ticked subject gets its own delete-then-insert batch and its own
						// ExecuteSql call. Only the row whose kskmdm equals that subject's code is
						// replaced, and a failure on a later subject leaves the earlier subjects
						// already written.
						if(ZhengzhiCheck.Checked==true)
						{
							strsql="delete from zs_ss_cscj where ksbh=(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"' and  kskmdm=(select zzllm from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"')";
							strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select zzllm from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),zz=(select zzllm from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-1'";
							new Comm().ExecuteSql(strsql);
						}
						// Same steps for the subject code in column wgym.
						if(ForeignLanguageCheck.Checked==true)
						{
							strsql="delete from zs_ss_cscj where ksbh=(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"' and  kskmdm=(select wgym from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"')";
							strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select wgym from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),wy=(select wgym from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-1'";
							new Comm().ExecuteSql(strsql);
						}
						// Same steps for the subject code in column ywk1m.
						if(Elective1Check.Checked==true)
						{
							strsql="delete from zs_ss_cscj where ksbh=(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"' and  kskmdm=(select ywk1m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"')";
							strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select ywk1m from zs_sbm where ksbh  like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),yw1=(select ywk1m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-1'";
							new Comm().ExecuteSql(strsql);
						}
						// Same steps for the subject code in column ywk2m.
						if(Elective2Check.Checked==true)
						{
							strsql="delete from zs_ss_cscj where ksbh=(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"' and  kskmdm=(select ywk2m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"')";
							strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select ywk2m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),yw2=(select ywk2m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-1'";
							new Comm().ExecuteSql(strsql);
						}
					}
				}
				
				// This block mirrors the AbsenceRadio block statement for statement, but stores cj
				// '-2' instead of '-1'.
				if(ViolationRadio.Checked==true)
				{
					if(ZhengzhiCheck.Checked==false&&ForeignLanguageCheck.Checked==false&&Elective1Check.Checked==false&&Elective2Check.Checked==false)
					{
						PageCtrl.ShowMessage(this,"请选要标记的科目！");
						return;
					}
					// Deletes every row of the examinee for the year and inserts all four subject
					// rows in one batch.
					if(CheckAllBox.Checked==true)
					{
						strsql="delete from zs_ss_cscj where ksbh=(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'";
					
						strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select zzllm from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),zz=(select zzllm from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-2'";
						strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select wgym from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),wy=(select wgym from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-2'";
						strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select ywk1m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),yw1=(select ywk1m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-2'";
						strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select ywk2m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),yw2=(select ywk2m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-2'";
						new Comm().ExecuteSql(strsql);
					}
					else
					{
						// Replaces only the ticked subjects, one batch per subject, in the same
						// order as the other block.
						if(ZhengzhiCheck.Checked==true)
						{
							strsql="delete from zs_ss_cscj where ksbh=(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"' and  kskmdm=(select zzllm from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"')";
							strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select zzllm from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),zz=(select zzllm from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-2'";
							new Comm().ExecuteSql(strsql);
						}
						if(ForeignLanguageCheck.Checked==true)
						{
							strsql="delete from zs_ss_cscj where ksbh=(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"' and  kskmdm=(select wgym from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"')";
							strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select wgym from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),wy=(select wgym from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-2'";
							new Comm().ExecuteSql(strsql);
						}
						if(Elective1Check.Checked==true)
						{
							strsql="delete from zs_ss_cscj where ksbh=(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"' and  kskmdm=(select ywk1m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"')";
							strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select ywk1m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),yw1=(select ywk1m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-2'";
							new Comm().ExecuteSql(strsql);
						}
						if(Elective2Check.Checked==true)
						{
							strsql="delete from zs_ss_cscj where ksbh=(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"' and  kskmdm=(select ywk2m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"')";
							strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select ywk2m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),yw2=(select ywk2m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-2'";
							new Comm().ExecuteSql(strsql);
						}
					}
				}
				// The box is cleared only after the writes, and BindData reruns the list so the
				// new cj values appear in the grid.
				ExamineeNoBox.Text="";
				BindData();
			}
		}

		/// <summary>
		/// Colleges are rebuilt before majors because BindZy filters on the newly selected college.
		/// The grid itself is not rebound until a search or a mark.
		/// </summary>
		private void YearDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}

		/// <summary>
		/// Only majors depend on the college; the year list is left unchanged.
		/// </summary>
		private void CollegeDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
		}

		/// <summary>
		/// Follows the same sequence as ConfirmMarkButton_Click: validate the number, require
		/// exactly one match, require a subject, write '-1' or '-2' rows, then clear the box and
		/// rebind. Any change to these rules has to be made in both handlers.
		/// </summary>
		private void MarkButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strsql="";
			if(ExamineeNoBox.Text=="")
			{
				PageCtrl.ShowMessage(this,"考生编号不能未空！");
				return;
			}
			else
			{
				string ksbh=SqlText(ExamineeNoBox.Text);
				Admissions5.Component.Comm comm=new Comm();
				// The same exactly-one-match rule keeps the subqueries below scalar; a suffix
				// shared by two examinees is rejected with the same message as no match.
				if(int.Parse(comm.ExecuteScalar("select count(ksbh) from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'"))!=1)
				{
					PageCtrl.ShowMessage(this,"此考生编号不存在！");
					return;
				}
				if(AbsenceRadio.Checked==true)
				{
					if(ZhengzhiCheck.Checked==false&&ForeignLanguageCheck.Checked==false&&Elective1Check.Checked==false&&Elective2Check.Checked==false)
					{
						PageCtrl.ShowMessage(this,"请选要标记的科目！");
						return;
					}
					// One batch deletes all of the examinee's rows for the year and inserts the
					// four subject rows with cj '-1'.
					if(CheckAllBox.Checked==true)
					{
						strsql="delete from zs_ss_cscj where ksbh=(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'";
					
						strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select zzllm from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),zz=(select zzllm from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-1'";
						strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select wgym from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),wy=(select wgym from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-1'";
						strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select ywk1m from zs_sbm where ksbh like '%'+'"+ksbh+"'and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),yw1=(select ywk1m from zs_sbm where ksbh like '%'+'"+ksbh+"'and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-1'";
						strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select ywk2m from zs_sbm where ksbh like '%'+'"+ksbh+"'and ksfsm<>'23'and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),yw2=(select ywk2m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-1'";
						new Comm().ExecuteSql(strsql);
					}
					else
					{
						// Per-subject branch: each ticked subject replaces only its own kskmdm
						// row, in its own ExecuteSql call.
						if(ZhengzhiCheck.Checked==true)
						{
							strsql="delete from zs_ss_cscj where ksbh=(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"' and  kskmdm=(select zzllm from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"')";
							strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select zzllm from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),zz=(select zzllm from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-1'";
							new Comm().ExecuteSql(strsql);
						}
						if(ForeignLanguageCheck.Checked==true)
						{
							strsql="delete from zs_ss_cscj where ksbh=(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"' and  kskmdm=(select wgym from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"')";
							strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select wgym from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),wy=(select wgym from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-1'";
							new Comm().ExecuteSql(strsql);
						}
						if(Elective1Check.Checked==true)
						{
							strsql="delete from zs_ss_cscj where ksbh=(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"' and  kskmdm=(select ywk1m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"')";
							strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select ywk1m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),yw1=(select ywk1m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-1'";
							new Comm().ExecuteSql(strsql);
						}
						if(Elective2Check.Checked==true)
						{
							strsql="delete from zs_ss_cscj where ksbh=(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"' and  kskmdm=(select ywk2m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"')";
							strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select ywk2m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),yw2=(select ywk2m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-1'";
							new Comm().ExecuteSql(strsql);
						}
					}
				}
				
				if(ViolationRadio.Checked==true)
				{
					if(ZhengzhiCheck.Checked==false&&ForeignLanguageCheck.Checked==false&&Elective1Check.Checked==false&&Elective2Check.Checked==false)
					{
						PageCtrl.ShowMessage(this,"请选要标记的科目！");
						return;
					}
					// One batch deletes all of the examinee's rows for the year and inserts the
					// four subject rows with cj '-2'.
					if(CheckAllBox.Checked==true)
					{
						strsql="delete from zs_ss_cscj where ksbh=(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'";
					
						strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select zzllm from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),zz=(select zzllm from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-2'";
						strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select wgym from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),wy=(select wgym from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-2'";
						strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select ywk1m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),yw1=(select ywk1m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-2'";
						strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select ywk2m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),yw2=(select ywk2m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-2'";
						new Comm().ExecuteSql(strsql);
					}
					else
					{
						// Per-subject branch with cj '-2'; each ticked subject replaces only its
						// own kskmdm row.
						if(ZhengzhiCheck.Checked==true)
						{
							strsql="delete from zs_ss_cscj where ksbh=(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"' and  kskmdm=(select zzllm from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"')";
							strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select zzllm from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),zz=(select zzllm from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-2'";
							new Comm().ExecuteSql(strsql);
						}
						if(ForeignLanguageCheck.Checked==true)
						{
							strsql="delete from zs_ss_cscj where ksbh=(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"' and  kskmdm=(select wgym from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"')";
							strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select wgym from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),wy=(select wgym from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-2'";
							new Comm().ExecuteSql(strsql);
						}
						if(Elective1Check.Checked==true)
						{
							strsql="delete from zs_ss_cscj where ksbh=(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"' and  kskmdm=(select ywk1m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"')";
							strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select ywk1m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),yw1=(select ywk1m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-2'";
							new Comm().ExecuteSql(strsql);
						}
						if(Elective2Check.Checked==true)
						{
							strsql="delete from zs_ss_cscj where ksbh=(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"' and  kskmdm=(select ywk2m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"')";
							strsql+=" insert into zs_ss_cscj(nd,ksbh,dydm,kskmdm,cj) select '"+YearDropDown.SelectedValue+"',(select ksbh from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),dydm=(select dydm from v_ss_kskm where kskmdm=(select ywk2m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"') and nd='"+YearDropDown.SelectedValue+"'),yw2=(select ywk2m from zs_sbm where ksbh like '%'+'"+ksbh+"' and ksfsm<>'23' and nd='"+YearDropDown.SelectedValue+"'),'-2'";
							new Comm().ExecuteSql(strsql);
						}
					}
				}
				// The box is cleared and BindData reruns so the grid shows the rewritten scores.
				ExamineeNoBox.Text="";
				BindData();
			}
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
		
		}

		private void AbsenceRadio_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("ScoreAbsenceListPage.aspx");
		}
		

	}
}
