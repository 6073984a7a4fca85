using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes PaymentListTemplate on SQL Server through DbHelper.</summary>
	public class PaymentListTemplateDB
	{

		public PaymentListTemplateDetail[] GetPaymentListTemplateInfo(string[] args, string[] dEqualConditionArgs, string[] dEqualConditionValue)
		{
			string sSql = DbHelper.BuildSelect("PaymentListTemplate", args, dEqualConditionArgs, dEqualConditionValue);
			return DbHelper.Select<PaymentListTemplateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public PaymentListTemplateDetail[] GetPaymentListTemplateInfo(string p1, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("PaymentListTemplate", p1, p2, p3);
			return DbHelper.Select<PaymentListTemplateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public PaymentListTemplateDetail GetPaymentListTemplateInfo(int nTemplateItemID)
		{
			string sSql = DbHelper.BuildSelectBy("PaymentListTemplate", "nPaymentListTemplateID");
			return DbHelper.SelectOne<PaymentListTemplateDetail>(sSql, CommandType.Text, DbHelper.Param("nPaymentListTemplateID", nTemplateItemID));
		}
	}
}
