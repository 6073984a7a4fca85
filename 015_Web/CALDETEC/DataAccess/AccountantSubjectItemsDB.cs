using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes AccountantSubjectItems on SQL Server through DbHelper.</summary>
	public class AccountantSubjectItemsDB
	{

		public AccountantSubjectItemsDetail[] GetAccountantSubjectItemsInfo(string[] sField, string[] sOperateField, string[] sOperator)
		{
			string sSql = DbHelper.BuildSelect("AccountantSubjectItems", sField, sOperateField, sOperator);
			return DbHelper.Select<AccountantSubjectItemsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public AccountantSubjectItemsDetail GetAccountantSubjectItemsInfo(int p1)
		{
			string sSql = DbHelper.BuildSelectBy("AccountantSubjectItems", "nAccountantSubjectItemID");
			return DbHelper.SelectOne<AccountantSubjectItemsDetail>(sSql, CommandType.Text, DbHelper.Param("nAccountantSubjectItemID", p1));
		}
	}
}
