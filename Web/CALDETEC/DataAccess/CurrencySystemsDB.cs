/*
 * Lists currency systems and asks stored procedures for exchange rates and a company's local
 * currency. Lists come from built selects, either by caller conditions or by project, while a
 * single row is read by the nID column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes CurrencySystems on SQL Server through DbHelper.</summary>
	public class CurrencySystemsDB
	{

		public CurrencySystemsDetail[] GetCurrencySystemsInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("CurrencySystems", sFields, sFieldName, sCondition);
			return DbHelper.Select<CurrencySystemsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// The source code is taken as an object and bound as given, beside the sale currency code
		/// and the company. The rate is the decimal scalar the stored procedure returns.
		/// </summary>
		public decimal dlExchangeRateTransfer(object sCurrencySystemCode, string sSaleCurrencySystemCode, int nCompanyID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sCurrencySystemCode", sCurrencySystemCode));
			ps.Add(DbHelper.Param("sSaleCurrencySystemCode", sSaleCurrencySystemCode));
			ps.Add(DbHelper.Param("nCompanyID", nCompanyID));
			return DbHelper.Scalar<decimal>("sp_CurrencySystems_dlExchangeRateTransfer", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The code is whatever string scalar the procedure returns for the company.
		/// </summary>
		public string sGetLocalCurrencyCode(int nCompanyID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCompanyID", nCompanyID));
			return DbHelper.Scalar<string>("sp_CurrencySystems_sGetLocalCurrencyCode", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Returns every row with that nProjectID as an array, where the ID overload below returns
		/// one detail.
		/// </summary>
		public CurrencySystemsDetail[] rGetCurrencySystemsByProject(int nProjectID)
		{
			string sSql = DbHelper.BuildSelectBy("CurrencySystems", "nProjectID");
			return DbHelper.Select<CurrencySystemsDetail>(sSql, CommandType.Text, DbHelper.Param("nProjectID", nProjectID));
		}

		public CurrencySystemsDetail[] GetCurrencySystemsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("CurrencySystems", sFields, sFieldNames, sConditions);
			return DbHelper.Select<CurrencySystemsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// The select is keyed on the column nID, and the argument is bound under that name.
		/// </summary>
		public CurrencySystemsDetail GetCurrencySystemsInfo(int nCurrencySystemID)
		{
			string sSql = DbHelper.BuildSelectBy("CurrencySystems", "nID");
			return DbHelper.SelectOne<CurrencySystemsDetail>(sSql, CommandType.Text, DbHelper.Param("nID", nCurrencySystemID));
		}
	}
}
