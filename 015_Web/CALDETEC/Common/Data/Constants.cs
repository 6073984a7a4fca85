using System;

namespace CALDETEC.Common.Data
{
	/// <summary>The codes of EnumProductLockStatus that the pages compare and store.</summary>
	public static class EnumProductLockStatus
	{
		public const int UnLocked = 0;
		public const int Locked = 1;
	}
}
