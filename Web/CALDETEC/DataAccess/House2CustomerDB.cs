/*
 * Reads House2Customer rows through array or string filters and copies one contract's rows to
 * another contract through a stored procedure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes House2Customer on SQL Server through DbHelper.</summary>
	public class House2CustomerDB
	{

		public House2CustomerDetail[] GetHouse2CustomerInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("House2Customer", sFields, sFieldNames, sConditions);
			// The array overload runs with no parameters, so the arrays carry the whole filter.
			return DbHelper.Select<House2CustomerDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public int nCopyOldH2C(int ContractID, int NewContractID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nContractID", ContractID));
			ps.Add(DbHelper.Param("nNewContractID", NewContractID));
			// The source id is bound as nContractID and the target as nNewContractID; swapping
			// them would copy in the wrong direction. The method returns ExecuteNonQuery's result.
			return DbHelper.ExecuteNonQuery("sp_House2Customer_nCopyOldH2C", CommandType.StoredProcedure, ps.ToArray());
		}

		public House2CustomerDetail[] GetHouse2CustomerInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("House2Customer", sFields, sFieldName, sCondition);
			// The single-string overload builds its SQL through the other BuildSelect overload and
			// otherwise runs the same way.
			return DbHelper.Select<House2CustomerDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
