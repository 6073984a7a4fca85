using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of PayedManners: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class PayedMannersDetail
	{
		public int nCompanyID { get; set; }
		public string sPayedMannerName { get; set; }
		public int nPayedMannerTypeID { get; set; }
		public int nPayedMannerStatus { get; set; }
		public int nPayedMannerID { get; set; }
	}
}
