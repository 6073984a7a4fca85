/*
 * Serves the Users table in two ways. Stored procedures named after each method take user, role
 * and project ids or id lists, and return rows, a scalar string or a count. Built statements read,
 * insert, update and delete one row keyed by nUserID. The array-filter read switches to a
 * per-project view when the filter names nProjectID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Users on SQL Server through DbHelper.</summary>
	public class UsersDB
	{

		public int nUpdateUserPassword(int nUserID, string NewPass, string OldPass)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("NewPass", NewPass));
			ps.Add(DbHelper.Param("OldPass", OldPass));
			// Both passwords go to the procedure as given; this method neither compares nor
			// transforms them.
			return DbHelper.ExecuteNonQuery("sp_Users_nUpdateUserPassword", CommandType.StoredProcedure, ps.ToArray());
		}

		public UsersDetail GetUsersInfo(int nUserID)
		{
			string sSql = DbHelper.BuildSelectBy("Users", "nUserID");
			return DbHelper.SelectOne<UsersDetail>(sSql, CommandType.Text, DbHelper.Param("nUserID", nUserID));
		}

		public string sGetUserProjects(int nUserID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nUserID", nUserID));
			return DbHelper.Scalar<string>("sp_Users_sGetUserProjects", CommandType.StoredProcedure, ps.ToArray());
		}

		public UsersDetail[] GetUsersByCustomerIDs(string customerIDs)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// customerIDs is one string that carries all the ids; its separator is whatever the
			// procedure expects.
			ps.Add(DbHelper.Param("customerIDs", customerIDs));
			return DbHelper.Select<UsersDetail>("sp_Users_GetUsersByCustomerIDs", CommandType.StoredProcedure, ps.ToArray());
		}

		public UsersDetail[] rGetAllLowerLevelUser(int nUserID, int nRoleID, int nProjectID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			return DbHelper.Select<UsersDetail>("sp_Users_rGetAllLowerLevelUser", CommandType.StoredProcedure, ps.ToArray());
		}

		public UsersDetail[] GetInfoByProjectRole(int nProjectID, string sSystemRoles)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("sSystemRoles", sSystemRoles));
			return DbHelper.Select<UsersDetail>("sp_Users_GetInfoByProjectRole", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// nUserID is typed object, so the caller may pass an int, a string or DBNull, and
		/// DbHelper.Param receives it unchanged; sLowerUserIDs is likewise one string of ids.
		/// </summary>
		public int nUpdateUser2User(object nUserID, int nOperatorID, string sLowerUserIDs)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("nOperatorID", nOperatorID));
			ps.Add(DbHelper.Param("sLowerUserIDs", sLowerUserIDs));
			return DbHelper.ExecuteNonQuery("sp_Users_nUpdateUser2User", CommandType.StoredProcedure, ps.ToArray());
		}

		public UserAdditionalDetail[] rGetUserAdditionalInfo(int nProjectID, int nUserID, int nRoleID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			return DbHelper.Select<UserAdditionalDetail>("sp_Users_rGetUserAdditionalInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteUsers(int nUserID)
		{
			string sSql = DbHelper.BuildDelete("Users", "nUserID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nUserID", nUserID));
		}

		public int nUpdateUsers(UsersDetail objDetail)
		{
			// BuildUpdate gets nUserID as the key column and DetailParams supplies every property
			// of objDetail, so the detail must carry the id of the row to change.
			string sSql = DbHelper.BuildUpdate("Users", objDetail, "nUserID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(objDetail));
		}

		public int nInsertUsers(UsersDetail objDetail)
		{
			string sSql = DbHelper.BuildInsert("Users", objDetail, "nUserID");
			// Unlike the update, nUserID is named to both builders here, and the result is read as
			// one int through Scalar instead of as a row count from ExecuteNonQuery.
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(objDetail, "nUserID"));
		}

		public UsersDetail[] GetUsersInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			// a user's projects are those he has a role in (UserAndRole): asked by project, one row per project
			string sTable = sFieldNames != null && Array.IndexOf(sFieldNames, "nProjectID") >= 0 ? "vw_Users_Projects" : "Users";
			string sSql = DbHelper.BuildSelect(sTable, sFields, sFieldNames, sConditions);
			return DbHelper.Select<UsersDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public UsersDetail[] GetUsersInfo(string sFields, string sFieldName, string sCondition)
		{
			// This overload always reads Users, even when sFieldName is nProjectID, so only the
			// array overload reaches the per-project view.
			string sSql = DbHelper.BuildSelect("Users", sFields, sFieldName, sCondition);
			return DbHelper.Select<UsersDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
