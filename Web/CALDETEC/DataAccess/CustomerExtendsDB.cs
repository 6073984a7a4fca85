/*
 * Loads the CustomerExtends row for a customer through DbHelper.SelectOne. The select is keyed on
 * nCustomerID, and that ID is its only bound parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes CustomerExtends on SQL Server through DbHelper.</summary>
	public class CustomerExtendsDB
	{

		public CustomerExtendsDetail GetCustomerExtendsInfo(int nCustomerID)
		{
			string sSql = DbHelper.BuildSelectBy("CustomerExtends", "nCustomerID");
			return DbHelper.SelectOne<CustomerExtendsDetail>(sSql, CommandType.Text, DbHelper.Param("nCustomerID", nCustomerID));
		}
	}
}
