/*
 * Lists applicant records from one SQL query in a paged, sortable grid, filtered by year, college,
 * major, a search box and one of three option radios. Page_Load fills the three cascading
 * dropdowns once, then calls BindData. Every later filter, radio, page or sort event ends in
 * BindData, which rebuilds the query through BuildSql. The page number and sort expression are
 * kept in session, so they survive postbacks and are shared by both pagers and the sort handler.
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

namespace Web.Retest
{
	public class ApplicantStatisticsPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.Label lblNum;

		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox BachelorTotalBox;
		protected System.Web.UI.WebControls.TextBox BachelorCountBox;
		protected System.Web.UI.WebControls.TextBox ExemptTotalBox;
		protected System.Web.UI.WebControls.TextBox ExemptCountBox;
		protected System.Web.UI.WebControls.TextBox AdmissionMethodBox ;
		protected System.Web.UI.WebControls.TextBox ExamTotalPassBox ;
		protected System.Web.UI.WebControls.TextBox ExamPassCountBox ;
		protected System.Web.UI.WebControls.TextBox ExamTotalBox ;
		protected System.Web.UI.WebControls.TextBox ExamCountBox ;
		protected System.Web.UI.WebControls.TextBox AdjustPassCountBox ;
		protected System.Web.UI.WebControls.TextBox BackupTotalBox ;
		protected System.Web.UI.WebControls.TextBox AdjustCountBox ;
        protected System.Web.UI.WebControls.TextBox RemarkBox;

		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox AdjustTotalBox;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox ExamNumberBox;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink cmdExit;
		protected System.Web.UI.WebControls.Button ConfirmButton;
		protected System.Web.UI.WebControls.Button CancelButton;
		protected System.Web.UI.WebControls.RadioButton ReviewedOptionRadio;
		protected System.Web.UI.WebControls.RadioButton DegreeOptionRadio;
		protected System.Web.UI.WebControls.RadioButton AnnualOptionRadio;
		protected Wuqi.Webdiyer.AspNetPager pager;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				// Runs only on the first request. Postbacks keep control state and rely on the
				// change handlers below, so rebinding here would reset the user's selections.
				BindDrop();
				BindData();
			}
		}

		/// <summary>
		/// The order matters: the college query reads the selected year, and the major query reads
		/// the selected year and college.
		/// </summary>
		private void BindDrop()
		{
			BindNd();
			BindYx();
			BindZy();
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, and turns
		/// null into an empty string. For example, O'Neil becomes O''Neil.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		private void BindNd()
		{
			Comm comm=new Comm();
			// The union merges values from both tables and drops duplicates, newest first. With
			// nothing chosen, the first item is the selected value that BindYx and BindZy then
			// read.
			string strSql="select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc";
			DataSet ds=comm.GetList(strSql);

			YearDropDown.DataSource=ds.Tables[0].DefaultView;
			YearDropDown.DataTextField="nd";
			YearDropDown.DataValueField="nd";
			YearDropDown.DataBind();
		}

		private void BindYx()
		{
			Comm comm=new Comm();
			string strSql;
			// A user with a college in session sees only the colleges matching it through like,
			// and gets no placeholder, so their own college is selected. Other users see every
			// college for the year.
			if (Session["Zsgl_LoginUserYx"].ToString()!="")
				strSql="select * from zs_ss_yxsh where yxsh like '"+SqlText(Session["Zsgl_LoginUserYx"].ToString())+"' and nd='"+SqlText(YearDropDown.SelectedValue)+"' order by yxsh";
			else
				strSql="select * from zs_ss_yxsh where nd='"+SqlText(YearDropDown.SelectedValue)+"' order by yxsh";
			DataSet ds=comm.GetList(strSql);

			CollegeDropDown.DataSource=ds.Tables[0].DefaultView;
			CollegeDropDown.DataTextField="yxmc";
			CollegeDropDown.DataValueField="yxsh";
			CollegeDropDown.DataBind();
			if (Session["Zsgl_LoginUserYx"].ToString()=="")
				CollegeDropDown.Items.Insert(0,new ListItem("--请选择--","")); 
		}

		private void BindZy()
		{
			Comm comm=new Comm();
			// While the placeholder college is selected its value is empty, so only rows whose
			// yxsh is empty match.
			string strSql="select zydm,zymc from zs_ss_zydm where nd='"+SqlText(YearDropDown.SelectedValue)+"' and yxsh='"+SqlText(CollegeDropDown.SelectedValue)+"' order by zydm";
			DataSet ds=comm.GetList(strSql);

			MajorDropDown.DataSource=ds.Tables[0].DefaultView;
			MajorDropDown.DataTextField="zymc";
			MajorDropDown.DataValueField="zydm";
			MajorDropDown.DataBind();
			// The empty-valued placeholder makes BuildSql skip the major filter.
			MajorDropDown.Items.Insert(0,new ListItem("--请选择--","")); 
		}

		private void BindData()
		{
            Comm comm = new Comm();
            // Loads every matching row. Paging happens in the DataGrid, not in SQL, so the row
            // count below is the full total.
            DataSet ds = comm.GetList(BuildSql());

            lblNum.Text = "共:" + ds.Tables[0].Rows.Count + "人";
            //每页显示的条数
            dgData.PageSize = 10;
            pager.PageSize = 10;

            //记录总数
            pager.RecordCount = ds.Tables[0].Rows.Count;

            //把控件的属性赋给内部属性
            pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["PageKstjxsmdcx_ss"], "1").ToString());
            //在原有的基础上增加几个字段
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";

            // The sort text is either a column expression or that expression plus " desc", as set
            // by dgData_SortCommand.
            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["SortKstjxsmdcx_ss"], "").ToString();
            // Session holds a 1-based page and the DataGrid is 0-based, hence the -1. With no page
            // stored, the default "1" gives index 0.
            dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["PageKstjxsmdcx_ss"], "1").ToString()) - 1;
            dgData.DataSource = ds.Tables[0].DefaultView;
            try
            {
                // Binding can fail when the stored page is beyond the new result. For example,
                // page 5 is stored but a narrower filter leaves 23 rows, which is 3 pages. The
                // retry binds the last page instead.
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }

			// Each checked radio sets the column set that fits its query. Because the three checks
			// are independent, if more than one were checked the last one would win.
			if (ReviewedOptionRadio.Checked)
			{
				dgData.Columns[2].Visible=true;
				dgData.Columns[3].Visible=false;
				dgData.Columns[4].Visible=false;
				dgData.Columns[5].Visible=false;
				dgData.Columns[6].Visible=true;
				dgData.Columns[7].Visible=true;


			}
			if (DegreeOptionRadio.Checked)
			{
				dgData.Columns[2].Visible=false;
				dgData.Columns[3].Visible=true;
				dgData.Columns[4].Visible=true;
				dgData.Columns[5].Visible=true;
				dgData.Columns[6].Visible=false;
				dgData.Columns[7].Visible=false;
			}
			if (AnnualOptionRadio.Checked)
			{
				dgData.Columns[2].Visible=false;
				dgData.Columns[3].Visible=false;
				dgData.Columns[4].Visible=true;
				dgData.Columns[5].Visible=true;
				dgData.Columns[6].Visible=true;
				dgData.Columns[7].Visible=true;
			}
		}

		private string BuildSql()
		{
			string strSql="";
			// Builds the name column as a link that opens the registration page for the row's bmh
			// in a new window. Quotes are doubled because the whole fragment is a SQL string
			// literal.
			strSql="select a.nd,'<a href=# onclick=javascript:window.open(''../Retest/RegistrationEditPage.aspx?id='+a.bmh+'&Action=view'','''','''') >'";
			// Escapes the name in SQL before wrapping it in the link. The ampersand is replaced
			// first so the entities added by the later replaces are not escaped again.
			strSql=strSql+"+replace(replace(replace(replace(replace(a.xm,'&','&amp;'),'<','&lt;'),'>','&gt;'),'\"','&quot;'),'''','&#39;')+'</a>' xm,";
			// In reviewed mode the tjksbh value is aliased as ksbh, so the grid binds one column
			// name in every mode.
			if (ReviewedOptionRadio.Checked)
				strSql=strSql+"a.tjksbh as ksbh,";
			else
				strSql=strSql+" a.ksbh,";
			// Each display name comes from a scalar subquery on a code table, so a code with no
			// match yields NULL rather than dropping the row.
			strSql=strSql+"ybkdw=(select yxmc from dm_gdyxdw where yxdm=a.bkdwdm),";
			strSql=strSql+"tjdw=(select yxmc from dm_gdyxdw where yxdm=a.tjdwdm),";
			strSql=strSql+"xsmc=(select xsmc from py_xs where xsbh=a.yxsm),";
			strSql=strSql+"zymc=(select mc from py_zy where zydm=a.bkzydm),";
			strSql=strSql+"tjyx=(select xsmc from py_xs where xsbh=a.tjyxsm),";
			strSql=strSql+"tjzy=(select mc from py_zy where zydm=a.tjzydm),";
			strSql=strSql+"bklb=(select bklb from dm_bklbm where bklbm=a.bklbm),";
			strSql=strSql+"ksly=(select ksly from dm_ksly where kslym=a.kslym)";
		
			// The constant true condition lets every optional filter below start with " and".
			strSql=strSql+" from zs_ss_tjxxb a where 1=1";

			if (YearDropDown.SelectedValue!="")
				strSql=strSql+" and a.nd='"+SqlText(YearDropDown.SelectedValue)+"'";
			if (CollegeDropDown.SelectedValue!="")
				strSql=strSql+" and a.tjyxsm='"+SqlText(CollegeDropDown.SelectedValue)+"'";
			if (MajorDropDown.SelectedValue!="")
				strSql=strSql+" and a.tjzydm='"+SqlText(MajorDropDown.SelectedValue)+"'";

			// isnull turns missing flags into '0', so rows with NULL flags are excluded rather
			// than compared as unknown.
			if (ReviewedOptionRadio.Checked)
				strSql=strSql+" and isnull(a.drbj,'0')='1' and isnull(a.shbj,'0')='2'";

			if (DegreeOptionRadio.Checked)
				strSql=strSql+" and isnull(a.xwdcbj,'0')='1'";

			if (AnnualOptionRadio.Checked)
				strSql=strSql+" and isnull(a.xndcbj,'0')='1' and isnull(a.shbj,'0')='2'";

			// One box serves two searches: an exact match on ksbh, or any part of the name.
			if (ExamNumberBox.Text.Trim()!="")			//按考生号或姓名
				strSql=strSql+" and (a.ksbh='"+SqlText(ExamNumberBox.Text)+"' or a.xm like '%"+SqlText(ExamNumberBox.Text)+"%')";
			
			strSql=strSql+"order by a.tjyxsm,a.tjzydm,a.ksbh";
			return strSql;
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

			// Header, footer and pager rows have a negative ItemIndex, so only data rows get the
			// hover colours. This handler is also attached to ItemDataBound.
			if (e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");	//当鼠标停留时更改背景色
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");	//当鼠标移开时还原背景色
			}
			
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first, so the Load handler and the control events are
			// attached before the base class raises Init to the page.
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
			this.ReviewedOptionRadio.CheckedChanged += new System.EventHandler(this.rdo1_CheckedChanged);
			this.DegreeOptionRadio.CheckedChanged += new System.EventHandler(this.rdo2_CheckedChanged);
			this.AnnualOptionRadio.CheckedChanged += new System.EventHandler(this.rdo3_CheckedChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			
			this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
			

		}
		#endregion
		
		private void dgData_PageIndexChanged(object source,System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid reports a 0-based index and session stores a 1-based page, so 2 becomes
			// 3 here and BindData subtracts 1 again.
			Session["PageKstjxsmdcx_ss"]=e.NewPageIndex+1;
			BindData();
		}
		
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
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


		/// <summary>
		/// Rebuilds the college list and then the major list, because the major query reads the new
		/// college selection. The grid is not rebound until another event calls BindData.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// AspNetPager already counts from 1, so its index is stored without adjustment.
			Session["PageKstjxsmdcx_ss"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{

			// Strips both arrow images from every header first, so only the column clicked now
			// shows an arrow.
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","");
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// Clicking the same column twice toggles the direction. Session "xm" matches the click
			// and becomes "xm desc". A third click sees "xm desc" differ from "xm" and resets to
			// ascending.
			if (Tools.IsNull(Session["SortKstjxsmdcx_ss"],"").ToString()==e.SortExpression)
			{
				Session["SortKstjxsmdcx_ss"]=Session["SortKstjxsmdcx_ss"]+" desc";
				for(int i=0;i<dgData.Columns.Count;i++)
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			}
			else
			{
				Session["SortKstjxsmdcx_ss"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}
			// Rebinds with the new sort text, which BindData applies to the DataView before
			// paging.
			BindData();
		}

		private string GetChkID()
		{
			int i=0;
			string strChkID="";
			for(i=0;i<dgData.Items.Count;i++)
			{
				DataGridItem Item=dgData.Items[i];
				CheckBox chkSel=(CheckBox)Item.FindControl("chkSel");
				if (chkSel.Checked) 
					strChkID=strChkID+Item.Cells[1].Text+",";
			}
			if (strChkID!="") 
				strChkID=strChkID.Substring(0,strChkID.Length-1);

			return strChkID;
		}
		private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}


		/// <summary>
		/// The three radios each rebind the grid, because BuildSql and the column visibility both
		/// depend on which one is checked.
		/// </summary>
		private void rdo1_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdo2_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdo3_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

	

	}
}
