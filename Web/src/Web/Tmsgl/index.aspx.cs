/*
 * Shows two paged, sortable grids of results for a chosen year, faculty and programme, filled from
 * the two tables returned by the stored procedure p_nlqpmkhcx_tms. On first load only the three
 * cascading drop-down lists are filled; the grids are bound later by the search image, a drop-down
 * change, a pager click or a header sort. Each change re-runs the whole query through BindData.
 * Page number and sort expression for each grid are kept in session under separate keys, so paging
 * or sorting one grid leaves the other's state in place.
 */
using System;
using System.ComponentModel;  
using System.Data;          
using System.Web;   
using System.Web.SessionState;    
using System.Web.UI;       
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Admissions5.Component;
using Admissions5.SystemFramework;
namespace Web.Tmsgl
{
	public class pmkhcx_tms : System.Web.UI.Page
	{
		#region 声明变量及控件
		 protected System.Web.UI.WebControls.DataGrid dgData;
         protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox txtbszf;
		protected System.Web.UI.WebControls.TextBox txtbsxs;
		protected System.Web.UI.WebControls.TextBox txtmszf;
		protected System.Web.UI.WebControls.TextBox txtmsxs;
		protected System.Web.UI.WebControls.TextBox txtzsfs;
		protected System.Web.UI.WebControls.TextBox txtkyzff;
		protected System.Web.UI.WebControls.TextBox txtkyxss;
		protected System.Web.UI.WebControls.TextBox txtkyzf;
		protected System.Web.UI.WebControls.TextBox txtkyxs;
		protected System.Web.UI.WebControls.TextBox txttlxss;
		protected System.Web.UI.WebControls.TextBox txtbzz;
		protected System.Web.UI.WebControls.TextBox txttlxs;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox txttlzf;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.RadioButton rdo1;
		protected System.Web.UI.WebControls.RadioButton rdo2;
		protected System.Web.UI.WebControls.CheckBox chksftms;
		protected System.Web.UI.WebControls.DropDownList drpksfs;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.HyperLink Hyperlink1;
		protected System.Web.UI.WebControls.HyperLink Hyperlink3;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.Label lbljlzs;
		protected System.Web.UI.WebControls.Label lbljlzs1;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
		#endregion 
	
		

		#region 执行主动作
		/// <summary>
		/// The drop-downs are filled only on the first request; on postbacks they keep their items
		/// and selections through view state, and the grids are rebound only by event handlers.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
				BindDrop();
		}
		#endregion

		#region webform XT
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the Load handler and control events
			// are attached before the page raises them.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData1.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData1_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.pager1.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager1_PageChanged);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 绑定数据
		/// <summary>
		/// The order matters: BindYx reads the selected year, and BindZy reads both the year and
		/// the faculty.
		/// </summary>
		private void BindDrop()
		{
			BindNd();
			BindYx();
			BindZy();
		}

