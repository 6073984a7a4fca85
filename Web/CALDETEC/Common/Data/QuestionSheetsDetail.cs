using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of QuestionSheets: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class QuestionSheetsDetail
	{
		public int nQuestionSheetID { get; set; }
		public string sSheetSubject { get; set; }
		public DateTime dtDateCreated { get; set; }
		public string sDescription { get; set; }
		public int nDefaultUsing { get; set; }
		public int nQuestionSheetType { get; set; }
		public int nProjectID { get; set; }
	}
}
