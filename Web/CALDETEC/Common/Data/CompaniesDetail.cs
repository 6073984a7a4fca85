using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Companies: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class CompaniesDetail
	{
		public string sCompanyName { get; set; }
		public int nUpCompanyID { get; set; }
		public int nCityID { get; set; }
		public string sCityName { get; set; }
		public int nCompanyID { get; set; }
	}
}
