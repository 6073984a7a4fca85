using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Operator: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class OperatorDetail
	{
		public DateTime dtOperatorDate { get; set; }
		public int nCompanyID { get; set; }
		public int nOperatorID { get; set; }
		public int nProjectID { get; set; }
		public int nRoleID { get; set; }
		public string sUserName { get; set; }
		public string sOperatorCode { get; set; }
		public int nModuleID { get; set; }
		public int nSystemOperateID { get; set; }
	}
}
