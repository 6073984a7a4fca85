/*
 * Shares most of ProcessEntryDetail's members but lacks the remark, user, project,
 * payment-type-name and late-fee ones. Nothing links the two types, so copying between them is
 * done member by member.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of SaleProcessTemplate: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class SaleProcessTemplateDetail
	{
		public decimal dlMoneyToPay { get; set; }
		public string sCurrencySystemCode { get; set; }
		public int nPaymentTypeItem { get; set; }
		public int nPrefixProcess { get; set; }
		/// <summary>
		/// dlMoneyPayLeft is kept separately and is not recalculated when dlMoneyToPay or
		/// dlMoneyPayed changes.
		/// </summary>
		public decimal dlMoneyPayed { get; set; }
		public decimal dlMoneyPayLeft { get; set; }
		public DateTime dtFinishTimeLimit { get; set; }
		/// <summary>
		/// Text, so "10" sorts before "2" if ordered as strings.
		/// </summary>
		public string sProcessOrder { get; set; }
		public string sDescription { get; set; }
		public string sItemName { get; set; }
		public int nPaymentType { get; set; }
		public int nSystemOperateID { get; set; }
		public int nHouseStatus { get; set; }
		public int nProductType { get; set; }
		public int nContractID { get; set; }
		public int nProcessID { get; set; }
		public int nCompleteStatus { get; set; }
		public DateTime dtFinishTime { get; set; }
	}
}
