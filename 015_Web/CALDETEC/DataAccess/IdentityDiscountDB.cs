using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes IdentityDiscount on SQL Server through DbHelper.</summary>
	public class IdentityDiscountDB
	{

		public IdentityDiscountDetail[] GetIdentityDiscountInfo(string[] strFields, string[] strTables, string[] strFilters)
		{
			string sSql = DbHelper.BuildSelect("IdentityDiscount", strFields, strTables, strFilters);
			return DbHelper.Select<IdentityDiscountDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public IdentityDiscountDetail GetIdentityDiscountInfo(int nDiscountID)
		{
			string sSql = DbHelper.BuildSelectBy("IdentityDiscount", "nIdentityDiscountID");
			return DbHelper.SelectOne<IdentityDiscountDetail>(sSql, CommandType.Text, DbHelper.Param("nIdentityDiscountID", nDiscountID));
		}
	}
}
