using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Banks on SQL Server through DbHelper.</summary>
	public class BanksDB
	{

		public BanksDetail[] GetBanksInfo(string p1, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("Banks", p1, p2, p3);
			return DbHelper.Select<BanksDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public BanksDetail[] GetBanksInfo(string[] sColumns, string[] sFilterColName, string[] sFilterColValue)
		{
			string sSql = DbHelper.BuildSelect("Banks", sColumns, sFilterColName, sFilterColValue);
			return DbHelper.Select<BanksDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public BanksDetail GetBanksInfo(int p1)
		{
			string sSql = DbHelper.BuildSelectBy("Banks", "nBankID");
			return DbHelper.SelectOne<BanksDetail>(sSql, CommandType.Text, DbHelper.Param("nBankID", p1));
		}
	}
}
