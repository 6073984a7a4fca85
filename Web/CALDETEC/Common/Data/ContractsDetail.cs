/*
 * Carries one Contracts row, the house, customer, price, payment and mortgage fields of a sale, as
 * serializable auto-properties. Nothing in the class computes one value from another, so totals,
 * unit prices, discounts and areas stay exactly as set and can disagree with each other. Status
 * fields such as nCancelSign, nActivityStatus and nHistoryStatus are plain ints, with no values
 * defined here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Contracts: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ContractsDetail
	{
		public string sCustomerName { get; set; }
		public DateTime dtSalesTime { get; set; }
		public string sPaymentMethod { get; set; }
		public decimal dlSaleUnitPrice { get; set; }
		public decimal dlSaleTotalPrices { get; set; }
		/// <summary>
		/// dlDiscount is a decimal here but a string on ContractsItemDetail and FirstPeriodDetail,
		/// so moving it between those types needs a conversion; sDiscountExpression sits beside it
		/// as text.
		/// </summary>
		public decimal dlDiscount { get; set; }
		public string sCurrencySystemCode { get; set; }
		public string sSales { get; set; }
		/// <summary>
		/// nAreaType is a plain int, and this class doesn't define which area it selects.
		/// </summary>
		public int nAreaType { get; set; }
		public decimal dlBargainArea { get; set; }
		public string sSpecialReason { get; set; }
		public string sSubscribeNo { get; set; }
		public int nContractBookCopyCount { get; set; }
		public int nContractBookCount { get; set; }
		public int nPreSaleRegisteCount { get; set; }
		public DateTime dtPreSaleTime { get; set; }
		public string sContractNo { get; set; }
		public int nTakePeriodNo { get; set; }
		public DateTime dtContractTime { get; set; }
		public string sDiscountExpression { get; set; }
		public decimal dlTakeMoney { get; set; }
		public decimal dlTakeRatio { get; set; }
		public decimal dlUnitPriceOfManagement { get; set; }
		public string sSalesCertificateNo { get; set; }
		public string sPayBank { get; set; }
		public string sPayBankAccount { get; set; }
		public string sArbitrationMethod { get; set; }
		public string sNotarialState { get; set; }
		public string sExportCertificateNo { get; set; }
		public DateTime dtGiveHouseTime { get; set; }
		public string sMortagageBankDeTail { get; set; }
		public string sMortagageBar { get; set; }
		public int nTakeBankID { get; set; }
		public decimal dlFinishBuildArea { get; set; }
		public decimal dlAreaCompensateMoney { get; set; }
		public int nHouseID { get; set; }
		public string sTakeBankInFact { get; set; }
		public int nPayBankID { get; set; }
		public int nIsLendPayment { get; set; }
		public int nTransactionMortagageID { get; set; }
		public int nCancelSign { get; set; }
		public string sTakeBank { get; set; }
		public int nContractID { get; set; }
		/// <summary>
		/// nOldContractID reads 0 until set, like every int key in this class.
		/// </summary>
		public int nOldContractID { get; set; }
		public int nActivityStatus { get; set; }
		public string sTransactionMortagage { get; set; }
		public int nPaymentTemplateID { get; set; }
		public decimal dlBuildArea { get; set; }
		public decimal dlGardenArea { get; set; }
		public decimal dlHouseAmount { get; set; }
		public decimal dlPublicArea { get; set; }
		/// <summary>
		/// nFirstPayRatio is an int, while dlTakeRatio is a decimal, so a fractional first-pay
		/// ratio can't be stored here.
		/// </summary>
		public int nFirstPayRatio { get; set; }
		public decimal dlFirstMoney { get; set; }
		public decimal dlTotalPrices { get; set; }
		public decimal dlUnitPrice { get; set; }
		public decimal dlUseArea { get; set; }
		public string sHouseName { get; set; }
		public int nProjectID { get; set; }
		public int nUserID { get; set; }
		public string sHouseType { get; set; }
		public decimal dlPreferentialPrice { get; set; }
		public int nBargainType { get; set; }
		public decimal dlParkingAmount { get; set; }
		/// <summary>
		/// dlFitmentAmount is typed int, unlike dlParkingAmount, so a decimal value needs an
		/// explicit conversion and loses its fraction.
		/// </summary>
		public int dlFitmentAmount { get; set; }
		public int nHistoryStatus { get; set; }
	}
}
