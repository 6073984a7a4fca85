using System;

namespace CALDETEC
{
	/// <summary>Turns the text of an input into a number; text that is no number gives 0.</summary>
	public class DataConvert
	{
		public static int nStringToValue(string sValue)
		{
			int n;
			return int.TryParse((sValue ?? "").Trim(), out n) ? n : 0;
		}

		public static decimal dlStringToValue(string sValue)
		{
			decimal dl;
			return decimal.TryParse((sValue ?? "").Trim(), out dl) ? dl : 0m;
		}
	}
}
