/*
 * Holds one ParkingDiscounts record as plain properties, keyed by old and new parking contract.
 * Apart from sProcessMemo, its sign-off and money fields match HouseDiscountsDetail name for name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ParkingDiscounts: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ParkingDiscountsDetail
	{
		public int nOldParkingContractID { get; set; }
		public string sReason { get; set; }
		public DateTime dtHandlingChargeDate { get; set; }
		/// <summary>
		/// The charge, manager, financial principal and company leader roles each get a
		/// confirmed-by name, a ProcessMind text and a date. The financial text is spelled
		/// sFinancialParincipalProcessMind, as in the house classes.
		/// </summary>
		public string sConfirmByCharge { get; set; }
		public string sChargeProcessMind { get; set; }
		public DateTime dtChargeConfirmDate { get; set; }
		public string sConfirmByManager { get; set; }
		public string sManagerProcessMind { get; set; }
		public DateTime dtManagerConfirmDate { get; set; }
		public string sConfirmByFinancialPrincipal { get; set; }
		public string sFinancialParincipalProcessMind { get; set; }
		public DateTime dtFinancialPrincipalConfirmDate { get; set; }
		public string sConfirmByCompanyLeader { get; set; }
		public string sCompanyLeaderProcessMind { get; set; }
		public DateTime dtCompanyLeaderConfirmDate { get; set; }
		public decimal dlMoneyBackConfirm { get; set; }
		public decimal dlHandlingCharge { get; set; }
		public int nNewParkingContractID { get; set; }
		public int nProjectID { get; set; }
		public decimal dlOldDiscount { get; set; }
		public decimal dlNewDiscount { get; set; }
		public decimal dlOldPrices { get; set; }
		public decimal dlNewPrices { get; set; }
		public string sMoneyBackExecutor { get; set; }
		public string sCurrencySystemCode { get; set; }
	}
}
