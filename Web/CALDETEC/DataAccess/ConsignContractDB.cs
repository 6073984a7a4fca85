/*
 * Loads one ConsignContract row by contract ID. The select is built keyed on nContractID and run
 * through DbHelper.SelectOne, with that ID bound as its only parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ConsignContract on SQL Server through DbHelper.</summary>
	public class ConsignContractDB
	{

		public ConsignContractDetail GetConsignContractInfo(int nContractID)
		{
			string sSql = DbHelper.BuildSelectBy("ConsignContract", "nContractID");
			return DbHelper.SelectOne<ConsignContractDetail>(sSql, CommandType.Text, DbHelper.Param("nContractID", nContractID));
		}
	}
}
