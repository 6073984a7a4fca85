/*
 * Lets the user pick a project, region and building for the empty-house detail report, and shows
 * the data page for that choice in an iframe. On the first request GetParameter takes the IDs from
 * the query, or else from the session project, and fills the Project control. It then builds the
 * data page URL from the IDs, the project name and a history link. ibtGO_Click builds the same URL
 * from the control's current selection. GetShowPage accepts a replacement data page from the query
 * only when it is a relative name.
 */
using CALDETEC.Web;
using System;
using System.Web;
using CALDETEC.BusinessRules;
using CALDETEC.Web.StatisticReport.ReportDisplay;
using System.Web.UI.WebControls;

namespace SaleWeb.StatisticReport.SalesReport
{
    using CALDETEC.Web.PublicPage;

    /// <summary>
    /// Summary description for EmptyHouseDetail_Select.
    /// </summary>
    public class EmptyHouseDetail_Select : CALDETEC.Web.PageBase
    {
        protected Label lblData;
        protected ImageButton ibtGO;
        protected System.Web.UI.UserControl UCProject;

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                GetParameter();
            }
        }

        #region Web 窗体设计器生成的代码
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
            this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        //取得参数
        private void GetParameter()
        {
            // The query value wins over nGetCompanyID; int.Parse throws on a non-numeric value.
            int nCompanyID = 5;
            if (Request.Params["nCompanyID"] != null)
                nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
            else
                nCompanyID = int.Parse(nGetCompanyID().ToString());
            string sShowPage = GetShowPage();

            // "0" means nothing chosen, and the data page turns "0" into "-1".
            string sProjectID = "0";
            string sRegionID = "0";
            string sBuildingID = "0";
            string sProName = "";

            // The region and building in the query are read only when a project ID is given with
            // them.
            if (Request.Params["sProjectID"] != null && Request.Params["sProjectID"].ToString() != "")
            {
                sProjectID = Request.Params["sProjectID"].ToString();
                if (Request.Params["nRegionID"] != null && Request.Params["nRegionID"].ToString() != "")
                    sRegionID = Request.Params["nRegionID"].ToString();
                if (Request.Params["sBuildingID"] != null && Request.Params["sBuildingID"].ToString() != "")
                    sBuildingID = Request.Params["sBuildingID"].ToString();

                ((Project)UCProject).ShowBuilding(sBuildingID, sRegionID, sProjectID, "UCProject_");
                sProName = ((Project)UCProject).GetName();
            }
            else
            {
                // Falls back to the session's project; any exception, such as a missing session
                // value, shows the control with all IDs "0".
                try
                {
                    ((Project)UCProject).ShowBuilding("0", "0", Session["nProjectID"].ToString(), "UCProject_");
                }
                catch
                {
                    ((Project)UCProject).ShowBuilding("0", "0", "0", "UCProject_");
                }
                sProName = ((Project)UCProject).GetName();
            }

            // These parameter names are the ones EmptyHouseDetail_Data.GetParameter and LoadData
            // read.
            sShowPage = sShowPage + "?nProjectID=" + sProjectID + "&nRegionID=" + sRegionID
                + "&sBuildingID=" + sBuildingID + "&sName=" + sProName;
            
            //记录URL到XML中
            if (Request.Params["sHistoryUrl"] != null)
            {
                // The per-user XML file here is the same "<nUserID>.xml" two folders up that the
                // data page loads.
                string xmlSrcFile = this.Server.MapPath("../../" + nGetUserID().ToString() + ".xml");
                ReportMng rm = new ReportMng();
                rm.WriteHistoryUrlToXml(xmlSrcFile);
            }

            // The history link has its '&' replaced by "$$", so it travels as the single value of
            // sHistoryUrl.
            sShowPage = sShowPage + "&sHistoryUrl=" + this.GetHistoryUrl(sProjectID, sRegionID, sBuildingID);

            // The whole URL is attribute-encoded before it is placed in the iframe's src.
            lblData.Text = "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src='" + HttpUtility.HtmlAttributeEncode(sShowPage) +
                "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
        }

        private string GetShowPage()
        {
            string sShowPage = "EmptyHouseDetail_Data.aspx";
            if (Request.Params["sShowPage"] != null && IsRelativePage(Request.Params["sShowPage"].ToString()))
                sShowPage = Request.Params["sShowPage"].ToString();
            return sShowPage;
        }

        /// <summary>
        /// The value must parse as a relative URI, and any colon must come after the first '/', '?'
        /// or '#'. For example, "Other.aspx" and "a/b:c" pass, while "x:y" fails.
        /// </summary>
        private static bool IsRelativePage(string sPage)
        {
            Uri uri;
            if (!Uri.TryCreate(sPage, UriKind.Relative, out uri))
                return false;
            int nColon = sPage.IndexOf(':');
            int nEnd = sPage.IndexOfAny(new char[] { '/', '?', '#' });
            return nColon < 0 || (nEnd >= 0 && nEnd < nColon);
        }

        /// <summary>
        /// For project 3 with no region or building this returns
        /// "../SalesReport/EmptyHouseDetail_Select.aspx?sShowPage=EmptyHouseDetail_Data.aspx$$sProjectID=3$$nRegionID=0$$sBuildingID=0".
        /// The '?' is kept and only the ampersands are replaced.
        /// </summary>
        private string GetHistoryUrl(string sProjectID, string sRegionID, string sBuildingID)
        {
            string sUrl = "../SalesReport/EmptyHouseDetail_Select.aspx";

            string sShowPage = GetShowPage();

            sUrl = sUrl + "?sShowPage=" + sShowPage;

            if (Request.Params["nCompanyID"] != null)
                sUrl = sUrl + "&nCompanyID=" + Request.Params["nCompanyID"].ToString();

            if (Request.Params["sCustomerName"] != null)
                sUrl = sUrl + "&sCustomerName=" + Request.Params["sCustomerName"].ToString();

            sUrl = sUrl + "&sProjectID=" + sProjectID + "&nRegionID=" + sRegionID
                + "&sBuildingID=" + sBuildingID;

            sUrl = sUrl.Replace("&", "$$");

            return sUrl;
        }

        /// <summary>
        /// The control is shown again with its own selection, and the URL is rebuilt as in
        /// GetParameter but without recording history.
        /// </summary>
        private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            //取得选择控件中选择的项，呈现后续的页面 ///
            string sProjectID = ((Project)this.UCProject).GetProjectID();
            string sRegionID = ((Project)this.UCProject).GetRegionID();
            string sBuildingID = ((Project)this.UCProject).GetBuildingID();
            string sProName = ((Project)this.UCProject).GetName();

            ((Project)UCProject).ShowBuilding(sBuildingID, sRegionID, sProjectID, "UCProject_");

            string sShowPage = GetShowPage();

            sShowPage = sShowPage + "?nProjectID=" + sProjectID.ToString()
                + "&nRegionID=" + sRegionID.ToString() + "&sBuildingID=" + sBuildingID + "&sName=" + sProName;
            sShowPage = sShowPage + "&sHistoryUrl=" + this.GetHistoryUrl(sProjectID, sRegionID, sBuildingID);

            lblData.Text = "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src='" + HttpUtility.HtmlAttributeEncode(sShowPage) +
                "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
        }
    }
}
