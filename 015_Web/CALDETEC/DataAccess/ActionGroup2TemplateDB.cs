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

		public ActionGroup2TemplateDetail[] GetActionGroup2TemplateInfo(string[] sColumn, string[] sKeyColumn, string[] sKeyValue)
		{
			string sSql = DbHelper.BuildSelect("ActionGroup2Template", sColumn, sKeyColumn, sKeyValue);
			return DbHelper.Select<ActionGroup2TemplateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public ActionGroup2TemplateDetail[] GetActionGroup2TemplateInfo(string p1, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("ActionGroup2Template", p1, p2, p3);
			return DbHelper.Select<ActionGroup2TemplateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
