using System;

namespace CALDETEC
{
	/// <summary>The codes of DEBUG that the pages compare and store.</summary>
	public static class DEBUG
	{
		public const int TRACE_INFO = 0;
		public const int TRACE_ERROR = 1;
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
	/// <summary>The codes of UserType that the pages compare and store.</summary>
	public static class UserType
	{
		public const int PlatformInfo = 0;
		public const int CallFunctionInfo = 1;
	}
	/// <summary>The codes of Debugging that the pages compare and store.</summary>
	public static class Debugging
	{
		/// <summary>The codes of Flag that the pages compare and store.</summary>
		public static class Flag
		{
			public const int DEBUG = 0;
			public const int DEBUGERROR = 1;
		}
	}
	/// <summary>The codes of CALDETECDebugType that the pages compare and store.</summary>
	public static class CALDETECDebugType
	{
		public const int ERRO = 0;
	}
	/// <summary>The codes of DebugLevels that the pages compare and store.</summary>
	public static class DebugLevels
	{
		public const int DataLevel = 0;
		public const int GeneralLevel = 1;
		public const int ExceptionLevel = 2;
	}
	/// <summary>The codes of CustImageInfo that the pages compare and store.</summary>
	public static class CustImageInfo
	{
		public static System.Collections.Hashtable hsImageURL { get; set; }
		public static System.Collections.Hashtable hsReturnURL { get; set; }
	}
	/// <summary>The codes of Syriro that the pages compare and store.</summary>
	public static class Syriro
	{
		/// <summary>The codes of CBS that the pages compare and store.</summary>
		public static class CBS
		{
			/// <summary>The codes of GlobalEnumerate that the pages compare and store.</summary>
			public static class GlobalEnumerate
			{
				/// <summary>The codes of RoleType that the pages compare and store.</summary>
				public static class RoleType
				{
					public const int GroupLevel = 0;
					public const int RegionLevel = 1;
					public const int CompanyLevel = 2;
					public const int ProjectLevel = 3;
					public const int RPropertyLevel = 4;
				}
			}
		}
	}
	/// <summary>The codes of EnumLevel that the pages compare and store.</summary>
	public static class EnumLevel
	{
		public const int nInfo = 0;
		public const int nError = 1;
	}
	/// <summary>The codes of DebugLevel that the pages compare and store.</summary>
	public static class DebugLevel
	{
		public const int Low = 0;
	}
	/// <summary>The codes of CALDETECTracePoint that the pages compare and store.</summary>
	public static class CALDETECTracePoint
	{
		public const int Business_Layer = 0;
	}
	/// <summary>The codes of TraceOperate that the pages compare and store.</summary>
	public static class TraceOperate
	{
		public const int DBOP_Select = 0;
		public const int DBOP_Query = 1;
	}
	/// <summary>The codes of LogType that the pages compare and store.</summary>
	public static class LogType
	{
		public const int SystemCall = 0;
		public const int SystemException = 1;
	}
	/// <summary>The codes of CEnumTemplateType that the pages compare and store.</summary>
	public static class CEnumTemplateType
	{
		public const int FullPaid = 0;
		public const int BankTake = 1;
		public const int SelfTake = 2;
	}
	/// <summary>The codes of TraceChannel that the pages compare and store.</summary>
	public static class TraceChannel
	{
		public const int TRACE0 = 0;
		public const int TRACE1 = 1;
	}
	/// <summary>The codes of LogGrade that the pages compare and store.</summary>
	public static class LogGrade
	{
		public const int Runtime_Info = 0;
		public const int Program_Error = 1;
	}
	/// <summary>The codes of CALDETECProductType that the pages compare and store.</summary>
	public static class CALDETECProductType
	{
		public const int Proj_PlanHouse = 0;
	}
	/// <summary>The codes of ProductType that the pages compare and store.</summary>
	public static class ProductType
	{
		public const int PrecedencyProduct = 4;
	}
	/// <summary>The codes of EnumReceiptStatus that the pages compare and store.</summary>
	public static class EnumReceiptStatus
	{
		public const int Normal = 1;
	}
	/// <summary>The codes of DEBUG_LEVEL that the pages compare and store.</summary>
	public static class DEBUG_LEVEL
	{
		public const int DEBUGLEVEL_ERROR = 0;
	}
	/// <summary>The codes of CEnumHouseStatus that the pages compare and store.</summary>
	public static class CEnumHouseStatus
	{
		public const int Normal = 0;
	}
	/// <summary>The codes of EnumProductLockStatus that the pages compare and store.</summary>
	public static class EnumProductLockStatus
	{
	}
	/// <summary>The codes of eLogID that the pages compare and store.</summary>
	public static class eLogID
	{
		public const int INFO = 0;
		public const int WARN = 1;
		public const int ERROR = 2;
	}
	/// <summary>The codes of emReceiptStatus that the pages compare and store.</summary>
	public static class emReceiptStatus
	{
		public const int rValid = 1;
		public const int rRechargeInvoicesed = 2;
	}
	/// <summary>The codes of emInvoiceStatus that the pages compare and store.</summary>
	public static class emInvoiceStatus
	{
		public const int rInvalid = 0;
		public const int rValid = 1;
	}
	/// <summary>The codes of emReceiptToInvoiceRecordsStatus that the pages compare and store.</summary>
	public static class emReceiptToInvoiceRecordsStatus
	{
		public const int rStatus = 0;
	}
	/// <summary>The column names of BuildingRegions that the pages put in their queries.</summary>
	public static class cBuildingRegions
	{
		public const string nProjectID = "nProjectID";
		public const string nRegionID = "nRegionID";
		public const string sRegionName = "sRegionName";
	}
	/// <summary>The column names of Buildings that the pages put in their queries.</summary>
	public static class cBuildings
	{
		public const string nBuildingID = "nBuildingID";
		public const string nPeriodID = "nPeriodID";
		public const string nRegionID = "nRegionID";
		public const string sBuildingName = "sBuildingName";
	}
	/// <summary>The column names of Houses that the pages put in their queries.</summary>
	public static class cHouses
	{
		public const string nBuildingID = "nBuildingID";
		public const string nUnitSN = "nUnitSN";
	}
	/// <summary>The column names of ProjectPeriods that the pages put in their queries.</summary>
	public static class cProjectPeriods
	{
		public const string nID = "nID";
		public const string nProjectID = "nProjectID";
		public const string sPeriodName = "sPeriodName";
	}
}
