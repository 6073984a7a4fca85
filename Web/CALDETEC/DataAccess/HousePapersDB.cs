/*
 * Lists, inserts and updates HousePapers rows, with nHousePaperID as the key column that DbHelper
 * builds the insert and update around.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes HousePapers on SQL Server through DbHelper.</summary>
	public class HousePapersDB
	{

		/// <summary>
		/// No parameters are sent; the field, field-name and condition strings shape the query on
		/// their own.
		/// </summary>
		public HousePapersDetail[] GetHousePapersInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("HousePapers", sFields, sFieldName, sCondition);
			return DbHelper.Select<HousePapersDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// The key name is given to both the builder and DetailParams, and the int from Scalar is
		/// returned to the caller.
		/// </summary>
		public int nInsertHousePapers(HousePapersDetail HousePapersDetail)
		{
			string sSql = DbHelper.BuildInsert("HousePapers", HousePapersDetail, "nHousePaperID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(HousePapersDetail, "nHousePaperID"));
		}

		/// <summary>
		/// Unlike the insert, DetailParams gets no key name here, while BuildUpdate is told that
		/// nHousePaperID is the key column.
		/// </summary>
		public int nUpdateHousePapers(HousePapersDetail HousePapersDetail)
		{
			string sSql = DbHelper.BuildUpdate("HousePapers", HousePapersDetail, "nHousePaperID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(HousePapersDetail));
		}
	}
}
