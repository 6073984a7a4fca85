/*
 * Reads and changes receipts. It reads them by ID, by contract or by free conditions, and it
 * changes status, updates whole rows and gets the next receipt code from a book. GetReceiptCode is
 * the only method with an output: it sends sEndReceiptCode in and reads it back after the
 * procedure has run. Every other method makes one DbHelper call, and no state is shared between
 * them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Receipts on SQL Server through DbHelper.</summary>
	public class ReceiptsDB
	{

		public ReceiptsDetail GetReceiptsInfo(int nReceiptId)
		{
			string sSql = DbHelper.BuildSelectBy("Receipts", "nReceiptID");
			return DbHelper.SelectOne<ReceiptsDetail>(sSql, CommandType.Text, DbHelper.Param("nReceiptID", nReceiptId));
		}

		/// <summary>
		/// BuildUpdate is told that nReceiptID is the key. DetailParams gets no key name here,
		/// unlike the inserts in this layer, which also pass their ID column to it.
		/// </summary>
		public int nUpdateReceipts(ReceiptsDetail receiptdetail)
		{
			string sSql = DbHelper.BuildUpdate("Receipts", receiptdetail, "nReceiptID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(receiptdetail));
		}

		/// <summary>
		/// Returns the procedure's scalar as the receipt code and, through ref, replaces
		/// sEndReceiptCode with whatever the procedure wrote to that parameter.
		/// </summary>
		public string GetReceiptCode(int nBookID, ref string sEndReceiptCode, string sPrefix)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nBookID", nBookID));
			SqlParameter psEndReceiptCode = DbHelper.Param("sEndReceiptCode", sEndReceiptCode);
			// With InputOutput, the caller's value goes in and the procedure's changed value comes
			// back in psEndReceiptCode.Value.
			psEndReceiptCode.Direction = ParameterDirection.InputOutput;
			// A variable-length output parameter needs an explicit size, and 4000 caps how many
			// characters the procedure can hand back.
			psEndReceiptCode.Size = 4000;
			ps.Add(psEndReceiptCode);
			ps.Add(DbHelper.Param("sPrefix", sPrefix));
			string result = DbHelper.Scalar<string>("sp_Receipts_GetReceiptCode", CommandType.StoredProcedure, ps.ToArray());
			// This is read only after Scalar returns, because the output value is filled in once
			// the command completes; ConvertTo turns the raw parameter value into a string.
			sEndReceiptCode = (string)DbHelper.ConvertTo(psEndReceiptCode.Value, typeof(string));
			return result;
		}

		/// <summary>
		/// The four-argument form adds nIncomeOnly and calls
		/// sp_Receipts_rGetIncomeReceiptsByContract, a different procedure from the one the
		/// three-argument overload calls.
		/// </summary>
		public ReceiptsDetail[] rGetReceiptsByContract(int nContractID, int nProductType, int nReceiptStatus, int nIncomeOnly)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nContractID", nContractID));
			ps.Add(DbHelper.Param("nProductType", nProductType));
			ps.Add(DbHelper.Param("nReceiptStatus", nReceiptStatus));
			ps.Add(DbHelper.Param("nIncomeOnly", nIncomeOnly));
			return DbHelper.Select<ReceiptsDetail>("sp_Receipts_rGetIncomeReceiptsByContract", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Sets one receipt's status through a procedure and returns the int that ExecuteNonQuery
		/// gives back.
		/// </summary>
		public int nModifyStatus(int nReceiptID, int nReceiptStatus)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nReceiptID", nReceiptID));
			ps.Add(DbHelper.Param("nReceiptStatus", nReceiptStatus));
			return DbHelper.ExecuteNonQuery("sp_Receipts_nModifyStatus", CommandType.StoredProcedure, ps.ToArray());
		}

		public ReceiptsDetail[] GetReceiptsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("Receipts", sFields, sFieldNames, sConditions);
			return DbHelper.Select<ReceiptsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// The three-argument form sends the same contract, product type and status to
		/// sp_Receipts_rGetReceiptsByContract, without nIncomeOnly.
		/// </summary>
		public ReceiptsDetail[] rGetReceiptsByContract(int nContractID, int nProductType, int nReceiptStatus)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nContractID", nContractID));
			ps.Add(DbHelper.Param("nProductType", nProductType));
			ps.Add(DbHelper.Param("nReceiptStatus", nReceiptStatus));
			return DbHelper.Select<ReceiptsDetail>("sp_Receipts_rGetReceiptsByContract", CommandType.StoredProcedure, ps.ToArray());
		}

		public ReceiptsDetail[] GetReceiptsInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("Receipts", sFields, sFieldName, sCondition);
			return DbHelper.Select<ReceiptsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
