/*
 * Inserts a parking contract: the contract's detail and then the entering operator's detail go to
 * one stored procedure, and DbHelper.ExecuteNonQuery's result is returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of ParkingContract between the pages and the data layer.</summary>
	public class ParkingContractMng
	{

		public int nInsertParikingContract(ParkingContractsDetail objParkingContractInfo, OperatorDetail entryOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objParkingContractInfo);
			DbHelper.AddDetail(ps, entryOperator);
			return DbHelper.ExecuteNonQuery("sp_ParkingContract_nInsertParikingContract", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
