using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.Common.Data
{
	/// <summary>One row of MyCustomer: the columns its pages and layers read and set.</summary>
	[Serializable]
	public class MyCustomerDetail
	{
		public int nTelephoneNumber { get; set; }
		public int nVisitNumber { get; set; }
		public int nNewCustomer { get; set; }
	}
}
