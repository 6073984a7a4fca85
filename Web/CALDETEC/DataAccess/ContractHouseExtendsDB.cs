/*
 * Loads the single ContractHouseExtends row for a contract. The select is keyed on nContractID,
 * not on an extend ID of its own, and that ID is the one bound parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ContractHouseExtends on SQL Server through DbHelper.</summary>
	public class ContractHouseExtendsDB
	{

		public ContractHouseExtendsDetail GetContractHouseExtendsInfo(int nContractID)
		{
			string sSql = DbHelper.BuildSelectBy("ContractHouseExtends", "nContractID");
			return DbHelper.SelectOne<ContractHouseExtendsDetail>(sSql, CommandType.Text, DbHelper.Param("nContractID", nContractID));
		}
	}
}
