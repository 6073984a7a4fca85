/*
 * Saves changes to a payment: the payment's detail and the operator's detail go in one parameter
 * list to a single stored procedure, and DbHelper.ExecuteNonQuery's result is returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of Payment between the pages and the data layer.</summary>
	public class PaymentMng
	{

		public int nUpdatePayments(PaymentsDetail myPaymentDetail, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myPaymentDetail);
			DbHelper.AddDetail(ps, myOperator);
			return DbHelper.ExecuteNonQuery("sp_Payment_nUpdatePayments", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
