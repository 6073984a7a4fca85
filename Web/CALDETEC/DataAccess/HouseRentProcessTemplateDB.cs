/*
 * Lists HouseRentProcessTemplate rows that match caller-supplied field and condition arrays,
 * through DbHelper-built SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes HouseRentProcessTemplate on SQL Server through DbHelper.</summary>
	public class HouseRentProcessTemplateDB
	{

		/// <summary>
		/// Whatever the method name suggests, the name given to BuildSelect is
		/// HouseRentProcessTemplate; no parameters are sent.
		/// </summary>
		public HouseRentProcessTemplateDetail[] Getvw_HouseRentProcessTemplate_GetInfoInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("HouseRentProcessTemplate", sFields, sFieldNames, sConditions);
			return DbHelper.Select<HouseRentProcessTemplateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
