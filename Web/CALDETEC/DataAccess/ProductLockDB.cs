/*
 * Reads the lock record of one product through a stored procedure keyed by product ID and product
 * type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ProductLock on SQL Server through DbHelper.</summary>
	public class ProductLockDB
	{

		/// <summary>
		/// Both the ID and the type are sent to pick the product, and SelectOne returns a single
		/// ProductLockDetail rather than an array.
		/// </summary>
		public ProductLockDetail rGetLockDetail(int nProductID, int nProductType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProductID", nProductID));
			ps.Add(DbHelper.Param("nProductType", nProductType));
			return DbHelper.SelectOne<ProductLockDetail>("sp_ProductLock_rGetLockDetail", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
