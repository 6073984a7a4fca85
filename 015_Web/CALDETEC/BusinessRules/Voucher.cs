using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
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

		public string VoucherOutput(int nCompanyID, string path, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCompanyID", nCompanyID));
			ps.Add(DbHelper.Param("path", path));
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.Scalar<string>("sp_Voucher_VoucherOutput", CommandType.StoredProcedure, ps.ToArray());
		}

		public PaymentsDetail AssignPaymentFinancialData(PaymentsDetail myPaymentsDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myPaymentsDetail);
			return DbHelper.SelectOne<PaymentsDetail>("sp_Voucher_AssignPaymentFinancialData", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
