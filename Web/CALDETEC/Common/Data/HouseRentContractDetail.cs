/*
 * Holds one rent contract as settable properties, plus two read-only int views of the temporary
 * and formal contract number strings. Those views parse on every read and are never stored.
 * Serializers that copy fields therefore keep only the strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of HouseRentContract: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class HouseRentContractDetail
	{
		public int nUserID { get; set; }
		public string sAdvertisementplaceDec { get; set; }
		public string sBreachContractDec { get; set; }
		public decimal dlInExchangeRate { get; set; }
		public DateTime dtFitmentBeginDate { get; set; }
		public DateTime dtFitmentFinishDate { get; set; }
		public string sMobilePlace { get; set; }
		public string sNoRentCourse { get; set; }
		public int nOldContractID { get; set; }
		public string sRemark { get; set; }
		public DateTime dtFormalContractDate { get; set; }
		public DateTime dtRentBeginDate { get; set; }
		public string sRentCourse { get; set; }
		public DateTime dtRentEndDate { get; set; }
		public string sTelephoneDec { get; set; }
		public DateTime dtTempContractDate { get; set; }
		public string sTempContractNo { get; set; }
		public string sFormalContractNo { get; set; }
		/// <summary>The contract numbers as the rent pages read them from the contract's table: PreConcert
		/// sets them, numbers only, as sTempContractNo / sFormalContractNo.</summary>
		public int nTempContractNo { get { return nNumber(sTempContractNo); } }
		/// <summary>
		/// Like nTempContractNo, this property parses sFormalContractNo again on each read. It has
		/// no setter, so the number can only change through the string.
		/// </summary>
		public int nFormalContractNo { get { return nNumber(sFormalContractNo); } }
		public string sOtherDec { get; set; }

		/// <summary>
		/// Converts a contract number string to an int with int.TryParse and falls back to 0. For
		/// example, "1024" gives 1024 and " 7 " gives 7, while "T-15", null, or a value above
		/// int.MaxValue all give 0. So 0 also means "not a plain number".
		/// </summary>
		static int nNumber(string s)
		{
			int n;
			return int.TryParse(s, out n) ? n : 0;
		}
		public string sCustomerName { get; set; }
		public int nContractID { get; set; }
		public int nProjectID { get; set; }
		public decimal dlRentPrice { get; set; }
		public decimal dlTotalPrice { get; set; }
		public int nContractState { get; set; }
		public string sRentHouseID { get; set; }
		public string sHouseName { get; set; }
		public string sCurrencySystemCode { get; set; }
	}
}
