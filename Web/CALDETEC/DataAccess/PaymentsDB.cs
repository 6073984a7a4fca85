/*
 * Reads the Payments table by ID or by caller-built filters. It also runs a stored procedure that
 * searches payments by product, payment manner, approval and audit status, customer name and date
 * range. Finally, it writes a whole PaymentsDetail back, keyed by nPaymentID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Payments on SQL Server through DbHelper.</summary>
	public class PaymentsDB
	{

		public PaymentsDetail[] GetPaymentsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("Payments", sFields, sFieldNames, sConditions);
			return DbHelper.Select<PaymentsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public int nUpdatePayments(PaymentsDetail paymentsDetailInfo)
		{
			// paymentsDetailInfo supplies both the shape of the update and its values, and its
			// nPaymentID picks the row.
			string sSql = DbHelper.BuildUpdate("Payments", paymentsDetailInfo, "nPaymentID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(paymentsDetailInfo));
		}

		public PaymentsDetail[] rGetPaymentsInfo(ProductBaseDetail productBaseDetail, int nPayedMannerID, string sRecApproveStatus, string sOperateType, int nAuditStatus, string sCustomerName, DateTime dtBegin, DateTime dtEnd)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// AddDetail puts the product fields into ps first, and the seven filters are then
			// appended under their own names.
			DbHelper.AddDetail(ps, productBaseDetail);
			ps.Add(DbHelper.Param("nPayedMannerID", nPayedMannerID));
			ps.Add(DbHelper.Param("sRecApproveStatus", sRecApproveStatus));
			ps.Add(DbHelper.Param("sOperateType", sOperateType));
			ps.Add(DbHelper.Param("nAuditStatus", nAuditStatus));
			ps.Add(DbHelper.Param("sCustomerName", sCustomerName));
			// dtBegin and dtEnd are sent unchecked, so an inverted range reaches the procedure as
			// given.
			ps.Add(DbHelper.Param("dtBegin", dtBegin));
			ps.Add(DbHelper.Param("dtEnd", dtEnd));
			return DbHelper.Select<PaymentsDetail>("sp_Payments_rGetPaymentsInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public PaymentsDetail[] GetPaymentsInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("Payments", sFields, sFieldName, sCondition);
			// No parameters are bound, so the condition values are part of the built text.
			return DbHelper.Select<PaymentsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public PaymentsDetail GetPaymentsInfo(int nPaymentID)
		{
			string sSql = DbHelper.BuildSelectBy("Payments", "nPaymentID");
			return DbHelper.SelectOne<PaymentsDetail>(sSql, CommandType.Text, DbHelper.Param("nPaymentID", nPaymentID));
		}
	}
}
