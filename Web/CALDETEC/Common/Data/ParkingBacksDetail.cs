/*
 * Carries one ParkingBacks record as plain properties: the parking contract, the reason, and the
 * money amounts. It also holds a sign-off chain of sale control, sale manage, money back confirm
 * and leader, each with a name, date and opinion.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ParkingBacks: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ParkingBacksDetail
	{
		public int nParkingContractID { get; set; }
		public DateTime dtHandlingChargeDate { get; set; }
		public string sReason { get; set; }
		public string sSaleControl { get; set; }
		public DateTime dtSaleControlCheckDate { get; set; }
		public string sSaleControlOpinion { get; set; }
		public string sSaleManage { get; set; }
		public DateTime dtSaleManageCheckDate { get; set; }
		public string sSaleManageOpinion { get; set; }
		public string sMoneyBackConfirmBy { get; set; }
		public DateTime dtMoneyBackConfirmDate { get; set; }
		public string sMoneyBackOpinion { get; set; }
		public string sLeader { get; set; }
		public DateTime dtLeaderCheckDate { get; set; }
		public string sLeaderOpinion { get; set; }
		/// <summary>
		/// dlDiscountMoney, dlTotalMoneyBack, dlHandlingCharge, dlMoneyBackConfirm and dlMoneyPayed
		/// are separate decimals. No refund is computed from them here, so how they relate is fixed
		/// only by whoever sets them.
		/// </summary>
		public decimal dlDiscountMoney { get; set; }
		public decimal dlTotalMoneyBack { get; set; }
		public decimal dlHandlingCharge { get; set; }
		public string sBackParkingType { get; set; }
		public string sCurrencySystemCode { get; set; }
		public decimal dlMoneyBackConfirm { get; set; }
		public decimal dlMoneyPayed { get; set; }
		public int nProjectID { get; set; }
	}
}
