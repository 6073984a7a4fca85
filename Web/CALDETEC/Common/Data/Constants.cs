using System;

namespace CALDETEC.Common.Data
{
	/// <summary>The codes of EnumProductLockStatus that the pages compare and store.</summary>
	public static class EnumProductLockStatus
	{
		public const int UnLocked = 0;
		public const int Locked = 1;
	}
	/// <summary>The codes of EnumProductType that the pages compare and store.</summary>
	public static class EnumProductType
	{
		public const int House = 1;
		public const int Parking = 2;
		public const int Fitment = 3;
		public const int Precedency = 4;
		public const int Garage = 2;
	}
	/// <summary>The codes of SaleStatus that the pages compare and store: the numbers the pages write raw (1 for sale,
	/// as a new house is; 5 held, the sale control's default; 2 locked) and the contract step's status of the seed.</summary>
	public static class SaleStatus
	{
		public const int Available = 1;
		public const int Hold = 5;
		public const int Locked = 2;
		public const int Sign = 4;
	}
	/// <summary>The codes of EventType that the pages compare and store.</summary>
	public static class EventType
	{
		public const int ParkingReturn = 0;
	}
	/// <summary>The codes of ProductTypeEnum that the pages compare and store.</summary>
	public static class ProductTypeEnum
	{
		public const int Parking = 0;
	}
	/// <summary>The codes of ActivityStatus that the pages compare and store.</summary>
	public static class ActivityStatus
	{
		public const int Effective = 0;
	}
}
