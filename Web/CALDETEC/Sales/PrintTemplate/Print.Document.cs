/*
 * Covers the part of the Print page that picks a document type and saves field positions.
 * LoadDocumentVersion fills the type list for a data object in the current project.
 * btnSaveLocation_Click stores the left and top of a field on the selected page, then re-runs the
 * page grid's selection handler.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;

namespace Sales.StatisticReport.PrintTemplate
{
	public partial class Print
	{
		/// <summary>
		/// Fills ddlDocType with the printable document types of the project for the data object
		/// (nDocumentType, sDocumentName) and selects the type asked for.
		/// </summary>
		private void LoadDocumentVersion(string sDataObjectID, string sDocumentType)
		{
			string[] sFields = new string[] { "nDocumentType", "sDocumentName", "nDataObjectID" };
			string[] sFieldNames = new string[] { "nProjectID", "nDataObjectID" };
			// int.Parse throws on a non-numeric sDataObjectID, so only a number is ever appended
			// to the condition text; for example, project 3 and "12" give " = 3" and " = 12".
			string[] sConditions = new string[] { " = " + this.nGetProjectID().ToString(), " = " + int.Parse(sDataObjectID).ToString() };

			DocumentTypeDetail[] types = new DocumentTypeDB().GetDocumentTypeInfo(sFields, sFieldNames, sConditions);
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(types, typeof(DocumentTypeDetail));
			ddlDocType.DataSource = dt;
			ddlDocType.DataValueField = "nDocumentType";
			ddlDocType.DataTextField = "sDocumentName";
			ddlDocType.DataBind();

			// A null or unknown sDocumentType keeps the selection DataBind left, so txtDocType
			// then shows the first type, or "" when the project has none.
			ListItem item = sDocumentType == null ? null : ddlDocType.Items.FindByValue(sDocumentType);
			if (item != null)
			{
				ddlDocType.ClearSelection();
				item.Selected = true;
			}
			txtDataObjectID.Text = sDataObjectID;
			txtDocType.Text = ddlDocType.SelectedItem == null ? "" : ddlDocType.SelectedItem.Value;
		}

		/// <summary>
		/// Saves where the field named in txtValue was moved to on the selected page (txtLeft, txtTop).
		/// </summary>
		private void btnSaveLocation_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nLeft, nTop;
			// A blank field name, an unselected page or a non-integer coordinate ends the handler
			// silently, with nothing saved or logged.
			if (txtValue.Text.Trim() == "" || dgPage.SelectedIndex < 0
				|| !int.TryParse(txtLeft.Text, out nLeft) || !int.TryParse(txtTop.Text, out nTop))
				return;

			DocumentStructureDetail structure = new DocumentStructureDetail();
			structure.nDocumentType = nDocType;
			structure.nPageNum = int.Parse(dgPage.SelectedItem.Cells[1].Text);
			structure.sFieldName = txtValue.Text.Trim();
			structure.nLeftSite = nLeft;
			structure.nTopSite = nTop;
			int nResult = new DocumentStructureDB().nUpdateControlLocation(structure);
			TraceDebug.nWriteLog(4, "Print.aspx.cs", "btnSaveLocation_Click nResult=", nResult.ToString());
			txtValue.Text = "";
			// The dgPage selection handler is called directly with null sender and arguments.
			DataGrid1_SelectedIndexChanged(null, null);
		}
	}
}
