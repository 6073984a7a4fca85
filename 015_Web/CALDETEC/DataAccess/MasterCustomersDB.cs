using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes MasterCustomers on SQL Server through DbHelper.</summary>
	public class MasterCustomersDB
	{

		public MasterCustomersDetail[] GetMasterCustomersInfo(string[] sColParameters, string[] sFilColName, string[] sValues)
		{
			string sSql = DbHelper.BuildSelect("MasterCustomers", sColParameters, sFilColName, sValues);
			return DbHelper.Select<MasterCustomersDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
