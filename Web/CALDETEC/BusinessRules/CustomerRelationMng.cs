/*
 * Inserts, updates and deletes customer relations, one stored procedure each named
 * sp_CustomerRelation_ plus the method name. Each is run through DbHelper.ExecuteNonQuery with the
 * operator's parameters last.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of CustomerRelation between the pages and the data layer.</summary>
	public class CustomerRelationMng
	{

		/// <summary>
		/// Insert and update send the same detail type. Whatever identifies the row for the update
		/// must already be set on the detail, since no separate ID is passed.
		/// </summary>
		public int nInsertCustomerRelation(CustomerRelationDetail mySaveCustomerRelation, OperatorDetail myOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, mySaveCustomerRelation);
			DbHelper.AddDetail(ps, myOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_CustomerRelation_nInsertCustomerRelation", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateCustomerRelation(CustomerRelationDetail myUpdateRelation, OperatorDetail myOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myUpdateRelation);
			DbHelper.AddDetail(ps, myOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_CustomerRelation_nUpdateCustomerRelation", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Only the relation ID goes with the operator, so a zero or unknown ID reaches the
		/// procedure unchecked.
		/// </summary>
		public int nDeleteCustomerRelation(int nCustomerRelationID, OperatorDetail myOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCustomerRelationID", nCustomerRelationID));
			DbHelper.AddDetail(ps, myOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_CustomerRelation_nDeleteCustomerRelation", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
