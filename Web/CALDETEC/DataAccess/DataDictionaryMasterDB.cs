/*
 * Reads DataDictionaryMaster rows in two ways: a list shaped by caller strings, or a single row
 * looked up by nObjectID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes DataDictionaryMaster on SQL Server through DbHelper.</summary>
	public class DataDictionaryMasterDB
	{

		public DataDictionaryMasterDetail[] GetDataDictionaryMasterInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("DataDictionaryMaster", sFields, sFieldName, sCondition);
			// No parameters accompany this query; the condition string carries the whole filter.
			return DbHelper.Select<DataDictionaryMasterDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public DataDictionaryMasterDetail GetDataDictionaryMasterInfo(int nObjectID)
		{
			string sSql = DbHelper.BuildSelectBy("DataDictionaryMaster", "nObjectID");
			// The id is bound as a named parameter whose name matches the key column given to
			// BuildSelectBy, so both must change together.
			return DbHelper.SelectOne<DataDictionaryMasterDetail>(sSql, CommandType.Text, DbHelper.Param("nObjectID", nObjectID));
		}
	}
}
