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

		public FinanceInterfaceTempDetail[] GetFinanceInterfaceTempInfo(string p1, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("FinanceInterfaceTemp", p1, p2, p3);
			return DbHelper.Select<FinanceInterfaceTempDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
