/*
 * Reads HouseRentContractHouseExtends rows, either through a free-form field and condition query
 * or by contract ID, always mapped to arrays of details.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes HouseRentContractHouseExtends on SQL Server through DbHelper.</summary>
	public class HouseRentContractHouseExtendsDB
	{

		/// <summary>
		/// No parameters are sent; the arrays alone shape the query.
		/// </summary>
		public HouseRentContractHouseExtendsDetail[] GetHouseRentContractHouseExtendsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("HouseRentContractHouseExtends", sFields, sFieldNames, sConditions);
			return DbHelper.Select<HouseRentContractHouseExtendsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// Uses Select rather than SelectOne, so one contract can return several rows; nContractID
		/// is sent as a named parameter.
		/// </summary>
		public HouseRentContractHouseExtendsDetail[] GetHouseRentContractHouseExtendsInfo(int nContractID)
		{
			string sSql = DbHelper.BuildSelectBy("HouseRentContractHouseExtends", "nContractID");
			return DbHelper.Select<HouseRentContractHouseExtendsDetail>(sSql, CommandType.Text, DbHelper.Param("nContractID", nContractID));
		}
	}
}
