using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ActionProcesses: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ActionProcessesDetail
	{
		public string sCustomerName { get; set; }
		public int nCustomerID { get; set; }
		public int nActionProcessID { get; set; }
		public string sFeedbackMind { get; set; }
		public decimal dlSubjectiveRate { get; set; }
		public int nSuccessContact { get; set; }
		public int nCustomerOpportunityID { get; set; }
		public int nActionTemplateID { get; set; }
		public int nFinishStatus { get; set; }
		public int nOpportunityPhaseID { get; set; }

		// read through a view of the tables the row joins (Sql/views.sql); never written
		public string sTelephone { get; internal set; }
		public DateTime dtContactDate { get; internal set; }
		public int nO2CID { get; internal set; }
		public string sCustomerOpportynityName { get; internal set; }
	}
}
