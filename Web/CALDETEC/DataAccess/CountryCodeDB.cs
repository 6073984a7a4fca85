/*
 * Lists CountryCode rows. The caller's field, field name and condition strings are built into the
 * select text by DbHelper.BuildSelect, so no parameters are bound.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes CountryCode on SQL Server through DbHelper.</summary>
	public class CountryCodeDB
	{

		public CountryCodeDetail[] GetCountryCodeInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("CountryCode", sFields, sFieldName, sCondition);
			return DbHelper.Select<CountryCodeDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
