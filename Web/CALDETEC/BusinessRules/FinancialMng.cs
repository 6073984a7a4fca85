/*
 * Runs the money operations on contracts, receipts and payments: mortgage settlement, payment
 * posting, cancellation, refunds, splitting, and moving receipts or payments to another payment
 * mode. Most methods make a single call to a procedure from the sp_Financial_ group, putting keys
 * or records first and the operator's details where the signature lists them. The two
 * nTransferPayment overloads and nBatchMortgageOver instead loop, issuing one call per array
 * element with a freshly built list and summing the results. The class has no fields, so nothing
 * is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of Financial between the pages and the data layer.</summary>
	public class FinancialMng
	{

		/// <summary>
		/// Sends ProcessID, then the operator, mortgage, house-event and process-entry details,
		/// then the receipt book, voucher number and status, in that order. The result comes back
		/// as a long through DbHelper.Scalar&lt;long&gt;.
		/// </summary>
		public long nMortgageOver(int ProcessID, OperatorDetail lo, MortgageOverDetail lm, HouseEventsDetail to, ProcessEntryDetail ped, int nReceiptBookID, string sReceiptBookCode, string CredenceNo, string sStatus)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ProcessID", ProcessID));
			DbHelper.AddDetail(ps, lo);
			DbHelper.AddDetail(ps, lm);
			DbHelper.AddDetail(ps, to);
			DbHelper.AddDetail(ps, ped);
			ps.Add(DbHelper.Param("nReceiptBookID", nReceiptBookID));
			ps.Add(DbHelper.Param("sReceiptBookCode", sReceiptBookCode));
			ps.Add(DbHelper.Param("CredenceNo", CredenceNo));
			ps.Add(DbHelper.Param("sStatus", sStatus));
			return DbHelper.Scalar<long>("sp_Financial_nMortgageOver", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// A shorter form for parking: only the process, operator and mortgage details are sent,
		/// with no house event, receipt book or status, and a long is again returned.
		/// </summary>
		public long nParkingMortgageOver(int ProcessID, OperatorDetail rcOperatorInfo, MortgageOverDetail infoMortgage)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ProcessID", ProcessID));
			DbHelper.AddDetail(ps, rcOperatorInfo);
			DbHelper.AddDetail(ps, infoMortgage);
			return DbHelper.Scalar<long>("sp_Financial_nParkingMortgageOver", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Posts the same transfer mode, remark and operator once per receipt. With three receipts
		/// the procedure runs three times, and if each call returns 1 the method returns 3. An
		/// empty array makes no call and returns 0, and a null array throws when foreach starts. No
		/// transaction is opened here, and an exception from one call stops the loop, so later
		/// receipts are not sent.
		/// </summary>
		public int nTransferPayment(TranferPaymentModeDetail tranferPaymentModeInfo, ReceiptsDetail[] r, string sRemark, OperatorDetail Operator)
		{
			int nResult = 0;
			foreach (ReceiptsDetail item in r)
			{
				// The list is rebuilt inside the loop so every call gets its own parameter objects
				// instead of reusing the previous call's.
				List<SqlParameter> ps = new List<SqlParameter>();
				DbHelper.AddDetail(ps, tranferPaymentModeInfo);
				ps.Add(DbHelper.Param("sRemark", sRemark));
				DbHelper.AddDetail(ps, Operator);
				DbHelper.AddDetail(ps, item);
				nResult += DbHelper.ExecuteNonQuery("sp_Financial_nTransferPayment", CommandType.StoredProcedure, ps.ToArray());
			}
			return nResult;
		}

		public int nModifyRecepitStatus(int nReceiptID, int nReceiptStatus, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nReceiptID", nReceiptID));
			ps.Add(DbHelper.Param("nReceiptStatus", nReceiptStatus));
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Financial_nModifyRecepitStatus", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Same loop as nTransferPayment, but it sums the long from each call; the shared operator
		/// goes in before each item here.
		/// </summary>
		public long nBatchMortgageOver(MortgageOverDetail[] details, OperatorDetail odetail)
		{
			long nResult = 0;
			foreach (MortgageOverDetail item in details)
			{
				List<SqlParameter> ps = new List<SqlParameter>();
				DbHelper.AddDetail(ps, odetail);
				DbHelper.AddDetail(ps, item);
				nResult += DbHelper.Scalar<long>("sp_Financial_nBatchMortgageOver", CommandType.StoredProcedure, ps.ToArray());
			}
			return nResult;
		}

		public int nBackMoney(int nReceiptID, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nReceiptID", nReceiptID));
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Financial_nBackMoney", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The operator is typed object here and in nRentReceiptCancel, so any value compiles;
		/// whatever is passed goes straight to DbHelper.AddDetail.
		/// </summary>
		public int nRentPaymentForProcess(ReceiptsDetail retReceipt, int ContractID, int ProcessID, object rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, retReceipt);
			ps.Add(DbHelper.Param("ContractID", ContractID));
			ps.Add(DbHelper.Param("ProcessID", ProcessID));
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Financial_nRentPaymentForProcess", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// nPayment and nPaymentForProcess send the same receipt, contract and operator; the latter
		/// adds ProcessID and runs a different procedure.
		/// </summary>
		public int nPayment(ReceiptsDetail c, int ContractID, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, c);
			ps.Add(DbHelper.Param("ContractID", ContractID));
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Financial_nPayment", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nPaymentForProcess(ReceiptsDetail c, int ContractID, int ProcessID, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, c);
			ps.Add(DbHelper.Param("ContractID", ContractID));
			ps.Add(DbHelper.Param("ProcessID", ProcessID));
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Financial_nPaymentForProcess", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nRentReceiptCancel(int ReceiptID, object rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ReceiptID", ReceiptID));
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Financial_nRentReceiptCancel", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nAdjustProcessPaymentByReceipt(int ReceiptID, OperatorDetail opr)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ReceiptID", ReceiptID));
			DbHelper.AddDetail(ps, opr);
			return DbHelper.ExecuteNonQuery("sp_Financial_nAdjustProcessPaymentByReceipt", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nReceiptCancel(int ReceiptID, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ReceiptID", ReceiptID));
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Financial_nReceiptCancel", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nBackMoneyForLeft(int contractid, OperatorDetail ope)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("contractid", contractid));
			DbHelper.AddDetail(ps, ope);
			return DbHelper.ExecuteNonQuery("sp_Financial_nBackMoneyForLeft", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Sends the receipt, the amount to split off and a receipt code. The amount is not
		/// compared with the receipt here, so zero, negative or oversized amounts reach the
		/// procedure as given.
		/// </summary>
		public int nSplitPayment(int nReceiptID, decimal dlSplitAmount, string sReceiptCode, OperatorDetail operatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nReceiptID", nReceiptID));
			ps.Add(DbHelper.Param("dlSplitAmount", dlSplitAmount));
			ps.Add(DbHelper.Param("sReceiptCode", sReceiptCode));
			DbHelper.AddDetail(ps, operatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Financial_nSplitPayment", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The only method that sends no operator details, just the payment.
		/// </summary>
		public int rSplitReceiptByPayment(PaymentsDetail payment)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, payment);
			return DbHelper.ExecuteNonQuery("sp_Financial_rSplitReceiptByPayment", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nRentBackMoney(int nReceiptID, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nReceiptID", nReceiptID));
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Financial_nRentBackMoney", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Overload of nTransferPayment for payments rather than receipts. C# picks the overload by
		/// argument types, so the differing parameter order keeps both calls unambiguous. Each
		/// payment runs sp_Financial_nTransferPaymentByPayments, and the results are summed as in
		/// the receipt form.
		/// </summary>
		public int nTransferPayment(TranferPaymentModeDetail TranferPaymentModeDetail, string sRemark, PaymentsDetail[] PaymentsDetail, OperatorDetail OperatorDetail)
		{
			int nResult = 0;
			foreach (PaymentsDetail item in PaymentsDetail)
			{
				List<SqlParameter> ps = new List<SqlParameter>();
				DbHelper.AddDetail(ps, TranferPaymentModeDetail);
				ps.Add(DbHelper.Param("sRemark", sRemark));
				DbHelper.AddDetail(ps, OperatorDetail);
				DbHelper.AddDetail(ps, item);
				nResult += DbHelper.ExecuteNonQuery("sp_Financial_nTransferPaymentByPayments", CommandType.StoredProcedure, ps.ToArray());
			}
			return nResult;
		}
	}
}
