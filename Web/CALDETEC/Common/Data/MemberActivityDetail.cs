/*
 * Carries one member activity as plain properties: its name, topic, customer range, cost, address,
 * planned and actual dates, status and club event type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of MemberActivity: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class MemberActivityDetail
	{
		public int nMemberActivityID { get; set; }
		public string sMemberActivityName { get; set; }
		public string sTopicDescription { get; set; }
		public string sCustomerRange { get; set; }
		public decimal dlActivityCost { get; set; }
		public string sMasterTransact { get; set; }
		public string sAssistTransact { get; set; }
		public string sActivityAddress { get; set; }
		/// <summary>
		/// dtPlanEndDate and dtEndDate are separate fields, so the planned end and the actual end
		/// can differ. Each is DateTime.MinValue until it is set.
		/// </summary>
		public DateTime dtPlanEndDate { get; set; }
		public DateTime dtBeginDate { get; set; }
		public DateTime dtEndDate { get; set; }
		public string sRemark { get; set; }
		public int nActivityStatus { get; set; }
		public int nClubEventTypeID { get; set; }
	}
}
