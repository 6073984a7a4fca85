using System;

namespace CALDETEC.Common.Constants
{
	/// <summary>The codes of SystemOperate that the pages compare and store.</summary>
	public static class SystemOperate
	{
		public const int SalesHouseBooking2 = 0;
		public const int SalesHouseContractRegister2 = 1;
		public const int SalesHouseBackupContract = 2;
		public const int SalesHouseRenewContract = 3;
	}
	/// <summary>The codes of ReceiptStatus that the pages compare and store.</summary>
	public static class ReceiptStatus
	{
		public const int Valid = 1;
	}
	/// <summary>The codes of ProductType that the pages compare and store.</summary>
	public static class ProductType
	{
		public const int House = 1;
		public const int Parking = 2;
		public const int Fitment = 3;
		public const int Precedency = 4;
	}
	/// <summary>The codes of LogType that the pages compare and store.</summary>
	public static class LogType
	{
		public const int DebugLog = 0;
		public const int ProcessLog = 1;
	}
}
