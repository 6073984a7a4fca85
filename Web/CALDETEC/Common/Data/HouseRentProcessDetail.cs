/*
 * Carries one step of a rent contract's process as plain properties. It holds the step's order and
 * prefix process, its finish limit and finish time, and the principal and late fee amounts to pay,
 * paid, left and derated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of HouseRentProcess: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class HouseRentProcessDetail
	{
		public int nSystemOperateID { get; set; }
		public int nCompleteStatus { get; set; }
		public string sItemName { get; set; }
		public int nRentProcessID { get; set; }
		public int nPrefixProcess { get; set; }
		public DateTime dtFinishTimeLimit { get; set; }
		public DateTime dtFinishTime { get; set; }
		public int nContractID { get; set; }
		/// <summary>
		/// The to-pay, payed, left and derate amounts for the principal and for the late fee are
		/// all stored separately. Nothing here keeps dlMoneyPayLeft equal to dlMoneyToPay minus
		/// dlMoneyPayed, or keeps the late fee amounts in step, so changing one is not reflected in
		/// the others.
		/// </summary>
		public decimal dlMoneyPayLeft { get; set; }
		public string sCurrencySystemCode { get; set; }
		public decimal dlMoneyToPay { get; set; }
		public decimal dlMoneyPayed { get; set; }
		public decimal dlPrincipalDeratePay { get; set; }
		public string sDescription { get; set; }
		public decimal dlLateFeeToPay { get; set; }
		public decimal dlLateFeePayed { get; set; }
		public decimal dlLateFeePayLeft { get; set; }
		public decimal dlLateDeratePay { get; set; }
		public int nProcessOrder { get; set; }
		public int nExpenseProjectID { get; set; }
		public string sExpenseProjectName { get; set; }
		public int nFundTypeID { get; set; }
		public string sPaymentTypeName { get; set; }
		public int nProductType { get; set; }
		public string sRemark { get; set; }
	}
}
