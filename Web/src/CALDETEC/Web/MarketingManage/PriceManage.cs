/*
 * Builds the main pricing workspace: a project drop-down plus three iframes. On the first request,
 * GetAndSetParameter takes the company from the query or session and binds the projects. It picks
 * the session project if that is positive, else the first listed one, and records the choice in
 * the session and a hidden field. It then points the ActiveX frame at either a building or the
 * whole project, gives the main frame a source only when returning with sIsBack=1, and loads
 * PriceManangeBottom.aspx into the bottom frame. Switching project resets the building to 0 and
 * rebuilds all three frames for the new project.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
namespace CALDETEC.Web.MarketingManage
{
    /// <summary>
    /// 定价管理界面.
    /// </summary>
    public class PriceManage : PageBase
    {
        #region 声明控件
        protected System.Web.UI.WebControls.TextBox txtnProjectID;
        protected System.Web.UI.WebControls.TextBox txtnCompanyID;
        protected System.Web.UI.WebControls.Label lblActiveFrame;
        protected System.Web.UI.HtmlControls.HtmlGenericControl PriceFrame;
        protected System.Web.UI.WebControls.Label lblMainFrame;
        protected System.Web.UI.WebControls.Label lblListHouse;
        protected System.Web.UI.WebControls.DropDownList ddlProject;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox txtnBuildingID;
        /// <summary>
        /// Holds the back flag ("1", or the default "0") so a project switch can rebuild the main
        /// frame the same way.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtsIsBack;
        protected System.Web.UI.WebControls.DropDownList DropDownList1;
        protected System.Web.UI.WebControls.Label lblFloorPrice;
        #endregion
        #region  页面事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
                GetAndSetParameter();
        }

        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
            this.Load += new System.EventHandler(this.Page_Load);
        }        
        #endregion
        #region  用户自定义函数
        /// <summary>
        /// 取得上个页面传递的参数并将这些参数储存到本页面的Hide值。赋值并加载数据。
        /// </summary>
        private void GetAndSetParameter()
        {
            int nCompanyID, nProjectID;
            int nBuildingID = 0;
            string sIsBack = "0";
            // The company comes from the query, else from the session; if both are missing, the
            // session parse throws.
            if (Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].Trim() != "")
            {
                nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
            }
            else
            {
                nCompanyID = int.Parse(Session["nCompanyID"].ToString());
            }


            txtnCompanyID.Text = nCompanyID.ToString();

            //set项目combox
            ddlProjectBind(nCompanyID);
            // A positive session project takes priority over the list default and is selected
            // through ddlSelected. If it is not among the listed items, the list keeps its default
            // while txtnProjectID still holds the session value.
            if (Session["nProjectID"] != null && int.Parse(Session["nProjectID"].ToString()) > 0)
            {
                nProjectID = int.Parse(Session["nProjectID"].ToString());
                ddlSelected(nProjectID);
            }
            else
            {
                // Without a usable session value, the list's current item is taken and saved to
                // the session; with no projects, that is the placeholder value -1.
                nProjectID = int.Parse(ddlProject.SelectedItem.Value);
                Session["nProjectID"] = nProjectID;
            }
            txtnProjectID.Text = nProjectID.ToString();
            //是否有回退选项
            if (Request.Params["sIsBack"] != null && Request.Params["sIsBack"].Trim() != "")
            {
                sIsBack = Request.Params["sIsBack"].ToString();
            }
            // sIsBack is kept as raw text; only the exact value "1" changes the main frame.
            txtsIsBack.Text = sIsBack;
            //传入的楼栋ID参数，有左下角索引过来，转回用
            if (Request.Params["nBuildingID"] != null && Request.Params["nBuildingID"].Trim() != "")
            {
                nBuildingID = int.Parse(Request.Params["nBuildingID"].ToString());
            }
            // The building ID defaults to 0 and decides the ActiveX mode: a positive building
            // shows that building, otherwise the whole project is shown.
            txtnBuildingID.Text = nBuildingID.ToString();
            //页面初始化
            if (nBuildingID > 0)
                InitActiveFrame(nBuildingID, 2);
            else
                InitActiveFrame(nProjectID, 1);
            // Each frame builder writes only its own label, so these calls are independent of one
            // another.
            InitMianFrame(sIsBack, nBuildingID);
            InitListHouseFrame();
        }
        /// <summary>
        /// 楼盘项目下拉菜单
        /// </summary>
        /// <param name="nCompanyID"></param>
        private void ddlProjectBind(int nCompanyID)
        {
            string[] sQueryContent = new string[2];
            string[] sParamName = new string[1];
            string[] sParamValue = new string[1];
            sQueryContent[0] = "nProjectID";
            sQueryContent[1] = "sProjectName";

            sParamName[0] = "nCompanyID";
            // The filter value includes its operator, for example "=5" for company 5.
            sParamValue[0] = "=" + nCompanyID.ToString();

            CALDETEC.DataAccess.RealtyProjectsDB db =
                new CALDETEC.DataAccess.RealtyProjectsDB();
            CALDETEC.Common.Data.RealtyProjectsDetail[] hstRet = db.GetRealtyProjectsInfo(sQueryContent, sParamName, sParamValue);


            TraceDebug.nWriteLog(0,
                "项目设置(房间资料页面层)", "ddlProjectBind",
                "sQueryContent=" + sQueryContent
                + ", sParamName=" + sParamName
                + ", sParamValue=" + sParamValue);

            DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(hstRet, typeof(CALDETEC.Common.Data.RealtyProjectsDetail));

            int cnt = dt.Rows.Count;
            // With no rows, the list gets a single disabled "没有项目" item valued -1, which
            // GetAndSetParameter may then write to the session.
            if (cnt > 0)
            {
                ddlProject.DataValueField = "nProjectID";
                ddlProject.DataTextField = "sProjectName";
                ddlProject.DataSource = dt;
                ddlProject.DataBind();
            }
            else
            {
                ddlProject.Items.Clear();
                ddlProject.Items.Add("没有项目");
                ddlProject.Items[0].Value = "-1";
                ddlProject.Enabled = false;
            }
        }
        /// <summary>
        /// 初始化租控件
        /// </summary>
        /// <param name="nID">项目ID</param>
        private void InitActiveFrame(int nID, int nType)
        {
            string sActiveX;
            // nType 2 passes the ID as nBuildingID and any other value passes it as nProjectID;
            // both forms use nControlID=3 and the same frame id and name.
            if (nType == 2)
                sActiveX = "<IFRAME language='C#' id='ActiveFrame' style='BACKGROUND-COLOR: transparent' " +
                    "name='left' marginWidth='0' marginHeight='0' src='../Sales/ActiveX.aspx?nControlID=3&nBuildingID=" + nID.ToString() +
                    "'  frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
            else
                sActiveX = "<IFRAME language='C#' id='ActiveFrame' style='BACKGROUND-COLOR: transparent' " +
                    "name='left' marginWidth='0' marginHeight='0' src='../Sales/ActiveX.aspx?nControlID=3&nProjectID=" + nID.ToString() +
                    "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
            lblActiveFrame.Text = sActiveX;
        }
        /// <summary>
        /// 初始化Main 页面
        /// </summary>
        /// <param name="sIsBack">是否回退页面</param>
        private void InitMianFrame(string sIsBack, int nBuildingID)
        {
            string MainFrame;
            // Only "1" gives the main frame a source, reopening PriceManangeMain.aspx with the
            // building ID; otherwise the frame starts blank.
            if (sIsBack == "1")
                MainFrame = "<IFRAME language='C#' id='MainFrame' src='PriceManangeMain.aspx?sIsBack=1&nBuildingID=" + nBuildingID.ToString() + "' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
            else
                MainFrame = "<IFRAME language='C#' id='MainFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
            lblMainFrame.Text = MainFrame;
        }
        /// <summary>
        /// 初始化ListHouse 页面
        /// </summary>
        private void InitListHouseFrame()
        {
            // The bottom frame always starts without nHouseID, so PriceManangeBottom hides its
            // house panel until it is loaded with one.
            string ListHouse = "<IFRAME language='C#' id='ListHouseFrame' style='BACKGROUND-COLOR: transparent' name='Bottom' marginWidth='0' marginHeight='0' src='PriceManangeBottom.aspx' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
            lblListHouse.Text = ListHouse;
        }
        /// <summary>
        /// 取得项目默认地价
        /// </summary>
        /// <param name="nProjectID"></param>
        private void InitHouseData(int nProjectID)
        {

        }
        #endregion
        #region  Control事件
        /// <summary>
        /// 切换楼盘
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A project switch always clears the building, so the building branch below is never
            // taken here and the project view is shown.
            int nBuildingID = 0;
            txtnBuildingID.Text = nBuildingID.ToString();
            int nProjectID = int.Parse(ddlProject.SelectedItem.Value);
            txtnProjectID.Text = nProjectID.ToString();
            // The session is updated so the next first load defaults to this project.
            Session["nProjectID"] = nProjectID;
            // The stored back flag is reused; with "1", the main frame reopens
            // PriceManangeMain.aspx with building 0.
            string sIsBack = txtsIsBack.Text;
            if (nBuildingID > 0)
                InitActiveFrame(nBuildingID, 2);
            else
                InitActiveFrame(nProjectID, 1);
            InitMianFrame(sIsBack, nBuildingID);
            InitListHouseFrame();
        }
        private void ddlSelected(int nID)
        {
            // Non-positive IDs are ignored. Items are compared as strings against the ID's text,
            // and the first match is selected.
            if (nID > 0)
            {
                for (int i = 0; i < ddlProject.Items.Count; i++)
                    if (nID.ToString() == ddlProject.Items[i].Value)
                    {
                        ddlProject.Items[i].Selected = true;
                        break;
                    }
            }
        }
        #endregion

    }
}
