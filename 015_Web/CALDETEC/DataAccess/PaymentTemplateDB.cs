using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes PaymentTemplate on SQL Server through DbHelper.</summary>
	public class PaymentTemplateDB
	{

		public PaymentTemplateDetail[] GetPaymentTemplateInfo(string[] sQueryContent, string[] sParamName, string[] sParamValue)
		{
			string sSql = DbHelper.BuildSelect("PaymentTemplate", sQueryContent, sParamName, sParamValue);
			return DbHelper.Select<PaymentTemplateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public PaymentTemplateDetail GetPaymentTemplateInfo(int nTemplateID)
		{
			string sSql = DbHelper.BuildSelectBy("PaymentTemplate", "nPaymentTemplateID");
			return DbHelper.SelectOne<PaymentTemplateDetail>(sSql, CommandType.Text, DbHelper.Param("nPaymentTemplateID", nTemplateID));
		}

		public PaymentTemplateDetail[] GetPaymentTemplateInfo(string p1, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("PaymentTemplate", p1, p2, p3);
			return DbHelper.Select<PaymentTemplateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
