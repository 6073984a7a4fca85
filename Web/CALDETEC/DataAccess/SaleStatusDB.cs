/*
 * Reads SaleStatus rows in three ways: by single-value or array field and condition strings that
 * DbHelper.BuildSelect turns into query text run without parameters, or by one nSaleStatusID
 * through BuildSelectBy with a bound parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes SaleStatus on SQL Server through DbHelper.</summary>
	public class SaleStatusDB
	{

		public SaleStatusDetail[] GetSaleStatusInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("SaleStatus", sFields, sFieldName, sCondition);
			return DbHelper.Select<SaleStatusDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// The argument is named iSaleStatusID but binds to the nSaleStatusID parameter and column;
		/// SelectOne returns a single detail.
		/// </summary>
		public SaleStatusDetail GetSaleStatusInfo(int iSaleStatusID)
		{
			string sSql = DbHelper.BuildSelectBy("SaleStatus", "nSaleStatusID");
			return DbHelper.SelectOne<SaleStatusDetail>(sSql, CommandType.Text, DbHelper.Param("nSaleStatusID", iSaleStatusID));
		}

		public SaleStatusDetail[] GetSaleStatusInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("SaleStatus", sFields, sFieldNames, sConditions);
			return DbHelper.Select<SaleStatusDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
