/*
 * Reads PaymentListTemplate rows. Two filter overloads build SQL text from caller strings, in
 * array or single-string form, and bind nothing. A third looks up a single item by
 * nTemplateItemID.
 */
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

		public PaymentListTemplateDetail[] GetPaymentListTemplateInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("PaymentListTemplate", sFields, sFieldNames, sConditions);
			return DbHelper.Select<PaymentListTemplateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public PaymentListTemplateDetail[] GetPaymentListTemplateInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("PaymentListTemplate", sFields, sFieldName, sCondition);
			return DbHelper.Select<PaymentListTemplateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public PaymentListTemplateDetail GetPaymentListTemplateInfo(int nTemplateItemID)
		{
			// The lookup key is nTemplateItemID, not the nTemplateID that PaymentTemplateDB
			// selects on.
			string sSql = DbHelper.BuildSelectBy("PaymentListTemplate", "nTemplateItemID");
			return DbHelper.SelectOne<PaymentListTemplateDetail>(sSql, CommandType.Text, DbHelper.Param("nTemplateItemID", nTemplateItemID));
		}
	}
}
