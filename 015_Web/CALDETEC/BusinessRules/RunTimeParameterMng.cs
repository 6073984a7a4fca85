using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of RunTimeParameter between the pages and the data layer.</summary>
	public class RunTimeParameterMng
	{

		public void ChangeRunTimeParameterToXml(string sApplicationPath)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sApplicationPath", sApplicationPath));
			DbHelper.ExecuteNonQuery("sp_RunTimeParameter_ChangeRunTimeParameterToXml", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
