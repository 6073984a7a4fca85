using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of AccountantSubjectItems: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class AccountantSubjectItemsDetail
	{
		public string sSubjectItemCode { get; set; }
		public string sSubjectItemName { get; set; }
		public string sSubjectItemNameEng { get; set; }
		public string sCurrencySystemCode { get; set; }
		public int nSubjectID { get; set; }
		public int nAccountantSubjectItemID { get; set; }
	}
}
