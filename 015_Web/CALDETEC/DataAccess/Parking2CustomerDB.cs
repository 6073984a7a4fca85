using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Parking2Customer on SQL Server through DbHelper.</summary>
	public class Parking2CustomerDB
	{

		public Parking2CustomerDetail[] GetParking2CustomerInfo(string sFields, string sColumn, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("Parking2Customer", sFields, sColumn, sCondition);
			return DbHelper.Select<Parking2CustomerDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public Parking2CustomerDetail[] GetParking2CustomerInfo(string[] sQueryContent, string[] sParamName, string[] sParamValue)
		{
			string sSql = DbHelper.BuildSelect("Parking2Customer", sQueryContent, sParamName, sParamValue);
			return DbHelper.Select<Parking2CustomerDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
