/*
 * Carries one ContractCustomerExtends row, the details of a customer attached to one contract
 * through nContractID, as serializable auto-properties.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ContractCustomerExtends: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ContractCustomerExtendsDetail
	{
		public int nCustomerID { get; set; }
		/// <summary>
		/// dlPropertyRightRatio is a decimal with no range check, and nothing here makes the ratios
		/// across one contract's rows add up.
		/// </summary>
		public decimal dlPropertyRightRatio { get; set; }
		public int nContractID { get; set; }
		public string sCertificateName { get; set; }
		public string sTelephone { get; set; }
		public string sContact { get; set; }
		public string sAddress { get; set; }
		public string sPostalCode { get; set; }
		public string sCustomerName { get; set; }
		/// <summary>
		/// dtBirthday reads DateTime.MinValue when it is not set.
		/// </summary>
		public DateTime dtBirthday { get; set; }
		public string sCertificateNo { get; set; }
		public string sMobile { get; set; }
		public string sContactPhone { get; set; }
		public string sCustomerType { get; set; }
		public int nContractCustomerExtendID { get; set; }
	}
}
