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

		public OutstandingAchievementAssesDetail[] rGetCustomerOutstandingAchievement(int nUserID, int p2, int p3, int nProjectID, DateTime p5)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("p2", p2));
			ps.Add(DbHelper.Param("p3", p3));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("p5", p5));
			return DbHelper.Select<OutstandingAchievementAssesDetail>("sp_OutstandingAchievementAsses_rGetCustomerOutstandingAchievement", CommandType.StoredProcedure, ps.ToArray());
		}

		public OutstandingAchievementAssesDetail[] rGetProjectOutstandingAchievement(int nProjectID)
		{
			string sSql = DbHelper.BuildSelectBy("OutstandingAchievementAsses", "nProjectID");
			return DbHelper.Select<OutstandingAchievementAssesDetail>(sSql, CommandType.Text, DbHelper.Param("nProjectID", nProjectID));
		}
	}
}
