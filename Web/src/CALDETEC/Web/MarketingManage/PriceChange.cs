/*
 * Hosts the price-adjustment view: a project drop-down for the company plus two iframes. On first
 * load it resolves the company and fills the drop-down. Only when at least one project exists does
 * it point the ActiveX frame at the selected project and the house-view frame at
 * FrameViewHouse.aspx. Changing the project later repoints only the ActiveX frame.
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
    /// 调价。
    /// </summary>
    public class PriceChange : PageBase
    {
        #region 声明控件
        protected System.Web.UI.WebControls.Label lblBuildingActiveX;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.DropDownList ddlProject;
        protected System.Web.UI.WebControls.Label lblViewHouse;
        #endregion

        #region  页面事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                
                int nCompanyID;
                // The query's company ID is used only when the session has none; otherwise
                // nGetCompanyID supplies it.
                if (Session["nCompanyID"] == null && Request.Params["nCompanyID"] != null)
                {
                    nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
                }
                else
                {
                    nCompanyID = int.Parse(nGetCompanyID().ToString());
                }

                // When no project exists, both frame labels stay empty.
                if (ListAllProject(nCompanyID))
                {                   
                    // The selected drop-down value is spliced into the frame URL as nProjectID,
                    // together with nControlID=12.
                    lblBuildingActiveX.Text = "<IFRAME id='ActiveX' style='CLEAR: none; DISPLAY: inline' name='ActiveX' align='top'  frameBorder='no' " +
                        "width='100%' scrolling='no' height='100%' src='../Sales/ActiveX.aspx?nControlID=12&nProjectID=" + ddlProject.SelectedItem.Value + "'></IFRAME>";
                    lblViewHouse.Text = "<IFRAME id='FrmView' style='CLEAR: none; DISPLAY: inline' name='FrmView' align='top'  frameBorder='no' width='100%' scrolling='no' height='100%' src='FrameViewHouse.aspx'></IFRAME>";
                }
            }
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
            this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        #region  用户自定义函数
        /// <summary>
        /// 显示所有的项目名称。
        /// </summary>
        private bool ListAllProject(int nCompanyID)
        {

            // Returns true only when the lookup yields at least one project.
            bool bResult = false;

            ddlProject.Items.Clear();

            //项目表的内容查询.
            string[] sQueryContent = new string[2];
            string[] sParamName = new string[1];
            string[] sParamValue = new string[1];

            sQueryContent[0] = "nProjectID";
            sQueryContent[1] = "sProjectName";
            sParamName[0] = "nCompanyID";
            // The parameter value carries its comparison operator as well as the number, for
            // example " = 5" for company 5.
            sParamValue[0] = " = " + nCompanyID.ToString();

            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllProject", sQueryContent);
            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllProject", sParamName);
            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllProject", sParamValue);

            RealtyProjectsDB RealtyProjectsDB = new RealtyProjectsDB();
            RealtyProjectsDetail[] myHTForDB = RealtyProjectsDB.GetRealtyProjectsInfo(sQueryContent, sParamName, sParamValue);
            TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllProject",
                myHTForDB, typeof(CALDETEC.Common.Data.RealtyProjectsDetail));
            DataTable dTab = new DataTable();

            // A null or empty result leaves the list empty, which triggers the placeholder below.
            if (myHTForDB != null && myHTForDB.Length > 0)
            {
                dTab = ArraryToDataTable.rConvertArraryToDataTable(myHTForDB, typeof(CALDETEC.Common.Data.RealtyProjectsDetail));
                ddlProject.DataSource = dTab;
                ddlProject.DataBind();
                ddlProject.SelectedIndex = 0;
                bResult = true;
            }

            // The placeholder's value is "0"; Page_Load builds no frame from it, because this
            // method then returns false.
            if (ddlProject.Items.Count == 0)
                ddlProject.Items.Insert(0, new ListItem("==没有项目==", "0"));

            // Whatever was selected above, the last item ends up selected: index 2 with three
            // projects, index 0 with only the placeholder.
            ddlProject.SelectedIndex = ddlProject.Items.Count - 1;

            return bResult;

        }
        #endregion

        #region  Control事件
        private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only the ActiveX frame is rebuilt; the house-view label keeps its earlier content.
            lblBuildingActiveX.Text = "<IFRAME id='ActiveX' style='CLEAR: none; DISPLAY: inline' name='ActiveX' align='top'  frameBorder='no' " +
                "width='100%' scrolling='no' height='100%' src='../Sales/ActiveX.aspx?nControlID=12&nProjectID=" + ddlProject.SelectedItem.Value + "'></IFRAME>";
        }
        #endregion
    }
}
