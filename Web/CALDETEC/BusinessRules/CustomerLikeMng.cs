/*
 * Sends a customer ID, a field-name string and a value string with the operator to one stored
 * procedure, and returns DbHelper.ExecuteNonQuery's int.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of CustomerLike between the pages and the data layer.</summary>
	public class CustomerLikeMng
	{

		/// <summary>
		/// Both strings go as plain parameter values and are never joined into command text here.
		/// What the procedure does with the field name is up to it.
		/// </summary>
		public int nUpdateCustomerPurchaseLikeInfo(int nCustomerID, string sCustomizeFieldName, string sCustomizeValue, OperatorDetail myOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCustomerID", nCustomerID));
			ps.Add(DbHelper.Param("sCustomizeFieldName", sCustomizeFieldName));
			ps.Add(DbHelper.Param("sCustomizeValue", sCustomizeValue));
			DbHelper.AddDetail(ps, myOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_CustomerLike_nUpdateCustomerPurchaseLikeInfo", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
