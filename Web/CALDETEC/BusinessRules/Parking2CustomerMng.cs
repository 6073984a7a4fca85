/*
 * Records a link between a parking space and a customer: the link's detail and the operator's
 * detail go to one stored procedure, and DbHelper.ExecuteNonQuery's result is returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of Parking2Customer between the pages and the data layer.</summary>
	public class Parking2CustomerMng
	{

		public int nInsertParking2Customer(Parking2CustomerDetail parking2CustomerDeail, OperatorDetail opeDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, parking2CustomerDeail);
			DbHelper.AddDetail(ps, opeDetail);
			return DbHelper.ExecuteNonQuery("sp_Parking2Customer_nInsertParking2Customer", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
