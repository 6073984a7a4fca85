/*
 * Fetches navigation entries through one stored procedure, filtered by page name, level and
 * navigation ID.
 */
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

		/// <summary>
		/// nNavigationID is typed as object, unlike the other two arguments, so whatever value the
		/// caller passes is what Param receives; every returned row becomes a NavigationDetail.
		/// </summary>
		public NavigationDetail[] GetNavigationInfo(string sPageName, int nLevel, object nNavigationID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sPageName", sPageName));
			ps.Add(DbHelper.Param("nLevel", nLevel));
			ps.Add(DbHelper.Param("nNavigationID", nNavigationID));
			return DbHelper.Select<NavigationDetail>("sp_Navigation_GetNavigationInfo", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
