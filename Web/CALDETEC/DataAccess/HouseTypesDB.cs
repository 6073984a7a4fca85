/*
 * Reads HouseTypes rows, either as one record keyed by nHouseTypeID or as lists filtered by single
 * strings or parallel arrays.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes HouseTypes on SQL Server through DbHelper.</summary>
	public class HouseTypesDB
	{

		/// <summary>
		/// HouseTypeID is sent under the name nHouseTypeID, and SelectOne maps the result to a
		/// single detail.
		/// </summary>
		public HouseTypesDetail GetHouseTypesInfo(int HouseTypeID)
		{
			string sSql = DbHelper.BuildSelectBy("HouseTypes", "nHouseTypeID");
			return DbHelper.SelectOne<HouseTypesDetail>(sSql, CommandType.Text, DbHelper.Param("nHouseTypeID", HouseTypeID));
		}

		/// <summary>
		/// String form of the list query; an empty parameter array is passed, so the strings alone
		/// shape the SQL.
		/// </summary>
		public HouseTypesDetail[] GetHouseTypesInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("HouseTypes", sFields, sFieldName, sCondition);
			return DbHelper.Select<HouseTypesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// Array form of the query above, with the same empty parameter list.
		/// </summary>
		public HouseTypesDetail[] GetHouseTypesInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("HouseTypes", sFields, sFieldNames, sConditions);
			return DbHelper.Select<HouseTypesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
