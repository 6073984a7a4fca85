using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ProjectPeriods on SQL Server through DbHelper.</summary>
	public class ProjectPeriodsDB
	{

		public ProjectPeriodsDetail[] GetProjectPeriodsInfo(string[] fld, string[] keyFilter, string[] comFilter)
		{
			string sSql = DbHelper.BuildSelect("ProjectPeriods", fld, keyFilter, comFilter);
			return DbHelper.Select<ProjectPeriodsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public ProjectPeriodsDetail[] GetProjectPeriodsInfo(string[] arrCol, string sCol, string sOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("arrCol", arrCol));
			ps.Add(DbHelper.Param("sCol", sCol));
			ps.Add(DbHelper.Param("sOperator", sOperator));
			return DbHelper.Select<ProjectPeriodsDetail>("sp_ProjectPeriods_GetProjectPeriodsInfo", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
