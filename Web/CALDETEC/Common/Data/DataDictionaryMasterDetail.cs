using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of DataDictionaryMaster: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class DataDictionaryMasterDetail
	{
		public string sObjectNameCHN { get; set; }
		public int nObjectID { get; set; }
		public string sObjectName { get; set; }
	}
}
