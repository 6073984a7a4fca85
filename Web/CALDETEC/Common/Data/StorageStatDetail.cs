/*
 * Carries one row of storage statistics, as counts and areas. DbHelper.ToDetails fills each
 * property from the column of the same name, ignoring case.
 */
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
		/// <summary>
		/// ToDetails skips a null area column, so the area stays 0.
		/// </summary>
		public decimal dlNotTempOrderStorageArea { get; set; }
		public decimal dlInTempOrderStorageArea { get; set; }
		public decimal dlInOrderStorageArea { get; set; }
		public int nSignCustomerNumber { get; set; }
	}
}
