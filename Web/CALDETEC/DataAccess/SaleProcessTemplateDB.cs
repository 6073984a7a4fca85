/*
 * Stores sale process templates. Each row has its own key, nSaleProcessTemplateID, and a process
 * ID, nProcessID, that several rows can share. Every method except the insert finds rows by
 * nProcessID. Inserting a new process with nProcessID 0 runs a second statement that copies the
 * new key into nProcessID, so later lookups, updates and deletes by that ID reach the row. The
 * string-based GetSaleProcessTemplateInfo overloads build query text through DbHelper.BuildSelect
 * and run it with no parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes SaleProcessTemplate on SQL Server through DbHelper.</summary>
	public class SaleProcessTemplateDB
	{

		public SaleProcessTemplateDetail[] GetSaleProcessTemplateInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("SaleProcessTemplate", sFields, sFieldName, sCondition);
			return DbHelper.Select<SaleProcessTemplateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>Adds a row to a working copy; a new process (nProcessID 0) takes the row's key as its nProcessID, by which the
		/// pages find it. Returns the key.</summary>
		public int nInsertSaleProcessTemplate(SaleProcessTemplateDetail SaleProcessTemplateInfo)
		{
			string sSql = DbHelper.BuildInsert("SaleProcessTemplate", SaleProcessTemplateInfo, "nSaleProcessTemplateID");
			// Scalar<int> yields the insert's single result, used here as the new
			// nSaleProcessTemplateID. Example: if the insert returns 57 and nProcessID is 0, the
			// update below sets row 57's nProcessID to 57.
			int nID = DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(SaleProcessTemplateInfo, "nSaleProcessTemplateID"));
			// A detail with a nonzero nProcessID keeps that value, which adds the row to an
			// existing process. The passed object itself is not changed, so its nProcessID stays 0
			// and callers must use the returned key instead.
			if (SaleProcessTemplateInfo.nProcessID == 0)
				DbHelper.ExecuteNonQuery("update SaleProcessTemplate set nProcessID = nSaleProcessTemplateID where nSaleProcessTemplateID = @nID",
					CommandType.Text, DbHelper.Param("nID", nID));
			return nID;
		}

		public int nUpdateSaleProcessTemplate(SaleProcessTemplateDetail SaleProcessTemplateInfo)
		{
			// The key column given to BuildUpdate is nProcessID rather than the row key, and
			// unlike the insert, DetailParams gets no column name here. The result is the count
			// ExecuteNonQuery returns.
			string sSql = DbHelper.BuildUpdate("SaleProcessTemplate", SaleProcessTemplateInfo, "nProcessID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(SaleProcessTemplateInfo));
		}

		public int nDeleteSaleProcessTemplate(int nProcessID)
		{
			// Deletion is by nProcessID, so the returned count covers every row sharing that
			// process ID.
			string sSql = DbHelper.BuildDelete("SaleProcessTemplate", "nProcessID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nProcessID", nProcessID));
		}

		public SaleProcessTemplateDetail GetSaleProcessTemplateInfo(int nProcessID)
		{
			// SelectOne maps one detail for the nProcessID. For a new process this is the same
			// value nInsertSaleProcessTemplate returned.
			string sSql = DbHelper.BuildSelectBy("SaleProcessTemplate", "nProcessID");
			return DbHelper.SelectOne<SaleProcessTemplateDetail>(sSql, CommandType.Text, DbHelper.Param("nProcessID", nProcessID));
		}

		public SaleProcessTemplateDetail[] GetSaleProcessTemplateInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("SaleProcessTemplate", sFields, sFieldNames, sConditions);
			return DbHelper.Select<SaleProcessTemplateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
