using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One condition of a saved query template: a "view^field^value^operator^flag" item of the list that CustomerQuery saves.</summary>
	[Serializable]
	public class QueryTemplateItemDetail
	{
		public int nTemplateID { get; set; }
		public string sViewName { get; set; }
		public string sFieldName { get; set; }
		public string sFieldValue { get; set; }
		public string sOperator { get; set; }
	}
}
