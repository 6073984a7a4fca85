/*
 * Shows one sales discount's details and lets the user choose which rooms, projects, regions,
 * periods or buildings it covers. On first load it copies the discount fields from the request
 * into text boxes. It then fills the project, region, period and building drop-downs in a cascade,
 * each level seeded by the first item of the level above. The text boxes txtNo and txtROP carry
 * the chosen scope across postbacks, and the drop-down handlers read them to rebuild the checkbox
 * list and its caption. Ticking checkboxes rebuilds the save iframe so that it carries the
 * selected IDs, the scope code and the discount and activity IDs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using CALDETEC.BusinessRules;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.MarketingManage
{
	public class MarketingRoomDiscount : PageBase
	{
		protected System.Web.UI.WebControls.RadioButton rbAllBuilding;
		protected System.Web.UI.WebControls.RadioButton rbAllPeriod;
		protected System.Web.UI.WebControls.RadioButton rbAllRegion;
		protected System.Web.UI.WebControls.DropDownList ddlBuilding;
		protected System.Web.UI.WebControls.DropDownList ddlPeriod;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.RadioButton rbtDefault;
		protected System.Web.UI.WebControls.Table tblSales;

		protected System.Web.UI.WebControls.TextBox txtnDiscountID;
		protected System.Web.UI.WebControls.TextBox txtTitle;
		protected System.Web.UI.WebControls.TextBox txtDiscription;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtDiscount;
		protected System.Web.UI.WebControls.TextBox txtProdIDlst;
		protected System.Web.UI.WebControls.Label lblSaveRoomEntity;
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.Label lblRegion;
		protected System.Web.UI.WebControls.Label lblPeriod;
		protected System.Web.UI.WebControls.Label lblBuilding;
		protected System.Web.UI.WebControls.Label lblBuildingActiveX;
		protected System.Web.UI.WebControls.Label lblContent;
		protected System.Web.UI.WebControls.RadioButton rbAllProject;
		protected System.Web.UI.WebControls.Button Button1;
		
		protected System.Web.UI.WebControls.Panel pnlBuildTable;
		protected System.Web.UI.WebControls.CheckBoxList cklstProduct;
		
		protected System.Web.UI.WebControls.Panel pnlProdTable;
		/// <summary>
		/// Scope code: 1 specific rooms, 2 all projects, 3 all regions, 4 all periods, 5 all
		/// buildings. The radio handlers set it, SetLst switches on it, and it is sent to the save
		/// page as nEntity.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtNo;
		/// <summary>
		/// Holds "1" when the building list was loaded by region and "2" when it was loaded by
		/// period. Only the drop-down handlers set it, and SetLst case 5 picks its caption from it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtROP;
		protected System.Web.UI.WebControls.TextBox txtnMarkingActivityID;
		protected System.Web.UI.WebControls.ImageButton ibtQuery;


		/// <summary>
		/// On the first request, loads the discount fields and the drop-down cascade. On every
		/// request, rebuilds the summary table and the room-picker iframe.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// These parameters are required: unlike sProdIDlst, they are not null-checked, so
				// a missing key makes ToString throw.
				txtnDiscountID.Text = Request.Params["nSaleDiscountID"].ToString();
				txtTitle.Text = Request.Params["sSalesDisTitle"].ToString();
				txtDiscription.Text = Request.Params["sSalesDisDiscript"].ToString();
				txtStartDate.Text = Request.Params["sSalesTimeFm"].ToString();
				txtEndDate.Text = Request.Params["sSalesTimeTo"].ToString();
				txtDiscount.Text = Request.Params["sSalesDis"].ToString();
				txtnMarkingActivityID.Text = Request.Params["nMarkingActivityID"].ToString();
				if (Request.Params["sProdIDlst"] != null)
					txtProdIDlst.Text = Request.Params["sProdIDlst"].ToString();

				// Request values take precedence over nGetCompanyID; int.Parse throws if the value
				// is not an integer.
				int nCompanyID;
				if (Request.Params["nCompanyID"] != null)
					nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
				else
					nCompanyID = int.Parse(nGetCompanyID().ToString());

				ListAllProject(nCompanyID);
                        
				// Region and period lists are loaded only for a non-negative project value, so a
				// negative value leaves them empty.
				if (ddlProject.SelectedItem != null && int.Parse(ddlProject.SelectedItem.Value) > -1)
				{
					ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));
					ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));
					lblContent.Text = ddlProject.SelectedItem.Text + "楼盘表";
				}
				// Region wins over period. For example, with regions present the buildings come
				// from the first region's ID, and the first period is used only when there is no
				// region.
				if (ddlRegion.Items.Count > 0 && int.Parse(ddlRegion.SelectedItem.Value) > -1)
					ListAllBuildings(1, int.Parse(ddlRegion.SelectedItem.Value));
				else if (ddlPeriod.Items.Count > 0 && int.Parse(ddlPeriod.SelectedItem.Value) > -1)
					ListAllBuildings(2, int.Parse(ddlPeriod.SelectedItem.Value));
                
				// Initial save frame carries only the activity ID;
				// cklstProduct_SelectedIndexChanged replaces it once items are ticked.
				lblSaveRoomEntity.Text = "<IFRAME id='MarketingSaveRoomEntity' style='CLEAR: none; DISPLAY: inline' name='MarketingSaveRoomEntity' align='left' src='MarketingSaveRoomEntity.aspx?nMarkingActivityID=" + UrlParam(txtnMarkingActivityID.Text) + "' frameBorder='no' scrolling='no' width='135' height='50'></IFRAME>";
			}
            
			// Runs on postbacks too, because rows added to a Table in code are not kept in view
			// state and would vanish otherwise.
			SetLabel();
			// Rebuilt on every request from the current project value; Page_Load runs before the
			// change handlers, so ddlProject_SelectedIndexChanged can overwrite it later in the
			// same request.
			if (ddlProject.SelectedItem != null)
				lblBuildingActiveX.Text = "<IFRAME id='ActiveX' style='CLEAR: none; DISPLAY: inline' name='ActiveX' align='top'  frameBorder='no' width='100%' scrolling='no' height='100%' src='../Sales/ActiveX.aspx?nControlID=6&nProjectID=" + UrlParam(ddlProject.SelectedItem.Value) + "&nDiscountID=" + UrlParam(txtnDiscountID.Text) + "&nMarkingActivityID=" + UrlParam(txtnMarkingActivityID.Text) + "'></IFRAME>" ;
		}

		/// <summary>
		/// Values are URL-encoded for the query string, then attribute-encoded because the URL sits
		/// inside a single-quoted src attribute of raw HTML. For example, "a b&amp;c" becomes
		/// "a+b%26c".
		/// </summary>
		private static string UrlParam(string sValue)
		{
			return HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(sValue));
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the event handlers before base.OnInit; CALDETEC_PageInit
		/// runs only after both.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
            
			CALDETEC_PageInit(this); 
		}
        
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.rbtDefault.CheckedChanged += new System.EventHandler(this.rbtDefault_CheckedChanged);
			this.rbAllProject.CheckedChanged += new System.EventHandler(this.rbAllProject_CheckedChanged);
			this.rbAllRegion.CheckedChanged += new System.EventHandler(this.rbAllRegion_CheckedChanged);
			this.rbAllPeriod.CheckedChanged += new System.EventHandler(this.rbAllPeriod_CheckedChanged);
			this.rbAllBuilding.CheckedChanged += new System.EventHandler(this.rbAllBuilding_CheckedChanged);
			this.cklstProduct.SelectedIndexChanged += new System.EventHandler(this.cklstProduct_SelectedIndexChanged);
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
			this.ddlPeriod.SelectedIndexChanged += new System.EventHandler(this.ddlPeriod_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Appends ten one-cell rows, a caption row followed by a value row for each of title,
		/// description, start date, end date and discount. Values are HTML-encoded because cell
		/// Text is written to the page as raw markup.
		/// </summary>
		private void SetLabel()	//动态生成控制台项目信息列表
		{
			TableRow row = new TableRow();

			TableCell cell = new TableCell();
			cell.Width = Unit.Pixel(155);
			cell.Text = "促销活动主题";
			cell.Wrap = true;
			row.Cells.Add(cell);
			tblSales.Rows.Add(row);

			row = new TableRow();
			cell = new TableCell();
			cell.Width = Unit.Pixel(155);
			cell.Text = "&nbsp&nbsp" + HttpUtility.HtmlEncode(txtTitle.Text);
			cell.Wrap = true;
			row.Cells.Add(cell);
			tblSales.Rows.Add(row);
			
			row = new TableRow();
			cell = new TableCell();
			cell.Width = Unit.Pixel(155);
			cell.Text = "促销活动描述";
			cell.Wrap = true;
			row.Cells.Add(cell);
			tblSales.Rows.Add(row);
            
			row = new TableRow();
			cell = new TableCell();
			cell.Width = Unit.Pixel(155);
			cell.Text = "&nbsp&nbsp" + HttpUtility.HtmlEncode(txtDiscription.Text);
			cell.Wrap = true;
			row.Cells.Add(cell);
			tblSales.Rows.Add(row);
            
			
			row = new TableRow();
			cell = new TableCell();
			cell.Width = Unit.Pixel(155);
			cell.Text = "促销开始日期";
			cell.Wrap = true;
			row.Cells.Add(cell);
			tblSales.Rows.Add(row);
			row = new TableRow();
			cell = new TableCell();
			cell.Width = Unit.Pixel(155);
			cell.Text = "&nbsp&nbsp" + HttpUtility.HtmlEncode(txtStartDate.Text);
			cell.Wrap = true;
			row.Cells.Add(cell);
			tblSales.Rows.Add(row);
			
			row = new TableRow();
			cell = new TableCell();
			cell.Width = Unit.Pixel(155);
			cell.Text = "促销结束日期";
			cell.Wrap = true;
			row.Cells.Add(cell);
			tblSales.Rows.Add(row);
			row = new TableRow();
			cell = new TableCell();
			cell.Width = Unit.Pixel(155);
			cell.Text = "&nbsp&nbsp" + HttpUtility.HtmlEncode(txtEndDate.Text);
			cell.Wrap = true;
			row.Cells.Add(cell);
			tblSales.Rows.Add(row);
			
			row = new TableRow();
			cell = new TableCell();
			cell.Width = Unit.Pixel(155);
			cell.Text = "折扣率";
			cell.Wrap = true;
			row.Cells.Add(cell);
			tblSales.Rows.Add(row);
			row = new TableRow();
			cell = new TableCell();
			cell.Width = Unit.Pixel(155);
			cell.Text = "&nbsp&nbsp" + HttpUtility.HtmlEncode(txtDiscount.Text);
			cell.Wrap = true;
			row.Cells.Add(cell);
			tblSales.Rows.Add(row);
		}

		#region 界面Lst 对应的数据绑定
		/// <summary>
		/// 参数:公司ID
		/// 返回值:是否绑定了数据
		/// 方法说明:绑定公司下的所有项目
		/// </summary>
		private bool ListAllProject(int nCompanyID)
		{
			// Stays false unless at least one project is bound; on an empty result the list is
			// left cleared with no selected item.
			bool nResult=false;
			ddlProject.Items.Clear();
            
			string [] sColumns = new string[2];
			string [] sKeys = new string[1];
			string [] sValues = new string[1];

			sColumns[0]="nProjectID";
			sColumns[1]="sProjectName";
			sKeys[0]="nCompanyID";
			// The value string carries the operator as well as the operand; for example, company
			// 12 gives " = 12" against key nCompanyID.
			sValues[0]= " = "+nCompanyID.ToString();

			TraceDebug.nWriteLog(0,"项目：小区:界面层","ListAllProject",sColumns);
			TraceDebug.nWriteLog(0,"项目：小区:界面层","ListAllProject",sKeys);
			TraceDebug.nWriteLog(0,"项目：小区:界面层","ListAllProject",sValues);
			
			DataAccess.RealtyProjectsDB dbProject = new CALDETEC.DataAccess.RealtyProjectsDB();
			RealtyProjectsDetail[] ProjectDetail = 
				dbProject.GetRealtyProjectsInfo(sColumns,
				sKeys,sValues);
			
			TraceDebug.nWriteLog(0,"项目：小区:界面层","ListAllProject",ProjectDetail,typeof(RealtyProjectsDetail));

			DataTable dtProject=new DataTable();
			if((ProjectDetail!=null) && (ProjectDetail.Length>0))
			{
				dtProject=ArraryToDataTable.rConvertArraryToDataTable(ProjectDetail,typeof(RealtyProjectsDetail));
				ddlProject.DataSource = dtProject;
				ddlProject.DataBind();
				// Selecting the first row lets callers read SelectedItem right after the call,
				// which Page_Load does to seed the region and period lists.
				ddlProject.SelectedIndex=0;
				nResult=true;
			}
			return nResult;
		}
		
		/// <summary>
		/// 参数:项目ID
		/// 返回值:是否绑定了数据
		/// 方法说明:绑定项目下的所有小区
		/// </summary>
		private bool ListAllRegion(int nProjectID)
		{
			// Same pattern as ListAllProject, filtered on nProjectID and bound to ddlRegion.
			bool nResult=false;
			ddlRegion.Items.Clear();
            
			string [] sColumns = new string[2];
			string [] sKeys = new string[1];
			string [] sValues = new string[1];

			sColumns[0]="nRegionID";
			sColumns[1]="sRegionName";
			sKeys[0]="nProjectID";
			sValues[0]= " = "+nProjectID.ToString();

			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllRegion",sColumns);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllRegion",sKeys);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllRegion",sValues);
			
			DataAccess.BuildingRegionsDB dbProject = new CALDETEC.DataAccess.BuildingRegionsDB();
			BuildingRegionsDetail[] ProjectDetail = 
				dbProject.GetBuildingRegionsInfo(sColumns,
				sKeys,sValues);
			
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllRegion",ProjectDetail,typeof(BuildingRegionsDetail));

			DataTable dtProject=new DataTable();
			if((ProjectDetail!=null) && (ProjectDetail.Length>0))
			{
				dtProject=ArraryToDataTable.rConvertArraryToDataTable(ProjectDetail,typeof(BuildingRegionsDetail));
				ddlRegion.DataSource = dtProject;
				ddlRegion.DataBind();
				ddlRegion.SelectedIndex=0;
				nResult=true;
			}
			return nResult;
		}
        
		/// <summary>
		/// 参数:项目ID
		/// 返回值:是否绑定了数据
		/// 方法说明:绑定项目下的所有期
		/// </summary>
		private bool ListAllPeriod(int nProjectID)
		{
			// Same pattern again, but the period key column is nID rather than a period-named
			// column.
			bool nResult=false;
			ddlPeriod.Items.Clear();
            
			string [] sColumns = new string[2];
			string [] sKeys = new string[1];
			string [] sValues = new string[1];

			sColumns[0]="nID";
			sColumns[1]="sPeriodName";
			sKeys[0]="nProjectID";
			sValues[0]= " = "+nProjectID.ToString();

			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllPeriod",sColumns);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllPeriod",sKeys);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllPeriod",sValues);
			
			DataAccess.ProjectPeriodsDB dbProject = new CALDETEC.DataAccess.ProjectPeriodsDB();
			ProjectPeriodsDetail[] ProjectDetail = 
				dbProject.GetProjectPeriodsInfo(sColumns,sKeys,sValues);
			
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllPeriod",ProjectDetail,typeof(ProjectPeriodsDetail));

			DataTable dtProject=new DataTable();
			if((ProjectDetail!=null) && (ProjectDetail.Length>0))
			{
				dtProject=ArraryToDataTable.rConvertArraryToDataTable(ProjectDetail,typeof(ProjectPeriodsDetail));
				ddlPeriod.DataSource = dtProject;
				ddlPeriod.DataBind();
				ddlPeriod.SelectedIndex=0;
				nResult=true;
			}
			return nResult;
		}
		
		/// <summary>
		/// 参数:类型(小区或者期),ID
		/// 返回值:是否绑定了数据
		/// 方法说明:绑定小区或者期下的所有楼栋
		/// </summary>
		private bool ListAllBuildings(int nType,int nID)
		{
			// nType 1 filters buildings by nRegionID; any other value filters by nPeriodID.
			bool nResult=false;
			ddlBuilding.Items.Clear();
            
			string [] sColumns = new string[2];
			string [] sKeys = new string[1];
			string [] sValues = new string[1];

			sColumns[0]="nBuildingID";
			sColumns[1]="sBuildingName";
			// For example, ListAllBuildings(2, 8) sends key nPeriodID with value " = 8".
			if(nType==1)
			{
				sKeys[0]="nRegionID";
				sValues[0]= " = "+nID.ToString();
			}
			else
			{
				sKeys[0]="nPeriodID";
				sValues[0]= " = "+nID.ToString();
			}

			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllBuildings",sColumns);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllBuildings",sKeys);
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllBuildings",sValues);
			
			DataAccess.BuildingsDB db = new CALDETEC.DataAccess.BuildingsDB();
			BuildingsDetail[] Detail = db.GetBuildingsInfo(sColumns,
				sKeys,sValues);
			
			TraceDebug.nWriteLog(0,"项目：楼栋:界面层","ListAllBuildings",Detail,typeof(BuildingsDetail));

			DataTable dtProject=new DataTable();
			if((Detail!=null)&&(Detail.Length>0))
			{
				dtProject=ArraryToDataTable.rConvertArraryToDataTable(Detail,typeof(BuildingsDetail));
				ddlBuilding.DataSource = dtProject;
				ddlBuilding.DataBind();
				ddlBuilding.SelectedIndex=0;
				nResult=true;
			}
			return nResult;
		}
		#endregion

		#region
		/// <summary>
		/// Reloads the region and period lists for the new project, then the buildings from the
		/// first region, or from the first period if there is no region. It records which one was
		/// used in txtROP.
		/// </summary>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)	//项目
		{       
			if (int.Parse(ddlProject.SelectedItem.Value) > -1)
			{
				ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));
				ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));
				if (ddlRegion.Items.Count > 0 && int.Parse(ddlRegion.SelectedItem.Value) > -1)
				{
					ListAllBuildings(1 ,int.Parse(ddlRegion.SelectedItem.Value));
					txtROP.Text = "1";
				}
				else if (ddlPeriod.Items.Count > 0 && int.Parse(ddlPeriod.SelectedItem.Value) > -1)
				{
					ListAllBuildings(2 ,int.Parse(ddlPeriod.SelectedItem.Value));
					txtROP.Text = "2";
				}
				else
					ddlBuilding.Items.Clear();
			}
			else
			{
				// A negative project value empties every dependent list, so SetLst captions that
				// need those selections are skipped.
				ddlRegion.Items.Clear();
				ddlPeriod.Items.Clear();
				ddlBuilding.Items.Clear();
			}

			// The room-picker frame is rebuilt here only in specific-room mode.
			if (rbtDefault.Checked && int.Parse(ddlProject.SelectedItem.Value) > -1)
			{
				lblBuildingActiveX.Text = "<IFRAME id='ActiveX' style='CLEAR: none; DISPLAY: inline' name='ActiveX' align='top'  frameBorder='no' width='100%' scrolling='no' height='100%' src='../Sales/ActiveX.aspx?nControlID=6&nProjectID=" + UrlParam(ddlProject.SelectedItem.Value) + "&nDiscountID=" + UrlParam(txtnDiscountID.Text) + "&nMarkingActivityID=" + UrlParam(txtnMarkingActivityID.Text) + "'></IFRAME>" ;
			}

			// Refreshes the checkbox list for the current scope; txtNo must hold an integer or
			// int.Parse throws.
			SetLst(int.Parse(txtNo.Text));
		}
		
		/// <summary>
		/// Reloads buildings for the chosen region and marks the region path in txtROP, or clears
		/// buildings for a negative value.
		/// </summary>
		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (int.Parse(ddlRegion.SelectedItem.Value) > -1)
			{
				ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));
				txtROP.Text = "1";
			}
			else
				ddlBuilding.Items.Clear();

			SetLst(int.Parse(txtNo.Text));
		}
        
		/// <summary>
		/// Mirrors the region handler for periods, marking txtROP as "2".
		/// </summary>
		private void ddlPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
		{       
			if (int.Parse(ddlPeriod.SelectedItem.Value) > -1)
			{
				ListAllBuildings(2,int.Parse(ddlPeriod.SelectedItem.Value));
				txtROP.Text = "2";
			}
			else
				ddlBuilding.Items.Clear();

			SetLst(int.Parse(txtNo.Text));
		}
		#endregion

		#region
		/// <summary>
		/// Copies every item's text and value from the drop-down into the checkbox list. Twenty or
		/// more items are laid out in two columns filled row by row; for example, 25 items give 13
		/// rows. Fewer items stay in one vertical column.
		/// </summary>
		private void SetChkLst(DropDownList aDropDownList)
		{
			cklstProduct.Items.Clear();
			for (int i = 0; i < aDropDownList.Items.Count; i++)
			{
				cklstProduct.Items.Add(new ListItem(aDropDownList.Items[i].Text, aDropDownList.Items[i].Value));
			}

			if (cklstProduct.Items.Count >= 20)
			{
				cklstProduct.RepeatColumns = 2;
				cklstProduct.RepeatDirection = RepeatDirection.Horizontal;
			}
			else
			{
				cklstProduct.RepeatColumns = 0;
				cklstProduct.RepeatDirection = RepeatDirection.Vertical;
			}
		}

		/// <summary>
		/// Codes 2 to 5 rebuild the checkbox list from the matching drop-down and set the caption;
		/// code 1 and any other value leave both unchanged.
		/// </summary>
		private void SetLst(int i)
		{
			#region chk list
            switch (i)
            {
				case 2:
					SetChkLst(ddlProject);
					break;
				case 3:
					SetChkLst(ddlRegion);
					break;
				case 4:
					SetChkLst(ddlPeriod);
					break;
				case 5:
					SetChkLst(ddlBuilding);
					break;
			}
			#endregion

			#region Lbl
			switch (i)
			{
				case 2:
					lblContent.Text = "选择：本公司下的所有项目";
					break;
				case 3:
                    if(ddlProject.SelectedItem!=null)
					    lblContent.Text = "选择：项目" + ddlProject.SelectedItem.Text + "下的所有小区";
					break;
				case 4:
                    if(ddlProject.SelectedItem!=null)
  					    lblContent.Text = "选择：项目" + ddlProject.SelectedItem.Text + "下的所有期";
					break;
				case 5:
					// Uses txtROP to tell whether the buildings came from a region or a period, so
					// the caption names the right parent.
					if (txtROP.Text == "1" && ddlProject.SelectedItem!=null && ddlRegion.SelectedItem!=null)
						lblContent.Text = "选择：项目" + ddlProject.SelectedItem.Text + " 小区" + ddlRegion.SelectedItem.Text + "下的所有楼栋";
					else if (txtROP.Text == "2" && ddlProject.SelectedItem!=null && ddlPeriod.SelectedItem!=null)
						lblContent.Text = "选择：项目" + ddlProject.SelectedItem.Text + " 期" + ddlPeriod.SelectedItem.Text + "下的所有楼栋";
					break;
			}
			#endregion
		}
		#endregion

		/// <summary>
		/// Shows the building panel and hides the checkbox panel. It then sets scope code 1 and a
		/// caption naming the current project.
		/// </summary>
		private void rbtDefault_CheckedChanged(object sender, System.EventArgs e)	//选择具体房间
		{
			pnlBuildTable.Visible = true;
			pnlProdTable.Visible = false;
            
			if (rbtDefault.Checked == true)
			{
				lblContent.Text = "选择具体房间";
                
				txtNo.Text = "1";
				
				// The project caption replaces the generic one only when a project item is
				// selected.
				if(ddlProject.Items.Count>0 && ddlProject.SelectedItem is ListItem)
					lblContent.Text = ddlProject.SelectedItem.Text + "楼盘表";
			}
		}

		/// <summary>
		/// Each of the scope radio handlers hides the building panel, shows the checkbox panel,
		/// and, if checked, stores its scope code and rebuilds the list.
		/// </summary>
		private void rbAllProject_CheckedChanged(object sender, System.EventArgs e)	//本公司下的所有项目
		{
			pnlBuildTable.Visible = false;
			pnlProdTable.Visible = true;

			if (rbAllProject.Checked == true)
			{
				txtNo.Text = "2";
				SetLst(int.Parse(txtNo.Text));
			}
		}

		private void rbAllRegion_CheckedChanged(object sender, System.EventArgs e)	//当前项目下的所有小区
		{
			pnlBuildTable.Visible = false;
			pnlProdTable.Visible = true;

			if (rbAllRegion.Checked == true)
			{
				txtNo.Text = "3";
				SetLst(int.Parse(txtNo.Text));
			}
		}

		private void rbAllPeriod_CheckedChanged(object sender, System.EventArgs e)	//当前项目下的所有期
		{
			pnlBuildTable.Visible = false;
			pnlProdTable.Visible = true;

			if (rbAllPeriod.Checked == true)
			{
				txtNo.Text = "4";
				SetLst(int.Parse(txtNo.Text));
			}
		}

		private void rbAllBuilding_CheckedChanged(object sender, System.EventArgs e)		//当前项目,当前小区或当前期下的所有楼栋
		{
			pnlBuildTable.Visible = false;
			pnlProdTable.Visible = true;

			if (rbAllBuilding.Checked == true)
			{
				txtNo.Text = "5";				
				SetLst(int.Parse(txtNo.Text));
			}
		}
		
		/// <summary>
		/// Joins the values of ticked items with a trailing comma; for example, ticking 3 and 7
		/// gives "3,7,", and ticking none gives an empty string.
		/// </summary>
		private void cklstProduct_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string sID = "";
			for (int t = 0; t < cklstProduct.Items.Count; t++)
			{
				if (cklstProduct.Items[t].Selected == true)
					sID+=cklstProduct.Items[t].Value + ",";
			}
			// Replaces the save frame so that it carries the discount ID, the joined IDs as
			// houseid, the scope code and the activity ID.
			lblSaveRoomEntity.Text = "<IFRAME id='MarketingSaveRoomEntity' style='CLEAR: none; DISPLAY: inline' name='MarketingSaveRoomEntity' align='top' src='MarketingSaveRoomEntity.aspx?nDiscountID=" + UrlParam(txtnDiscountID.Text) + "&houseid=" + UrlParam(sID) + "&nEntity=" + UrlParam(txtNo.Text) + "&nMarkingActivityID=" + UrlParam(txtnMarkingActivityID.Text) + "' frameBorder='no' width=135 height=50 scrolling='no' ></IFRAME>";
		}
	}
}
