/*
 * Reads RptTemplateDetail rows by field and condition arrays, and inserts one row, returning the
 * int scalar of the generated insert.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes RptTemplateDetail on SQL Server through DbHelper.</summary>
	public class RptTemplateDetailDB
	{

		public RptTemplateDetailDetail[] GetRptTemplateDetailInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("RptTemplateDetail", sFields, sFieldNames, sConditions);
			return DbHelper.Select<RptTemplateDetailDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public int nInsertRptTemplateDetail(RptTemplateDetailDetail myDetailDetail)
		{
			// nRptTemplateDetailID is named to both BuildInsert and DetailParams, so both calls
			// treat it as the key.
			string sSql = DbHelper.BuildInsert("RptTemplateDetail", myDetailDetail, "nRptTemplateDetailID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(myDetailDetail, "nRptTemplateDetailID"));
		}
	}
}
