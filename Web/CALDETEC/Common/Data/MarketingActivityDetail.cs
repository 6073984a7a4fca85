/*
 * Holds one marketing activity as plain properties: its topic, dates, effect days, budget and
 * actual cost, the attending departments, and the type and allot IDs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of MarketingActivity: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class MarketingActivityDetail
	{
		public int nMarkingActivityID { get; set; }
		/// <summary>
		/// dlBudgetCost and dlActivityCost are stored side by side, as is nEffectDays beside
		/// dtBeginDate and dtEndDate. None of these is derived from the others here.
		/// </summary>
		public decimal dlBudgetCost { get; set; }
		public DateTime dtBeginDate { get; set; }
		public DateTime dtEndDate { get; set; }
		public int nEffectDays { get; set; }
		public string sAttendDepartment { get; set; }
		public string sAttendDescription { get; set; }
		public string sDescription { get; set; }
		public string sMarkingActivityTopic { get; set; }
		public decimal dlActivityCost { get; set; }
		public string sCharacterDescript { get; set; }
		public int nMarkingActivityTypeID { get; set; }
		public int nEntityID { get; set; }
		public int nAllotTypeID { get; set; }
	}
}
