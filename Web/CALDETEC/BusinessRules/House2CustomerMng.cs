/*
 * Records a link between a house and a customer. The link's detail and then the operator's detail
 * go into one parameter list, which is passed to a single stored procedure, and the caller gets
 * back whatever DbHelper.ExecuteNonQuery returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of House2Customer between the pages and the data layer.</summary>
	public class House2CustomerMng
	{

		public int nInsertHouse2Customer(House2CustomerDetail rHouse2CustomerDetail, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rHouse2CustomerDetail);
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_House2Customer_nInsertHouse2Customer", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
