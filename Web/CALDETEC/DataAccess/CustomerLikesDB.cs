/*
 * Reads a customer's purchase preferences as a DataTable from one stored procedure. The customer
 * ID is bound as nCustomerID, its only parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes CustomerLikes on SQL Server through DbHelper.</summary>
	public class CustomerLikesDB
	{

		public DataTable dtGetCustomerPurchaseLikeInfo(int nCustomerID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCustomerID", nCustomerID));
			return DbHelper.ExecuteTable("sp_CustomerLikes_dtGetCustomerPurchaseLikeInfo", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
