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

		public HouseRentProcessTemplateDetail[] Getvw_HouseRentProcessTemplate_GetInfoInfo(string[] strColumn, string[] strField, string[] strCondition)
		{
			string sSql = DbHelper.BuildSelect("HouseRentProcessTemplate", strColumn, strField, strCondition);
			return DbHelper.Select<HouseRentProcessTemplateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
