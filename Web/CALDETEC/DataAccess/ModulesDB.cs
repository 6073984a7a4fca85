/*
 * Reads and updates Modules rows keyed by nModuleID, with a string-filtered list query beside the
 * keyed calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Modules on SQL Server through DbHelper.</summary>
	public class ModulesDB
	{

		/// <summary>
		/// nModuleID is sent as a named parameter, and SelectOne maps the result to one detail.
		/// </summary>
		public ModulesDetail GetModulesInfo(int nModuleID)
		{
			string sSql = DbHelper.BuildSelectBy("Modules", "nModuleID");
			return DbHelper.SelectOne<ModulesDetail>(sSql, CommandType.Text, DbHelper.Param("nModuleID", nModuleID));
		}

		/// <summary>
		/// BuildUpdate is told nModuleID is the key column, and DetailParams gets the whole detail,
		/// so the key value comes from the object.
		/// </summary>
		public int nUpdateModules(ModulesDetail myModulesDetail)
		{
			string sSql = DbHelper.BuildUpdate("Modules", myModulesDetail, "nModuleID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(myModulesDetail));
		}

		/// <summary>
		/// No parameters are sent; the three strings shape the query.
		/// </summary>
		public ModulesDetail[] GetModulesInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("Modules", sFields, sFieldName, sCondition);
			return DbHelper.Select<ModulesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
