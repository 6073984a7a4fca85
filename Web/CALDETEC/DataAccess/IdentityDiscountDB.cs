/*
 * Reads IdentityDiscount rows, either as a filtered list or as one record keyed by nDiscountID,
 * through DbHelper.
 */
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

		/// <summary>
		/// An empty parameter array is passed, so the three arrays alone shape the query.
		/// </summary>
		public IdentityDiscountDetail[] GetIdentityDiscountInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("IdentityDiscount", sFields, sFieldNames, sConditions);
			return DbHelper.Select<IdentityDiscountDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// nDiscountID is sent as a named parameter, and SelectOne maps the result to one detail.
		/// </summary>
		public IdentityDiscountDetail GetIdentityDiscountInfo(int nDiscountID)
		{
			string sSql = DbHelper.BuildSelectBy("IdentityDiscount", "nDiscountID");
			return DbHelper.SelectOne<IdentityDiscountDetail>(sSql, CommandType.Text, DbHelper.Param("nDiscountID", nDiscountID));
		}
	}
}
