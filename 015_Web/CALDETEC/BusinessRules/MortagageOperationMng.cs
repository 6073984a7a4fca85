using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of MortagageOperation between the pages and the data layer.</summary>
	public class MortagageOperationMng
	{

		public DataTable dtComputeMortagage(int Amount, int Year, decimal p3, int Type)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("Amount", Amount));
			ps.Add(DbHelper.Param("Year", Year));
			ps.Add(DbHelper.Param("p3", p3));
			ps.Add(DbHelper.Param("Type", Type));
			return DbHelper.ExecuteTable("sp_MortagageOperation_dtComputeMortagage", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
