using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of AnswerOptions: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class AnswerOptionsDetail
	{
		public int nChecked { get; set; }
		public int nOptionID { get; set; }
		public string sOptionText { get; set; }
		public int nQuestionID { get; set; }
	}
}
