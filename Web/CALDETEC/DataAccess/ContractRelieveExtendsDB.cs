/*
 * Reads, inserts and updates ContractRelieveExtends rows through DbHelper's builders and
 * executors. Reads go by nContractID, while insert and update are keyed on
 * nContractRelieveExtendID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ContractRelieveExtends on SQL Server through DbHelper.</summary>
	public class ContractRelieveExtendsDB
	{

		public ContractRelieveExtendsDetail GetContractRelieveExtendsInfo(int nContractID)
		{
			string sSql = DbHelper.BuildSelectBy("ContractRelieveExtends", "nContractID");
			return DbHelper.SelectOne<ContractRelieveExtendsDetail>(sSql, CommandType.Text, DbHelper.Param("nContractID", nContractID));
		}

		/// <summary>
		/// The insert leaves nContractRelieveExtendID out of its parameters and returns the
		/// Scalar&lt;int&gt; its SQL yields. The update below binds the whole detail, key included.
		/// </summary>
		public int nInsertContractRelieveExtends(ContractRelieveExtendsDetail info)
		{
			string sSql = DbHelper.BuildInsert("ContractRelieveExtends", info, "nContractRelieveExtendID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(info, "nContractRelieveExtendID"));
		}

		public int nUpdateContractRelieveExtends(ContractRelieveExtendsDetail info)
		{
			string sSql = DbHelper.BuildUpdate("ContractRelieveExtends", info, "nContractRelieveExtendID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(info));
		}
	}
}
