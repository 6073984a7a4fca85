/*
 * Shows a grid of owed-payment detail rows for one project, filtered by cascading dropdowns
 * (company, then project, then period and region, then building), plus product type and a start
 * and end date. On the first request it fills the company and project lists from the request or
 * session, sets both dates to today, writes the header labels and runs the query as if the GO
 * button had been clicked. The query fetches detail records, turns them into a DataTable, appends
 * one totals row and binds the grid. The ItemDataBound handler numbers the rows through a session
 * counter, and the last row's first cell is then overwritten with the totals caption. Each
 * dropdown change handler rebinds the lists below it, and the Excel button exports the rendered
 * grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace Sales.StatisticReport.FinaancesReport
{
	/// <summary>
	/// RptOweStatistic 的摘要说明。
	/// </summary>
	public class RptOweStatistic : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Label lblReportTitle;
		protected System.Web.UI.WebControls.Label lblReportName;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;

		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.DropDownList ddlCompany;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.DropDownList ddlBuilding;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.DropDownList ddlPeriod;
		protected System.Web.UI.WebControls.Label lblProduct;
		protected System.Web.UI.WebControls.DropDownList ddlProduct;
		protected System.Web.UI.WebControls.ImageButton ibtGO;

		/// <summary>
		/// Runs its body only on the first request; on postbacks the lists keep their view-state
		/// items and the change handlers do the rebinding. The order matters: GetAndSetParameter
		/// must bind the project, period, region, building and product lists before ParameterInit
		/// reads ddlProject.SelectedItem and before ibtGO_Click parses the selected value of every
		/// list.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{

			if(!IsPostBack)
			{
				GetAndSetParameter();//获取和设置页面参数
				
				// Both boxes start at today, so the first report covers a single day, and
				// dgdDataBind parses this text back with the same current culture.
				txtEndDate.Text=DateTime.Now.ToShortDateString();
				txtStartDate.Text=DateTime.Now.ToShortDateString();

                ParameterInit();
			
				// Passing null for sender and e is harmless because the handler never reads either
				// argument.
				this.ibtGO_Click(null,null); //‘首次查看’
			}
		}
		/// <summary>
		/// 获取和设置页面参数
		/// </summary>
		private void GetAndSetParameter()
		{
			this.lblReportTitle.Text="不合理欠款列表";	
			int nCompanyID=5;
			// A company ID in the request takes precedence over the one from nGetCompanyID; a
			// non-numeric request value makes int.Parse throw.
			if(Request.Params["nCompanyID"]!=null)
					nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
			else
                nCompanyID = int.Parse(this.nGetCompanyID().ToString());
			ddlCompanyBind(nCompanyID);	
			
			ddlSelected(ddlCompany,nCompanyID.ToString());	//选中
			// If the bound list has a selection, its value replaces nCompanyID, so projects are
			// bound for the company actually shown; a parse failure is swallowed and the earlier
			// ID is kept.
			try
			{
				if(ddlCompany.SelectedIndex !=-1)
					nCompanyID=int.Parse(this.ddlCompany.SelectedItem.Value);
			}
			catch
			{}
			ddlProjectBind(nCompanyID);	

            // Product types come from runtime parameters whose sParameterName is ProductType.
            this.ListRunTimeParame(this.ddlProduct, "ProductType");
		}
		
		/// <summary>
		/// ddlCompanyBind
		/// </summary>
		/// <param name="nCompanyID"></param>
		public void ddlCompanyBind(int nCompanyID)
		{
			// When GetCompanies returns no rows, a single row is built from GetCompaniesInfo, so
			// the list still holds the requested company.
			DataTable dtCompany=new CALDETEC.DataAccess.CompaniesDB().GetCompanies(nCompanyID);
			if(dtCompany.Rows.Count==0)
			{//根据公司ID找公司名称
				DataRow drNew=dtCompany.NewRow();
				drNew["CompanyID"]=nCompanyID;//插入公司ID
				CALDETEC.Common.Data.CompaniesDetail companyInfo=new CALDETEC.DataAccess.CompaniesDB().GetCompaniesInfo(nCompanyID);
				drNew["CompanyName"]=companyInfo.sCompanyName;//查找插入公司名称
				dtCompany.Rows.InsertAt(drNew,0);
			}
			ddlCompany.DataValueField="CompanyID";
			ddlCompany.DataTextField="CompanyName";
			ddlCompany.DataSource=dtCompany;
			ddlCompany.DataBind();
			
			// n stays 0 when the session role is missing or not numeric; the catch only logs, so
			// that case behaves like role 0 and locks the list.
			int n=0;
			try
			{
				n=int.Parse(Session["nSystemRole"].ToString());
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.enOperateResult.Sucess,n.ToString());
			}
			catch
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.enOperateResult.Error,n.ToString());
			}
			// Roles 0 to 4 and 11 leave the switch and disable the company list, keeping the user
			// on the bound company; any other role enables it and returns early.
			switch(n)
			{
				case 0:
					break;
				case 1:
					break;
				case 2:
					break;
				case 3:
					break;
				case 4:
					break;
				case 11:
					break;
				default:
						ddlCompany.Enabled=true;
						return;
			}
			ddlCompany.Enabled=false;
		}
		
		/// <summary>
		/// ddlProjectBind
		/// </summary>
		public void ddlProjectBind(int nCompanyID)
		{
			// nRoleID stays 0 when the session has no usable role; GetProjects filters by both
			// company and role.
			int nRoleID=0;
			try
			{
				nRoleID=int.Parse(Session["nRoleID"].ToString());
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.enOperateResult.Sucess,nRoleID.ToString());
			}
			catch
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.enOperateResult.Error,nRoleID.ToString());
			}
			DataTable dtRealtyProjects=new CALDETEC.DataAccess.RealtyProjectsDB().GetProjects(nCompanyID,nRoleID);
			// With no projects, a placeholder with ID 0 keeps SelectedItem non-null, so the
			// int.Parse calls below and in ibtGO_Click still succeed, and the period and region
			// lists are bound for project 0.
			if(dtRealtyProjects.Rows.Count==0)
			{
				DataRow drNew=dtRealtyProjects.NewRow();
				drNew["ProjectID"]="0";
				drNew["ProjectName"]="没有项目";
				dtRealtyProjects.Rows.InsertAt(drNew,0);
			}
			this.ddlProject.DataValueField="ProjectID";
			this.ddlProject.DataTextField="ProjectName";
			this.ddlProject.DataSource=dtRealtyProjects;
			this.ddlProject.DataBind();
			// Preselects the project kept in Session["nProjectID"]; a missing key makes ToString
			// throw, the exception is swallowed and the list's default selection stays.
			try
			{
				ddlSelected(this.ddlProject,Session["nProjectID"].ToString());	//选中
			}
			catch
			{}


			// Both lists depend on the selected project, and each one rebinds ddlBuilding, so the
			// region binding, which runs second, decides the building list left on the page.
			this.ddlPeriodBind(int.Parse(this.ddlProject.SelectedItem.Value));	
			this.ddlRegionBind(int.Parse(this.ddlProject.SelectedItem.Value));	
					
		}
		

		/// <summary>
		/// 选中
		/// </summary>
		/// <param name="ddlObject"></param>
		/// <param name="ID"></param>
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			// An empty ID or an ID with no exact string match leaves the selection unchanged.
			// Clearing SelectedIndex first is needed because a DropDownList throws when it renders
			// with more than one item selected.
			if(ID!="")
			{
				for(int i=0;i<ddlObject.Items.Count;i++)
				{
					if(ID==ddlObject.Items[i].Value.ToString())
					{
						ddlObject.SelectedIndex = -1;
						ddlObject.Items[i].Selected=true;
						break;
					}
				}
			}
		}


		private void dgdDataBind(int nProjectID,int nPeriodID,int nRegionID,int nBuildingID,int nProductTypeID)
		{
			// Each date falls back to now when its text fails IfStrtoDateTime, so a malformed box
			// quietly becomes today instead of raising an error.
			DateTime	dtEndDate	=	DateTime.Now;
			DateTime	dtBeginDate	=	DateTime.Now;
			if(new CALDETEC.Web.Toolkit.CheckData().IfStrtoDateTime(txtEndDate.Text))
			{								
				dtEndDate	=	DateTime.Parse ( txtEndDate.Text );
			}
			if(new CALDETEC.Web.Toolkit.CheckData().IfStrtoDateTime(txtStartDate.Text))
			{								
				dtBeginDate	=	DateTime.Parse(  txtStartDate.Text);
			}

			
			CALDETEC.Common.Data.RptOweStatisticDetail[] rptOweStatisticDetails=new CALDETEC.DataAccess.SaleReportDB().rGetRptOweStatisticDetail(nProjectID,nPeriodID,nRegionID,nBuildingID,nProductTypeID,dtBeginDate,dtEndDate);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.enOperateResult.Information,"统计报表","rRptMortagageDetail返回参数：",rptOweStatisticDetails,typeof(CALDETEC.Common.Data.processMortagageDetail));
			// The converted table gains a totals row from AddTotalRow before binding, and that row
			// becomes the grid's last item.
			DataTable dtDetail=CALDETEC.Common.ArraryToDataTable.rConvertDetailArraryToDataTable(rptOweStatisticDetails,typeof(CALDETEC.Common.Data.RptOweStatisticDetail));
			dtDetail=this.AddTotalRow(dtDetail);
			this.dgdReport.DataSource=dtDetail;
			this.dgdReport.DataBind();

			// ItemDataBound has already numbered every item, the totals row included. With 3
			// detail rows the items read 1 to 4, and item 4's number is replaced by the caption;
			// an empty result adds no totals row and this step is skipped.
			if(dgdReport.Items.Count>0)
				dgdReport.Items[dgdReport.Items.Count-1].Cells[0].Text="合计：";
		}
		/// <summary>
		/// 查看
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            // Every list must have a selected item here; the building list always has at least its
            // -1 entry, and the product list its ID 0 placeholder.
            int nProjectID = 0;
            int nPeriodID = 0;
            int nRegionID = 0;
            int nBuildingID = 0;
            int nProductTypeID = 0;

            nProjectID = int.Parse(this.ddlProject.SelectedItem.Value);
            nPeriodID = int.Parse(this.ddlPeriod.SelectedItem.Value);
            nRegionID = int.Parse(this.ddlRegion.SelectedItem.Value);
            nBuildingID = int.Parse(this.ddlBuilding.SelectedItem.Value);
            nProductTypeID = int.Parse(this.ddlProduct.SelectedItem.Value);
			
			dgdDataBind(nProjectID,nPeriodID,nRegionID,nBuildingID,nProductTypeID);
			// Refreshing the labels after the query keeps the header, and the Excel file name
			// built from it, in step with the dates and project just used.
			ParameterInit();
		}
		/// <summary>
		/// 另存为Excel文件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The name comes from the labels, so it reflects the last query run, not dates typed
			// since then.
			String sFileName = this.lblReportName.Text + this.lblReportTitle.Text + lblStaticsDate.Text;
			CALDETEC.Web.ExportExcel.exportToExcel(Response,Server,dgdReport,sFileName,"","","","");//另存为Excel文件
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load and control event handlers are
		/// attached before those events are raised.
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
			this.ddlCompany.SelectedIndexChanged += new System.EventHandler(this.ddlCompany_SelectedIndexChanged);
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.dgdReport.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgdReport_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Reads ddlProject.SelectedItem, so the project list must already be bound.
		/// </summary>
		private void ParameterInit()
		{
			
			this.lblReportName.Text			=	"项目名称：" + ddlProject.SelectedItem.Text;
			this.lblStaticsDate.Text		=	"汇总日期：从 " + txtStartDate.Text +" 到 "+txtEndDate.Text;
		}

		/// <summary>
		/// Only the dependent lists are rebound; the grid keeps its old data until GO is clicked.
		/// </summary>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.ddlPeriodBind(int.Parse(this.ddlProject.SelectedItem.Value));	
			this.ddlRegionBind(int.Parse(this.ddlProject.SelectedItem.Value));	
		}

		/// <summary>
		/// 绑定期数
		/// </summary>
		/// <param name="nProjectID"></param>
		private void ddlPeriodBind(int nProjectID)
		{
			// The query is given as a field list, key columns and matching comparison strings;
			// project 12, for example, gives key nProjectID with comparison "=12".
			string []fld = new string[2];
			string []keyFilter = new string[1];
			string []comFilter= new string[1];
			fld[0]="nID";
			fld[1]="sPeriodName";
			keyFilter[0]="nProjectID";
			comFilter[0]="=" + nProjectID.ToString();
			CALDETEC.Common.Data.ProjectPeriodsDetail[] searchResult = new CALDETEC.DataAccess.ProjectPeriodsDB().GetProjectPeriodsInfo(fld, keyFilter, comFilter);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.enOperateResult.Sucess,"项目设置(房间资料页面层)","ddlPeriodBind",searchResult,typeof(CALDETEC.Common.Data.ProjectPeriodsDetail));	
			DataTable dtbuildMents =CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(searchResult,typeof(CALDETEC.Common.Data.ProjectPeriodsDetail));
			// An "all" row with ID -1 is put at the top of the period list.
			DataRow drNew =dtbuildMents.NewRow();
			drNew["nID"]			="-1";
			drNew["sPeriodName"]	="所有";
			dtbuildMents.Rows.InsertAt(drNew,0);
			ddlPeriod.DataValueField="nID";
			ddlPeriod.DataTextField="sPeriodName";
			ddlPeriod.DataSource=dtbuildMents;
			ddlPeriod.DataBind();
			
			// When the "all" row is the selection, -1 reaches ddlBuildingBind, which resets the
			// building list to its single "all" entry.
			ddlBuildingBind(int.Parse(this.ddlPeriod.SelectedItem.Value));
		}

		/// <summary>
		/// 绑定栋数
		/// </summary>
		/// <param name="nProjectID"></param>
		private void ddlRegionBind(int nProjectID)
		{
			// Same query pattern as ddlPeriodBind, but over building regions keyed by project.
			string []fld = new string[2];
			string []keyFilter = new string[1];
			string []comFilter= new string[1];
			fld[0]="nRegionID";
			fld[1]="sRegionName";
			keyFilter[0]="nProjectID";
			comFilter[0]="=" + nProjectID.ToString();
			CALDETEC.Common.Data.BuildingRegionsDetail[] searchResult = new CALDETEC.DataAccess.BuildingRegionsDB().GetBuildingRegionsInfo(fld, keyFilter, comFilter);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.enOperateResult.Sucess,"项目设置(房间资料页面层)","ddlRegionBind",searchResult,typeof(CALDETEC.Common.Data.BuildingRegionsDetail));	
			DataTable dtbuildMents =CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(searchResult,typeof(CALDETEC.Common.Data.BuildingRegionsDetail));
			DataRow drNew =dtbuildMents.NewRow();
			drNew["nRegionID"]	="-1";
			drNew["sRegionName"]	="所有";
			dtbuildMents.Rows.InsertAt(drNew,0);
			ddlRegion.DataValueField="nRegionID";
			ddlRegion.DataTextField="sRegionName";
			ddlRegion.DataSource=dtbuildMents;
			ddlRegion.DataBind();
			
			// A selected region with a positive ID loads that region's buildings; the -1 "all"
			// entry resets the building list.
			ddlBuildingBind(int.Parse(this.ddlRegion.SelectedItem.Value));
		}

		/// <summary>
		/// 绑定楼栋座数
		/// </summary>
		/// <param name="nRegionID"></param>
		private void ddlBuildingBind(int nRegionID)
		{
			// Only positive region IDs query the database; 0 or -1 leaves one "all" item with
			// value -1, so ibtGO_Click can always parse a building ID.
			if(nRegionID>0)
			{
				string []fld = new string[2];
				string []keyFilter = new string[1];
				string []comFilter= new string[1];

				fld[0]="nBuildingID";
				fld[1]="sBuildingName";

				keyFilter[0]="nRegionID";
				comFilter[0]="=" + nRegionID.ToString();

				CALDETEC.Common.Data.BuildingsDetail[] searchResult = new CALDETEC.DataAccess.BuildingsDB().GetBuildingsInfo(fld, keyFilter, comFilter);
				DataTable dtbuildMents =CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(searchResult,typeof(CALDETEC.Common.Data.BuildingsDetail));
		
				//输出搜索到的楼栋座数
				DataRow drNew =dtbuildMents.NewRow();
				drNew["nBuildingID"]	="-1";
				drNew["sBuildingName"]	="所有";
				dtbuildMents.Rows.InsertAt(drNew,0);

				ddlBuilding.DataValueField="nBuildingID";
				ddlBuilding.DataTextField="sBuildingName";
				ddlBuilding.DataSource=dtbuildMents;
				ddlBuilding.DataBind();
			}
			else
			{
				ddlBuilding.Items.Clear();
				ddlBuilding.Items.Add("所有");
				ddlBuilding.Items[0].Value="-1";
			}

		}

		private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Starts from nGetCompanyID and falls back to it when the selected value cannot be
			// parsed.
			int nCompanyID=nGetCompanyID();
			try
			{
				nCompanyID=int.Parse(this.ddlCompany.SelectedItem.Value);
			}
			catch(Exception oe)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.enOperateResult.Sucess,"客户报表（ 不合理欠款列表）:界面层","ddlCompany_SelectedIndexChanged",oe.Message);
			}
			// Rebinding projects cascades through the period, region and building lists.
			ddlProjectBind(nCompanyID);	
		}
        private void dgdReport_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Only data rows are numbered; header, footer and separator items are skipped.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                try
                {
                    // The counter restarts at 1 on the first data row of each binding. It lives in
                    // session state, so it is shared by all of one user's requests, and any
                    // exception is only logged, leaving that cell as bound.
                    if (e.Item.ItemIndex == 0)
                    {
                        Session["Report_ItemIndex"] = 1;
                        e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
                    }
                    else
                    {
                        Session["Report_ItemIndex"] = int.Parse(Session["Report_ItemIndex"].ToString()) + 1;
                        e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
                    }
                }
                catch (System.Exception oError)
                {
                    CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.enOperateResult.Exception, "增加序号", "dgdReport_ItemDataBound", oError.Message);
                }

            }



        }
        #region 为Table加入一行合计单元格
        /// <summary>
        /// 为Table加入一行合计单元格
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        private DataTable AddTotalRow(DataTable table)
        {
            // An empty table is returned unchanged, without a totals row.
            if (table.Rows.Count > 0)
            {
                #region 合计变量定义
                int i = 0;
                DataRow dr;
                // The totals row uses the table's schema; only the five summed columns are set,
                // and the rest keep their defaults.
                DataRow TotalRow = table.NewRow();

                //正常交易折扣类型
                decimal dlBargainArea = 0;//成交面积
                decimal dlSaleTotalPrices = 0;//成交总价
                decimal dlMoneyPayed = 0;//已收房款
                decimal dlMoneyPayLeft = 0;//剩余房款
                decimal lLateFeePayLeft = 0;//剩余逾期滞纳金
                #endregion
                #region 求合值
                // GetDecimalValue turns empty or non-numeric text into 0, so dlMoneyPayed values
                // "100.5", "" and "20" total 120.5.
                for (i = 0; i < table.Rows.Count; i++)
                {

                    dr = table.Rows[i];
                    dlBargainArea += GetDecimalValue(dr["dlBargainArea"].ToString());
                    dlSaleTotalPrices += GetDecimalValue(dr["dlSaleTotalPrices"].ToString());
                    dlMoneyPayed += GetDecimalValue(dr["dlMoneyPayed"].ToString());
                    dlMoneyPayLeft += GetDecimalValue(dr["dlMoneyPayLeft"].ToString());
                    lLateFeePayLeft += GetDecimalValue(dr["sLateFeePayLeft"].ToString());
                }
                #endregion
                #region　DataRow对象赋值
                // The totals are assigned as strings and converted by the DataTable to each
                // column's type.
                TotalRow["dlBargainArea"] = dlBargainArea.ToString();
                TotalRow["dlSaleTotalPrices"] = dlSaleTotalPrices.ToString();
                TotalRow["dlMoneyPayed"] = dlMoneyPayed.ToString();
                TotalRow["dlMoneyPayLeft"] = dlMoneyPayLeft.ToString();
                TotalRow["sLateFeePayLeft"] = lLateFeePayLeft.ToString();
                table.Rows.Add(TotalRow);

                #endregion
                // Marks every row, the new totals row included, as unchanged.
                table.AcceptChanges();
            }

            return table;

        }
        #endregion
        #region　把数据库取得的值转化为decimal
        private decimal GetDecimalValue(string sValue)
        {
            // Returns 0 for any text IfStrToDecimal rejects, including the empty string that a
            // DBNull cell gives from ToString.
            decimal v = 0;
            if (new CALDETEC.Web.Toolkit.CheckData().IfStrToDecimal(sValue))
            {
                v = decimal.Parse(sValue);
            }
            return v;
        }
        #endregion

        /// <summary>
        /// Only the building list depends on the region, so period and project are left alone.
        /// </summary>
        private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ddlBuildingBind(int.Parse(this.ddlRegion.SelectedItem.Value.ToString()));
        }
        #region ListRunTimeParame(绑定产品类型)
        private void ListRunTimeParame(DropDownList ddlObject, string sParameterName)
        {
            string[] field = new string[2];
            string[] keyFilter = new string[1];
            string[] comFilter = new string[1];
            field[0] = "nID";
            field[1] = "sParameterCaption";
            keyFilter[0] = "sParameterName";
            // The value is wrapped in single quotes, so ProductType gives the comparison
            // "='ProductType'".
            comFilter[0] = "='" + sParameterName + "'";
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.enOperateResult.Information, "营销管理（竞争楼盘页面层）", "ListRunTimeParame()", keyFilter);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.enOperateResult.Information, "营销管理（竞争楼盘页面层）", "ListRunTimeParame()", field);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Debug.enOperateResult.Information, "营销管理（竞争楼盘页面层）", "ListRunTimeParame()", comFilter);
            CALDETEC.Common.Data.RunTimeParameterDetail[] searchResult = new CALDETEC.DataAccess.RunTimeParameterDB().GetRunTimeParameterInfo(field, keyFilter, comFilter);
            // A null result and an empty result both end with a single "no data" row with ID 0, so
            // the bound list always has a selection that parses as an integer.
            if (searchResult != null)
            {
                DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(searchResult, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
                if (dt.Rows.Count == 0)
                {
                    DataRow drNew = dt.NewRow();
                    drNew["nID"] = "0";
                    drNew["sParameterCaption"] = "没有数据";
                    dt.Rows.InsertAt(drNew, 0);
                }
                ddlObject.DataTextField = "sParameterCaption";
                ddlObject.DataValueField = "nID";
                ddlObject.DataSource = dt;
                ddlObject.DataBind();
            }
            else
            {
                // With no converter output to reuse, the two columns the list binds to are built
                // by hand.
                DataTable dt = new DataTable();
                dt.Columns.Add(new System.Data.DataColumn("nID", typeof(int)));
                dt.Columns.Add(new System.Data.DataColumn("sParameterCaption", typeof(string)));
                DataRow drNew = dt.NewRow();
                drNew["nID"] = "0";
                drNew["sParameterCaption"] = "没有数据";
                dt.Rows.InsertAt(drNew, 0);
                ddlObject.DataTextField = "sParameterCaption";
                ddlObject.DataValueField = "nID";
                ddlObject.DataSource = dt;
                ddlObject.DataBind();
            }
        }
        #endregion
    }
}
