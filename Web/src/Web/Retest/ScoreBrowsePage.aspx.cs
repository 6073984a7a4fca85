/*
 * Lists examinees from zs_bbk for a chosen faculty, major and search text, and shows their cscj,
 * fscj and zhcj scores in a paged, sortable grid. Each filter or paging event calls BindData,
 * which rebuilds one SQL query, loads every matching row and lets the DataGrid and the AspNetPager
 * show one page of 10. Page number, sort expression and filters are kept in Session, so they
 * survive postbacks and the trip to Fsjscjxgedit_bs.aspx and back. The Session page number is
 * 1-based, while the DataGrid's index is 0-based.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Retest
{
	/// <summary>
	/// ScoreBrowsePage 的摘要说明。
	/// </summary>
	public class ScoreBrowsePage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList FacultyDrop;
		protected System.Web.UI.WebControls.DropDownList MajorDrop;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox WrittenScoreFactorBox;
		protected System.Web.UI.WebControls.TextBox WrittenCoefficientBox;
		protected System.Web.UI.WebControls.TextBox InterviewScoreFactorBox;
		protected System.Web.UI.WebControls.TextBox InterviewCoefficientBox;
		protected System.Web.UI.WebControls.TextBox ConversionMethodBox;
		protected System.Web.UI.WebControls.TextBox OralScoreFactorBox;
		protected System.Web.UI.WebControls.TextBox OralCoefficientBox;
		protected System.Web.UI.WebControls.TextBox OralFactorBox;
		protected System.Web.UI.WebControls.TextBox OralScoreCoefficientBox;
		protected System.Web.UI.WebControls.TextBox ListeningCoefficientBox;
		protected System.Web.UI.WebControls.TextBox RemarkFactorBox;
		protected System.Web.UI.WebControls.TextBox ListeningFactorBox;
		protected System.Web.UI.WebControls.TextBox RemarkBox;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox ListeningScoreFactorBox;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox ExamineeSearchBox;
		protected Wuqi.Webdiyer.AspNetPager pager;
	
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so every handler, Page_Load included, is
		/// attached before the page raises its Load and postback events.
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
			this.FacultyDrop.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.MajorDrop.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// The grid and dropdowns are filled only on the first request; later postbacks keep their
		/// contents through view state.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				BindDrop();
				// These Session keys are set only by dgData_UpdateCommand, so the filters are
				// restored only when coming back from the edit page.
				if(Tools.IsNull(Session["Fsjscjxg_bs_yxsh"],"").ToString()!="")
				{
					PageCtrl.SetDrpValue(FacultyDrop,Session["Fsjscjxg_bs_yxsh"].ToString());
					// BindDrop has already filled MajorDrop for the default faculty, so it must be
					// bound again for the restored one before the saved major can be selected.
					MajorDrop.DataSource=new Comm().GetList("select zydm,zymc from zs_bs_zydm where yxsh='"+FacultyDrop.SelectedValue+"' order by zydm").Tables[0].DefaultView;
					MajorDrop.DataTextField="zymc";
					MajorDrop.DataValueField="zydm";
					MajorDrop.DataBind();
					MajorDrop.Items.Insert(0,new ListItem("--请选择--",""));
					if(Tools.IsNull(Session["Fsjscjxg_bs_zydm"],"").ToString()!="")
						PageCtrl.SetDrpValue(MajorDrop,Session["Fsjscjxg_bs_zydm"].ToString());
				}
				if(Tools.IsNull(Session["Fsjscjxg_bs_ksbh"],"").ToString()!="")
					ExamineeSearchBox.Text=Session["Fsjscjxg_bs_ksbh"].ToString();
				BindData();
			}
		}

		private void BindDrop()
		{
			BindYx();
			BindZy();
		}
		private void BindYx()
		{
			// When the login's faculty value is not empty, the list holds only faculties matching
			// it through LIKE and gets no blank entry, so the user cannot choose "all faculties".
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				FacultyDrop.DataSource=new Comm().GetList("select * from zs_bs_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString()+"' order by yxsh").Tables[0].DefaultView;
				FacultyDrop.DataTextField="yxmc";
				FacultyDrop.DataValueField="yxsh";
				FacultyDrop.DataBind();
			}
			else
			{
				FacultyDrop.DataSource=new Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
				FacultyDrop.DataTextField="yxmc";
				FacultyDrop.DataValueField="yxsh";
				FacultyDrop.DataBind();
			}
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				FacultyDrop.Items.Insert(0,new ListItem("--请选择--",""));
		}
		private void BindZy()
		{
			// It reads FacultyDrop.SelectedValue, so it must run after the faculty list is bound
			// or changed. The blank first item lets BindData skip the major filter.
			MajorDrop.DataSource=new Comm().GetList("select zydm,zymc from zs_bs_zydm where yxsh='"+FacultyDrop.SelectedValue+"' order by zydm").Tables[0].DefaultView;
			MajorDrop.DataTextField="zymc";
			MajorDrop.DataValueField="zydm";
			MajorDrop.DataBind();
			MajorDrop.Items.Insert(0,new ListItem("--请选择--",""));
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlText(string value)
		{
			// Doubles single quotes so that O'Neil becomes O''Neil inside a quoted SQL literal,
			// and turns null into an empty string.
			return value==null?"":value.Replace("'","''");
		}
		
		private void BindData()
		{
			string strSql="select ksbh,xm,";
			// Scalar subqueries attach each examinee's scores. cscj falls back to 0 through
			// isnull, and zhcj is converted to int.
			strSql+="cscj=(select isnull(zf,0) from v_zs_bs_cjk where ksbh=zs_bbk.ksbh ),";
			strSql+="fscj=(select fscj from zs_bs_fscj where ksbh=zs_bbk.ksbh),";
			strSql+="zhcj=(select convert(int,zhcj) from zs_bs_fscj where ksbh=zs_bbk.ksbh),";
			strSql+="xlm,left(xwm,1) as xwm from zs_bbk where fsbj='1' and ";
			// Only rows with fsbj='1' that have a row in zs_bs_fscj or zs_bs_jscj are kept.
			strSql+="(ksbh in(select ksbh from zs_bs_fscj) or ksbh in(select ksbh from zs_bs_jscj))";
			// rxjj and the sqrq range come from the zs_bszsbmsz row with currentxq='1'.
			strSql+=" and rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
			if(FacultyDrop.SelectedValue!="")
				strSql+=" and bkyxsm='"+FacultyDrop.SelectedValue+"'";
			if(MajorDrop.SelectedValue!="")
				strSql+=" and bkzydm='"+MajorDrop.SelectedValue+"'";
			if(ExamineeSearchBox.Text.Trim()!="")
				strSql+=" and (ksbh='"+SqlText(ExamineeSearchBox.Text)+"' or xm like '%"+SqlText(ExamineeSearchBox.Text)+"%')"; 
			strSql+=" order by ksbh";
			DataSet ds=new Comm().GetList(strSql);
			dgData.PageSize=10;
			pager.PageSize=10;
			// All matching rows are loaded, so RecordCount is the total number of rows, and paging
			// happens in memory on the DataGrid.
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// A missing Session value means page 1. The value is read again below, minus one, for
			// the 0-based DataGrid index: page 3 becomes index 2.
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["PageFsjscjxg_bs"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize+"</b></font>条记录";
	
			// An empty sort keeps the query's ksbh order. A value such as "xm desc" comes from
			// dgData_SortCommand.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["SortFsjscjxg_bs"],"").ToString();
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["PageFsjscjxg_bs"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// When binding fails, for example because the stored page is past the end after a
				// filter shrinks the result, it binds again on the grid's last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an ItemIndex of -1, so only data rows get the
			// hover highlight.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");	
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// NewPageIndex from the DataGrid is 0-based, so it is stored plus one to match the
			// 1-based Session convention.
			Session["PageFsjscjxg_bs"]=e.NewPageIndex+1;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// A client-side redirect to the page's own path reloads it as a first request. View
			// state is dropped, but Session values stay.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The major list depends on the faculty, so it is rebuilt before the data. The stored
			// page is not reset.
			BindZy();
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
	
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Session["Fsjscjxg_bs_yxsh"]=FacultyDrop.SelectedValue;
			Session["Fsjscjxg_bs_zydm"]=MajorDrop.SelectedValue;
			Session["Fsjscjxg_bs_ksbh"]=ExamineeSearchBox.Text.Trim();
			// Cells 0, 5 and 6 are assumed to line up with ksbh, xlm and xwm in the query's column
			// order. The filters are saved first so that Page_Load can restore them on return.
			Response.Redirect("Fsjscjxgedit_bs.aspx?ksbh="+e.Item.Cells[0].Text+"&xlm="+e.Item.Cells[5].Text+"&yxsh="+FacultyDrop.SelectedValue+"&zydm="+MajorDrop.SelectedValue+"&xwm="+e.Item.Cells[6].Text+"");
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// AspNetPager's NewPageIndex is stored unchanged, unlike the DataGrid's, so that value
			// is already 1-based.
			Session["PageFsjscjxg_bs"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				// Arrow images from an earlier sort are stripped first, so no more than one column
				// shows an arrow.
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}

			// Clicking the same column toggles the order: "xm" becomes "xm desc", and the next
			// click compares "xm desc" with "xm", finds no match and goes back to ascending.
			if(Tools.IsNull(Session["SortFsjscjxg_bs"],"").ToString()==e.SortExpression)
			{								
				Session["SortFsjscjxg_bs"]=Session["SortFsjscjxg_bs"]+" desc";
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
				Session["SortFsjscjxg_bs"]=e.SortExpression;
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
	}
}
