using System;

namespace CALDETEC.Common.Constant
{
	/// <summary>The codes of ShowType that the pages compare and store.</summary>
	public static class ShowType
	{
		public const int FloaterType = 0;
		public const int LabelType = 1;
	}
}
