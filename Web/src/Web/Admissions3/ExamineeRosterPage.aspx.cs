/*
 * Lists admission candidates for a chosen year, college, major and exam method in a paged,
 * sortable grid, and can print or export the list. Page_Load fills the dropdowns in a cascade
 * (year, then college, then major) and then runs the roster query. Every selection change, page
 * change or sort rebuilds the SQL from the current dropdown values and rebinds the grid. The page
 * number and sort expression live in session keys, so they survive postbacks and the refresh
 * redirect.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;
using SystemFramework;

namespace Web.Admissions3
{
	/// <summary>
	/// 按院系、专业和考试方式查询考生名单，可打印或导出。
	/// </summary>
	public class ExamineeRosterPage : System.Web.UI.Page
	{
		#region 页面变量

		/// <summary>
		/// Grid bound to the DefaultView of the roster query; BindData sets its page size, page
		/// index and sort on every bind.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.DropDownList CollegeList;
		protected System.Web.UI.WebControls.DropDownList MajorList;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox BachelorTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox BachelorCountBox;
		protected System.Web.UI.WebControls.TextBox InterviewTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox InterviewCountBox;
		protected System.Web.UI.WebControls.TextBox TotalScoreBox;
		protected System.Web.UI.WebControls.TextBox PostgradTotalScoreBox;
		protected System.Web.UI.WebControls.TextBox PostgradSubtotalCountBox;
		protected System.Web.UI.WebControls.TextBox PostgradScoreBox;
		protected System.Web.UI.WebControls.TextBox PostgradCountBox;
		protected System.Web.UI.WebControls.TextBox RegularSubtotalCountBox;
		protected System.Web.UI.WebControls.TextBox SecondRemarkBox;
		protected System.Web.UI.WebControls.TextBox RegularCountBox;
		protected System.Web.UI.WebControls.TextBox RemarkBox;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox RegularTotalScoreBox;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		/// <summary>
		/// External pager whose page numbers are 1-based; BindData gives it the same page size and
		/// the record count so its totals match the grid.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList YearList;
		protected System.Web.UI.WebControls.CheckBox ConfirmedCheckBox;
		protected System.Web.UI.WebControls.DropDownList ExamMethodList;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.LinkButton cmdPint;

		#endregion

		/// <summary>
		/// Binding runs only on the first request; later requests rely on view state plus the event
		/// handlers below, each of which calls BindData itself. BindDrop must run before BindData
		/// because the query reads the dropdown selections.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null yields an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		/// <summary>
		/// Builds the HTML that replaces a candidate's name in the grid. bmh is URL-encoded with
		/// the response encoding and any remaining quote becomes %27, so it cannot end the
		/// JavaScript string in window.open; the name is HTML-encoded.
		/// </summary>
		private string NameLink(object bmh, object xm)
		{
			string id=HttpUtility.UrlEncode(bmh.ToString(),Response.ContentEncoding).Replace("'","%27");
			return "<a href=# onclick=javascript:window.open('../fsgl/ksbmxx_ss.aspx?id="+id+"&Action=view','','') >"+HttpUtility.HtmlEncode(xm.ToString())+"</a>";
		}

		#region 绑定数据

		/// <summary>
		/// Order matters: BindYx and BindZy read YearList.SelectedValue, and BindZy also reads
		/// CollegeList.SelectedValue. The blank first exam-method item means no method filter.
		/// </summary>
		private void BindDrop()
		{
			BindNd();
			BindYx();
			BindZy();
			ExamMethodList.DataSource=new Comm().GetList("select ksfsm,ksfs from dm_ksfs");
			ExamMethodList.DataTextField="ksfs";
			ExamMethodList.DataValueField="ksfsm";
			ExamMethodList.DataBind();
			ExamMethodList.Items.Insert(0,new ListItem ("--请选择--",""));
		}
		private void BindNd()
		{
			// UNION merges the years from both tables without duplicates; with descending order
			// the newest year is first and becomes the default selection.
			YearList.DataSource= new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearList.DataTextField="nd";
			YearList.DataValueField="nd";
			YearList.DataBind();
		}
		/// <summary>
		/// When the session holds a college code, the list is limited to rows matching it through
		/// LIKE and gets no blank entry, so the user cannot clear the college filter. Otherwise
		/// every college for the year is listed after a blank entry. The session key must be set; a
		/// missing value makes ToString throw.
		/// </summary>
		private void BindYx()
		{
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				CollegeList.DataSource= new Comm().GetList("select * from zs_ss_yxsh where yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SqlText(YearList.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				CollegeList.DataTextField="yxmc";
				CollegeList.DataValueField="yxsh";
				CollegeList.DataBind();
			}
			else
			{
				CollegeList.DataSource= new Comm().GetList("select * from zs_ss_yxsh where nd='"+SqlText(YearList.SelectedValue)+"' order by yxsh").Tables[0].DefaultView;
				CollegeList.DataTextField="yxmc";
				CollegeList.DataValueField="yxsh";
				CollegeList.DataBind();
			}
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				CollegeList.Items.Insert(0,new ListItem ("--请选择--",""));
		}
		/// <summary>
		/// Lists majors of the selected year and college; with a blank college the query compares
		/// yxsh to an empty string. The blank first item is always added, so the major filter stays
		/// optional.
		/// </summary>
		private void BindZy()
		{
			MajorList.DataSource= new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='"+SqlText(YearList.SelectedValue)+"' and yxsh='"+SqlText(CollegeList.SelectedValue)+"' order by zydm").Tables[0].DefaultView;
			MajorList.DataTextField="zymc";
			MajorList.DataValueField="zydm";
			MajorList.DataBind();
			MajorList.Items.Insert(0,new ListItem ("--请选择--",""));
		}
		/// <summary>
		/// Builds a two-branch UNION. The first branch covers every exam method except '22' and
		/// also requires sxbj='1' and a fixed bkdwdm; the second covers only method '22' without
		/// those two conditions. Both branches apply the same college, major and method filters.
		/// </summary>
		private void BindData()
		{
			#region 查询sql
			string strSql;
			strSql="select * from((select a.ksbh,a.bmh,";
			strSql+=" a.xm,case when xbm='1' then '男' when xbm='2' then '女' end xb,yxsm,bkzydm,";
			strSql+="mz=(select mz from dm_mz where mzm=a.mzm),";
			strSql+="hkszd=(select dmmc from dm_jg where dm=a.hkszdm),";
			strSql+="zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
			strSql+="ksly=(select ksly from dm_ksly where kslym=a.kslym),";
			strSql+="xsmc=(select xsmc from py_xs where xsbh=a.yxsm),";
			strSql+="bkzy=(select mc from py_zy where zydm=a.bkzydm),";
			strSql+="yjfx=(select yjfxmc from zs_ss_yjfx where yxsh=a.yxsm and zydm=a.bkzydm and yjfxm=a.yjfxm),";
			strSql+="ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			strSql+="byyx=(select yxmc from dm_gdyxdw where yxdm=a.bydwm),";
			strSql+="byzymc,xl=(select xl from dm_zhxl where xlm=a.xlm),";
			strSql+="xw=(select xw from dm_zhxw where xwm=a.xwm),xxgzdw,";
			strSql+="b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf, ";
			// px marks the branch ('1' here, '0' in the second) and px1 is a key taken from ksbh.
			// For a ksbh ending in 00123 this branch gives 00123 and the second gives 10123 ('1'
			// plus the last four digits 0123).
			strSql+="'1' px,right(a.ksbh,5) px1,a.ksfsm,a.xlm,a.kslym,a.xm as xm1,";
			strSql+="a.zxjh,bklb=(select bklb from dm_bklbm where bklbm=a.bklbm) ,a.zzllmc,a.wgymc,a.ywk1mc,a.ywk2mc,case when a.ssmzbj='1' and a.kslym='5' then '应少' when a.ssmzbj='1' and a.kslym<>'05'  then '双少' else '' end bz  ";
			// The *= join keeps every zs_sbm row even without a score row in v_zs_ss_cjk; such
			// candidates get null score columns.
			strSql+=" from zs_sbm a,v_zs_ss_cjk b ";
			strSql+="where a.ksbh*=b.ksbh and a.nd='"+SqlText(YearList.SelectedValue)+"'  and a.sxbj='1' and a.bkdwdm='10681'";
			if(CollegeList.SelectedValue!="")
				strSql=strSql + " and a.yxsm='" + SqlText(CollegeList.SelectedValue) + "'";
			if(MajorList.SelectedValue!="")
				strSql=strSql + " and a.bkzydm='" + SqlText(MajorList.SelectedValue) + "'";
			// Together with the ksfsm<>'22' and ksfsm='22' clauses, choosing a method leaves only
			// one branch able to return rows: '22' empties the first branch, and any other value
			// empties the second.
			if(ExamMethodList.SelectedValue!="")
				strSql=strSql + " and a.ksfsm='" + SqlText(ExamMethodList.SelectedValue) + "'";
			strSql+=" and a.ksfsm<>'22')";
			strSql+=" union ";
			strSql+="(select a.ksbh,a.bmh,";
			strSql+=" a.xm,case when xbm='1' then '男' when xbm='2' then '女' end xb,yxsm,bkzydm,";
			strSql+="mz=(select mz from dm_mz where mzm=a.mzm),";
			strSql+="hkszd=(select dmmc from dm_jg where dm=a.hkszdm),";
			strSql+="zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
			strSql+="ksly=(select ksly from dm_ksly where kslym=a.kslym),";
			strSql+="xsmc=(select xsmc from py_xs where xsbh=a.yxsm),";
			strSql+="bkzy=(select mc from py_zy where zydm=a.bkzydm),";
			strSql+="yjfx=(select yjfxmc from zs_ss_yjfx where yxsh=a.yxsm and zydm=a.bkzydm and yjfxm=a.yjfxm),";
			strSql+="ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			strSql+="byyx=(select yxmc from dm_gdyxdw where yxdm=a.bydwm),";
			strSql+="byzymc,xl=(select xl from dm_zhxl where xlm=a.xlm),";
			strSql+="xw=(select xw from dm_zhxw where xwm=a.xwm),xxgzdw,";
			strSql+="b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf,";
			strSql+="'0' px,'1'+right(a.ksbh,4) px1,a.ksfsm,a.xlm,a.kslym,a.xm as xm1,";
			strSql+="a.zxjh,bklb=(select bklb from dm_bklbm where bklbm=a.bklbm),a.zzllmc,a.wgymc,a.ywk1mc,a.ywk2mc,case when a.ssmzbj='1' and a.kslym='5' then '应少' when a.ssmzbj='1' and a.kslym<>'05'  then '双少' else '' end bz  ";
			strSql+=" from zs_sbm a,v_zs_ss_cjk b ";
			strSql+="where a.ksbh*=b.ksbh ";
			if(CollegeList.SelectedValue!="")
				strSql=strSql + " and a.yxsm='" + SqlText(CollegeList.SelectedValue) + "'";
			if(MajorList.SelectedValue!="")
				strSql=strSql + " and a.bkzydm='" + SqlText(MajorList.SelectedValue) + "'";
			if(ExamMethodList.SelectedValue!="")
				strSql=strSql + " and a.ksfsm='" + SqlText(ExamMethodList.SelectedValue) + "'";
			// UNION, not UNION ALL, drops identical rows across branches. The final order groups
			// by college and major and lists the highest total score first.
			strSql+=" and a.nd='"+SqlText(YearList.SelectedValue)+"' and  a.ksfsm='22')) c where 1=1";
			strSql+="  order by  c.yxsm,c.bkzydm,c.zf desc";
			#endregion
			// Keeps the exact query text in session.
			Session["sql"]=strSql;
			DataSet ds=new Comm().GetList(strSql);
			// Names are replaced with link HTML in the DataSet itself. Sorting by xm therefore
			// compares link markup whose only varying prefix is the encoded bmh; xm1 still holds
			// the plain name.
			foreach(DataRow row in ds.Tables[0].Rows)
				row["xm"]=NameLink(row["bmh"],row["xm"]);
			dgData.PageSize=15;
			pager.PageSize=15;
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The session value is a 1-based page number defaulting to "1"; the grid below uses
			// the same value minus one.
			pager.CurrentPageIndex=int.Parse((Tools.IsNull(Session["Pageyzyksmc_ss"],"1")).ToString());
			pager.CustomInfoText="记录总数："+"<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>"; 
			pager.CustomInfoText+=" 总页数："+"<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>"; 
			pager.CustomInfoText+=" 当前页："+"<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>"; 
			pager.CustomInfoText+=" 每页："+"<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>"+"条记录";
			// The stored sort expression goes on the view the grid binds, so a sort chosen earlier
			// survives later filter and page changes.
			ds.Tables[0].DefaultView.Sort=(Tools.IsNull(Session["Sortyzyksmc_ss"],"")).ToString();
			dgData.CurrentPageIndex=int.Parse((Tools.IsNull(Session["Pageyzyksmc_ss"],"1")).ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			// A stored page can exceed the new result's page count, for example page 5 saved and a
			// filter that now leaves 2 pages. DataBind then throws, and the retry shows the last
			// page instead.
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

		#endregion

		/// <summary>
		/// Header, footer and pager items have a negative ItemIndex, so only data rows get the
		/// hover highlight.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// 用鼠标滑过 DataGrid 的项时执行特殊的客户端脚本
			// 加亮显示
			// 还原显示
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		/// <summary>
		/// The grid's NewPageIndex is 0-based; adding one keeps the session value in the 1-based
		/// form BindData expects.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["Pageyzyksmc_ss"]=e.NewPageIndex+1;
			BindData();
		}

		/// <summary>
		/// Client-side reload of the same path without its query string. The new GET is not a
		/// postback, so the dropdowns reset, while the session page and sort remain.
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		/// <summary>
		/// Re-runs the query with the current selections.
		/// </summary>
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Majors are rebound first, so the major filter resets to the new college's list before
		/// the roster query reads it.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// The pager's NewPageIndex is already 1-based, so it is stored unchanged.
		/// </summary>
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pageyzyksmc_ss"]=e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// Clicking the column that is already sorted ascending switches to descending; any other
		/// click sorts ascending. E.g. clicking zf gives "zf", again gives "zf desc", and a third
		/// click gives "zf" again, since "zf desc" no longer equals "zf". Arrow images are first
		/// stripped from every header so only one shows.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			for(int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			if((Tools.IsNull(Session["Sortyzyksmc_ss"],"")).ToString()==e.SortExpression)
			{
				Session["Sortyzyksmc_ss"]=Session["Sortyzyksmc_ss"] + " desc";
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			}
			else
			{
				Session["Sortyzyksmc_ss"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}
			BindData();
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// College must be rebound before major, since BindZy reads the new college selection.
			BindYx();
			BindZy();
			BindData();
		}

		private void rdo3_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdo4_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Rebinding first refreshes the session query from the current filters. The startup script
		/// then opens the print page in a new window once the response loads.
		/// </summary>
		private void cmdPint_Click(object sender, System.EventArgs e)
		{
			BindData();
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('dyyzysxmc_ss1.aspx')</script>");
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so every handler, including Page_Load, is
		/// attached before the events fire.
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
			this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 导出到excel
		/// <summary>
		/// Builds the same query as BindData as a separate copy, so any change to the filters or
		/// columns must be made in both. The export has no paging or session sort applied and keeps
		/// plain names, since NameLink is not called here.
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string tableName="yzysx";
			string sql="";
			
			sql="select * from((select a.ksbh,a.bmh,";
			sql+=" a.xm,case when xbm='1' then '男' when xbm='2' then '女' end xb,yxsm,bkzydm,";
			sql+="mz=(select mz from dm_mz where mzm=a.mzm),";
			sql+="hkszd=(select dmmc from dm_jg where dm=a.hkszdm),";
			sql+="zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
			sql+="ksly=(select ksly from dm_ksly where kslym=a.kslym),";
			sql+="xsmc=(select xsmc from py_xs where xsbh=a.yxsm),";
			sql+="bkzy=(select mc from py_zy where zydm=a.bkzydm),";
			sql+="yjfx=(select yjfxmc from zs_ss_yjfx where yxsh=a.yxsm and zydm=a.bkzydm and yjfxm=a.yjfxm),";
			sql+="ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			sql+="byyx=(select yxmc from dm_gdyxdw where yxdm=a.bydwm),";
			sql+="byzymc,xl=(select xl from dm_zhxl where xlm=a.xlm),";
			sql+="xw=(select xw from dm_zhxw where xwm=a.xwm),xxgzdw,";
			sql+="b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf, ";
			sql+="'1' px,right(a.ksbh,5) px1,a.ksfsm,a.xlm,a.kslym,a.xm as xm1,";
			sql+="a.zxjh,bklb=(select bklb from dm_bklbm where bklbm=a.bklbm) ,a.zzllmc,a.wgymc,a.ywk1mc,a.ywk2mc,case when a.ssmzbj='1' and a.kslym='5' then '应少' when a.ssmzbj='1' and a.kslym<>'05'  then '双少' else '' end bz  ";
			sql+=" from zs_sbm a,v_zs_ss_cjk b ";
			sql+="where a.ksbh*=b.ksbh and a.nd='"+SqlText(YearList.SelectedValue)+"'  and a.sxbj='1' and a.bkdwdm='10681'";
			if(CollegeList.SelectedValue!="")
				sql=sql + " and a.yxsm='" + SqlText(CollegeList.SelectedValue) + "'";
			if(MajorList.SelectedValue!="")
				sql=sql + " and a.bkzydm='" + SqlText(MajorList.SelectedValue) + "'";
			if(ExamMethodList.SelectedValue!="")
				sql=sql + " and a.ksfsm='" + SqlText(ExamMethodList.SelectedValue) + "'";
			sql+=" and a.ksfsm<>'22')";
			sql+=" union ";
			sql+="(select a.ksbh,a.bmh,";
			sql+=" a.xm,case when xbm='1' then '男' when xbm='2' then '女' end xb,yxsm,bkzydm,";
			sql+="mz=(select mz from dm_mz where mzm=a.mzm),";
			sql+="hkszd=(select dmmc from dm_jg where dm=a.hkszdm),";
			sql+="zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
			sql+="ksly=(select ksly from dm_ksly where kslym=a.kslym),";
			sql+="xsmc=(select xsmc from py_xs where xsbh=a.yxsm),";
			sql+="bkzy=(select mc from py_zy where zydm=a.bkzydm),";
			sql+="yjfx=(select yjfxmc from zs_ss_yjfx where yxsh=a.yxsm and zydm=a.bkzydm and yjfxm=a.yjfxm),";
			sql+="ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			sql+="byyx=(select yxmc from dm_gdyxdw where yxdm=a.bydwm),";
			sql+="byzymc,xl=(select xl from dm_zhxl where xlm=a.xlm),";
			sql+="xw=(select xw from dm_zhxw where xwm=a.xwm),xxgzdw,";
			sql+="b.zzllcj zzll,b.wgycj wgy,b.ywk1cj ywk1,b.ywk2cj ywk2,b.zf,";
			sql+="'0' px,'1'+right(a.ksbh,4) px1,a.ksfsm,a.xlm,a.kslym,a.xm as xm1,";
			sql+="a.zxjh,bklb=(select bklb from dm_bklbm where bklbm=a.bklbm),a.zzllmc,a.wgymc,a.ywk1mc,a.ywk2mc,case when a.ssmzbj='1' and a.kslym='5' then '应少' when a.ssmzbj='1' and a.kslym<>'05'  then '双少' else '' end bz  ";
			sql+=" from zs_sbm a,v_zs_ss_cjk b ";
			sql+="where a.ksbh*=b.ksbh ";
			if(CollegeList.SelectedValue!="")
				sql=sql + " and a.yxsm='" + SqlText(CollegeList.SelectedValue) + "'";
			if(MajorList.SelectedValue!="")
				sql=sql + " and a.bkzydm='" + SqlText(MajorList.SelectedValue) + "'";
			if(ExamMethodList.SelectedValue!="")
				sql=sql + " and a.ksfsm='" + SqlText(ExamMethodList.SelectedValue) + "'";
			sql+=" and a.nd='"+SqlText(YearList.SelectedValue)+"' and  a.ksfsm='22')) c where 1=1";
			sql+="  order by  c.yxsm,c.bkzydm,c.zf desc";

			// The writer is given the physical ../dbf/ folder and the table name; the link opened
			// on success uses that same name with a .dbf extension.
			DbFileMapDataSet tempds=new DbFileMapDataSet(Server.MapPath("../dbf/"),tableName,DbFileMapDataSet.TableType.FreeTable);
			DataSet ds=new Comm().GetList(sql);
			string str="";
			// On success, a script written into the response opens the file's relative URL in a
			// new window; otherwise a message asks the user to contact the administrator.
			if(tempds.Convert(ds)==true)
			{
				str="../dbf/" + tableName + ".dbf";
				Response.Write("<script language=javascript>window.open('" + str + "')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}

		#endregion
	}
}
