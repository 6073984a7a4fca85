using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of FixPricePlanMaster: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class FixPricePlanMasterDetail
	{
		public int nFixPricePlanMasterID { get; set; }
		public string sFixPricePlanMasterName { get; set; }
		public int nUserID { get; set; }
		public int nActivityStatus { get; set; }
		public int nAllotEntityID { get; set; }
		public decimal dlBasePrice { get; set; }
		public DateTime dtUpdateDate { get; set; }
		public int nAllotEntityType { get; set; }
		public int nProjectID { get; set; }
	}
}
