/*
 * Fetches report entries for a company, project and group name by calling one stored procedure
 * with these three values as named parameters, and maps each row to SystemReportDetail.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes SystemReport on SQL Server through DbHelper.</summary>
	public class SystemReportDB
	{

		public SystemReportDetail[] GetSystemReportInfo(int nCompanyID, int nProjectID, string sGroupName)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCompanyID", nCompanyID));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("sGroupName", sGroupName));
			return DbHelper.Select<SystemReportDetail>("sp_SystemReport_GetSystemReportInfo", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
