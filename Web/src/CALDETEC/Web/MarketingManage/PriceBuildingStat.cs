/*
 * Shows a building's price statistics in a paged grid, grouped by one of four categories. On the
 * first request, GetAndSetParameter takes the company, project, building and price-plan IDs from
 * the query or the session and stores them in hidden text boxes. DataRefresh then binds the grid
 * grouped by house type. Later postbacks come from the four category link buttons and from grid
 * paging; they read the IDs back from those text boxes instead of the request, rebuild the same
 * room query and call dgdHousePriceBind again. txtnStartType carries the chosen category between
 * postbacks, so paging keeps the current grouping.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;


using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.MarketingManage
{
    /// <summary>
    /// 当前楼栋分类统计。
    /// </summary>
    public class PriceBuildingStat : PageBase
    {
        #region 声明控件
        protected System.Web.UI.WebControls.LinkButton lbtHouseType;
        protected System.Web.UI.WebControls.LinkButton lbtFaceTo;
        protected System.Web.UI.WebControls.LinkButton lbtBuildingType;
        protected System.Web.UI.WebControls.LinkButton lbtBuildArea;
        protected System.Web.UI.WebControls.DataGrid dgdHousePrice;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
        protected System.Web.UI.WebControls.TextBox txtnFixPricePlanID;
        /// <summary>
        /// These hidden fields hold the IDs between postbacks. Every handler parses them with
        /// int.Parse, so they must always contain an integer.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtnBuildingID;
        protected System.Web.UI.WebControls.TextBox txtnCompanyID;
        protected System.Web.UI.WebControls.TextBox txtnProjectID;
        /// <summary>
        /// Only the category link buttons write this field; the paging handler parses it to group
        /// by the same category again.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtnStartType;
        /// <summary>
        /// Left-hand navigation control; it receives the building, plan and project IDs once, on
        /// first load.
        /// </summary>
        public UCPriceManageLeft myUCPriceManageLeft;

        #endregion

        #region  页面事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Parameters are read only on the first request; postbacks rely on the hidden fields
            // and view state.
            if (!Page.IsPostBack)
                GetAndSetParameter();
        }

        protected override void OnInit(EventArgs e)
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
            this.lbtHouseType.Click += new System.EventHandler(this.lbtHouseType_Click);
            this.lbtFaceTo.Click += new System.EventHandler(this.lbtHouseType_Click);
            this.lbtBuildingType.Click += new System.EventHandler(this.lbtHouseType_Click);
            this.lbtBuildArea.Click += new System.EventHandler(this.lbtHouseType_Click);
            this.dgdHousePrice.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdHousePrice_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        #region  用户自定义函数
        /// <summary>
        /// 取得上个页面传递的参数并将这些参数储存到本页面的Hide值。赋值并加载数据。
        /// </summary>
        private void GetAndSetParameter()
        {
            int nProjectID, nCompanyID;
            int nBuildingID = -1;
            int nFixPricePlanID = -1;

            // Company and project IDs fall back to the session when the query lacks them or holds
            // only whitespace. Non-numeric text makes int.Parse throw.
            if (Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].Trim() != "")
            {
                nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
            }
            else
            {
                nCompanyID = int.Parse(Session["nCompanyID"].ToString());
            }

            txtnCompanyID.Text = nCompanyID.ToString();
            
            if (Request.Params["nProjectID"] != null && Request.Params["nProjectID"].Trim() != "")
            {
                nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
            }
            else
            {
                nProjectID = int.Parse(Session["nProjectID"].ToString());
            }

            txtnProjectID.Text = nProjectID.ToString();

            //楼栋ID
            if (Request.Params["nBuildingID"] != null && Request.Params["nBuildingID"].Trim() != "")
            {
                nBuildingID = int.Parse(Request.Params["nBuildingID"].ToString());
            }
            // Building and plan IDs have no session fallback; when absent they stay -1, and that
            // -1 is stored and passed on.
            txtnBuildingID.Text = nBuildingID.ToString();
            //定价ID 
            if (Request.Params["nFixPricePlanID"] != null && Request.Params["nFixPricePlanID"].Trim() != "")
            {
                nFixPricePlanID = int.Parse(Request.Params["nFixPricePlanID"].ToString());
            }
            txtnFixPricePlanID.Text = nFixPricePlanID.ToString();

            // Data is bound before the navigation control is set up, using the IDs just written to
            // the hidden fields.
            DataRefresh();
            //设置左侧分类索引
            myUCPriceManageLeft.NavigateUrlInit(nBuildingID, nFixPricePlanID,nProjectID);
        }
        /// <summary>
        /// 页面数据刷新。
        /// </summary>
        private void DataRefresh()
        {
            //根据ID加载当前楼栋分类统计数据
            int nProjectID = int.Parse(txtnProjectID.Text);
    
            //当前楼栋ID.
            int nBuildingID = int.Parse(txtnBuildingID.Text);

            //定价ID
            int nFixPricePlanID = int.Parse(txtnFixPricePlanID.Text);

            //默认统计类别为1.
            int nStartType = 1;

            //初始化楼栋查询条件
            ProductBaseDetail PBDetail = new ProductBaseDetail ();
            // The query covers every room (product type 1, product ID -1) of the given project and
            // building; both postback handlers rebuild the same criteria.
            PBDetail.nProjectID = nProjectID;
            PBDetail.nBuildingID = nBuildingID;
            PBDetail.nProductType = 1;  //房间;
            PBDetail.nProductID = -1;   //查当前所有房间.

            // First load always groups by house type (category 1); txtnStartType is not written
            // here.
            dgdHousePriceBind(PBDetail, nStartType, nFixPricePlanID);
        }
        /// <summary>
        /// 绑定dgdHousePrice。
        /// </summary>
        /// <param name="nFixPricePlanID">定价方案ID</param>
        private void dgdHousePriceBind(
            ProductBaseDetail PBDetail,
            int nStartType,
            int nFixPricePlanID)
        {

            TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "当前楼栋分类统计dgdHousePriceBind()：",
                "&&&&&&&&&&&&&&&&&&&&&&&&Start");
            TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）",
                "rStatHousePrice()当前楼栋分类统计入口参数：", PBDetail, typeof(CALDETEC.Common.Data.ProductBaseDetail));
            TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）",
                "rStatHousePrice()当前楼栋分类统计入口参数：", "nStartType=" + nStartType.ToString() + ":nFixPricePlanID=" + nFixPricePlanID.ToString());
            
            // The statistics call receives the room criteria, the category and the plan ID; the
            // array it returns becomes the table the grid shows.
            HousePriceStatDetail[] rHPSDetail = new ProductFixPriceDB().rStatHousePrice(
                PBDetail,
                nStartType,
                nFixPricePlanID);
            TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）",
                "rStatHousePrice()当前楼栋分类统计返回参数：", rHPSDetail, typeof(CALDETEC.Common.Data.HousePriceStatDetail));
            // The conversion yields a DataTable with one column per HousePriceStatDetail member.
            // The rounding below addresses the first three columns by position, so it depends on
            // that column order.
            DataTable dtRslt = ArraryToDataTable.rConvertArraryToDataTable(rHPSDetail, typeof(CALDETEC.Common.Data.HousePriceStatDetail));

            //添加两卷
            dtRslt.Columns.Add(new DataColumn("dlAveragePriceCurrent",typeof(decimal)));
            // Both added columns start as null in every row; nothing in this method fills them.
            dtRslt.Columns.Add(new DataColumn("dlTotalAmountCurrent",typeof(decimal)));
            //设置小数位数，默认为2位。
            for(int i =0;i<dtRslt.Rows.Count;i++)
            {
                // Each of the first three columns is rounded to two decimals, so 5432.167 becomes
                // 5432.17. A value that does not parse as a double, such as an empty one, makes
                // the parse throw, and the empty catch leaves that cell unchanged.
                try
                {        
                    dtRslt.Rows[i][0] = Math.Round(double.Parse(dtRslt.Rows[i][0].ToString()),2);
                }
                catch
                {
                }

                try
                {
                    dtRslt.Rows[i][1] = Math.Round(double.Parse(dtRslt.Rows[i][1].ToString()),2);
                }
                catch
                {
                }

                try
                {
                    dtRslt.Rows[i][2] = Math.Round(double.Parse(dtRslt.Rows[i][2].ToString()),2);
                }
                catch
                {
                }
            }

            //获取总页数
            int row_count = dtRslt.Rows.Count;
            // The page count is the ceiling of rows over page size. 23 rows with PageSize 10 give
            // 23/10+1 = 3 pages; 20 rows give exactly 2.
            int page_count;
            int pSize = dgdHousePrice.PageSize;
            if (row_count % pSize == 0)
                page_count = row_count / pSize;
            else
                page_count = row_count / pSize + 1;
            // An index past the last page or below zero is reset to the first page. With 3 pages
            // (valid indexes 0–2), index 3 goes back to 0. With no rows, page_count is 0 and the
            // index also goes to 0.
            if (page_count <= dgdHousePrice.CurrentPageIndex || dgdHousePrice.CurrentPageIndex < 0)
                dgdHousePrice.CurrentPageIndex = 0;

            // The selected row is likewise pulled back to the first row when nothing is selected
            // or when the row count has shrunk below it.
            if (dgdHousePrice.SelectedIndex == -1 || dgdHousePrice.SelectedIndex >= row_count)
               dgdHousePrice.SelectedIndex = 0;
                     
            //获取表格标题
            string sHeaderText = "";
            // Column 2's header names the grouping category; a type outside 1–4 leaves the header
            // empty.
            switch(nStartType )
            {
                case 1:
                    sHeaderText = "户型";
                    break;
                case 2:
                    sHeaderText = "朝向";
                    break;
                case 3:
                    sHeaderText = "楼型";
                    break;
                case 4:
                    sHeaderText = "面积(平米)";
                    break;
            }
            dgdHousePrice.Columns[2].HeaderText = sHeaderText;

            dgdHousePrice.DataSource = dtRslt;
            dgdHousePrice.DataBind();
            TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "当前楼栋分类统计dgdHousePriceBind()：",
                "&&&&&&&&&&&&&&&&&&&&&&&&ENd");
        }
        #endregion
        #region 分页事件
        /// <summary>
        /// 改变datagrid的当前页索引事件的处理方法
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void dgdHousePrice_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The new index is set before rebinding so the grid renders the requested page;
            // dgdHousePriceBind then checks it against the page count.
            dgdHousePrice.CurrentPageIndex = e.NewPageIndex;
            int nProjectID = int.Parse(txtnProjectID.Text);
            int nBuildingID = int.Parse(txtnBuildingID.Text);
            int nFixPricePlanID = int.Parse(txtnFixPricePlanID.Text);
            // The category comes from the hidden field written by the link buttons, so paging
            // keeps the current grouping.
            int nStartType = int.Parse(txtnStartType.Text);
            //初始化楼栋查询条件
            ProductBaseDetail PBDetail = new ProductBaseDetail ();
            PBDetail.nProjectID = nProjectID;
            PBDetail.nBuildingID = nBuildingID;
            PBDetail.nProductType = 1;  //房间;
            PBDetail.nProductID = -1;   //查当前所有房间.
            dgdHousePriceBind(
                PBDetail,
                nStartType,
                nFixPricePlanID);
        }
        #endregion

        #region 排序
        /// <summary>
        /// 链接按钮事件处理方法。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbtHouseType_Click(object sender, System.EventArgs e)
        {
            // All four category buttons share this handler and are told apart by control ID; an
            // unrecognised ID keeps category 1.
            string sCorSortColumn = ((System.Web.UI.WebControls.LinkButton)sender).ID;

            //排序字段

            int nStartType = 1;

            switch (sCorSortColumn)
            {
                case "lbtHouseType":
                    nStartType = 1;
                    break;
                case "lbtFaceTo":
                    nStartType = 2;
                    break;
                case "lbtBuildingType":
                    nStartType = 3;
                    break;
                case "lbtBuildArea":
                    nStartType = 4;
                    break;
            }
            // The category is stored so that later paging postbacks group by the same category.
            txtnStartType.Text = nStartType.ToString();

            int nProjectID = int.Parse(txtnProjectID.Text);
            int nBuildingID = int.Parse(txtnBuildingID.Text);
            int nFixPricePlanID = int.Parse(txtnFixPricePlanID.Text);
            //初始化楼栋查询条件
            ProductBaseDetail PBDetail = new ProductBaseDetail ();
            PBDetail.nProjectID = nProjectID;
            PBDetail.nBuildingID = nBuildingID;
            PBDetail.nProductType = 1;  //房间;
            PBDetail.nProductID = -1;   //查当前所有房间.

            dgdHousePriceBind(
                PBDetail,
                nStartType,
                nFixPricePlanID);
        }
        #endregion
    }
}
