using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Navigation on SQL Server through DbHelper.</summary>
	public class NavigationDB
	{

		public NavigationDetail[] GetNavigationInfo(string p1, int p2, object nNavigationID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("p1", p1));
			ps.Add(DbHelper.Param("p2", p2));
			ps.Add(DbHelper.Param("nNavigationID", nNavigationID));
			return DbHelper.Select<NavigationDetail>("sp_Navigation_GetNavigationInfo", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
