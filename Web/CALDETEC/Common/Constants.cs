using System;

namespace CALDETEC.Common
{
	/// <summary>The codes of UserRole that the pages compare and store.</summary>
	public static class UserRole
	{
		public const int SystemManage = 0;
		public const int ProjectManage = 1;
		public const int FContract = 2;
		public const int SellVouchManage = 3;
		public const int FInvoice = 4;
		public const int BuChange = 5;
	}
}
