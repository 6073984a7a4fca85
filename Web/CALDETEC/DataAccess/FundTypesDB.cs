/*
 * Reads FundTypes rows, either as a list through parallel filter arrays or as one row by
 * nFundTypeID.
 */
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

		public FundTypesDetail[] GetFundTypesInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("FundTypes", sFields, sFieldNames, sConditions);
			// No parameters accompany this query; the arrays carry the filter.
			return DbHelper.Select<FundTypesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public FundTypesDetail GetFundTypesInfo(int nFundTypeID)
		{
			string sSql = DbHelper.BuildSelectBy("FundTypes", "nFundTypeID");
			// The id is bound under nFundTypeID, the key column given to BuildSelectBy.
			return DbHelper.SelectOne<FundTypesDetail>(sSql, CommandType.Text, DbHelper.Param("nFundTypeID", nFundTypeID));
		}
	}
}
