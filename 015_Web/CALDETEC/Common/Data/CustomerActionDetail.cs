using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of CustomerAction: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class CustomerActionDetail
	{
		public int nActionProcessID { get; set; }
		public string sCustomerName { get; set; }
		public string sActionTopic { get; set; }
		public string sFeedbackMind { get; set; }
		public string sActionName { get; set; }
		public int nSuccessContact { get; set; }
		public int nFinishStatus { get; set; }
		public int nActionTemplateID { get; set; }
	}
}
