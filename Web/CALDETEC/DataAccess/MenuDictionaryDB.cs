/*
 * Reads menu data and updates MenuDictionary rows. Two stored procedures return menu structures, a
 * first level by module and a second level by menu ID, both also taking page code, user and role.
 * Plain lookups and the update use DbHelper-built SQL around the nMenuID key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes MenuDictionary on SQL Server through DbHelper.</summary>
	public class MenuDictionaryDB
	{

		/// <summary>
		/// Module ID, page code, user ID and role ID go to the procedure, and its rows are mapped
		/// to MenuStruDetail rather than MenuDictionaryDetail.
		/// </summary>
		public MenuStruDetail[] rGetFirstMenuStru(int nModuleID, string sPageCode, int nUserID, int nRoleID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nModuleID", nModuleID));
			ps.Add(DbHelper.Param("sPageCode", sPageCode));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			return DbHelper.Select<MenuStruDetail>("sp_MenuDictionary_rGetFirstMenuStru", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Same parameters as the first-level call, except that a menu ID takes the place of the
		/// module ID; its rows are also mapped to MenuStruDetail.
		/// </summary>
		public MenuStruDetail[] rGetSecondMenuStru(int nMenuID, string sPageCode, int nUserID, int nRoleID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nMenuID", nMenuID));
			ps.Add(DbHelper.Param("sPageCode", sPageCode));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			return DbHelper.Select<MenuStruDetail>("sp_MenuDictionary_rGetSecondMenuStru", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// An empty parameter array is passed, so the arrays alone decide the query.
		/// </summary>
		public MenuDictionaryDetail[] GetMenuDictionaryInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("MenuDictionary", sFields, sFieldNames, sConditions);
			return DbHelper.Select<MenuDictionaryDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// BuildUpdate is told nMenuID is the key, and DetailParams gets the whole detail, so the
		/// key value comes from the object.
		/// </summary>
		public int nUpdateMenuDictionary(MenuDictionaryDetail myMenuDictionaryDetail)
		{
			string sSql = DbHelper.BuildUpdate("MenuDictionary", myMenuDictionaryDetail, "nMenuID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(myMenuDictionaryDetail));
		}

		/// <summary>
		/// nMenuID is sent as a named parameter, and SelectOne maps the result to one detail.
		/// </summary>
		public MenuDictionaryDetail GetMenuDictionaryInfo(int nMenuID)
		{
			string sSql = DbHelper.BuildSelectBy("MenuDictionary", "nMenuID");
			return DbHelper.SelectOne<MenuDictionaryDetail>(sSql, CommandType.Text, DbHelper.Param("nMenuID", nMenuID));
		}
	}
}
