/*
 * Lets the user edit one action group's opportunity summary and optionally mark the group
 * finished, then saves it. The save also sends a comma-separated list of customer IDs taken from
 * the group's action processes. Page_Load reloads the group record for nGroupID on every request
 * but fills the text box only on the first load, so text the user has typed is not overwritten.
 * The image-button handler runs after Load, writes the edits into that same loaded record and
 * saves it.
 */
namespace CALDETEC.Web.OpportunityManage
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.BusinessRules;
	using CALDETEC.DataAccess;
	using CALDETEC.Common.Data;
	using CALDETEC.Common;

    /// <summary>
    ///		Summary description for OpportunityEvaluateCtrl.
    ///	</summary>
    public abstract class OpportunityEvaluateCtrl : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.RadioButtonList RblGroupState;
		protected System.Web.UI.WebControls.Label Label1;
		public System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Panel Panel6;

		/// <summary>
		/// Read by both Page_Load and the click handler. If the host never sets it, group 0 is the
		/// one looked up.
		/// </summary>
		public int nGroupID = 0;		
		protected ActionGroupsDB GroupsDB;
		private ActionGroupsDetail GroupDetail;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			GroupsDB = new ActionGroupsDB();
			// Loaded on postbacks too, because the click handler changes and saves this object
			// rather than loading its own copy.
			GroupDetail = GroupsDB.GetActionGroupsInfo(nGroupID);
 
			if(!IsPostBack)
			   TextBox1.Text = GroupDetail.sOpportunitySumUp;
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{


			GroupDetail.sOpportunitySumUp = TextBox1.Text;
			
			// Only the second radio item (index 1) sets status 10. Any other choice keeps the
			// nFinishStatus that was loaded.
			if(RblGroupState.SelectedIndex ==1)
				GroupDetail.nFinishStatus = 10;

			ActionProcessesDB  ActionProcessesDB = new ActionProcessesDB();
			// The comparison is built as text, so group 7 gives "=7" and matches processes whose
			// nGroupID is 7.
			string cmpOperator = "=" + nGroupID.ToString();
			string Fields = "nCustomerID";
			ActionProcessesDetail[] ActionProcessesDetails = ActionProcessesDB.GetActionProcessesInfo(Fields,"nGroupID" , cmpOperator);

			string CustomerIDs = null;
			// A null result leaves CustomerIDs null. For customers 3, 5 and 9 the loop builds
			// "3,5,9", with no trailing comma.
			if(ActionProcessesDetails != null)
			{
				CustomerIDs = ActionProcessesDetails[0].nCustomerID.ToString();
				for(int i =1; i< ActionProcessesDetails.Length; i++)
					CustomerIDs = CustomerIDs + "," + ActionProcessesDetails[i].nCustomerID.ToString();
			}

			GroupsDB.nUpdateActionGroups(GroupDetail, CustomerIDs);
		
		
		}

		
	}
}
