/*
 * Lists CustomerInfoComeFrom rows by arrays of fields, names and conditions, which
 * DbHelper.BuildSelect places into the select text. No parameters are bound, and each row is read
 * as a CustomerInfoComeFromDetail.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes CustomerInfoComeFrom on SQL Server through DbHelper.</summary>
	public class CustomerInfoComeFromDB
	{

		public CustomerInfoComeFromDetail[] GetCustomerInfoComeFromInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("CustomerInfoComeFrom", sFields, sFieldNames, sConditions);
			return DbHelper.Select<CustomerInfoComeFromDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
