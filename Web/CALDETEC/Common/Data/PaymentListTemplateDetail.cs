/*
 * A plain serializable container for one template item with no logic, so every int, decimal and
 * DateTime starts at zero or DateTime.MinValue and every string at null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of PaymentListTemplate: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class PaymentListTemplateDetail
	{
		public int nTemplateID { get; set; }
		public int nStartID { get; set; }
		public int nTemplateItemID { get; set; }
		public string sItemName { get; set; }
		public int nStartType { get; set; }
		public int nTimeIntervalUnit { get; set; }
		public DateTime dtStartTime { get; set; }
		public int nTimeInterval { get; set; }
		/// <summary>
		/// dlAdjustSpecially, dlPaymentMoney and dlPaymentRatio are stored side by side, and none
		/// is derived from another here.
		/// </summary>
		public decimal dlAdjustSpecially { get; set; }
		public decimal dlPaymentMoney { get; set; }
		public decimal dlPaymentRatio { get; set; }
		public string sAdjustReason { get; set; }
		public string sDescription { get; set; }
		public int nSystemOperateID { get; set; }
		public int nPaymentType { get; set; }
		public int nPaymentSetType { get; set; }
		public int nPaymentHouseType { get; set; }
		public int nHouseStatus { get; set; }
		/// <summary>
		/// Only stored; no member of this class rounds the money values to this precision.
		/// </summary>
		public int nMoneyPrecision { get; set; }
		public int nMoneyInElse { get; set; }
		public int nItemOrder { get; set; }
	}
}
