/*
 * Gives read, insert, update and delete access to HousePapersDataExtends rows keyed by
 * nHousePapersDataExtendID. The keyed methods send that key as a named parameter. The list query
 * sends none and relies on the field and condition arrays alone.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes HousePapersDataExtends on SQL Server through DbHelper.</summary>
	public class HousePapersDataExtendsDB
	{

		public HousePapersDataExtendsDetail[] GetHousePapersDataExtendsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("HousePapersDataExtends", sFields, sFieldNames, sConditions);
			return DbHelper.Select<HousePapersDataExtendsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// The caller's nRecordID is sent under the name nHousePapersDataExtendID, the same literal
		/// given to BuildDelete; change both strings together.
		/// </summary>
		public int nDeleteHousePapersDataExtends(int nRecordID)
		{
			string sSql = DbHelper.BuildDelete("HousePapersDataExtends", "nHousePapersDataExtendID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nHousePapersDataExtendID", nRecordID));
		}

		/// <summary>
		/// BuildUpdate is told the key column, and DetailParams gets only the detail, so the key
		/// value comes from the detail object itself.
		/// </summary>
		public int nUpdateHousePapersDataExtends(HousePapersDataExtendsDetail objHousePapersDataExtendsDetail)
		{
			string sSql = DbHelper.BuildUpdate("HousePapersDataExtends", objHousePapersDataExtendsDetail, "nHousePapersDataExtendID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(objHousePapersDataExtendsDetail));
		}

		/// <summary>
		/// The same key literal goes to BuildInsert and DetailParams; the int that Scalar returns
		/// is passed back as is.
		/// </summary>
		public int nInsertHousePapersDataExtends(HousePapersDataExtendsDetail objHousePapersDataExtendsDetail)
		{
			string sSql = DbHelper.BuildInsert("HousePapersDataExtends", objHousePapersDataExtendsDetail, "nHousePapersDataExtendID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(objHousePapersDataExtendsDetail, "nHousePapersDataExtendID"));
		}

		/// <summary>
		/// nRecordID is looked up as nHousePapersDataExtendID, and SelectOne maps the result to a
		/// single detail.
		/// </summary>
		public HousePapersDataExtendsDetail GetHousePapersDataExtendsInfo(int nRecordID)
		{
			string sSql = DbHelper.BuildSelectBy("HousePapersDataExtends", "nHousePapersDataExtendID");
			return DbHelper.SelectOne<HousePapersDataExtendsDetail>(sSql, CommandType.Text, DbHelper.Param("nHousePapersDataExtendID", nRecordID));
		}
	}
}
