using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of MyTaskNumber: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class MyTaskNumberDetail
	{
		public int nCollaborationTask { get; set; }
		public int nAccelerateBaragin { get; set; }
		public int nPressTask { get; set; }
		public int nPressPayment { get; set; }
		public int nOpportunityTask { get; set; }
		public int nMarketingActivity { get; set; }
	}
}
