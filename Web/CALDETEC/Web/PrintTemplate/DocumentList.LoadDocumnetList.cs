using System;
using System.Data;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.PrintTemplate
{
	public partial class DocumentList
	{
		/// <summary>
		/// Fills dgDocumentType with the document types of the project chosen in dgProject (nProjectID),
		/// keeping the grid's page inside its page count.
		/// </summary>
		private void LoadDocumnetList()
		{
			DocumentTypeDetail[] types = new DocumentTypeDB().GetDocumentTypeInfo(
				new string[] { "*" }, new string[] { "nProjectID" }, new string[] { "=" + nProjectID.ToString() });
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(types, typeof(DocumentTypeDetail));

			int nPageSize = dgDocumentType.PageSize > 0 ? dgDocumentType.PageSize : 10;
			int nTotalPage = (dt.Rows.Count + nPageSize - 1) / nPageSize;
			if (dgDocumentType.CurrentPageIndex >= nTotalPage || dgDocumentType.CurrentPageIndex < 0)
				dgDocumentType.CurrentPageIndex = 0;

			dgDocumentType.DataSource = dt;
			dgDocumentType.DataBind();
			if (dgDocumentType.SelectedIndex >= dgDocumentType.Items.Count)
				dgDocumentType.SelectedIndex = -1;
		}
	}
}
