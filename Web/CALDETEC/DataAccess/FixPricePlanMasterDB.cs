/*
 * Reads FixPricePlanMaster rows, either as one row by id or as a list through parallel filter
 * arrays.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes FixPricePlanMaster on SQL Server through DbHelper.</summary>
	public class FixPricePlanMasterDB
	{

		public FixPricePlanMasterDetail GetFixPricePlanMasterInfo(int nFixPricePlanID)
		{
			string sSql = DbHelper.BuildSelectBy("FixPricePlanMaster", "nFixPricePlanMasterID");
			// The argument named nFixPricePlanID is bound as nFixPricePlanMasterID, the key column
			// given to BuildSelectBy.
			return DbHelper.SelectOne<FixPricePlanMasterDetail>(sSql, CommandType.Text, DbHelper.Param("nFixPricePlanMasterID", nFixPricePlanID));
		}

		public FixPricePlanMasterDetail[] GetFixPricePlanMasterInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("FixPricePlanMaster", sFields, sFieldNames, sConditions);
			// The list read sends no parameters; the three arrays shape the query.
			return DbHelper.Select<FixPricePlanMasterDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
