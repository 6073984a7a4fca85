/*
 * Saves a task reminder by passing its detail and the operator's detail to one stored procedure
 * and returning DbHelper.ExecuteNonQuery's count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of TaskAwoke between the pages and the data layer.</summary>
	public class TaskAwokeMng
	{

		public int nTaskAwokeSave(TaskAwokeDetail detail, OperatorDetail operatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// The task's parameters come first and the operator's after, in one list.
			DbHelper.AddDetail(ps, detail);
			DbHelper.AddDetail(ps, operatorDetail);
			return DbHelper.ExecuteNonQuery("sp_TaskAwoke_nTaskAwokeSave", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
