using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of CustomerAnalysisGroup: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class CustomerAnalysisGroupDetail
	{
		public string sAnalysisGroupName { get; set; }
		public DateTime dtCreateDate { get; set; }
		public string sDescription { get; set; }
		public int nOrder { get; set; }
		public int nType { get; set; }
		public int nProjectID { get; set; }
		public int nUserID { get; set; }
		public int nCustomerAnalysisGroupID { get; set; }
	}
}
