/*
 * Carries one invoice as plain properties: the payer and payer company, the registered amount and
 * status, the product, contract, customer and project IDs, and its invoice book ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Invoices: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class InvoicesDetail
	{
		public string sPayer { get; set; }
		public int nInvoiceStatus { get; set; }
		public int nProductID { get; set; }
		public decimal dlRegisterMoney { get; set; }
		public DateTime dtCreatDate { get; set; }
		public int nCustomerID { get; set; }
		public int nProductType { get; set; }
		public int nProjectID { get; set; }
		public int nUserID { get; set; }
		public string sCreator { get; set; }
		public string sDocket { get; set; }
		public string sKeeper { get; set; }
		public string sInvoiceCode { get; set; }
		public string sPayerCompany { get; set; }
		public int nContractID { get; set; }
		/// <summary>
		/// nNewInvoiceID is an int separate from nInvoiceID, and this class neither links nor sets
		/// either one.
		/// </summary>
		public int nNewInvoiceID { get; set; }
		public int nInvoiceBookID { get; set; }
		public int nInvoiceID { get; set; }
	}
}
