using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of OpportunityPhases: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class OpportunityPhasesDetail
	{
		public string sPhaseName { get; set; }
		public int nOpportunityPhaseID { get; set; }
		public decimal dlPhaseRate { get; set; }
		public int nPhaseOrder { get; set; }
		public int nActivityStatus { get; set; }
		public string sPhaseDescription { get; set; }
		public int nProjectID { get; set; }
		public int nUserID { get; set; }
		public DateTime dtCreateDate { get; set; }
	}
}
