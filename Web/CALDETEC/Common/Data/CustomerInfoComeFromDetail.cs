/*
 * Carries one CustomerInfoComeFrom row as serializable auto-properties, linking a customer, a
 * user, a project and a marketing activity topic by int keys.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of CustomerInfoComeFrom: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class CustomerInfoComeFromDetail
	{
		/// <summary>
		/// nInfoComeType is a plain int, and no type values are defined here.
		/// </summary>
		public int nInfoComeType { get; set; }
		public string sCognizeMedia { get; set; }
		public string sTopicConcept { get; set; }
		public string sFeedBack { get; set; }
		public string sAttentionMedia { get; set; }
		public int nMarkingActivityTopicID { get; set; }
		public int nInfoComeFromID { get; set; }
		public int nCustomerID { get; set; }
		public int nUserID { get; set; }
		/// <summary>
		/// dtSignDate reads DateTime.MinValue when unset.
		/// </summary>
		public DateTime dtSignDate { get; set; }
		public int nProjectID { get; set; }
	}
}
