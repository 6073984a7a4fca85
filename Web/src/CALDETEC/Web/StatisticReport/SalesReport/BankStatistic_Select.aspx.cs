/*
 * Builds the filter screen for a bank collection statistic and shows the results page inside an
 * iframe. On the first request GetParameter binds the company list, which cascades through
 * projects, regions and buildings. It then fills banks and payment templates, restores any
 * selections passed in the query string, and writes an iframe that points at the data page with
 * those filters. On later postbacks the controls keep their state: changing the project or region
 * rebinds the lists that depend on it, and the GO button rebuilds the iframe from the current
 * selections. Both paths append a history URL from GetHistoryUrl that reopens this page with the
 * same filters.
 */
namespace CALDETEC.Web.StatisticReport.SalesReport
{
    using CALDETEC.BusinessRules;
    using CALDETEC.Common;
    using CALDETEC.Common.Data;
    using CALDETEC.Common.Debug;
    using CALDETEC.DataAccess;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class BankStatistic_Select : PageBase
    {
        /// <summary>
        /// Receives raw iframe markup, so its text is rendered as HTML rather than shown as plain
        /// text.
        /// </summary>
        protected Label lblData;
        protected TextBox txtEndDate;
        protected TextBox txtStartDate;
        protected DropDownList ddlBanks;
        protected DropDownList ddlPaymentTemplate;
        protected DropDownList ddlProject;
        protected DropDownList ddlRegion;
        protected DropDownList ddlBuilding;
        protected DropDownList ddlCompany;
        protected ImageButton ibtGO;

        private void Page_Load(object sender, EventArgs e)
        {
            // Lists are bound only on the first request; on postbacks they keep their view state,
            // so the selection events and the GO button see the user's choices.
            if (!IsPostBack)
                GetParameter();
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
            ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
            ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        private void GetParameter()
        {
            int nCompantID = 5;
            if (Request.Params["nCompanyID"] != null)
                nCompantID = int.Parse(nGetCompanyID().ToString());
            else
                nCompantID = int.Parse(nGetCompanyID().ToString());
            // Must run first, because binding the company list cascades into the project, region
            // and building lists that the selections below depend on.
            ddlCompanyBind(nCompantID);
            //搜索，数据页面
            string sShowPage = "BankStatistic_Data.aspx";
            // A caller may name a different data page, but only a well-formed relative URI is
            // accepted; anything else keeps the default page.
            if (Request.Params["sShowPage"] != null && IsRelativePage(Request.Params["sShowPage"].ToString()))
                sShowPage = Request.Params["sShowPage"].ToString();
            // "0" means no project, region or building filter when the query string names none.
            string sProjectID = "0";
            string sRegionID = "0";
            string sBuildingID = "0";
            string sName = "";
            if (Request.Params["sProjectID"] != null && Request.Params["sProjectID"].ToString() != "")
            {
                sProjectID = Request.Params["sProjectID"].ToString();
                ddlSelected(ddlProject, sProjectID);
                // Rebinds regions, and through them buildings, for the chosen project, since the
                // cascade from company binding used the first project.
                vddlRegionBind(ddlProject.SelectedItem.Value);
                if (Request.Params["nRegionID"] != null && Request.Params["nRegionID"].ToString() != "")
                {
                    sRegionID = Request.Params["nRegionID"].ToString();
                    vddlRegionBind(ddlProject.SelectedItem.Value);
                    ddlSelected(ddlRegion, sRegionID);
                }
                // Buildings are rebound from the region selected now, so a building id is only
                // found if it belongs to that region; with no nRegionID the region list stays on
                // its leading "-1" entry.
                if (Request.Params["sBuildingID"] != null && Request.Params["sBuildingID"].ToString() != "")
                {
                    sBuildingID = Request.Params["sBuildingID"].ToString();
                    vddlBuildingBind(ddlRegion.SelectedItem.Value);
                    ddlSelected(ddlBuilding, sBuildingID);
                }
                sName = ddlProject.SelectedItem.Text;
            }
            // Banks are read for the company and templates for the project selected now, so these
            // calls come after the project selection above.
            vBankBind(nCompantID);
            vPaymentTemplateBind();
            // vddlSelected leaves the current choice unchanged when no item has the given value.
            if (Request.Params["nTakeBankID"] != null)
                vddlSelected(ddlBanks, Request.Params["nTakeBankID"].ToString());
            if (Request.Params["nPaymentTemplateID"] != null)
                vddlSelected(ddlPaymentTemplate, Request.Params["nPaymentTemplateID"].ToString());
            if (Request.Params["dtStartDate"] != null)
                txtStartDate.Text = Request.Params["dtStartDate"].ToString();
            if (Request.Params["dtEndDate"] != null)
                txtEndDate.Text = Request.Params["dtEndDate"].ToString();

            // At least one bank and one payment template must exist, because SelectedItem is read
            // from both lists here. slblName joins the project name and the template name with no
            // separator, so "ProjectA" and "Plan1" give "ProjectAPlan1".
            sShowPage = sShowPage + "?nProjectID=" + sProjectID + "&nRegionID=" + sRegionID + "&sBuildingID=" + sBuildingID + "&sName=" + sName + "&nTakeBankID=" +
                ddlBanks.SelectedItem.Value + "&nPaymentTemplateID=" + ddlPaymentTemplate.SelectedItem.Value + "&dtStartDate=" +
                txtStartDate.Text + "&dtEndDate=" + txtEndDate.Text + "&slblName=" + ddlProject.SelectedItem.Text + ddlPaymentTemplate.SelectedItem.Text;
            // When the caller passes sHistoryUrl, ReportMng receives a per-user XML path built
            // from the user id two folders up; for example, user 42 maps "../../42.xml".
            if (Request.Params["sHistoryUrl"] != null)
            {
                string sFileName = Server.MapPath("../../" + nGetUserID().ToString() + ".xml");
                ReportMng rm = new ReportMng();
                rm.WriteHistoryUrlToXml(sFileName);
            }
            // The history link is nested inside this query string; GetHistoryUrl turns its "&"
            // into "$$" so its own parameters are not read as parameters of the data page.
            sShowPage += "&sHistoryUrl=" + GetHistoryUrl(sProjectID, sRegionID, sBuildingID);
            // HtmlAttributeEncode stops quotes and ampersands in the URL from breaking out of the
            // single-quoted src attribute.
            lblData.Text = "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' " +
                "src='" + HttpUtility.HtmlAttributeEncode(sShowPage) + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
        }

        private static bool IsRelativePage(string sPage)
        {
            return Uri.IsWellFormedUriString(sPage, UriKind.Relative);
        }

        /// <summary>
        /// Rebuilds a link back to this page that carries the current filters under the names
        /// GetParameter reads (sProjectID, nRegionID, sBuildingID, nTakeBankID and the rest), so
        /// following it restores the same selections. nCompanyID and sCustomerName are passed on
        /// only if this request had them.
        /// </summary>
        private string GetHistoryUrl(string sProjectID, string sRegionID, string sBuildingID)
        {
            string url = "../SalesReport/BankStatistic_Select.aspx";
            string showPage = "BankStatistic_Data.aspx";
            if (Request.Params["sShowPage"] != null)
                showPage = Request.Params["sShowPage"].ToString();
            url = url + "?sShowPage=" + showPage;
            if (Request.Params["nCompanyID"] != null)
                url = url + "&nCompanyID=" + Request.Params["nCompanyID"].ToString();
            if (Request.Params["sCustomerName"] != null)
                url = url + "&sCustomerName=" + Request.Params["sCustomerName"].ToString();
            url = url + "&sProjectID=" + sProjectID;
            url = url + "&nRegionID=" + sRegionID;
            url = url + "&sBuildingID=" + sBuildingID;
            url = url + "&nTakeBankID=" + ddlBanks.SelectedItem.Value;
            url = url + "&nPaymentTemplateID=" + ddlPaymentTemplate.SelectedItem.Value;
            url = url + "&dtStartDate=" + txtStartDate.Text;
            url = url + "&dtEndDate=" + txtEndDate.Text;
            url = url + "&slblName=" + ddlProject.SelectedItem.Text + ddlPaymentTemplate.SelectedItem.Text;
            // Every "&" becomes "$$", so "...?sShowPage=A.aspx&nCompanyID=3" turns into
            // "...?sShowPage=A.aspx$$nCompanyID=3" and the whole link can travel as one parameter
            // value.
            url = url.Replace("&", "$$");
            return url;
        }

        /// <summary>
        /// Runs on postback, so the filters come from the controls' current state rather than the
        /// query string; otherwise it builds the same data URL and iframe as GetParameter.
        /// </summary>
        private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string sProjectID = ddlProject.SelectedItem.Value;
            string sRegionID = ddlRegion.SelectedItem.Value;
            string sBuildingID = ddlBuilding.SelectedItem.Value;
            string sName = ddlProject.SelectedItem.Text;
            //搜索，数据页面
            string sShowPage = "BankStatistic_Data.aspx";
            if (Request.Params["sShowPage"] != null && IsRelativePage(Request.Params["sShowPage"].ToString()))
                sShowPage = Request.Params["sShowPage"].ToString();
            sShowPage = sShowPage + "?nProjectID=" + sProjectID.ToString() + "&nRegionID=" + sRegionID.ToString() + "&sBuildingID=" + sBuildingID + "&sName=" + sName + "&nTakeBankID=" +
                ddlBanks.SelectedItem.Value + "&nPaymentTemplateID=" + ddlPaymentTemplate.SelectedItem.Value + "&dtStartDate=" + txtStartDate.Text + "&dtEndDate=" +
                txtEndDate.Text + "&slblName=" + ddlProject.SelectedItem.Text + ddlPaymentTemplate.SelectedItem.Text;
            sShowPage += "&sHistoryUrl=" + GetHistoryUrl(sProjectID, sRegionID, sBuildingID);
            lblData.Text = "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' " +
                "src='" + HttpUtility.HtmlAttributeEncode(sShowPage) + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
        }

        /// <summary>
        /// Appends one item per bank of the company without clearing the list first, so it is
        /// called only on the first request; a null result leaves the list empty.
        /// </summary>
        private void vBankBind(int nCompanyID)
        {
            BanksDB bDB = new BanksDB();
            BanksDetail[] banks = bDB.GetBanksInfo("*", "nCompanyID", "= " + nCompanyID.ToString());
            if (banks != null)
            {
                for (int i = 0; i < banks.Length; i++)
                    ddlBanks.Items.Add(new ListItem(banks[i].sBankName, banks[i].nBankID.ToString()));
            }
        }

        private void vPaymentTemplateBind()
        {
            // A missing selection or a non-numeric value leaves the id at 0 instead of throwing.
            int nProjectID = 0;
            try
            {
                nProjectID = int.Parse(ddlProject.SelectedItem.Value);
            }
            catch
            { }
            string[] sFields = new string[1]; sFields[0] = "*";
            // Field names and condition fragments pair by position: nProjectID gets " = <id>" and
            // nProductType gets " = 1 ".
            string[] sFilterFields = new string[2]; sFilterFields[0] = "nProjectID"; sFilterFields[1] = "nProductType";
            string[] sFilterValues = new string[2]; sFilterValues[0] = " = " + nProjectID.ToString(); sFilterValues[1] = " = 1 ";
            PaymentTemplateDB ptDB = new PaymentTemplateDB();
            PaymentTemplateDetail[] ptDs = ptDB.GetPaymentTemplateInfo(sFields, sFilterFields, sFilterValues);
            // Cleared before filling because a project change calls this again on postback.
            ddlPaymentTemplate.Items.Clear();
            if (ptDs != null)
            {
                for (int i = 0; i < ptDs.Length; i++)
                    ddlPaymentTemplate.Items.Add(new ListItem(ptDs[i].sTemplateName, ptDs[i].nTemplateID.ToString()));
            }
        }

        /// <summary>
        /// Unlike ddlSelected, this does not skip an empty value; it sets SelectedIndex directly,
        /// which replaces the current choice.
        /// </summary>
        private void vddlSelected(DropDownList ddlObject, string sValue)
        {
            for (int i = 0; i < ddlObject.Items.Count; i++)
                if (ddlObject.Items[i].Value == sValue)
                {
                    ddlObject.SelectedIndex = i;
                    break;
                }
        }

        /// <summary>
        /// Binds the companies returned for the given id. If none come back, it inserts one row for
        /// that company, named from GetCompaniesInfo, so the list is never empty.
        /// </summary>
        public void ddlCompanyBind(int nCompanyID)
        {
            CompaniesDB sdc = new CompaniesDB();
            DataTable ItemName = sdc.GetCompanies(nCompanyID);
            if (ItemName.Rows.Count == 0)
            {
                DataRow newSource = ItemName.NewRow();
                newSource["CompanyID"] = nCompanyID;
                CompaniesDetail cd = new CompaniesDB().GetCompaniesInfo(nCompanyID);
                newSource["CompanyName"] = cd.sCompanyName;
                ItemName.Rows.InsertAt(newSource, 0);
            }
            ddlCompany.DataValueField = "CompanyID";
            ddlCompany.DataTextField = "CompanyName";
            ddlCompany.DataSource = ItemName;
            ddlCompany.DataBind();
            // A missing or non-numeric nSystemRole session value leaves the role at 0, which
            // disables the company list.
            int nRoleID = 0;
            try
            {
                nRoleID = int.Parse(Session["nSystemRole"].ToString());
                TraceDebug.nWriteLog(0, nRoleID.ToString());
            }
            catch
            {
                TraceDebug.nWriteLog(1, nRoleID.ToString());
            }
            // Roles 0 to 4 and 11 are locked to their company; any other role may choose another
            // company.
            switch (nRoleID)
            {
                case 0:	//终端用户
                case 1:	//部门管理员
                case 2:	//小组组长
                case 3:	//部门经理
                case 4:	//置业顾问
                case 11:
                    ddlCompany.Enabled = false;
                    break;
                default:
                    ddlCompany.Enabled = true;
                    break;
            }
            // Continues the cascade from the company selected after binding, which is the first
            // row.
            vddlProjectBind(ddlCompany.SelectedItem.Value);
        }

        private void vddlProjectBind(string sCompanyID)
        {
            RealtyProjectsDB projectsDB = new RealtyProjectsDB();
            RealtyProjectsDetail[] arrProjects = projectsDB.GetRealtyProjectsInfo("*", "nCompanyID", "=" + sCompanyID);
            ddlProject.DataTextField = "sProjectName";
            ddlProject.DataValueField = "nProjectID";
            if (arrProjects != null)
            {
                DataTable dt;
                dt = ArraryToDataTable.rConvertArraryToDataTable(arrProjects, typeof(RealtyProjectsDetail));
                ddlProject.DataSource = dt;
                ddlProject.DataBind();
            }
            else
            {
                // When no project exists the list gets a single " - -" entry valued "-1", so
                // SelectedItem and the region lookup below still have a value.
                ddlProject.Items.Clear();
                ddlProject.Items.Add(new ListItem(" - -", "-1"));
            }
            vddlRegionBind(ddlProject.SelectedItem.Value);
        }

        private void vddlRegionBind(string sProjectID)
        {
            BuildingRegionsDB regionsDB = new BuildingRegionsDB();
            BuildingRegionsDetail[] arrRegions = regionsDB.GetBuildingRegionsInfo("*", "nProjectID", "=" + sProjectID);
            ddlRegion.DataTextField = "sRegionName";
            ddlRegion.DataValueField = "nRegionID";
            if (arrRegions != null)
            {
                DataTable dt;
                dt = ArraryToDataTable.rConvertArraryToDataTable(arrRegions, typeof(BuildingRegionsDetail));
                ddlRegion.DataSource = dt;
                ddlRegion.DataBind();
                // The "-1" all-regions entry is inserted first after binding, so it becomes the
                // default and buildings are bound for region -1 by default.
                ddlRegion.Items.Insert(0, new ListItem("＝所有＝", "-1"));
            }
            else
            {
                ddlRegion.Items.Clear();
                ddlRegion.Items.Add(new ListItem("＝所有＝", "-1"));

            }
            vddlBuildingBind(ddlRegion.SelectedItem.Value);
        }

        private void vddlBuildingBind(string sRegionID)
        {
            BuildingsDB buildingsDB = new BuildingsDB();
            BuildingsDetail[] arrBuildings = buildingsDB.GetBuildingsInfo("*", "nRegionID", "=" + sRegionID);
            ddlBuilding.DataTextField = "sBuildingName";
            ddlBuilding.DataValueField = "nBuildingID";
            if (arrBuildings != null)
            {
                DataTable dt;
                dt = ArraryToDataTable.rConvertArraryToDataTable(arrBuildings, typeof(BuildingsDetail));
                ddlBuilding.DataSource = dt;
                ddlBuilding.DataBind();
                // As with regions, the "-1" all-buildings entry leads the list and is selected
                // unless a building is chosen.
                ddlBuilding.Items.Insert(0, new ListItem("＝所有＝", "-1"));
            }
            else
            {
                ddlBuilding.Items.Clear();
                ddlBuilding.Items.Add(new ListItem("＝所有＝", "-1"));

            }
        }

        /// <summary>
        /// SelectedIndex is reset to -1 before the match is marked, because a DropDownList refuses
        /// to render with more than one item flagged Selected. An empty or unmatched ID leaves the
        /// list as it was.
        /// </summary>
        private void ddlSelected(DropDownList ddlObject, string ID)
        {
            if (ID != "")
            {
                for (int i = 0; i < ddlObject.Items.Count; i++)
                    if (ID == ddlObject.Items[i].Value.ToString())
                    {
                        ddlObject.SelectedIndex = -1;
                        ddlObject.Items[i].Selected = true;
                        break;
                    }
            }
        }

        /// <summary>
        /// Templates depend on the project and regions cascade to buildings, so both are rebound
        /// whenever the project changes.
        /// </summary>
        private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            vPaymentTemplateBind();
            vddlRegionBind(ddlProject.SelectedItem.Value);
        }

        private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only buildings depend on the region, so they are the only list rebound here.
            vddlBuildingBind(ddlRegion.SelectedItem.Value);
        }
    }
}
