using System;

namespace CALDETEC.Common.SystemEnum
{
	/// <summary>The codes of enumLogTypeFlags that the pages compare and store.</summary>
	public static class enumLogTypeFlags
	{
		public const int systemLogError = 0;
		public const int systemLogDebug = 1;
	}
}
