/*
 * Carries one Guaranty row as serializable auto-properties, tied to a contract, a house, a project
 * and a user by int keys.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Guaranty: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class GuarantyDetail
	{
		public int nID { get; set; }
		public int nContractID { get; set; }
		/// <summary>
		/// The hypothec fields are free strings, like sIDCard and sTelephone, and nothing here
		/// checks ID card or telephone formats.
		/// </summary>
		public string sHypothecLocation { get; set; }
		public string sHypothecMan { get; set; }
		public string sHypothecManLocation { get; set; }
		public string sHypothecUser { get; set; }
		public string sHypothecUserIDCard { get; set; }
		public string sHypothecUserTelephone { get; set; }
		public string sIDCard { get; set; }
		public string sLocation { get; set; }
		public string sRemark { get; set; }
		public string sTelephone { get; set; }
		public int nUserID { get; set; }
		/// <summary>
		/// The five DateTime fields can't be null and read DateTime.MinValue until set, and nothing
		/// here orders them against each other.
		/// </summary>
		public DateTime dtGuarantyRecordDate { get; set; }
		public string sGuarantyScount { get; set; }
		public DateTime dtPresellContractToBankDate { get; set; }
		public DateTime dtPresellContractToBarDate { get; set; }
		public DateTime dtDeliverToBankDate { get; set; }
		public int nHouseID { get; set; }
		public int nProjectID { get; set; }
		public string sUserName { get; set; }
		public DateTime dtFinishDate { get; set; }
	}
}
