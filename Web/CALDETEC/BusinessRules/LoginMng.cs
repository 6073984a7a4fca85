/*
 * Checks sign-in and access rights, and saves a role's screen rights, each through one stored
 * procedure. nCheckLoginUser reads a single integer back, nHavePageRight reads rows into
 * PageRightDetail objects, and the other two return DbHelper.ExecuteNonQuery's result. The right
 * checks take the operator and role IDs as object, so callers pass them without a cast.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of Login between the pages and the data layer.</summary>
	public class LoginMng
	{

		/// <summary>
		/// The login and password are sent as given, and the procedure's scalar result is converted
		/// by DbHelper.Scalar&lt;int&gt;.
		/// </summary>
		public int nCheckLoginUser(string sLogin, string sPassword)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sLogin", sLogin));
			ps.Add(DbHelper.Param("sPassword", sPassword));
			return DbHelper.Scalar<int>("sp_Login_nCheckLoginUser", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Sends the operator, role, page code and operation code, and returns ExecuteNonQuery's
		/// result rather than a scalar.
		/// </summary>
		public int nHaveFunctionRight(object nOperatorID, object nRoleID, string sCurrentPageCode, string sSystemOperateCode)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nOperatorID", nOperatorID));
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			ps.Add(DbHelper.Param("sCurrentPageCode", sCurrentPageCode));
			ps.Add(DbHelper.Param("sSystemOperateCode", sSystemOperateCode));
			return DbHelper.ExecuteNonQuery("sp_Login_nHaveFunctionRight", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Returns the procedure's rows for this operator, role and page code as an array of
		/// PageRightDetail.
		/// </summary>
		public PageRightDetail[] nHavePageRight(object nOperatorID, object nRoleID, string sCurrentPageCode)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nOperatorID", nOperatorID));
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			ps.Add(DbHelper.Param("sCurrentPageCode", sCurrentPageCode));
			return DbHelper.Select<PageRightDetail>("sp_Login_nHavePageRight", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// ScreenList is sent as one string; how its entries are split is left to the procedure.
		/// </summary>
		public int nRoleSaveRight(int nRoleID, string ScreenList, OperatorDetail OperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			ps.Add(DbHelper.Param("ScreenList", ScreenList));
			DbHelper.AddDetail(ps, OperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Login_nRoleSaveRight", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
