/*
 * Records precedency contracts: inserting one, inserting a PrecedencyCustomerLikeExDetail, and
 * marking one finished. Each method sends its values and then the operator's detail to its own
 * stored procedure and returns DbHelper.ExecuteNonQuery's result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of PrecedncyContract between the pages and the data layer.</summary>
	public class PrecedncyContractMng
	{

		/// <summary>
		/// PrecedencyID and ContractID carry no type prefix, unlike most parameter names here; they
		/// must match the procedure's parameter names exactly.
		/// </summary>
		public int nFinishedPrecedencyContract(int PrecedencyID, int ContractID, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("PrecedencyID", PrecedencyID));
			ps.Add(DbHelper.Param("ContractID", ContractID));
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_PrecedncyContract_nFinishedPrecedencyContract", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertPrecedencyContract(PrecedencyContractsDetail rPrecedencyContractsDetail, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rPrecedencyContractsDetail);
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_PrecedncyContract_nInsertPrecedencyContract", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Builds the same list as nInsertPrecedencyContract, with a different detail type and
		/// procedure.
		/// </summary>
		public int nInsertPrecedencyCustomerLikeEx(PrecedencyCustomerLikeExDetail rPrecedencyCustomerLikeExDetail, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rPrecedencyCustomerLikeExDetail);
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_PrecedncyContract_nInsertPrecedencyCustomerLikeEx", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
