/*
 * Holds one ActionGroups row as plain auto-properties with no logic, marked Serializable so the
 * runtime's formatters can copy it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ActionGroups: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ActionGroupsDetail
	{
		public string sGroupName { get; set; }
		public string sGroupDescription { get; set; }
		public string sOpportunitySumUp { get; set; }
		public string sCustomerDescription { get; set; }
		public int nFinishStatus { get; set; }
		public int nMarkingActivityID { get; set; }
		/// <summary>
		/// The date properties are non-nullable DateTime, so an unset one reads as
		/// DateTime.MinValue and cannot stand for an empty column.
		/// </summary>
		public DateTime dtPlanBeginDate { get; set; }
		public DateTime dtPlanFinishDate { get; set; }
		public int nOperatorID { get; set; }
		public int nUserID { get; set; }
		public int nProjectID { get; set; }
		public DateTime dtCreateDate { get; set; }
		public DateTime dtBeginDate { get; set; }
		public DateTime dtFinishDate { get; set; }
		public int nGroupID { get; set; }
		public string sActionDescription { get; set; }
	}
}
