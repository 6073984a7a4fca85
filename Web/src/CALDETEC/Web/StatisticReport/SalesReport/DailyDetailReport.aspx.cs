/*
 * Builds a monthly sales detail grid for one project, where each building appears as a group of
 * three columns. On every request Page_Load reads the chosen project and month, fetches a
 * DataTable from SaleReportDB, stores it in DailyReport and passes it to DataBoundGrid, which adds
 * grid columns to match the table and binds it. During binding, dgdReport_ItemCreated reads
 * DailyReport to turn the pager row into a band of building names, so DailyReport must be set
 * before any bind. The first visit also fills the project list and defaults the year and month.
 */
namespace CALDETEC.Web.StatisticReport.SalesReport
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using CALDETEC.Common;
	using CALDETEC.Common.Data ; 
	using CALDETEC.DataAccess ;
	using CALDETEC.Common.PageBase ;
	using CALDETEC.Common.Debug ;

	/// <summary>
	/// 日销售明细表
	/// </summary>
	public class DailyDetailReport : PageBase
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtYear;
		protected System.Web.UI.WebControls.Label tfrc;
		protected System.Web.UI.WebControls.DropDownList ddlMonth;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
        protected System.Web.UI.WebControls.ImageButton ImageButton2;
		protected System.Web.UI.WebControls.Label lblReportTitle;
		protected System.Web.UI.WebControls.Label lblReportName;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		
		/// <summary>
		/// Holds the latest query result. dgdReport_ItemCreated reads it during DataBind, so it
		/// must be assigned before any bind or that handler dereferences null.
		/// </summary>
		private DataTable DailyReport ;
		//标志第一次表格列被创合。
		protected bool  m_bFirstTime = true ;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// The project list, year and month are set only on the first visit, so postbacks
				// keep the user's choices.
				ddlProjectBind(nGetCompanyID());
			}
			// Falls back to project 12 when the list has no selected item.
			int nProjectID = 12;
			if(this.ddlProject.SelectedIndex >= 0)
				nProjectID = int.Parse(this.ddlProject.SelectedItem.Value);//项目
			//取销售统计月
			DateTime staticsDate=DateTime.Parse(this.txtYear.Text+"-"+this.ddlMonth.SelectedItem.Value+"-1");
			//显示数据列表
			//报表3：日销售明细表
			SaleReportDB dailyRpt=new SaleReportDB();
			// Runs on every request, including postbacks, so the dynamic columns are rebuilt
			// before any button handler runs.
			DailyReport=dailyRpt.GetDailyDetailRpt( nProjectID, staticsDate ) ;

			//绑定数据列表
			DataBoundGrid(DailyReport);
		}
		#region Web 窗体设计器生成的代码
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
			this.dgdReport.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgdReport_ItemCreated);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Page_Load has already queried with the posted selections in this same postback, so this
		/// handler repeats the query and binds a second time.
		/// </summary>
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nProjectID = 12;
			if(this.ddlProject.SelectedIndex >= 0)
				nProjectID = int.Parse(this.ddlProject.SelectedItem.Value);//项目
			//取销售统计月
			DateTime staticsDate=DateTime.Parse(this.txtYear.Text+"-"+this.ddlMonth.SelectedItem.Value+"-1");
			//显示数据列表
			//报表3：日销售明细表
			SaleReportDB dailyRpt=new SaleReportDB();
			DataTable daily = dailyRpt.GetDailyDetailRpt( nProjectID, staticsDate ) ;
			// Page_Load already added the dynamic columns in this request; only rebind the data.
			DailyReport = daily;
			dgdReport.DataSource = daily ;
			dgdReport.DataBind();
		}

		/// <summary>
		/// Exports the grid as currently bound. The file name is the report name, title and date
		/// labels joined without separators.
		/// </summary>
		private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//定义导出文件名
			string strFile = lblReportName.Text + lblReportTitle.Text + lblStaticsDate.Text;
			//导出Excel
			ExportExcel.exportToExcel(Response, Server, dgdReport,strFile,"","","","");
		}

		/// <summary>
		/// Grid column 0 shows RowName, and table columns 0–2 get no group. Each later triple n,
		/// n+1, n+2 becomes the count, area and amount columns at grid positions n-2, n-1 and n.
		/// For example, a 9-column table gives groups at n=3 (grid 1–3) and n=6 (grid 4–6).
		/// </summary>
		private void DataBoundGrid( DataTable daily)
		{
			//动态设计表格的列数
			if(daily.Columns.Count>0)
			{
				//创建“楼幢名称”和其他显示文字列
				BoundColumn boundCol1=new BoundColumn();
				boundCol1.HeaderText="项目";
				boundCol1.DataField="RowName";
				boundCol1.HeaderStyle.Wrap=false;
				boundCol1.ItemStyle.Wrap=false;
				//将表格列插入
				dgdReport.Columns.AddAt(0, boundCol1);
				// Each column at index 3, 6, 9… must have two more columns after it, and its name
				// must be one leading character followed by a building number. Otherwise the
				// column lookup or int.Parse throws.
				for (int n=3; n < daily.Columns.Count; n+=3 )
				{
					BoundColumn boundCol2=new BoundColumn();
					//楼幢编号
					string nBuildingID = daily.Columns[n].ColumnName.Substring(1,daily.Columns[n].ColumnName.Length-1);
					BuildingsDB buildingdb=new BuildingsDB();
					BuildingsDetail building=buildingdb.GetBuildingsInfo(int.Parse(nBuildingID));
	                boundCol2.HeaderText="套数";
					boundCol2.DataField=daily.Columns[n].ColumnName;
					boundCol2.ItemStyle.Width=200;
					boundCol2.HeaderStyle.Wrap=false;
					boundCol1.ItemStyle.Wrap=false;
					dgdReport.Columns.AddAt( n - 2 , boundCol2);

					//创建表格列
					BoundColumn boundCol3=new BoundColumn();
					boundCol3.HeaderText="面积";
					boundCol3.DataField=daily.Columns[n+1].ColumnName;
					boundCol3.ItemStyle.Width=200;
					boundCol1.HeaderStyle.Wrap=false;
					boundCol1.ItemStyle.Wrap=false;
					dgdReport.Columns.AddAt( n - 1, boundCol3);

					//创建表格列
					BoundColumn boundCol4=new BoundColumn();
					boundCol4.HeaderText="金额";
					boundCol4.DataField=daily.Columns[n+2].ColumnName;
					boundCol4.ItemStyle.Width=200;
					boundCol4.HeaderStyle.Wrap=false;
					boundCol1.ItemStyle.Wrap=false;
					dgdReport.Columns.AddAt( n , boundCol4);
				}
			}
			dgdReport.DataSource = daily ;
			dgdReport.DataBind();
		}

		public void ddlProjectBind(int nCompanyID)
		{
			//初始化年和月
			ddlMonth.SelectedIndex = DateTime.Now.Month - 1;
			txtYear.Text = DateTime.Now.Year.ToString();

			//取项目信息
			int nRoleID = 0;
			// A missing or non-numeric session role leaves nRoleID at 0 and logs a program error
			// instead of failing the page.
			try
			{
				nRoleID = int.Parse( Session[ "nRoleID" ].ToString());
				TraceDebug.nWriteLog( (int) LogGrade.Runtime_Info, nRoleID.ToString() );
			}
			catch
			{
				TraceDebug.nWriteLog( (int) LogGrade.Program_Error, nRoleID.ToString() );
			}
			
			RealtyProjectsDB RealtyProjectsDb=new RealtyProjectsDB();
			DataTable dt = RealtyProjectsDb.GetProjects( nCompanyID, nRoleID ) ;

			// An empty result gets a placeholder row with ID "0". This keeps the list non-empty so
			// Page_Load's int.Parse of the selected value still succeeds.
			if(dt.Rows.Count==0)
			{
				DataRow newRow = dt.NewRow();
				newRow["ProjectID"]="0";
				newRow["ProjectName"]="没有项目";
				dt.Rows.InsertAt(newRow,0);
			}
			ddlProject.DataValueField = "ProjectID";
			ddlProject.DataTextField = "ProjectName";
			ddlProject.DataSource = dt;
			ddlProject.DataBind();

			//根据选择的项目显示默认项
			try
			{
				// With no project ID in the session, calling ToString on null throws, and the
				// empty catch leaves the default selection.
				ddlSelected(ddlProject, Session["nProjectID"].ToString());
			}
			catch
			{
			}

		}

		/// <summary>
		/// 根据可逻辑列表设置选择值
		/// </summary>
		/// <param name="ddlObject">绑定的列表</param>
		/// <param name="ID">设置为选择的该ID的索引号</param>
		private void ddlSelected( DropDownList ddlObject, string ID )
		{
			// An empty ID leaves the selection unchanged; otherwise the first matching item wins.
			if( ID != "" )
			{
				for( int i = 0 ; i < ddlObject.Items.Count ; i++ )
				{
					if( ID == ddlObject.Items[ i ].Value.ToString() )
					{
						// The current selection is cleared first because a DropDownList refuses to
						// have two items marked selected.
						ddlObject.SelectedIndex = -1 ;
						ddlObject.Items[ i ].Selected = true ;
						break ;
					}
				}
			}
		}

		/// <summary>
		/// Turns the pager row into a second header band, with one cell spanning three grid columns
		/// for each group of three table columns. The reused first pager cell stays blank, and each
		/// later cell shows its building's name. For example, a 9-column table yields one blank
		/// cell and two named cells.
		/// </summary>
		private void dgdReport_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//创建抬头
			
			ListItemType itemType = e.Item.ItemType;
			//判断事件触发的项是否为分页项
			if ( itemType == ListItemType.Pager && m_bFirstTime && DailyReport.Columns.Count > 0)
			{
				//标志第一次能过滤全局变量 m_bFirstTime
				/*
				 * 为表格重新设置标题。方块的表格标题是由两个标题合并的。
				 * 行标题为默认的标题，而第二行（或称第一子标题）是根据数据动态产生的。
				 * */
				for (int n=0; n < DailyReport.Columns.Count; n+=3 )
				{
					if ( n == 0 )
					{
						TableCell item = ( TableCell ) e.Item.Controls[0];
						// Removes the pager's own links so the cell can act as a header cell.
						item.Controls.Clear();
						item.MergeStyle( dgdReport.HeaderStyle );
						item.BackColor=Color.FromArgb(253, 234, 193)   ;
						item.ForeColor=Color.Black  ;
						item.ColumnSpan =  3;
						item.HorizontalAlign= HorizontalAlign.Center ;
						item.Height= Unit.Pixel(25) ;
						item.Controls.Add( new LiteralControl("") ) ;
					}
					else
					{
						//楼幢编号
						string nBuildingID = DailyReport.Columns[n].ColumnName.Substring(1,DailyReport.Columns[n].ColumnName.Length-1);
						BuildingsDB buildingdb=new BuildingsDB();
						BuildingsDetail building=buildingdb.GetBuildingsInfo(int.Parse(nBuildingID));

						//动态添新列
						TableCell item = new TableCell();
						item.MergeStyle( dgdReport.HeaderStyle );
						item.BackColor=Color.FromArgb(253, 234, 193) ;
						item.ForeColor=Color.Black  ;
						//合并列
						item.ColumnSpan =  3;
						item.HorizontalAlign = HorizontalAlign.Center;
						//设置单元格高度
						item.Height=Unit.Pixel(25);
						item.Controls.Add( new LiteralControl(building.sBuildingName) );
						e.Item.Cells.Add( item );
						
					}
				}
			}
		}
	}
}
