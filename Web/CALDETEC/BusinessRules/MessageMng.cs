/*
 * Stores a note message: the WaitMessageDetail and the operator's detail go in one parameter list
 * to a single stored procedure, and its DbHelper.ExecuteNonQuery result is returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of Message between the pages and the data layer.</summary>
	public class MessageMng
	{

		public int nInsertNoteMessage(WaitMessageDetail wsdWaitMessageDetail, OperatorDetail staOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, wsdWaitMessageDetail);
			DbHelper.AddDetail(ps, staOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Message_nInsertNoteMessage", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
