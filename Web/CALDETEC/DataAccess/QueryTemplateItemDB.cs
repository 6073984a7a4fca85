/*
 * Reads the items of one query template through three stored procedures, each keyed by
 * nTemplateID. The first returns a column of value IDs for one view, the second a single structure
 * row, and the third the full item list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes QueryTemplateItem on SQL Server through DbHelper.</summary>
	public class QueryTemplateItemDB
	{

		/// <summary>
		/// Column&lt;int&gt; collects the procedure's single column as ints, giving the value IDs
		/// the template holds for sViewName.
		/// </summary>
		public int[] GetTemplateValueIDArray(int nTemplateID, string sViewName)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nTemplateID", nTemplateID));
			ps.Add(DbHelper.Param("sViewName", sViewName));
			return DbHelper.Column<int>("sp_QueryTemplateItem_GetTemplateValueIDArray", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Only one row is taken, and it is mapped to CustomerLikesDetail rather than to a template
		/// type.
		/// </summary>
		public CustomerLikesDetail GetTemplateStructure(int nTemplateID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nTemplateID", nTemplateID));
			return DbHelper.SelectOne<CustomerLikesDetail>("sp_QueryTemplateItem_GetTemplateStructure", CommandType.StoredProcedure, ps.ToArray());
		}

		public QueryTemplateItemDetail[] GetTemplateItems(int nTemplateID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nTemplateID", nTemplateID));
			return DbHelper.Select<QueryTemplateItemDetail>("sp_QueryTemplateItem_GetTemplateItems", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
