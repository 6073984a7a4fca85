using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of QuestionSheetItems: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class QuestionSheetItemsDetail
	{
		public int nQuestionSheetID { get; set; }
		public int nQuestionID { get; set; }
		public string sQuestionText { get; set; }
		public int nQuestionType { get; set; }
		public int nOrderNo { get; set; }
	}
}
