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

		public ProductLockDetail rGetLockDetail(int HouseID, int p2)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("HouseID", HouseID));
			ps.Add(DbHelper.Param("p2", p2));
			return DbHelper.SelectOne<ProductLockDetail>("sp_ProductLock_rGetLockDetail", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
