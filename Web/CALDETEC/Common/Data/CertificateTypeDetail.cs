using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of CertificateType: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class CertificateTypeDetail
	{
		public int nCertificateTypeID { get; set; }
		public string sCertificateTypeName { get; set; }
		public int nSaleStatusID { get; set; }
	}
}
