using System;

namespace CALDETEC
{
	/// <summary>The codes of DEBUG that the pages compare and store.</summary>
	public static class DEBUG
	{
		public const string TRACE_INFO = "TRACE_INFO";
		public const string TRACE_ERROR = "TRACE_ERROR";
	}
}
