using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of nInputStatus: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class nInputStatus
	{
		public const int INPUT_FINISH = 0;
	}
}
