/*
 * Shows one room's details in the bottom pricing frame. Every load, postback or not, reads
 * nHouseID from the query. A positive ID fetches the room through HousesDB and fills the name,
 * area, sales status, house type, total price and unit price labels; anything else hides the
 * panel.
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
    /// 定价导航下部:显示每个房间的数据情况。
    /// </summary>
    public class PriceManangeBottom : System.Web.UI.Page
    {
        #region 声明控件
        protected System.Web.UI.WebControls.Label lblsHouseName;
        protected System.Web.UI.WebControls.Label lblsSaleStatusName;
        protected System.Web.UI.WebControls.Label lblsHouseTypeName;
        protected System.Web.UI.WebControls.Label lblBuildArea;
        protected System.Web.UI.WebControls.Panel pnlListHouse;
        protected System.Web.UI.WebControls.Label lblUnitPrice;
        protected System.Web.UI.WebControls.Label lblTotalPrices;
        #endregion

        #region  页面事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            // There is no postback check, so the labels are refilled from the query string on
            // every request.
            GetAndSetParameter();
        }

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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        #region  用户自定义函数
        private void GetAndSetParameter()
        {
            int nHouseID;
            // A missing or blank nHouseID counts as 0; non-numeric text makes int.Parse throw.
            if (Request.Params["nHouseID"] != null && Request.Params["nHouseID"].Trim() != "")
            {
                nHouseID = int.Parse(Request.Params["nHouseID"].ToString());
            }
            else
            {
                nHouseID = 0;
            }
            if (nHouseID > 0)
                HouseList(nHouseID);
            else
                pnlListHouse.Visible = false;
        }
        /// <summary>
        /// 显示每个房间数据
        /// </summary>
        private void HouseList(int nHouseID)
        {
            TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）",
                "HousPricePlanList( int nHouseID )显示每个房间数据：", "&&&&&&&&&&&&&&&&&&&&&&&&Start");

            HousesDB db = new HousesDB();
            HousesDetail HTRet = db.GetHousesInfo(nHouseID);
            TraceDebug.nWriteLog(3, "营销管理(价格管理页面层)", "GetFixPricePlanInfo()显示每个房间数据返回参数：",
                HTRet, typeof(CALDETEC.Common.Data.HousesDetail));
            // The area is labelled in square metres and both prices in yuan, each suffix appended
            // to the value's default string form.
            lblsHouseName.Text = HTRet.sHouseName;
            lblBuildArea.Text = HTRet.dlBuildArea.ToString() + "平方米";
            lblsSaleStatusName.Text = HTRet.sSaleStatusDesc;
            lblsHouseTypeName.Text = HTRet.sHouseTypeName;
            lblTotalPrices.Text = HTRet.dlTotalPrices.ToString() + "元";
            lblUnitPrice.Text = HTRet.dlUnitPrice.ToString() + "元";
            TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）",
                "HousPricePlanList( int nHouseID )显示每个房间数据：", "&&&&&&&&&&&&&&&&&&&&&&&&End");
        }
        #endregion
    }
}
