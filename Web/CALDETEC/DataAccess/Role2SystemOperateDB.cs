/*
 * Reads Role2SystemOperate rows by a single field and condition, using SQL text from
 * DbHelper.BuildSelect that runs with no SqlParameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Role2SystemOperate on SQL Server through DbHelper.</summary>
	public class Role2SystemOperateDB
	{

		public Role2SystemOperateDetail[] GetRole2SystemOperateInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("Role2SystemOperate", sFields, sFieldName, sCondition);
			return DbHelper.Select<Role2SystemOperateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
