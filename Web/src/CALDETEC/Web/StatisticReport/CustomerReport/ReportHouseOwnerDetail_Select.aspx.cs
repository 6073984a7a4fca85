/*
 * Collects a date range, a project, region and building choice from the UCProject control and a
 * customer name, then writes an iframe whose URL opens the data page with those values in its
 * query string. The first load and the Go button build the same URL, one from query values and the
 * other from the posted form. GetHistoryUrl builds a link back to this page with the current
 * choices and replaces "&" with "$$", so the link travels as the single sHistoryUrl value.
 * IsLocalPage limits which sShowPage values are used for the iframe.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web.StatisticReport;

namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	/// <summary>
	/// ReportHouseOwnerDetai_Select 的摘要说明。
	/// </summary>
	public class ReportHouseOwnerDetail_Select : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList ddlProject;
        protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.ImageButton ibtGO;
        protected System.Web.UI.UserControl UCProject;
        protected System.Web.UI.WebControls.Label lblRegion;
        protected System.Web.UI.WebControls.Label lblData;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
        protected System.Web.UI.WebControls.TextBox txtEndDate;
        protected System.Web.UI.WebControls.TextBox txtCustomerName;
        protected System.Web.UI.WebControls.Label lblBuilding;
       

		private void Page_Load(object sender, System.EventArgs e)
		{
            if (!this.IsPostBack)
            {
                //公司ID
                int nCompanyID = 5;
                // int.Parse throws on a non-numeric nCompanyID; without the parameter the base
                // page's company ID is used.
                if (Request.Params["nCompanyID"] != null)
                    nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
                else
                    nCompanyID = int.Parse(this.nGetCompanyID().ToString());
                //是否显示业主资料明表还是业主资料汇总表
                string sShowPage = "ReportHouseOwnerDetail_Data.aspx";
                // Only a relative page name is accepted here; anything else falls back to the
                // owner detail data page.
                if (Request.Params["sShowPage"] != null && IsLocalPage(Request.Params["sShowPage"].ToString()))
                    sShowPage = Request.Params["sShowPage"].ToString();
                string sType = "1";
                // A missing sType or a value of "0" becomes "1".
                if (Request.Params["sType"] != null && Request.Params["sType"].ToString() != "0")
                    sType = Request.Params["sType"].ToString();
                string sName = "";
                string sProjectID = "0";
                string sRegionID = "0";
                string sBuildingID = "0";
                System.DateTime dtStartDate = System.DateTime.Now;
                System.DateTime dtEndDate = System.DateTime.Now;
                //开始日期
                if (Request.Params["StartDate"] != null)
                {
                    // Dates are checked with IfStrtoDateTime before parsing; an invalid value
                    // leaves today's date.
                    if (new CALDETEC.Web.Toolkit.CheckData().IfStrtoDateTime(Request.Params["StartDate"].ToString()))
                        dtStartDate = DateTime.Parse(Request.Params["StartDate"].ToString());
                }
                //结束日期
                if (Request.Params["EndDate"] != null)
                {
                    // The end date defaults to one month after the start, minus a day, only when
                    // EndDate is absent. For example, a start of 3 January gives 2 February. An
                    // invalid EndDate stays today.
                    if (new CALDETEC.Web.Toolkit.CheckData().IfStrtoDateTime(Request.Params["EndDate"].ToString()))
                        dtEndDate = DateTime.Parse(Request.Params["EndDate"].ToString());
                }
                else
                    dtEndDate = dtStartDate.AddMonths(1).AddDays(-1);
                txtStartDate.Text = dtStartDate.ToShortDateString();
                txtEndDate.Text = dtEndDate.ToShortDateString();
                //项目ID, 城市ID, 楼宇ID 
                if (Request.Params["sProjectID"] != null && Request.Params["sProjectID"].ToString() != "")
                {
                    // Region and building are read only when a project is given; the control then
                    // restores that selection and supplies the display name.
                    sProjectID = Request.Params["sProjectID"].ToString();
                    if (Request.Params["nRegionID"] != null && Request.Params["nRegionID"].ToString() != "")
                        sRegionID = Request.Params["nRegionID"].ToString();
                    if (Request.Params["sBuildingID"] != null && Request.Params["sBuildingID"].ToString() != "")
                        sBuildingID = Request.Params["sBuildingID"].ToString();
                    ((CALDETEC.Web.PublicPage.Project)this.UCProject).ShowBuilding(sBuildingID, sRegionID, sProjectID, "UCProject_");
                    //得到UCProject中的ddlProject的选择文本
                    sName = ((CALDETEC.Web.PublicPage.Project)this.UCProject).GetName();
                }
                else
                    ((CALDETEC.Web.PublicPage.Project)this.UCProject).ShowBuilding("0", "0", "0", "UCProject_");
                //在page_load 中只给lblData的外链的页面进行赋值
                string sUrl = sShowPage + "?dtStartDate=" + dtStartDate.ToShortDateString() + "&dtEndDate=" + dtEndDate.ToShortDateString() + "&nProjectID=" + sProjectID
                     + "&nRegionID=" + sRegionID + "&sBuildingID=" + sBuildingID + "&sName=" + HttpUtility.UrlEncode(sName) + "&sType=" + sType + "&sCustomerName=" + HttpUtility.UrlEncode(txtCustomerName.Text);
                // The history link is written to the per-user XML file only when this page was
                // reached with an sHistoryUrl parameter.
                if (Request.Params["sHistoryUrl"] != null)
                {
                    //插入查询条件的回溯连接----业主资料明表里用到
                    string sFilePath = Server.MapPath("../../" + nGetUserID().ToString() + ".xml");
                    new CALDETEC.BusinessRules.ReportMng().WriteHistoryUrlToXml(sFilePath);
                }
                // The history link is added without URL encoding; its "$$" separators keep it from
                // splitting into separate parameters.
                sUrl = sUrl + "&sHistoryUrl=" + this.GetHistoryUrl(sProjectID, sRegionID, sBuildingID);
                // HtmlAttributeEncode keeps the URL inside the src attribute.
                lblData.Text = "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src='" + HttpUtility.HtmlAttributeEncode(sUrl) + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";

            }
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
            this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        /// <summary>
        /// 查询栏 查询日期
        /// </summary>
        private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            //开始日期
            DateTime startDate = System.DateTime.Now;
            DateTime endDate = System.DateTime.Now;
            //开始日期
            CALDETEC.Web.Toolkit.CheckData myCheckDate = new CALDETEC.Web.Toolkit.CheckData();
            string sLocation;
            // The end date is read only when the start date is valid; otherwise both stay today.
            if (myCheckDate.IfStrtoDateTime(Request.Params["txtStartDate"]))
            {
                startDate = DateTime.Parse(Request.Params["txtStartDate"].ToString());
                if (myCheckDate.IfStrtoDateTime(Request.Params["txtEndDate"]))
                    endDate = DateTime.Parse(Request.Params["txtEndDate"].ToString());
            }
            string nProjectID = ((CALDETEC.Web.PublicPage.Project)this.UCProject).GetProjectID();
            string nRegionID = ((CALDETEC.Web.PublicPage.Project)this.UCProject).GetRegionID();
            string sBuildingID = ((CALDETEC.Web.PublicPage.Project)this.UCProject).GetBuildingID();
            string sName = ((CALDETEC.Web.PublicPage.Project)this.UCProject).GetName();
            string sType = "1";
            if (Request.Params["sType"] != null && Request.Params["sType"].ToString() != "0")
                sType = Request.Params["sType"].ToString();
            ((CALDETEC.Web.PublicPage.Project)this.UCProject).ShowBuilding(sBuildingID, nRegionID, nProjectID, "UCProject_");
            
            //子资料界面的页面
            string sShowPage = "ReportHouseOwnerDetail_Data.aspx";
            if (Request.Params["sShowPage"] != null && IsLocalPage(Request.Params["sShowPage"].ToString()))
                sShowPage = Request.Params["sShowPage"].ToString();
            sShowPage = sShowPage + "?dtStartDate=" + startDate.ToShortDateString() + 
                            "&dtEndDate=" + endDate.ToShortDateString() + "&nProjectID=" + nProjectID.ToString() +
                            "&nRegionID=" + nRegionID.ToString() + "&sBuildingID=" + sBuildingID + "&sName=" + HttpUtility.UrlEncode(sName) + "&sType=" + sType + "&sCustomerName=" + HttpUtility.UrlEncode(txtCustomerName.Text);
            // Built from the posted choices, so a later history link returns to this same
            // selection.
            sLocation = GetHistoryUrl(nProjectID, nRegionID, sBuildingID);
            sShowPage = sShowPage + "&sHistoryUrl=" + sLocation;
            lblData.Text = "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src='" + HttpUtility.HtmlAttributeEncode(sShowPage) + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
        }
        /// <summary>
        /// 得到本页面回溯查询条件页面的连接
        /// </summary>
        /// <param name="sProjectID"></param>
        /// <param name="sRegionID"></param>
        /// <param name="sBuildingID"></param>
        /// <returns></returns>
        private string GetHistoryUrl(string sProjectID, string sRegionID, string sBuildingID)
        {
            //子资料界面的页面
            string sLocation = "../CustomerReport/ReportHouseOwnerDetail_Select.aspx";
            string sProjectName = "ReportHouseOwnerDetail_Data.aspx";
            // With defaults, sType=2 and project 7, the result starts
            // "../CustomerReport/ReportHouseOwnerDetail_Select.aspx?sShowPage=ReportHouseOwnerDetail_Data.aspx$$sType=2$$sProjectID=7$$nRegionID=0".
            // It then continues with "$$sBuildingID=0", the start date and the end date.
            if (Request.Params["sShowPage"] != null)
                sProjectName = Request.Params["sShowPage"].ToString();
            sLocation = sLocation + "?sShowPage=" + sProjectName;
            if (Request.Params["sType"] != null && Request.Params["sType"].ToString() != "0")
                sLocation = sLocation + "&sType=" + Request.Params["sType"].ToString();
            if (Request.Params["nCompanyID"] != null)
                sLocation = sLocation + "&nCompanyID=" + Request.Params["nCompanyID"].ToString();
            //项目，城市，楼宇
            sLocation = sLocation + "&sProjectID=" + sProjectID;
            sLocation = sLocation + "&nRegionID=" + sRegionID;
            sLocation = sLocation + "&sBuildingID=" + sBuildingID;
            //开始日期和结束日期
            sLocation = sLocation + "&StartDate=" + txtStartDate.Text + "&EndDate=" + txtEndDate.Text;
            // Every "&" becomes "$$" so the whole link fits in one query value of the data page's
            // URL.
            sLocation = sLocation.Replace("&", "$$");
            return sLocation;
        }
        /// <summary>
        /// 判断页面地址是否为本站相对地址
        /// </summary>
        private bool IsLocalPage(string sPage)
        {
            // Backslashes are turned into slashes first. Anything with a colon, such as a scheme
            // or drive, and anything starting with "//" is rejected, so "\\host/x" fails and
            // "Other.aspx" passes.
            string sPath = sPage.TrimStart().Replace('\\', '/');
            return sPath.IndexOf(':') < 0 && !sPath.StartsWith("//");
        }
	}
}
