using System;

namespace CALDETEC.Common.Enums
{
	/// <summary>The codes of TraceDebugLoggingLevel that the pages compare and store.</summary>
	public static class TraceDebugLoggingLevel
	{
		public const string Form = "Form";
		public const string Page = "Page";
		public const string IO = "IO";
		public const string Data = "Data";
	}
}
