using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of ContractHouseExtends: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class ContractHouseExtendsDetail
	{
		public string sHouseName { get; set; }
	}
}
