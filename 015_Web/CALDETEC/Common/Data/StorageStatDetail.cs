using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of StorageStat: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class StorageStatDetail
	{
		public int nNotTempOrderStorageNumber { get; set; }
		public int nInTempOrderStorageNumber { get; set; }
		public int nInOrderStorageNumber { get; set; }
		public int nRegisterCustomerNumber { get; set; }
		public string dlNotTempOrderStorageArea { get; set; }
		public string dlInTempOrderStorageArea { get; set; }
		public string dlInOrderStorageArea { get; set; }
		public int nSignCustomerNumber { get; set; }

		public StorageStatDetail()
		{
		}
	}
}
