/*
 * Reads action groups through a role-based stored procedure or by key and filter, and saves a
 * group together with a customer list through another procedure. The procedures get their inputs
 * as bound parameters, while the filter overload builds plain SQL text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ActionGroups on SQL Server through DbHelper.</summary>
	public class ActionGroupsDB
	{

		public ActionGroupsDetail[] rGetActionGroupByRole(int nProjectID, int nUserID, int nRoleID, int nType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			ps.Add(DbHelper.Param("nType", nType));
			// All four values are bound by name, so the names must match the procedure's parameter
			// names exactly.
			return DbHelper.Select<ActionGroupsDetail>("sp_ActionGroups_rGetActionGroupByRole", CommandType.StoredProcedure, ps.ToArray());
		}

		public ActionGroupsDetail GetActionGroupsInfo(int nGroupID)
		{
			string sSql = DbHelper.BuildSelectBy("ActionGroups", "nGroupID");
			return DbHelper.SelectOne<ActionGroupsDetail>(sSql, CommandType.Text, DbHelper.Param("nGroupID", nGroupID));
		}

		public int nUpdateActionGroups(ActionGroupsDetail GroupDetail, string CustomerIDs)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// The detail's values are added first and CustomerIDs follows as one string parameter,
			// so the procedure receives the whole customer list in a single value.
			DbHelper.AddDetail(ps, GroupDetail);
			ps.Add(DbHelper.Param("CustomerIDs", CustomerIDs));
			// Returns whatever ExecuteNonQuery reports for the procedure run.
			return DbHelper.ExecuteNonQuery("sp_ActionGroups_nUpdateActionGroups", CommandType.StoredProcedure, ps.ToArray());
		}

		public ActionGroupsDetail[] GetActionGroupsInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("ActionGroups", sFields, sFieldName, sCondition);
			return DbHelper.Select<ActionGroupsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
