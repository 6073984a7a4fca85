/*
 * Lists admitted records from zs_ss_lqb for the chosen year, college, major, admission type, ksbh
 * range and xysbj state. Results show in a ten-row DataGrid paged by an AspNetPager. The first
 * request fills the year, college, major and type lists and then runs BindData. Every later
 * postback handler changes some control or session state and calls BindData again, which rebuilds
 * the SQL from the current controls. The current page and sort expression live in session keys
 * xysfhcl_ss and SortXysfhcl, so they last between postbacks. Editing a row sets its xysbj to 1,
 * and the print link passes the chosen type through the session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;
using Admissions5.Common;
namespace Web.Admissions
{
	public class VocationalAdmissionPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		/// <summary>
		/// The pager counts pages from 1 while dgData counts from 0; BindData converts between them
		/// through the stored page number.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.TextBox ExamNumberBox;
		protected System.Web.UI.WebControls.TextBox ExamStartNumberBox;
		protected System.Web.UI.WebControls.TextBox ExamEndNumberBox;		
		protected System.Web.UI.WebControls.CheckBox ShowAddressCheck;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.DropDownList AdmissionTypeDropDown;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit ExamStartDateBox;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit ExamEndDateBox;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Lists are filled only on the first request; on postbacks the controls keep their
			// items from view state and each event handler rebinds what it changed.
			if (!Page.IsPostBack)
			{
				Binddrop();
				BindData();
			}
		}
		/// <summary>
		/// Order matters: BindYx filters colleges by the year BindNd leaves selected, and BindZy
		/// filters majors by the college BindYx leaves selected.
		/// </summary>
		void Binddrop()
		{
			BindNd();
			BindYx();
			BindZy();
			// Only these three codes are offered, the same set BindData falls back to when no type
			// is chosen; the blank first item means no type filter.
			AdmissionTypeDropDown.DataSource=new Comm().GetList("select lqlbm,lqlbmc from dm_lqlb where lqlbm in ('23','24','12') order by lqlbm");
			AdmissionTypeDropDown.DataTextField="lqlbmc";
			AdmissionTypeDropDown.DataValueField="lqlbm";
			AdmissionTypeDropDown.DataBind();
			AdmissionTypeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
		}
		void BindNd()
		{
			// The union merges years found in zs_ss_lqb and zs_dwxx, newest first; no blank item
			// is added, so the newest year starts selected.
			YearDropDown.DataSource=new Comm().GetList("select distinct nd from zs_ss_lqb union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";
			YearDropDown.DataBind();
		}
		void BindYx()
		{
			// Session value Zsgl_LoginUserYx must be set; when non-empty it limits colleges to
			// those matching it by LIKE, and with no blank item the first match starts selected
			// and filters everything after it.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				CollegeDropDown.DataSource=new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"' and nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			else
			{
				CollegeDropDown.DataSource=new Comm().GetList("select * from zs_ss_yxsh where nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="yxmc";
				CollegeDropDown.DataValueField="yxsh";
				CollegeDropDown.DataBind();
			}
			if(Session["Zsgl_LoginUserYx"].ToString( )=="")
				CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));		
		}
		void BindZy()
		{
			// When the blank college is selected this compares yxsh with an empty string.
			MajorDropDown.DataSource=new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' and yxsh='"+CollegeDropDown.SelectedValue.Replace("'","''")+"' order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--",""));		
		}
		void BindData()
		{
			// ksbh1 is a short ordering key: for ksfsm '22' it is '1' plus the last four
			// characters of ksbh, otherwise the last five, so ksbh 12345678 gives 15678 or 45678.
			// Only rows with lqbj '1' are listed.
			string sql="select xh=(select xh from zs_ss_xjybk where ksbh=a.ksbh and nd=a.nd),a.ksbh,a.bmh,a.xm,ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),case xbm when '1' then '男' else '女' end xb,";
			sql+="yxmc=(select top 1  xsmc from py_xs where xsbh=a.yxsm),zymc=(select  top 1 mc from py_zy where zydm=a.zydm),";
			sql+="lqlb=(select lqlbmc from dm_lqlb where lqlbm=a.lqlbm),a.txdz,jxj=(select lbmc from zs_dm_jxjlb where lbdm=a.jxjlb),a.jxjlb,a.lqlbm, isnull(a.xysbj,0) xysbj,";
			sql+="a.xxgzdw,case when a.ksfsm='22' then '1'+right(a.ksbh,4) else right(a.ksbh,5) end ksbh1 from zs_ss_lqb a where 1=1 and a.lqbj='1'";
			
			if(CollegeDropDown.SelectedValue!="")
				sql+=" and a.yxsm='"+CollegeDropDown.SelectedValue.Replace("'","''")+"'";
			if(MajorDropDown.SelectedValue!="")
				sql+=" and a.zydm='"+MajorDropDown.SelectedValue.Replace("'","''")+"'";
			if(AdmissionTypeDropDown.SelectedValue!="")
				sql+=" and a.lqlbm='"+AdmissionTypeDropDown.SelectedValue.Replace("'","''")+"'";
			else
				sql+=" and a.lqlbm in ('23','24','12')";
			// When both bounds are given they must parse as long and start must not exceed end;
			// otherwise a message is shown and the method returns before querying, so the grid
			// keeps its previous contents.
			if(ExamStartNumberBox.Text!="" && ExamEndNumberBox.Text!="")
			{
				try
				{
					if( long.Parse(ExamStartNumberBox.Text) > long.Parse(ExamEndNumberBox.Text))
					{
						PageCtrl.ShowMessage(this,"开始编号不能大于结束编号！");
						return;
					}
				}
				catch
				{
					PageCtrl.ShowMessage(this,"请输入正确的考生编号!");
					return;
				}
			}
			// Either bound alone still applies, compared as text against ksbh.
			if(ExamStartNumberBox.Text!="")
				sql+=" and a.ksbh>='"+ExamStartNumberBox.Text.Replace("'","''")+"'";
			if(ExamEndNumberBox.Text!="")
				sql+=" and a.ksbh<='"+ExamEndNumberBox.Text.Replace("'","''")+"'";
			if(YearDropDown.SelectedValue!="")
				sql+=" and a.nd='"+YearDropDown.SelectedValue.Replace("'","''")+"'";
			// Reported keeps rows whose xysbj is 1 and Unreported the rest, with null counted as
			// 0; with neither checked no xysbj filter is added.
			if(ReportedRadio.Checked)
				sql+=" and isnull(a.xysbj,0)='1'";
			else if(UnreportedRadio.Checked)
				sql+=" and isnull(a.xysbj,0)<>'1'";
			sql+=" order by a.yxsm,a.zydm,a.ksfsm,a.ksbh1 ";
			DataSet ds=new Comm().GetList(sql);
			// The full result set is kept in session under xysds.
			Session["xysds"]=ds;
			dgData.PageSize=10;
			pager.PageSize=10;
			pager.RecordCount = ds.Tables[0].Rows.Count;
			// Session xysfhcl_ss holds the 1-based page, with "1" given as the fallback; dgData
			// gets the same value minus one below, so pager page 3 shows grid index 2.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["xysfhcl_ss"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";;
			// An empty sort string leaves rows in the SQL order.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["SortXysfhcl"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["xysfhcl_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			// If the stored page lies past the end of a smaller new result, binding throws and the
			// grid falls back to its last page: with page 5 stored and 23 rows, index 4 fails and
			// index 2 is shown.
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

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// A negative ItemIndex marks header, footer and pager rows, which get no hover colour.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			// Any row holding a LinkButton1 gets a browser confirm before its postback.
			LinkButton l = (LinkButton) e.Item.FindControl("LinkButton1");
			if( l!=null)
				l.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid page indexes start at 0, so one is added to keep the stored page 1-based
			// like the pager's.
			Session["xysfhcl_ss"]=e.NewPageIndex+1;
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["xysfhcl_ss"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{			
			// Arrows are stripped from every header first so only the clicked column shows one.
			for(int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			// Clicking the column already sorted ascending appends desc and a down arrow; any
			// other click, including a third click on that column, whose stored value now ends in
			// desc, sorts ascending with an up arrow.
			if(Tools.IsNull(Session["SortXysfhcl"],"").ToString()==e.SortExpression)
			{
				Session["SortXysfhcl"]=Session["SortXysfhcl"]+" desc";
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			}
			else
			{
				Session["SortXysfhcl"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}
			BindData();
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			// Printing needs a concrete type; the chosen code goes to session key xyslx before
			// xysdy_ss_print.aspx opens in a new window through a startup script.
			if(AdmissionTypeDropDown.SelectedValue=="")
			{
				PageCtrl.ShowMessage(this,"请选择录取类别");
				return;
			}
			Session["xyslx"]=AdmissionTypeDropDown.SelectedValue;
			 Page.RegisterStartupScript("1","<script language=javascript>window.open('xysdy_ss_print.aspx')</script>");
			
		}

		/// <summary>
		/// A new year rebinds the college and major lists, but the grid is not requeried until
		/// another action calls BindData.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the handlers, Page_Load included, before base.OnInit so
		/// they are in place when the page raises its events.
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
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.ReportedRadio.CheckedChanged += new System.EventHandler(this.rdoyfh_CheckedChanged);
			this.UnreportedRadio.CheckedChanged += new System.EventHandler(this.rdowfh_CheckedChanged);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated+=new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.EditCommand+=new DataGridCommandEventHandler(this.dgData_EditCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		protected System.Web.UI.WebControls.RadioButton ReportedRadio;
		protected System.Web.UI.WebControls.RadioButton UnreportedRadio;

		protected string sFileName;
		private void rdoyfh_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdowfh_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Marks one row with xysbj 1, keyed by the selected year and by the row's first cell
			// text taken as ksbh, then requeries so the list shows the change, dropping the row if
			// Unreported is checked.
			string sql=" update zs_ss_lqb "+
				" set xysbj='1'"+
				" where nd='"+YearDropDown.SelectedValue.Replace("'","''")+"'"+
				"and ksbh='"+e.Item.Cells[0].Text.Replace("'","''")+"'";
			new Comm().ExecuteSql(sql);
			BindData();
		}
	}
}
