using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of QueryTemplate: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class QueryTemplateDetail
	{
		public int nQueryCount { get; set; }
		public int nActivityStatus { get; set; }
		public DateTime dtCreateDate { get; set; }
		public int nProjectID { get; set; }
		public int nUserID { get; set; }
		public int nTemplateID { get; set; }
		public string sTemplateName { get; set; }
	}
}
