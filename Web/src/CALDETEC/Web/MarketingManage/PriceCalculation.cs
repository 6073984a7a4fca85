/*
 * Shows a pricing forecast for a project. On first load the page works out the company, project,
 * building and price plan IDs from the request, using the session as a fallback for company and
 * project, and stores them in text box controls. It then points the left navigation control at
 * those IDs and fills the labels from RealtyProjectsDB and ProductFixPriceDB queries. Calcaulation
 * reads its IDs back from the text boxes, so GetAndSetParameter must set them first. On postbacks
 * neither method runs.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.MarketingManage
{
    /// <summary>
    /// 定价预测。
    /// </summary>
    public class PriceCalculation : PageBase
    {
        #region 声明控件
        /// <summary>
        /// Holds the resolved company ID as text. The project, building and plan boxes below
        /// likewise carry their IDs from GetAndSetParameter to Calcaulation.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtnCompanyID;
        protected System.Web.UI.WebControls.TextBox txtnProjectID;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
        protected System.Web.UI.WebControls.TextBox txtnBuildingID;
        protected System.Web.UI.WebControls.Label lblTotal;
        protected System.Web.UI.WebControls.Label lblTotoalPcs;
        protected System.Web.UI.WebControls.Label lblTotal1;
        protected System.Web.UI.WebControls.Label lblTotal3;
        protected System.Web.UI.WebControls.Label lblTotalArea;
        protected System.Web.UI.WebControls.Label lblCurrent;
        protected System.Web.UI.WebControls.Label lblCurrentArea;
        protected System.Web.UI.WebControls.Label lblCurrentPcs;
        protected System.Web.UI.WebControls.Label lblCurrent1;
        protected System.Web.UI.WebControls.Label lblCruurent2;
        protected System.Web.UI.WebControls.Label lblTotalProject;
        protected System.Web.UI.WebControls.Label lblProject;
        protected System.Web.UI.WebControls.Label lblProject1;
        protected System.Web.UI.WebControls.Label lblTotoalSaleIncome;
        protected System.Web.UI.WebControls.Label lblSaleIncome1;
        protected System.Web.UI.WebControls.Label lblSaleIncome;
        protected System.Web.UI.WebControls.TextBox txtnFixPricePlanID;
        protected System.Web.UI.WebControls.Label lblCurrentotalSaleIncom;
        /// <summary>
        /// Left navigation control. Its links are set through NavigateUrlInit with the building,
        /// plan and project IDs.
        /// </summary>
        public UCPriceManageLeft myUCPriceManageLeft;
        #endregion

        #region  页面事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            // The IDs are resolved and the forecast is computed only on the first request, not on
            // postbacks.
            if (!Page.IsPostBack)
                GetAndSetParameter();
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent attaches Page_Load to Load before the base init runs. The
            // PageBase init helper runs after both.
            base.OnInit(e);
            CALDETEC_PageInit(this);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        #region  用户自定义函数
        /// <summary>
        /// 取得上个页面传递的参数并将这些参数储存到本页面的Hide值。赋值并加载数据。
        /// </summary>
        private void GetAndSetParameter()
        {
            // Company and project have no default. Building and plan default to -1: a request
            // without nBuildingID leaves txtnBuildingID holding "-1", and that value reaches every
            // query.
            int nProjectID, nCompanyID;
            int nBuildingID = -1;
            int nFixPricePlanID = -1;

            // Request.Params looks in the query string, form, cookies and server variables. A
            // value that is blank or only whitespace counts as absent. Non-numeric text makes
            // int.Parse throw a FormatException.
            if (Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].Trim() != "")
            {
                nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
            }
            else
            {
                // When the request has no company ID, the session must hold nCompanyID, because
                // its text is parsed here without any check.
                nCompanyID = int.Parse(Session["nCompanyID"].ToString());
            }

            txtnCompanyID.Text = nCompanyID.ToString();

            if (Request.Params["nProjectID"] != null && Request.Params["nProjectID"].Trim() != "")
            {
                nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
            }
            else
            {
                // Same fallback as for the company: the session must supply nProjectID when the
                // request does not.
                nProjectID = int.Parse(Session["nProjectID"].ToString());
            }

            txtnProjectID.Text = nProjectID.ToString();

            //楼栋ID
            if (Request.Params["nBuildingID"] != null && Request.Params["nBuildingID"].Trim() != "")
            {
                nBuildingID = int.Parse(Request.Params["nBuildingID"].ToString());
            }
            txtnBuildingID.Text = nBuildingID.ToString();
            //定价ID 
            if (Request.Params["nFixPricePlanID"] != null && Request.Params["nFixPricePlanID"].Trim() != "")
            {
                nFixPricePlanID = int.Parse(Request.Params["nFixPricePlanID"].ToString());
            }
            txtnFixPricePlanID.Text = nFixPricePlanID.ToString();

            //设置左侧分类索引
            myUCPriceManageLeft.NavigateUrlInit(nBuildingID, nFixPricePlanID,nProjectID);
            //主内容数据赋值
            Calcaulation();

        }
        /// <summary>
        /// 实现预测计算。
        /// </summary>
        private void Calcaulation()
        {
            //计算的参数.
            int nProjectID = int.Parse(txtnProjectID.Text);
            // Parses back the text that GetAndSetParameter wrote, so a missing building or plan
            // arrives here as -1.
            int nBuildingID = int.Parse(txtnBuildingID.Text);
            int nFixPricePlanID = int.Parse(txtnFixPricePlanID.Text);
            // One filter object is shared by all the project and pricing queries below, so they
            // all see the same project, building and product settings.
            ProductBaseDetail PBDetail = new ProductBaseDetail ();
            PBDetail.nProjectID = nProjectID;
            PBDetail.nBuildingID = nBuildingID;
            PBDetail.nProductType = 1;  //房间;
            PBDetail.nProductID = -1;   //查当前所有房间.
            //计算项目名称、总套数、面积、预计销售收入.
            #region 指定项目预测
            TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）",
                "定价预测Calcaulation()：", "￥￥￥￥￥￥￥￥￥Start");
            TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）",
                "rStatHousePrice() 计算项目名称、总套数、面积、预计销售收入口参数1：", PBDetail, typeof(CALDETEC.Common.Data.ProductBaseDetail));
            TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）",
                "rStatHousePrice() 计算项目名称、总套数、面积、预计销售收入口参数2：", "nFixPricePlanID=" + nFixPricePlanID.ToString());

            RealtyProjectsDB db = new RealtyProjectsDB();  //项目DB

            //赋值lblPorject的项目名称
            if (nProjectID > 0)
            {
                // Runs only for a positive project ID. Otherwise both project labels are hidden
                // and no project lookup is made.
                RealtyProjectsDetail objProject = db.GetRealtyProjectsInfo(nProjectID);
                TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "GetRealtyProjectsInfo()项目名称返回参数1：",
                    objProject, typeof(CALDETEC.Common.Data.RealtyProjectsDetail));
                lblProject.Visible = true;
                lblProject1.Visible = true;
                lblProject.Text = objProject.sProjectName;
            }
            else
            {
                lblProject.Visible = false;
                lblProject1.Visible = false;
            }
            //计算总套数.
            int nret = db.nGetProductCount(PBDetail);
            // Although the log text names nGetProductArea, the value logged here is the product
            // count.
            TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "nGetProductArea()取总套数返回参数2：",
                "rGetProductCount=" + nret.ToString());
            lblTotoalPcs.Text = nret.ToString();

            // 判断项目的总面积情况.传回参数.
            decimal dlret = db.dlGetProductArea(PBDetail);
            TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "nGetProductArea()取项目总面积返回参数3：",
                "rGetProductArea=" + dlret.ToString());
            lblTotalArea.Text = dlret.ToString();
            //计算本次套数.
            ProductFixPriceDB db1 = new ProductFixPriceDB();  //定价DB
            // The plan-specific count and area take nFixPricePlanID. The totals computed above use
            // only the filter.
            int nret2 = db1.nGetThisTimesProductCount(PBDetail,nFixPricePlanID);
            TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "nGetThisTimesProductCount()取本次设定套数返回参数4：",
                "rnGetThisTimesProductCount=" + nret2.ToString());
            lblCurrentPcs.Text = nret2.ToString();
            // The area for the current plan is shown next to the overall area from
            // dlGetProductArea.
            decimal flsret = db1.dlGetThisTimesProductArea( PBDetail,nFixPricePlanID);  //取出房间总面积:定价方案中包括的个数.定价方案对应的房间
            TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "nGetThisTimesProductCount()取本次定价方案的房间总面积返回参数5：",
                "rflGetThisTimesProductArea=" + flsret.ToString());
            lblCurrentArea.Text = flsret.ToString();
            //预计销售收入.
            decimal dlSaleIncom = db1.dlForecastSaleAmount( PBDetail);
            TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "nGetThisTimesProductCount()取取预计销售收入返回参数6：", "rdlForecastSaleAmount=" + dlSaleIncom.ToString());
            // Divides by 10000 and rounds to two decimals, so an income of 1234567 becomes
            // 123.4567 and is shown as 123.46.
            lblTotoalSaleIncome.Text = Math.Round(dlSaleIncom / 10000, 2).ToString();
            //本次定价方案的预计销售收入.
            decimal dlCurrentSaleIncom = 0;
            // Adds up dlTotalAmount over every row returned for this plan. A null result skips the
            // loop, leaves the sum at 0 and shows "0".
            HousePriceStatDetail[] rHPSDetail = db1.rStatHousePrice(PBDetail, 1, nFixPricePlanID);
            if (rHPSDetail != null)
                foreach (HousePriceStatDetail myDetail in rHPSDetail)
                    dlCurrentSaleIncom += myDetail.dlTotalAmount;
            // Uses the same scaling and rounding as the total forecast income, so the two labels
            // are in the same unit.
            lblCurrentotalSaleIncom.Text = Math.Round(dlCurrentSaleIncom / 10000, 2).ToString();
                        
            // The end marker pairs with the start log above and brackets the whole calculation in
            // the trace.
            TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）",
                "定价预测Calcaulation()：", "￥￥￥￥￥￥￥￥￥￥$End");

            #endregion 指定项目预测
        }
        #endregion
    }
}
