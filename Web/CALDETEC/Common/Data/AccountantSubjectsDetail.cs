using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of AccountantSubjects: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class AccountantSubjectsDetail
	{
		public string sSubjectCode { get; set; }
		public string sSubjectName { get; set; }
		public string sSubjectNameEng { get; set; }
		public int nStatisticStatus { get; set; }
		public int nAccountSetID { get; set; }
		public int nSubjectID { get; set; }
	}
}
