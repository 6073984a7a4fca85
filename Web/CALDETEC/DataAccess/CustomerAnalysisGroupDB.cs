/*
 * Reads and deletes customer analysis groups and checks their order through stored procedures.
 * Single groups are selected and deleted by nCustomerAnalysisGroupID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes CustomerAnalysisGroup on SQL Server through DbHelper.</summary>
	public class CustomerAnalysisGroupDB
	{

		/// <summary>
		/// The procedure's result, filtered by user and type, comes back as a plain DataTable
		/// rather than as details.
		/// </summary>
		public DataTable rGetCustomerAnalysisGroup(int nUserID, int nType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("nType", nType));
			return DbHelper.ExecuteTable("sp_CustomerAnalysisGroup_rGetCustomerAnalysisGroup", CommandType.StoredProcedure, ps.ToArray());
		}

		public CustomerAnalysisGroupDetail GetCustomerAnalysisGroupInfo(int nID)
		{
			string sSql = DbHelper.BuildSelectBy("CustomerAnalysisGroup", "nCustomerAnalysisGroupID");
			return DbHelper.SelectOne<CustomerAnalysisGroupDetail>(sSql, CommandType.Text, DbHelper.Param("nCustomerAnalysisGroupID", nID));
		}

		/// <summary>
		/// Returns what ExecuteNonQuery gives for the built delete keyed on
		/// nCustomerAnalysisGroupID.
		/// </summary>
		public int nDeleteCustomerAnalysisGroup(int nID)
		{
			string sSql = DbHelper.BuildDelete("CustomerAnalysisGroup", "nCustomerAnalysisGroupID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nCustomerAnalysisGroupID", nID));
		}

		/// <summary>
		/// The order value is an object bound as given. The answer is the bool scalar the procedure
		/// returns for that user and order.
		/// </summary>
		public bool bCheckOrder(int nUserID, object nOrder)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("nOrder", nOrder));
			return DbHelper.Scalar<bool>("sp_CustomerAnalysisGroup_bCheckOrder", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
