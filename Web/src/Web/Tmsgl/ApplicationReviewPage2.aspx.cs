/*
 * Shows application records from zs_tmsxxb in a paged, sortable DataGrid, filtered by year,
 * college, major, class category, status, source and a search box, and changes the sqshzt status
 * of the checked rows in bulk. Page_Load fills the dropdowns once, then BindData runs BuildSql and
 * binds the grid; nearly every handler ends by calling BindData again so the grid shows the
 * current filters and any updated rows. Paging and sort state live in the Session keys
 * "Pagsqxxqdms_ss" and "Sortsqxxqdms_ss", which BindData, both pagers and the sort handler all
 * share. Bulk actions collect ids through GetChkID, check each row's current status, and then
 * update, redirect or open a dialog. Imports run UploadFile and then DataImp; the export writes a
 * DBF file.
 */
namespace Web.Tmsgl
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using SystemFramework;
	using PageCtrl = Admissions5.SystemFramework.PageCtrl;

	/// <summary>
	/// All state kept between requests is in Session and control view state; the fields below are
	/// filled again on every request.
	/// </summary>
	public class ApplicationReviewPage2 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox RecommendTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox RecommendCoefficientBox;
		protected System.Web.UI.WebControls.TextBox InterviewTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox InterviewCoefficientBox;
		protected System.Web.UI.WebControls.TextBox AdmissionScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchCoefficientBox;
		protected System.Web.UI.WebControls.TextBox ResearchScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchRatioBox;
		protected System.Web.UI.WebControls.TextBox ComprehensiveCoefficientBox;
		protected System.Web.UI.WebControls.TextBox StandardTotalBox;
		protected System.Web.UI.WebControls.TextBox ComprehensiveRatioBox;
		protected System.Web.UI.WebControls.TextBox RemarkBox;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox ComprehensiveTotalScoreBox;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;


		protected System.Web.UI.WebControls.RadioButton FirstChoiceRadio;
		protected System.Web.UI.WebControls.RadioButton SecondChoiceRadio;
		protected System.Web.UI.WebControls.CheckBox InterviewedCheckBox;
		protected System.Web.UI.WebControls.DropDownList ExamMethodDropDown;
		protected System.Web.UI.WebControls.RadioButton rdows;
		protected System.Web.UI.WebControls.RadioButton rdoys;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected System.Web.UI.WebControls.TextBox ExamineeNumberBox;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image4;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image5;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image6;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image7;
		protected System.Web.UI.WebControls.DropDownList ApplyStatusDropDown;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image8;
		protected System.Web.UI.WebControls.DropDownList ClassCategoryDropDown;
		protected System.Web.UI.WebControls.DropDownList ExamSourceDropDown;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit BirthDateBox;
		/// <summary>
		/// Set by UploadFile and read by DataImp, so UploadFile must run first in the same request.
		/// </summary>
		protected string sUploadPath;
		/// <summary>
		/// Holds the bare file name returned by UploadFile; an empty value means the upload was
		/// refused and DataImp is not called.
		/// </summary>
		protected string sFileName;



	


		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binds only on the first GET. On postbacks the dropdowns keep their view-state
			// selections, and each event handler rebinds what it needs.
			if (!Page.IsPostBack)
			{
				// BindDrop must come before BindData because BuildSql reads the selected values of
				// the dropdowns it fills.
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			// The order is required: BindYx filters by YearDropDown.SelectedValue and BindZy
			// filters by both year and college, so each list must already be bound (its first item
			// becomes the selection) before the next one is built.
			BindNd();
			BindYx();
			BindZy();
			// Lists each distinct gxxz once in descending order; the blank item inserted below
			// means "no category filter" in BuildSql.
			this.ClassCategoryDropDown.DataSource = new Admissions5.Component.Comm().GetList("select distinct gxxz  from dm_xxfl order by gxxz desc");
			this.ClassCategoryDropDown.DataTextField = "gxxz";
			this.ClassCategoryDropDown.DataValueField = "gxxz";
			this.ClassCategoryDropDown.DataBind();
			this.ClassCategoryDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindNd()
		{

			// The UNION merges and de-duplicates the years from both tables, and the ORDER BY uses
			// the first SELECT's column name nd. No blank item is added, so the first (latest)
			// year is always the one selected.
			this.YearDropDown.DataSource = new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField = "nd";
			YearDropDown.DataValueField = "nd";
			YearDropDown.DataBind();
		}
		private void BindYx()
		{
			// Expects Session["Zsgl_LoginUserYx"] to be set, even if to an empty string; if the
			// key is missing, ToString throws. An empty value means the user may see every
			// college.
			if(Session["Zsgl_LoginUserYx"].ToString() != "")
			{
				// The session value is matched with LIKE and no wildcard is added, so only the
				// user's own college code is listed and no blank item is inserted, which forces
				// that college as the filter.
				this.CollegeDropDown.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString()+"' and nd='"+YearDropDown.SelectedValue+"' order by yxsh").Tables[0].DefaultView;
				this.CollegeDropDown.DataTextField="yxmc";
				this.CollegeDropDown.DataValueField="yxsh";
				this.CollegeDropDown.DataBind();
			}
			else
			{
				this.CollegeDropDown.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='"+YearDropDown.SelectedValue+"' order by yxsh").Tables[0].DefaultView;
				this.CollegeDropDown.DataTextField="yxmc";
				this.CollegeDropDown.DataValueField="yxsh";
				this.CollegeDropDown.DataBind();
			}
			// Only users who are not tied to a college get the blank "all colleges" entry at the
			// top.
			if(Session["Zsgl_LoginUserYx"].ToString()=="") CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));

		}
		private void BindZy()
		{
			// Uses the college that is selected right now. When that is the blank entry, the query
			// filters on yxsh='', and the list holds whatever matches that plus the blank item.
			this.MajorDropDown.DataSource = new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+YearDropDown.SelectedValue+"' and yxsh='"+CollegeDropDown.SelectedValue+"' order by zydm").Tables[0].DefaultView;
			this.MajorDropDown.DataTextField="zymc";
			this.MajorDropDown.DataValueField="zydm";
			this.MajorDropDown.DataBind();
			this.MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));

		}

		private void BindData()
		{
			DataSet ds = new Admissions5.Component.Comm().GetList(BuildSql());
			// The grid and the pager must use the same page size, so that the pager's page count
			// matches the grid's pages.
			this.dgData.PageSize=15;
			this.pager.PageSize = 15;
			// The whole result set is loaded and paged in memory; for example, 31 rows at 15 per
			// page make the pager report 3 pages.
			pager.RecordCount = ds.Tables[0].Rows.Count;
			// The session keeps a 1-based page number, with "1" passed as the fallback when the
			// key is unset; the pager shows this number as it is.
			pager.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagsqxxqdms_ss"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			

			// An empty sort string leaves the rows in the query's "order by sqbh" order; otherwise
			// it holds a column name, optionally followed by " desc", set by dgData_SortCommand.
			ds.Tables[0].DefaultView.Sort = Admissions5.SystemFramework.Tools.IsNull(Session["Sortsqxxqdms_ss"],"").ToString();
			// The DataGrid page index is 0-based, so the stored 1-based number is reduced by one.
			dgData.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagsqxxqdms_ss"],"1").ToString()) - 1;			
			dgData.DataSource = ds.Tables[0].DefaultView;
			// When the stored page lies beyond the new result (for example page 3 is stored but
			// the filters now leave 2 pages), DataBind throws for an invalid CurrentPageIndex. The
			// catch then binds the last page instead, but the session value stays as it was.
			try
			{
				dgData.DataBind(); 
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount - 1 ;
				dgData.DataBind();
			}
		}

		/// <summary>
		/// Doubles each single quote so the text can sit inside a quoted SQL literal (O'Neil
		/// becomes O''Neil); null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			if(value == null) return "";
			return value.Replace("'","''");
		}

		private string BuildSql()
		{
			// The first visible column is built as HTML in SQL: each doubled quote becomes one
			// quote in the output, giving an anchor that opens djxxView.aspx for that sqbh. The
			// anchor takes the alias sqbh, so sorting by sqbh sorts these strings.
			string str = "select id,'<a href=# onclick=javascript:window.open(''djxxView.aspx?sqbh='+sqbh+'&Action=view'','''','''') >'" ;
			str += "+sqbh+'</a>'  sqbh,xm,byyx=(select yxmc from dm_gdyxdw where yxdm=zs_tmsxxb.byyx),cclb=(select gxxz from dm_xxfl where dwdm=zs_tmsxxb.byyx),";
			// pm shows rank over group size, for example "5/120". When tjbj is null or '0' the
			// applied college sqyxsh is shown, otherwise the adjusted college tjyx. The name
			// lookups take the year from "select zsnd from zs_dwxx", a scalar subquery that errors
			// if that table holds more than one row.
			str += "byzy,Convert(varchar,bzypm)+'/'+Convert(varchar,bzyrs) as pm,case when isnull(tjbj,'0')='0' then (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.sqyxsh) else" ;
			str += " (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.tjyx) end sqyx," ;
			str += " case when isnull(tjbj,'0')='0' then (select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.sqzydm and yxsh=zs_tmsxxb.sqyxsh)" ;
			str += " else (select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.tjzy and yxsh=zs_tmsxxb.tjyx) end sqzy," ;
			// Turns each sqshzt code from -5 to 5 into a text label in the status column; a code
			// outside this set gives a null status.
			str += "case when isnull(sqshzt,'0')='0' then '招办等待考生书面申请材料' when isnull(sqshzt,'0')='1' then '申请信息招办审核合格递交院系审核' when isnull(sqshzt,'0')='-1' then '申请信息招办审核不合格谢谢申请'" ;
			str += " when isnull(sqshzt,'0')='2' then '己被院系拟面试等待招办确认' when isnull(sqshzt,'0')='-2' then '申请信息院系审核不合格退回招办'" ;
			str += " when isnull(sqshzt,'0')='3' then '招办己确认面试资格' when isnull(sqshzt,'0')='-3' then '申请信息院系审核不合格条件不符合谢谢申请'" ;
			str += " when isnull(sqshzt,'0')='4' then '己被院系拟录取等待招办确认' when isnull(sqshzt,'0')='-4' then '面试不合格退回招办' when isnull(sqshzt,'0')='5' then '招办确认拟录取' when isnull(sqshzt,'0')='-5' then '条件不符合谢谢申请' end status" ;
			// The "1=1" lets every optional filter below be appended with a leading " and".
			str += " from zs_tmsxxb where 1=1";
			// Matches the applied college for rows that were not adjusted, or the adjusted college
			// tjyx for rows with tjbj='1'.
			if(this.CollegeDropDown.SelectedValue != "")  str += " and ((sqyxsh='"+CollegeDropDown.SelectedValue+"' and isnull(tjbj,'0')='0') or (tjyx='"+CollegeDropDown.SelectedValue+"' and isnull(tjbj,'0')='1'))";
			// Matches the major on either the applied or the adjusted code, whatever tjbj holds.
			if(this.MajorDropDown.SelectedValue != "")  str += " and (sqzydm='"+MajorDropDown.SelectedValue+"' or tjzy='"+MajorDropDown.SelectedValue+"')";
			// With rdoys checked, every processed record is shown: abs makes negative codes count
			// too, so -3 becomes 3 and passes. Otherwise only pending records with code 0 are
			// shown.
			if(this.rdoys.Checked)str +=" and isnull(abs(sqshzt),'0')>='1'";
			else str +=" and isnull(sqshzt,'0')='0'";
			// The status value is appended without quotes, as a numeric comparison. It combines
			// with the radio filter above, so a non-zero status chosen while rdows is checked
			// gives no rows.
			if(this.ApplyStatusDropDown.SelectedValue!="")str +=" and sqshzt=" + this.ApplyStatusDropDown.SelectedValue +"";
			if(this.ClassCategoryDropDown.SelectedValue!="")		str += " and byyx in(select dwdm from dm_xxfl where gxxz='"+this.ClassCategoryDropDown.SelectedValue+"')";

			// The search text is matched as a substring of either the application number sqbh or
			// the name xm.
			if(ExamineeNumberBox.Text.Trim() !="") str += " and (sqbh like '%"+SqlText(this.ExamineeNumberBox.Text)+"%' or xm like '%"+SqlText(this.ExamineeNumberBox.Text)+"%')";	
			// "2" means no source filter, "1" keeps rows whose byyx appears in zs_dwxx, and any
			// other value keeps the rest.
			if(this.ExamSourceDropDown.SelectedValue != "2")
			{
                               if(this.ExamSourceDropDown.SelectedValue == "1") str += " and byyx in(select distinct dwdm From zs_dwxx)";
				else str +=" and byyx not in (select distinct dwdm From zs_dwxx)";
			}
			// This default order applies only while the session sort string is empty; BindData's
			// DataView.Sort takes over once a column has been sorted.
			str += " order by sqbh"; 
		   
		
			return str;
		}


	
	

		/// <summary>
		/// Runs for every item, but ItemIndex is -1 for header, footer and pager rows, so only data
		/// rows get the hover colours.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//当鼠标停留时更改背景色
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			//删除前提示
			LinkButton oBtn = (LinkButton)e.Item.FindControl("LinkButton1");
			// Items that have no LinkButton1 are skipped. If the user cancels the confirm box, the
			// handler returns false and no postback fires the DeleteCommand.
			if(oBtn != null)
			{
				oBtn.Attributes.Add("onclick","return confirm('确定要删除该学生的申请信息吗?')");
			}

		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so Page_Load and all control handlers
			// are attached before any of those events can be raised.
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.rdows.CheckedChanged += new System.EventHandler(this.rdows_CheckedChanged);
			this.rdoys.CheckedChanged += new System.EventHandler(this.rdoys_CheckedChanged);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.Image4.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image4_ServerClick);
			this.Image5.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image5_ServerClick);
			this.Image6.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image6_ServerClick);
			this.Image7.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image7_ServerClick);
			this.Image8.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image8_ServerClick);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// The DataGrid's own pager gives a 0-based index; adding one keeps the session value
		/// 1-based, the same as the AspNetPager path.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["Pagsqxxqdms_ss"]=e.NewPageIndex+1; 
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads the page through client script at its bare path, without a query string. The
			// new GET rebinds all dropdowns to their defaults, but the session page and sort keys
			// carry over.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Applies the current filter controls by rebuilding and rebinding the query.
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The major list is rebuilt for the new college before BindData, so BuildSql reads a
			// major value that belongs to that college's list.
			this.BindZy();
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// AspNetPager's NewPageIndex is already 1-based, so it is stored unchanged; BindData
			// subtracts one for the grid.
			Session["Pagsqxxqdms_ss"]=e.NewPageIndex; 
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//清除标题行表标
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				// The arrow images are stripped from every header first, so only the column being
				// sorted ends up with an arrow.
				dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","");
				dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			//在每次排序时均按sort排序
			if(Admissions5.SystemFramework.Tools.IsNull(Session["Sortsqxxqdms_ss"],"").ToString()==e.SortExpression)
			{
				//如果第二次使用相同的字段排序，则按降序排序
				Session["Sortsqxxqdms_ss"]=Session["Sortsqxxqdms_ss"]+" desc";
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression == e.SortExpression)
					{
						//增加标题行表标
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				//如果使用与上一次不同的字段排序，则按升序排序
				Session["Sortsqxxqdms_ss"]=e.SortExpression;
				//增加标题行表标
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression == e.SortExpression)
					{
						//增加标题行表标
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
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

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Admissions5.Component.Comm com = new Admissions5.Component.Comm();
			// Cells[1] is expected to hold the record id; this relies on the grid's column order
			// in the markup. GetChkID and the update handler read the same cell.
			com.ExecuteSql("delete from zs_tmsxxb where id='"+e.Item.Cells[1].Text+"'");
		
			BindData();
		}

		/// <summary>
		/// Sets every checked record to sqshzt 1. Records at 2 to 5 stop the loop with a message;
		/// isnull without abs lets codes 0 and any negative code, such as -2, pass and be
		/// overwritten.
		/// </summary>
		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string str = "";
			str = GetChkID();
			if(str=="") Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			else
			{
				Admissions5.Component.Comm com = new Admissions5.Component.Comm();
				string[] ar = str.Split(',');
				int iStatus=0;
				for(int i=0;i<ar.Length;i++)
				{
					// Records are checked and updated one at a time. When a blocked record stops
					// the loop, the records before it are already updated, and the early return
					// skips the rebind.
					iStatus=int.Parse(com.ExecuteScalar("select isnull(sqshzt,'0') from zs_tmsxxb where id='"+ar[i].ToString()+"'").ToString());
					if(iStatus==2)
					{
						PageCtrl.ShowMessage(this,"己被院系拟面试等待招办确认不可审核！");
						return;
					}

					if(iStatus==3)
					{
						PageCtrl.ShowMessage(this,"招办己确认面试资格不可审核！");
						return;
					}

					if(iStatus==4)
					{
						PageCtrl.ShowMessage(this,"己被院系拟录取等待招办确认不可以审核！");
						return;
					}

					if(iStatus==5)
					{
						PageCtrl.ShowMessage(this,"招办确认拟录取审核中不可以审核！");
						return;
					}
					com.ExecuteSql("UpDate zs_tmsxxb set sqshzt='1' where id='"+ar[i].ToString()+"'");


				}
				BindData();
				PageCtrl.ShowMessage(this,"审核成功!");
			}
		}

		/// <summary>
		/// Builds a comma-separated list of the ids in Cells[1] for rows whose chkSel box is
		/// ticked, for example "12,15,40". Only the grid's current page is examined, and an empty
		/// string means nothing was checked.
		/// </summary>
		private string GetChkID()
		{
			int i=0;
			string rntXh="";
			for (i = 0; i < dgData.Items.Count; i++) 
			{ 
				DataGridItem ItemX = dgData.Items[i]; 
				CheckBox chkBox = (CheckBox)ItemX.FindControl("chkSel"); 
				if (chkBox.Checked)
				{
					rntXh += ItemX.Cells[1].Text+",";  
				}
			} 
			//删除最后一个,
			if(rntXh!="") rntXh = rntXh.Substring(0,rntXh.Length-1);
			return rntXh;
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Sends the row id to the edit page; Response.Redirect ends this request.
			Response.Redirect("sqxxedit.aspx?id="+e.Item.Cells[1].Text);
		}

		private void Image4_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string str = "";
			str = GetChkID();
			if(str=="") Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			else
			{
				Admissions5.Component.Comm com = new Admissions5.Component.Comm();
				string[] ar = str.Split(',');
				int iStatus=0;
				for(int i=0;i<ar.Length;i++)
				{
					// Unlike Image1, abs is applied here, so negative codes -2 to -5 are blocked
					// as well; only 0, 1 and -1 can be set to -1.
					iStatus = int.Parse(com.ExecuteScalar("select abs(isnull(sqshzt,'0')) from zs_tmsxxb where id='"+ar[i].ToString()+"'").ToString());
					if(iStatus==2)
					{
						PageCtrl.ShowMessage(this,"己被院系拟面试等待招办确认不可审核！");
						return;
					}
					if(iStatus==3)
					{
						PageCtrl.ShowMessage(this,"招办己确认面试资格不可审核！");
						return;
					}

					if(iStatus==4)
					{
						PageCtrl.ShowMessage(this,"己被院系拟录取等待招办确认不可以审核！");
						return;
					}

					if(iStatus==5)
					{
						PageCtrl.ShowMessage(this,"招办确认拟录取审核中不可以审核！");
						return;
					}
					com.ExecuteSql("UpDate zs_tmsxxb set sqshzt='-1' where id='"+ar[i].ToString()+"'");


				}
				BindData();
				PageCtrl.ShowMessage(this,"审核成功!");
			}

		}

		private void Image5_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string str = "";
			str = GetChkID();
			if(str=="") Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			else
			{
				Admissions5.Component.Comm com = new Admissions5.Component.Comm();
				string[] ar = str.Split(',');
				int iStatus=0;
				for(int i=0;i<ar.Length;i++)
				{
					// Reverts records to code 0, using abs so codes -2 to -5 are also refused.
					iStatus = int.Parse(com.ExecuteScalar("select abs(isnull(sqshzt,'0')) from zs_tmsxxb where id='"+ar[i].ToString()+"'").ToString());
					if(iStatus==2)
					{
						PageCtrl.ShowMessage(this,"己被院系拟面试等待招办确认不可撤消！");
						return;
					}
					if(iStatus==3)
					{
						PageCtrl.ShowMessage(this,"招办己确认面试资格不可撤消！");
						return;
					}

					if(iStatus==4)
					{
						PageCtrl.ShowMessage(this,"己被院系拟录取等待招办确认不可以撤消！");
						return;
					}

					if(iStatus==5)
					{
						PageCtrl.ShowMessage(this,"招办确认拟录取审核中不可以撤消！");
						return;
					}
					com.ExecuteSql("UpDate zs_tmsxxb set sqshzt='0' where id='"+ar[i].ToString()+"'");
					// Runs after the status update and removes the zs_tmsmstz rows keyed by this
					// record's sqbh, which the update does not change.
					com.ExecuteSql("Delete zs_tmsmstz where sqbh=(select sqbh from zs_tmsxxb where id='"+ar[i].ToString()+"')");


				}
				BindData();
				PageCtrl.ShowMessage(this,"撤消成功!");
			}
		}

		private void Image6_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string str = "";
			str = GetChkID();
			if(str=="") Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			else
			{
				Admissions5.Component.Comm com = new Admissions5.Component.Comm();
				string[] ar = str.Split(',');
				int iStatus=0;
				for(int i=0;i<ar.Length;i++)
				{
					// Checked without abs, so only codes 1 to 5 are refused; 0 and negative codes
					// may continue.
					iStatus=int.Parse(com.ExecuteScalar("select isnull(sqshzt,'0') from zs_tmsxxb where id='"+ar[i].ToString()+"'").ToString());
					if(iStatus==1)
					{
						PageCtrl.ShowMessage(this,"申请信息招办审核合格递交院系审核不可以调剂！");
						return;
					}
					if(iStatus==2)
					{
						PageCtrl.ShowMessage(this,"己被院系拟面试等待招办确认不可以调剂！");
						return;
					}

					if(iStatus==3)
					{
						PageCtrl.ShowMessage(this,"招办己确认面试资格不可以调剂！");
						return;
					}

					if(iStatus==4)
					{
						PageCtrl.ShowMessage(this,"己被院系拟录取等待招办确认不可以调剂！");
						return;
					}

					if(iStatus==5)
					{
						PageCtrl.ShowMessage(this,"招办确认拟录取不可以调剂！");
						return;
					}


				}
				// No record is changed here. The id array is passed through Session["xstjid"] to
				// sqxxzbtj1.aspx, so that page depends on this key being set first.
				Session["xstjid"] = ar;
				Response.Redirect("sqxxzbtj1.aspx");
			}
		}

		private void Image7_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string str = "";
			str = GetChkID();
			if(str=="") Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			else
			{
				Admissions5.Component.Comm com = new Admissions5.Component.Comm();
				string[] ar = str.Split(',');
				int iStatus=0;
				string strxm="";
				for(int i=0;i<ar.Length;i++)
				{
					// Reads the status and the name separately; the name is used only in the
					// refusal message.
					iStatus=int.Parse(com.ExecuteScalar("select isnull(sqshzt,'0') from zs_tmsxxb where id='"+ar[i].ToString()+"'").ToString());
					strxm=com.ExecuteScalar("select xm from zs_tmsxxb where id='"+ar[i].ToString()+"'").ToString();
					// Only codes -2 and -4 can move to -5, which also clears lqbj and msbj. Any
					// other code stops the loop and names that student, leaving earlier records
					// already changed.
					if(iStatus==-2)
					{
						com.ExecuteSql("UpDate zs_tmsxxb set sqshzt='-5',lqbj=null,msbj=null where id='"+ar[i].ToString()+"'");
					}
					else if(iStatus==-4)
					{
						com.ExecuteSql("UpDate zs_tmsxxb set sqshzt='-5',lqbj=null,msbj=null where id='"+ar[i].ToString()+"'");

					}
					else
					{
						PageCtrl.ShowMessage(this,strxm+" 条件不符，不可取消资格!");
						return ;
					}

				}
				BindData();
				PageCtrl.ShowMessage(this,"保存成功!");
			}

		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{

			// The export goes to ../dbf/tmsxxb.dbf under a fixed name, so every export targets the
			// same file.
			string tableName="tmsxxb";
			DbFileMapDataSet dataMap = new DbFileMapDataSet(Server.MapPath("../dbf/"),tableName,DbFileMapDataSet.TableType.DBF);
			// Repeats BuildSql's columns with a plain sqbh instead of the link, adds cet4cj,
			// cet6cj and lxdh, and applies the same filters except class category and exam source.
			string strSql = "select sqbh,xm,byyx=(select yxmc from dm_gdyxdw where yxdm=zs_tmsxxb.byyx),cclb=(select gxxz from dm_xxfl where dwdm=zs_tmsxxb.byyx),";
			strSql += "byzy,Convert(varchar,bzypm)+'/'+Convert(varchar,bzyrs) as pm,case when isnull(tjbj,'0')='0' then (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.sqyxsh) else" ;
			strSql += " (select yxmc from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.tjyx) end sqyx," ;
			strSql += " case when isnull(tjbj,'0')='0' then (select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.sqzydm and yxsh=zs_tmsxxb.sqyxsh)" ;
			strSql += " else (select zymc from zs_ss_zydm where nd=(select zsnd from zs_dwxx) and zydm=zs_tmsxxb.tjzy and yxsh=zs_tmsxxb.tjyx) end sqzy," ;
			strSql += "case when isnull(sqshzt,'0')='0' then '招办等待考生书面申请材料' when isnull(sqshzt,'0')='1' then '申请信息招办审核合格递交院系审核' when isnull(sqshzt,'0')='-1' then '申请信息招办审核不合格谢谢申请'" ;
			strSql += " when isnull(sqshzt,'0')='2' then '己被院系拟面试等待招办确认' when isnull(sqshzt,'0')='-2' then '申请信息院系审核不合格退回招办'" ;
			strSql += " when isnull(sqshzt,'0')='3' then '招办己确认面试资格' when isnull(sqshzt,'0')='-3' then '申请信息院系审核不合格条件不符合谢谢申请'" ;
			strSql += " when isnull(sqshzt,'0')='4' then '己被院系拟录取等待招办确认' when isnull(sqshzt,'0')='-4' then '面试不合格退回招办' when isnull(sqshzt,'0')='5' then '招办确认拟录取' when isnull(sqshzt,'0')='-5' then '条件不符合谢谢申请' end status," ;
			strSql += "cet4cj,cet6cj,lxdh from zs_tmsxxb where 1=1";
			if(this.CollegeDropDown.SelectedValue != "")  strSql += " and ((sqyxsh='"+CollegeDropDown.SelectedValue+"' and isnull(tjbj,'0')='0') or (tjyx='"+CollegeDropDown.SelectedValue+"' and isnull(tjbj,'0')='1'))";
			if(this.MajorDropDown.SelectedValue != "")  strSql += " and (sqzydm='"+MajorDropDown.SelectedValue+"' or tjzy='"+MajorDropDown.SelectedValue+"')";
			if(this.rdoys.Checked)strSql +=" and isnull(abs(sqshzt),'0')>='1'";
			else strSql +=" and isnull(sqshzt,'0')='0'";
			if(this.ApplyStatusDropDown.SelectedValue!="")strSql +=" and sqshzt=" + this.ApplyStatusDropDown.SelectedValue +"";
			if(ExamineeNumberBox.Text.Trim() !="") strSql += " and (sqbh like '%"+SqlText(this.ExamineeNumberBox.Text)+"%' or xm like '%"+SqlText(this.ExamineeNumberBox.Text)+"%')";	
			strSql += " order by sqbh"; 
		   
			DataSet ds = new Admissions5.Component.Comm().GetList(strSql);
			string path="";
			// The file is opened in a new browser window only when DbFileMapDataSet.Convert
			// reports success.
			if(dataMap.Convert(ds) == true)
			{
				path = "../dbf/"+tableName+".dbf";
				Response.Write("<script language=javascript>window.open('"+path+"')</script>");
			}
			else PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");

		}

		private void Image8_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string str = "";
			str = GetChkID();
			if(str=="") Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
			else
			{
				Admissions5.Component.Comm com = new Admissions5.Component.Comm();
				string[] ar = str.Split(',');
				int iStatus=0;
				for(int i=0;i<ar.Length;i++)
				{
					// With abs, only records at code 0 may be marked. Ids pass to the dialog page
					// through Session["dwclid"], and this page is not rebound afterwards.
					iStatus=int.Parse(com.ExecuteScalar("select abs(isnull(sqshzt,'0')) from zs_tmsxxb where id='"+ar[i].ToString()+"'").ToString());
					if(iStatus!=0)
					{
						PageCtrl.ShowMessage(this,"只有在院系等待考生材料时才可以标记");
						return;
					}
				}
				Session["dwclid"]=ar;
				string url = "sqcldialog.aspx";
				Response.Write("<script language=javascript>window.showModalDialog('"+url+"','window','dialogWidth:520px;dialogHeight:150px;help:no;status:no;top:50;left:50')</script>");
			}

		}

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			// A length of zero or less means no file was chosen, or the file was empty.
			if (upFile.PostedFile.ContentLength<=0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
				return;
			}

			// The type comes from the last three characters of the client file name, in upper
			// case: "data.xls" gives "XLS", while "data.xlsx" gives "LSX" and is refused.
			string cExt = upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
			if(((cExt!="DBF")& (cExt!= "XLS" ) &(cExt!= "MDB" ) &(cExt!= "XML" )) ) 
			{
				PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				return;
			}

			sFileName = UploadFile();
			if(sFileName == "")
			{
				PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				return;
			}

			// Rebinds so that the imported rows appear under the current filters.
			if(DataImp()==true) BindData();
		}
		private string UploadFile()
		{

			if (upFile.PostedFile.ContentLength>0)
			{
				///仅获取文件名称
				string strFileName;
				string cFileName;

				strFileName= upFile.PostedFile.FileName;
				// The client path is split on backslashes and the last part kept, and GetFileName
				// then removes any forward-slash directories, leaving a bare name such as
				// "list.dbf".
				string[] arrParts = strFileName.Split('\\');
				cFileName = System.IO.Path.GetFileName(arrParts[arrParts.Length-1]);
		   
				///获取文件的基本属性
				int intFileLen=upFile.PostedFile.ContentLength;
				string strFileType=upFile.PostedFile.ContentType;

				///上传文件到特定的目录 
				sUploadPath = "./uploadfiles/tmsgl/";
				// The upload folder is resolved relative to this page and created on the first
				// upload.
				if(!System.IO.Directory.Exists(Server.MapPath(sUploadPath))) System.IO.Directory.CreateDirectory(Server.MapPath(sUploadPath));
				string sSavePath = Server.MapPath(sUploadPath);
				// Refuses empty names and the "." and ".." entries before any path is built.
				if(cFileName == null || cFileName == "" || cFileName == "." || cFileName == "..") return "";
				string sFullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(sSavePath, cFileName));
				string sBaseDir = System.IO.Path.GetFullPath(sSavePath).TrimEnd('\\','/');
				// Resolves the combined path and requires its parent to be exactly the upload
				// folder (case-insensitive); any name that resolves elsewhere returns "" and
				// nothing is saved.
				if(!string.Equals(System.IO.Path.GetDirectoryName(sFullPath), sBaseDir, StringComparison.OrdinalIgnoreCase)) return "";
				upFile.PostedFile.SaveAs(sSavePath+"/"+cFileName);
				return cFileName;

			}
            return "";
		}

		

		/// <summary>
		/// 导入考生申请信息
		/// </summary>
		/// <returns></returns>
		private	 bool DataImp()
		{
                       
			// The extension picks the reader. MDB passes the full file path, while the other three
			// pass the folder and the name separately. The upload handler has already limited the
			// extension to these four, so one branch always fills ds.
			string cExt = sFileName.Substring(sFileName.Length-3,3).ToUpper();
			string tmppath =  Server.MapPath(sUploadPath);
			string strErrorMessage="";
			///ds 用于加载数据
			System.Data.DataSet ds = new System.Data.DataSet();
			if(cExt == "MDB")
			{
				DbFileMapDataSet dataMap = new DbFileMapDataSet(tmppath+sFileName,sFileName,DbFileMapDataSet.TableType.ACCESS);
				ds = dataMap.Convert();
			}
			if(cExt == "DBF")
			{
				DbFileMapDataSet dataMap = new DbFileMapDataSet(tmppath,sFileName,DbFileMapDataSet.TableType.DBF);
				ds = dataMap.Convert();
			}
			if(cExt == "XLS")
			{
				DbFileMapDataSet dataMap = new DbFileMapDataSet(tmppath,sFileName,DbFileMapDataSet.TableType.XLS);
				ds = dataMap.Convert();
			}
			if(cExt == "XML")
			{
				DbFileMapDataSet dataMap = new DbFileMapDataSet(tmppath,sFileName,DbFileMapDataSet.TableType.XML);
				ds = dataMap.Convert();
			}

			
			Object zsnd;
			int iRow = 0;
			string strxm="";
			foreach(DataRow dr in ds.Tables[0].Rows)
			{
            ///按顺序新写一个序号
				zsnd = new Admissions5.Component.Comm().ExecuteScalar("select zsnd from zs_dwxx");
				Object sqbh;
				sqbh="";
				// The next number takes the last four digits of every sqbh, puts a '1' in front so
				// leading zeros survive the int conversion, adds one to the maximum and keeps the
				// right four digits. For example, 0042 becomes 10042, then 10043, then "0043",
				// which follows zsnd. An empty table starts at "0001".
				if(int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select count(id) from zs_tmsxxb").ToString())!=0)
					sqbh = zsnd + new Admissions5.Component.Comm().ExecuteScalar("select right(max(convert(int,'1'+right(sqbh,4)))+1,4) from zs_tmsxxb") ;
				else sqbh = zsnd + "0001";
                
				// Rows whose sfzh already exists are skipped without a message. Because each
				// insert is visible to the next check, a repeated sfzh inside the same file is
				// imported only once.
				if(new Admissions5.Component.Comm().ExecuteScalar("select count(*) from zs_tmsxxb where sfzh='"+SqlText(dr["sfzh"].ToString()) +"' ").ToString()=="0")
				{///该身份证号尚无申请记录则新增
					// The SELECT values below must stay in the same order as this column list;
					// ksbh is always inserted as null.
					string sSql = "Insert Into zs_tmsxxb(sqbh,xm,sfzh,ksbh,xb,csrq,byyx,byzy,bzyrs,bzypm,sfqhb,cet4cj,cet6cj,lxdh,tmzgbm,yzbm,zgbmtxdz,sqyxsh,sqzydm,sqrhjqk,sqshzt,msbj,lqyxsh,lqzydm,yxyj,zbyj,lqbj,bz,tjyx,tjzy,tjbj,dsbh,mszy,bkxh,sbldbj,txdz_ks,yzbm_ks)" ;
					sSql += " Select '"+sqbh+"','"+Admissions5.SystemFramework.Tools.StringToAlert(dr["xm"].ToString() )+"',";
					sSql += "'"+ Admissions5.SystemFramework.Tools.StringToAlert (dr["sfzh"].ToString())+"',";
					sSql += "null,";
					sSql += "'"+ Admissions5.SystemFramework.Tools.StringToAlert (dr["xb"].ToString())+"',";
					sSql += "'"+ Admissions5.SystemFramework.Tools.StringToAlert (dr["csrq"].ToString())+"',";
					sSql += "'"+ Admissions5.SystemFramework.Tools.StringToAlert (dr["byyx"].ToString())+"',";
					sSql += "'"+ Admissions5.SystemFramework.Tools.StringToAlert (dr["byzy"].ToString())+"',";
					sSql += "'"+ Admissions5.SystemFramework.Tools.StringToAlert (dr["bzyrs"].ToString())+"',";
					sSql += "'"+ Admissions5.SystemFramework.Tools.StringToAlert (dr["bzypm"].ToString())+"',";
					sSql += "'"+ Admissions5.SystemFramework.Tools.StringToAlert (dr["sfqhb"].ToString())+"',";
					sSql += "'"+ Admissions5.SystemFramework.Tools.StringToAlert (dr["cet4cj"].ToString())+"',";
					sSql += "'"+ Admissions5.SystemFramework.Tools.StringToAlert (dr["cet6cj"].ToString())+"',";
					sSql += "'"+ Admissions5.SystemFramework.Tools.StringToAlert (dr["lxdh"].ToString())+"',";
					sSql += "'"+ Admissions5.SystemFramework.Tools.StringToAlert (dr["tmzgbm"].ToString())+"',";
					sSql += "'"+ Admissions5.SystemFramework.Tools.StringToAlert (dr["yzbm"].ToString())+"',";
					sSql += "'"+ Admissions5.SystemFramework.Tools.StringToAlert (dr["zgbmtxdz"].ToString())+"',";
					sSql += "'"+ Admissions5.SystemFramework.Tools.StringToAlert (dr["sqyxsh"].ToString())+"',";
					sSql += "'"+ Admissions5.SystemFramework.Tools.StringToAlert (dr["sqzydm"].ToString())+"',";
					sSql += "'"+ Admissions5.SystemFramework.Tools.StringToAlert (dr["sqrhjqk"].ToString())+"',";
					// Rows whose byyx equals this literal code start at sqshzt '1', and all others
					// start at '0'.
					if(dr["byyx"].ToString() == "10288") sSql += "'1',";
					else sSql += "'0',";
					// After msbj '0', the eleven nulls fill lqyxsh through mszy. The file must
					// contain every column read through dr[...]; a missing column throws outside
					// the try and ends the whole import.
					sSql += "'0',null,null,null,null,null,null,null,null,null,null,null,'"+Admissions5.SystemFramework.Tools.StringToAlert (dr["bkxh"].ToString())+"','"+ Admissions5.SystemFramework.Tools.StringToAlert (dr["sbldbj"].ToString())+"','"+Admissions5.SystemFramework.Tools.StringToAlert (dr["txdz_ks"].ToString())+"','"+Admissions5.SystemFramework.Tools.StringToAlert (dr["yzbm_ks"].ToString())+"'  " ;
					try
					{
						new Admissions5.Component.Comm().ExecuteSql(sSql);
					}
					catch(Exception ex)
					{
						// iRow counts failed inserts only, so the number in the message is the
						// failure's count, not the row's position in the file. The loop then moves
						// on to the next row.
						iRow++;
						strxm=dr["xm"].ToString();
						strErrorMessage= strErrorMessage + Admissions5.SystemFramework.Tools.StringToAlert(ex.Message) + " 错误在第"+iRow.ToString()+"行,关键字："+ strxm +"'<br>";
						
						continue;
					}
                
				}


			}
			
			// The success alert appears only when no insert failed; otherwise all collected errors
			// are shown together, separated by <br>. DataImp returns true in both cases.
			if(strErrorMessage.Length==0) Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			else PageCtrl.ShowMessage(this,strErrorMessage);
			return true;

		}

	}
}
