using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of nRole: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class nRole
	{
		public const int SALE_MANAGER = 0;
	}
}
