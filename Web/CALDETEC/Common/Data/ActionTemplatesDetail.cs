/*
 * Holds one ActionTemplates row as plain auto-properties with no logic. Serializable lets the
 * runtime's formatters copy it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ActionTemplates: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ActionTemplatesDetail
	{
		public string sActionScript { get; set; }
		public int nActionTemplateID { get; set; }
		public string sActionName { get; set; }
		public string sActionTopic { get; set; }
		public string sActionDescription { get; set; }
		public string sHistoryCase { get; set; }
		public int nUserID { get; set; }
		public int nActivitySatus { get; set; }
		public int nDependenceTypeID { get; set; }
		/// <summary>
		/// dtCreateDate is the only date. Left unset, it reads as DateTime.MinValue, and the int
		/// properties read as 0.
		/// </summary>
		public DateTime dtCreateDate { get; set; }
		public int nDependenceID { get; set; }
		public int nActionTemplateType { get; set; }
	}
}
