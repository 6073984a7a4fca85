/*
 * Reads, inserts, updates and deletes Roles rows with SQL generated by DbHelper and keyed by
 * nRoleID, and also offers a filtered read from one field and condition.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Roles on SQL Server through DbHelper.</summary>
	public class RolesDB
	{

		public RolesDetail GetRolesInfo(int nRoleID)
		{
			string sSql = DbHelper.BuildSelectBy("Roles", "nRoleID");
			return DbHelper.SelectOne<RolesDetail>(sSql, CommandType.Text, DbHelper.Param("nRoleID", nRoleID));
		}

		/// <summary>
		/// Deletes one role by ID and returns the int that ExecuteNonQuery gives back.
		/// </summary>
		public int nDeleteRoles(int nRoleID)
		{
			string sSql = DbHelper.BuildDelete("Roles", "nRoleID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nRoleID", nRoleID));
		}

		/// <summary>
		/// BuildUpdate takes nRoleID as the key, and DetailParams gets the whole detail with
		/// nothing excluded.
		/// </summary>
		public int nUpdateRoles(RolesDetail ob)
		{
			string sSql = DbHelper.BuildUpdate("Roles", ob, "nRoleID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(ob));
		}

		/// <summary>
		/// The insert names nRoleID to both BuildInsert and DetailParams and returns the generated
		/// statement's scalar as an int.
		/// </summary>
		public int nInsertRoles(RolesDetail ob)
		{
			string sSql = DbHelper.BuildInsert("Roles", ob, "nRoleID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(ob, "nRoleID"));
		}

		public RolesDetail[] GetRolesInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("Roles", sFields, sFieldName, sCondition);
			return DbHelper.Select<RolesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
