using System;

namespace CALDETEC.Common
{
	/// <summary>The codes of EnumProductType that the pages compare and store.</summary>
	public static class EnumProductType
	{
		public const int House = 0;
		public const int Parking = 1;
		public const int Fitment = 2;
		public const int Precedency = 3;
	}
	/// <summary>The codes of EnumProductLockStatus that the pages compare and store.</summary>
	public static class EnumProductLockStatus
	{
	}
	/// <summary>The codes of EventType that the pages compare and store.</summary>
	public static class EventType
	{
	}
	/// <summary>The codes of ProductTypeEnum that the pages compare and store.</summary>
	public static class ProductTypeEnum
	{
	}
	/// <summary>The codes of SaleStatus that the pages compare and store.</summary>
	public static class SaleStatus
	{
	}
	/// <summary>The codes of ActivityStatus that the pages compare and store.</summary>
	public static class ActivityStatus
	{
	}
	/// <summary>The codes of CEnumHouseStatus that the pages compare and store.</summary>
	public static class CEnumHouseStatus
	{
		public const int Normal = 0;
	}
	/// <summary>The codes of CEnumTemplateType that the pages compare and store.</summary>
	public static class CEnumTemplateType
	{
		public const int FullPaid = 0;
		public const int BankTake = 1;
		public const int SelfTake = 2;
	}
	/// <summary>The codes of HouseMenuCode that the pages compare and store.</summary>
	public static class HouseMenuCode
	{
		public const int NEW_HOUSE_INFO = 0;
		public const int HOUSE_INFO = 1;
		public const int APPLY_INFO = 2;
		public const int CHECK_INFO = 3;
		public const int NEW_CONTRACT_INFO = 4;
		public const int POUNDAGE_INFO = 5;
		public const int PROCESS_INFO = 6;
	}
	/// <summary>The codes of ProductType that the pages compare and store.</summary>
	public static class ProductType
	{
		public const int PrecedencyProduct = 0;
	}
	/// <summary>The codes of UserType that the pages compare and store.</summary>
	public static class UserType
	{
		public const int PlatformInfo = 0;
		public const int CallFunctionInfo = 1;
	}
	/// <summary>The codes of Syriro that the pages compare and store.</summary>
	public static class Syriro
	{
	}
	/// <summary>The codes of EnumReceiptStatus that the pages compare and store.</summary>
	public static class EnumReceiptStatus
	{
		public const int Normal = 0;
	}
	/// <summary>The codes of CALDETECProductType that the pages compare and store.</summary>
	public static class CALDETECProductType
	{
		public const int Proj_PlanHouse = 0;
	}
	/// <summary>The codes of CustImageInfo that the pages compare and store.</summary>
	public static class CustImageInfo
	{
		public const System.Collections.Hashtable hsImageURL = default(System.Collections.Hashtable);
		public const System.Collections.Hashtable hsReturnURL = default(System.Collections.Hashtable);
	}
}
