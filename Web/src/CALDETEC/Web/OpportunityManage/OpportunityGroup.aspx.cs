/*
 * Lists the action groups the current user may see in a project, and shows the project's
 * opportunity phases in a grid. Each group gets a numbered title with plan dates, a link, a status
 * image and a shortened description. On the first request Page_Load clears several session keys.
 * UpdatePage then finds the project ID, loads groups by project, user and role, and loads phases
 * by project. SetDataSource builds and binds both lists. Postbacks do not reload data. The append
 * button sends the user to the group management page without a group ID.
 */
namespace CALDETEC.Web.OpportunityManage
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.BusinessRules;
	using CALDETEC.DataAccess;
	using CALDETEC.Common.Data;
	using CALDETEC.Common;
	
	/// <summary>
	///		Summary description for OpportunityGroup.
	/// </summary>
	public class OpportunityGroup : PageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm template;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.RadioButtonList rblSearchKey;
		protected System.Web.UI.WebControls.DataGrid DataGrid2;		
		protected ActionGroupsDB GroupsDB;
		private ActionGroupsDetail[] GroupDetail;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Panel Panel2;
		private OpportunityPhasesDetail[] PhasesDetail;
		private OpportunityPhasesDB OpportunityPhases;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Panel Panel1;

		protected System.Web.UI.WebControls.ImageButton btnAppend;

		protected System.Web.UI.WebControls.DataList listGroup;
		protected System.Web.UI.WebControls.LinkButton lbtOpportunityPhaseManager;

	
        private void Page_Load(object sender, System.EventArgs e)
		{
			// The session keys are cleared and the lists bound only on the first request, not on
			// postbacks.
			if(!Page.IsPostBack)
			{            
				if((Session["CustSel"] != null)) 
					Session["CustSel"]=null;

				if((Session["sGroupDescription"] != null)) 
					Session["sGroupDescription"]=null;
				
				if((Session["sOpportunitySumUp"] != null)) 
					Session["sOpportunitySumUp"]=null;

				if((Session["sCustomerDescription"] != null)) 
					Session["sCustomerDescription"]=null;
				
				UpdatePage();
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);

		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnAppend.Click += new System.Web.UI.ImageClickEventHandler(this.btnAppend_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		
		private void UpdatePage()
		{		
			string[] strFields = new string[2]{"", ""};
			string[] Fields = new string[2]{"", ""};
			string[] cmpOperator = new string[3]{"", "", ""};

			int nProjectID;
			// Request.Params searches the query string, form, cookies and server variables. If
			// none has nProjectID, the session value is used. Int32.Parse throws if the chosen
			// value is not an integer.
			if (Request.Params["nProjectID"] != null )
				nProjectID = Int32.Parse(Request.Params["nProjectID"].ToString());
			else			  
				nProjectID = Int32.Parse(Session["nProjectID"].ToString());

		
			GroupsDB = new ActionGroupsDB();
			OpportunityPhases = new OpportunityPhasesDB();
				
			// The session user and role IDs must both be present and numeric, or Int32.Parse
			// throws before any groups load.
			GroupDetail = GroupsDB.rGetActionGroupByRole(nProjectID, Int32.Parse(Session["nUserID"].ToString()), Int32.Parse(Session["nRoleID"].ToString()),1);		
			Fields[0] = "sPhaseName" ;
			Fields[1] = "dlPhaseRate";
			// Only the phase name and rate fields are requested. For project 12 the filter becomes
			// "=12".
			cmpOperator[0] = "=" + nProjectID.ToString();
			PhasesDetail = OpportunityPhases.GetOpportunityPhasesInfo(Fields, "nProjectID", cmpOperator[0]);
			
			SetDataSource();
		}


		private void SetDataSource()
		{

			DataTable dtbl = new DataTable();
			dtbl.Columns.Add(new DataColumn("TEXT", typeof(string)));
			dtbl.Columns.Add(new DataColumn("URL", typeof(string)));
			dtbl.Columns.Add(new DataColumn("imageURL", typeof(string)));
			dtbl.Columns.Add(new DataColumn("Des", typeof(string)));


			DataTable DTbl;
			DataRow ldrv;
			string ReturnUrl;
			string sDesc;
			int nUserID = Int32.Parse(Session["nUserID"].ToString());
			int nRoleID = Int32.Parse(Session["nRoleID"].ToString());

			LoginMng loginmng = new LoginMng();
			// The result of this rights check picks the link target. A positive value opens
			// OpportunityGroupPress; zero or less opens OpportunityGroupManage.
			int nSecurity = loginmng.nHaveFunctionRight(nUserID,	nRoleID,"OpportunityGroupPress","OpportunityGroupPress");

			ReturnUrl = "";
		
			// Both URLs end in "nGroupID=", so the loop appends each group's ID directly.
			if(nSecurity > 0)
				ReturnUrl = "../Include/OperatorMain.aspx?sPageCode=OpportunityGroup&ShowUrl=../OpportunityManage/OpportunityGroupPress.aspx?nGroupID=";
			else
				ReturnUrl = "../Include/OperatorMain.aspx?sPageCode=OpportunityGroup&ShowUrl=../OpportunityManage/OpportunityGroupManage.aspx?nGroupID=";

			
			// A null group array leaves the table with columns but no rows, so the list binds
			// empty.
			if(GroupDetail != null)
			{  
				for(int i = 0; i < GroupDetail.Length; i++)
				{
					 
					ldrv = dtbl.NewRow();
				
					// Numbering starts at 1. The first group yields "1. Name(long start date-long
					// finish date)".
					ldrv["TEXT"] = (i+1).ToString() + ". " + GroupDetail[i].sGroupName.ToString() + "(" + GroupDetail[i].dtPlanBeginDate.ToLongDateString() + "-" + GroupDetail[i].dtPlanFinishDate.ToLongDateString() + ")";
					// For group 42 the link carries nGroupID=42 twice: once for the shown page and
					// once in the return address.
					ldrv["URL"] = ReturnUrl + GroupDetail[i].nGroupID.ToString()+ "&ReturnUrl=../OpportunityManage/OpportunityGroup.aspx?nGroupID=" + GroupDetail[i].nGroupID.ToString();
					// The image source passes the group's finish status to GroupBar.aspx.
					ldrv["imageURL"] = "GroupBar.aspx?nFinishStatus=" + GroupDetail[i].nFinishStatus.ToString();


					sDesc = GroupDetail[i].sGroupDescription.ToString();	
				
					// Text longer than 134 characters is cut to 132 characters plus "...". A
					// 200-character description becomes 135 characters, while one of 133 or 134
					// characters is kept whole.
					if(sDesc.Length > 134)
						sDesc = sDesc.Remove(132, sDesc.Length - 132) + "...";

					ldrv["Des"] = sDesc;

					dtbl.Rows.Add(ldrv);

				}
			}	
		
			DataView dv = new DataView(dtbl);
			listGroup.DataSource = dv;	
			listGroup.DataBind();


			// The phase array is turned into a DataTable laid out like OpportunityPhasesDetail,
			// and that table feeds the phase grid.
			DTbl = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(PhasesDetail,typeof(OpportunityPhasesDetail));

			DataView dvd2 = new DataView(DTbl);
			DataGrid2.DataSource = dvd2;	
			DataGrid2.DataBind();
		
		}
		

		private void btnAppend_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// ShowUrl has no nGroupID here, so the manage page opens with no group selected.
			Response.Redirect("../Include/OperatorMain.aspx?sPageCode=OpportunityGroup&ShowUrl=../OpportunityManage/OpportunityGroupManage.aspx&ReturnUrl=../OpportunityManage/OpportunityGroup.aspx");
		}

		
	}
}
