using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of MortagageOperation between the pages and the data layer.</summary>
	public class MortagageOperationMng
	{

		/// <summary>The monthly plan of a mortgage: Amount borrowed over Year months at the yearly rate Rate
		/// (0.06 for 6%). Type 1 pays the same each month (principal and interest), Type 2 the same principal
		/// each month with the interest on what is left. One row per month: Month, Payment, Principal, Interest, Balance.</summary>
		public DataTable dtComputeMortagage(int Amount, int Year, decimal Rate, int Type)
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("Month", typeof(int));
			dt.Columns.Add("Payment", typeof(decimal));
			dt.Columns.Add("Principal", typeof(decimal));
			dt.Columns.Add("Interest", typeof(decimal));
			dt.Columns.Add("Balance", typeof(decimal));
			if (Year <= 0 || (Type != 1 && Type != 2))
				return dt;
			double r = (double)Rate / 12;
			double balance = Amount;
			double payment = r == 0 ? (double)Amount / Year : Amount * r * Math.Pow(1 + r, Year) / (Math.Pow(1 + r, Year) - 1);
			for (int nMonth = 1; nMonth <= Year; nMonth++)
			{
				double interest = balance * r;
				double principal = Type == 1 ? payment - interest : (double)Amount / Year;
				if (nMonth == Year)
					principal = balance;
				balance -= principal;
				dt.Rows.Add(nMonth, Math.Round((decimal)(principal + interest), 2), Math.Round((decimal)principal, 2), Math.Round((decimal)interest, 2), Math.Round((decimal)Math.Max(balance, 0), 2));
			}
			return dt;
		}
	}
}
