/*
 * Reads, updates, deletes and inserts CompetitorBuilding rows, all keyed by nObjectID. Update
 * binds every value of the detail, key included, while insert leaves the key out and returns the
 * first value it yields as an int. Delete turns the row count into a status code rather than
 * returning the count itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes CompetitorBuilding on SQL Server through DbHelper.</summary>
	public class CompetitorBuildingDB
	{

		public CompetitorBuildingDetail GetCompetitorBuildingInfo(int iObjectID)
		{
			string sSql = DbHelper.BuildSelectBy("CompetitorBuilding", "nObjectID");
			return DbHelper.SelectOne<CompetitorBuildingDetail>(sSql, CommandType.Text, DbHelper.Param("nObjectID", iObjectID));
		}

		public int nUpdateCompetitorBuilding(CompetitorBuildingDetail myCompetitorBuildingDetail)
		{
			string sSql = DbHelper.BuildUpdate("CompetitorBuilding", myCompetitorBuildingDetail, "nObjectID");
			// The key is not excluded from the parameters, because nObjectID selects the row to
			// update.
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(myCompetitorBuildingDetail));
		}

		public int nDeleteCompetitorBuilding(int intObjectID)
		{
			string sSql = DbHelper.BuildDelete("CompetitorBuilding", "nObjectID");
			// 0 when the competitor is deleted (the page's test of success), -31603 when there was none
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nObjectID", intObjectID)) > 0 ? 0 : -31603;
		}

		public int nInsertCompetitorBuilding(CompetitorBuildingDetail CompetitorBuildingInfo)
		{
			string sSql = DbHelper.BuildInsert("CompetitorBuilding", CompetitorBuildingInfo, "nObjectID");
			// nObjectID is excluded from both the INSERT and its parameters.
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(CompetitorBuildingInfo, "nObjectID"));
		}

		public CompetitorBuildingDetail[] GetCompetitorBuildingInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("CompetitorBuilding", sFields, sFieldNames, sConditions);
			// List reads bind no parameters, so the filter values must already be in the arrays'
			// text.
			return DbHelper.Select<CompetitorBuildingDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
