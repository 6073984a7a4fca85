/*
 * Wraps three contract procedures. Two send a ContractsDetail with the operator, and one sends a
 * contract ID and a product type with the operator. Each returns DbHelper.ExecuteNonQuery's int.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of Contracts between the pages and the data layer.</summary>
	public class ContractsMng
	{

		public int nUpdateContracts(ContractsDetail myContract, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myContract);
			DbHelper.AddDetail(ps, myOperator);
			return DbHelper.ExecuteNonQuery("sp_Contracts_nUpdateContracts", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertContracts(ContractsDetail rContractsDetail, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rContractsDetail);
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Contracts_nInsertContracts", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Contract ID and product type are sent as two separate parameters ahead of the
		/// operator's. Neither is checked here, so any int reaches the procedure.
		/// </summary>
		public int nCancelSpecialStatusContract(int nContractID, int nProductType, OperatorDetail Operator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nContractID", nContractID));
			ps.Add(DbHelper.Param("nProductType", nProductType));
			DbHelper.AddDetail(ps, Operator);
			return DbHelper.ExecuteNonQuery("sp_Contracts_nCancelSpecialStatusContract", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
