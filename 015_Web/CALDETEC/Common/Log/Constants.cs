using System;

namespace CALDETEC.Common.Log
{
	/// <summary>The codes of Log that the pages compare and store.</summary>
	public static class Log
	{
		/// <summary>The codes of Precedures that the pages compare and store.</summary>
		public static class Precedures
		{
			public const int 系统管理 = 0;
		}
	}
}
