/*
 * Lists HouseRentContractCustomerExtends rows through DbHelper-built SQL. The filter comes either
 * as parallel arrays or as single strings, and no SqlParameter is ever sent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes HouseRentContractCustomerExtends on SQL Server through DbHelper.</summary>
	public class HouseRentContractCustomerExtendsDB
	{

		/// <summary>
		/// Array form: the three arrays together describe the fields and conditions that
		/// BuildSelect turns into SQL.
		/// </summary>
		public HouseRentContractCustomerExtendsDetail[] GetHouseRentContractCustomerExtendsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("HouseRentContractCustomerExtends", sFields, sFieldNames, sConditions);
			return DbHelper.Select<HouseRentContractCustomerExtendsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// String form of the query above; it sends the same empty parameter list.
		/// </summary>
		public HouseRentContractCustomerExtendsDetail[] GetHouseRentContractCustomerExtendsInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("HouseRentContractCustomerExtends", sFields, sFieldName, sCondition);
			return DbHelper.Select<HouseRentContractCustomerExtendsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
