using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes OpportunityPhases on SQL Server through DbHelper.</summary>
	public class OpportunityPhasesDB
	{

		public OpportunityPhasesDetail[] GetOpportunityPhasesInfo(string[] saRptItem, string[] saRptCondItem, string[] saRptCond)
		{
			string sSql = DbHelper.BuildSelect("OpportunityPhases", saRptItem, saRptCondItem, saRptCond);
			return DbHelper.Select<OpportunityPhasesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public OpportunityPhasesDetail[] GetOpportunityPhasesInfo(string[] Fields, string p2, string p3)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("Fields", Fields));
			ps.Add(DbHelper.Param("p2", p2));
			ps.Add(DbHelper.Param("p3", p3));
			return DbHelper.Select<OpportunityPhasesDetail>("sp_OpportunityPhases_GetOpportunityPhasesInfo", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
