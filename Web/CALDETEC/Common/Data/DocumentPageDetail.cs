using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of DocumentPage: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class DocumentPageDetail
	{
		public string sBackImage { get; set; }
		public int nProjectID { get; set; }
		public int nDocumentType { get; set; }
		public int nLeftMargin { get; set; }
		public int nTopMargin { get; set; }
		public int nDocumentPageNum { get; set; }
		public int nID { get; set; }
	}
}
