using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of CustomerRelation: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class CustomerRelationDetail
	{
		public string sRelationCertificateNo { get; set; }
		public int nCustomerID { get; set; }
		public string sRelationEmail { get; set; }
		public string sRelationFax { get; set; }
		public string sRelationFirstTelephone { get; set; }
		public string sRelationMobile { get; set; }
		public string sRelationName { get; set; }
		public string sRelationRemark { get; set; }
		public string sRelationTelephone { get; set; }
		public int nRelationTypeID { get; set; }
		public string sRelationSex { get; set; }
		public string sRelationCertificateName { get; set; }
		public int nRelationLeaderID { get; set; }
		public string sRelationHeadshipName { get; set; }
		public int nEntityTypeID { get; set; }
		public int nRelationisOwner { get; set; }
		public int nRelationHeadshipID { get; set; }
		public int nRelationID { get; set; }

		// read through a view of the tables the row joins (Sql/views.sql); never written
		public string sRelationLeaderName { get; internal set; }
	}
}
