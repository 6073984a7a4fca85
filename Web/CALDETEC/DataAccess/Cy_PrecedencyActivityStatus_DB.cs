/*
 * Holds five integer status values as static properties that any code can read or set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Cy_PrecedencyActivityStatus_ on SQL Server through DbHelper.</summary>
	public class Cy_PrecedencyActivityStatus_DB
	{
		/// <summary>
		/// None of the five has an initializer, so each reads 0 until assigned, and all callers
		/// share one copy of each value.
		/// </summary>
		public static int Invalid { get; set; }
		public static int Quited { get; set; }
		public static int Cancelled { get; set; }
		public static int Valid { get; set; }
		public static int UsedNotMortgage { get; set; }
	}
}
