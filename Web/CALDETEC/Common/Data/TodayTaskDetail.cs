/*
 * Carries one row of a contract item for a house and customer, with its time limit and completion.
 * DbHelper.ToDetails fills it by matching column names to properties, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of TodayTask: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class TodayTaskDetail
	{
		public int nProcessID { get; set; }
		public int nContractID { get; set; }
		public int nHouseID { get; set; }
		public string sHouseName { get; set; }
		public string sCustomerName { get; set; }
		public string sItemName { get; set; }
		public DateTime dtFinishTimeLimit { get; set; }
		public string sDescription { get; set; }
		public int nCompleteStatus { get; set; }
		/// <summary>
		/// ToDetails skips a null finish time, so it stays DateTime.MinValue, which
		/// DbHelper.DetailValues sends back as null.
		/// </summary>
		public DateTime dtFinishTime { get; set; }
	}
}
