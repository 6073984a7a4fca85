/*
 * Reads the SystemOperate table. One method runs a stored procedure with no arguments and hands
 * back its raw rows as a DataTable. Two overloads build a filtered select, from single strings or
 * from parallel arrays, and map the rows to SystemOperateDetail.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes SystemOperate on SQL Server through DbHelper.</summary>
	public class SystemOperateDB
	{

		public DataTable rGetSaleProcessSystemOperate()
		{
			// The list stays empty: the procedure is called without arguments.
			List<SqlParameter> ps = new List<SqlParameter>();
			return DbHelper.ExecuteTable("sp_SystemOperate_rGetSaleProcessSystemOperate", CommandType.StoredProcedure, ps.ToArray());
		}

		public SystemOperateDetail[] GetSystemOperateInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("SystemOperate", sFields, sFieldName, sCondition);
			return DbHelper.Select<SystemOperateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public SystemOperateDetail[] GetSystemOperateInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("SystemOperate", sFields, sFieldNames, sConditions);
			return DbHelper.Select<SystemOperateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
