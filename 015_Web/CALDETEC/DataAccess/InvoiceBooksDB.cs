using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes InvoiceBooks on SQL Server through DbHelper.</summary>
	public class InvoiceBooksDB
	{

		public InvoiceBooksDetail GetInvoiceBooksInfo(int nInvoiceBookID)
		{
			string sSql = DbHelper.BuildSelectBy("InvoiceBooks", "nInvoiceBookID");
			return DbHelper.SelectOne<InvoiceBooksDetail>(sSql, CommandType.Text, DbHelper.Param("nInvoiceBookID", nInvoiceBookID));
		}

		public int nInsertInvoiceBooks(InvoiceBooksDetail p1)
		{
			string sSql = DbHelper.BuildInsert("InvoiceBooks", p1, "nInvoiceBookID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(p1, "nInvoiceBookID"));
		}

		public int nUpdateInvoiceBooks(InvoiceBooksDetail p1)
		{
			string sSql = DbHelper.BuildUpdate("InvoiceBooks", p1, "nInvoiceBookID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(p1));
		}

		public int nDeleteInvoiceBooks(int invoiceBookID)
		{
			string sSql = DbHelper.BuildDelete("InvoiceBooks", "nInvoiceBookID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nInvoiceBookID", invoiceBookID));
		}

		public InvoiceBooksDetail[] GetInvoiceBooksInfo(string p1, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("InvoiceBooks", p1, p2, p3);
			return DbHelper.Select<InvoiceBooksDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public InvoiceBooksDetail[] GetInvoiceBooksInfo(string[] strFields, string[] strCondFields, string[] strCondValues)
		{
			string sSql = DbHelper.BuildSelect("InvoiceBooks", strFields, strCondFields, strCondValues);
			return DbHelper.Select<InvoiceBooksDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
