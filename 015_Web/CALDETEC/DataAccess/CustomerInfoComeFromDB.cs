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

		public CustomerInfoComeFromDetail[] GetCustomerInfoComeFromInfo(string[] sColumns, string[] sConditionName, string[] sConditionValue)
		{
			string sSql = DbHelper.BuildSelect("CustomerInfoComeFrom", sColumns, sConditionName, sConditionValue);
			return DbHelper.Select<CustomerInfoComeFromDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
