/*
 * Reads HouseRentPaymentMode rows, either as a filtered list or as one record keyed by
 * nPaymentModeID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes HouseRentPaymentMode on SQL Server through DbHelper.</summary>
	public class HouseRentPaymentModeDB
	{

		/// <summary>
		/// An empty parameter array is passed, so the filter comes only from the arrays given to
		/// BuildSelect.
		/// </summary>
		public HouseRentPaymentModeDetail[] GetHouseRentPaymentModeInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("HouseRentPaymentMode", sFields, sFieldNames, sConditions);
			return DbHelper.Select<HouseRentPaymentModeDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// SelectedItem is taken as a payment mode ID and sent under the name nPaymentModeID.
		/// </summary>
		public HouseRentPaymentModeDetail GetHouseRentPaymentModeInfo(int SelectedItem)
		{
			string sSql = DbHelper.BuildSelectBy("HouseRentPaymentMode", "nPaymentModeID");
			return DbHelper.SelectOne<HouseRentPaymentModeDetail>(sSql, CommandType.Text, DbHelper.Param("nPaymentModeID", SelectedItem));
		}
	}
}
