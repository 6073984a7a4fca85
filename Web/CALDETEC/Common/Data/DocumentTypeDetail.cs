using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of DocumentType: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class DocumentTypeDetail
	{
		public int nDocumentType { get; set; }
		public int nDataObjectID { get; set; }
		public int nProjectID { get; set; }
		public string sDocumentName { get; set; }
		public int nPrintType { get; set; }
	}
}
