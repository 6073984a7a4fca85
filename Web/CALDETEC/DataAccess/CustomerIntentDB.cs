/*
 * Inserts, reads, updates and deletes a customer's intent toward a house. Inserts and updates are
 * built on the CustomerIntent table keyed on nCustomerIntentID. Reads and deletes by customer and
 * house go through stored procedures, and the condition list reads the view
 * vw_CustomerIntent_SaleStatus.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes CustomerIntent on SQL Server through DbHelper.</summary>
	public class CustomerIntentDB
	{

		public int nInsertCustomerIntent(CustomerIntentDetail cIntent)
		{
			string sSql = DbHelper.BuildInsert("CustomerIntent", cIntent, "nCustomerIntentID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(cIntent, "nCustomerIntentID"));
		}

		/// <summary>
		/// Reads one intent for the pair, customer first and then house, as a single detail from
		/// the procedure.
		/// </summary>
		public CustomerIntentDetail GetCustomerIntentInfo(int nCustomerID, int nHouseID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCustomerID", nCustomerID));
			ps.Add(DbHelper.Param("nHouseID", nHouseID));
			return DbHelper.SelectOne<CustomerIntentDetail>("sp_CustomerIntent_GetCustomerIntentInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateCustomerIntent(CustomerIntentDetail oneCustomerIntentDetail)
		{
			string sSql = DbHelper.BuildUpdate("CustomerIntent", oneCustomerIntentDetail, "nCustomerIntentID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(oneCustomerIntentDetail));
		}

		/// <summary>
		/// Reads the view, not the table, with the caller's conditions built into the text.
		/// </summary>
		public CustomerIntentDetail[] GetCustomerIntentInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("vw_CustomerIntent_SaleStatus", sFields, sFieldNames, sConditions);
			return DbHelper.Select<CustomerIntentDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// Returns every intent of a customer as a raw DataTable; the argument is bound as
		/// nCustomerID.
		/// </summary>
		public DataTable GetCustomerIntentInfo(int customerID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCustomerID", customerID));
			return DbHelper.ExecuteTable("sp_CustomerIntent_dtGetCustomerIntentInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Deletes by house and customer through the procedure, not by the nCustomerIntentID the
		/// update is keyed on.
		/// </summary>
		public int nDeleteCustomerIntent(int nHouseID, int nCustomerID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nHouseID", nHouseID));
			ps.Add(DbHelper.Param("nCustomerID", nCustomerID));
			return DbHelper.ExecuteNonQuery("sp_CustomerIntent_nDeleteCustomerIntent", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
