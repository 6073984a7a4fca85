using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of enmResult: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class enmResult
	{
		public const int SUCCESS = 0;
	}
}
