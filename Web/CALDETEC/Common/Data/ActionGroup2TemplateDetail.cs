using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ActionGroup2Template: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ActionGroup2TemplateDetail
	{
		public string sActionName { get; set; }
		public int nActionTemplateID { get; set; }
	}
}
