using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of IdentityDiscount: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class IdentityDiscountDetail
	{
		public int nDiscountID { get; set; }
		public string sDiscountName { get; set; }
		public int nIdentityTypeID { get; set; }
		public decimal dlDiscount { get; set; }
		public DateTime dtCreateDate { get; set; }
		public int nRelationEntityType { get; set; }
		public int nRelationEntityID { get; set; }
		public string sCreator { get; set; }
	}
}
