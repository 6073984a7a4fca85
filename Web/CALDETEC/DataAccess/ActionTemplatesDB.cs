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

		/// <summary>The number of templates meeting the conditions: the callers give the fields and their
		/// condition texts (e.g. "nDependenceID", "=5"), as to GetActionTemplatesInfo.</summary>
		public int nGetActionTemplateCount(string[] sFromTb, string[] sWhere)
		{
			string sSql = DbHelper.BuildSelect("ActionTemplates", new string[] { "count(*)" }, sFromTb, sWhere);
			return DbHelper.Scalar<int>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public ActionTemplatesDetail GetActionTemplatesInfo(int nActionTemplateID)
		{
			string sSql = DbHelper.BuildSelectBy("ActionTemplates", "nActionTemplateID");
			return DbHelper.SelectOne<ActionTemplatesDetail>(sSql, CommandType.Text, DbHelper.Param("nActionTemplateID", nActionTemplateID));
		}
	}
}
