using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes CyBldHouseSaleStatus_ on SQL Server through DbHelper.</summary>
	public class CyBldHouseSaleStatus_DB
	{
		public static int Ordinary { get; set; }
	}
}
