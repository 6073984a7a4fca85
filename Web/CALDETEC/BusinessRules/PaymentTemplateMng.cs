/*
 * Maintains payment templates and their items through stored procedures. Template insert and
 * update send a PaymentTemplateDetail and the operator's detail. Item insert and update also send
 * nBeforeItemID between the item detail and the operator's detail. Deletes send one key and the
 * operator's detail, and every method returns DbHelper.ExecuteNonQuery's result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of PaymentTemplate between the pages and the data layer.</summary>
	public class PaymentTemplateMng
	{

		/// <summary>
		/// Template insert and update share one parameter build and differ only in the procedure.
		/// </summary>
		public int nInsertPaymentTemplate(PaymentTemplateDetail md, OperatorDetail dt)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, md);
			DbHelper.AddDetail(ps, dt);
			return DbHelper.ExecuteNonQuery("sp_PaymentTemplate_nInsertPaymentTemplate", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdatePaymentTemplate(PaymentTemplateDetail md, OperatorDetail dt)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, md);
			DbHelper.AddDetail(ps, dt);
			return DbHelper.ExecuteNonQuery("sp_PaymentTemplate_nUpdatePaymentTemplate", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Deletes by nTemplateID alone; whether the template's items are removed too is up to the
		/// procedure.
		/// </summary>
		public int nDeletePaymentTemplate(int nTemplateID, OperatorDetail dt)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nTemplateID", nTemplateID));
			DbHelper.AddDetail(ps, dt);
			return DbHelper.ExecuteNonQuery("sp_PaymentTemplate_nDeletePaymentTemplate", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// nBeforeItemID is passed as given, with no check here that an item with that ID exists.
		/// </summary>
		public int nInsertPaymentListTemplate(PaymentListTemplateDetail myPaymentListTemplate, int nBeforeItemID, OperatorDetail objOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myPaymentListTemplate);
			ps.Add(DbHelper.Param("nBeforeItemID", nBeforeItemID));
			DbHelper.AddDetail(ps, objOperator);
			return DbHelper.ExecuteNonQuery("sp_PaymentTemplate_nInsertPaymentListTemplate", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdatePaymentListTemplate(PaymentListTemplateDetail myPaymentListTemplate, int nBeforeItemID, OperatorDetail objOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myPaymentListTemplate);
			ps.Add(DbHelper.Param("nBeforeItemID", nBeforeItemID));
			DbHelper.AddDetail(ps, objOperator);
			return DbHelper.ExecuteNonQuery("sp_PaymentTemplate_nUpdatePaymentListTemplate", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Items are deleted by nTemplateItemID, a different key from the nTemplateID used for
		/// whole templates.
		/// </summary>
		public int nDeletePaymentListTemplate(int nTemplateItemID, OperatorDetail objOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nTemplateItemID", nTemplateItemID));
			DbHelper.AddDetail(ps, objOperator);
			return DbHelper.ExecuteNonQuery("sp_PaymentTemplate_nDeletePaymentListTemplate", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
