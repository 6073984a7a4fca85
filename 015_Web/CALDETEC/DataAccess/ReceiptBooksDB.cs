using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ReceiptBooks on SQL Server through DbHelper.</summary>
	public class ReceiptBooksDB
	{

		public ReceiptBooksDetail[] GetReceiptBooksInfo(string p1, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("ReceiptBooks", p1, p2, p3);
			return DbHelper.Select<ReceiptBooksDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public ReceiptBooksDetail GetReceiptBooksInfo(int nBookID)
		{
			string sSql = DbHelper.BuildSelectBy("ReceiptBooks", "nReceiptBookID");
			return DbHelper.SelectOne<ReceiptBooksDetail>(sSql, CommandType.Text, DbHelper.Param("nReceiptBookID", nBookID));
		}

		public ReceiptBooksDetail[] GetReceiptBooksInfo(string[] sFldA, string[] sFldP, string[] sMarriedA)
		{
			string sSql = DbHelper.BuildSelect("ReceiptBooks", sFldA, sFldP, sMarriedA);
			return DbHelper.Select<ReceiptBooksDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
