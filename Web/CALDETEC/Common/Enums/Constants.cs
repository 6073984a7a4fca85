using System;

namespace CALDETEC.Common.Enums
{
	/// <summary>The codes of TraceDebugLoggingLevel that the pages compare and store.</summary>
	public static class TraceDebugLoggingLevel
	{
		public const int Form = 0;
		public const int Page = 1;
		public const int IO = 2;
		public const int Data = 3;
	}
}
