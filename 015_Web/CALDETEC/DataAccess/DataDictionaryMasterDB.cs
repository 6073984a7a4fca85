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

		public DataDictionaryMasterDetail[] GetDataDictionaryMasterInfo(string p1, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("DataDictionaryMaster", p1, p2, p3);
			return DbHelper.Select<DataDictionaryMasterDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public DataDictionaryMasterDetail GetDataDictionaryMasterInfo(int nObjectID)
		{
			string sSql = DbHelper.BuildSelectBy("DataDictionaryMaster", "nDataDictionaryMasterID");
			return DbHelper.SelectOne<DataDictionaryMasterDetail>(sSql, CommandType.Text, DbHelper.Param("nDataDictionaryMasterID", nObjectID));
		}
	}
}