		private void BindNd()
		{
			Comm comm = new Comm();
			
			this.drpnd.DataSource=comm.GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
			// The placeholder has an empty value, which BindData treats as no filter on year.
			this.drpnd.Items.Insert(0,new ListItem ("--请选择--",""));				
		}
		
		
		private void BindYx()
		{
		    // A user whose session holds a faculty code sees only faculties matching that code
		    // (LIKE), otherwise every faculty for the year.
		    if(Session["Zsgl_LoginUserYx"].ToString()!=""){
			Comm comm = new Comm();
			
			this.drpyx.DataSource=comm.GetList("select * from zs_ss_yxsh where yxsh like '"+Session["Zsgl_LoginUserYx"].ToString().Replace("'","''")+"' and nd='"+drpnd.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
			drpyx.DataTextField="yxmc";
			drpyx.DataValueField="yxsh";
			drpyx.DataBind();
		   }
			else
			{	
			Comm comm = new Comm();
			
			this.drpyx.DataSource=comm.GetList("select * from zs_ss_yxsh where nd='"+drpnd.SelectedValue.Replace("'","''")+"' order by yxsh").Tables[0].DefaultView;
			drpyx.DataTextField="yxmc";
			drpyx.DataValueField="yxsh";
			drpyx.DataBind();
			}
		   // Only unrestricted users get the blank "select" entry; a restricted user's list starts
		   // with a real faculty, so that faculty is selected by default.
		   if(Session["Zsgl_LoginUserYx"].ToString()=="")
				


			this.drpyx.Items.Insert(0,new ListItem ("--请选择--",""));				
		}
		
		private void BindZy()
		{
			Comm comm = new Comm();
			
			// Programmes depend on both year and faculty; with a blank faculty the query matches
			// yxsh = '' only.
			this.drpzy.DataSource=comm.GetList("select zydm,zymc from zs_ss_zydm where nd='"+drpnd.SelectedValue.Replace("'","''")+"' and yxsh='"+drpyx.SelectedValue.Replace("'","''")+"' order by zydm").Tables[0].DefaultView;
			drpzy.DataTextField="zymc";
			drpzy.DataValueField="zydm";
			drpzy.DataBind();
			this.drpzy.Items.Insert(0,new ListItem ("--请选择--",""));				
		}

		private void BindData()
		{
			//存储过程参数
			SqlParameter[] parameters={
										  new SqlParameter("@nd",SqlDbType.VarChar),
										  new SqlParameter("@yxsh",SqlDbType.VarChar),
										  new SqlParameter("@zydm",SqlDbType.VarChar)
									  };
			// A blank selection is sent as "%" instead of an empty string, one check per filter.
			if (drpnd.SelectedValue=="")
				parameters[0].Value="%";
			else
				parameters[0].Value=drpnd.SelectedValue;
			if (drpyx.SelectedValue=="")
				parameters[1].Value="%";
			else
				parameters[1].Value=drpyx.SelectedValue;
			if (drpzy.SelectedValue=="")
				parameters[2].Value="%";
			else
				parameters[2].Value=drpzy.SelectedValue;

			Comm comm = new Comm ();
			// The procedure's first result table feeds dgData and pager, and the second feeds
			// dgData1 and pager1; both are read from this one call.
			DataSet ds = comm.ExecuteStored ("p_nlqpmkhcx_tms",parameters);

			dgData.PageSize=15;
			pager.PageSize=15;
			// RecordCount is set before the info text is built so that PageCount reflects the row
			// count, e.g. 31 rows at 15 per page gives 3 pages.
			pager.RecordCount=ds.Tables[0].Rows.Count;
			// The pager uses 1-based pages, read from session with "1" passed to Tools.IsNull for
			// the first visit.
			pager.CurrentPageIndex =int.Parse(Tools.IsNull(Session["pagepmtms_ss"],"1").ToString());

			pager.CustomInfoText ="记录总数："+"<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 总页数："+"<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 当前页："+"<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText +=" 每页："+"<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// The saved expression is a column name, optionally followed by " desc", as written by
			// dgData_SortCommand; it must be set on the view before binding.
			ds.Tables[0].DefaultView.Sort =Tools.IsNull(Session["sortpmtms_ss"],"").ToString();
			// The grid is 0-based, so stored page 3 becomes index 2.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["pagepmtms_ss"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			// The saved page is not reset when filters change. If the grid rejects it, for example
			// page 5 after a filter leaves 20 rows (2 pages), the catch moves to the last page
			// (index 1) and binds again.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			// Items.Count counts only the rows on the current page, not the whole result.
			lbljlzs.Text = "录取列表记录总数："+dgData.Items.Count;
			dgData1.PageSize=15;
			pager1.PageSize=15;
			// Same steps as for the first grid, using the second table and the session keys ending
			// in "1".
			pager1.RecordCount=ds.Tables[1].Rows.Count;
			pager1.CurrentPageIndex =int.Parse(Tools.IsNull(Session["pagepmtms_ss1"],"1").ToString());

			pager1.CustomInfoText ="记录总数："+"<font color='blue'><b>"+pager1.RecordCount.ToString()+"</b></font>";
			pager1.CustomInfoText +=" 总页数："+"<font color='blue'><b>"+pager1.PageCount.ToString()+"</b></font>";
			pager1.CustomInfoText +=" 当前页："+"<font color='red'><b>"+pager1.CurrentPageIndex.ToString()+"</b></font>";
			pager1.CustomInfoText +=" 每页："+"<font color='blue'><b>"+pager1.PageSize.ToString()+"</b></font>条记录";			
			ds.Tables[1].DefaultView.Sort =Tools.IsNull(Session["sortpmtms_ss1"],"").ToString();
			dgData1.CurrentPageIndex=int.Parse(Tools.IsNull(Session["pagepmtms_ss1"],"1").ToString())-1;
			dgData1.DataSource=ds.Tables[1].DefaultView;
			try
			{
				dgData1.DataBind();
			}
			catch
			{
				dgData1.CurrentPageIndex=dgData1.PageCount-1;
				dgData1.DataBind();
			}
			// Counts only the rows shown on the current page of the second grid.
			lbljlzs1.Text = "落选列表记录总数："+dgData1.Items.Count;
		}
	
		//DataGrid

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
			// colour.
			if (e.Item.ItemIndex>=0)
			{
				//当鼠标停留时更改背景色
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}		
		}

