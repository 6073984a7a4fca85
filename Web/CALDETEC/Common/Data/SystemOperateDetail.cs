using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of SystemOperate: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class SystemOperateDetail
	{
		public int nSystemOperateID { get; set; }
		public string sOperatePageCode { get; set; }
		public string sSystemOperateName { get; set; }
	}
}
