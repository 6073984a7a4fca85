/*
 * Reads the links between users and roles. It can get a user's default role by login, a user's
 * role by operator and project or by login and role, filtered lists from UserAndRole and
 * Role2User, and the results of a user search. nUpdateBatch sends a role ID and a list of user
 * IDs, packed into one string, to a procedure. Each method makes one DbHelper call and shares no
 * state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Role2User on SQL Server through DbHelper.</summary>
	public class Role2UserDB
	{

		public UserAndRoleDetail rGetUserDefaultRole(string sLogin)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sLogin", sLogin));
			return DbHelper.SelectOne<UserAndRoleDetail>("sp_Role2User_rGetUserDefaultRole", CommandType.StoredProcedure, ps.ToArray());
		}

		public UserAndRoleDetail[] rGetUserRole(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			// Queries UserAndRole rather than Role2User, so the rows come back as
			// UserAndRoleDetail.
			string sSql = DbHelper.BuildSelect("UserAndRole", sFields, sFieldNames, sConditions);
			return DbHelper.Select<UserAndRoleDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public Role2UserDetail[] GetRole2UserInfo(string sFields, string sFieldName, object sCondition)
		{
			// sCondition is an object and goes through Convert.ToString before BuildSelect, so
			// numbers and other values can be passed in and are turned into text first.
			string sSql = DbHelper.BuildSelect("Role2User", sFields, sFieldName, Convert.ToString(sCondition));
			return DbHelper.Select<Role2UserDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// All the user IDs travel as one string argument in a single call, rather than one call
		/// per user.
		/// </summary>
		public int nUpdateBatch(int nRoleID, string sUserIDsList)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			ps.Add(DbHelper.Param("sUserIDsList", sUserIDsList));
			return DbHelper.ExecuteNonQuery("sp_Role2User_nUpdateBatch", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// sQueryContent is a string array handed to DbHelper.Param as it is, alongside four int
		/// filters.
		/// </summary>
		public UserAndRoleDetail[] rGetUser(string[] sQueryContent, int nProjectID, int nSystemRole, int nRoleID, int nUserID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sQueryContent", sQueryContent));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nSystemRole", nSystemRole));
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			return DbHelper.Select<UserAndRoleDetail>("sp_Role2User_rGetUser", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The two rGetUserRole overloads call different procedures; this one calls
		/// sp_Role2User_rGetUserRoleInProject with the operator, the system role and the project.
		/// </summary>
		public UserAndRoleDetail rGetUserRole(int nOperatorID, int nSystemRole, int nProjectID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nOperatorID", nOperatorID));
			ps.Add(DbHelper.Param("nSystemRole", nSystemRole));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			return DbHelper.SelectOne<UserAndRoleDetail>("sp_Role2User_rGetUserRoleInProject", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// This overload looks up by login name and role through sp_Role2User_rGetUserRole; like
		/// the other, it returns a single row.
		/// </summary>
		public UserAndRoleDetail rGetUserRole(string sLoginName, int nRole)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sLoginName", sLoginName));
			ps.Add(DbHelper.Param("nRole", nRole));
			return DbHelper.SelectOne<UserAndRoleDetail>("sp_Role2User_rGetUserRole", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
