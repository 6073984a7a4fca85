using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of nLockProductStatus: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class nLockProductStatus
	{
		public const int SELL_PROCESS_ = 0;
		public const int NOTSALE = 1;
	}
}
