/*
 * Lists MasterCustomers rows that match caller-supplied field and condition arrays, through
 * DbHelper-built SQL.
 */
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

		/// <summary>
		/// An empty parameter array is passed, so the filter sits wholly in the built SQL text.
		/// </summary>
		public MasterCustomersDetail[] GetMasterCustomersInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("MasterCustomers", sFields, sFieldNames, sConditions);
			return DbHelper.Select<MasterCustomersDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
