/*
 * Lists Operator2Customer rows that match caller-supplied field and condition arrays, using SQL
 * that DbHelper builds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Operator2Customer on SQL Server through DbHelper.</summary>
	public class Operator2CustomerDB
	{

		/// <summary>
		/// An empty parameter array is passed, so the three arrays alone decide which rows come
		/// back.
		/// </summary>
		public Operator2CustomerDetail[] GetOperator2CustomerInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("Operator2Customer", sFields, sFieldNames, sConditions);
			return DbHelper.Select<Operator2CustomerDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
