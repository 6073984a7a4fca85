/*
 * Inserts AgencyPayment rows and lists them by a single filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes AgencyPayment on SQL Server through DbHelper.</summary>
	public class AgencyPaymentDB
	{

		public int nInsertAgencyPayment(AgencyPaymentDetail myObjectInfo)
		{
			// nAgencyPaymentID is excluded both from the INSERT and from the parameters, and the
			// result is the first value the statement yields, read as an int.
			string sSql = DbHelper.BuildInsert("AgencyPayment", myObjectInfo, "nAgencyPaymentID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(myObjectInfo, "nAgencyPaymentID"));
		}

		public AgencyPaymentDetail[] GetAgencyPaymentInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("AgencyPayment", sFields, sFieldName, sCondition);
			return DbHelper.Select<AgencyPaymentDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
