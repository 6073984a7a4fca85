/*
 * Fetches outstanding-achievement rows in two ways. One is a stored procedure filtered by user,
 * type, role, project and statistics date. The other is a plain select on the
 * OutstandingAchievementAsses table keyed only by project. Both return
 * OutstandingAchievementAssesDetail arrays built by DbHelper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes OutstandingAchievementAsses on SQL Server through DbHelper.</summary>
	public class OutstandingAchievementAssesDB
	{

		public OutstandingAchievementAssesDetail[] rGetCustomerOutstandingAchievement(int nUserID, int nType, int nRoleID, int nProjectID, DateTime dtStatDate)
		{
			// Each value is sent under the name written here, so renaming one of these strings
			// changes which procedure parameter it feeds.
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("nType", nType));
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("dtStatDate", dtStatDate));
			return DbHelper.Select<OutstandingAchievementAssesDetail>("sp_OutstandingAchievementAsses_rGetCustomerOutstandingAchievement", CommandType.StoredProcedure, ps.ToArray());
		}

		public OutstandingAchievementAssesDetail[] rGetProjectOutstandingAchievement(int nProjectID)
		{
			// Only the project ID is bound, so every row of the project comes back, with no user,
			// role or date filter.
			string sSql = DbHelper.BuildSelectBy("OutstandingAchievementAsses", "nProjectID");
			return DbHelper.Select<OutstandingAchievementAssesDetail>(sSql, CommandType.Text, DbHelper.Param("nProjectID", nProjectID));
		}
	}
}
