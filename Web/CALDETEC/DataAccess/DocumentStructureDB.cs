/*
 * Covers DocumentStructure rows keyed by nDocumentStructureID: a filtered list read, a single-row
 * read, insert, delete and two update methods. nUpdateControlLocation and nUpdateDocumentStructure
 * build the same statement from the whole detail object, so a caller that only moves a control
 * still sends every detail value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes DocumentStructure on SQL Server through DbHelper.</summary>
	public class DocumentStructureDB
	{

		public DocumentStructureDetail[] GetDocumentStructureInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			// This overload takes parallel arrays of fields, field names and conditions; how they
			// are paired is left to BuildSelect.
			string sSql = DbHelper.BuildSelect("DocumentStructure", sFields, sFieldNames, sConditions);
			return DbHelper.Select<DocumentStructureDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public int nInsertDocumentStructure(DocumentStructureDetail strucure)
		{
			string sSql = DbHelper.BuildInsert("DocumentStructure", strucure, "nDocumentStructureID");
			// The key name is excluded from both the insert text and its parameters; the int
			// returned is the query's scalar result.
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(strucure, "nDocumentStructureID"));
		}

		public int nUpdateControlLocation(DocumentStructureDetail structure)
		{
			string sSql = DbHelper.BuildUpdate("DocumentStructure", structure, "nDocumentStructureID");
			// The same call as nUpdateDocumentStructure: keyed on nDocumentStructureID, with every
			// detail property bound.
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(structure));
		}

		public int nDeleteDocumentStructure(int nid)
		{
			string sSql = DbHelper.BuildDelete("DocumentStructure", "nDocumentStructureID");
			// The id goes in as a parameter named after the key column, not as text in the SQL.
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nDocumentStructureID", nid));
		}

		public int nUpdateDocumentStructure(DocumentStructureDetail strucure1)
		{
			string sSql = DbHelper.BuildUpdate("DocumentStructure", strucure1, "nDocumentStructureID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(strucure1));
		}

		public DocumentStructureDetail GetDocumentStructureInfo(int nid)
		{
			string sSql = DbHelper.BuildSelectBy("DocumentStructure", "nDocumentStructureID");
			// The single-row lookup binds the id under nDocumentStructureID, the same name passed
			// to BuildSelectBy.
			return DbHelper.SelectOne<DocumentStructureDetail>(sSql, CommandType.Text, DbHelper.Param("nDocumentStructureID", nid));
		}
	}
}
