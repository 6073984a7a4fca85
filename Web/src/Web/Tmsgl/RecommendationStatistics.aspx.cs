/*
 * Shows recommendation statistics per year and college in a paged, sortable DataGrid. On first
 * load, BindDrop fills the year and college lists. BindData then runs the stored procedure p_tmstj
 * with the chosen year and college, sending % for an empty choice. The 1-based current page and
 * the sort expression live in Session under pagetmstj_ss and sorttmstj_ss. Every handler only
 * updates that state and calls BindData again, which reapplies it. Changing the year rebuilds only
 * the college list; the grid refreshes when Image3 is clicked.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;
using Wuqi.Webdiyer;

namespace Web.Tmsgl
{
	/// <summary>
	/// RecommendationStatistics 的摘要说明。
	/// </summary>
	public class RecommendationStatistics : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;

		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox BachelorTotalBox;
		protected System.Web.UI.WebControls.TextBox BachelorCountBox;
		protected System.Web.UI.WebControls.TextBox MasterTotalBox;
		protected System.Web.UI.WebControls.TextBox MasterCountBox;
		protected System.Web.UI.WebControls.TextBox RecruitTotalBox;
		protected System.Web.UI.WebControls.TextBox ResearchTotalFullBox;
		protected System.Web.UI.WebControls.TextBox ResearchCountFullBox;
		protected System.Web.UI.WebControls.TextBox ResearchTotalBox;
		protected System.Web.UI.WebControls.TextBox ResearchCountBox;
		protected System.Web.UI.WebControls.TextBox TeamCountFullBox;
		protected System.Web.UI.WebControls.TextBox StandardTotalBox;
		protected System.Web.UI.WebControls.TextBox TeamStudentBox;
		protected System.Web.UI.WebControls.TextBox StandardBox;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox TeamTotalBox;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.RadioButton ChoiceOneRadio;
		protected System.Web.UI.WebControls.RadioButton ChoiceTwoRadio;
		protected System.Web.UI.WebControls.CheckBox ExemptionCheck;
		protected System.Web.UI.WebControls.DropDownList ExamMethodDropDown;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.HyperLink Hyperlink1;
		protected System.Web.UI.WebControls.HyperLink Hyperlink3;

		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.Label RecordCountLabel;
		protected System.Web.UI.WebControls.Label DetailCountLabel;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit BirthDateBox;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			BindNd();
			BindYx();
		}
		private void BindNd()
		{
			// UNION drops duplicates across both sources, and ORDER BY uses the first select's
			// column name nd, putting the newest year first; a placeholder with an empty value
			// then goes on top.
			YearDropDown.DataSource = new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			YearDropDown.DataTextField = "nd";
			YearDropDown.DataValueField = "nd";
			YearDropDown.DataBind();
			YearDropDown.Items.Insert(0,new ListItem("--请选择--",""));		
		}
		private void BindYx()
		{
			// A user tied to a college sees only colleges whose code matches that session value
			// through LIKE and gets no placeholder. Users without one see every college of the
			// year plus a placeholder whose empty value BindData treats as all.
			if(Session["Zsgl_LoginUserYx"].ToString()!="")
			{
				CollegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString().Replace("'","''") + "' and nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField = "yxmc";
				CollegeDropDown.DataValueField = "yxsh";
				CollegeDropDown.DataBind();
			}
			else
			{
				CollegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where nd='"+YearDropDown.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField = "yxmc";
				CollegeDropDown.DataValueField = "yxsh";
				CollegeDropDown.DataBind();
			}
			if(Session["Zsgl_LoginUserYx"].ToString()=="")
				CollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));		
		}
		private void BindData()
		{
			SqlParameter[] parms = new SqlParameter[2];
			parms[0] = new SqlParameter("@nd",SqlDbType.VarChar);
			parms[1] = new SqlParameter("@yxsh",SqlDbType.VarChar);
			// An empty selection, i.e. the placeholder, is sent as % rather than an empty string.
			if(YearDropDown.SelectedValue=="")
				parms[0].Value = "%";
			else
				parms[0].Value = this.YearDropDown.SelectedValue;
			if(CollegeDropDown.SelectedValue=="")
				parms[1].Value = "%";
			else
				parms[1].Value = this.CollegeDropDown.SelectedValue;
			//每页多少条记录
			DataSet dataSet=new Comm().ExecuteStored("p_tmstj",parms);
			// The grid and the pager share 15 rows per page so their page counts agree, e.g. 47
			// rows give 4 pages.
			dgData.PageSize=15;//每页显示的记录数
			pager.PageSize=dgData.PageSize;
			// RecordCount is the full result size, not the current page's, and drives the page
			// count in the info text.
			pager.RecordCount=dataSet.Tables[0].Rows.Count;
			//总共多少记录
			pager.CurrentPageIndex=int.Parse(Tools.IsNull(Session["pagetmstj_ss"],"1").ToString());
			//当前页数
			//设置一下提示信息
			pager.CustomInfoText="记录总数："+
				"<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>"+
				" 总页数："+
				"<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>"+
				" 当前页："+
				"<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>"+
				" 每页："+
				"<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>"+"条记录";
			//排序
			dataSet.Tables[0].DefaultView.Sort=Tools.IsNull(Session["sorttmstj_ss"],"").ToString();
			//dgData的每页数据翻页数，
			//绑定数据源到控件，现在是dataGrid
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["pagetmstj_ss"],"1").ToString())-1;
			// The grid index set just above is the 1-based session page minus one, because
			// DataGrid pages are zero-based; e.g. stored page 3 becomes index 2. The view is
			// sorted by the session expression first, so pages follow the sorted order.
			dgData.DataSource =dataSet.Tables[0].DefaultView;
			// DataGrid throws when the page index lies past the last page, e.g. page 5 remembered
			// but a new filter leaves 20 rows, only 2 pages. The catch then moves to the last page
			// and binds again.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			// Items.Count counts only rows on the displayed page, e.g. 47 rows on page 4 give 2.
			RecordCountLabel.Text = "列表记录总数："+dgData.Items.Count.ToString();
		}
		
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
			// highlight.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");		
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");	
			}
		
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid index is zero-based, so one is added to keep the session value 1-based.
			Session["pagetmstj_ss"]=e.NewPageIndex+1;
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager already reports the 1-based page BindData expects, so it is stored
			// unchanged.
			Session["pagetmstj_ss"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Arrows from any earlier sort are stripped from every header first, so only one
			// column shows an arrow.
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// A click on the column now sorted ascending switches it to descending. Any other
			// click sorts ascending, including one on a column sorted descending, because the
			// stored value ending in desc no longer matches. E.g. xm, then xm desc, then xm again.
			if (Tools.IsNull(Session["sorttmstj_ss"],"").ToString()==e.SortExpression)
			{
				Session["sorttmstj_ss"]=Session["sorttmstj_ss"]+" desc";
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["sorttmstj_ss"]=e.SortExpression;
				for(int i=0;i<dgData.Columns.Count;i++)
				{
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			// Rebinding applies the new sort and keeps the page stored in Session.
			BindData();
		}

		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Only the college list is rebuilt for the new year; the grid keeps its data until
		/// BindData runs again.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
		}
		

	}
}
