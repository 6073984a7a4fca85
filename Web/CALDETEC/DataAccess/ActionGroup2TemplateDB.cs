/*
 * Offers two list queries over ActionGroup2Template that differ only in how the filter is given:
 * three parallel arrays, or a single field string, name and condition. Neither binds parameters,
 * so filter values travel inside the SQL text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ActionGroup2Template on SQL Server through DbHelper.</summary>
	public class ActionGroup2TemplateDB
	{

		public ActionGroup2TemplateDetail[] GetActionGroup2TemplateInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("ActionGroup2Template", sFields, sFieldNames, sConditions);
			return DbHelper.Select<ActionGroup2TemplateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public ActionGroup2TemplateDetail[] GetActionGroup2TemplateInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("ActionGroup2Template", sFields, sFieldName, sCondition);
			return DbHelper.Select<ActionGroup2TemplateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
