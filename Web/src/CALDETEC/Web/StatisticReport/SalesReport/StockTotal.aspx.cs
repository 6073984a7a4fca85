/*
 * Shows a stock summary filtered by company, project, region, building, period, sales point and
 * usable and built area ranges. The first request resolves a company ID from the request
 * parameters or the user's company and stores it in txtID. It then fills the cascading dropdowns
 * in dependency order (projects by company, regions and periods by project, buildings by region,
 * plus the sales points) before binding the grid. Changing the company, project or region clears
 * and refills only the lists below it. Querying reruns the stock query into a paged grid, and
 * exporting reruns the same query and streams every row as tab-separated text in an .xls download.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;

using CALDETEC.Common.Data;
using CALDETEC.DataAccess ;
using CALDETEC.Common ;
using CALDETEC.Common.Debug;
namespace CALDETEC.Web.StatisticReport.SalesReport
{
    /// <summary>
    /// 类名:StockTotal.cs  库存统计
    /// </summary>
    public class StockTotal : PageBase
    {
        protected System.Web.UI.WebControls.TextBox txtTotalType;
        protected System.Web.UI.WebControls.TextBox txtCompanyID;
        protected System.Web.UI.WebControls.Label lblTital;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label lblSalesPointID;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.HtmlControls.HtmlForm SalesTotalReport;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.DropDownList ddlProject;
        protected System.Web.UI.WebControls.DropDownList ddlAreaID;
        protected System.Web.UI.WebControls.DropDownList ddlBuildID;
        protected System.Web.UI.WebControls.DropDownList ddlPeriodID;
        /// <summary>
        /// Holds the current company ID as text; InitProject reads the company from here, so it
        /// must be set before that call.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtID;
        protected System.Web.UI.WebControls.ImageButton ibtQuery;
        protected System.Web.UI.WebControls.DataGrid dgdSalesReport;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.WebControls.DropDownList ddlSalesPointID;
        protected System.Web.UI.WebControls.TextBox txtBeginUseArea;
        protected System.Web.UI.WebControls.TextBox txtEndUseArea;
        protected System.Web.UI.WebControls.TextBox txtBeginBuildArea;
        protected System.Web.UI.WebControls.TextBox txtEndBuildArea;
        protected System.Web.UI.WebControls.ImageButton ibtOutExecl;
        protected System.Web.UI.WebControls.DropDownList ddlCompany;
        protected System.Web.UI.WebControls.Label Label7;
    
        /// <summary>
        /// 页面初始化事件
        /// 参数：sender,e
        /// 功能描述：
        /// 初始化属性
        /// 版本：1.0
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // The starting company ID of 5 is replaced by an nCompanyID request parameter when
                // present, otherwise by the user's company from nGetCompanyID; a non-integer
                // parameter makes int.Parse throw.
                int nCompanyID=5;
                if (Request.Params["nCompanyID"] != null)
                {
                    nCompanyID  = int.Parse (Request.Params["nCompanyID"].ToString());

                }else{
                    nCompanyID= int.Parse(nGetCompanyID().ToString());
                }
                //加载分公司
                this.ddlCompanyBind(nCompanyID);
                this.ddlSelected(this.ddlCompany,nCompanyID.ToString());
                // Takes the ID actually selected in the list, so an ID that ddlSelected did not
                // find falls back to the first bound company; parse failures are ignored and the
                // earlier ID stays.
                try
                {
                    if(ddlCompany.SelectedIndex!=-1)
                        nCompanyID=int.Parse(ddlCompany.SelectedItem.Value);
                }
                catch
                {   
                }
                this.txtID.Text=nCompanyID.ToString();

                // Order matters: InitArea and InitPeriod read the selected project, and
                // InitBuilding reads the region that InitArea has just bound.
                InitProject();
                InitArea();
                InitBuilding();
                InitPeriod();
                InitSalesPoint();//储藏室类型
                dgdTodayTaskBind();
            }
        }
        //加载分公司combobox
        public void ddlCompanyBind(int nCompanyID)
        {
            CompaniesDB companies = new CompaniesDB();
            DataTable dtb = companies.GetCompanies(nCompanyID);
            // When GetCompanies returns no rows, a single row for nCompanyID itself is built from
            // GetCompaniesInfo so the dropdown is never empty.
            if (dtb.Rows.Count == 0)
            {
                DataRow dr1 = dtb.NewRow();
                dr1["CompanyID"] = nCompanyID;
                CompaniesDetail companiesDetail = new CompaniesDB().GetCompaniesInfo(nCompanyID);
                dr1["CompanyName"] = companiesDetail.sCompanyName;

                dtb.Rows.InsertAt(dr1, 0);
            }

            ddlCompany.DataValueField = "CompanyID";
            ddlCompany.DataTextField = "CompanyName";
            ddlCompany.DataSource = dtb;
            ddlCompany.DataBind();
            int nSystemRole = 0;//角色ID
            try
            {
                // A missing or non-numeric session role is caught and leaves nSystemRole at 0,
                // which the switch below handles like the other listed roles.
                nSystemRole = int.Parse(Session["nSystemRole"].ToString());
                TraceDebug.nWriteLog(0, nSystemRole.ToString());
            }
            catch
            {
                TraceDebug.nWriteLog(1, nSystemRole.ToString());
            }
            // Roles 0 to 4 and 11 fall out of the switch and disable the company list, locking the
            // user to the bound company; any other role enables it and returns early.
            switch (nSystemRole)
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
                    this.ddlCompany.Enabled = true;
                    return;
            }
            this.ddlCompany.Enabled = false;
        }
        /// <summary>
        /// Selects the first item whose value equals ID after clearing any previous selection; an
        /// empty ID or no match leaves the selection as it was.
        /// </summary>
        private void ddlSelected(DropDownList ddlObject, string ID)
        {
            if (ID != "")
            {
                for (int i = 0; i < ddlObject.Items.Count; i++)
                {

                    if (ID == ddlObject.Items[i].Value.ToString())
                    {

                        ddlObject.SelectedIndex = -1;
                        ddlObject.Items[i].Selected = true;

                        break;
                    }

                }
            }
        }

        /// <summary>
        /// 根据分子表条件搜索
        /// 参数: 
        /// 功能描述:初始化各种ID条件
        /// ddlProject　项目ID
        /// ddlAreaID　小区ID
        /// ddlBuildID　大楼ID
        /// ddlPeriodID 期数ID
        /// 版本：1.0
        /// </summary> 
        private void InitProject()
        {
            #region 项目
            int nRoleID = 0;
            int nCompanyID = 0;
            // Both parses share one try. If txtID is not an integer, the session role is never
            // read and both IDs stay 0. A bad session role keeps the company already parsed.
            try
            {
                nCompanyID = int.Parse(this.txtID.Text);
                nRoleID = int.Parse(Session["nRoleID"].ToString());
                TraceDebug.nWriteLog(0, nRoleID.ToString());
            }
            catch
            {
                TraceDebug.nWriteLog(1, nRoleID.ToString());
            }
            RealtyProjectsDB project = new RealtyProjectsDB();
            DataTable dtb = project.GetProjects(nCompanyID, nRoleID);
            // An empty result gets a placeholder project with ID 0, keeping ddlProject non-empty
            // so the later SelectedItem reads in InitArea and dgdTodayTaskBind find an item.
            if (dtb.Rows.Count == 0)
            {
                DataRow dr1 = dtb.NewRow();
                dr1["ProjectID"] = "0";
                dr1["ProjectName"] = "没有项目";
                dtb.Rows.InsertAt(dr1, 0);
            }
            ddlProject.DataValueField = "ProjectID";
            ddlProject.DataTextField = "ProjectName";
            ddlProject.DataSource = dtb;
            ddlProject.DataBind();
            try
            {
                // Reapplies the session project if it is in the list; otherwise the first project
                // stays selected.
                this.ddlSelected(this.ddlProject,Session["nProjectID"].ToString());
            }
            catch
            {
            }
            #endregion
        }

        //加载储藏室类型
        private void InitSalesPoint()
        {
            // Columns to fetch: nID becomes the item value and sParameterValue the item text.
            String[] sField = new String[2] ;
            sField[0] = "nID";
            sField[1] = "sParameterValue";

            // Each condition string carries its own operator and pairs with the field name at the
            // same index, here sParameterName ='StatisticPoint'.
            String[] sFieldName = new String[1] ;
            sFieldName[0] = "sParameterName";
            String[] sCondition = new String[1];
            sCondition[0] = "='StatisticPoint'";


            RunTimeParameterDB RunTimeParameterDb =new RunTimeParameterDB() ;

            RunTimeParameterDetail[] d =  RunTimeParameterDb.GetRunTimeParameterInfo(sField, sFieldName, sCondition);

            DataTable tab = ArraryToDataTable.rConvertArraryToDataTable(d, typeof(RunTimeParameterDetail));


            this.ddlSalesPointID.DataSource = tab;

            this.ddlSalesPointID.DataValueField = "nID";

            this.ddlSalesPointID.DataTextField = "sParameterValue";

            this.ddlSalesPointID.DataBind();

        }

        /// <summary>
        /// 小区ID
        /// </summary>
        private void InitArea()
        {
            String[] sField = new String[2] ;
            sField[0] = "nRegionID";
            sField[1] = "sRegionName";

            String[] sFieldName = new String[1] ;
            sFieldName[0] = "nProjectID";

            String[] sCondition = new String[1];
            // No SelectedIndex check is made here because InitProject always leaves at least one
            // project; the int.Parse round trip means only an integer's text goes into the
            // condition.
            sCondition[0] = "=" + int.Parse(this.ddlProject.SelectedItem.Value).ToString();

            BuildingRegionsDB nDB = new BuildingRegionsDB();

            BuildingRegionsDetail[] d = nDB.GetBuildingRegionsInfo(sField,sFieldName,sCondition);

            DataTable tb = ArraryToDataTable.rConvertArraryToDataTable(d,typeof(BuildingRegionsDetail));

            this.ddlAreaID.DataSource = tb;

            this.ddlAreaID.DataValueField = "nRegionID";

            this.ddlAreaID.DataTextField = "sRegionName";

            this.ddlAreaID.DataBind();
            // Inserted after DataBind, since binding replaces the items; with nothing else
            // selected, this -1 entry at index 0 becomes the selected item that InitBuilding
            // reads.
            this.ddlAreaID.Items.Insert(0,new ListItem("所有小区", "-1")); 
        }

        /// <summary>
        /// 大楼ID
        /// </summary>
        private void InitBuilding()
        {
            String[] sField = new String[2] ;
            sField[0] = "nBuildingID";
            sField[1] = "sBuildingName";

            String[] sFieldName = new String[1] ;
            sFieldName[0] = "nRegionID";

            String[] sCondition = new String[1];
            // With the all-regions entry selected the condition becomes =-1; the else branch gives
            // the same -1 condition when the region list has no selection.
            if(ddlAreaID.SelectedIndex>-1)
                sCondition[0] = "=" +int.Parse(this.ddlAreaID.SelectedItem.Value).ToString();
            else
                sCondition[0]="= -1";


            BuildingsDB nBuildingDB = new BuildingsDB();

            BuildingsDetail[] d = nBuildingDB.GetBuildingsInfo(sField,sFieldName,sCondition);

            DataTable tb = ArraryToDataTable.rConvertArraryToDataTable(d,typeof(BuildingsDetail));



            this.ddlBuildID.DataSource = tb;

            this.ddlBuildID.DataValueField = "nBuildingID";

            this.ddlBuildID.DataTextField = "sBuildingName";

            this.ddlBuildID.DataBind();
            // Added after binding with value -1 and labelled as all buildings, matching the -1
            // entries in the region and period lists.
            this.ddlBuildID.Items.Insert(0,new ListItem("所有大楼", "-1"));
        }

        /// <summary>
        /// 期数ID
        /// </summary>
        private void InitPeriod()
        {
            String[] sField = new String[2] ;
            sField[0] = "nID";
            sField[1] = "sPeriodName";

            String[] sFieldName = new String[1] ;
            sFieldName[0] = "nProjectID";

            String[] sCondition = new String[1];
            // An empty project list still yields a condition, nProjectID = -1, instead of a null
            // SelectedItem read.
            if (this.ddlProject.SelectedIndex>-1)
                sCondition[0] = "=" + int.Parse(this.ddlProject.SelectedItem.Value).ToString();
            else
                sCondition[0] = "= -1";

            ProjectPeriodsDB nDB = new ProjectPeriodsDB();

            ProjectPeriodsDetail[] d = nDB.GetProjectPeriodsInfo(sField,sFieldName,sCondition);

            DataTable tb = ArraryToDataTable.rConvertArraryToDataTable(d,typeof(ProjectPeriodsDetail));

            this.ddlPeriodID.DataSource = tb;

            this.ddlPeriodID.DataValueField = "nID";

            this.ddlPeriodID.DataTextField = "sPeriodName";

            this.ddlPeriodID.DataBind(); 
            this.ddlPeriodID.Items.Insert(0,new ListItem("所有期", "-1"));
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
            this.ddlCompany.SelectedIndexChanged += new System.EventHandler(this.ddlCompany_SelectedIndexChanged);
            this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
            this.ddlAreaID.SelectedIndexChanged += new System.EventHandler(this.ddlAreaID_SelectedIndexChanged);
            this.ibtQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ibtQuery_Click);
            this.ibtOutExecl.Click += new System.Web.UI.ImageClickEventHandler(this.ibtOutExecl_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// 项目ID事件
        /// 参数：sender, e 
        /// 功能描述：
        /// 1.切换项目ID.
        /// 2.切换小区ID.
        /// 3.切换大楼ID.
        /// 版本：1.0
        /// </summary>
        private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Clears the three child lists and refills them; region must come before building
            // because InitBuilding reads the region just bound. The grid is not rebound here and
            // keeps the old results until the query button is pressed.
            ddlAreaID.Items.Clear();
            ddlBuildID.Items.Clear();
            ddlPeriodID.Items.Clear();
            //切换小区。
            InitArea();
            //切换大楼。
            InitBuilding();
            //切换期数.
            InitPeriod();
        }

        /// <summary>
        /// 小区ID事件
        /// 参数：sender, e 
        /// 功能描述：
        /// 切换大楼ID.
        /// 版本：1.0
        /// </summary>
        private void ddlAreaID_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only buildings depend on the region; periods follow the project and are left as they
            // are.
            ddlBuildID.Items.Clear();
            //切换大楼。
            InitBuilding();
        }
        /// <summary>
        /// 查询事件
        /// 参数：sender, e 
        /// 功能描述：
        /// 查询.
        /// 版本：1.0
        /// </summary>
        private void ibtQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {		
            dgdTodayTaskBind();
        }	


        /// <summary>
        /// Reads every filter control, so all dropdowns must be bound and the four area text boxes
        /// must hold decimals, or decimal.Parse throws on empty or bad text; the -1 entries pass
        /// through as the IDs of the all choices.
        /// </summary>
        private void dgdTodayTaskBind()
        {
            ProductBaseDetail SelectDetail=new ProductBaseDetail();
            SelectDetail.nProjectID=int.Parse( ddlProject.SelectedItem.Value);
            SelectDetail.nBuildingID=int.Parse( ddlBuildID.SelectedItem.Value);
            SelectDetail.nBuildingRegionID=int.Parse( ddlAreaID.SelectedItem.Value);
            SelectDetail.nProjectPeriodID=int.Parse( ddlPeriodID.SelectedItem.Value);
            PeriodStorageDetail[] businesses=null;
            businesses=new SaleReportDB().rGetStorageByHouseTypeUse(SelectDetail,int.Parse(ddlSalesPointID.SelectedItem.Value),decimal.Parse(txtBeginUseArea.Text),decimal.Parse(txtEndUseArea.Text),decimal.Parse(txtBeginBuildArea.Text),decimal.Parse(txtEndBuildArea.Text),0);
            DataTable tb=ArraryToDataTable.rConvertArraryToDataTable(businesses,typeof(PeriodStorageDetail));
            if(businesses!=null)
            {
                this.dgdSalesReport.AllowPaging = true;

                int rowsCount = tb.Rows.Count;
                bool isNotNull = rowsCount!=0;
                int pageCount;
                int count = dgdSalesReport.PageSize;

                // Page count is the ceiling of rows over page size: 23 rows with PageSize 10 give
                // 23/10+1 = 3 pages, so a CurrentPageIndex of 3 or more, or below 0, is reset to
                // 0. With zero rows pageCount is 0 and the index is always reset.
                if(rowsCount%count==0)
                    pageCount=rowsCount/count;
                else
                    pageCount=rowsCount/count+1;

                if(pageCount<= dgdSalesReport.CurrentPageIndex || dgdSalesReport.CurrentPageIndex<0)
                    dgdSalesReport.CurrentPageIndex=0;
                if(dgdSalesReport.SelectedIndex==-1 || dgdSalesReport.SelectedIndex>=rowsCount)
                    dgdSalesReport.SelectedIndex=0;
                dgdSalesReport.SelectedIndex=0;
            }
            else
            {
                // A null query result empties the table and turns paging off, so the grid binds
                // with no rows.
                tb.Clear();
                this.dgdSalesReport.AllowPaging = false;
            }
            this.dgdSalesReport.DataSource = tb;
            this.dgdSalesReport.DataBind();
        }
        /// <summary>
        /// 导出EXECL
        /// </summary>
        private void ibtOutExecl_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            ProductBaseDetail SelectDetail=new ProductBaseDetail();
            SelectDetail.nProjectID=int.Parse( ddlProject.SelectedItem.Value);
            SelectDetail.nBuildingID=int.Parse( ddlBuildID.SelectedItem.Value);
            SelectDetail.nBuildingRegionID=int.Parse( ddlAreaID.SelectedItem.Value);
            SelectDetail.nProjectPeriodID=int.Parse( ddlPeriodID.SelectedItem.Value);
            PeriodStorageDetail[] businesses=null;
            // Reruns the query with the current filters instead of reading the grid, so the export
            // holds every matching row, not only the visible page.
            businesses=new SaleReportDB().rGetStorageByHouseTypeUse(SelectDetail,int.Parse(ddlSalesPointID.SelectedItem.Value),decimal.Parse(txtBeginUseArea.Text),decimal.Parse(txtEndUseArea.Text),decimal.Parse(txtBeginBuildArea.Text),decimal.Parse(txtEndBuildArea.Text),0);
            DataTable tb=ArraryToDataTable.rConvertArraryToDataTable(businesses,typeof(PeriodStorageDetail));
            OutToExcel(tb,"库存统计","tempFile");
        }

        /// <summary>
        /// 输出EXECL
        /// </summary>
        /// <param name="tbTable">读取的数据源</param>
        /// <param name="sFileTitle">EXECL表头，一般保存读取时候的项目、小区、大楼、单元、房号的信息;</param>
        /// <param name="sFileName">EXECL文件名</param>
        private void OutToExcel(System.Data.DataTable tbTable,string sFileTitle,string sFileName)
        {

            // Buffering plus Clear discards anything already written, and Expires 0 makes the
            // response expire at once, so only the file data reaches the browser.
            Response.Buffer = true;
            Response.Expires = 0;
            Response.Clear();

            Response.AppendHeader("Content-Disposition", "attachment; filename=" + sFileName + ".xls");
            Response.AppendHeader("content-type", "application/vnd.ms-excel");
            Response.AppendHeader("Content-Transfer-Encoding", "base64");

            String strData;
            // Writes UTF-16 text straight to the response stream; the headers above make the
            // browser treat it as an Excel attachment named sFileName plus .xls.
            System.IO.StreamWriter objStreamWriter = new StreamWriter(Response.OutputStream, Encoding.Unicode);

            //第一行，设置表头名称

            //所在位置
            strData="";
            // Pads the title line with Columns.Count/2 tabs to push the title toward the middle: 9
            // columns give 4 tabs, placing the title in the fifth cell. No column-name row is
            // written.
            for(int i=0;i<tbTable.Columns.Count /2 ;i++)
                strData += "" + System.Convert.ToChar(9);//Ctrl+i

            //设置表头名称
            strData += sFileTitle + System.Convert.ToChar(9);

            objStreamWriter.WriteLine(strData);

            //第二行，读取房号信息
            strData="";

            // One line per data row, with a tab after every value including the last; strData is
            // reset after each line.
            foreach(DataRow dataRow in tbTable.Rows)
            {
                for(int i=0;i<tbTable.Columns.Count;i++)
                    strData += dataRow[i].ToString() + System.Convert.ToChar(9);
                objStreamWriter.WriteLine(strData);
                strData="";
            }

            // Closing flushes the writer, and Response.End stops the page so no page markup is
            // appended to the file.
            objStreamWriter.Close();
            Response.End();

        }

        private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Copies the new company into txtID first because InitProject reads the company from
            // there; the project handler then rebuilds region, building and period for the newly
            // selected project.
            this.txtID.Text = ddlCompany.SelectedItem.Value;
            this.InitProject();
            this.ddlProject_SelectedIndexChanged(sender, e);

        }

    }
}
