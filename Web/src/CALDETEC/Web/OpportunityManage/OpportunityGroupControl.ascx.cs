/*
 * Shows every action group in a grid, two groups per row. Page_Load loads all groups with a
 * non-negative ID and rebinds on every request, postbacks included. SetDataSource puts group i*2
 * in the plain columns and group i*2+1 in the matching columns ending in "1". It sets the grid
 * height from the number of rows.
 */
namespace CALDETEC.Web.OpportunityManage {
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
	///		Summary description for OpportunityGroupControl.
	///	</summary>
	public abstract class OpportunityGroupControl : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		
		protected ActionGroupsDB GroupsDB;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		private ActionGroupsDetail[] GroupDetail;

		private void SetDataSource()
		{

			// There are two matching sets of five columns: the plain names hold the even-indexed
			// group and the names ending in "1" hold the odd-indexed group of the same row.
			DataTable dtbl = new DataTable();
			dtbl.Columns.Add(new DataColumn("机会组", typeof(string)));
			dtbl.Columns.Add(new DataColumn("描述", typeof(string)));
			dtbl.Columns.Add(new DataColumn("促销行动", typeof(string)));
			dtbl.Columns.Add(new DataColumn("完成期限", typeof(string)));
			dtbl.Columns.Add(new DataColumn("URL", typeof(string)));

			dtbl.Columns.Add(new DataColumn("机会组1", typeof(string)));
			dtbl.Columns.Add(new DataColumn("描述1", typeof(string)));
			dtbl.Columns.Add(new DataColumn("促销行动1", typeof(string)));
			dtbl.Columns.Add(new DataColumn("完成期限1", typeof(string)));
			dtbl.Columns.Add(new DataColumn("URL1", typeof(string)));

			DataRow ldrv;
			if(GroupDetail != null)
			{  DataGrid1.Height = Unit.Pixel((GroupDetail.Length / 2 + GroupDetail.Length % 2) *  129);

				// The loop runs once per row, not once per group, so index i*2 reaches every
				// even-indexed group.
				for(int i = 0; i < (GroupDetail.Length / 2 + GroupDetail.Length % 2); i++)
				{	
					ldrv = dtbl.NewRow();
				
					ldrv["机会组"] = GroupDetail[i * 2].sGroupName.ToString();
					ldrv["描述"] = GroupDetail[i * 2].sGroupDescription.ToString();
					ldrv["促销行动"] = GroupDetail[i * 2].sActionDescription.ToString();
					ldrv["完成期限"] = GroupDetail[i * 2].dtFinishDate.ToString();
					ldrv["URL"] = "xxx";
					// With an odd count the last row has no partner. For 5 groups, row 2 holds
					// group 4 and its right-hand columns are set to null.
					if(GroupDetail.Length > (i * 2 + 1))
					{
						ldrv["机会组1"] = GroupDetail[i * 2 + 1].sGroupName.ToString();
						ldrv["描述1"] = GroupDetail[i * 2 + 1].sGroupDescription.ToString();
						ldrv["促销行动1"] = GroupDetail[i * 2 + 1].sActionDescription.ToString();
						ldrv["完成期限1"] = GroupDetail[i * 2 + 1].dtFinishDate.ToString();
						ldrv["URL1"] = "xxx";
					}
					else
					{
						ldrv["机会组1"] = null;
						ldrv["描述1"] = null;
						ldrv["促销行动1"] = null;
						ldrv["完成期限1"] = null;
						ldrv["URL1"] = null;
					}
					dtbl.Rows.Add(ldrv);

				}
			}
		
			// A null group array skips the loop, so the grid binds with no rows and its height is
			// left unchanged.
			DataView dv = new DataView(dtbl);
			DataGrid1.DataSource = dv;
			DataGrid1.DataBind();

		}
		
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			GroupsDB = new ActionGroupsDB();
			// "*" asks for all fields and ">=0" matches every group whose ID is zero or more.
			GroupDetail = GroupsDB.GetActionGroupsInfo("*", "nGroupID", ">=0");
				SetDataSource();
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
			this.DataGrid1.SelectedIndexChanged += new System.EventHandler(this.DataGrid1_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void DataGrid1_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}
	}
}
