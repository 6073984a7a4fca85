using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of Questions: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class QuestionsDetail
	{
		public int nQuestionID { get; set; }
		public string sQuestionText { get; set; }
		public DateTime dtCreateDate { get; set; }
		public int nOrderNo { get; set; }
		public int nBusinessType { get; set; }
		public int nQuestionType { get; set; }
		public int nQuestionTypeID { get; set; }
	}
}
