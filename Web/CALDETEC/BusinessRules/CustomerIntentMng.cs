/*
 * Adds and removes a customer's intent on a house through two stored procedures. Each is run by
 * DbHelper.ExecuteNonQuery, with the operator's parameters last.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of CustomerIntent between the pages and the data layer.</summary>
	public class CustomerIntentMng
	{

		public int nInsertCustomerIntentHouse(CustomerIntentDetail oneCustomerIntentDetail, OperatorDetail fOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, oneCustomerIntentDetail);
			DbHelper.AddDetail(ps, fOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_CustomerIntent_nInsertCustomerIntentHouse", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The delete names the row by house ID and customer ID, not by a single intent ID, so both
		/// must be given.
		/// </summary>
		public int nDeleteCustomerIntentHouse(int nHouseID, int nCustomerID, OperatorDetail fOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nHouseID", nHouseID));
			ps.Add(DbHelper.Param("nCustomerID", nCustomerID));
			DbHelper.AddDetail(ps, fOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_CustomerIntent_nDeleteCustomerIntentHouse", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
