/*
 * Runs two report procedures. The first returns a single DataTable. The second returns a DataSet
 * whose result sets are then named in order by NameTables. Date ranges are passed as DateTime
 * values, while project, region, period and building are passed as strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Report on SQL Server through DbHelper.</summary>
	public class ReportDB
	{

		public DataTable rGetMortagageStat_SolbeVio(DateTime sStartDate, DateTime sEndDate, string Project, string Region)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sStartDate", sStartDate));
			ps.Add(DbHelper.Param("sEndDate", sEndDate));
			ps.Add(DbHelper.Param("Project", Project));
			ps.Add(DbHelper.Param("Region", Region));
			return DbHelper.ExecuteTable("sp_Report_rGetMortagageStat_SolbeVio", CommandType.StoredProcedure, ps.ToArray());
		}

		public DataSet GetSaleStat_ixsaFen(DateTime dStartDate, DateTime dEndDate, string ProjectID, string RegionID, string PeriodID, string BuildingID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dStartDate", dStartDate));
			ps.Add(DbHelper.Param("dEndDate", dEndDate));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("RegionID", RegionID));
			ps.Add(DbHelper.Param("PeriodID", PeriodID));
			ps.Add(DbHelper.Param("BuildingID", BuildingID));
			DataSet ds = DbHelper.ExecuteDataSet("sp_Report_GetSaleStat_ixsaFen", CommandType.StoredProcedure, ps.ToArray());
			// Gives six names to the result sets in the order the procedure returns them. If the
			// procedure returns fewer sets, only the first ones are named; if it returns more, the
			// extra ones keep their default names.
			NameTables(ds, "LastSale", "Sale", "CancelSale", "TotalSale", "Storage", "Detail");
			return ds;
		}

		/// <summary>Names the result sets of a procedure in their order (the page reads them by name).</summary>
		public static void NameTables(DataSet ds, params string[] sNames)
		{
			// The loop stops at whichever is shorter, the tables or the names, so a count mismatch
			// never throws. For example, 4 tables and 6 names means only the first 4 names are
			// used.
			for (int i = 0; i < ds.Tables.Count && i < sNames.Length; i++)
				ds.Tables[i].TableName = sNames[i];
		}
	}
}
