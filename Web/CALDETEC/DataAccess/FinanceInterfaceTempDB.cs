/*
 * Reads FinanceInterfaceTemp rows as detail objects, with the query built from caller-supplied
 * field, field-name and condition strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes FinanceInterfaceTemp on SQL Server through DbHelper.</summary>
	public class FinanceInterfaceTempDB
	{

		public FinanceInterfaceTempDetail[] GetFinanceInterfaceTempInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("FinanceInterfaceTemp", sFields, sFieldName, sCondition);
			// No parameters are sent; any filter lives in the strings given to BuildSelect.
			return DbHelper.Select<FinanceInterfaceTempDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
