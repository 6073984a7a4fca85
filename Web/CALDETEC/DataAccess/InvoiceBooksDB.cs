/*
 * Handles lookups, inserts, updates and deletes for InvoiceBooks rows, all keyed on
 * nInvoiceBookID. The keyed calls pass that value as a named parameter; the two list queries pass
 * none.
 */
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

		/// <summary>
		/// The book ID is sent as a named parameter, and SelectOne maps the result to one detail.
		/// </summary>
		public InvoiceBooksDetail GetInvoiceBooksInfo(int nInvoiceBookID)
		{
			string sSql = DbHelper.BuildSelectBy("InvoiceBooks", "nInvoiceBookID");
			return DbHelper.SelectOne<InvoiceBooksDetail>(sSql, CommandType.Text, DbHelper.Param("nInvoiceBookID", nInvoiceBookID));
		}

		/// <summary>
		/// The key name goes to both BuildInsert and DetailParams so they agree; the int that
		/// Scalar returns is handed back.
		/// </summary>
		public int nInsertInvoiceBooks(InvoiceBooksDetail p1)
		{
			string sSql = DbHelper.BuildInsert("InvoiceBooks", p1, "nInvoiceBookID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(p1, "nInvoiceBookID"));
		}

		/// <summary>
		/// Unlike the insert, DetailParams gets no key name, while BuildUpdate is told
		/// nInvoiceBookID is the key column.
		/// </summary>
		public int nUpdateInvoiceBooks(InvoiceBooksDetail p1)
		{
			string sSql = DbHelper.BuildUpdate("InvoiceBooks", p1, "nInvoiceBookID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(p1));
		}

		/// <summary>
		/// invoiceBookID is sent under the name nInvoiceBookID, the same literal passed to
		/// BuildDelete.
		/// </summary>
		public int nDeleteInvoiceBooks(int invoiceBookID)
		{
			string sSql = DbHelper.BuildDelete("InvoiceBooks", "nInvoiceBookID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nInvoiceBookID", invoiceBookID));
		}

		/// <summary>
		/// String form of the list query; no parameters are sent.
		/// </summary>
		public InvoiceBooksDetail[] GetInvoiceBooksInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("InvoiceBooks", sFields, sFieldName, sCondition);
			return DbHelper.Select<InvoiceBooksDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// Array form of the list query, with the same empty parameter list.
		/// </summary>
		public InvoiceBooksDetail[] GetInvoiceBooksInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("InvoiceBooks", sFields, sFieldNames, sConditions);
			return DbHelper.Select<InvoiceBooksDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
