/*
 * Reads PayedManners by nPayedMannerID or by filters. The filter overloads take either parallel
 * string arrays or one field list, name and condition, and both build SQL text with no bound
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes PayedManners on SQL Server through DbHelper.</summary>
	public class PayedMannersDB
	{

		public PayedMannersDetail[] GetPayedMannersInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("PayedManners", sFields, sFieldNames, sConditions);
			return DbHelper.Select<PayedMannersDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public PayedMannersDetail GetPayedMannersInfo(int nPayedMannerID)
		{
			string sSql = DbHelper.BuildSelectBy("PayedManners", "nPayedMannerID");
			// Only this overload binds a parameter, and it returns a single PayedMannersDetail
			// rather than an array.
			return DbHelper.SelectOne<PayedMannersDetail>(sSql, CommandType.Text, DbHelper.Param("nPayedMannerID", nPayedMannerID));
		}

		public PayedMannersDetail[] GetPayedMannersInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("PayedManners", sFields, sFieldName, sCondition);
			return DbHelper.Select<PayedMannersDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
