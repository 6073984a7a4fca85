/*
 * Fetches SaleDiscount2Entity rows for callers that pass column, field-name and condition arrays.
 * DbHelper.BuildSelect turns the arrays into query text, and DbHelper.Select runs that text as
 * plain SQL with an empty parameter array.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes SaleDiscount2Entity on SQL Server through DbHelper.</summary>
	public class SaleDiscount2EntityDB
	{

		public SaleDiscount2EntityDetail[] GetSaleDiscount2EntityInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("SaleDiscount2Entity", sFields, sFieldNames, sConditions);
			return DbHelper.Select<SaleDiscount2EntityDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
