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

		public DataDictionaryDetailDetail[] GetDataDictionaryDetailInfo(string p1, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("DataDictionaryDetail", p1, p2, p3);
			return DbHelper.Select<DataDictionaryDetailDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
