using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One option of a questionnaire's statistics (QuestionSheetsDB.rStatQuestionSheet): its question, its text and the share in percent of the answers that chose it.</summary>
	[Serializable]
	public class QuestionSheetStatDetail
	{
		public int nQuestionID { get; set; }
		public string sSelectOptionName { get; set; }
		public decimal dlOdds { get; set; }
	}
}
