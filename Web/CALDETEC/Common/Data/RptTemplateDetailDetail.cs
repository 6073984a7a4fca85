/*
 * Describes one report template field's placement, font, grouping and sort settings as plain
 * settable values with no range checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of RptTemplateDetail: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class RptTemplateDetailDetail
	{
		public string sFieldName { get; set; }
		/// <summary>
		/// Positions and widths are ints with no limits, so negative or zero values are accepted as
		/// set.
		/// </summary>
		public int nLeftPosition { get; set; }
		public int nTopPosition { get; set; }
		public int nTemplateID { get; set; }
		public int nAreaType { get; set; }
		public int nControlHandleID { get; set; }
		public int nControlType { get; set; }
		public int nControlWidth { get; set; }
		public int nFieldFontSize { get; set; }
		/// <summary>
		/// nGroupLevel, nSortOrder, nSortUpDown and nGroupOrder are free ints; this class enforces
		/// no uniqueness or order among fields.
		/// </summary>
		public int nGroupLevel { get; set; }
		public int nSortOrder { get; set; }
		public int nSortUpDown { get; set; }
		public int nValueLen { get; set; }
		public int nAtivityStatus { get; set; }
		public int nGroupOrder { get; set; }
		public string sFieldFont { get; set; }
		public string sFieldFormat { get; set; }
		public string sFieldNameCHN { get; set; }
		public string sFieldType { get; set; }
		/// <summary>
		/// Held as text; no colour format is parsed or checked here.
		/// </summary>
		public string sFontColor { get; set; }
		public string sGroupFieldName { get; set; }
		public string sGroupType { get; set; }
		public string sValue { get; set; }
		public string sValueType { get; set; }
		public int nTemplateDetailID { get; set; }
	}
}
