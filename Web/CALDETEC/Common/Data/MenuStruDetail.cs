using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of MenuStru: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class MenuStruDetail
	{
		public int nModuleID { get; set; }
		public string sPageURL { get; set; }
		public int nIsSelect { get; set; }
		public int nMenuID { get; set; }
		public string sMenuName { get; set; }
		public string sImageURL { get; set; }
	}
}
