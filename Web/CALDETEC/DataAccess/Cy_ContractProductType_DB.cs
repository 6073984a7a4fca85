using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Cy_ContractProductType_ on SQL Server through DbHelper.</summary>
	public class Cy_ContractProductType_DB
	{
		public const int Precedency = 4;
	}
}
