using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of CustomerHabit: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class CustomerHabitDetail
	{
		public int nID { get; set; }
		public int nHabitID { get; set; }
		public string sHabitName { get; set; }
	}
}
