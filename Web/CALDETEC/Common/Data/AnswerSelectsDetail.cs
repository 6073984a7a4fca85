using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One option of an answer sheet's question (the view AnswerSelects): an answer option, as the answer pages convert the rows, with its sheet and question.</summary>
	[Serializable]
	public class AnswerSelectsDetail : AnswerOptionsDetail
	{
		public int nAnswerSheetID { get; set; }
		public int nAnswerQuestionID { get; set; }
	}
}
