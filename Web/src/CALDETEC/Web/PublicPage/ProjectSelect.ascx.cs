/*
 * Builds a company, project, region and building picker whose cascading lists are filled by
 * browser script. The host page calls ShowBuilding with preselected building, region and project
 * IDs and an element prefix. ShowBuilding wires client OnChange handlers and binds the company
 * list. It loads that company's Project.xml to turn IDs into list positions and writes a client
 * call sequence into txtscript. The text boxes txtProject, txtBuildingRegions, txtBuildings and
 * txtName carry the current choice, which the Get methods read back. Session nSystemRole decides
 * whether the company and project are fixed for the user.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using System.Xml;
using System.Xml.Serialization;
using System.Configuration;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.PublicPage
{
    #region Project Class
    /// <summary>
    ///	Project 的摘要说明。
    /// </summary>
    public abstract class Project : System.Web.UI.UserControl
    {
		#region 控件定义
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		/// <summary>
		/// Receives the client call sequence built at the end of ShowBuilding.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtscript;
		/// <summary>
		/// Keeps the element prefix across postbacks, so a company change can rebuild with the same
		/// prefix.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPage;
		protected System.Web.UI.WebControls.DropDownList ddlBuildingRegions;
		protected System.Web.UI.WebControls.DropDownList ddlBuildings;
		protected System.Web.UI.WebControls.TextBox txtProject;
		protected System.Web.UI.WebControls.TextBox txtBuildingRegions;
		protected System.Web.UI.WebControls.TextBox txtBuildings;
		protected System.Web.UI.HtmlControls.HtmlGenericControl pnl;
		protected System.Web.UI.WebControls.DropDownList ddlCompany;
		protected System.Web.UI.WebControls.TextBox txtName;

        #endregion

		#region 页面的加载
        /// <summary>
        /// 在此处放置用户代码以初始化页面
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
        }
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.ddlCompany.SelectedIndexChanged += new System.EventHandler(this.ddlCompany_SelectedIndexChanged);
		}
		#endregion

        /// <summary>
        /// Returns the text box value unchanged: "0" stays "0", and an empty box gives an empty
        /// string rather than "0". GetRegionID and GetBuildingID behave the same way.
        /// </summary>
        public string GetProjectID()
        {
            string sRegionID = "0";
			if (this.txtProject.Text != "0")
				sRegionID = this.txtProject.Text;
            return sRegionID;
        }

		public string GetRegionID()
		{
			string sRegionID = "0";
			if (this.txtBuildingRegions.Text != "0")
				sRegionID = this.txtBuildingRegions.Text;
			return sRegionID;
		}

		public string GetBuildingID()
		{
			string sBuildingID = "0";
            if (this.txtBuildings.Text != "0")
                sBuildingID = this.txtBuildings.Text;
			return sBuildingID;
		}

		public string GetName()
		{
			string sName = "";
			if (this.txtName.Text != "")
				sName = this.txtName.Text;
			return sName;
		}

		/// <summary>
		/// sPage is the client prefix of this control's element IDs; the region handler builds an
		/// ID as sPage + 'ddlProject'. The three IDs arrive as database IDs, with "0" meaning none,
		/// and are rewritten below into list positions for the client functions.
		/// </summary>
		public void ShowBuilding(string sBuildings,string sBuildingRegions,string sProject,string sPage)
        {
			string PreselectedBuilding = "0";
			this.txtPage.Text = sPage;
			// Restricted roles get this region handler replaced below with one bound to the fixed
			// project position.
			this.ddlBuildingRegions.Attributes["OnChange"]="setBuildings(document.getElementById('"+sPage+"'+'ddlProject').selectedIndex,selectedIndex,'"+sPage+"');";
			this.ddlProject.Attributes["OnChange"]="setBuildingRegions(selectedIndex,'"+sPage+"');";
			this.ddlBuildings.Attributes["OnChange"]="ChangeBuildings(this.options[selectedIndex].value,'"+sPage+"');";
			if (sBuildings != "")
				PreselectedBuilding = sBuildings;
			//XML文件读取
			XmlDocument doc = new XmlDocument();
		    //初始化公司载入树
            int m_nCompanyID = 0;
            // The company is chosen only on the first request; on postback it comes from
            // ddlCompany's posted selection further down.
            if (!IsPostBack)
			{
				// A nCompanyID in the request is honoured only for roles that CanChooseCompany
				// allows. int.Parse throws on a non-numeric value, and the Session branch requires
				// nCompanyID to be set.
				if (Request.Params["nCompanyID"] != null && CanChooseCompany())
					m_nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
				else
					m_nCompanyID = int.Parse(Session["nCompanyID"].ToString());
				ddlCompanyBind(m_nCompanyID);
				try
				{
					// When sProject names a known project, that project's company is selected in
					// the list. A non-numeric sProject or a failed lookup is ignored.
					RealtyProjectsDetail RPDetail = new RealtyProjectsDB().GetRealtyProjectsInfo(int.Parse(sProject));
					if(RPDetail!=null)
					{
						string sCompanyID = RPDetail.nCompanyID.ToString();
						ddlSelected(this.ddlCompany, sCompanyID);
					}
				}
				catch {}
			}

			// The dropdown's selection, when there is one, wins over the value chosen above, so
			// the XML file matches what the list shows.
			try
			{
				if (this.ddlCompany.SelectedIndex != -1)
					m_nCompanyID = int.Parse(this.ddlCompany.SelectedItem.Value);
			}
			catch
			{
			}
			// For company 5 this is ../../PublicPage/5/Project.xml, resolved by MapPath relative
			// to the current request's folder.
			string Path = "../../PublicPage/" + m_nCompanyID + "/Project.xml";

            doc.Load(Server.MapPath(Path)); //加载XML文件
			//根据楼栋组ID获取楼栋组的位置，以确定下标
			
			try
			{
			
				// Only the most specific preselected ID is looked up: building first, then region,
				// then project. Its ancestors supply the other positions and the project name. A
				// missing node throws and is swallowed, leaving the values unconverted.
				if(PreselectedBuilding != "0")
				{
					XmlNode xmlnode_Buildings = doc.SelectSingleNode("Company/Project/BuildingRegions/Buildings[@BuildingID='"+sBuildings+"']");
					// Each 0-based Index attribute is shifted by one. A building with Index 2,
					// inside a region with Index 0, inside a project with Index 1, gives "3", "1"
					// and "2".
					sBuildings = (int.Parse(xmlnode_Buildings.Attributes["Index"].Value) +1).ToString();
					sBuildingRegions = (int.Parse(xmlnode_Buildings.ParentNode.Attributes["Index"].Value) +1).ToString();
					sProject = (int.Parse(xmlnode_Buildings.ParentNode.ParentNode.Attributes["Index"].Value) +1).ToString();
					txtName.Text = xmlnode_Buildings.ParentNode.ParentNode.Attributes["ProjectName"].Value;
				}
				else if(sBuildingRegions != "0")
				{
					XmlNode xmlnode_BuildingRegions = doc.SelectSingleNode("Company/Project/BuildingRegions[@RegionID='"+sBuildingRegions+"']");
					sBuildingRegions = (int.Parse(xmlnode_BuildingRegions.Attributes["Index"].Value) +1).ToString();
					sProject = (int.Parse(xmlnode_BuildingRegions.ParentNode.Attributes["Index"].Value) +1).ToString();
					txtName.Text = xmlnode_BuildingRegions.ParentNode.Attributes["ProjectName"].Value;
				}
				else if(sProject != "0")
				{
					XmlNode xmlnode_Project = doc.SelectSingleNode("Company/Project[@ProjectID='"+sProject+"']");
					sProject = (int.Parse(xmlnode_Project.Attributes["Index"].Value) +1).ToString();
					txtName.Text = xmlnode_Project.Attributes["ProjectName"].Value;
				}
			}
			catch
			{
			}
			// The client-side XML address uses the RootPath setting, not the server path loaded
			// above.
			Path = ConfigurationSettings.AppSettings["RootPath"] +  "/PublicPage/"+m_nCompanyID+"/Project.xml";

			int nSystemRole=0;
			try
			{
				// A missing or non-numeric nSystemRole leaves 0, which falls into the restricted
				// branch.
				nSystemRole = int.Parse(Session["nSystemRole"].ToString());
				TraceDebug.nWriteLog(0  ,nSystemRole.ToString());
			}
			catch
			{
				TraceDebug.nWriteLog(DEBUG.TRACE_INFO  ,nSystemRole.ToString());
			}
			// Roles 0 to 4 and 11 are tied to the Session project. The script loads with that
			// project marked active and omits ShowProject, and ddlCompanyBind disables the company
			// list for the same roles.
			switch (nSystemRole)
			{
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				case 11:
					int nActiveRealtyProjectIndex = 0;
					try
					{
						// The Session project overrides whatever project position was derived
						// above. nActiveRealtyProjectIndex stays 0-based while sProject holds the
						// +1 value. If the lookup fails, the earlier values remain and the active
						// index is 0.
						XmlNode xmlnode = doc.SelectSingleNode("Company/Project[@ProjectID='"+Session["nProjectID"].ToString()+"']");
						sProject = (int.Parse(xmlnode.Attributes["Index"].Value) +1).ToString();
						nActiveRealtyProjectIndex = int.Parse(xmlnode.Attributes["Index"].Value) ;
						txtName.Text = xmlnode.Attributes["ProjectName"].Value;
					}
					catch
					{
					}
					this.ddlBuildingRegions.Attributes["OnChange"]="setBuildings("+ sProject +",selectedIndex,'"+sPage+"');";
					// The calls run in this order: load the XML, fill the regions, fill the
					// buildings, apply the building, then show the region and the building.
					// PreselectedBuilding is passed as the raw building ID, not a position.
					this.txtscript.Text    = "loadWithProjectXML('"+sPage+"','"+Path+"','"+nActiveRealtyProjectIndex +"');setBuildingRegions(" +sProject+ ",'"+sPage+"');setBuildings("+ sProject+","+sBuildingRegions+",'"+sPage+"');ChangeBuildings("+ PreselectedBuilding +",'"+sPage+"');ShowBuildingRegions("+ sBuildingRegions +",'"+sPage+"');ShowBuildings("+ sBuildings +",'"+sPage+"');";
					break;
				default :
					// Unrestricted roles load without an active project and also call ShowProject,
					// so the derived project position is selected.
					this.txtscript.Text = "loadProjectXML('"+sPage+"','"+Path+"');setBuildingRegions(" +sProject+ ",'"+sPage+"');setBuildings("+ sProject+","+sBuildingRegions+",'"+sPage+"');ChangeBuildings("+ PreselectedBuilding +",'"+sPage+"');ShowProject("+ sProject+",'"+sPage+"');ShowBuildingRegions("+ sBuildingRegions +",'"+sPage+"');ShowBuildings("+ sBuildings +",'"+sPage+"');";
					break;
			}
        }

		//给公司下拉框绑定数据
		public void ddlCompanyBind(int nCompanyID)
		{
			// When GetCompanies returns no rows for the ID, one row is built from GetCompaniesInfo
			// so the list still shows that company. CompanyID and CompanyName are the columns the
			// list binds to.
			DataTable dt = new CompaniesDB().GetCompanies(nCompanyID);
			if(dt.Rows.Count == 0)
			{
				DataRow dr;
				dr = dt.NewRow();
				dr["CompanyID"]=nCompanyID;
				CompaniesDetail CDetail = new CompaniesDB().GetCompaniesInfo(nCompanyID);
				dr["CompanyName"]=CDetail.sCompanyName;
				dt.Rows.InsertAt(dr,0);
			}
			ddlCompany.DataValueField = "CompanyID";
			ddlCompany.DataTextField = "CompanyName";
			ddlCompany.DataSource = dt;
			ddlCompany.DataBind();
			
			int nSystemRole=0;
			try
			{
				nSystemRole = int.Parse(Session["nSystemRole"].ToString());
				TraceDebug.nWriteLog(0  ,nSystemRole.ToString());
			}
			catch
			{
				TraceDebug.nWriteLog(DEBUG.TRACE_INFO  ,nSystemRole.ToString());
			}
			// The same role set as CanChooseCompany: these roles see the company list but cannot
			// change it.
			switch (nSystemRole)
			{
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				case 11:
                    this.ddlCompany.Enabled =false; 
					break;							  
				default :
                    this.ddlCompany.Enabled = true;
					break;
			}

		}

		//当前角色是否可以选择其他公司
		private bool CanChooseCompany()
		{
			// The default of 0 means a missing or unreadable role is treated as restricted.
			int nSystemRole = 0;
			try
			{
				nSystemRole = int.Parse(Session["nSystemRole"].ToString());
			}
			catch
			{
			}
			switch (nSystemRole)
			{
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				case 11:
					return false;
				default:
					return true;
			}
		}

		/// <summary>
		/// 给selectbox设定被选中的项目
		/// </summary>
		/// <param name="ddlObject">selectbox对象</param>
		/// <param name="ID">查找的ID</param>
		private void ddlSelected(DropDownList ddlObject, string ID)
		{
			// An empty ID or an ID with no match leaves the current selection unchanged.
			if (ID != "")
			{
				for(int i=0;i<ddlObject.Items.Count;i++)
				{
					if(ID == ddlObject.Items[i].Value.ToString())
					{
						// The current choice is cleared before the match is marked, because a
						// DropDownList raises an error when more than one item is selected.
						ddlObject.SelectedIndex = -1;
						ddlObject.Items[i].Selected = true;
						break;
					}
				}
			}
		}

		#region Selection Change Event
		private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // Every preselection is reset to "0", and the prefix saved in txtPage is reused. On
            // this postback ShowBuilding takes the company from the new selection.
            ShowBuilding("0" , "0" , "0", this.txtPage.Text );
		}
		#endregion

        //锁定公共用户组件
        public void LockmyUC()
        {
            // Only direct children of pnl whose runtime type name is exactly DropDownList are
            // affected, so nested controls and subclasses keep their state. unLockmyUC reverses
            // this for the same set.
            for (int i = 0 ; i <this.pnl.Controls.Count;i++)
            {
                Control oControlObj = this.pnl.Controls[i];
                switch(oControlObj.GetType().Name)
                {
                    case    "DropDownList":
                        (((DropDownList)oControlObj)).Enabled = false;
                        break;
                }
            }
        }

        //解锁公共用户组件
        public void unLockmyUC()
        {
            for (int i = 0 ; i <this.pnl.Controls.Count;i++)
            {
                Control oControlObj = this.pnl.Controls[i];
                switch(oControlObj.GetType().Name)
                {
                    case    "DropDownList":
                        (((DropDownList)oControlObj)).Enabled = true;
                        break;
                }
            }
        }
    }
    #endregion
}
