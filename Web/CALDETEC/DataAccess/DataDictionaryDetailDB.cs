/*
 * Fetches DataDictionaryDetail rows as DataDictionaryDetailDetail objects, with the query built
 * from the caller's field list, field name and condition strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes DataDictionaryDetail on SQL Server through DbHelper.</summary>
	public class DataDictionaryDetailDB
	{

		public DataDictionaryDetailDetail[] GetDataDictionaryDetailInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("DataDictionaryDetail", sFields, sFieldName, sCondition);
			// An empty parameter array goes with the query, so any filtering comes only from the
			// strings handed to BuildSelect.
			return DbHelper.Select<DataDictionaryDetailDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
