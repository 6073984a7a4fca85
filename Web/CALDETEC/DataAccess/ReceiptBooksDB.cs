/*
 * Reads receipt books in two ways: from generated SQL built from field and condition strings or
 * arrays, or one book by its ID.
 */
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

		public ReceiptBooksDetail[] GetReceiptBooksInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("ReceiptBooks", sFields, sFieldName, sCondition);
			return DbHelper.Select<ReceiptBooksDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// The key column and the parameter are both named nReceiptBookID; only the method's own
		/// argument is called nBookID.
		/// </summary>
		public ReceiptBooksDetail GetReceiptBooksInfo(int nBookID)
		{
			string sSql = DbHelper.BuildSelectBy("ReceiptBooks", "nReceiptBookID");
			return DbHelper.SelectOne<ReceiptBooksDetail>(sSql, CommandType.Text, DbHelper.Param("nReceiptBookID", nBookID));
		}

		public ReceiptBooksDetail[] GetReceiptBooksInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("ReceiptBooks", sFields, sFieldNames, sConditions);
			return DbHelper.Select<ReceiptBooksDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
