/*
 * Selects PrecedencyCustomerLikeEx rows from one field list, field name and condition, which
 * DbHelper.BuildSelect builds into SQL text. It binds no parameters and returns an array.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes PrecedencyCustomerLikeEx on SQL Server through DbHelper.</summary>
	public class PrecedencyCustomerLikeExDB
	{

		public PrecedencyCustomerLikeExDetail[] GetCustomerLikeExInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("PrecedencyCustomerLikeEx", sFields, sFieldName, sCondition);
			return DbHelper.Select<PrecedencyCustomerLikeExDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
