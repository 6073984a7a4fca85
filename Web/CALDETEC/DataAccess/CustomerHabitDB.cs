/*
 * Lists CustomerHabit rows by arrays of fields, names and conditions. DbHelper.BuildSelect puts
 * these into the SQL text, so an empty parameter array is passed.
 */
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

		public CustomerHabitDetail[] GetCustomerHabitInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("CustomerHabit", sFields, sFieldNames, sConditions);
			return DbHelper.Select<CustomerHabitDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
