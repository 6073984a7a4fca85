/*
 * Reads CustomerHistory rows, either all of a customer's rows by nCustomerID as an array or one
 * row by nHistoryID. Both bind the key as a parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes CustomerHistory on SQL Server through DbHelper.</summary>
	public class CustomerHistoryDB
	{

		/// <summary>
		/// Built with the same nCustomerID key as a single read, but run through Select, so every
		/// matching row comes back.
		/// </summary>
		public CustomerHistoryDetail[] GetCustomerHistoryInfoToCustomerID(int nCustomerID)
		{
			string sSql = DbHelper.BuildSelectBy("CustomerHistory", "nCustomerID");
			return DbHelper.Select<CustomerHistoryDetail>(sSql, CommandType.Text, DbHelper.Param("nCustomerID", nCustomerID));
		}

		public CustomerHistoryDetail GetCustomerHistoryInfo(int nHistoryID)
		{
			string sSql = DbHelper.BuildSelectBy("CustomerHistory", "nHistoryID");
			return DbHelper.SelectOne<CustomerHistoryDetail>(sSql, CommandType.Text, DbHelper.Param("nHistoryID", nHistoryID));
		}
	}
}
