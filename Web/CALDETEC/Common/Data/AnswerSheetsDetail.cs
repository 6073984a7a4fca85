using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of AnswerSheets: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class AnswerSheetsDetail
	{
		public int nQuestionSheetID { get; set; }
		public DateTime dtAnswerDate { get; set; }
		public string sSheetSubject { get; set; }
		public int nAnswerSheetID { get; set; }
		public string sOptionIDs { get; set; }
		public int nActivityID { get; set; }
		public int nCustomerAnswerType { get; set; }
		public int nCustomerID { get; set; }
	}
}
