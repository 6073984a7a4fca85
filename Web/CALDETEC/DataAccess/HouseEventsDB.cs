/*
 * Reads HouseEvents rows, either by their nHouseEventID key or by caller-supplied field and
 * condition lists, and inserts new ones. Every method first has DbHelper build the SQL text, then
 * runs it through the matching DbHelper call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes HouseEvents on SQL Server through DbHelper.</summary>
	public class HouseEventsDB
	{

		/// <summary>
		/// No SqlParameter is sent, so the whole filter comes from the three arrays that
		/// BuildSelect turns into SQL text.
		/// </summary>
		public HouseEventsDetail[] GetHouseEventsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("HouseEvents", sFields, sFieldNames, sConditions);
			return DbHelper.Select<HouseEventsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// The key column name goes to both BuildInsert and DetailParams so the statement and its
		/// parameter list agree on it; the int that Scalar returns is handed back unchanged.
		/// </summary>
		public int nInsertHouseEvents(HouseEventsDetail objHouseEventsDetail)
		{
			string sSql = DbHelper.BuildInsert("HouseEvents", objHouseEventsDetail, "nHouseEventID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(objHouseEventsDetail, "nHouseEventID"));
		}

		public HouseEventsDetail GetHouseEventsInfo(int nHouseEventID)
		{
			string sSql = DbHelper.BuildSelectBy("HouseEvents", "nHouseEventID");
			return DbHelper.SelectOne<HouseEventsDetail>(sSql, CommandType.Text, DbHelper.Param("nHouseEventID", nHouseEventID));
		}

		/// <summary>
		/// Single-string form of the array overload above, with the same empty parameter list.
		/// </summary>
		public HouseEventsDetail[] GetHouseEventsInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("HouseEvents", sFields, sFieldName, sCondition);
			return DbHelper.Select<HouseEventsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
