/*
 * Holds one ParkingChanges record as plain properties. It covers the old and new parking contract,
 * the new parking, the reason, the same four sign-offs as ParkingBacksDetail, and the old and new
 * discount and price.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ParkingChanges: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ParkingChangesDetail
	{
		public int nOldParkingContractID { get; set; }
		public int nParkingEventID { get; set; }
		public int nNewParkingID { get; set; }
		public int nNewParkingContractID { get; set; }
		public string sReason { get; set; }
		public DateTime dtHandlingChargeDate { get; set; }
		public string sSaleControl { get; set; }
		public string sSaleControlOpinion { get; set; }
		public DateTime dtSaleControlCheckDate { get; set; }
		public string sSaleManage { get; set; }
		public string sSaleManageOpinion { get; set; }
		public DateTime dtSaleManageCheckDate { get; set; }
		public string sMoneyBackConfirmBy { get; set; }
		/// <summary>
		/// The money back sign-off text is named sMoneyBackConfirmMind here but sMoneyBackOpinion
		/// in ParkingBacksDetail, so code that maps between the two classes must use each name.
		/// </summary>
		public string sMoneyBackConfirmMind { get; set; }
		public DateTime dtMoneyBackConfirmDate { get; set; }
		public string sLeader { get; set; }
		public string sLeaderOpinion { get; set; }
		public DateTime dtLeaderCheckDate { get; set; }
		public decimal dlMoneyBackConfirm { get; set; }
		public decimal dlHandlingCharge { get; set; }
		public int nProjectID { get; set; }
		/// <summary>
		/// As in HouseChangesDetail, the old and new discounts and prices are only held side by
		/// side, and no difference is computed between them.
		/// </summary>
		public decimal dlOldDiscount { get; set; }
		public decimal dlNewDiscount { get; set; }
		public decimal dlOldPrices { get; set; }
		public decimal dlNewPrices { get; set; }
		public string sMoneyBackExecutor { get; set; }
		public string sCurrencySystemCode { get; set; }
	}
}
