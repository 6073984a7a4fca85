/*
 * Moves document field values between the database and callers, mostly through stored procedures
 * that take document, type, page and project ids, plus one direct insert into DocumentValue. Reads
 * return DocValueDetail objects or a raw DataTable, and writes return whatever count or scalar
 * DbHelper reports.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes DocumentValue on SQL Server through DbHelper.</summary>
	public class DocumentValueDB
	{

		public DocValueDetail[] GetDocumentPageValue(int nDocPrintID, int nDocType, int nPageNum, int nProjID)
		{
			// Parameters are named, and stored procedure parameters are matched by name, so the
			// order they are added in need not follow the procedure's declaration.
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nDocPrintID", nDocPrintID));
			ps.Add(DbHelper.Param("nDocType", nDocType));
			ps.Add(DbHelper.Param("nPageNum", nPageNum));
			ps.Add(DbHelper.Param("nProjID", nProjID));
			// The document id is bound here as nDocPrintID, while the write procedures use
			// nDocumentID, so each name must match its own procedure.
			return DbHelper.Select<DocValueDetail>("sp_DocumentValue_GetDocumentPageValue", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nConvertContract2DocumentValue(int nDocumentID, int nDocType, int nProjectID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nDocumentID", nDocumentID));
			ps.Add(DbHelper.Param("nDocType", nDocType));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			// All three ids go to one procedure call, and the method returns ExecuteNonQuery's
			// result as is.
			return DbHelper.ExecuteNonQuery("sp_DocumentValue_nConvertContract2DocumentValue", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nSaveDocumentValue(int nDocType, int nDocumentID, int nPageNum, string sValues, int nProjectID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nDocType", nDocType));
			ps.Add(DbHelper.Param("nDocumentID", nDocumentID));
			ps.Add(DbHelper.Param("nPageNum", nPageNum));
			// sValues carries a whole page's values as a single string, and its layout is set by
			// the procedure, not checked here.
			ps.Add(DbHelper.Param("sValues", sValues));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			return DbHelper.ExecuteNonQuery("sp_DocumentValue_nSaveDocumentValue", CommandType.StoredProcedure, ps.ToArray());
		}

		public DataTable rGetDocumentStructureInfo(int nContractID, string sObjectName)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nContractID", nContractID));
			ps.Add(DbHelper.Param("sObjectName", sObjectName));
			// Returns an untyped DataTable, so callers read its columns by name.
			return DbHelper.ExecuteTable("sp_DocumentValue_rGetDocumentStructureInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertDocumentValue(DocumentValueDetail oDocValueDetail)
		{
			string sSql = DbHelper.BuildInsert("DocumentValue", oDocValueDetail, "nDocumentValueID");
			// Excludes nDocumentValueID from both the insert and its parameters and returns the
			// query's scalar int.
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(oDocValueDetail, "nDocumentValueID"));
		}
	}
}
