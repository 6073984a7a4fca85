using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>An action process of a customer (ActionProcessesDB.rGetActionProcessesByCustomerID) with its action's name, in the order of the action pages' grid: the columns they give it before a customer is chosen (process, template name, group, template type), then the cells they read (4 the action name, 5 success, 6 finished).</summary>
	[Serializable]
	public class CustomerActionDetail
	{
		public int nActionProcessID { get; set; }
		public string sActionTemplateName { get; set; }
		public string sGroupName { get; set; }
		public string sActionTemplateType { get; set; }
		public string sActionName { get; set; }
		public int nSuccessContact { get; set; }
		public int nFinishStatus { get; set; }
		public int nCustomerID { get; set; }
		public string sCustomerName { get; set; }
		public int nActionTemplateID { get; set; }
		public string sActionTopic { get; set; }
		public string sFeedbackMind { get; set; }
		public decimal dlSubjectiveRate { get; set; }
		public int nCustomerOpportunityID { get; set; }
		public int nOpportunityPhaseID { get; set; }
	}
}
