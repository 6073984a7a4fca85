using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of SaleDiscount2Entity: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class SaleDiscount2EntityDetail
	{
		public int nDiscountEntityID { get; set; }
		public DateTime dtCreateDate { get; set; }
		public int nDiscountEntityTypeID { get; set; }
		public int nSaleDiscountID { get; set; }
		public string sDiscountEntityName { get; set; }
		public string sDiscountEntityTypeName { get; set; }
		public int nUserID { get; set; }
		public string sUserName { get; set; }
		public int nID { get; set; }
	}
}
