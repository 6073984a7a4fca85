using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes CustomerHabit on SQL Server through DbHelper.</summary>
	public class CustomerHabitDB
	{

		public CustomerHabitDetail[] GetCustomerHabitInfo(string[] FieldsName, string[] TablesName, string[] ConditionsInfo)
		{
			string sSql = DbHelper.BuildSelect("CustomerHabit", FieldsName, TablesName, ConditionsInfo);
			return DbHelper.Select<CustomerHabitDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
