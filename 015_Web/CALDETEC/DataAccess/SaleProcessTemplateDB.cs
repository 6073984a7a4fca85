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

		public SaleProcessTemplateDetail[] GetSaleProcessTemplateInfo(string sQueryItem, string sParamName, string sParamValue)
		{
			string sSql = DbHelper.BuildSelect("SaleProcessTemplate", sQueryItem, sParamName, sParamValue);
			return DbHelper.Select<SaleProcessTemplateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public int nInsertSaleProcessTemplate(SaleProcessTemplateDetail SaleProcessTemplateInfo)
		{
			string sSql = DbHelper.BuildInsert("SaleProcessTemplate", SaleProcessTemplateInfo, "nSaleProcessTemplateID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(SaleProcessTemplateInfo, "nSaleProcessTemplateID"));
		}

		public int nUpdateSaleProcessTemplate(SaleProcessTemplateDetail SaleProcessTemplateInfo)
		{
			string sSql = DbHelper.BuildUpdate("SaleProcessTemplate", SaleProcessTemplateInfo, "nSaleProcessTemplateID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(SaleProcessTemplateInfo));
		}

		public int nDeleteSaleProcessTemplate(int nProcessID)
		{
			string sSql = DbHelper.BuildDelete("SaleProcessTemplate", "nSaleProcessTemplateID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nSaleProcessTemplateID", nProcessID));
		}

		public SaleProcessTemplateDetail GetSaleProcessTemplateInfo(int nProcessID)
		{
			string sSql = DbHelper.BuildSelectBy("SaleProcessTemplate", "nSaleProcessTemplateID");
			return DbHelper.SelectOne<SaleProcessTemplateDetail>(sSql, CommandType.Text, DbHelper.Param("nSaleProcessTemplateID", nProcessID));
		}

		public SaleProcessTemplateDetail[] GetSaleProcessTemplateInfo(string[] sQueryContent, string[] sParamName, string[] sParamValue)
		{
			string sSql = DbHelper.BuildSelect("SaleProcessTemplate", sQueryContent, sParamName, sParamValue);
			return DbHelper.Select<SaleProcessTemplateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
