using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Navigation: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class NavigationDetail
	{
		public int nNavigationID { get; set; }
		public string sNavigationName { get; set; }
		public int nParentNavigationID { get; set; }
		public string sNavigationPage { get; set; }
	}
}
