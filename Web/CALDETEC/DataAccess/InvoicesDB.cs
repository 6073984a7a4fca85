/*
 * Reads, inserts and updates Invoices rows, and asks stored procedures for filtered invoice lists
 * and invoice codes. The keyed and list methods use DbHelper-built SQL around nInvoiceID. The
 * procedure calls collect named parameters in a list, and GetInvoiceCode also reads an output
 * parameter back after the call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Invoices on SQL Server through DbHelper.</summary>
	public class InvoicesDB
	{

		/// <summary>
		/// AddDetail adds the product base detail's fields first, then payer name, status, invoice
		/// code and the begin and end dates, all as parameters of one stored procedure.
		/// </summary>
		public InvoicesDetail[] rGetInvoicesInfo(ProductBaseDetail rProductBase, string sPayerName, int nInvoicesStatus, string sInvoiceCode, DateTime dtBegin, DateTime dtEnd)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rProductBase);
			ps.Add(DbHelper.Param("sPayerName", sPayerName));
			ps.Add(DbHelper.Param("nInvoicesStatus", nInvoicesStatus));
			ps.Add(DbHelper.Param("sInvoiceCode", sInvoiceCode));
			ps.Add(DbHelper.Param("dtBegin", dtBegin));
			ps.Add(DbHelper.Param("dtEnd", dtEnd));
			return DbHelper.Select<InvoicesDetail>("sp_Invoices_rGetInvoicesInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// An empty parameter array is passed, so the arrays alone decide the query.
		/// </summary>
		public InvoicesDetail[] GetInvoicesInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("Invoices", sFields, sFieldNames, sConditions);
			return DbHelper.Select<InvoicesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// BuildUpdate is told nInvoiceID is the key, and DetailParams gets the whole detail, so
		/// the key value comes from the object.
		/// </summary>
		public int nUpdateInvoices(InvoicesDetail InvoicesDetail)
		{
			string sSql = DbHelper.BuildUpdate("Invoices", InvoicesDetail, "nInvoiceID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(InvoicesDetail));
		}

		/// <summary>
		/// The key name goes to both BuildInsert and DetailParams; the int from Scalar is returned.
		/// </summary>
		public int nInsertInvoices(InvoicesDetail vInvoicesDetail)
		{
			string sSql = DbHelper.BuildInsert("Invoices", vInvoicesDetail, "nInvoiceID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(vInvoicesDetail, "nInvoiceID"));
		}

		/// <summary>
		/// Returns the procedure's scalar result and also hands back a second string through the
		/// out parameter.
		/// </summary>
		public string GetInvoiceCode(int nBookID, out string strMaxInvoiceCode)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nBookID", nBookID));
			// The output parameter is kept in a local so its value can be read once the procedure
			// has run.
			SqlParameter pstrMaxInvoiceCode = DbHelper.OutParam("strMaxInvoiceCode", typeof(string));
			ps.Add(pstrMaxInvoiceCode);
			string result = DbHelper.Scalar<string>("sp_Invoices_GetInvoiceCode", CommandType.StoredProcedure, ps.ToArray());
			// This has to come after the Scalar call, since the output value is only there once
			// the command has executed; ConvertTo turns it into a string.
			strMaxInvoiceCode = (string)DbHelper.ConvertTo(pstrMaxInvoiceCode.Value, typeof(string));
			return result;
		}

		/// <summary>
		/// nInvoiceID is sent as a named parameter, and SelectOne maps the result to one detail.
		/// </summary>
		public InvoicesDetail GetInvoicesInfo(int nInvoiceID)
		{
			string sSql = DbHelper.BuildSelectBy("Invoices", "nInvoiceID");
			return DbHelper.SelectOne<InvoicesDetail>(sSql, CommandType.Text, DbHelper.Param("nInvoiceID", nInvoiceID));
		}
	}
}
