/*
 * Reads ParkingContracts by contract ID or by caller-built filters, and writes a whole contract
 * back. The update builds its statement and its parameter values from the same detail object, with
 * nParkingContractID naming the row to change. The two filter overloads bind no parameters and
 * return arrays.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ParkingContracts on SQL Server through DbHelper.</summary>
	public class ParkingContractsDB
	{

		public ParkingContractsDetail GetParkingContractsInfo(int ContractID)
		{
			// The argument is called ContractID but is bound as nParkingContractID, the column the
			// select is keyed on.
			string sSql = DbHelper.BuildSelectBy("ParkingContracts", "nParkingContractID");
			return DbHelper.SelectOne<ParkingContractsDetail>(sSql, CommandType.Text, DbHelper.Param("nParkingContractID", ContractID));
		}

		public int nUpdateParkingContracts(ParkingContractsDetail DContract)
		{
			// DContract must carry its nParkingContractID, since that column picks the row the
			// built update changes.
			string sSql = DbHelper.BuildUpdate("ParkingContracts", DContract, "nParkingContractID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(DContract));
		}

		public ParkingContractsDetail[] GetParkingContractsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("ParkingContracts", sFields, sFieldNames, sConditions);
			return DbHelper.Select<ParkingContractsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public ParkingContractsDetail[] GetParkingContractsInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("ParkingContracts", sFields, sFieldName, sCondition);
			return DbHelper.Select<ParkingContractsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
