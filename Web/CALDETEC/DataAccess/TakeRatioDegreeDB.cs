/*
 * Reads TakeRatioDegree rows in two ways: a filter built from parallel field, name and condition
 * arrays returns an array, and the key nTakeRatioDegreeID returns one detail through SelectOne.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes TakeRatioDegree on SQL Server through DbHelper.</summary>
	public class TakeRatioDegreeDB
	{

		public TakeRatioDegreeDetail[] GetTakeRatioDegreeInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("TakeRatioDegree", sFields, sFieldNames, sConditions);
			return DbHelper.Select<TakeRatioDegreeDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public TakeRatioDegreeDetail GetTakeRatioDegreeInfo(int nTakeRatioDegreeID)
		{
			string sSql = DbHelper.BuildSelectBy("TakeRatioDegree", "nTakeRatioDegreeID");
			// The key travels as a parameter, not inside the SQL text.
			return DbHelper.SelectOne<TakeRatioDegreeDetail>(sSql, CommandType.Text, DbHelper.Param("nTakeRatioDegreeID", nTakeRatioDegreeID));
		}
	}
}
