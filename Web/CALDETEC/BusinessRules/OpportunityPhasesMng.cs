/*
 * Maintains opportunity phases and the phase recorded for a customer, through stored procedures.
 * Each method puts one detail object or one phase key, and then the operator's detail, into a new
 * parameter list. It returns DbHelper.ExecuteNonQuery's result, and nothing is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of OpportunityPhases between the pages and the data layer.</summary>
	public class OpportunityPhasesMng
	{

		/// <summary>
		/// Takes a CustomerOpportunityPhaseDetail, unlike nUpdateOpportunityPhase, which takes an
		/// OpportunityPhasesDetail and runs a different procedure.
		/// </summary>
		public int nUpdateCustomerOpportunityPhase(CustomerOpportunityPhaseDetail objCOPD, OperatorDetail objOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objCOPD);
			DbHelper.AddDetail(ps, objOperator);
			return DbHelper.ExecuteNonQuery("sp_OpportunityPhases_nUpdateCustomerOpportunityPhase", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Deletes by nOpportunityPhaseID alone plus the operator's detail.
		/// </summary>
		public int nDeleteOpportunityPhase(int nOpportunityPhaseID, OperatorDetail LoginUserInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nOpportunityPhaseID", nOpportunityPhaseID));
			DbHelper.AddDetail(ps, LoginUserInfo);
			return DbHelper.ExecuteNonQuery("sp_OpportunityPhases_nDeleteOpportunityPhase", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The procedure name is spelled with "Inerst", and the string must match the database name
		/// exactly.
		/// </summary>
		public int nInerstOpportunityPhase(OpportunityPhasesDetail recDestNameDetail, OperatorDetail LoginUserInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, recDestNameDetail);
			DbHelper.AddDetail(ps, LoginUserInfo);
			return DbHelper.ExecuteNonQuery("sp_OpportunityPhases_nInerstOpportunityPhase", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateOpportunityPhase(OpportunityPhasesDetail recDetail, OperatorDetail LoginUserInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, recDetail);
			DbHelper.AddDetail(ps, LoginUserInfo);
			return DbHelper.ExecuteNonQuery("sp_OpportunityPhases_nUpdateOpportunityPhase", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
