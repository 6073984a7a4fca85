/*
 * Lists receipts for filters chosen in the UCReportSelect user control. Page_Load on first request
 * and ibtGO_Click later both read the control, set the report labels, fill a ReportConditionDetail
 * and call dgdDataBind. That method fetches the receipts, turns them into a DataTable, appends a
 * total row summing dlMoneyPayed and binds the grid. dgdReport_ItemDataBound numbers the rows
 * through a session counter, and the last row's first cell is then relabelled as the total.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CALDETEC.Web;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;

namespace Sales.StatisticReport.FinaancesReport
{
    public class RptReceiptItem : CALDETEC.Web.PageBase
    {
        protected System.Web.UI.WebControls.Label lblReportTitle;
        protected System.Web.UI.WebControls.Label lblReportName;
        protected System.Web.UI.WebControls.Label lblStaticsDate;
        protected System.Web.UI.WebControls.DataGrid dgdReport;
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
        public CALDETEC.Web.Include.UCReportSelect myUCReportSelect;
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Handlers are attached on every load because event wiring is not kept between
            // requests, and Load runs before the click events are raised.
            myUCReportSelect.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
            myUCReportSelect.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
            if (!Page.IsPostBack)
            {
                // The project list is bound before GetValue reads the control's selections.
                GetAndSetParameter();
                myUCReportSelect.SetName("认购日期范围");
                myUCReportSelect.GetValue();
                ParameterInit(myUCReportSelect.nProjectID, myUCReportSelect.dtBeginDate, myUCReportSelect.dtEndDate);

                ReportConditionDetail pReportConditionDetail = new ReportConditionDetail();
                pReportConditionDetail.nProjectID = myUCReportSelect.nProjectID;
                pReportConditionDetail.nRegionID = myUCReportSelect.nRegionID;
                pReportConditionDetail.nBuildingID = myUCReportSelect.nBuildingID;
                pReportConditionDetail.nUnitSN = myUCReportSelect.nUnit;
                pReportConditionDetail.nFloorNO = myUCReportSelect.nFloor;
                pReportConditionDetail.sHouseName = myUCReportSelect.sHouseCode;
                pReportConditionDetail.sCustomerName = myUCReportSelect.sCustomerName;
                pReportConditionDetail.dtBegingDate = myUCReportSelect.dtBeginDate;
                pReportConditionDetail.dtEndDate = myUCReportSelect.dtEndDate;
                dgdDataBind(pReportConditionDetail);
            }
          }

        private void GetAndSetParameter()
        {
            int nCompanyID = -1;
            if (Session["nCompanyID"]!=null)
                nCompanyID = int.Parse(Session["nCompanyID"].ToString());
            // A non-blank query nCompanyID wins over the session value, and -1 is used when
            // neither exists; int.Parse throws on a non-numeric query value.
            if (Request.Params["nCompanyID"]!=null &&Request.Params["nCompanyID"].Trim()!="")
                nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
            else if (Session["nCompanyID"]==null)
                nCompanyID = -1;

            myUCReportSelect.ddlProjectBind(nCompanyID);
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="nProjectID"></param>
        /// <param name="dtBeginDate"></param>
        /// <param name="dtEndDate"></param>
        private void ParameterInit(int nProjectID, DateTime dtBeginDate, DateTime dtEndDate)
        {
            lblReportTitle.Text = "收据清单";
            RealtyProjectsDB pRealtyProjectsDB = new RealtyProjectsDB();
            // When the project is not found the report name label keeps its previous text.
            RealtyProjectsDetail pRealtyProjectsDetail = pRealtyProjectsDB.GetRealtyProjectsInfo(nProjectID);

            if (pRealtyProjectsDetail != null)
                lblReportName.Text = pRealtyProjectsDetail.sCompanyName + pRealtyProjectsDetail.sProjectName;
            lblStaticsDate.Text = "统计日期：" + dtBeginDate.ToLongDateString() + " ～ " + dtEndDate.ToLongDateString() + "）";
        }

        /// <summary>
        /// 数据表绑定
        /// </summary>
        /// <param name="rReportConditionDetail"></param>
        private void dgdDataBind(ReportConditionDetail rReportConditionDetail)
        {
            TraceDebug.nWriteLog(3, "统计报表", "rGetFirstPeriodDetail入口参数：", rReportConditionDetail, typeof(ReportConditionDetail));
            SaleReportDB saleReportDB = new SaleReportDB();
            ReceiptsItemDetail[] pReceiptsItemDetail = saleReportDB.rGetReceiptsItemDetail(rReportConditionDetail);
            TraceDebug.nWriteLog(3, "统计报表", "rGetFirstPeriodDetail返回参数：", pReceiptsItemDetail, typeof(ReceiptsItemDetail));
            DataTable tbl = ArraryToDataTable.rConvertDetailArraryToDataTable(pReceiptsItemDetail, typeof(ReceiptsItemDetail));
            // The total row is added before binding, so it becomes the last grid item.
            tbl = AddTotalRow(tbl);
            dgdReport.DataSource = tbl;
            dgdReport.DataBind();
            // Overwrites the row number that ItemDataBound wrote into the total row; with no
            // receipts no total row exists and nothing is relabelled.
            if (dgdReport.Items.Count > 0)
                dgdReport.Items[dgdReport.Items.Count - 1].Cells[0].Text = "合计：";

        }

        private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Same steps as the first load, using the filters as they are at click time.
            myUCReportSelect.GetValue();
            ParameterInit(myUCReportSelect.nProjectID, myUCReportSelect.dtBeginDate, myUCReportSelect.dtEndDate);

            ReportConditionDetail pReportConditionDetail = new ReportConditionDetail();
            pReportConditionDetail.nProjectID = myUCReportSelect.nProjectID;
            pReportConditionDetail.nRegionID = myUCReportSelect.nRegionID;
            pReportConditionDetail.nBuildingID = myUCReportSelect.nBuildingID;
            pReportConditionDetail.nUnitSN = myUCReportSelect.nUnit;
            pReportConditionDetail.nFloorNO = myUCReportSelect.nFloor;
            pReportConditionDetail.sHouseName = myUCReportSelect.sHouseCode;
            pReportConditionDetail.sCustomerName = myUCReportSelect.sCustomerName;
            pReportConditionDetail.dtBegingDate = myUCReportSelect.dtBeginDate;
            pReportConditionDetail.dtEndDate = myUCReportSelect.dtEndDate;

            dgdDataBind(pReportConditionDetail);
        }

       
        private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string sTitle = lblReportName.Text + lblReportTitle.Text + lblStaticsDate.Text;
            ExportExcel.exportToExcel(Response, Server, dgdReport, sTitle, "", "", "", "");
        }
      

  
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);

            //页面权限控制
            this.CALDETEC_PageInit(this);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dgdReport.ItemDataBound+=new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgdReport_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        private void dgdReport_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                try
                {
                    if (e.Item.ItemIndex == 0)
                    {
                        // Item 0 resets the counter to 1 and each later item adds one, so items 0,
                        // 1, 2 get 1, 2, 3; the counter lives in the session, not in the page.
                        Session["Report_ItemIndex"] = 1;
                        e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
                    }
                    else
                    {
                        Session["Report_ItemIndex"] = (int.Parse(Session["Report_ItemIndex"].ToString()) + 1);
                        e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
                    }

                }
                catch (Exception ex)
                {

                    // On error the row keeps its number cell unchanged.
                    TraceDebug.nWriteLog(4, "增加序号", "dgdReport_ItemDataBound", ex.Message);
                }
            }
        }

        //添加合计行
        private DataTable AddTotalRow(DataTable table)
        {
            if (table.Rows.Count > 0)
            {
                int index = 0;
                DataRow row;
                // The total row stays empty except for dlMoneyPayed.
                DataRow emptyRow = table.NewRow();
                Decimal dec = 0;
                for (index = 0; index < table.Rows.Count; index++)
                {
                    row = table.Rows[index];
                    // Values 100.50 and 200 give 300.50; a value that does not pass IfStrToDecimal
                    // counts as 0.
                    dec += GetDecimalValue(row["dlMoneyPayed"].ToString());
                }
                emptyRow["dlMoneyPayed"] = dec.ToString();

                table.Rows.Add(emptyRow);
                table.AcceptChanges();
            }

            return table;
        }

        private Decimal GetDecimalValue(string sValue)
        {
            Decimal s_dec = 0;
            CALDETEC.Web.Toolkit.CheckData cs = new CALDETEC.Web.Toolkit.CheckData();
            // Returns 0 for text that IfStrToDecimal rejects, such as an empty string, so
            // Convert.ToDecimal only runs on accepted input.
            if (cs.IfStrToDecimal(sValue))
            {
                s_dec = Convert.ToDecimal(sValue);
            }
            return s_dec;
        }
        #endregion

    }
}
