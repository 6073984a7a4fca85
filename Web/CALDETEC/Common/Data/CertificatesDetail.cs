/*
 * Carries one Certificates row as serializable auto-properties: the int keys for contract,
 * developer, bank and certificate type sit beside display names such as sDeveloperName and
 * sBankName, and the class does nothing to keep a key and its name in step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Certificates: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class CertificatesDetail
	{
		public int nCertificateID { get; set; }
		public int nContractID { get; set; }
		public int nDeveloperID { get; set; }
		public int nBankID { get; set; }
		public string sCertificateCode { get; set; }
		public string sProjectName { get; set; }
		public DateTime dtCreateDate { get; set; }
		public string sCurrencySystemCode { get; set; }
		public string sDeveloperName { get; set; }
		public string sCreator { get; set; }
		public string sBankName { get; set; }
		public string sUserName { get; set; }
		public int nCertificateTypeID { get; set; }
	}
}
