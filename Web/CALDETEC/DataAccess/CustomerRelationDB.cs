/*
 * Reads, inserts, updates and deletes relations between customers. Single-row work is keyed on
 * nRelationID. A customer's relations come from a stored procedure as a DataTable, and the
 * condition list reads the view vw_CustomerRelation_Leader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes CustomerRelation on SQL Server through DbHelper.</summary>
	public class CustomerRelationDB
	{

		public CustomerRelationDetail GetCustomerRelationInfo(int myRelationID)
		{
			string sSql = DbHelper.BuildSelectBy("CustomerRelation", "nRelationID");
			return DbHelper.SelectOne<CustomerRelationDetail>(sSql, CommandType.Text, DbHelper.Param("nRelationID", myRelationID));
		}

		/// <summary>
		/// The insert leaves nRelationID out of its parameters and returns the Scalar&lt;int&gt;
		/// its SQL yields. The update binds the whole detail, key included, and returns what
		/// ExecuteNonQuery gives.
		/// </summary>
		public int nInsertCustomerRelation(CustomerRelationDetail customerrelationinfo)
		{
			string sSql = DbHelper.BuildInsert("CustomerRelation", customerrelationinfo, "nRelationID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(customerrelationinfo, "nRelationID"));
		}

		public int nUpdateCustomerRelation(CustomerRelationDetail customerrelationinfo)
		{
			string sSql = DbHelper.BuildUpdate("CustomerRelation", customerrelationinfo, "nRelationID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(customerrelationinfo));
		}

		public int nDeleteCustomerRelation(int myRelationID)
		{
			string sSql = DbHelper.BuildDelete("CustomerRelation", "nRelationID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nRelationID", myRelationID));
		}

		/// <summary>
		/// Works by customer, not by relation: the argument is bound as nCustomerID.
		/// </summary>
		public DataTable GetCustomerRelation(int myCustomerID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCustomerID", myCustomerID));
			return DbHelper.ExecuteTable("sp_CustomerRelation_GetCustomerRelation", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Reads the view, not the CustomerRelation table the ID overload reads, with the caller's
		/// conditions embedded in the text.
		/// </summary>
		public CustomerRelationDetail[] GetCustomerRelationInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("vw_CustomerRelation_Leader", sFields, sFieldNames, sConditions);
			return DbHelper.Select<CustomerRelationDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