		private void dgData1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex>=0)
			{
				//当鼠标停留时更改背景色
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}		
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Stores the page number for BindData to read back, since BindData takes no arguments.
			Session["pagepmtms_ss"]=e.NewPageIndex;
			BindData();
		}
		private void dgData1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["pagepmtms_ss1"]=e.NewPageIndex;
			BindData();
		}
		#endregion

		/// <summary>
		/// The programme list is rebuilt first because it depends on the new faculty, and BindData
		/// then reads that list's default selection.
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

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// e.NewPageIndex is 1-based here, matching what BindData expects in session.
			Session["pagepmtms_ss"]=e.NewPageIndex;
			BindData();
		}

		#region DataGrid 排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//去掉所有header中的排序标记
			for (int i=0;i<dgData.Columns.Count ;i++)
			{
				// Every header is stripped of both arrow images before one is added again, so at
				// most one column shows a marker.
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText
					.Replace("<img src='../images/down_arrow.gif' border=0>","")
					.Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// Clicking the same column twice toggles direction. Stored "nd" plus a click on "nd"
			// gives "nd desc"; a third click compares "nd desc" to "nd", finds no match and stores
			// plain "nd" again.
			if ((Tools.IsNull(Session["sortpmtms_ss"],"")).ToString() == e.SortExpression)
			{
				Session["sortpmtms_ss"]=Session["sortpmtms_ss"]+" desc";
				//添加表示当前排序列的标记
				for (int i=0;i<dgData.Columns.Count ;i++)
				{
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						// The down arrow marks descending order, and the up arrow below marks
						// ascending.
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}

			else
			{
				Session["sortpmtms_ss"]=e.SortExpression;
				//添加表示当前排序列的标记
				for (int i=0;i<dgData.Columns.Count ;i++)
				{
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			// BindData reapplies the new sort to the view; the grid keeps its saved page number.
			BindData();
		}

		/// <summary>
		/// Mirrors dgData_SortCommand but keeps its own session key, so each grid sorts on its own.
		/// </summary>
		private void dgData1_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//去掉所有header中的排序标记
			for (int i=0;i<dgData1.Columns.Count ;i++)
			{
				dgData1.Columns[i].HeaderText=dgData1.Columns[i].HeaderText
					.Replace("<img src='../images/down_arrow.gif' border=0>","")
					.Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			if ((Tools.IsNull(Session["sortpmtms_ss1"],"")).ToString() == e.SortExpression)
			{
				Session["sortpmtms_ss1"]=Session["sortpmtms_ss1"]+" desc";
				//添加表示当前排序列的标记
				for (int i=0;i<dgData1.Columns.Count ;i++)
				{
					if (dgData1.Columns[i].SortExpression==e.SortExpression)
					{
						dgData1.Columns[i].HeaderText=dgData1.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}

			else
			{
				Session["sortpmtms_ss1"]=e.SortExpression;
				//添加表示当前排序列的标记
				for (int i=0;i<dgData1.Columns.Count ;i++)
				{
					if (dgData1.Columns[i].SortExpression==e.SortExpression)
					{
						dgData1.Columns[i].HeaderText=dgData1.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData();
		}

		#endregion

		/// <summary>
		/// The search image is the only action here that binds the grids without changing a filter,
		/// page or sort.
		/// </summary>
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void pager1_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Saves the second grid's page under its own key before rebinding both grids.
			Session["pagepmtms_ss1"]=e.NewPageIndex;
			BindData();
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the year reloads the faculties and programmes for that year.
			BindYx();
			// Runs after BindYx because it reads the faculty that BindYx has just selected; the
			// grids are not refreshed until another action calls BindData.
			BindZy();
		}
}
}
