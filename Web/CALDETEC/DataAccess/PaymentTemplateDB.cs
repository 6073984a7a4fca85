/*
 * Reads PaymentTemplate rows by nTemplateID or by caller-built filters in array or single-string
 * form. The filter overloads bind no parameters and return arrays, while the key lookup returns
 * one PaymentTemplateDetail.
 */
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

		public PaymentTemplateDetail[] GetPaymentTemplateInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("PaymentTemplate", sFields, sFieldNames, sConditions);
			return DbHelper.Select<PaymentTemplateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public PaymentTemplateDetail GetPaymentTemplateInfo(int nTemplateID)
		{
			string sSql = DbHelper.BuildSelectBy("PaymentTemplate", "nTemplateID");
			// nTemplateID is the key here, whereas PaymentListTemplateDB looks its rows up by
			// nTemplateItemID instead.
			return DbHelper.SelectOne<PaymentTemplateDetail>(sSql, CommandType.Text, DbHelper.Param("nTemplateID", nTemplateID));
		}

		public PaymentTemplateDetail[] GetPaymentTemplateInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("PaymentTemplate", sFields, sFieldName, sCondition);
			return DbHelper.Select<PaymentTemplateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
