/*
 * Inserts one receipt-to-invoice record through generated SQL and returns the int read back as a
 * scalar.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ReceiptToInvoiceRecords on SQL Server through DbHelper.</summary>
	public class ReceiptToInvoiceRecordsDB
	{

		public int nInsertReceiptToInvoiceRecords(ReceiptToInvoiceRecordsDetail Collect)
		{
			// nReceiptToInvoiceRecordID is given to both BuildInsert and DetailParams, so the two
			// calls agree on the key column.
			string sSql = DbHelper.BuildInsert("ReceiptToInvoiceRecords", Collect, "nReceiptToInvoiceRecordID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(Collect, "nReceiptToInvoiceRecordID"));
		}
	}
}
