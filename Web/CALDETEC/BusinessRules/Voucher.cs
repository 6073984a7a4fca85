/*
 * Asks stored procedures to build vouchers for a date range and exports a company's voucher lines
 * to a tab-separated file. It also fetches a payment's financial data. VoucherOutput reads
 * FinanceInterfaceTemp directly and writes a header plus one line per row. Only after the file is
 * closed does it mark the matching payments as output. AssignPaymentFinancialData returns the row
 * the procedure selects, not the object it was given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Text;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of Voucher between the pages and the data layer.</summary>
	public class Voucher
	{

		public int nCreateVoucher(DateTime BgnDate, DateTime EndDate, int nAuditStatus, int nAccountSetsID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("BgnDate", BgnDate));
			ps.Add(DbHelper.Param("EndDate", EndDate));
			ps.Add(DbHelper.Param("nAuditStatus", nAuditStatus));
			ps.Add(DbHelper.Param("nAccountSetsID", nAccountSetsID));
			// nCreateVoucher and nCreateAllVoucher send identical parameters, and only the
			// procedure name differs.
			return DbHelper.ExecuteNonQuery("sp_Voucher_nCreateVoucher", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nCreateAllVoucher(DateTime BgnDate, DateTime EndDate, int nAuditStatus, int nAccountSetsID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("BgnDate", BgnDate));
			ps.Add(DbHelper.Param("EndDate", EndDate));
			ps.Add(DbHelper.Param("nAuditStatus", nAuditStatus));
			ps.Add(DbHelper.Param("nAccountSetsID", nAccountSetsID));
			return DbHelper.ExecuteNonQuery("sp_Voucher_nCreateAllVoucher", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>Writes the voucher lines of the company (made by nCreateVoucher) to a tab separated file in the
		/// folder path, marks their payments output and returns the file's name; "" when there is no line.</summary>
		public string VoucherOutput(int nCompanyID, string path, OperatorDetail rOperatorDetail)
		{
			FinanceInterfaceTempDetail[] lines = DbHelper.ToDetails<FinanceInterfaceTempDetail>(DbHelper.ExecuteTable(
				"select * from FinanceInterfaceTemp where nCompanyID=@nCompanyID order by dtVoucherDate,nPaymentID",
				CommandType.Text, DbHelper.Param("nCompanyID", nCompanyID)));
			// With no rows, no file is written and no payment is marked.
			if (lines.Length == 0)
				return "";
			// The name is made of the company ID and the local time to the second, e.g. Voucher12_
			// followed by 14 digits. Two exports of one company in the same second share a name,
			// and the later one overwrites the first.
			string sFileName = "Voucher" + nCompanyID + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";
			Directory.CreateDirectory(path);
			// Encoding.UTF8 makes the writer put a byte order mark at the start of the file.
			using (StreamWriter w = new StreamWriter(Path.Combine(path, sFileName), false, Encoding.UTF8))
			{
				w.WriteLine("dtVoucherDate\tsVoucherWord\tsDocket\tsDebitSubjectCode\tsDebitSubjectName\tdlDebitAmount\tsCreditSubjectCode\tsCreditSubjectName\tdlCreditAmount\tsCurrencySystemCode\tnAccountSetID\tnPaymentID");
				// Amounts always use two decimals and a dot, e.g. 1234.5 becomes 1234.50. Null
				// text fields become empty columns in string.Join.
				foreach (FinanceInterfaceTempDetail l in lines)
					w.WriteLine(string.Join("\t", new string[] { l.dtVoucherDate.ToString("yyyy-MM-dd"), l.sVoucherWord, l.sDocket,
						l.sDebitSubjectCode, l.sDebitSubjectName, l.dlDebitAmount.ToString("0.00", CultureInfo.InvariantCulture),
						l.sCreditSubjectCode, l.sCreditSubjectName, l.dlCreditAmount.ToString("0.00", CultureInfo.InvariantCulture),
						l.sCurrencySystemCode, l.nAccountSetID.ToString(), l.nPaymentID.ToString() }));
			}
			// Runs only after the using block has closed the file, so a failed write leaves
			// payments unmarked. Payments are picked by reading FinanceInterfaceTemp again, not
			// from the lines already written.
			DbHelper.ExecuteNonQuery("update Payments set nOutputStatus=1,dtStatusUpdateDate=getdate() where nPaymentID in (select nPaymentID from FinanceInterfaceTemp where nCompanyID=@nCompanyID)",
				CommandType.Text, DbHelper.Param("nCompanyID", nCompanyID));
			return sFileName;
		}

		public PaymentsDetail AssignPaymentFinancialData(PaymentsDetail myPaymentsDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myPaymentsDetail);
			return DbHelper.SelectOne<PaymentsDetail>("sp_Voucher_AssignPaymentFinancialData", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
