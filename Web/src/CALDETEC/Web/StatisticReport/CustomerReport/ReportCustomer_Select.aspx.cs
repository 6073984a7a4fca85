/*
 * Builds the filter controls of a customer statistics report and embeds the chosen report page in
 * an iframe whose URL carries the selections. On the first request, Page_Load reads ReportLevel,
 * company, project and region from the request or session. It binds the company list, and at level
 * 3 the project list, then the regions, and writes the iframe markup into lblData. On postback,
 * the GO button and the type dropdown rebuild the iframe URL from the current selections. A
 * company change rebinds projects and then regions. Each value in the URL is URL-encoded, and the
 * whole URL is then attribute-encoded.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web.StatisticReport;
using CALDETEC.Common.Debug;
using CALDETEC.Web.Toolkit;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Common;

namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	/// <summary>
	/// ReportCustomer_Select 的摘要说明。
	/// </summary>
	public class ReportCustomer_Select : PageBase
	{
        #region 模板变量定义
        /// <summary>
        /// Server controls declared in the page markup; InitializeComponent attaches handlers to
        /// the four dropdowns named there and to ibtGO.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblStartDate;
        protected System.Web.UI.WebControls.ImageButton ibtGO;
        protected System.Web.UI.WebControls.DropDownList ddlProject;
        protected System.Web.UI.WebControls.DropDownList ddlType;
        protected System.Web.UI.WebControls.DropDownList ddlEventType;
        protected System.Web.UI.WebControls.Label lblEventType;
        protected System.Web.UI.WebControls.DropDownList ddlCompany;
        protected System.Web.UI.WebControls.Label lblProject;
        protected System.Web.UI.WebControls.Label lblRegion;
        protected System.Web.UI.WebControls.DropDownList ddlRegion;
        protected System.Web.UI.WebControls.Label lblCompany;
        protected System.Web.UI.WebControls.Label lblData;
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Raises <see cref="E:System.Web.UI.Control.Init"></see>.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data. </param>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the Load and control handlers are
            // attached before the page raises those events.
            base.OnInit(e);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.ddlType.SelectedIndexChanged += new System.EventHandler(this.ddlType_SelectedIndexChanged);
            this.ddlEventType.SelectedIndexChanged += new System.EventHandler(this.ddlEventType_SelectedIndexChanged);
            this.ddlCompany.SelectedIndexChanged += new System.EventHandler(this.ddlCompany_SelectedIndexChanged);
            this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
            this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// GetTimeParameter runs on every request, postbacks included, so the start-date script in
        /// lblStartDate is rewritten each time.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            GetTimeParameter();
           
            // Binding happens only on the first request; postbacks keep list contents through view
            // state and are handled by the event handlers.
            if (!IsPostBack)
            {
                string sName="";
                // Without a ReportLevel parameter the page acts at project level; a value other
                // than "1", "2" or "3" binds neither companies nor projects.
                string nReportLevel="3";
                if (Request.Params["ReportLevel"] != null)
                    nReportLevel = Request.Params["ReportLevel"].ToString();
                // The initial 5 is always replaced, either by the nCompanyID parameter or by
                // nGetCompanyID; a non-numeric parameter makes int.Parse throw.
                int nCompanyID = 5;
                if (Request.Params["nCompanyID"] != null)
                    nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
                else
                    nCompanyID = int.Parse(nGetCompanyID().ToString());
                // Without an nProjectID parameter the ID comes from the session, and a missing
                // session entry throws on ToString.
                int nProjectID = 0;
                if (Request.Params["nProjectID"] != null)
                    nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
                else
                    nProjectID = int.Parse(Session["nProjectID"].ToString());

                // Group level binds the company list only to read the display name, then hides the
                // dropdown and its label.
                if (nReportLevel == "1")//集团
                {
                    ddlCompanyBind(nCompanyID);
                    ddlSelected(ddlCompany , nCompanyID.ToString());
                    // If ddlSelected finds no matching ID, the dropdown's default selection
                    // supplies the name.
                    sName = ddlCompany.SelectedItem.Text; 
                    ddlCompany.Visible = false;
                    lblCompany.Visible = false;
                }
                else if (nReportLevel == "2")//公司
                {
                    ddlCompanyBind(nCompanyID);
                    ddlSelected(ddlCompany , nCompanyID.ToString());
                    sName = ddlCompany.SelectedItem.Text;
                }
                else if (nReportLevel == "3")//项目
                {
                    // Project level binds companies, then projects of the company actually
                    // selected, then tries to select the requested project.
                    ddlCompanyBind(nCompanyID);
                    ddlSelected(ddlCompany , nCompanyID.ToString());
                    try
                    {
                        // A parse failure is swallowed, and the ID passed in is kept for binding
                        // projects.
                        if (ddlCompany.SelectedIndex!=-1)
                            nCompanyID = int.Parse(ddlCompany.SelectedItem.Value);
                    }
                    catch{}
                    ddlProjectBind(nCompanyID);                    
                    try
                    {
                        // If the requested project is not listed, the value read here is the
                        // dropdown's default item; if reading fails, the catch only repeats the
                        // selection, and nProjectID stays as requested.
                        ddlSelected(ddlProject, nProjectID.ToString());
                        nProjectID = int.Parse(ddlProject.SelectedItem.Value);
                    }
                    catch
                    {
                        ddlSelected(ddlProject, nProjectID.ToString());
                    }
                    
                    if (ddlProject.SelectedIndex!=-1)
                        sName = ddlProject.SelectedItem.Text;
                }

                // Default report page, replaced by the sShowPage parameter when sGetShowPage
                // accepts it.
                string sShowPage = "ReportCustomerAnalyse_ixsafen.aspx";
                sShowPage = sGetShowPage(sShowPage);
                // ddlType is not bound in code, so its markup items supply the value; "1" is used
                // only when the list has no selection.
                string sType = "1";
                if (ddlType.SelectedIndex!=-1)
                    sType = ddlType.SelectedItem.Value;
                string sEventType = "2";
                if (Request.Params["sEventType"] != null)
                    sEventType = Request.Params["sEventType"].ToString();
                // Any value of sEventTypeVisible, even an empty one, hides the event type
                // controls.
                if (Request.Params["sEventTypeVisible"] != null)
                {
                    ddlEventType.Visible = false;
                    lblEventType.Visible = false;
                }
                // 加入区域显示
                BindRegion();

                // "-1" matches the placeholder item that BindRegion inserts at index 0.
                string sRegionID = "-1";
                if (Request.Params["sRegionID"] != null && Request.Params["sRegionID"].ToString() != "")
                {
                    sRegionID = Request.Params["sRegionID"].ToString();
                    ddlSelected(ddlRegion,sRegionID);
                }

                // Example: type "1", event type "2" and project 12 give
                // "...aspx?sType=1&sEventType=2&sName=<name>&nProjectID=12&sRegionID=-1";
                // nProjectID is an int and needs no encoding, and no dtStartDate is sent on first
                // load.
                string sSrc = sShowPage+"?sType="+sUrlEncode(sType)+"&sEventType="+sUrlEncode(sEventType)+"&sName="+sUrlEncode(sName)+"&nProjectID="+nProjectID+ "&sRegionID=" + sUrlEncode(sRegionID);
                // sAttributeEncode also turns single quotes into &#39;, since the src value is
                // wrapped in single quotes.
                this.lblData.Text= "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' " +
                    "src='"+sAttributeEncode(sSrc)+"'" +
                                    " frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
           }
		}

        /// <summary>
        /// Binds projects for a company and the session role; a missing or non-numeric nRoleID
        /// leaves role 0 and is logged at exception level.
        /// </summary>
        public void ddlProjectBind(int nCompanyID)
        {
            int nRoleID = 0;

            try
            {
                nRoleID = int.Parse(Session["nRoleID"].ToString());
                TraceDebug.nWriteLog(DebugLevels.GeneralLevel, nRoleID.ToString());
            }
            catch 
            {
                TraceDebug.nWriteLog(DebugLevels.ExceptionLevel, nRoleID.ToString());
            }

            DataTable dtbResult = new RealtyProjectsDB().GetProjects(nCompanyID, nRoleID);

            // An empty result gets a placeholder row with ProjectID "0" so the list always has an
            // item to select.
            if (dtbResult.Rows.Count == 0)
            {
                DataRow drw = dtbResult.NewRow();
                drw["ProjectID"] = "0";
                drw["ProjectName"] = "没有项目";
                dtbResult.Rows.InsertAt(drw, 0);
            }
            ddlProject.DataValueField="ProjectID";
            ddlProject.DataTextField="ProjectName";
            ddlProject.DataSource=dtbResult;
            ddlProject.DataBind();
        }

        /// <summary>
        /// 获取时间参数
        /// </summary>
        private void GetTimeParameter()
        {
            // Defaults to today; txtStartDate replaces it only when CheckData accepts the string
            // as a date.
            DateTime dtpStartDate= DateTime.Now;
            if (Request.Params["txtStartDate"] != null && Request.Params["txtStartDate"].ToString() != "")
            {
                CheckData checkData = new CheckData();
                if(checkData.IfStrtoDateTime(Request.Params["txtStartDate"]))
                    dtpStartDate=DateTime.Parse(Request.Params["txtStartDate"].ToString());
            }
            // Emits a script that creates an rlCtrl named StartDate from year, month and day;
            // Month is 1-based and not zero-padded, so March gives 3.
            lblStartDate.Text="<SCRIPT language=javascript>var StartDate=new rlCtrl('StartDate'," + dtpStartDate.Year + "," + dtpStartDate.Month + "," + dtpStartDate.Day + ");</SCRIPT>";
        
        }

        /// <summary>
        /// Also called by ddlType_SelectedIndexChanged with null arguments; it reads only request
        /// values and controls.
        /// </summary>
        private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            DateTime dtpStartDate= DateTime.Now;
            CheckData checkData = new CheckData();
            if(checkData.IfStrtoDateTime(Request.Params["txtStartDate"]))
                dtpStartDate=DateTime.Parse(Request.Params["txtStartDate"].ToString());
            //集团、公司级没有绑定项目列表，同打开时一样取传入的项目和公司名称
            string nProjectID = Request.Params["nProjectID"] != null ? Request.Params["nProjectID"].ToString() : Session["nProjectID"].ToString();
            // The company name is the default title; at group and company level ddlProject is
            // unbound, so the project ID and name are not taken from it.
            string sName = ddlCompany.SelectedItem.Text;
            if (ddlProject.SelectedIndex!=-1)
            {
                nProjectID = ddlProject.SelectedItem.Value;
                sName = ddlProject.SelectedItem.Text;
            }
            string sShowPage = "ReportCustomerAnalyse_ixsafen.aspx";
            string sType = "1";
            sShowPage = sGetShowPage(sShowPage);
            if (ddlType.SelectedIndex!=-1)
                sType = ddlType.SelectedItem.Value;
            string sEventType = "2";
            if (ddlEventType.SelectedIndex!=-1)
                sEventType = ddlEventType.SelectedItem.Value;
            string sRegionID = "-1";
            // Index 0 is the "- -" placeholder, so only a real region sends its own ID; otherwise
            // "-1" is sent.
            if (ddlRegion.SelectedItem  != null && ddlRegion.SelectedIndex > 0)
                sRegionID = ddlRegion.SelectedItem.Value;

            // ToShortDateString formats with the current culture, so the receiving page must parse
            // the same format.
            sShowPage=sShowPage+"?dtStartDate="+dtpStartDate.ToShortDateString()+"&nProjectID="+sUrlEncode(nProjectID)+"&sName="+sUrlEncode(sName)+"&sType="+sUrlEncode(sType)+"&sEventType="+sUrlEncode(sEventType)
                + "&sRegionID=" + sUrlEncode(sRegionID); 
            lblData.Text= "<IFRAME language='C#'  id='Data' name='Data' marginWidth='0' marginHeight='0' src='"+sAttributeEncode(sShowPage)+"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
        }

        /// <summary>
        /// 获取显示页面（仅限站内相对地址）
        /// </summary>
        private string sGetShowPage(string sDefault)
        {
            // Only the part before '?' is checked; a colon, a backslash or a leading "//" makes it
            // fall back to the default. For example, "//host/a.aspx" yields the default, and
            // "Other.aspx?x=1" is returned untrimmed with its query.
            string sPage = Request.Params["sShowPage"];
            if (sPage == null)
                return sDefault;
            string sPath = sPage.Trim();
            int nQuery = sPath.IndexOf('?');
            if (nQuery >= 0)
                sPath = sPath.Substring(0, nQuery);
            if (sPath.IndexOf(':') >= 0 || sPath.IndexOf('\\') >= 0 || sPath.StartsWith("//"))
                return sDefault;
            return sPage;
        }

        private string sUrlEncode(string sValue)
        {
            // Encodes with the response's content encoding, so non-ASCII names are encoded in the
            // charset the page is sent in.
            return HttpUtility.UrlEncode(sValue, Response.ContentEncoding);
        }

        private string sAttributeEncode(string sValue)
        {
            return Server.HtmlEncode(sValue).Replace("'", "&#39;");
        }
        
        /// <summary>
        /// When GetCompanies returns no rows, a single row is built from GetCompaniesInfo so the
        /// company's own name still shows.
        /// </summary>
        public void ddlCompanyBind(int nCompanyID)
        {
            CompaniesDB rCompaniesDB = new CompaniesDB();
            DataTable dtbResult = rCompaniesDB.GetCompanies(nCompanyID);
            if (dtbResult.Rows.Count==0)
            {
                DataRow row = dtbResult.NewRow();
                row["CompanyID"] = nCompanyID;
                CompaniesDetail rCompaniesDetail = new CompaniesDB().GetCompaniesInfo(nCompanyID);
                row["CompanyName"] = rCompaniesDetail.sCompanyName;
                dtbResult.Rows.InsertAt(row, 0); 
            }
            ddlCompany.DataValueField="CompanyID";
            ddlCompany.DataTextField="CompanyName";
            ddlCompany.DataSource=dtbResult;
            ddlCompany.DataBind();
            // This shows the controls again, so the group-level branch of Page_Load must hide them
            // after calling this method.
            ddlCompany.Visible = true;
            lblCompany.Visible = true;
            // A missing or non-numeric nSystemRole leaves 0, which disables the company dropdown.
            int nSystemRole = 0;//系统角色

            try
            {
                nSystemRole = int.Parse(Session["nSystemRole"].ToString());
                TraceDebug.nWriteLog(DebugLevels.GeneralLevel, nSystemRole.ToString());
            }
            catch 
            {
                TraceDebug.nWriteLog(DebugLevels.ExceptionLevel, nSystemRole.ToString());
            }

            //系统角色
            switch(nSystemRole)
            {
                // Roles 0 to 4 and 11 fall through to disabling the dropdown; any other role
                // enables it and returns early.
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
                    ddlCompany.Enabled = true;
                    return;
            }
            ddlCompany.Enabled = false;
        }

        /// <summary>
        /// 设置当前选中
        /// </summary>
        /// <param name="ddlObject"></param>
        /// <param name="ID"></param>
        private void ddlSelected(DropDownList ddlObject , string ID)
        {
            // An empty ID, or an ID that matches no item, leaves the current selection unchanged.
            if (ID!="")
            {
                for (int i=0 ; i<ddlObject.Items.Count ; i++)
                {
                    if(ID==ddlObject.Items[i].Value.ToString())
                    {
                        // The old selection is cleared first because a DropDownList with two
                        // selected items throws when rendered.
                        ddlObject.SelectedIndex=-1;
                        ddlObject.Items[i].Selected=true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 改变集团
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Projects are rebound for the new company, then the project handler rebinds regions
            // for the new project list.
            ddlProjectBind(int.Parse(ddlCompany.SelectedItem.Value));
            // 改变项目后改变主功能区域的项目
            ddlProject_SelectedIndexChanged(null,null);
        }
        /// <summary>
        /// 改变业态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A type change refreshes the iframe at once, using the current date, project and
            // region selections.
            ibtGO_Click(null,null);
        }
        #region 用于绑定区域
        /// <summary>
        /// Binds regions for a project: the selected project when its index is above 0, otherwise
        /// nGetProjectID, and if that is 0 the first listed project.
        /// </summary>
        private void BindRegion()
        {
            DataTable dtbResult=new DataTable();
            try
            {
                string sProjectID="0";
                if (   ddlProject.SelectedItem != null && ddlProject.SelectedIndex > 0)
                    sProjectID = this.ddlProject.SelectedItem.Value;
                else
                {
                    sProjectID = nGetProjectID().ToString();
                    if (sProjectID == "0")
                        sProjectID = this.ddlProject.Items[0].Value;
                }
                string[] sField = new string[2];
                string sWhereProperty="";
                string sWhereValue="";
                //==查询字段
                sField[0] = "nRegionID";
                sField[1] = "sRegionName";
                //==构造条件
                sWhereProperty = "nProjectID";
                // The condition is passed as text, property "nProjectID" and value " = <id>", so
                // the ID must be numeric.
                sWhereValue = " = " + sProjectID;
                //==获取数据
                BuildingRegionsDetail[] RegionArry = new BuildingRegionsDB().GetBuildingRegionsInfo(sField, sWhereProperty, sWhereValue);	

                //转换为Table
                dtbResult = ArraryToDataTable.rConvertArraryToDataTable(RegionArry,typeof(BuildingRegionsDetail));
                
                // Field names are set only when the query succeeds; after any exception an empty
                // table is bound.
                this.ddlRegion.DataValueField = "nRegionID";
                this.ddlRegion.DataTextField = "sRegionName";

            }
            catch
            {
            }
            ddlRegion.DataSource = dtbResult;
            ddlRegion.DataBind();

            // The "- -" item with value "-1" sits at index 0 whether or not regions were found,
            // which is why other code treats index 0 as no region.
            ddlRegion.Items.Insert(0,new ListItem("- -","-1"));
        }
           
        #endregion
        /// <summary>
        /// 改变项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A project change only rebinds regions; the iframe is refreshed by GO or a type
            // change.
            BindRegion();
 
        }
        /// <summary>
        /// 改变统计方式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlEventType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Region controls are shown only for event type "-3" and hidden for any other value.
            if (ddlEventType.SelectedItem.Value=="-3")
            {
                this.ddlRegion.Visible=true;
                this.lblRegion.Visible=true;
            }
              
            else
            {
                this.ddlRegion.Visible=false;
                this.lblRegion.Visible=false;
            }
        }
	}
}
