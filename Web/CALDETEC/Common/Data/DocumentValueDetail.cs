using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of DocumentValue: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class DocumentValueDetail
	{
		public int nDocumentID { get; set; }
		public int nDocumentType { get; set; }
		public int nPageNum { get; set; }
		public int nProjectID { get; set; }
		public string sFieldName { get; set; }
		public string sFieldValue { get; set; }
	}
}
