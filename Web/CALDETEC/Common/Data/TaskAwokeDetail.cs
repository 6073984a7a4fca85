using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of TaskAwoke: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class TaskAwokeDetail
	{
		public int nAwoketime { get; set; }
		public int nAwokeType { get; set; }
		public string sRoleIDOrUserID { get; set; }
		public int nProjectIDCompanyID { get; set; }
		public int nSystemOperateID { get; set; }
		public int nTypeID { get; set; }
		public int nTaskType { get; set; }
	}
}
