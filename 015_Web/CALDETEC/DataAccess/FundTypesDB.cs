using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes FundTypes on SQL Server through DbHelper.</summary>
	public class FundTypesDB
	{

		public FundTypesDetail[] GetFundTypesInfo(string[] squerycontents, string[] strParamName, string[] strParamValue)
		{
			string sSql = DbHelper.BuildSelect("FundTypes", squerycontents, strParamName, strParamValue);
			return DbHelper.Select<FundTypesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public FundTypesDetail GetFundTypesInfo(int p1)
		{
			string sSql = DbHelper.BuildSelectBy("FundTypes", "nFundTypeID");
			return DbHelper.SelectOne<FundTypesDetail>(sSql, CommandType.Text, DbHelper.Param("nFundTypeID", p1));
		}
	}
}
