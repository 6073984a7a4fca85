using System;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.PublicPage
{
	public partial class CustomerQuery
	{
		//当前查询模板的条件(SetData保存的"视图^字段^值^运算符^标志"各项)
		private QueryTemplateItemDetail[] rTemplateItems;

		/// <summary>
		/// The value that the saved query template (nTemplateID) holds for a view and a field: the last
		/// such condition. SetData writes an upper bound under its own spelling ("birthday",
		/// "registeredTime", "subjectiverate", "opportunityphaseid" beside "Birthday", ...), so the field
		/// is compared as written and the view without case; "" when the template has none.
		/// </summary>
		private string GetEndObject(string sViewName, string sFieldName)
		{
			if (rTemplateItems == null)
				rTemplateItems = new QueryTemplateItemDB().GetTemplateItems(this.nTemplateID) ?? new QueryTemplateItemDetail[0];
			return sGetEndValue(rTemplateItems, sViewName, sFieldName);
		}

		private static string sGetEndValue(QueryTemplateItemDetail[] rItems, string sViewName, string sFieldName)
		{
			string sValue = "";
			foreach (QueryTemplateItemDetail item in rItems)
			{
				if (item != null && string.Equals(item.sViewName, sViewName, StringComparison.OrdinalIgnoreCase)
					&& item.sFieldName == sFieldName)
					sValue = item.sFieldValue ?? "";
			}
			return sValue;
		}

		/// <summary>
		/// Shows the opportunity conditions of the saved template in the opportunity panel: the subjective
		/// rate range (kept as a fraction, shown in percent), the phase range and the feedback text.
		/// </summary>
		private void DisplayOpportunityPhase()
		{
			const string sView = "CustomerOpportunityPhase";
			this.txtdlSubjectiveRate.Text = sPercentText(this.GetEndObject(sView, CustomerOpportunityPhaseDetail.sGetDataBaseField("dlSubjectiveRate")));
			this.txtdlSubjectiveRateTo.Text = sPercentText(this.GetEndObject(sView, "subjectiverate"));
			this.ddlSelected(this.ddlPhaseID2, this.GetEndObject(sView, CustomerOpportunityPhaseDetail.sGetDataBaseField("nOpportunityPhaseID")));
			this.ddlSelected(this.ddlPhaseID2To, this.GetEndObject(sView, "opportunityphaseid"));
			this.txtsFeedbackMind.Text = this.GetEndObject(sView, CustomerOpportunityPhaseDetail.sGetDataBaseField("sFeedbackMind"));
		}

		private static string sPercentText(string sRate)
		{
			decimal dlRate;
			if (!decimal.TryParse(sRate, out dlRate))
				return "";
			return (dlRate * 100).ToString("0.##");
		}
	}
}
