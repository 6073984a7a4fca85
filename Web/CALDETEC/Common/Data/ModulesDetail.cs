/*
 * Holds one Modules row as plain get/set properties with no logic of its own: a module's ID and
 * name, plus string settings for its images and colors.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Modules: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ModulesDetail
	{
		public string sFootImage { get; set; }
		public string sHeadImage1 { get; set; }
		public string sHeadImage2 { get; set; }
		public string sHeadImage3 { get; set; }
		public string sHeadImage4 { get; set; }
		public string sHeadBackColor { get; set; }
		public string sForeColor { get; set; }
		public string sSelectedForeColor { get; set; }
		public string sModuleName { get; set; }
		/// <summary>
		/// Stays zero until a caller sets it, since nothing in this class assigns or checks it.
		/// </summary>
		public int nModuleID { get; set; }
	}
}
