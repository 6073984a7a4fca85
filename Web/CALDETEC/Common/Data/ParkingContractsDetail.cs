/*
 * Carries one parking sale contract as plain properties. It holds the parking code, area, prices,
 * discount and payment terms, the bank and certificate fields, and the customer and sales names.
 * It also links to a house contract, another parking contract and a payment template by ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ParkingContracts: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ParkingContractsDetail
	{
		public DateTime dtGiveParkingTime { get; set; }
		public decimal dlUnitPriceManagement { get; set; }
		public string sSalesCertificateNo { get; set; }
		public string sPayBank { get; set; }
		public string sPayBankAccount { get; set; }
		public string sArbitrationMethod { get; set; }
		public string sNotarialState { get; set; }
		public string sExportCertificateNo { get; set; }
		public string sContact { get; set; }
		public string sParkingCode { get; set; }
		/// <summary>
		/// dlSalePrice, dlSaleUnitPrice, dlParkingArea, dlDiscount and dlParkingTotalPrice are
		/// stored separately. Nothing here multiplies unit price by area or applies the discount,
		/// so they agree only as far as whoever sets them keeps them so.
		/// </summary>
		public decimal dlSalePrice { get; set; }
		public int nJoinHouseContract { get; set; }
		public DateTime dtSalesTime { get; set; }
		public string sCustomerName { get; set; }
		public string sPaymentMethod { get; set; }
		public decimal dlSaleUnitPrice { get; set; }
		public decimal dlDiscount { get; set; }
		public string sCurrencySystemCode { get; set; }
		public string sSales { get; set; }
		public decimal dlTakeMoney { get; set; }
		public decimal dlTakeRatio { get; set; }
		public int nParkingContractID { get; set; }
		public int nContractID { get; set; }
		public decimal dlParkingArea { get; set; }
		public int nParkingID { get; set; }
		public int nPaymentTemplateID { get; set; }
		public int nActivityStatus { get; set; }
		/// <summary>
		/// nOldParkingContractID holds another parking contract's ID by value only; nothing in this
		/// class follows or checks it.
		/// </summary>
		public int nOldParkingContractID { get; set; }
		public int nProjectID { get; set; }
		public int nHistoryStatus { get; set; }
		public DateTime dtContractTime { get; set; }
		public int nUserID { get; set; }
		public decimal dlFirstMoney { get; set; }
		public decimal dlParkingTotalPrice { get; set; }
		public int nHouseID { get; set; }
		public string sRemark { get; set; }
	}
}
