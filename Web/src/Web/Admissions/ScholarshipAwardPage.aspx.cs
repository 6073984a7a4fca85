/*
 * Lists admission records from zs_ss_lqb for one year and lets the user set an award category
 * (jxjlb) on checked rows. The list is filtered by college, major, award category, exam type and a
 * free-text exam number or name search. When Session["Zsgl_LoginUserYx"] is empty, the user can
 * also mark rows 通过 or 不通过 with an opinion. The dropdowns are bound once, in the order year,
 * college, major, because each query reads the previous list's SelectedValue. The grid is filled
 * only by event handlers, which call BindData; BindData reads the page and sort kept in the
 * session keys jxjqd_sspage and jxjqdsort_ss. Printing places two query results and the college
 * and year in the session, then opens ScholarshipListPage.aspx in a new window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Common;
using FreeTextBoxControls;
using Admissions5.Component;

using Admissions5.SystemFramework;

namespace Web.Admissions
{
	public class ScholarshipAwardPage : System.Web.UI.Page
	{
		/// <summary>
		/// Main result grid; GetChkID reads the exam number from cell 1 and dgData_ItemDataBound
		/// reads the review status from cell 8, so column order in the markup must keep those
		/// positions.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList CollegeList;
		protected System.Web.UI.WebControls.DropDownList MajorList;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox BaseTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox BaseStudentCountBox;
		protected System.Web.UI.WebControls.TextBox MeanTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox MeanStudentCountBox;
		protected System.Web.UI.WebControls.TextBox ScoreTotalBox;
		protected System.Web.UI.WebControls.TextBox ResearchTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchStudentCountBox;
		protected System.Web.UI.WebControls.TextBox ResearchScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchCountBox;
		protected System.Web.UI.WebControls.TextBox TotalLevelStudentBox;
		protected System.Web.UI.WebControls.TextBox StandardTotalBox;
		protected System.Web.UI.WebControls.TextBox TotalLevelCountBox;
		protected System.Web.UI.WebControls.TextBox StandardBox;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox TotalLevelScoreBox;
		protected System.Web.UI.WebControls.DropDownList CollegeList2;
		protected System.Web.UI.WebControls.DropDownList MajorList2;
		protected System.Web.UI.WebControls.DataGrid dgData11;
		protected System.Web.UI.WebControls.DropDownList CollegeListAlt;
		protected System.Web.UI.WebControls.DropDownList MajorListAlt;
		protected System.Web.UI.WebControls.HyperLink lnkExit1;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.Label ExamNumberLabel;
		protected System.Web.UI.WebControls.TextBox ExamNumberBox;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList YearList;
		protected System.Web.UI.WebControls.DropDownList ExamTypeList;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.TextBox ReviewOpinionBox;
		protected System.Web.UI.WebControls.Label ReviewOpinionLabel;
		protected System.Web.UI.WebControls.CheckBox chksel;
		protected System.Web.UI.WebControls.ImageButton AssignAwardButton;
		protected System.Web.UI.WebControls.ImageButton ApproveButton;
		protected System.Web.UI.WebControls.ImageButton RejectButton;
		/// <summary>
		/// Category written by AssignAwardButton; unlike AwardLevelFilterList it gets no blank
		/// entry.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList AwardLevelList;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox SelAll;
		protected System.Web.UI.WebControls.DropDownList AwardLevelFilterList;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected Web.WebControl.SearchNd SearchNd2;

		/// <summary>
		/// Session["Zsgl_LoginUserYx"] must be present (possibly empty) on every request, since it
		/// is read with ToString here and in several handlers.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
				BindDrop();

			// A non-empty value marks a user tied to one college; that user loses the
			// approve/reject controls, and btnhg_Click and btnbhg_Click repeat the same check on
			// the server.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				RejectButton.Visible=false;
				ApproveButton.Visible=false;
				ReviewOpinionBox.Visible=false;
				ReviewOpinionLabel.Visible=false;
			}
			else
			{
				RejectButton.Visible=true;
				ApproveButton.Visible=true;
				ReviewOpinionBox.Visible=true;
				ReviewOpinionLabel.Visible=true;				
			}
		}
		#region 绑定下拉框
		private void BindDrop()
		{
			AwardLevelList.DataSource =new Admissions5.Component.Comm().GetList(" select lbdm,lbmc from zs_dm_jxjlb ");
			AwardLevelList.DataTextField ="lbmc";
			AwardLevelList.DataValueField = "lbdm";
			AwardLevelList.DataBind();

			// The blank first entry gives an empty SelectedValue, which the query builders treat
			// as no award-category filter.
			AwardLevelFilterList.DataSource =new Admissions5.Component.Comm().GetList(" select lbdm,lbmc from zs_dm_jxjlb ");
			AwardLevelFilterList.DataTextField ="lbmc";
			AwardLevelFilterList.DataValueField = "lbdm";
			AwardLevelFilterList.DataBind();
			AwardLevelFilterList.Items.Insert(0,new ListItem("--请选择--",""));

			ExamTypeList.DataSource =new Admissions5.Component.Comm().GetList("select ksfsm,ksfs from dm_ksfs");
			ExamTypeList.DataTextField ="ksfs".Trim();
			ExamTypeList.DataValueField = "ksfsm".Trim();
			ExamTypeList.DataBind();
			// 全部 carries an empty value, so no exam-type condition is added.
			ExamTypeList.Items.Insert(0,new ListItem("全部",""));

			// Order matters: BindYx reads YearList.SelectedValue and BindZy reads
			// CollegeList.SelectedValue, so each list must be bound before the next.
			BindNd();
			BindYx();
			BindZy();
		}
		#region 绑定年度
		private void BindNd()
		{			
			// The union merges years from zs_sbm and zs_dwxx and drops duplicates, newest first.
			// With no explicit selection, the first, latest year becomes SelectedValue.
			YearList.DataSource =new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearList.DataTextField ="nd";
			YearList.DataValueField = "nd";
			YearList.DataBind();
		}
		#endregion

		#region 绑定院系
		private void BindYx()
		{
			// For a college-tied user, only yxsh values matching the session value via like are
			// listed. No blank entry is added, so the first match is preselected and every query
			// filters by it.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				CollegeList.DataSource =new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString()+"' and nd='"+this.YearList.SelectedValue+"' order by yxsh").Tables[0].DefaultView;
				CollegeList.DataTextField ="yxmc";
				CollegeList.DataValueField = "yxsh";
				CollegeList.DataBind();
			}
			else
			{
				CollegeList.DataSource =new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='"+this.YearList.SelectedValue+"' order by yxsh").Tables[0].DefaultView;
				CollegeList.DataTextField ="yxmc";
				CollegeList.DataValueField = "yxsh";
				CollegeList.DataBind();
			}

			// Only unrestricted users get the blank entry meaning all colleges.
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
			CollegeList.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion

		#region 绑定专业
		private void BindZy()
		{
			// Majors depend on both the selected year and the selected college, so this must run
			// after BindNd and BindYx.
			MajorList.DataSource =new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+this.YearList.SelectedValue+"' and yxsh='"+this.CollegeList.SelectedValue+"' order by zydm").Tables[0].DefaultView;
			MajorList.DataTextField ="zymc";
			MajorList.DataValueField = "zydm";
			MajorList.DataBind();
			
			MajorList.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion
		#endregion

		#region 绑定数据
		/// <summary>
		/// Runs BuildSql and shows one page of it. The session page number counts from 1: the pager
		/// uses it as is and dgData subtracts one. For example, a stored 3 shows pager page 3 and
		/// grid index 2, which is zero-based rows 30–44 at 15 per page.
		/// </summary>
		private void BindData()
		{		
			DataSet ds=new Admissions5.Component.Comm().GetList(BuildSql());			
			dgData.PageSize=15;
			this.pager.PageSize=15;
			// RecordCount is the full row count, because the grid pages the whole view itself
			// rather than the query returning one page.
			this.pager.RecordCount = ds.Tables[0].Rows.Count;
			this.pager.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["jxjqd_sspage"],"1").ToString());
			this.pager.CustomInfoText="记录总数：<font color='blue'><b>"+this.pager.RecordCount+"</b></font>";
			this.pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+this.pager.PageCount+"</b></font>";
			this.pager.CustomInfoText+=" 当前页：<font color='red'><b>"+this.pager.CurrentPageIndex+"</b></font>";
			this.pager.CustomInfoText+=" 每页：<font color='blue'><b>"+this.pager.PageSize+"</b></font>条记录";
		
			// An empty sort string leaves the order from the query's order by clause.
			ds.Tables[0].DefaultView.Sort=Admissions5.SystemFramework.Tools.IsNull(Session["jxjqdsort_ss"],"").ToString();

			dgData.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["jxjqd_sspage"],"1").ToString())-1;

			dgData.DataSource = ds.Tables[0].DefaultView;
			
			// If the stored page no longer exists, DataBind throws. For example, a filter cuts
			// five pages to two while the session still holds 5; the grid then retries on its last
			// page.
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

		/// <summary>
		/// Doubles single quotes so typed text stays inside one quoted SQL literal; for example,
		/// O'Neil becomes O''Neil. Null is returned unchanged.
		/// </summary>
		private static string SqlText(string value)
		{
			if(value==null)
				return value;
			return value.Replace("'","''");
		}

		/// <summary>
		/// Builds the grid query for the selected year. It excludes any ksbh that also has a row
		/// with lqbj in 1,2, blbj 0 and blzt in 1,2. The left join keeps rows with no zs_ss_fscj
		/// score, leaving zhcj null. Each filter is appended only when its control value is
		/// non-empty.
		/// </summary>
		private string BuildSql()
		{
			string sbmgl_sub_ss=" select a.ksbh,a.xm,ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			sbmgl_sub_ss+=" xsmc=(select top 1 xsmc from py_xs where xsbh=a.yxsm),";
			sbmgl_sub_ss+=" zymc=(select top 1 mc from py_zy where zydm=a.zydm ),";
			sbmgl_sub_ss+=" b.zhcj,jxjdj=(select lbmc from zs_dm_jxjlb where lbdm=a.jxjlb ),a.jxjzt,a.jxjyj,";
			// px is '0' for ksfsm '22' and '1' otherwise, so within a college those rows sort
			// first.
			sbmgl_sub_ss+=" case when a.ksfsm='22' then '0' else '1' end px  ";
			sbmgl_sub_ss+=" from zs_ss_lqb a left join zs_ss_fscj b on a.nd=b.nd and a.ksbh=b.ksbh where a.nd='"+this.YearList.SelectedValue+"'  and a.ksbh not in (select ksbh  from zs_ss_lqb where lqbj in('1','2') and blbj='0'and blzt in('1','2')) ";		
			if(CollegeList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.yxsm='"+CollegeList.SelectedValue+"'";
			if(MajorList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.zydm='"+MajorList.SelectedValue+"'";
			if(AwardLevelFilterList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.jxjlb='"+AwardLevelFilterList.SelectedValue+"'";

			if(ExamTypeList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.ksfsm='"+ExamTypeList.SelectedValue+"' ";

			// Emptiness is tested on the trimmed text, but the untrimmed text is searched. It
			// matches an exact ksbh or any xm containing it; for example, 张 becomes xm like '%张%'.
			if(this.ExamNumberBox.Text.Trim()!="")
				sbmgl_sub_ss+=" and (a.ksbh='"+SqlText(this.ExamNumberBox.Text)+"' or xm like '%"+SqlText(this.ExamNumberBox.Text)+"%')  ";

			sbmgl_sub_ss=sbmgl_sub_ss+" order by a.yxsm,px,a.ksfsm,a.zydm,b.zhcj desc  ";

			return sbmgl_sub_ss;
		}

		/// <summary>
		/// Same filters as BuildSql, but it keeps only rows with a category: jxjlb&lt;&gt;'' also
		/// drops null jxjlb. It orders by category, then college and ksbh instead of score;
		/// linkPrint_Click uses it for the printed list.
		/// </summary>
		private string BuildSql1()
		{
			string sbmgl_sub_ss=" select a.ksbh,a.xm,ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			sbmgl_sub_ss+=" xsmc=(select top 1 xsmc from py_xs where xsbh=a.yxsm),";
			sbmgl_sub_ss+=" zymc=(select top 1 mc from py_zy where zydm=a.zydm ),";
			sbmgl_sub_ss+=" b.zhcj,jxjdj=(select lbmc from zs_dm_jxjlb where lbdm=a.jxjlb ),a.jxjzt,a.jxjyj,";
			sbmgl_sub_ss+=" case when a.ksfsm='22' then '0' else '1' end px  ";
			sbmgl_sub_ss+=" from zs_ss_lqb a left join zs_ss_fscj b on a.nd=b.nd and a.ksbh=b.ksbh where a.nd='"+this.YearList.SelectedValue+"'  and a.ksbh not in (select ksbh  from zs_ss_lqb where lqbj in('1','2') and blbj='0'and blzt in('1','2')) and jxjlb<>''  ";
			if(CollegeList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.yxsm='"+CollegeList.SelectedValue+"'";
			if(MajorList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.zydm='"+MajorList.SelectedValue+"'";
			if(AwardLevelFilterList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.jxjlb='"+AwardLevelFilterList.SelectedValue+"'";

			if(ExamTypeList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.ksfsm='"+ExamTypeList.SelectedValue+"' ";

			if(this.ExamNumberBox.Text.Trim()!="")
				sbmgl_sub_ss+=" and (a.ksbh='"+SqlText(this.ExamNumberBox.Text)+"' or xm like '%"+SqlText(this.ExamNumberBox.Text)+"%')  ";

			sbmgl_sub_ss=sbmgl_sub_ss+" order by a.jxjlb ,a.yxsm,px,a.ksfsm,a.zydm,a.ksbh  ";

			return sbmgl_sub_ss;
		}

		/// <summary>
		/// Returns one row with one column, lqqk. The column joins four label-and-count pieces, for
		/// jxjlb codes 05, 01, 02 and 03, with no separator between them. Each count repeats the
		/// full filter set, so a category filter of 02 leaves the other three counts at 0.
		/// </summary>
		private string BuildSql2()
		{
			string sbmgl_sub_ss="select lqqk=( ";
			sbmgl_sub_ss+=" select  '特等奖学金：'+convert(varchar(2),count(*))   ";
			sbmgl_sub_ss=sbmgl_sub_ss+" from zs_ss_lqb a left join zs_ss_fscj b on a.nd=b.nd and a.ksbh=b.ksbh where a.nd='"+this.YearList.SelectedValue+"'  and a.ksbh not in (select ksbh  from zs_ss_lqb where lqbj in('1','2') and blbj='0'and blzt in('1','2'))  and a.jxjlb='05' ";		
			if(CollegeList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.yxsm='"+CollegeList.SelectedValue+"'";
			if(MajorList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.zydm='"+MajorList.SelectedValue+"'";
			if(AwardLevelFilterList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.jxjlb='"+AwardLevelFilterList.SelectedValue+"'";

			if(ExamTypeList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.ksfsm='"+ExamTypeList.SelectedValue+"' ";

			if(this.ExamNumberBox.Text.Trim()!="")
				sbmgl_sub_ss+=" and (a.ksbh='"+SqlText(this.ExamNumberBox.Text)+"' or xm like '%"+SqlText(this.ExamNumberBox.Text)+"%')  ";

			// Closes the first scalar subquery; each later block is wrapped as a further scalar
			// subquery joined with +.
			sbmgl_sub_ss+=" )  ";

			sbmgl_sub_ss+="+( select '一等奖学金：'=( ";
			sbmgl_sub_ss+="  select  '一等奖学金：'+convert(varchar(2),count(*))   ";
			sbmgl_sub_ss=sbmgl_sub_ss+" from zs_ss_lqb a left join zs_ss_fscj b on a.nd=b.nd and a.ksbh=b.ksbh where a.nd='"+this.YearList.SelectedValue+"'  and a.ksbh not in (select ksbh  from zs_ss_lqb where lqbj in('1','2') and blbj='0'and blzt in('1','2'))  and a.jxjlb='01' ";		
			if(CollegeList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.yxsm='"+CollegeList.SelectedValue+"'";
			if(MajorList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.zydm='"+MajorList.SelectedValue+"'";
			if(AwardLevelFilterList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.jxjlb='"+AwardLevelFilterList.SelectedValue+"'";

			if(ExamTypeList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.ksfsm='"+ExamTypeList.SelectedValue+"' ";

			if(this.ExamNumberBox.Text.Trim()!="")
				sbmgl_sub_ss+=" and (a.ksbh='"+SqlText(this.ExamNumberBox.Text)+"' or xm like '%"+SqlText(this.ExamNumberBox.Text)+"%')  ";

			sbmgl_sub_ss+=" )) ";

			sbmgl_sub_ss+="+( select '二等奖学金：'=( ";
			sbmgl_sub_ss+="  select '二等奖学金：'+convert(varchar(2),count(*))   ";
			sbmgl_sub_ss=sbmgl_sub_ss+" from zs_ss_lqb a left join zs_ss_fscj b on a.nd=b.nd and a.ksbh=b.ksbh where a.nd='"+this.YearList.SelectedValue+"'  and a.ksbh not in (select ksbh  from zs_ss_lqb where lqbj in('1','2') and blbj='0'and blzt in('1','2'))  and a.jxjlb='02' ";		
			if(CollegeList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.yxsm='"+CollegeList.SelectedValue+"'";
			if(MajorList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.zydm='"+MajorList.SelectedValue+"'";
			if(AwardLevelFilterList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.jxjlb='"+AwardLevelFilterList.SelectedValue+"'";

			if(ExamTypeList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.ksfsm='"+ExamTypeList.SelectedValue+"' ";

			if(this.ExamNumberBox.Text.Trim()!="")
				sbmgl_sub_ss+=" and (a.ksbh='"+SqlText(this.ExamNumberBox.Text)+"' or xm like '%"+SqlText(this.ExamNumberBox.Text)+"%')  ";

			sbmgl_sub_ss+=" )) ";

			sbmgl_sub_ss+="+( select '三等奖学金：'=( ";
			sbmgl_sub_ss+="   select '三等奖学金：'+convert(varchar(2),count(*))   ";
			sbmgl_sub_ss=sbmgl_sub_ss+" from zs_ss_lqb a left join zs_ss_fscj b on a.nd=b.nd and a.ksbh=b.ksbh where a.nd='"+this.YearList.SelectedValue+"'  and a.ksbh not in (select ksbh  from zs_ss_lqb where lqbj in('1','2') and blbj='0'and blzt in('1','2'))  and a.jxjlb='03' ";		
			if(CollegeList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.yxsm='"+CollegeList.SelectedValue+"'";
			if(MajorList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.zydm='"+MajorList.SelectedValue+"'";
			if(AwardLevelFilterList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.jxjlb='"+AwardLevelFilterList.SelectedValue+"'";

			if(ExamTypeList.SelectedValue!="")
				sbmgl_sub_ss=sbmgl_sub_ss+" and a.ksfsm='"+ExamTypeList.SelectedValue+"' ";

			if(this.ExamNumberBox.Text.Trim()!="")
				sbmgl_sub_ss+=" and (a.ksbh='"+SqlText(this.ExamNumberBox.Text)+"' or xm like '%"+SqlText(this.ExamNumberBox.Text)+"%')   ";

			sbmgl_sub_ss+=" )) ";

			return sbmgl_sub_ss;
		}
		#endregion
		#region 事件

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colour.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's NewPageIndex counts from 0; adding one keeps the session value 1-based,
			// as BindData expects.
			Session["jxjqd_sspage"]=e.NewPageIndex+1;

			BindData();
		}
		#endregion

		/// <summary>
		/// Rebinds with the current filters but keeps the stored page, so a narrower result may
		/// take the fallback path in BindData.
		/// </summary>
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Majors are rebound before the grid, so the major list returns to its blank entry and
			// the old major is not applied to the new college.
			BindZy();
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Stored unchanged, since both the pager and the session value count from 1 here.
			this.Session["jxjqd_sspage"]=e.NewPageIndex;

			this.BindData();		
		}

		/// <summary>
		/// Toggles sort direction on repeated clicks of the same column. Clicking zhcj stores zhcj;
		/// a second click stores zhcj desc. A third click compares zhcj desc with zhcj, finds no
		/// match, and returns to ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Arrow images are stripped from every header first, so only the current sort column
			// shows one.
			for(int i=0;i<this.dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");

			if(Admissions5.SystemFramework.Tools.IsNull(Session["jxjqdsort_ss"],"").ToString()==e.SortExpression)
			{
				Session["jxjqdsort_ss"]=Session["jxjqdsort_ss"]+" desc";
				for(int i=0;i<this.dgData.Columns.Count;i++)
					if(this.dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			}
			else
			{
				Session["jxjqdsort_ss"]=e.SortExpression;
				for(int i=0;i<this.dgData.Columns.Count;i++)
					if(this.dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}

			BindData();
		}

		/// <summary>
		/// A year change reloads colleges and then majors, but leaves the grid until another event
		/// rebinds it.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so all handlers, including Page_Load, are
		/// attached before the Load event fires.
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
			this.YearList.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.CollegeList.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.MajorList.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.AwardLevelFilterList.SelectedIndexChanged += new System.EventHandler(this.drpdj_SelectedIndexChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.AssignAwardButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnqd_Click);
			this.ApproveButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnhg_Click);
			this.RejectButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnbhg_Click);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 审核

		/// <summary>
		/// Collects the exam numbers of checked rows on the current grid page only. For example,
		/// checked rows 1001 and 1003 give "1001,1003" once the trailing comma is cut; no checked
		/// rows give an empty string.
		/// </summary>
		private string GetChkID()
		{
			int t=0;
			string strIDs="";

			for(t=0;t<this.dgData.Items.Count;t++)
			{
				DataGridItem objItem=this.dgData.Items[t];
                
				CheckBox myCheck=(CheckBox)objItem.FindControl("chkSel");
				if(myCheck.Checked)
					strIDs+=objItem.Cells[1].Text+",";
			}

			if(strIDs!="")
				strIDs=strIDs.Substring(0,strIDs.Length-1);

			return strIDs;
		}

		/// <summary>
		/// Split runs before the empty check, but an empty string returns before the loop, so no
		/// update runs with a blank ksbh. One update is issued per checked row, and the grid is
		/// rebound to show the new category.
		/// </summary>
		private void btnqd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strID="";
			strID=GetChkID();
			string[] IDs=strID.Split(',');
			if(strID=="")
			{
				Response.Write("<SCRIPT>alert('请选择考生!')</SCRIPT>");
				return;
			}
			for(int t=0;t<IDs.Length;t++)
			{
				new Admissions5.Component.Comm().ExecuteSql("Update zs_ss_lqb set jxjlb='"+this.AwardLevelList.SelectedValue+"'  where ksbh='"+IDs[t].ToString()+"'");		
			}

			this.BindData();

			Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"保存成功!");			
		}

		private void btnhg_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Server-side repeat of the hidden button, so a college-tied user cannot approve even
			// by posting the event.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
				return;

			string strID="";
			strID=GetChkID();
			string[] IDs=strID.Split(',');
			if(strID=="")
			{
				Response.Write("<SCRIPT>alert('请选择考生!')</SCRIPT>");
				return;
			}
			for(int t=0;t<IDs.Length;t++)
			{
				// The same trimmed opinion, with quotes doubled, is written to every checked row.
				new Admissions5.Component.Comm().ExecuteSql("Update zs_ss_lqb set jxjzt='通过',jxjyj='"+SqlText(this.ReviewOpinionBox.Text.Trim())+"'   where ksbh='"+IDs[t].ToString()+"'");		
			}

			this.BindData();

			Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"审核成功!");
		
		}

		private void btnbhg_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Same guard as btnhg_Click, for the reject action.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
				return;

			string strID="";
			strID=GetChkID();
			string[] IDs=strID.Split(',');
			if(strID=="")
			{
				Response.Write("<SCRIPT>alert('请选择考生!')</SCRIPT>");
				return;
			}
			for(int t=0;t<IDs.Length;t++)
			{
				// Mirrors btnhg_Click but writes 不通过.
				new Admissions5.Component.Comm().ExecuteSql("Update zs_ss_lqb set jxjzt='不通过',jxjyj='"+SqlText(this.ReviewOpinionBox.Text.Trim())+"'   where ksbh='"+IDs[t].ToString()+"'");		
			}

			this.BindData();

			Admissions5.SystemFramework.PageCtrl.ShowMessage(this,"撤消成功!");
		}

		#endregion


		/// <summary>
		/// For college-tied users, rows already marked 通过 or 不通过 lose their checkbox, so those rows
		/// cannot be selected again. The null check skips items that have no chkSel control, such
		/// as headers.
		/// </summary>
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				CheckBox c1=(CheckBox)e.Item.FindControl("chkSel");
				if(c1!=null)
				{
					if(e.Item.Cells[8].Text=="通过" || e.Item.Cells[8].Text=="不通过")
					{
						c1.Visible=false;
					}
				}
			}
		}

		/// <summary>
		/// An award-category filter change rebinds the grid immediately.
		/// </summary>
		private void drpdj_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Stores the filtered list (BuildSql1) and the per-category counts (BuildSql2) in
		/// Session["ds"] and Session["ds1"], along with the college code and name and the year. The
		/// startup script opens ScholarshipListPage.aspx in a new window once this postback's
		/// response loads.
		/// </summary>
		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			DataSet ds=new Admissions5.Component.Comm().GetList(BuildSql1());
			Session["ds"]=ds;
			DataSet ds1=new Admissions5.Component.Comm().GetList(BuildSql2());
			Session["ds1"]=ds1;
			Session["yxsh"]=this.CollegeList.SelectedValue;
			Session["yxmc"]=this.CollegeList.SelectedItem.Text;
			Session["nd"]=this.YearList.SelectedValue;
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('ScholarshipListPage.aspx')</script>");
		}
	}
}
