using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of PageRight: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class PageRightDetail
	{
		public string sSystemOperateCode { get; set; }
		public int nHaveRight { get; set; }
	}
}
