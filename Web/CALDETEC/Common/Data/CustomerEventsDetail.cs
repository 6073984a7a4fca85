using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of CustomerEvents: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class CustomerEventsDetail
	{
		public DateTime dtEventTime { get; set; }
		public int nContractID { get; set; }
		public int nCustomerID { get; set; }
		public int nEventTypeID { get; set; }
		public int nHouseEventID { get; set; }
		public int nHouseID { get; set; }
		public int nProjectID { get; set; }
		public int nUserID { get; set; }
		public string sDescription { get; set; }
		public string sHouseName { get; set; }
		public string sProjectName { get; set; }
		public int nClubPoint { get; set; }
		public int nClubEventTypeID { get; set; }
		public int nCustomerEventID { get; set; }
		public DateTime dtSystemTime { get; set; }

		// read through a view of the tables the row joins (Sql/views.sql); never written
		public string sEventTypeName { get; internal set; }
	}
}
