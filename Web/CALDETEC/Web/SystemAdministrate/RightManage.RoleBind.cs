using System;
using System.Data;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.SystemAdministrate
{
	public partial class RightManage
	{
		/// <summary>
		/// Fills dgdRole with the roles of the company chosen in ddlsCompanyName (the user's company
		/// before one is chosen); the grid's first column is nRoleID. Keeps a row selected.
		/// </summary>
		private void RoleBind()
		{
			int nCompanyID = nGetCompanyID();
			if (ddlsCompanyName.SelectedItem != null)
				int.TryParse(ddlsCompanyName.SelectedItem.Value, out nCompanyID);

			RolesDetail[] roles = new RolesDB().GetRolesInfo("*", "nCompanyID", "=" + nCompanyID.ToString());
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(roles, typeof(RolesDetail));

			int nPageSize = dgdRole.PageSize > 0 ? dgdRole.PageSize : 10;
			int nTotalPage = (dt.Rows.Count + nPageSize - 1) / nPageSize;
			if (dgdRole.CurrentPageIndex >= nTotalPage || dgdRole.CurrentPageIndex < 0)
				dgdRole.CurrentPageIndex = 0;

			dgdRole.DataSource = dt;
			dgdRole.DataBind();
			if (dgdRole.SelectedIndex < 0 || dgdRole.SelectedIndex >= dgdRole.Items.Count)
				dgdRole.SelectedIndex = dgdRole.Items.Count > 0 ? 0 : -1;
		}
	}
}
