using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of DataDictionaryDetail: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class DataDictionaryDetailDetail
	{
		public string sFieldNameCHN { get; set; }
		public string sFieldName { get; set; }
		public string sType { get; set; }
		public int nFieldLength { get; set; }
	}
}
