/*
 * Holds one process of a rent process template as plain properties. Most of its fields match
 * HouseRentProcessDetail by name and type, so a copy can move them across one to one. It adds
 * nTemplateID and nTimeInterval and lacks dtFinishTimeLimit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of HouseRentProcessTemplate (what the layer names vw_HouseRentProcessTemplate_GetInfo): a process of a rent process template, with the columns PreConcert copies into a new contract's processes.</summary>
	[Serializable]
	public class HouseRentProcessTemplateDetail
	{
		public int nTemplateID { get; set; }
		public int nRentProcessID { get; set; }
		public int nSystemOperateID { get; set; }
		public string sItemName { get; set; }
		public int nProcessOrder { get; set; }
		public int nPrefixProcess { get; set; }
		/// <summary>
		/// nTimeInterval has no unit stated here and no matching field in HouseRentProcessDetail,
		/// so any deadline built from it has to be computed outside this class.
		/// </summary>
		public int nTimeInterval { get; set; }
		public int nCompleteStatus { get; set; }
		public DateTime dtFinishTime { get; set; }
		public int nContractID { get; set; }
		public int nExpenseProjectID { get; set; }
		public string sExpenseProjectName { get; set; }
		public int nFundTypeID { get; set; }
		public string sPaymentTypeName { get; set; }
		public int nProductType { get; set; }
		public string sCurrencySystemCode { get; set; }
		public decimal dlMoneyToPay { get; set; }
		public decimal dlMoneyPayed { get; set; }
		public decimal dlMoneyPayLeft { get; set; }
		public decimal dlPrincipalDeratePay { get; set; }
		public decimal dlLateFeeToPay { get; set; }
		public decimal dlLateFeePayed { get; set; }
		public decimal dlLateFeePayLeft { get; set; }
		public decimal dlLateDeratePay { get; set; }
		public string sDescription { get; set; }
		public string sRemark { get; set; }
	}
}
