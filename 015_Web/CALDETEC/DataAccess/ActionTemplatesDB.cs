using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ActionTemplates on SQL Server through DbHelper.</summary>
	public class ActionTemplatesDB
	{

		public ActionTemplatesDetail[] GetActionTemplatesInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("ActionTemplates", sFields, sFieldNames, sConditions);
			return DbHelper.Select<ActionTemplatesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public int nGetActionTemplateCount(string[] sFromTb, string[] sWhere)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sFromTb", sFromTb));
			ps.Add(DbHelper.Param("sWhere", sWhere));
			return DbHelper.Scalar<int>("sp_ActionTemplates_nGetActionTemplateCount", CommandType.StoredProcedure, ps.ToArray());
		}

		public ActionTemplatesDetail GetActionTemplatesInfo(int nActionTemplateID)
		{
			string sSql = DbHelper.BuildSelectBy("ActionTemplates", "nActionTemplateID");
			return DbHelper.SelectOne<ActionTemplatesDetail>(sSql, CommandType.Text, DbHelper.Param("nActionTemplateID", nActionTemplateID));
		}
	}
}
