/*
 * Forwards insert, update and delete of receipt books to stored procedures. Each method builds a
 * fresh parameter list ending with the operator's parameters and returns
 * DbHelper.ExecuteNonQuery's count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of Receipt between the pages and the data layer.</summary>
	public class ReceiptMng
	{

		public int nInsertReceiptBook(ReceiptBooksDetail DataDetail, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// Insert and update send the same whole ReceiptBooksDetail, so only the procedure name
			// decides which of the two happens.
			DbHelper.AddDetail(ps, DataDetail);
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Receipt_nInsertReceiptBook", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateReceiptBook(ReceiptBooksDetail DataDetail, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, DataDetail);
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Receipt_nUpdateReceiptBook", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteReceiptBook(int nReceiptBookID, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// Delete sends only nReceiptBookID plus the operator.
			ps.Add(DbHelper.Param("nReceiptBookID", nReceiptBookID));
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Receipt_nDeleteReceiptBook", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
