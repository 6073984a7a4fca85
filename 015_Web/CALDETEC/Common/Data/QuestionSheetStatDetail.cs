using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of QuestionSheetStat: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class QuestionSheetStatDetail
	{
		public int nQuestionID { get; set; }
		public string sSelectOptionName { get; set; }
		public decimal dlOdds { get; set; }
	}
}
