/*
 * The page-level settings of one report template, as settable properties.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of RptTemplateMaster: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class RptTemplateMasterDetail
	{
		public int nTemplateID { get; set; }
		public string sTemplateName { get; set; }
		public int nProjectID { get; set; }
		public int nObjectID { get; set; }
		/// <summary>
		/// The four margins and the template size are independent ints; nothing checks that the
		/// margins fit inside nTemplateWidth or nTemplateHeight.
		/// </summary>
		public int nTopMargin { get; set; }
		public int nBottomMargin { get; set; }
		public int nLeftMargin { get; set; }
		public int nRighMargin { get; set; }
		public int nTemplateHeight { get; set; }
		public int nTemplateWidth { get; set; }
		public int nRowCounts { get; set; }
		/// <summary>
		/// sDefaultCondition and sChineseCondition are stored as separate strings; changing one
		/// does not update the other.
		/// </summary>
		public string sDefaultCondition { get; set; }
		public int nFieldFontSize { get; set; }
		public string sFieldFont { get; set; }
		public string sModuleCode { get; set; }
		public string sModuleName { get; set; }
		public string sTemplateCode { get; set; }
		public string sChineseCondition { get; set; }
	}
}
