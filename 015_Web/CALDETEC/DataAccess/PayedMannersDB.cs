using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes PayedManners on SQL Server through DbHelper.</summary>
	public class PayedMannersDB
	{

		public PayedMannersDetail[] GetPayedMannersInfo(string[] sFiledsArray, string[] sConditionFieldArray, string[] sConditionArray)
		{
			string sSql = DbHelper.BuildSelect("PayedManners", sFiledsArray, sConditionFieldArray, sConditionArray);
			return DbHelper.Select<PayedMannersDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public PayedMannersDetail GetPayedMannersInfo(int p1)
		{
			string sSql = DbHelper.BuildSelectBy("PayedManners", "nPayedMannerID");
			return DbHelper.SelectOne<PayedMannersDetail>(sSql, CommandType.Text, DbHelper.Param("nPayedMannerID", p1));
		}

		public PayedMannersDetail[] GetPayedMannersInfo(string p1, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("PayedManners", p1, p2, p3);
			return DbHelper.Select<PayedMannersDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
