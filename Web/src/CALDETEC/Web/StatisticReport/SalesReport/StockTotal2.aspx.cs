/*
 * Builds a stock summary report page. On first load it takes the company ID from session, fills
 * the project, area, building, period and statistic-point lists, then binds the report grid. Each
 * cascading list is filtered by the selection in the list above it, so changing the project
 * refills areas, buildings and periods, and changing the area refills buildings. The query button
 * rebinds the grid from the current filters and area ranges. The export button runs the same query
 * and streams every row as a tab-separated download instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;

using CALDETEC.DataAccess;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Data;
using CALDETEC.BusinessRules;
using CALDETEC.Common;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// StockTotal2 的摘要说明。
	/// </summary>
	public class StockTotal2 :  PageBase
	{
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.DropDownList ddlAreaID;
		protected System.Web.UI.WebControls.DropDownList ddlBuildID;
		protected System.Web.UI.WebControls.DropDownList ddlPeriodID;
		protected System.Web.UI.WebControls.DropDownList ddlSalesPointID;
		/// <summary>
		/// The four area text boxes bound the usable-area and building-area ranges. The query and
		/// the export both read them with decimal.Parse, so each must hold a number whenever either
		/// runs.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtBeginUseArea;
		protected System.Web.UI.WebControls.TextBox txtEndUseArea;
		protected System.Web.UI.WebControls.TextBox txtBeginBuildArea;
		protected System.Web.UI.WebControls.TextBox txtEndBuildArea;
		protected System.Web.UI.WebControls.ImageButton ibtQuery;
		/// <summary>
		/// Holds the company ID taken from session. InitProject filters projects by this text, so
		/// it must be filled before InitProject runs.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtID;
		protected System.Web.UI.WebControls.DataGrid dgdSalesReport;
		protected System.Web.UI.WebControls.ImageButton ibtOutExecl;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		protected System.Web.UI.HtmlControls.HtmlForm SalesTotalReport;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack) 
			{   
                // The session value is copied only when present; otherwise txtID keeps its
                // existing text.
                if (Session["nCompanyID"]!=null)
                    this.txtID.Text = Session["nCompanyID"].ToString();
                // Order matters here. Areas and periods read the selected project, buildings read
                // the selected area, and the grid bind parses all four selections, so each list
                // must be bound before anything that depends on it.
                this.InitProject();
                this.InitArea();
                this.InitBuilding();
                this.InitPeriod();
                this.InitSalesPoint();
                this.dgdTodayTaskBind();
            }

		}
		
		//绑定项目
		private void InitProject()
        {
            string[] arrFld = new string [] { "nProjectID","sProjectName" };
            string[] arrParam = new string [] { "nCompanyID"};
            // Each filter value carries its own comparison operator: "=" plus the company ID, so
            // ID 5 gives "=5".
            string[] arrValue = new string [] { "="+this.txtID.Text };

           
            RealtyProjectsDB  realtyProjectsDB = new RealtyProjectsDB();
            RealtyProjectsDetail[] ret = realtyProjectsDB.GetRealtyProjectsInfo(arrFld, arrParam, arrValue);
            TraceDebug.nWriteLog(0,"销售指引(房间资料页面层)","ddlProjectBind","sQueryContent="+arrFld +", sParamName="+arrParam+", sParamValue="+arrValue);
			DataTable Table = ArraryToDataTable.rConvertArraryToDataTable(ret, typeof(RealtyProjectsDetail));
			int nCount = Table.Rows.Count;
			if (nCount > 0)
			{
				ddlProject.DataValueField="nProjectID";
				ddlProject.DataTextField="sProjectName";
				ddlProject.DataSource =Table;
				ddlProject.DataBind();

			
                
			}
			else
			{
				// With no projects, one disabled item with value "-1" is shown. This keeps a
				// selected value that later int.Parse calls can read.
				ddlProject.Items.Clear();
				ddlProject.Items.Add("没有项目");
				ddlProject.Items[0].Value = "-1";
				ddlProject.Enabled = false;

			}
        }

        //绑定统计节点
        private void InitSalesPoint()
        {
            string[] arrFld = new string[] { "nID", "sParameterValue" };
            string[] arrParam = new string[] { "sParameterName" };
            // Statistic points are run-time parameter rows whose name is StatisticPoint; the
            // quotes belong to the filter expression. No "all" item is added, so the first point
            // is the default.
            string[] arrValue = new string[] { "='StatisticPoint'" };

            RunTimeParameterDB rParameterDB = new RunTimeParameterDB();
            RunTimeParameterDetail[] rInfo = rParameterDB.GetRunTimeParameterInfo(arrFld, arrParam, arrValue);
            DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(rInfo, typeof(RunTimeParameterDetail));

            ddlSalesPointID.DataSource = dt;
            ddlSalesPointID.DataValueField = "nID";
            ddlSalesPointID.DataTextField = "sParameterValue";
            ddlSalesPointID.DataBind();
        }

		//绑定区域
		private void InitArea()
		{
			string[] arrFld = new string [] { "nRegionID","sRegionName" };
            string[] arrParam = new string[] { "nProjectID"};
            // Parsing and re-formatting the project value places only an integer into the filter
            // text; a non-numeric value throws here.
            string[] arrValue = new string[] { "=" + int.Parse(this.ddlProject.SelectedItem.Value).ToString()  };
			BuildingRegionsDB rBuildingRegionsDB = new BuildingRegionsDB();
			BuildingRegionsDetail[] rBuildingRegionsInfo = rBuildingRegionsDB.GetBuildingRegionsInfo(arrFld,arrParam,arrValue);
			DataTable dtBuildingRegions = ArraryToDataTable.rConvertArraryToDataTable(rBuildingRegionsInfo,
                typeof(BuildingRegionsDetail));
			ddlAreaID.DataSource = dtBuildingRegions;
			ddlAreaID.DataValueField = "nRegionID";
			ddlAreaID.DataTextField = "sRegionName";
			ddlAreaID.DataBind();
            // The "all" item is inserted after DataBind so it sits at index 0 with value -1. It
            // becomes the default selection, and the report query receives it as the area ID.
            ddlAreaID.Items.Insert(0, new ListItem("所有小区", "-1"));
		}

		//绑定大楼
		private void InitBuilding()
		{
			string[] arrFld = new string [] { "nBuildingID","sBuildingName" };
            string[] arrParam = new string[] { "nRegionID"};
            string[] arrValue;
            // With no selection the filter falls back to "= -1". After InitArea the list always
            // has the all-areas item, so the default case takes the first branch and passes -1.
            if(this.ddlAreaID.SelectedIndex>-1)
                arrValue = new string[] { "=" + int.Parse(this.ddlAreaID.SelectedItem.Value).ToString() };
            else
                arrValue = new string[] { "= -1" };

			BuildingsDB rBuildingsDB = new BuildingsDB();
			BuildingsDetail[] rBuildingsInfo = rBuildingsDB.GetBuildingsInfo(arrFld,arrParam,arrValue);
			DataTable dtBuildings = ArraryToDataTable.rConvertArraryToDataTable(rBuildingsInfo,
                typeof(BuildingsDetail));
			ddlBuildID.DataSource = dtBuildings;
			ddlBuildID.DataValueField = "nBuildingID";
			ddlBuildID.DataTextField = "sBuildingName";
			ddlBuildID.DataBind();
            ddlBuildID.Items.Insert(0, new ListItem("所有大楼", "-1"));
		}

		//绑定分期
		private void InitPeriod()
		{
			string[] arrFld = new string [] { "nID","sPeriodName" };
            string[] arrParam = new string[] { "nProjectID" };
            string[] arrValue;
            // Same fallback as InitBuilding, keyed on the project list instead of the area list.
            if (this.ddlProject.SelectedIndex > -1)
                arrValue = new string[] { "=" + int.Parse(this.ddlProject.SelectedItem.Value).ToString() };
            else
                arrValue = new string[] { "= -1" };
			ProjectPeriodsDB rProjectPeriodsDB = new ProjectPeriodsDB();
			ProjectPeriodsDetail[] rProjectPeriodsInfo = rProjectPeriodsDB.GetProjectPeriodsInfo(arrFld,arrParam,arrValue);
			DataTable dtPeriod = ArraryToDataTable.rConvertArraryToDataTable(rProjectPeriodsInfo,
                typeof(ProjectPeriodsDetail));
			ddlPeriodID.DataSource = dtPeriod;
			ddlPeriodID.DataValueField = "nID";
			ddlPeriodID.DataTextField = "sPeriodName";
			ddlPeriodID.DataBind();
            ddlPeriodID.Items.Insert(0, new ListItem("所有期", "-1"));
        }
		#region Web 窗体设计器生成的代码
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
            this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
            this.ddlAreaID.SelectedIndexChanged += new System.EventHandler(this.ddlAreaID_SelectedIndexChanged);
            this.ibtQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ibtQuery_Click);
            this.ibtOutExecl.Click += new System.Web.UI.ImageClickEventHandler(this.ibtOutExecl_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

        private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Areas are reloaded before buildings because InitBuilding reads the new area
            // selection, which after the refill is the all-areas item.
            this.ddlAreaID.Items.Clear();
            this.ddlBuildID.Items.Clear();
            this.ddlPeriodID.Items.Clear();
            this.InitArea();
            this.InitBuilding();
            this.InitPeriod();
            
        }

        /// <summary>
        /// Only buildings depend on the area, so the period list is left as it is.
        /// </summary>
        private void ddlAreaID_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.ddlBuildID.Items.Clear();
            this.InitBuilding();
         
        }
       
        private void ibtQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.dgdTodayTaskBind();
        }       

        private void dgdTodayTaskBind()
        {
            // The query object takes the four list selections, where -1 stands for the all item of
            // each list.
            ProductBaseDetail Query = new ProductBaseDetail();
            Query.nProjectID = int.Parse(this.ddlProject.SelectedItem.Value);
            Query.nBuildingID = int.Parse(this.ddlBuildID.SelectedItem.Value);
            Query.nBuildingRegionID = int.Parse(this.ddlAreaID.SelectedItem.Value);
            Query.nProjectPeriodID = int.Parse(this.ddlPeriodID.SelectedItem.Value);
            

            PeriodStorageDetail[] rPeriodStorageDetail = null;
            SaleReportDB SaleReport = new SaleReportDB();
            rPeriodStorageDetail = SaleReport.rGetStorageByHouseTypeUse(Query, int.Parse(this.ddlSalesPointID.SelectedItem.Value) ,decimal.Parse(this.txtBeginUseArea.Text), decimal.Parse(this.txtEndUseArea.Text),
                decimal.Parse(this.txtBeginBuildArea.Text), decimal.Parse(this.txtEndBuildArea.Text), 1);
            	
            DataTable realTable =ArraryToDataTable.rConvertArraryToDataTable(rPeriodStorageDetail, 
                                                            typeof(PeriodStorageDetail));

          
            // When the query returns null, paging is turned off and the table is cleared so the
            // grid shows no rows.
            if (rPeriodStorageDetail != null)
            {
                this.dgdSalesReport.AllowPaging = true;
                int itemCount = realTable.Rows.Count;
                bool hasRows = itemCount == 0 ? false : true;
                int pageCount;
                int pageSize = this.dgdSalesReport.PageSize;

                // The page count is rounded up. For example, 25 rows with page size 10 gives
                // 25/10+1 = 3 pages, while 20 rows gives exactly 2.
                if (itemCount % pageSize == 0)
                {
                    pageCount = itemCount / pageSize;
                }
                else
                {
                    pageCount = itemCount / pageSize + 1;

                }
                // The grid resets to the first page when the stored index is past the last page,
                // e.g. index 3 after a new query yields 2 pages. With zero rows pageCount is 0, so
                // the index always resets.
                if (pageCount <= this.dgdSalesReport.CurrentPageIndex || this.dgdSalesReport.CurrentPageIndex < 0)
                {
                    this.dgdSalesReport.CurrentPageIndex = 0;
                }
                if (this.dgdSalesReport.SelectedIndex == -1 || this.dgdSalesReport.SelectedIndex >= itemCount)
                {
                    this.dgdSalesReport.SelectedIndex = 0;
                }
                this.dgdSalesReport.SelectedIndex = 0;
                
            }
            else
            {
                realTable.Clear();
                this.dgdSalesReport.AllowPaging = false;
                
            }

           
            // The grid is bound in both branches, so a failed query replaces the previous rows
            // with an empty grid.
            this.dgdSalesReport.DataSource = realTable;
            this.dgdSalesReport.DataBind();
             
        }



        /// <summary>
        /// Replaces the page response with a tab-separated text download named sFileName plus
        /// ".xls", written through a StreamWriter using Encoding.Unicode (UTF-16).
        /// </summary>
        private void OutToExcel(DataTable tbTable,string sFileTitle,string sFileName)
        {
            
            // 输出Web窗体
            Response.Buffer = true; 
            Response.Expires = 0;
            // Clearing the buffered response drops any page output already produced, so the file
            // holds only the lines written below.
            Response.Clear();
            Response.AppendHeader("Content-Disposition", 
                "attachment; filename=" + sFileName + ".xls"); 
            Response.AppendHeader("content-type", 
                "application/vnd.ms-excel");
            Response.AppendHeader("Content-Transfer-Encoding", 
                "base64");

            string tKey;

            StreamWriter mResponse=new StreamWriter(Response.OutputStream,System.Text.Encoding.Unicode);

            tKey = "";
            // The title line starts with one tab per two columns to move the title toward the
            // middle. For example, 10 columns gives 5 tabs and then the title.
            int inn = tbTable.Columns.Count/2;
            for(int i=0;i<inn;i++)
                tKey = tKey + "" + Convert.ToChar(9);

            tKey =  tKey+sFileTitle  +	Convert.ToChar(9);

            mResponse.WriteLine(tKey);
			
            //输出各行数据
            tKey = "";

            // Each row becomes one line with every cell followed by a tab, so each line ends with
            // a trailing tab. No line of column names is written.
            foreach (DataRow theRow in tbTable.Rows)
            {
                for(int nCol=0;nCol < tbTable.Columns.Count;nCol++)
                    tKey = tKey + theRow[nCol].ToString() + Convert.ToChar(9);

                mResponse.WriteLine(tKey);
                tKey = "";
            }

            // Closing the writer flushes its buffered text into the response stream before
            // Response.End stops page processing. This way no page markup follows the data.
            mResponse.Close();
            Response.End();

        }
        /// <summary>
        /// Repeats the dgdTodayTaskBind query with the same filters, so the two must be changed
        /// together. The export ignores grid paging and writes every returned row.
        /// </summary>
        private void ibtOutExecl_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            ProductBaseDetail Query = new ProductBaseDetail();
            Query.nProjectID = int.Parse(this.ddlProject.SelectedItem.Value);
            Query.nBuildingID = int.Parse(this.ddlBuildID.SelectedItem.Value);
            Query.nBuildingRegionID = int.Parse(this.ddlAreaID.SelectedItem.Value);
            Query.nProjectPeriodID = int.Parse(this.ddlPeriodID.SelectedItem.Value);


            PeriodStorageDetail[] rPeriodStorageDetail = null;
            SaleReportDB SaleReport = new SaleReportDB();
            rPeriodStorageDetail = SaleReport.rGetStorageByHouseTypeUse(Query, int.Parse(this.ddlSalesPointID.SelectedItem.Value), decimal.Parse(this.txtBeginUseArea.Text), decimal.Parse(this.txtEndUseArea.Text),
                decimal.Parse(this.txtBeginBuildArea.Text), decimal.Parse(this.txtEndBuildArea.Text), 1);
          
            DataTable realTable =ArraryToDataTable.rConvertArraryToDataTable(rPeriodStorageDetail, 
                typeof(PeriodStorageDetail));

            OutToExcel(realTable, "库存统计(按户型汇总)", "tempFile");
           


        }


    }
}
