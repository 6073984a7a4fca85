/*
 * Serves project data: lists and scalars from stored procedures, and RealtyProjects rows from SQL
 * built by DbHelper.BuildSelect. GetRealtyProjectsInfo has four overloads. One looks up a project
 * by ID through a parameter, and the other three build SQL text from field and condition arrays or
 * strings. The product count and area methods take a ProductBaseDetail expanded by AddDetail.
 * Nothing is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes RealtyProjects on SQL Server through DbHelper.</summary>
	public class RealtyProjectsDB
	{

		/// <summary>
		/// Returns the procedure's rows, filtered by company and role, as an untyped DataTable.
		/// </summary>
		public DataTable GetProjects(int nCompanyID, int nRoleID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCompanyID", nCompanyID));
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			return DbHelper.ExecuteTable("sp_RealtyProjects_GetProjects", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>The projects' fields asked; their company's name (sCompanyName) is the one Companies holds.</summary>
		public RealtyProjectsDetail[] GetRealtyProjectsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			// Each field named exactly sCompanyName is replaced by a correlated subquery aliased
			// back to sCompanyName, so callers can ask for it as if it were a column. For example,
			// { "nProjectID", "sCompanyName" } becomes nProjectID plus the subquery. All other
			// fields pass through unchanged, including names that differ only in letter case,
			// because the comparison is ordinal.
			string[] sAsked = Array.ConvertAll(sFields, f => f == "sCompanyName" ? "(select sCompanyName from Companies where Companies.nCompanyID = RealtyProjects.nCompanyID) as sCompanyName" : f);
			string sSql = DbHelper.BuildSelect("RealtyProjects", sAsked, sFieldNames, sConditions);
			return DbHelper.Select<RealtyProjectsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// Returns the project's region as the procedure's scalar string.
		/// </summary>
		public string sGetRegionOfProject(int nProjectID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			return DbHelper.Scalar<string>("sp_RealtyProjects_sGetRegionOfProject", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Sends an empty parameter list, so the procedure runs with no arguments.
		/// </summary>
		public RealtyProjectsDetail[] rGetAllProjectInfo()
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			return DbHelper.Select<RealtyProjectsDetail>("sp_RealtyProjects_rGetAllProjectInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Returns the dropdown rows for one project and one parameter ID.
		/// </summary>
		public BatchDropDownListDetail[] GetBatchDropDownList(int nProjectID, int nParameterID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nParameterID", nParameterID));
			return DbHelper.Select<BatchDropDownListDetail>("sp_RealtyProjects_GetBatchDropDownList", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The count and the area use the same AddDetail parameters; only the procedure called and
		/// the result type differ.
		/// </summary>
		public int nGetProductCount(ProductBaseDetail PBDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, PBDetail);
			return DbHelper.Scalar<int>("sp_RealtyProjects_nGetProductCount", CommandType.StoredProcedure, ps.ToArray());
		}

		public decimal dlGetProductArea(ProductBaseDetail PBDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, PBDetail);
			return DbHelper.Scalar<decimal>("sp_RealtyProjects_dlGetProductArea", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Returns the ID of the company that owns the project, read as an int scalar.
		/// </summary>
		public int nGetCompanyID(int nProjectID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			return DbHelper.Scalar<int>("sp_RealtyProjects_nGetCompanyID", CommandType.StoredProcedure, ps.ToArray());
		}

		public RealtyProjectsDetail GetRealtyProjectsInfo(int nProjectID)
		{
			string sSql = DbHelper.BuildSelectBy("RealtyProjects", "nProjectID");
			return DbHelper.SelectOne<RealtyProjectsDetail>(sSql, CommandType.Text, DbHelper.Param("nProjectID", nProjectID));
		}

		/// <summary>
		/// The string overload passes its three strings straight to the string form of BuildSelect.
		/// </summary>
		public RealtyProjectsDetail[] GetRealtyProjectsInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("RealtyProjects", sFields, sFieldName, sCondition);
			return DbHelper.Select<RealtyProjectsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// Wraps the single condition field and its value in one-element arrays for the array form
		/// of BuildSelect.
		/// </summary>
		public RealtyProjectsDetail[] GetRealtyProjectsInfo(string[] sFiledName, string sConditionFiledname, string sConditionValue)
		{
			string sSql = DbHelper.BuildSelect("RealtyProjects", sFiledName, new string[] { sConditionFiledname }, new string[] { sConditionValue });
			return DbHelper.Select<RealtyProjectsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
